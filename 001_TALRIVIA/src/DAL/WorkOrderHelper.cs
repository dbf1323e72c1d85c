namespace TALRIVIA.DAL
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using TALRIVIA.DL;
    using TALRIVIA.Models;
    using TALRIVIA.ViewModel;

    /// <summary>
    /// class to WorkOrderHelper
    /// </summary>
    internal class WorkOrderHelper
    {
        #region Private Fields
        private EQ2Database objDatabase;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderHelper" /> class.
        /// </summary>
        internal WorkOrderHelper()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the wo control details.
        /// </summary>
        /// <param name="_controlID">The control identifier.</param>
        /// <returns></returns>
        internal List<EquipmentInventory> GetWOControlDetails(int _controlID = 0)
        {
            // Every method creates a fresh EQ2Database and overwrites this field, so no connection
            // or state is shared between calls, and the field only ever holds the instance from
            // the most recent call.
            this.objDatabase = new EQ2Database();

            // A control id of 0 is the default when the caller omits it; the value is handed to
            // the database layer unchanged.
            return this.objDatabase.GetWOControllDetails(_controlID);
        }

        /// <summary>
        /// Gets the wo Type details.
        /// </summary>
        /// <returns></returns>
        internal List<Models.WOType> GetWOTypeDetails()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetWOTypeDetails();
        }

        /// <summary>
        /// Gets the wo procedure details.
        /// </summary>
        /// <param name="_wokorderNo">The work order number.</param>
        /// <returns></returns>
        internal List<Procedure> GetWOProcedureDetails(int _wokorderNo)
        {
            this.objDatabase = new EQ2Database();
           return this.objDatabase.GetWOProcedureDetails(_wokorderNo);
        }

        /// <summary>
        /// Inserts the workorder.
        /// </summary>
        /// <param name="workOrderDetails">The work order details.</param>
        /// <param name="devMac">The device mac.</param>
        /// <returns></returns>
        internal async Task<int> InsertWorkOrder(SetWorkOrderDetails workOrderDetails, string devMac)
        {
            this.objDatabase = new EQ2Database();
            WorkOrder workOrder = new WorkOrder();
            GroupWorkOrder objGroupWo = new GroupWorkOrder();

            // The device identifier is stored on the order so the row records which device created
            // it.
            workOrder.deviceMac = devMac;
            workOrder.MProcedureId = workOrderDetails.Procedure;
            // New orders are stamped with IsSynchData = 1 and the local current time as
            // LastSynchDate, using device time rather than UTC.
            workOrder.IsSynchData = 1;
            workOrder.LastSynchDate = System.DateTime.Now;
            workOrder.WOTypeId = workOrderDetails.WorkOrderType;
            workOrder.EmployeeId = workOrderDetails.AssigEngID;
            workOrder.TaskWoId = workOrderDetails.TaskWoID;
            workOrder.ParentWoId = workOrderDetails.ParentWoID;
            workOrder.LoginToken = workOrderDetails.LoginToken;
            // The work order row is inserted first because its generated WorkOrderId is needed on
            // the next line to link the equipment; swapping these two inserts would leave the
            // group row pointing at an unassigned id.
            workOrder = (await this.objDatabase.InsertWorkOrder(workOrder)).Item2;

            // Item2 of the insert result is the stored work order, so WorkOrderId here is the
            // value the database assigned, not whatever the caller's object held.
            objGroupWo.WorkOrderId = workOrder.WorkOrderId;
            objGroupWo.EquipmentId = workOrderDetails.ControlNo;
            // Only the work order id is returned; the group work order result is kept in
            // objGroupWo but not passed back, so callers needing the group row must look it up.
            objGroupWo = this.objDatabase.InsertGroupWorkOrder(objGroupWo).Item2;
            return workOrder.WorkOrderId;
        }

        /// <summary>
        /// Gets the employee list.
        /// </summary>
        /// <returns></returns>
        internal List<Employee> GetEmployeeList(int employeeId = 0)
        {
            this.objDatabase = new EQ2Database();

            // An employee id of 0 is the default when omitted and is passed on unchanged.
            return this.objDatabase.GetEmployeeList(employeeId);
        }


        /// <summary>
        /// Gets the department list.
        /// </summary>
        /// <returns></returns>
        internal Department GetDepartmentList(int departmentId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDepartmentList(departmentId);
        }

        /// <summary>
        /// Gets the department list.
        /// </summary>
        /// <returns></returns>
        internal List<Department> GetDepartmentList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDepartmentList();
        }

        /// <summary>
        /// Gets the work order.
        /// </summary>
        /// <param name="_woId">The wo identifier.</param>
        /// <returns></returns>
        internal List<WorkOrder> GetWorkOrder(int _woId = 0)
        {
            this.objDatabase = new EQ2Database();

            // A work order id of 0 is the default when omitted and is passed on unchanged.
            return this.objDatabase.GetWorkOrder(_woId);
        }

        /// <summary>
        /// Gets the work order.
        /// </summary>
        /// <param name="_woId">The wo identifier.</param>
        /// <returns></returns>
        internal List<WorkOrder> GetUpdateWorkOrderDetails(int _woId = 0)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetUpdateWorkOrderDetails(_woId);
        }

        /// <summary>
        /// updateworkorderadditionaldetails.
        /// </summary>
        /// <param name="orderRequest">The order request.</param>
        /// <returns></returns>
        internal string UpdateWorkOrderAdditionalDetails(WorkOrdersSummary orderRequest)
        {
            this.objDatabase = new EQ2Database();

            // Only the response string is returned; the rest of the update result is dropped.
            return this.objDatabase.UpdateWorkOrderAdditionalDetails(orderRequest).Item1;
        }

        /// <summary>
        /// Gets the location list.
        /// </summary>
        /// <param name="_locationId">The location identifier.</param>
        /// <returns></returns>
        public Location GetLocationList(int _locationId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetLocationList(_locationId);
        }

        /// <summary>
        /// Gets the location list.
        /// </summary>
        /// <returns></returns>
        public List<Location> GetLocationList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetLocationList();
        }

        /// <summary>
        /// Gets the priority list.
        /// </summary>
        /// <param name="priorityId">The priority id.</param>
        /// <returns></returns>
        internal WOPriority GetPriorityList(int priorityId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPriorityList(priorityId);
        }

        /// <summary>
        /// Gets the priority list.
        /// </summary>
        /// <returns></returns>
        internal List<WOPriority> GetPriorityList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPriorityList();
        }

        /// <summary>
        /// Sets the priorities.
        /// </summary>
        /// <param name="priorityList">The priority list.</param>
        /// <param name="empID">The emp identifier.</param>
        /// <returns></returns>
        internal string SetPriorities(List<WOPriority> priorityList, int empID)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.SetPriorities(priorityList, empID);
        }

        /// <summary>
        /// Gets the wo type list.
        /// </summary>
        /// <param name="woTypeId">The wo type id.</param>
        /// <returns></returns>
        internal WOType GetWoTypeList(int woTypeId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWoTypeList(woTypeId);
        }

        /// <summary>
        /// Gets the wo type list.
        /// </summary>
        /// <returns></returns>
        internal List<WOType> GetWoTypeList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWoTypeList();
        }

        /// <summary>
        /// Gets the speciality list.
        /// </summary>
        /// <param name="specialId">The special identifier.</param>
        /// <returns></returns>
        internal MTSpecial GetSpecialityList(int specialId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetSpecialityList(specialId);
        }

        /// <summary>
        /// Gets the speciality list.
        /// </summary>
        /// <returns></returns>
        internal List<MTSpecial> GetSpecialityList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetSpecialityList();
        }

        /// <summary>
        /// Gets the failure or sub code list.
        /// </summary>
        /// <param name="_subCodeID">The sub code identifier.</param>
        /// <returns></returns>
        internal Subcodes GetFailureOrSubCodeList(int _subCodeID)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetFailureOrSubCodeList(_subCodeID);
        }

        /// <summary>
        /// Gets the failure or sub code list.
        /// </summary>
        /// <returns></returns>
        internal List<Subcodes> GetFailureOrSubCodeList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetFailureOrSubCodeList();
        }

        /// <summary>
        /// Gets the age of device message.
        /// </summary>
        /// <param name="eqinvId">The eqinv identifier.</param>
        /// <returns></returns>
        internal string GetAgeOfDeviceMessage(int eqinvId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetAgeOfDeviceMessage(eqinvId);
        }

        /// <summary>
        /// Gets the status list.
        /// </summary>
        /// <returns></returns>
        internal List<WOStatus> GetStatusList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetStatusList();
        }

        /// <summary>
        /// Gets the status list.
        /// </summary>
        /// <param name="_statusId">The status id.</param>
        /// <returns></returns>
        internal WOStatus GetStatusList(int _statusId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetStatusList(_statusId);
        }

        /// <summary>
        /// Gets the wo code list.
        /// </summary>
        /// <returns></returns>
        internal List<WOCodes> GetWoCodeList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWoCodeList();
        }

        /// <summary>
        /// Gets the wo code list.
        /// </summary>
        /// <param name="WoCodeID">The wo code identifier.</param>
        /// <returns></returns>
        internal WOCodes GetWoCodeList(int WoCodeID)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWoCodeList(WoCodeID);
        }

        /// <summary>
        /// Gets the component list.
        /// </summary>
        /// <param name="componentId">The component identifier.</param>
        /// <returns></returns>
        internal Component GetComponentList(int componentId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetComponentList(componentId);
        }

        /// <summary>
        /// Gets the component list.
        /// </summary>
        /// <returns></returns>
        internal List<Component> GetComponentList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetComponentList();
        }

        /// <summary>
        /// Gets the po number list.
        /// </summary>
        /// <param name="POId">The po identifier.</param>
        /// <returns></returns>
        internal PO GetPoNumberList(int POId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPoNumberList(POId);
        }

        /// <summary>
        /// Gets the po number list.
        /// </summary>
        /// <returns></returns>
        internal List<PO> GetPoNumberList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPoNumberList();
        }

        /// <summary>
        /// Gets the part list.
        /// </summary>
        /// <returns></returns>
        internal List<Parts> GetPartList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPartList();
        }

        /// <summary>
        /// Gets the part list.
        /// </summary>
        /// <returns></returns>
        internal List<Parts> GetPartList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPartList(pageIndex, search);
        }

        /// <summary>
        /// Gets the wo control list.
        /// </summary>
        /// <returns></returns>
        internal List<EquipmentInventory> GetWOControlList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWOControlList(pageIndex, search);
        }

        /// <summary>
        /// Gets the part list.
        /// </summary>
        /// <param name="_PartId">The part identifier.</param>
        /// <returns></returns>
        internal Parts GetPartList(int _PartId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPartList(_PartId);
        }
        /// <summary>
        /// Gets the work order identifier.
        /// </summary>
        /// <param name="groupWorkId">The group work identifier.</param>
        /// <returns></returns>
        internal int GetWorkOrderID(int groupWorkId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWorkOrderID(groupWorkId);
        }

        /// <summary>
        /// Gets the tester control no list.
        /// </summary>
        /// <param name="_ControlId">The control identifier.</param>
        /// <returns></returns>
        internal EquipmentInventory GetTesterControlNoList(int _ControlId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTesterControlNoList(_ControlId);
        }

        /// <summary>
        /// Gets the tester control no list.
        /// </summary>
        /// <returns></returns>
        internal List<EquipmentInventory> GetTesterControlNoList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTesterControlNoList();
        }

        /// <summary>
        /// Gets the wo type list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<WOType> GetWOTypeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWOTypeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the dp code list.
        /// </summary>
        /// <param name="_dpcId">The DPC identifier.</param>
        /// <returns></returns>
        internal FdaDPC GetDPCodeList(int _dpcId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetDPCodeList(_dpcId);
        }

        /// <summary>
        /// Gets the dp code list.
        /// </summary>
        /// <returns></returns>
        internal List<FdaDPC> GetDPCodeList()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetDPCodeList();
        }

        /// <summary>
        /// Gets the billing code list.
        /// </summary>
        /// <param name="_bcId">The BC identifier.</param>
        /// <returns></returns>
        internal BillingCodes GetBillingCodeList(int _bcId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetBillingCodeList(_bcId);
        }

        /// <summary>
        /// Gets the billing code list.
        /// </summary>
        /// <returns></returns>
        internal List<BillingCodes> GetBillingCodeList()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetBillingCodeList();
        }
        /// <summary>
        /// Gets the down time list.
        /// </summary>
        /// <param name="_DownID">The down identifier.</param>
        /// <returns></returns>
        internal DownWO GetDownTimeList(int _DownID)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDownTimeList(_DownID);
        }

        /// <summary>
        /// Gets the down time list.
        /// </summary>
        /// <returns></returns>
        internal List<DownWO> GetDownTimeList()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDownTimeList();
        }

        /// <summary>
        /// Insert control work order.
        /// </summary>
        /// <param name="objworkord">The object work order</param>
        /// <returns></returns>
        internal string InsertControlWorkOrder(GroupWorkOrder objworkord)
        {
            this.objDatabase = new EQ2Database();

            // Only the response string (Item1) is returned; the stored group work order in Item2
            // is discarded.
            return this.objDatabase.InsertGroupWorkOrder(objworkord).Item1;
        }

        /// <summary>
        /// Updates the control workorder.
        /// </summary>
        /// <param name="objworkord">The object work order.</param>
        /// <returns></returns>
        internal string UpdateControlWorkOrder(GroupWorkOrder objworkord)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateControlWorkOrder(objworkord).Item1;
        }

        /// <summary>
        /// Inserts the work order details.
        /// </summary>
        /// <param name="objworkord">The object work order.</param>
        /// <returns></returns>
        internal async Task<string> InsertWorkOrderDetails(WorkOrder objworkord)
        {
            this.objDatabase = new EQ2Database();

            // Unlike InsertWorkOrder above, this passes the caller's object through unchanged and
            // returns only the response string, so no group work order is created here.
            return (await this.objDatabase.InsertWorkOrder(objworkord)).Item1;
        }

        /// <summary>
        /// Gets the incomingInspection Id.
        /// </summary>
        /// <returns>object of inspection id</returns>
        internal int GetIncomingInspectionId()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetIncomingInspectionId();
        }

        /// <summary>
        /// Updates the work order.
        /// </summary>
        /// <param name="objworkord">The object work order.</param>
        /// <returns></returns>
        internal string UpdateWorkOrder(WorkOrder objworkord)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateWorkOrder(objworkord).Item1;
        }

        /// <summary>
        /// Updates the work order for accpted.
        /// </summary>
        /// <param name="objworkord">The object work order.</param>
        /// <returns></returns>
        internal string UpdateWorkOrderForAccpted(WorkOrder objworkord)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateWorkOrderForAccpted(objworkord).Item1;
        }

        /// <summary>
        /// Updates the work order details.
        /// </summary>
        /// <param name="objworkord">The object work order.</param>
        /// <returns></returns>
        internal string UpdateWorkOrderDetails(WorkOrder objworkord)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateWorkOrderDetails(objworkord).Item1;
        }

        /// <summary>
        /// Gets the priority from service area list.
        /// </summary>
        /// <param name="serviceAreaId">The service area identifier.</param>
        /// <returns></returns>
        internal List<WOPriority> GetPriorityFromServiceAreaList(int serviceAreaId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPriorityFromServiceAreaList(serviceAreaId);
        }

        /// <summary>
        /// Inserts the employee work order details.
        /// </summary>
        /// <param name="objempwo">The object empwo.</param>
        /// <returns></returns>
        internal string InsertEmployeeWorkOrderDetails(EmployeeWO objempwo, string atext="", string LabourString="")
        {
            this.objDatabase = new EQ2Database();

            // The two optional strings default to empty and are passed straight through to the
            // insert.
            return this.objDatabase.InsertEmployeeWorkOrder(objempwo, atext, LabourString).Item1;
        }

        /// <summary>
        /// Updates the employee work order details.
        /// </summary>
        /// <param name="objempwo">The object empwo.</param>
        /// <returns></returns>
        internal string UpdateEmployeeWorkOrderDetails(EmployeeWO objempwo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateEmployeeWorkOrder(objempwo).Item1;
        }

        /// <summary>
        /// Gets the attachment list.
        /// </summary>
        /// <param name="workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<WOAttachment> GetAttachmentList(int workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetAttachmentList(workOrderId);
        }

        /// <summary>
        /// Inserts the part work order details.
        /// </summary>
        /// <param name="objPartWo">The object part wo.</param>
        /// <returns></returns>
        internal string InsertPartWorkOrderDetails(PartWorkOrder objPartWo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.InsertPartWorkOrder(objPartWo).Item1;
        }

        /// <summary>
        /// Updates the part work order details.
        /// </summary>
        /// <param name="objPartWo">The object part wo.</param>
        /// <returns></returns>
        internal string UpdatePartWorkOrderDetails(PartWorkOrder objPartWo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdatePartWorkOrder(objPartWo).Item1;
        }

        /// <summary>
        /// Inserts the down time of work order.
        /// </summary>
        /// <param name="objDownTimetWo">The object down timet wo.</param>
        /// <returns></returns>
        internal string InsertDownTimeOfWorkOrder(DownTimeWorkOrder objDownTimetWo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.InsertDownTimeOfWorkOrder(objDownTimetWo).Item1;
        }

        /// <summary>
        /// Updates the escalated work order.
        /// </summary>
        internal string UpdateEscalatedWorkOrder()
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateEscalatedWorkOrder();
        }

        /// <summary>
        /// Updates the down time of work order.
        /// </summary>
        /// <param name="objDownTimetWo">The object down timet wo.</param>
        /// <returns></returns>
        internal string UpdateDownTimeOfWorkOrder(DownTimeWorkOrder objDownTimetWo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.UpdateDownTimeOfWorkOrder(objDownTimetWo).Item1;
        }

        /// <summary>
        /// Inserts the DPC work order.
        /// </summary>
        /// <param name="objDPCWo">The object DPC wo.</param>
        /// <returns></returns>
        internal string InsertDPCWorkOrder(DPCWorkOrder objDPCWo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.InsertDPCWorkOrder(objDPCWo).Item1;
        }

        /// <summary>
        /// Gets the wo procedure list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Procedure> GetWOProcedureList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWOProcedureList(pageIndex, search);
        }

        /// <summary>
        /// Inserts the tester work order details.
        /// </summary>
        /// <param name="objtesterWo">The object tester wo.</param>
        /// <returns></returns>
        internal string InsertTesterWorkOrderDetails(TesterWo objtesterWo)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.InsertTesterWorkOrder(objtesterWo).Item1;
        }

        /// <summary>
        /// Deletes the group work order details.
        /// </summary>
        /// <param name="_workOrderID">The work order identifier.</param>
        internal void DeleteGroupWorkOrderDetails(int _workOrderID)
        {
            this.objDatabase = new EQ2Database();

            this.objDatabase.DeleteGroupWorkOrderDetails(_workOrderID);
        }

        /// <summary>
        /// Deletes the tester wo details.
        /// </summary>
        /// <param name="_workOrderID">The work order identifier.</param>
        internal void DeleteTesterWODetails(int _workOrderID)
        {
            this.objDatabase = new EQ2Database();

            this.objDatabase.DeleteTesterWorkOrder(_workOrderID);
        }

        /// <summary>
        /// Deletes the down time wo details.
        /// </summary>
        /// <param name="_workOrderID">The work order identifier.</param>
        internal void DeleteDownTimeWODetails(int _workOrderID)
        {
            this.objDatabase = new EQ2Database();

            this.objDatabase.DeleteDownTimeWODetails(_workOrderID);
        }

        /// <summary>
        /// Deletes the DPC wo details.
        /// </summary>
        /// <param name="_workOrderID">The work order identifier.</param>
        internal void DeleteDPCWODetails(int _workOrderID)
        {
            this.objDatabase = new EQ2Database();

            this.objDatabase.DeleteDPCWorkOrderDetails(_workOrderID);
        }
        /// <summary>
        /// Deletes the attachments wo details.
        /// </summary>
        /// <param name="_workOrderID">The work order identifier.</param>
        internal void DeleteAttachmentsWODetails(int _workOrderID)
        {
            this.objDatabase = new EQ2Database();

            this.objDatabase.DeleteAttachmentsWODetails(_workOrderID);
        }

        /// <summary>
        /// Gets the equipmenttype.
        /// </summary>
        /// <param name="_eqID">The eq identifier.</param>
        /// <returns></returns>
        internal List<EquipmentType> GetEquipmenttype(int _eqID = 0)
        {
            this.objDatabase = new EQ2Database();

            // An equipment type id of 0 is the default when omitted and is passed on unchanged.
            return this.objDatabase.GetEquipmenttype(_eqID);
        }

        /// <summary>
        /// Escalates the wo.
        /// </summary>
        /// <param name="lstItems">The LST items.</param>
        internal void EscalateWO(List<int> lstItems)
        {
            this.objDatabase = new EQ2Database();

            // The full list of ids is passed in one call.
            this.objDatabase.EscalateWO(lstItems);
        }

        /// <summary>
        /// Inserts the work order attachment.
        /// </summary>
        /// <param name="objWoImg">The object wo image.</param>
        /// <returns></returns>
        internal string InsertWorkOrderAttachment(WOAttachment objWoImg)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.InsertWorkOrderAttachment(objWoImg).Item1;
        }

        /// <summary>
        /// Inserts the task work order.
        /// </summary>
        /// <param name="objTaskWo">The object task wo.</param>
        /// <returns></returns>
        public (string, Talrivia.Models.TaskWo) InsertTaskWorkOrder(Talrivia.Models.TaskWo objTaskWo)
        {
            this.objDatabase = new EQ2Database();

            (var responseString, var taskWO) = this.objDatabase.InsertTaskWorkOrder(objTaskWo);
            // The parameter is reassigned to the object returned by the database layer, so the
            // caller gets back whatever that layer produced, including any values it set during
            // the insert.
            objTaskWo = taskWO;
            // Item1 is the response string from the insert and Item2 is the resulting task work
            // order.
            return (responseString, objTaskWo);


        }

        /// <summary>
        /// Gets the requesters list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Employee> GetRequestersList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            // Requesters are read from the same paged employee query as GetEmployeeList(pageIndex,
            // search), so both methods return the same rows for the same arguments.
            return this.objDatabase.GetEmployeeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the department list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Department> GetDepartmentList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDepartmentList(pageIndex, search);
        }

        /// <summary>
        /// Gets the task by procedure.
        /// </summary>
        /// <param name="_procedureId">The procedure identifier.</param>
        /// <returns></returns>
        internal List<PmTask> GetTaskByProcedure(int _procedureId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTaskByProcedure(_procedureId);
        }

        /// <summary>
        /// Gets the location list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Location> GetLocationList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetLocationList(pageIndex, search);
        }

        /// <summary>
        /// Gets the priorities list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<WOPriority> GetPrioritiesList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPrioritiesList(pageIndex, search);
        }

        /// <summary>
        /// Gets the task by workorder.
        /// </summary>
        /// <param name="workorderid">The work order id.</param>
        /// <returns>list of tasks</returns>
        internal List<PmTask> GetTaskByWorkorder(int workorderid)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTaskByWorkorder(workorderid);
        }

        /// <summary>
        /// Gets the outcomes.
        /// </summary>
        /// <param name="outcomeId">The outcome id.</param>
        /// <returns></returns>
        internal List<Outcome> GetOutcomes(int outcomeId = 0)
        {
            this.objDatabase = new EQ2Database();

            // An outcome id of 0 is the default when omitted and is passed on unchanged.
            return this.objDatabase.GetOutcome(outcomeId);
        }

        /// <summary>
        /// Others the wosummary.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <param name="_woNumber">The wo number.</param>
        /// <returns></returns>
        internal List<WorkOrdersSummary> OtherWOSummary(int _workOrderId, int _woNumber)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetOtherWOSummary(_workOrderId, _woNumber);
        }

        /// <summary>
        /// Gets the speciality list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<MTSpecial> GetSpecialityList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetSpecialityList(pageIndex, search);
        }

        /// <summary>
        /// Gets the failure or sub code list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Subcodes> GetFailureOrSubCodeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetFailureOrSubCodeList(pageIndex, search);
        }

        /// <summary>
        /// fetches all the status list
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<WOStatus> GetStatusList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetStatusList(pageIndex, search);
        }

        /// <summary>
        /// Gets the employee list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Employee> GetEmployeeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetEmployeeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the emp work order for details.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<EmployeeWO> GetEmpWorkOrderForDetails(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetEmpWoDetailsByWOId(_workOrderId);
        }

        /// <summary>
        /// Gets the wo code list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<WOCodes> GetWoCodeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetWoCodeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the component list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Component> GetComponentList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetComponentList(pageIndex, search);
        }

        /// <summary>
        /// Gets the po numbers list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<PO> GetPoNumbersList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPoNumbersList(pageIndex, search);
        }

        /// <summary>
        /// Gets the part wo for details.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<PartWorkOrder> GetPartWOForDetails(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetPartWOForDetails(_workOrderId);
        }

        /// <summary>
        /// Gets the down time by wo identifier.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<DownWO> GetDownTimeByWOId(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDownTimeByWOId(_workOrderId);
        }

        /// <summary>
        /// Gets the tester control no list.
        /// </summary>
        /// <param name="pageindex">The pageindex.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<EquipmentInventory> GetTesterControlNoList(int pageindex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTesterControlNoList(pageindex, search);
        }

        /// <summary>
        /// Gets the device problem code by wo identifier.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<FdaDPC> GetDeviceProblemCodeByWOId(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDeviceProblemCodeByWOId(_workOrderId);
        }

        /// <summary>
        /// Gets the tester conrols by wo identifier.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<TesterWo> GetTesterConrolsByWOId(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTesterConrolsByWOId(_workOrderId);
        }

        /// <summary>
        /// Gets the down time list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<DownWO> GetDownTimeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDownTimeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the tc by wo identifier.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<EquipmentInventory> GetTCByWOId(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetTCByWOId(_workOrderId);
        }

        /// <summary>
        /// Gets the billing code list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<BillingCodes> GetBillingCodeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetBillingCodeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the dp code list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<FdaDPC> GetDPCodeList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetDPCodeList(pageIndex, search);
        }

        /// <summary>
        /// Gets the attachments by wo identifier.
        /// </summary>
        /// <param name="_workOrderId">The work order identifier.</param>
        /// <returns></returns>
        internal List<WOAttachment> GetAttachmentsByWOId(int _workOrderId)
        {
            this.objDatabase = new EQ2Database();

            return this.objDatabase.GetAttachmentsByWOId(_workOrderId);
        }

        /// <summary>
        /// Adds the more labour.
        /// </summary>
        /// <param name="_objRequest">The object request.</param>
        /// <returns></returns>
        internal string AddMoreLabour(VMAddMoreLabour _objRequest)
        {
            this.objDatabase = new EQ2Database();
            // The request object is forwarded as a whole and the response string is returned
            // unchanged.
            return this.objDatabase.AddMoreLabour(_objRequest);
        }

        /// <summary>
        /// Gets the work ordes listing.
        /// </summary>
        /// <param name="filterby">The filterby.</param>
        /// <returns></returns>
        internal List<VMWorkOrderListing> GetWorkOrdesListing(VMFilterCriteria filterby)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetWorkOrderList(filterby);
        }

        /// <summary>
        /// Accepts the workorder asynchronous.
        /// </summary>
        /// <param name="AssignId">The assign identifier.</param>
        /// <param name="GroupWorkId">The group work identifier.</param>
        /// <param name="isAccepted">if set to <c>true</c> [is accepted].</param>
        /// <returns></returns>
        internal string AcceptWorkorderAsync(int AssignId, int GroupWorkId, bool isAccepted)
        {
            this.objDatabase = new EQ2Database();
            // The accept flag is forwarded unchanged; this method itself runs synchronously
            // despite its name.
            return this.objDatabase.AcceptWorkorderAsync(AssignId, GroupWorkId, isAccepted);
        }

        /// <summary>
        /// Declines the workorder asynchronous.
        /// </summary>
        /// <param name="AssignId">The assign identifier.</param>
        /// <param name="GroupWorkId">The group work identifier.</param>
        /// <param name="ReasonId">The reason identifier.</param>
        /// <param name="Reason">The reason.</param>
        /// <param name="IsDecline">if set to <c>true</c> [is decline].</param>
        /// <returns></returns>
        internal string DeclineWorkorderAsync(int AssignId, int GroupWorkId, int ReasonId, string Reason, bool IsDecline)
        {
            this.objDatabase = new EQ2Database();
            // The reason id, reason text and decline flag are forwarded unchanged, and the call
            // runs synchronously.
            return this.objDatabase.DeclineWorkorderAsync(AssignId, GroupWorkId, ReasonId, Reason, IsDecline);
        }


        /// <summary>
        /// Gets the work order statistics.
        /// </summary>
        /// <param name="assignuser">The assignuser.</param>
        /// <param name="serviceAreaId">The service area identifier.</param>
        /// <returns></returns>
        internal List<VMWorkOrderStatistics> GetWorkOrderStatistics(int assignuser, int serviceAreaId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetWorkOrderStatistics(assignuser, serviceAreaId);
        }

        /// <summary>
        /// Gets the print string.
        /// </summary>
        /// <returns></returns>
        internal string GetPrintString()
        {
            // This is the one method that does not create an EQ2Database instance; it calls a
            // static member, so the objDatabase field is left as it was.
            return EQ2Database.getPrintStringFromDB();
        }

        /// <summary>
        /// Gets the decline reasons.
        /// </summary>
        /// <returns></returns>
        internal List<DeclineReason> GetDeclineReasons()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetDeclineReasons();
        }

        /// <summary>
        /// Updates the failure work order.
        /// </summary>
        /// <param name="strRequest">The string request.</param>
        /// <returns></returns>
        internal string UpdateFailureWorkOrder(int workOrderId, string strRequest)
        {
            this.objDatabase = new EQ2Database();
            // The work order id and request string are forwarded as received, and the response
            // string is returned.
            return this.objDatabase.UpdateFailureWorkOrder(workOrderId, strRequest);
        }

        /// <summary>
        /// Gets the pm procedure frequency.
        /// </summary>
        /// <param name="procedureId">The procedure identifier.</param>
        /// <returns></returns>
        internal List<VMPMProcedure> GetPMProcedureFrequency(int procedureId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetPMProcedureFrequency(procedureId);
        }

        /// <summary>
        /// Gets the pm procedure task.
        /// </summary>
        /// <param name="_eqiupmentId">The eqiupment identifier.</param>
        /// <param name="procedureId">The procedure identifier.</param>
        /// <param name="intervalType">Type of the interval.</param>
        /// <returns></returns>
        internal (double, List<PmTask>) GetPMProcedureTask(int _eqiupmentId, int procedureId, string intervalType, int mtSchedEqmFqID)
        {
            this.objDatabase = new EQ2Database();
            // The result is a pair: a double followed by the list of PM tasks, both returned
            // exactly as the database layer produced them.
            return this.objDatabase.GetPMProcedureTask(_eqiupmentId, procedureId, intervalType, mtSchedEqmFqID);
        }

        /// <summary>
        /// Gets the failure wo type list.
        /// </summary>
        /// <returns>wo type number</returns>
        internal TALRIVIA.Models.WOType GetFailureWOTypeNo()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetFailureWOTypeNo();
        }

        /// <summary>
        /// Gets the failure procedure identifier.
        /// </summary>
        /// <returns>procedure ID</returns>
        internal TALRIVIA.Models.Procedure GetFailureProcedureNo()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetFailureProcedureNo();
        }

        /// <summary>
        /// Gets the work order details for failure.
        /// </summary>
        /// <param name="workorderId">The workorder identifier.</param>
        /// <returns></returns>
        internal VMCreateWorkOrderDetails GetWorkOrderDetailsForFailure(int workorderId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetWorkOrderDetailsForFailure(workorderId);
        }

        /// <summary>
        /// Deletes the work order.
        /// </summary>
        /// <param name="workorderId">The workorder identifier.</param>
        /// <returns></returns>
        internal string DeleteWorkOrder(int workorderId)
        {
            this.objDatabase = new EQ2Database();
            // The work order id is forwarded as received and the database layer's response string
            // is returned.
            return this.objDatabase.DeleteWorkOrder(workorderId);
        }

        /// <summary>
        /// Gets the eq type by control no.
        /// </summary>
        /// <param name="controlNo">The control no.</param>
        /// <returns></returns>
        internal EquipmentType GetEqTypeByControlNo(string controlNo)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetEqTypeByControlNo(controlNo);
        }

        /// <summary>
        /// Gets the failure wo list.
        /// </summary>
        /// <param name="parentWOId">The parent wo identifier.</param>
        /// <param name="_taskWoId">The task wo identifier.</param>
        /// <returns></returns>
        internal List<WorkOrder> GetFailureWOList(int parentWOId, int _taskWoId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetFailureWOList(parentWOId, _taskWoId);
        }

        /// <summary>
        /// Gets the assigned engineer.
        /// </summary>
        /// <param name="employeeId">The employee identifier.</param>
        /// <returns></returns>
        internal Employee GetAssignedEngineer(int employeeId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetAssignedEngineer(employeeId);
        }

        /// <summary>
        /// Gets the employee wo.
        /// </summary>
        /// <param name="childWorkOrderId">The child work order identifier.</param>
        /// <returns></returns>
        internal EmployeeWO GetEmployeeWO(int childWorkOrderId)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetEmployeeWO(childWorkOrderId);
        }

        /// <summary>
        /// Deletes the employee work order details.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeleteEmployeeWorkOrderDetails(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeleteEmployeeWorkOrderDetails(woNo);
        }

        /// <summary>
        /// Deletes the part work order details.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeletePartWorkOrderDetails(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeletePartWorkOrderDetails(woNo);
        }

        /// <summary>
        /// Deletes the down time of work order.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeleteDownTimeOfWorkOrder(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeleteDownTimeOfWorkOrder(woNo);
        }

        /// <summary>
        /// Deletes the DPC work order.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeleteDPCWorkOrder(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeleteDPCWorkOrder(woNo);
        }

        /// <summary>
        /// Deletes the tester work order details.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeleteTesterWorkOrderDetails(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeleteTesterWorkOrderDetails(woNo);
        }

        /// <summary>
        /// Deletes the work order attachment.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeleteWorkOrderAttachment(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeleteWorkOrderAttachment(woNo);
        }

        /// <summary>
        /// Deletes the task work order.
        /// </summary>
        /// <param name="woNo">The wo no.</param>
        internal void DeleteTaskWorkOrder(int woNo)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.DeleteTaskWorkOrder(woNo);
        }

        /// <summary>
        /// Gets the required fields.
        /// </summary>
        /// <param name="fieldUsedID">The field used identifier.</param>
        /// <returns></returns>
        internal List<RequiredSettings> GetRequiredFields(int fieldUsedID)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetRequiredFields(fieldUsedID);
        }

        /// <summary>
        /// Gets the close status.
        /// </summary>
        /// <returns>integer</returns>
        internal int GetCloseStatus()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetCloseStatus();
        }

        /// <summary>
        /// Gets the multiple wo close list.
        /// </summary>
        /// <param name="workOrderId">The wo identifier.</param>
        /// <param name="isWORequired">if set to <c>true</c> [is wo required].</param>
        /// <param name="empID">The emp identifier.</param>
        /// <returns>wo list</returns>
        internal List<VMPendingWorkOrder> GetMultipleWOCloseList(int workOrderId, bool isWORequired, int empID)
        {
            this.objDatabase = new EQ2Database();
            // The flag and employee id are forwarded unchanged to decide which pending orders are
            // listed.
            return this.objDatabase.GetMultipleWOCloseList(workOrderId, isWORequired, empID);
        }

        /// <summary>
        /// Closes the pending wo.
        /// </summary>
        /// <param name="pendingWOList">The pending wo list.</param>
        internal void ClosePendingWO(List<int> pendingWOList, string signatureString, int assignedID)
        {
            this.objDatabase = new EQ2Database();
            // The list of work order ids, the signature string and the assigned id are all handed
            // to the database layer in one call.
            this.objDatabase.ClosePendingWO(pendingWOList, signatureString, assignedID);
        }

        /// <summary>
        /// Updates the group work order.
        /// </summary>
        /// <param name="objGroupWO">The object group wo.</param>
        internal void UpdateGroupWorkOrder(GroupWorkOrder objGroupWO)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.UpdateGroupWorkOrder(objGroupWO);
        }

        /// <summary>
        /// Updates the bulk group work order.
        /// </summary>
        /// <param name="objGroupWO">The object group wo.</param>
        /// <param name="WoId">The wo identifier.</param>
        internal void UpdateBulkGroupWorkOrder(List<GroupWorkOrder> objGroupWO, int WoId)
        {
            this.objDatabase = new EQ2Database();
            // The whole list and the work order id go to the database layer in a single call
            // rather than one update per item.
            this.objDatabase.UpdateBulkGroupWorkOrder(objGroupWO, WoId);
        }

        /// <summary>
        /// Gets the failure wo data.
        /// </summary>
        /// <param name="parentWOId">The parent wo identifier.</param>
        /// <returns></returns>
        internal List<VMFailureWO> GetFailureWOData(int parentWOId, int taskWoID)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetFailureWOData(parentWOId, taskWoID);
        }

        /// <summary>
        /// Checks the escalation time out.
        /// </summary>
        /// <param name="empID">The emp identifier.</param>
        internal void CheckEscalationTimeOut(int empID)
        {
            this.objDatabase = new EQ2Database();
            this.objDatabase.CheckEscalationTimeOut(empID);
        }

        /// <summary>
        /// Gets the name of the area.
        /// </summary>
        /// <param name="corpID">The corp identifier.</param>
        /// <returns></returns>
        internal string GetAreaName(int corpID)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetAreaName(corpID);
        }

        /// <summary>
        /// Gets the scheduled identifier.
        /// </summary>
        /// <returns></returns>
        internal int GetScheduledId()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetScheduledId();
        }

        /// <summary>
        /// Gets the proc and interval list.
        /// </summary>
        /// <returns>procedure interval list</returns>
        internal List<VMPMProcedure> GetProcAndIntervalList(int eqinvID)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetProcAndIntervalList(eqinvID);
        }

        /// <summary>
        /// To fetch Pending wo list
        /// </summary>
        /// <param name="equipmentId">The equipment identifier.</param>
        /// <returns>pending wo list</returns>
        internal List<VMCreateWorkOrderDetails> GetPendingWOList(int equipmentId, int woID, int procedureID)
        {
            this.objDatabase = new EQ2Database();
            // All three ids are passed through as given; any filtering they imply happens in the
            // database layer.
            return this.objDatabase.GetPendingWOList(equipmentId, woID, procedureID);
        }

        /// <summary>
        /// To fetch default text
        /// </summary>
        /// <returns>{list}</returns>
        internal List<TALRIVIA.Models.DEFText> GetWODefaultText()
        {
            this.objDatabase = new TALRIVIA.DL.EQ2Database();
            return this.objDatabase.GetWODefaultText();
        }

        /// <summary>
        /// To fetch default tester control no
        /// </summary>
        /// <returns>Tester control no model</returns>
        internal EquipmentInventory GetDefaultTesterControl()
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetDefaultTesterControl();
        }

        /// <summary>
        /// To fetch Hours configuration
        /// </summary>
        /// <returns>{list}</returns>
        internal List<VMHoursConfiguration> GetHoursConfigList(int assignID, string day)
        {
            this.objDatabase = new TALRIVIA.DL.EQ2Database();
            return this.objDatabase.GetHoursConfigList(assignID, day);
        }

        /// <summary>
        /// Inserts the scheduled parts.
        /// </summary>
        /// <param name="requestOfWorkOrder">The request of work order.</param>
        /// <param name="mtSchedEqmFqID">The mt sched eqm fq identifier.</param>
        /// <returns></returns>
        internal string InsertScheduledParts(WorkOrderRequest requestOfWorkOrder, int mtSchedEqmFqID)
        {
            this.objDatabase = new TALRIVIA.DL.EQ2Database();
            return this.objDatabase.InsertScheduledParts(requestOfWorkOrder, mtSchedEqmFqID);
        }

        /// <summary>
        /// Gets the labour HRS list.
        /// </summary>
        /// <param name="workorderID">The workorder identifier.</param>
        /// <returns></returns>
        internal List<VMUserActivity> GetLabourHrsList(int workorderID)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetLabourHrsList(workorderID);
        }

        /// <summary>
        /// Gets the category list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        internal List<Category> GetCategoryList(int pageIndex, string search)
        {
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetCategoryList(pageIndex, search);
        }

        /// <summary>
        /// Gets the specifics list.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="search">The search.</param>
        /// <param name="categoryID">The category identifier.</param>
        /// <returns></returns>
        internal List<Specific> GetSpecificsList(int pageIndex, string search, int categoryID)
        {
            this.objDatabase = new EQ2Database();
            // The category id narrows the paged specifics search together with the page index and
            // search text.
            return this.objDatabase.GetSpecificsList(pageIndex, search,categoryID);

        }

      

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <param name="categoryID">The category identifier.</param>
        /// <returns></returns>
        internal Category GetCategory(int categoryID)
        {
        
            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetCategory(categoryID);
        }

        /// <summary>
        /// Gets the specific.
        /// </summary>
        /// <param name="specificID">The specific identifier.</param>
        /// <returns></returns>
        internal Specific GetSpecific(int specificID)
        {

            this.objDatabase = new EQ2Database();
            return this.objDatabase.GetSpecific(specificID);
        }

        /// <summary>
        /// Deletes the wo attachment.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void DeleteWOAttachment(WOAttachment item)
        {
            this.objDatabase = new EQ2Database();
            // The whole attachment object is passed, not just an id.
            this.objDatabase.DeleteWOAttachment(item);
        }
        #endregion
    }
}
