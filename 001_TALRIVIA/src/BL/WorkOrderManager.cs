/*
 * Business logic for work orders kept in the local database. Most methods put a new
 * WorkOrderHelper into the shared objWoHelper field and return that helper's result.
 * CreateWorkOrder, UpdateWorkOrderDetails and UpdateFailureWO split one WorkOrderRequest into
 * separate rows (group work order, work order, labour, part, down time, device problem code,
 * tester, attachment and task) and write them through the helper in a fixed order. Each of these
 * three sets bIsWOUpdate before SetPartWorkOrder reads it. The accept and decline methods check
 * connectivity, call the web service when online and record the local result with a synced flag,
 * while GetWorkOrderDetails and GetWorkOrderData rebuild response and view models from stored
 * rows.
 */
using TALRIVIA.Common;
using TALRIVIA.DAL;
using TALRIVIA.Models;
using TALRIVIA.Service_Access_Layer;
using TALRIVIA.ViewModel;
using Talrivia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALRIVIA.BL
{
    /// <summary>
    /// Class to handle all bussiness logic on Work Order
    /// </summary>
    public class WorkOrderManager
    {
        /// <summary>
        /// Shared by most methods. Each one assigns a new WorkOrderHelper here before use, so after
        /// any call the field holds the helper from the latest call. A method that calls another
        /// public method partway through (SetPartWorkOrder calls GetParts, CreateWorkOrder calls
        /// GetCloseStatus, GetWorkOrderDetails calls several lookups) finds the field replaced. Its
        /// later helper calls then go to that newer instance. Two threads using one manager share
        /// this single field.
        /// </summary>
        private WorkOrderHelper objWoHelper;

        /// <summary>
        /// Function for Load Control No details from local Database
        /// </summary>
        /// <returns></returns>
        public List<EquipmentInventory> GetControlNoDetails()
        {
            objWoHelper = new WorkOrderHelper();
            // Passes 0 as the control id to GetWOControlDetails, the same helper call the
            // _controlID overload makes with a real id. What 0 selects is decided inside the
            // helper.
            return objWoHelper.GetWOControlDetails(0);
        }

        public List<EquipmentInventory> GetControlNoDetails(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            // pageIndex and search reach the helper unchanged, and page size and search matching
            // are done inside GetWOControlList. The same pattern holds for every (pageIndex,
            // search) method below.
            return objWoHelper.GetWOControlList(pageIndex, search);
        }

        internal int GetWorkOrderID(int groupWorkId)
        {
            objWoHelper = new WorkOrderHelper();
            // Maps a group work order id to its work order id through the helper. Because the
            // method is internal, only code in this assembly can call it.
            return objWoHelper.GetWorkOrderID(groupWorkId);
        }

        /// <summary>
        /// Function for Load Control No details from local Database
        /// </summary>
        /// <param name="_controlID">Control Id</param>
        /// <returns>List of Control No object</returns>
        public List<EquipmentInventory> GetControlNoDetails(int _controlID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWOControlDetails(_controlID);
        }

        /// <summary>
        /// Function for Load Work Order Type (WO Type) details from local DB
        /// </summary>
        /// <returns>List of WO Type object</returns>
        public List<WOType> GetWOTypesDetails()
        {
            objWoHelper = new WorkOrderHelper();
            // Returns the full WO type list from GetWOTypeDetails. This is a different helper call
            // from the GetWoTypeList call behind GetWoTypes.
            return objWoHelper.GetWOTypeDetails();
        }

        public List<WOType> GetWOTypesDetails(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWOTypeList(pageIndex, search);
        }

        public EquipmentType GetEquipementType(int _EqinvID)
        {
            objWoHelper = new WorkOrderHelper();
            // The helper returns a sequence and only its first element is kept. An id with no
            // match gives null, so callers must handle a null EquipmentType.
            return objWoHelper.GetEquipmenttype(_EqinvID).FirstOrDefault();
        }

        public List<Employee> GetRequesters()
        {
            objWoHelper = new WorkOrderHelper();
            // Reads the employee list with id 0. GetAssigEng and GetInitials make this exact call,
            // so all three return the same list under different names.
            return objWoHelper.GetEmployeeList(0);
        }

        /// <summary>
        /// Function to get List of Requesters from local database
        /// </summary>
        /// <returns></returns>
        public Employee GetRequesters(int requesterId)
        {
            objWoHelper = new WorkOrderHelper();
            var empDetails = objWoHelper.GetEmployeeList(requesterId);
            // A null list from the helper returns null. An empty list also returns null through
            // FirstOrDefault, so callers cannot tell "no list" from "no matching employee".
            if (empDetails != null)
            {
                return empDetails.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        ///  Function to get list of department from local database
        /// </summary>
        /// <returns></returns>
        public List<Department> GetDepartments()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDepartmentList();
        }

        public Department GetDepartments(int departmentId)
        {
            objWoHelper = new WorkOrderHelper();
            // Returns a single Department rather than a list, and the helper overload does the
            // match on departmentId. The same single-item pattern applies to the other (int id)
            // overloads for locations, priorities, WO types, specialities, subcodes, statuses,
            // codes, components, POs and parts.
            return objWoHelper.GetDepartmentList(departmentId);
        }

        /// <summary>
        ///  Function to get list of Locations from local database
        /// </summary>
        /// <returns></returns>
        public List<Location> GetLocations()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetLocationList();
        }

        public Location GetLocations(int locatioId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetLocationList(locatioId);
        }

        /// <summary>
        /// Function to get List of priority from local database
        /// </summary>
        /// <returns></returns>
        public List<WOPriority> GetPriorities()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPriorityList();
        }

        public WOPriority GetPriorities(int priorityId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPriorityList(priorityId);
        }

        public int GetIncomingInspectionId()
        {
            objWoHelper = new WorkOrderHelper();
            // Returns the incoming inspection id as stored locally. No argument is passed, so the
            // helper decides which record is read.
            return objWoHelper.GetIncomingInspectionId();
        }

        /// <summary>
        /// function to get WO Peiority list by service area
        /// </summary>
        /// <param name="serviceArea">serviceArea</param>
        /// <returns></returns>
        public List<WOPriority> GetPrioritiesFromServiceArea(int serviceArea)
        {
            objWoHelper = new WorkOrderHelper();
            // Only priorities tied to the given service area are returned. The filtering happens
            // in GetPriorityFromServiceAreaList.
            return objWoHelper.GetPriorityFromServiceAreaList(serviceArea);

        }

        /// <summary>
        /// Get value for WO Type Combo Box
        /// </summary>
        /// <returns></returns>
        public List<WOType> GetWoTypes()
        {
            objWoHelper = new WorkOrderHelper();
            // Uses GetWoTypeList, not the GetWOTypeDetails call behind GetWOTypesDetails. A change
            // to one list does not reach the other.
            return objWoHelper.GetWoTypeList();
        }

        public WOType GetWoTypes(int woTypeId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWoTypeList(woTypeId);
        }

        public List<WOAttachment> GetAttachmentList(int workOrderId)
        {
            objWoHelper = new WorkOrderHelper();
            // Attachments for one work order, looked up by its id through the helper.
            return objWoHelper.GetAttachmentList(workOrderId);
        }

        /// <summary>
        /// Function to get List of WO Assgn Engg from local database
        /// </summary>
        /// <returns></returns>
        public List<Employee> GetAssigEng()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetEmployeeList(0);
        }

        public List<Employee> GetAssigEng(int _assignEngId)
        {
            objWoHelper = new WorkOrderHelper();
            // Unlike GetRequesters(int), which keeps only the first match, this returns the whole
            // list the helper yields for _assignEngId.
            return objWoHelper.GetEmployeeList(_assignEngId);
        }

        public List<MTSpecial> GetSpecialities()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetSpecialityList();
        }

        public MTSpecial GetSpecialities(int specialId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetSpecialityList(specialId);
        }

        public List<Subcodes> GetFailureOrSubCodes()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetFailureOrSubCodeList();
        }

        public Subcodes GetFailureOrSubCodes(int _subCodeID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetFailureOrSubCodeList(_subCodeID);
        }

        public List<WOStatus> GetStatuses()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetStatusList();
        }

        public WOStatus GetStatuses(int _statusId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetStatusList(_statusId);
        }

        public List<Procedure> GetProcedures(int _wokorderNo = 0)
        {
            objWoHelper = new WorkOrderHelper();
            // _wokorderNo defaults to 0 and is passed as is. A call with a single int argument
            // binds here, not to the (pageIndex, search) overload below, because that overload
            // needs a string.
            return objWoHelper.GetWOProcedureDetails(_wokorderNo);
        }

        public List<Procedure> GetProcedures(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWOProcedureList(pageIndex, search);
        }

        public List<Employee> GetInitials()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetEmployeeList(0);
        }

        public List<WOCodes> GetWoCodes()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWoCodeList();
        }

        public WOCodes GetWoCodes(int WoCodeID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWoCodeList(WoCodeID);
        }

        public List<Component> GetComponents()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetComponentList();
        }

        public Component GetComponents(int componentId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetComponentList(componentId);
        }

        public List<PO> GetPoNumbers()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPoNumberList();
        }

        public string AcceptWorkorder(int assignId, int groupWorkId, bool v)
        {
            objWoHelper = new WorkOrderHelper();
            // Records the acceptance locally with the flag always true and no connectivity check
            // or service call. The async overloads further down choose the flag from a
            // connectivity check instead.
            return objWoHelper.AcceptWorkorderAsync(assignId, groupWorkId, true);
        }

        public PO GetPoNumbers(int POId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPoNumberList(POId);
        }

        public List<Parts> GetParts()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPartList();
        }

        public void EscalateWO(List<int> lstItems)
        {
            objWoHelper = new WorkOrderHelper();
            // Hands the whole id list to the helper in one call. Escalation logic and handling of
            // an empty list are left to EscalateWO.
            objWoHelper.EscalateWO(lstItems);
        }

        public List<Parts> GetParts(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPartList(pageIndex, search);
        }

        public Parts GetParts(int _PartId)
        {
            objWoHelper = new WorkOrderHelper();
            // Returns one Parts object. SetPartWorkOrder and GetWorkOrderDetails read PartNumber
            // from it.
            return objWoHelper.GetPartList(_PartId);
        }

        public void GetStockAvailability()
        {
        }


        /// <summary>
        /// Function to getting list from local database for requester search and initial search
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<Employee> GetRequestersList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            // Same paged employee query as GetAssigEngList and GetInitialList. All three pass
            // pageIndex and search straight to GetEmployeeList.
            return objWoHelper.GetEmployeeList(pageIndex, search);
        }

        public List<Department> GetDepartmentsList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDepartmentList(pageIndex, search);
        }

        public List<WorkOrder> GetWorkOrder()
        {
            objWoHelper = new WorkOrderHelper();
            // Passes 0 as the work order id to the same helper call that GetWorkOrder(int) uses
            // with a real id.
            return objWoHelper.GetWorkOrder(0);
        }

        public List<Location> GetLocationsList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetLocationList(pageIndex, search);
        }

        public List<WOPriority> GetPrioritiesList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPrioritiesList(pageIndex, search);
        }

        public List<WorkOrder> GetWorkOrder(int _woId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWorkOrder(_woId);

        }

        public List<Employee> GetAssigEngList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetEmployeeList(pageIndex, search);
        }

        public List<Location> GetStorageLocations()
        {
            objWoHelper = new WorkOrderHelper();
            // Storage locations come from the same GetLocationList call as GetLocations. Both
            // methods return the same data.
            return objWoHelper.GetLocationList();
        }

        public Location GetStorageLocations(int _locationId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetLocationList(_locationId);
        }

        public List<MTSpecial> GetSpecialitiesList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetSpecialityList(pageIndex, search);
        }

        public List<Subcodes> GetFailureOrSubCodesList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetFailureOrSubCodeList(pageIndex, search);
        }

        public List<WOStatus> GetStatusesList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetStatusList(pageIndex, search);
        }

        public List<EquipmentInventory> GetTesterControlNumbers()
        {
            objWoHelper = new WorkOrderHelper();
            // Tester control numbers are EquipmentInventory rows, read from a helper list separate
            // from GetWOControlDetails.
            return objWoHelper.GetTesterControlNoList();
        }

        /// <summary>
        /// Function to list initial for search
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<Employee> GetInitialList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetEmployeeList(pageIndex, search);
        }

        public EquipmentInventory GetTesterControlNumbers(int _ControlId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetTesterControlNoList(_ControlId);
        }

        public List<WOCodes> GetWoCodesList(int pageIndex, string search)
        {
            
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWoCodeList(pageIndex, search);
        }

        public List<Component> GetComponentsList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetComponentList(pageIndex, search);
        }

        public List<PO> GetPoNumbersList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPoNumbersList(pageIndex, search);
        }

        public List<DownWO> GetDownTimeList()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDownTimeList();
        }

        public DownWO GetDownTimeList(int _DownID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDownTimeList(_DownID);
        }

        public List<EquipmentInventory> GetTesterControlNumbers(int pageindex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetTesterControlNoList(pageindex, search);
        }

        public List<FdaDPC> GetDPCodes()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDPCodeList();
        }

        public FdaDPC GetDPCodes(int _dpcId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDPCodeList(_dpcId);
        }

        public List<BillingCodes> GetBillingCodes()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetBillingCodeList();
        }       

        public List<DownWO> GetDownTimeList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDownTimeList(pageIndex, search);
        }

        public BillingCodes GetBillingCodes(int _bcId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetBillingCodeList(_bcId);
        }

        public List<BillingCodes> GetBillingCodesList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetBillingCodeList(pageIndex, search);
        }

        public List<FdaDPC> GetDPCodes(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDPCodeList(pageIndex, search);
        }

        /// <summary>
        /// Function to create successfull work if fetching pending work orders from WS successfull else pending work order
        /// </summary>
        /// <param name="controlId"></param>
        /// <param name="workOrderTypeId"></param>
        /// <param name="procedureId"></param>
        /// <param name="assignEngineerId"></param>
        /// <returns></returns>
        public async Task<int> CreatWorkOrder(int controlNo, int workOrderType, int procedure, int empID, string token, int _workorderId = 0, int taskWoId = 0, string devMac = "test")
        {
            // Fills only the ids and the token. WOPriorityId is fixed at 0, and the parent and
            // task work order ids default to 0 when not given. The int returned is whatever
            // InsertWorkOrder yields, and CreateFailureWO uses it as the child work order id.
            objWoHelper = new WorkOrderHelper();
            var _WODetails = new SetWorkOrderDetails()
            {
                ControlNo = controlNo,
                WorkOrderType = workOrderType,
                Procedure = procedure,
                AssigEngID = empID,
                LoginToken = token,
                WOPriorityId = 0,
                TaskWoID = taskWoId,
                ParentWoID = _workorderId
            };

            // devMac goes only to the helper and is not stored in the details object.
            return await objWoHelper.InsertWorkOrder(_WODetails, devMac);
        }

        /// <summary>
        /// Function to save a new work order with all its details to local database
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="MtSchedEqmFqID"></param>
        /// <returns></returns>
        public string CreateWorkOrder(WorkOrderRequest requestOfWorkOrder, int MtSchedEqmFqID = 0)
        {
            // Logged-in employee details. At 553 they are compared with the assigned engineer to
            // decide whether the new order starts accepted. The method returns "success" once
            // every step has run, and the helper writes' return values are never inspected.
            var empInfo = new SettingManager().GetEmployeeDetails();
            var objGroupWo = new GroupWorkOrder();
            var objWorkOrd = new WorkOrder();
            var objEmpWo = new EmployeeWO();
            var objPartWO = new PartWorkOrder();
            objWoHelper = new WorkOrderHelper();
            // Must be false before SetPartWorkOrder runs at 582, so a new order's part row also
            // gets the PO, WO code, billing flag and part number. UpdateWorkOrderDetails sets it
            // true instead.
            bIsWOUpdate = false;

            //Control No update for Group Work Order
            SetControlNo(requestOfWorkOrder, ref objGroupWo);
            // When the logged-in employee is the assigned engineer, the order is marked accepted
            // with the current time. SetWorkOrder does not touch these two fields, so they survive
            // until UpdateWorkOrder at 579. A null empInfo skips this step.
            if (empInfo != null && empInfo.Id == requestOfWorkOrder.AssgnEngNo)
            {
                objWorkOrd.IsAccept = true;
                objWorkOrd.AcceptedDate = DateTime.Now;
            }
            // The group work order row, holding only the work order id and the control number, is
            // written before any other row for this order.
            objWoHelper.UpdateControlWorkOrder(objGroupWo);

            //Work Order Details
            SetWorkOrder(requestOfWorkOrder, ref objWorkOrd);
            // The attachment flag is set explicitly either way. A null list and an empty list both
            // give false.
            if (requestOfWorkOrder.Attachment != null && requestOfWorkOrder.Attachment.Count > 0)
            {
                objWorkOrd.IsAttchment = true;
            }
            else
            {
                objWorkOrd.IsAttchment = false;
            }

            //Employee-Work Order Details
            SetEmployeeWorkOrder(requestOfWorkOrder, ref objEmpWo);
            // RespondedDate becomes the labour start date when hours were booked or the status is
            // the close status. For example, Hours 0 with an open status leaves it unset, while
            // Hours 0.5 sets it. GetCloseStatus replaces objWoHelper, so the writes that follow
            // use that new helper.
            if (requestOfWorkOrder.Hours > 0 || requestOfWorkOrder.StatusId == GetCloseStatus())
            {
                objWorkOrd.RespondedDate = requestOfWorkOrder.StartDate;
            }
            objEmpWo.EquipmentId = requestOfWorkOrder.ControlNo;
            // The labour row is stored together with the order's mapped Action text and the labour
            // string. The order row is updated only after this insert.
            objWoHelper.InsertEmployeeWorkOrderDetails(objEmpWo, objWorkOrd.Action, requestOfWorkOrder.LabourString);
            objWoHelper.UpdateWorkOrder(objWorkOrd);

            //Part-Work Order Details
            SetPartWorkOrder(requestOfWorkOrder, ref objPartWO);
            // A part row is inserted every time, even when the request names no part, using
            // whatever PartId the request holds.
            objWoHelper.InsertPartWorkOrderDetails(objPartWO);

            //Insert down time codes for WO
            if (requestOfWorkOrder.DownTimeId != null && requestOfWorkOrder.DownTimeId.Count > 0)
            {
                // Only the first down-time id decides which rows are written. See
                // InsertDownTimeRecord.
                InsertDownTimeRecord(requestOfWorkOrder);
            }

            //Insert DPC to WO
            if (requestOfWorkOrder.DeviceProblemCodeId != null && requestOfWorkOrder.DeviceProblemCodeId.Count > 0)
            {
                // One row per device problem code id, in list order. Every id, duplicates
                // included, is passed on to InsertDPCWorkOrder.
                foreach (int dpcId in requestOfWorkOrder.DeviceProblemCodeId)
                {
                    var objDpcWo = new DPCWorkOrder();
                    SetDPCodeWorkOrder(requestOfWorkOrder, dpcId, ref objDpcWo);
                    objWoHelper.InsertDPCWorkOrder(objDpcWo);
                }
            }

            //Insert tester control numbers to WO
            if (requestOfWorkOrder.TesterControlId != null && requestOfWorkOrder.TesterControlId.Count > 0)
            {
                // One tester row per tester inventory id in the request, in list order.
                foreach (int testerInvId in requestOfWorkOrder.TesterControlId)
                {
                    var objTesterWo = new TesterWo();
                    SetTesterWorkOrder(requestOfWorkOrder, testerInvId, ref objTesterWo);
                    objWoHelper.InsertTesterWorkOrderDetails(objTesterWo);
                }
            }

            //Insert Attachment to WO
            if (requestOfWorkOrder.Attachment != null && requestOfWorkOrder.Attachment.Count > 0)
            {
                // Each attachment is copied into a new WOAttachment tied to this work order, so
                // the source objects are not written directly.
                foreach (var attachmntSrc in requestOfWorkOrder.Attachment)
                {
                    var objWoImg = new WOAttachment();
                    SetWorkOrderAttachment(requestOfWorkOrder, attachmntSrc, ref objWoImg);
                    objWoHelper.InsertWorkOrderAttachment(objWoImg);
                }
            }

            //Insert tasks to WO
            if (requestOfWorkOrder.PMTasks != null && requestOfWorkOrder.PMTasks.Count > 0)
            {
                // Tasks keep the Sequence they arrived with, and the stored task returned by
                // InsertTaskWorkOrder is not read back. UpdateWorkOrderDetails renumbers tasks and
                // reads them back instead.
                foreach (var pmtask in requestOfWorkOrder.PMTasks)
                {
                    var objTaskWo = new TaskWo();
                    SetTaskWorkOrder(requestOfWorkOrder, pmtask, ref objTaskWo);
                    objWoHelper.InsertTaskWorkOrder(objTaskWo);
                }
            }

            //Insert scheduled parts for the PM schedule
            if (MtSchedEqmFqID > 0)
            {
                // Runs only for a PM schedule id above 0. The default 0 skips scheduled parts
                // entirely.
                objWoHelper.InsertScheduledParts(requestOfWorkOrder, MtSchedEqmFqID);
            }

            return "success";
        }
       
        /// <summary>
        /// Private function for setting WorkOrder Details from request to DBEntity(TALRIVIA.Models.WorkOrder)
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objWorkOrd"></param>
        private void SetWorkOrder(WorkOrderRequest requestOfWorkOrder, ref WorkOrder objWorkOrd)
        {
            // Copies request fields onto a fresh WorkOrder row. IsAttchment, IsAccept,
            // AcceptedDate and RespondedDate are left for the caller to set.
            objWorkOrd.WorkOrderId = requestOfWorkOrder.WoNo;
            objWorkOrd.RequestId = requestOfWorkOrder.RequesterNo;
            objWorkOrd.DepartmentId = requestOfWorkOrder.DepartmentNo;
            objWorkOrd.LocationId = requestOfWorkOrder.LocationNo;
            objWorkOrd.WOPriorityId = requestOfWorkOrder.PriorityNo;
            objWorkOrd.WOTypeId = requestOfWorkOrder.WoTypeNo;
            objWorkOrd.WOEstimateHrs = requestOfWorkOrder.EstHours;
            objWorkOrd.WOIssueDate = requestOfWorkOrder.IssueDate;
            objWorkOrd.EmployeeId = requestOfWorkOrder.AssgnEngNo;
            objWorkOrd.MTSpecialId = requestOfWorkOrder.SpecialityNo;
            objWorkOrd.SubCodeId = requestOfWorkOrder.SubCodeNo;
            objWorkOrd.WOStatusId = requestOfWorkOrder.StatusId;
            objWorkOrd.WOStatusDate = requestOfWorkOrder.StatusDate;
            objWorkOrd.MProcedureId = requestOfWorkOrder.ProcedureId;
            objWorkOrd.Request = requestOfWorkOrder.RequestComment;
            objWorkOrd.Action = requestOfWorkOrder.ActionComment;
            objWorkOrd.BillingCodeId = requestOfWorkOrder.BillingCodeId;
            objWorkOrd.DueDate = requestOfWorkOrder.DueDate;
            objWorkOrd.Signature = requestOfWorkOrder.SignatureString;
            // Every work order row built here carries IsSynchData 1, whichever caller it comes
            // from.
            objWorkOrd.IsSynchData = 1;
            objWorkOrd.CategoryID = requestOfWorkOrder.CategoryID;
            objWorkOrd.SpecificID = requestOfWorkOrder.SpecificID;
            objWorkOrd.DueDate = requestOfWorkOrder.DueDate;
            objWorkOrd.LaborEng = requestOfWorkOrder.LaborEng;
            objWorkOrd.LaborStatDate = requestOfWorkOrder.LaborStatDate;
            objWorkOrd.isUpdatedManufacturer = requestOfWorkOrder.isUpdatedManufacturer;
            objWorkOrd.isUpdatedAssetNo = requestOfWorkOrder.isUpdatedAssetNo;
            objWorkOrd.isUpdatedSerialNo = requestOfWorkOrder.isUpdatedSerialNo;
            objWorkOrd.isUpdatedEQType = requestOfWorkOrder.isUpdatedEQType;

            objWorkOrd.isUpdatedModel = requestOfWorkOrder.isUpdatedModel;
            objWorkOrd.UpdatedAssetNo = requestOfWorkOrder.UpdatedAssetNo;
            objWorkOrd.UpdatedSerialNo = requestOfWorkOrder.UpdatedSerialNo;
            objWorkOrd.UpdatedManufacturer = requestOfWorkOrder.UpdatedManufacturer;
            objWorkOrd.UpdatedEQType = requestOfWorkOrder.UpdatedEQType;
            objWorkOrd.UpdatedModel = requestOfWorkOrder.UpdatedModel;

            objWorkOrd.UpdatedManufacturerId = requestOfWorkOrder.UpdatedManufacturerId;
            objWorkOrd.UpdatedEQTypeId = requestOfWorkOrder.UpdatedEQTypeId;
            objWorkOrd.UpdatedModelId = requestOfWorkOrder.UpdatedModelId;

            // The equipment location override is read from the request's "No" and "Name"
            // properties and stored under the row's "ID" and "Description" properties.
            objWorkOrd.UpdatedEQLocationID = requestOfWorkOrder.UpdatedEQLocationNo;
            objWorkOrd.UpdatedEQLocationDescription = requestOfWorkOrder.UpdatedEQLocationName;
            objWorkOrd.isUpdatedEQLocation = requestOfWorkOrder.isUpdatedEQLocation;

            // The signature timestamp is the device time at mapping, and it is set only for a
            // non-blank signature. A null, empty or whitespace signature leaves the timestamp
            // unset.
            if (!string.IsNullOrWhiteSpace(requestOfWorkOrder.SignatureString))
            {
                objWorkOrd.SignatureTimestamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Function to Set ControlNo for WorkOrderDetails of request to DBEntity(TALRIVIA.Models.WorkOrder)
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objGroupWo"></param>
        private void SetControlNo(WorkOrderRequest requestOfWorkOrder, ref GroupWorkOrder objGroupWo)
        {
            // Sets only the work order id and the control number. GroupWorkOrderId keeps its
            // default here, unlike UpdateWorkOrderDetails, which sets it from each GroupWOList
            // entry.
            objGroupWo.WorkOrderId = requestOfWorkOrder.WoNo;
            objGroupWo.EquipmentId = requestOfWorkOrder.ControlNo;
        }

        /// <summary>
        /// Function to set EmployeeWorkOrder Details from request to DBEntity(TALRIVIA.Models.EmployeeWO)
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objEmpWo"></param>
        private void SetEmployeeWorkOrder(WorkOrderRequest requestOfWorkOrder, ref EmployeeWO objEmpWo)
        {
            // The labour row belongs to the person in IntialsId, who may differ from the assigned
            // engineer in AssgnEngNo.
            objEmpWo.WorkOrderId = requestOfWorkOrder.WoNo;
            objEmpWo.EmployeeId = requestOfWorkOrder.IntialsId;
            objEmpWo.StartDate = requestOfWorkOrder.StartDate;
            // Hours arrive as a decimal and are stored as seconds through
            // Constants.ConvertDecimalToSeconds. InsertDownTimeRecord uses the same conversion to
            // date the backlogged row.
            objEmpWo.TotalTime = Constants.ConvertDecimalToSeconds(requestOfWorkOrder.Hours);
            objEmpWo.LaborAmount = requestOfWorkOrder.LabourLumpSum;
            objEmpWo.WOCodesId = requestOfWorkOrder.WoCodeId;
            objEmpWo.ComponentId = requestOfWorkOrder.ComponentId;
            objEmpWo.POId = requestOfWorkOrder.POId;
            objEmpWo.IsBillable = requestOfWorkOrder.isBillable;
            objEmpWo.PartAverage = requestOfWorkOrder.isAvg;
            objEmpWo.Premium = requestOfWorkOrder.Premium;
            objEmpWo.EquipmentId = requestOfWorkOrder.ControlNo;
        }

        public string UpdateWorkOrderAdditionalDetails(WorkOrdersSummary orderRequest)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.UpdateWorkOrderAdditionalDetails(orderRequest);
        }

        /// <summary>
        /// Private function to set DownTime Details from request to DBEntity(TALRIVIA.Models.DownTimeWorkOrder) UPDATE
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objDownTimeWo"></param>

        private void SetDownnTimeWorkOrder(WorkOrderRequest requestOfWorkOrder, int DownTimeWoId, ref DownTimeWorkOrder objDownTimeWo)
        {
            // Builds one down-time row per code with no Since date. Only UpdateFailureWO uses it,
            // while InsertDownTimeRecord derives both codes and dates from the first id.
            objDownTimeWo.WorkOrderId = requestOfWorkOrder.WoNo;
            objDownTimeWo.DownCodesId = DownTimeWoId;
        }

        public string SetPriorities(List<WOPriority> priorityList,int empID)
        {
            objWoHelper = new WorkOrderHelper();
            // The whole priority list and the employee id go to the helper in one call, which
            // returns the result string.
            return objWoHelper.SetPriorities(priorityList, empID);
        }

        /// <summary>
        /// Private function to set DPCode Details from request to DBEntity(TALRIVIA.Models.DPCWorkOrder) UPDATE
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objDPCeWo"></param>

        private void SetDPCodeWorkOrder(WorkOrderRequest requestOfWorkOrder, int DeviceProblemCodeNo, ref DPCWorkOrder objDPCeWo)
        {
            // Links one device problem code id to the request's work order. Called once per id.
            objDPCeWo.WorkOrderId = requestOfWorkOrder.WoNo;
            objDPCeWo.FdaDpcPkid = DeviceProblemCodeNo;
        }

        /// <summary>
        /// Private funtion to set Parts Details from request to DBEntity(TALRIVIA.Models.PartWorkOrder)
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objPartWO"></param>
        private void SetPartWorkOrder(WorkOrderRequest requestOfWorkOrder, ref PartWorkOrder objPartWO)
        {
            // The fields set before the flag check are written on every path, create and update
            // alike.
            objPartWO.WorkOrderId = requestOfWorkOrder.WoNo;
            objPartWO.PartsId = requestOfWorkOrder.PartId;
            objPartWO.QuantiyPartWorkOrder = requestOfWorkOrder.Quantity;
            objPartWO.PartAmount = requestOfWorkOrder.PartLumpSum;
            objPartWO.StoragelocationId = requestOfWorkOrder.StorageLocationId;
            objPartWO.EquipmentId = requestOfWorkOrder.ControlNo;
            objPartWO.IsSynch = true;
            objPartWO.WOSDate = requestOfWorkOrder.IssueDate;

            // bIsWOUpdate must already be set by the caller. On create or failure update (false),
            // the PO, WO code, billing flag and part number are also copied. On
            // UpdateWorkOrderDetails (true), they keep their defaults. GetParts replaces
            // objWoHelper as a side effect.
            if(!bIsWOUpdate)
            {
                objPartWO.PoId = requestOfWorkOrder.POId;
                objPartWO.WOCodesId = requestOfWorkOrder.WoCodeId;
                objPartWO.WOSDate = requestOfWorkOrder.IssueDate;
                objPartWO.IsBillable = requestOfWorkOrder.isBillable;
                // GetParts returns a single Parts object here, and PartNumber is read from it
                // when found. A part id that is not found locally leaves PartNumber unset.
                objPartWO.PartNumber = GetParts(requestOfWorkOrder.PartId)?.PartNumber;
            }


        }

        /// <summary>
        /// Private Function to set Tester WorkOrder Details from request to DBEntity(TALRIVIA.Models.TesterWo) UPDATE
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="objTesterWo"></param>
        private void SetTesterWorkOrder(WorkOrderRequest requestOfWorkOrder, int TesterControlNo, ref TesterWo objTesterWo)
        {
            // Links one tester inventory id to the request's work order. Called once per id.
            objTesterWo.WorkOrderId = requestOfWorkOrder.WoNo;
            objTesterWo.EquipmentId = TesterControlNo;
        }

        /// <summary>
        /// Get operation based on EQINVID for dialog notification
        /// </summary>
        /// <param name="eqinvId"></param>
        /// <returns></returns>
        public string GetAgeOfDeviceMessage(int eqinvId)
        {
            // The message text for the device's age is built by the helper from the equipment
            // inventory id.
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetAgeOfDeviceMessage(eqinvId);
        }

        /// <summary>
        ///  Private Function to set Workorder Attachment image Details from request to DBEntity(TALRIVIA.Models.WOAttachment) UPDATE
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <param name="attachmentsrc"></param>
        /// <param name="objWoImg"></param>
        private void SetWorkOrderAttachment(WorkOrderRequest requestOfWorkOrder, WOAttachment attachmentsrc, ref WOAttachment objWoImg)
        {
            // Copies the name, image, description and local id from the supplied attachment into a
            // new row under the request's work order number. The source's own work order id is
            // ignored.
            objWoImg.WorkOrderId = requestOfWorkOrder.WoNo;
            objWoImg.AttachmentName = attachmentsrc.AttachmentName;
            objWoImg.AttachmentImage = attachmentsrc.AttachmentImage;
            objWoImg.WOAttachmentLocalId = attachmentsrc.WOAttachmentLocalId;
            objWoImg.AttachmentDescription = attachmentsrc.AttachmentDescription;

        }

        private void SetTaskWorkOrder(WorkOrderRequest requestOfWorkOrder, PmTask _pmTask, ref TaskWo objTaskWo)
        {
            objTaskWo.TaskWoId = _pmTask.TaskWoId;
            objTaskWo.WorkOrderId = requestOfWorkOrder.WoNo;
            objTaskWo.MTaskId = _pmTask.Mtask_id;
            objTaskWo.Minimum = _pmTask.Min;
            objTaskWo.Maximum = _pmTask.Max;
            objTaskWo.Outcome = _pmTask.Outcome;
            // A null Reading is stored as an empty string rather than null. Any other value is
            // stored through ToString.
            if (_pmTask.Reading != null)
            {
                objTaskWo.Reading = _pmTask.Reading.ToString();
            }
            else
            {
                objTaskWo.Reading = string.Empty;
            }
            objTaskWo.Sequence = _pmTask.Sequence;
            objTaskWo.TaskWoLocalId = _pmTask.TaskLocalWoId;
            objTaskWo.ServiceAreaId = _pmTask.Corp_id;
            objTaskWo.MTTaskName = _pmTask.Mttasknam;

        }

        private void SetPMTaskWorkOrder(WorkOrderRequest requestOfWorkOrder ,PmTask _pmTask, TaskWo objTaskWo)
        {
            // Reverses SetTaskWorkOrder. It copies the stored TaskWo back onto the caller's PmTask
            // in place, so ids and sequence assigned at save time reach the caller. A Reading
            // stored as empty comes back as empty, not null.
            _pmTask.TaskWoId = objTaskWo.TaskWoId;
            _pmTask.Mtask_id = objTaskWo.MTaskId;
            _pmTask.Min = objTaskWo.Minimum; 
            _pmTask.Max = objTaskWo.Maximum;
            _pmTask.Outcome = objTaskWo.Outcome;
            _pmTask.Reading = objTaskWo.Reading;
            _pmTask.Sequence = objTaskWo.Sequence;
            _pmTask.TaskLocalWoId = objTaskWo.TaskWoLocalId;
            _pmTask.Corp_id = objTaskWo.ServiceAreaId;
            _pmTask.Mttasknam = objTaskWo.MTTaskName;
        }

        /// <summary>
        /// A mode flag read only by SetPartWorkOrder. It is true during UpdateWorkOrderDetails and
        /// false during CreateWorkOrder and UpdateFailureWO, and it keeps its last value between
        /// calls.
        /// </summary>
        private bool bIsWOUpdate;

        /// <summary>
        /// Function to update the Failure work order
        /// </summary>
        /// <param name="workOrderId"></param>
        /// <param name="strRequest"></param>
        /// <returns></returns>
        public string UpdateFailureWorkOrder(int workOrderId, string strRequest)
        {
            objWoHelper = new WorkOrderHelper();
            // The work order id and request string go to the helper, which performs the update and
            // returns its result string.
            return objWoHelper.UpdateFailureWorkOrder(workOrderId, strRequest);
        }

        /// <summary>
        /// Function to select the Outcomes from DB
        /// </summary>
        /// <returns></returns>
        public List<Outcome> GetOutcomes()
        {
            objWoHelper = new WorkOrderHelper();
            // Passes 0 to GetOutcomes, and the helper decides what 0 selects.
            return objWoHelper.GetOutcomes(0);
        }
  
        /// <summary>
        /// Selcted parent and child workorders
        /// </summary>
        /// <param name="_workOrderId"></param>
        /// <returns></returns>
        public WorkOrderResponse GetWorkOrderDetails(int _workOrderId,int _woNumber=0)
        {
            objWoHelper = new WorkOrderHelper();
            
            // The summary of related work orders is fetched first from both ids. _woNumber
            // defaults to 0 when not given.
            var eWorkOrdRes = new WorkOrderResponse() { OthersWorkordersSummary = objWoHelper.OtherWOSummary(_workOrderId, _woNumber) };
            var lstEmpWo = objWoHelper.GetEmpWorkOrderForDetails(_workOrderId);
            // With several labour rows, the last one supplies hours, premium, amounts, flags and
            // the code, component and PO lookups. For example, rows for two visits show the second
            // visit's values. Each lookup replaces objWoHelper.
            if (lstEmpWo != null && lstEmpWo.Count > 0)
            {
                eWorkOrdRes.Hours = lstEmpWo.LastOrDefault().TotalTime;
                eWorkOrdRes.Premium = lstEmpWo.LastOrDefault().Premium;
                eWorkOrdRes.LabourLumpSum = lstEmpWo.LastOrDefault().LaborAmount;
                eWorkOrdRes.isBilliable = lstEmpWo.LastOrDefault().IsBillable;
                eWorkOrdRes.isAverage = lstEmpWo.LastOrDefault().PartAverage;
                eWorkOrdRes.WoCode = GetWoCodes(lstEmpWo.LastOrDefault().WOCodesId);
                eWorkOrdRes.Component = GetComponents(lstEmpWo.LastOrDefault().ComponentId);
                eWorkOrdRes.PONo = GetPoNumbers(lstEmpWo.LastOrDefault().POId);
                eWorkOrdRes.StartDate = lstEmpWo.LastOrDefault().StartDate;
            }

            var lstPart = objWoHelper.GetPartWOForDetails(_workOrderId);
            // The first part row is used. A PartsId of -1 shows "NOT USED" without a part lookup,
            // and any other id is resolved through GetParts.
            if (lstPart != null && lstPart.Count > 0)
            {
                eWorkOrdRes.PartId = lstPart.FirstOrDefault().PartsId;
                eWorkOrdRes.Quantity = lstPart.FirstOrDefault().QuantiyPartWorkOrder;
                eWorkOrdRes.PartLumSum = lstPart.FirstOrDefault().PartAmount;
                if (lstPart.FirstOrDefault().PartsId == -1)
                {
                    eWorkOrdRes.PartNum = "NOT USED";
                }
                else
                {
                    eWorkOrdRes.PartNum = GetParts(lstPart.FirstOrDefault().PartsId).PartNumber;
                }
                eWorkOrdRes.StorageLocation = GetStorageLocations(lstPart.FirstOrDefault().StoragelocationId);
            }

            var lstWo = objWoHelper.GetUpdateWorkOrderDetails(_workOrderId);
            // The first work order row fills most fields, while Category and Specific come from
            // the last row. With a single row, both come from the same row.
            if (lstWo != null && lstWo.Count > 0)
            {
                eWorkOrdRes.ActionComment = lstWo.FirstOrDefault().Action;
                eWorkOrdRes.Status = GetStatuses(lstWo.FirstOrDefault().WOStatusId);
                eWorkOrdRes.Subcode = GetFailureOrSubCodes(lstWo.FirstOrDefault().SubCodeId);
                eWorkOrdRes.BillingCode = GetBillingCodes(lstWo.FirstOrDefault().BillingCodeId);
                eWorkOrdRes.Department = lstWo.FirstOrDefault().DepartmentName;
                eWorkOrdRes.Location = lstWo.FirstOrDefault().LocationDescription;
                eWorkOrdRes.Speciality = lstWo.FirstOrDefault().MSpeciality;
                eWorkOrdRes.SpecialityId = lstWo.FirstOrDefault().MTSpecialId;
                eWorkOrdRes.WOType = lstWo.FirstOrDefault().TypeName;
                eWorkOrdRes.Priority = lstWo.FirstOrDefault().PriorityName;
                // Tasks are read here by the row's WorkOrderId and replaced at 984 by tasks read
                // by _workOrderId.
                eWorkOrdRes.PMTasks = GetTaskByWorkorder(lstWo.FirstOrDefault().WorkOrderId);
                eWorkOrdRes.ServiceArea = lstWo.FirstOrDefault().AreaName;
                eWorkOrdRes.DueDate = lstWo.FirstOrDefault().DueDate;
                eWorkOrdRes.StatusDate = lstWo.FirstOrDefault().WOStatusDate;
                eWorkOrdRes.IssueDate = lstWo.FirstOrDefault().WOIssueDate;
                eWorkOrdRes.WOEstimateHrs = lstWo.FirstOrDefault().WOEstimateHrs;
                eWorkOrdRes.Requester = GetRequesters(lstWo.FirstOrDefault().RequestId);
                eWorkOrdRes.Priorities = GetPriorities(lstWo.FirstOrDefault().WOPriorityId);
                eWorkOrdRes.AssignedEngg = GetAssignedEngineer(lstWo.FirstOrDefault().EmployeeId);
                eWorkOrdRes.Category = GetCategory(lstWo.LastOrDefault().CategoryID);
                eWorkOrdRes.Specific = GetSpecific(lstWo.LastOrDefault().SpecificID);
                eWorkOrdRes.Signature = lstWo.FirstOrDefault().Signature;
                eWorkOrdRes.SignatureTimestamp = lstWo.FirstOrDefault().SignatureTimestamp;
                eWorkOrdRes.LaborEng = lstWo.FirstOrDefault().LaborEng;
                eWorkOrdRes.LaborStartDate = lstWo.FirstOrDefault().LaborStatDate;
                eWorkOrdRes.WOTypeId = lstWo.FirstOrDefault().WOTypeId;
                eWorkOrdRes.LastInspectionDate = lstWo.FirstOrDefault().LastInspectionDate;
            }

            // Down time, DPC, tester and attachment lists are read whether or not the blocks above
            // found rows, so they depend only on _workOrderId.
            var lstDownTime = GetDownTimeByWOId(_workOrderId);
            eWorkOrdRes.DownTime = lstDownTime;

            var lstDPC = GetDPCodesByWOId(_workOrderId);
            eWorkOrdRes.DPCCodes = lstDPC;

            var lstTesterControlNo = GetTCByWOId(_workOrderId);
            eWorkOrdRes.TesterControls = lstTesterControlNo;

            var lstAttchment = objWoHelper.GetAttachmentsByWOId(_workOrderId);
            eWorkOrdRes.Attachments = lstAttchment;

            // Overwrites any tasks set at 953. Tasks are present even when no work order row was
            // found.
            eWorkOrdRes.PMTasks = GetTaskByWorkorder(_workOrderId);
            return eWorkOrdRes;
        }

        private Specific GetSpecific(int specificID)
        {
            objWoHelper = new WorkOrderHelper();
            // Resolves the specific by id through the helper, and GetWorkOrderDetails calls it
            // with the last work order row's SpecificID.
            return objWoHelper.GetSpecific(specificID);
        }

        private Category GetCategory(int categoryID)
        {
            objWoHelper = new WorkOrderHelper();
            // Resolves the category by id through the helper, and GetWorkOrderDetails calls it
            // with the last work order row's CategoryID.
            return objWoHelper.GetCategory(categoryID);
        }

        public string GetAreaName(int corpID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetAreaName(corpID);
        }

        public Employee GetAssignedEngineer(int employeeId)
        {
            objWoHelper = new WorkOrderHelper();
            // Returns one Employee for the id, read through GetAssignedEngineer rather than the
            // employee list used by GetAssigEng.
            return objWoHelper.GetAssignedEngineer(employeeId);
        }

        private List<EquipmentInventory> GetTCByWOId(int workOrderId)
        {
            objWoHelper = new WorkOrderHelper();
            // Tester control numbers linked to a work order, returned as EquipmentInventory rows.
            return objWoHelper.GetTCByWOId(workOrderId);
        }

        private List<FdaDPC> GetDPCodesByWOId(int workOrderId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDeviceProblemCodeByWOId(workOrderId);
        }

        private List<DownWO> GetDownTimeByWOId(int workOrderId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDownTimeByWOId(workOrderId);
        }

        /// <summary>
        /// Function to update WorkOrder details to local database after local closing of work order
        /// </summary>
        /// <param name="objWorkOrderRequest">objWorkOrderRequest</param>
        /// <returns></returns>
        public WorkOrderRequest UpdateWorkOrderDetails(WorkOrderRequest objRequest, string atext)
        {
            System.Console.WriteLine("*******in WorkOrderRequest UpdateWorkOrderDetails");
            // Set before SetPartWorkOrder at 1065, so this update path leaves the PO, WO code,
            // billing flag and part number unset on the part row.
            bIsWOUpdate = true;
            objRequest.WoNo = Convert.ToInt32(objRequest.WoNo);
            objWoHelper = new WorkOrderHelper();
            //Employee-Work Order Details

            var objEmpWo = new EmployeeWO();
            // The labour row is built from the request just as on create, including seconds
            // converted from Hours.
            SetEmployeeWorkOrder(objRequest, ref objEmpWo);
            // atext is stored with the labour row in place of the mapped Action. CreateWorkOrder
            // passes the order's Action there instead.
            objWoHelper.InsertEmployeeWorkOrderDetails(objEmpWo, atext, objRequest.LabourString);

            //Control No update for Group Work Order
            if (objRequest.GroupWOList != null)
            {
                // One group row per entry, keyed by the entry's GroupWOId and EquipmentId and this
                // request's work order number. A null list skips the step.
                foreach (var gwoId in objRequest.GroupWOList)
                {
                    GroupWorkOrder objGroupWo = new GroupWorkOrder()
                    {
                        EquipmentId = gwoId.EquipmentId,
                        WorkOrderId = objRequest.WoNo,
                        GroupWorkOrderId = gwoId.GroupWOId
                    };
                    //Creating Common function to update control numbers with WO
                    objWoHelper.UpdateGroupWorkOrder(objGroupWo);
                }
            }

            //Part-Work Order Details
            var objPartWO = new PartWorkOrder();
            SetPartWorkOrder(objRequest, ref objPartWO);
            // The part row is inserted without deleting existing ones first, unlike
            // UpdateFailureWO.
            objWoHelper.InsertPartWorkOrderDetails(objPartWO);

            //Work Order Details
            var objWorkOrd = new WorkOrder();
            // The order row is built after the labour and part rows. It is saved through
            // UpdateWorkOrderDetails, a different helper call from the UpdateWorkOrder that
            // CreateWorkOrder uses.
            SetWorkOrder(objRequest, ref objWorkOrd);

            if (objRequest.Attachment != null && objRequest.Attachment.Count > 0)
            {
                objWorkOrd.IsAttchment = true;
            }
            else
            {
                objWorkOrd.IsAttchment = false;
            }

            // The attachment flag is set true or false above before this save. A null list and an
            // empty list both give false.
            objWoHelper.UpdateWorkOrderDetails(objWorkOrd);

            //Update the Next Successor Record in workorder
            if (objRequest.PendingWOList != null && objRequest.PendingWOList.Count>0)
            {
                // Each pending work order in the list is closed with this order's signature and
                // assigned engineer. A null or empty list skips this.
                objWoHelper.ClosePendingWO(objRequest.PendingWOList, objRequest.SignatureString, objRequest.AssgnEngNo);
            }

            //Insert down time codes for WO
            if (objRequest.DownTimeId != null && objRequest.DownTimeId.Count > 0)
            {
                // Existing down-time rows are not cleared first, so each call adds the rows
                // InsertDownTimeRecord chooses.
                InsertDownTimeRecord(objRequest);
            }

            //Delete indvidual tester control numbers from WO
            objWoHelper.DeleteTesterWODetails(objRequest.WoNo);
            //Insert tester control numbers to WO
            if (objRequest.TesterControlId != null && objRequest.TesterControlId.Count > 0)
            {
                // Stored tester rows were deleted just above, so the request's list replaces them.
                // A null or empty list leaves none.
                foreach (int testerInvId in objRequest.TesterControlId)
                {
                    var objTesterWo = new TesterWo();
                    SetTesterWorkOrder(objRequest, testerInvId, ref objTesterWo);
                    objWoHelper.InsertTesterWorkOrderDetails(objTesterWo);
                }
            }


            //Delete Device problem code from WO
            objWoHelper.DeleteDPCWODetails(objRequest.WoNo);
            //Insert DPC to WO
            if (objRequest.DeviceProblemCodeId != null && objRequest.DeviceProblemCodeId.Count > 0)
            {
                // Stored DPC rows were deleted just above, so this list becomes the full set for
                // the order.
                foreach (int dpcId in objRequest.DeviceProblemCodeId)
                {
                    var objDpcWo = new DPCWorkOrder();
                    SetDPCodeWorkOrder(objRequest, dpcId, ref objDpcWo);
                    objWoHelper.InsertDPCWorkOrder(objDpcWo);
                }
            }

            //Insert Attachment to WO
            if (objRequest.Attachment != null && objRequest.Attachment.Count > 0)
            {

                // Attachments are inserted without clearing earlier ones. Repeating an update with
                // the same attachments passes them to the helper again.
                foreach (var attachmntSrc in objRequest.Attachment)
                {
                    var objWoImg = new WOAttachment();
                    SetWorkOrderAttachment(objRequest, attachmntSrc, ref objWoImg);
                    objWoHelper.InsertWorkOrderAttachment(objWoImg);
                }
            }

            //Insert work order men to WO
            if (objRequest.PMTasks != null && objRequest.PMTasks.Count > 0)
            {
                // Tasks are renumbered 1, 2, 3 and so on in list order, whatever their incoming
                // Sequence. For example, three tasks arriving as 5, 2 and 9 are saved as 1, 2 and
                // 3.
                int i = 1;
                List<PmTask> lstUpdatedTasks = new List<PmTask>();
                foreach (var pmtask in objRequest.PMTasks)
                {
                    var objTaskWo = new TaskWo();


                    SetTaskWorkOrder(objRequest, pmtask, ref objTaskWo);
                    objTaskWo.Sequence = i;
                    // Item2 of the helper's result is the stored TaskWo. It is copied back onto
                    // the same PmTask, which is then collected into the list that replaces PMTasks
                    // at 1152.
                    objTaskWo = objWoHelper.InsertTaskWorkOrder(objTaskWo).Item2;
                    SetPMTaskWorkOrder(objRequest, pmtask, objTaskWo);
                    lstUpdatedTasks.Add(pmtask);
                    i++;
                }

                objRequest.PMTasks = lstUpdatedTasks;
            }

            // Returns the same request object, now carrying the stored task values.
            return objRequest;
        }

        private void InsertDownTimeRecord(WorkOrderRequest objRequest)
        {
            // Only the first id is read, and it selects a fixed set of rows. For 1:
            // AmtDueUnitsDown since the issue date plus code 1 since the start date. For 2: code 2
            // since the issue date. For 3: PMOverdue since the issue date plus AmtDueUnitsDown
            // since the start date. For 5: code 5 since the start date. Case 4 is below. Any other
            // first id inserts nothing. Callers check the list is non-null and non-empty first.
            if (objRequest.DownTimeId.FirstOrDefault() == 1)
            {
                DownTimeWorkOrder objDownWo1 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = (int)Constants.DownTimeCodes.AmtDueUnitsDown,
                    Since = objRequest.IssueDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo1);

                DownTimeWorkOrder objDownWo2 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = objRequest.DownTimeId.FirstOrDefault(),
                    Since = objRequest.StartDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo2);
            }
            else if (objRequest.DownTimeId.FirstOrDefault() == 2)
            {
                DownTimeWorkOrder objDownWo = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = objRequest.DownTimeId.FirstOrDefault(),
                    Since = objRequest.IssueDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo);
            }
            else if (objRequest.DownTimeId.FirstOrDefault() == 3)
            {
                DownTimeWorkOrder objDownWo1 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = (int)Constants.DownTimeCodes.PMOverdue,
                    Since = objRequest.IssueDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo1);

                DownTimeWorkOrder objDownWo2 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = (int)Constants.DownTimeCodes.AmtDueUnitsDown,
                    Since = objRequest.StartDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo2);
            }
            else if (objRequest.DownTimeId.FirstOrDefault() == 4)
            {
                DownTimeWorkOrder objDownWo1 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = (int)Constants.DownTimeCodes.PMOverdue,
                    Since = objRequest.IssueDate
                };
                // Case 4 writes three rows: PMOverdue since the issue date, code 4 since the start
                // date, and BackLogged once the booked labour time has passed.
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo1);

                //As from the date of status update
                DownTimeWorkOrder objDownWo2 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = 4,
                    Since = objRequest.StartDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo2);
                //As from the date of status update
                DownTimeWorkOrder objDownWo3 = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = (int)Constants.DownTimeCodes.BackLogged,
                    Since = objRequest.StartDate.AddSeconds((double)Constants.ConvertDecimalToSeconds(objRequest.Hours))
                };
                // The BackLogged date is the start date plus Hours converted to seconds. For
                // example, a 09:00 start with a conversion of 5400 seconds gives 10:30.
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo3);
            }
            else if (objRequest.DownTimeId.FirstOrDefault() == 5)
            {
                DownTimeWorkOrder objDownWo = new DownTimeWorkOrder()
                {
                    WorkOrderId = objRequest.WoNo,
                    DownCodesId = objRequest.DownTimeId.FirstOrDefault(),
                    Since = objRequest.StartDate
                };
                objWoHelper.InsertDownTimeOfWorkOrder(objDownWo);
            }
        }

        public string AddMoreLabour(VMAddMoreLabour _objRequest)
        {
            objWoHelper = new WorkOrderHelper();
            // The whole VMAddMoreLabour request goes to the helper, which returns its result
            // string.
            return objWoHelper.AddMoreLabour(_objRequest);
        }

        public List<PmTask> GetTaskByProcedure(int _procedureId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetTaskByProcedure(_procedureId);
        }

        /// <summary>
        /// Function to update Timestamp for work Order Signature
        /// </summary>
        /// <param name="workOrder"></param>
        /// <returns></returns>
        public string UpdateWorkOrderSignature(WorkOrder workOrder)
        {
            objWoHelper = new WorkOrderHelper();
            // Uses the same helper UpdateWorkOrder call as CreateWorkOrder. Nothing is set here,
            // so the timestamp must already be on the WorkOrder passed in.
            return objWoHelper.UpdateWorkOrder(workOrder);
        }



        public List<VMWorkOrderListing> GetWorkOrderList(VMFilterCriteria filterby)
        {
            objWoHelper = new WorkOrderHelper();
            // Filtering by the VMFilterCriteria is done in GetWorkOrdesListing, and the listing
            // rows are returned as given.
            return objWoHelper.GetWorkOrdesListing(filterby);
        }

        /// <summary>
        /// When online, the web service is called first, and the local row is only marked if it
        /// replies "success". On any other reply, the reply is returned in Message and Data. When offline, the local row
        /// is marked as not synced. IsAccepted is always true in the result.
        /// </summary>
        public async Task<VMAcceptWorkOrder> AcceptWorkorderAsync(int AssignId, int GroupWorkId, LoginParameter loginParameter, int isAcceptDecline)
        {
            objWoHelper = new WorkOrderHelper();
            VMAcceptWorkOrder objAcceptpWo = new VMAcceptWorkOrder();
            bool status = await Constants.IDevice.CheckConnectivity();
            if (status)
            {
                // isAcceptDecline only shapes the XML sent to the service. The local write at 1292
                // is the same helper call whatever its value.
                var acceptWOXMl = new GlobalManager().AcceptDeclineWOXML(GroupWorkId, isAcceptDecline, AssignId);
                string serviceReply = await new Webservice().CallAcceptWOService(AssignId, GroupWorkId, loginParameter, acceptWOXMl);
                // The reply must equal "success" exactly; this is a case-sensitive ordinal match.
                if (serviceReply.Equals("success"))
                {
                    objAcceptpWo.Message = objWoHelper.AcceptWorkorderAsync(AssignId, GroupWorkId, true);
                }
                else
                {
                    objAcceptpWo.Message = serviceReply;
                    objAcceptpWo.Data = serviceReply;
                }
            }

            else
            {
                // The helper's result string becomes Message whether the row is flagged synced or
                // not.
                objAcceptpWo.Message = objWoHelper.AcceptWorkorderAsync(AssignId, GroupWorkId, false);

            }

            objAcceptpWo.IsAccepted = true;
            objAcceptpWo.IsOnline = status;
            return objAcceptpWo;

        }

        public async Task<VMAcceptWorkOrder> AcceptPeningWOList(int workorderid, int empid, string token)
        {
            // Online, the pending work order XML call runs with the work order, employee and
            // token. Offline, nothing is called. In both cases the returned model is left as newly
            // built.
            objWoHelper = new WorkOrderHelper();
            VMAcceptWorkOrder objAcceptpWo = new VMAcceptWorkOrder();
            bool status = await Constants.IDevice.CheckConnectivity();
            if (status)
            {
                string fetchWOXMl = await new GlobalManager().AcceptFetchingPendingWOXMLAsync(workorderid, empid, token);
            }

            return objAcceptpWo;

        }
        public async Task<VMAcceptWorkOrder> PeningWOList(int equipmentId, string token)
        {
            // Like AcceptPeningWOList but keyed by equipment id. This one does set IsAccepted to
            // true and IsOnline from the connectivity check.
            objWoHelper = new WorkOrderHelper();
            VMAcceptWorkOrder objAcceptpWo = new VMAcceptWorkOrder();
            bool status = await Constants.IDevice.CheckConnectivity();
            if (status)
            {
            
                string fetchWOXMl = await new GlobalManager().FetchingPendingWOXMLAsync(equipmentId, token);


            }
            objAcceptpWo.IsAccepted = true;
            objAcceptpWo.IsOnline = status;
            return objAcceptpWo;

        }

        public async Task<VMAcceptWorkOrder> AcceptWorkorderAsync(int AssignId, int GroupWorkId, LoginParameter loginParameter)
        {
            objWoHelper = new WorkOrderHelper();
            var objAcceptpWo = new VMAcceptWorkOrder();

            bool status = await Constants.IDevice.CheckConnectivity();
            if (status)
            {
                // Unlike the four-argument overload, the local accept is written as synced before
                // the service call. If the reply is not "success", that write stays and Message
                // and Data carry the reply.
                objWoHelper.AcceptWorkorderAsync(AssignId, GroupWorkId, true);
                // Always sends an Accept XML, built from the group work id and assign id.
                var acceptWOXMl = new GlobalManager().AcceptDeclineWOXML(GroupWorkId, (int)Enums.AcceptDecline.Accept, AssignId);

                string serviceReply = await new Webservice().CallAcceptWOService(AssignId, GroupWorkId, loginParameter, acceptWOXMl);

                if (serviceReply.Equals("success"))
                {
                    objAcceptpWo.Message = objWoHelper.AcceptWorkorderAsync(AssignId, GroupWorkId, true);


                }
                else
                {
                    objAcceptpWo.Message = serviceReply;
                    objAcceptpWo.Data=serviceReply;

                }

            }
            else
            {
                // Offline, the accept is stored locally with false, and the helper's string
                // becomes Message.
                objAcceptpWo.Message = objWoHelper.AcceptWorkorderAsync(AssignId, GroupWorkId, false);

            }


            objAcceptpWo.IsAccepted = true;
            objAcceptpWo.IsOnline = status;
            return objAcceptpWo;

        }

        public async Task<VMAcceptWorkOrder> DeclineWorkorderAsync(int AssignId, int GroupWorkId, int ReasonId, string Reason, Models.LoginParameter loginParameter)
        {
            objWoHelper = new WorkOrderHelper();
            // IsAccepted starts as true, but each of the three paths below sets it false,
            // including an online success.
            var objAcceptpWo = new VMAcceptWorkOrder() { IsAccepted = true };
            // The decline is written locally before the service call. If the service fails,
            // the decline is kept locally as not synced, IsAccepted is false and the reply is returned. Offline, the decline is kept
            // locally and IsAccepted is false.
            bool status = await Constants.IDevice.CheckConnectivity();
            // The existing comment's online path: the decline is saved with true before the call,
            // then saved again with true on success or with false on failure.
            if (status)
            {
                //Upload the WebService
                objWoHelper.DeclineWorkorderAsync(AssignId, GroupWorkId, ReasonId, Reason, true);

                // Always builds a Decline XML, which is sent along with the reason id and reason
                // text.
                var acceptWOXMl = new GlobalManager().AcceptDeclineWOXML(GroupWorkId, (int)Enums.AcceptDecline.Decline, AssignId);
                string serviceReply = await new Webservice().CallDeclineWOService(AssignId, GroupWorkId, ReasonId, Reason, loginParameter, acceptWOXMl); ;
                if (serviceReply.Equals("success"))
                {
                    objAcceptpWo.Message = objWoHelper.DeclineWorkorderAsync(AssignId, GroupWorkId, ReasonId, Reason, true);
                    objAcceptpWo.IsAccepted = false;

                }
                else
                {
                    objWoHelper.DeclineWorkorderAsync(AssignId, GroupWorkId, ReasonId, Reason, false);
                    objAcceptpWo.Message = serviceReply;
                    objAcceptpWo.Data = serviceReply;
                    objAcceptpWo.IsAccepted = false;


                }
            }
            else
            {
                objAcceptpWo.Message = objWoHelper.DeclineWorkorderAsync(AssignId, GroupWorkId, ReasonId, Reason, false);
                objAcceptpWo.IsAccepted = false;
            }
            objAcceptpWo.IsOnline = status;

            return objAcceptpWo;
        }

        /// <summary>
        /// Get Decline Reasons
        /// </summary>
        /// <returns></returns>
        public List<DeclineReason> GetDeclineReasons()
        {
            objWoHelper = new WorkOrderHelper();
            // Decline reasons come from the local database through the helper.
            return objWoHelper.GetDeclineReasons();

        }
        /// <summary>
        /// Get WOStats on Fragment load
        /// </summary>
        /// <returns></returns>
        public List<VMWorkOrderStatistics> GetWorkOrderStatistics(int assignuser,int serviceAreaId)
        {
            objWoHelper = new WorkOrderHelper();
            // Statistics are scoped by the assigned user and the service area, and both ids are
            // passed through as given.
            return objWoHelper.GetWorkOrderStatistics(assignuser,serviceAreaId);
        }


        public string GetPrintString()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPrintString();
        }

        public List<string> GetWoTypeOptions()
        {
            // Neither touches objWoHelper nor creates a helper. The options come from Functions.
            return Functions.GetWoTypeOptions();
        }

        public List<PmTask> GetTaskByWorkorder(int workOrderId)
        {
            objWoHelper = new WorkOrderHelper();
            // Tasks saved for one work order. GetWorkOrderDetails uses this for the PMTasks field
            // of its response.
            return objWoHelper.GetTaskByWorkorder(workOrderId);
        }

        public List<VMPMProcedure> GetPMProcedureFrequency(int procedureId)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetPMProcedureFrequency(procedureId);
        }

        public (double,List<PmTask>) GetPMProcedureTask(int _eqiupmentId,int procedureId,string intervalType, int mtSchedEqmFqID)
        {
            objWoHelper = new WorkOrderHelper();
            // Returns the helper's tuple unchanged: a double and the task list for the equipment,
            // procedure, interval type and schedule id.
            return objWoHelper.GetPMProcedureTask(_eqiupmentId,procedureId,intervalType, mtSchedEqmFqID);
        }




        #region Failure WO Screen

        public async Task<VMCreateWorkOrderDetails>CreateFailureWO(int _eqiupmentId, int _workorderId,int empID,string token,int taskWoId)
        {
            // The failure WO type and procedure are looked up first, and their ids seed the child
            // order. Nothing is inserted until both lookups have run.
            WOType woType = GetFailureWOTypeNo();
            Procedure proc = GetFailureProcedureNo();
            // Creates the child order with the parent id and task id. empID and token pass
            // through, and devMac takes CreatWorkOrder's default.
            int id= await CreatWorkOrder(_eqiupmentId, woType.WOTypeId, proc.ProcedureId, empID, token, _workorderId, taskWoId);
            // Details are read from the parent work order, not the new child. The model combines
            // them with the child id from 1484 and the failure type's name and id.
            var _eWorkOrdResponse = GetWorkOrderDetailsForFailure(_workorderId);

            return new VMCreateWorkOrderDetails()
            {
                Action=_eWorkOrdResponse.Action,
                AssignedEngg=_eWorkOrdResponse.AssignedEngg,
                AssignedEnggId=_eWorkOrdResponse.AssignedEnggId,
                DueDate=_eWorkOrdResponse.DueDate,
                EstimatedHours=_eWorkOrdResponse.EstimatedHours,
                Initial =_eWorkOrdResponse.Initial,
                InitialId=_eWorkOrdResponse.InitialId,
                IssueDate=_eWorkOrdResponse.IssueDate,
                Requester=_eWorkOrdResponse.Requester,
                RequesterId = _eWorkOrdResponse.RequesterId,
                Speciality=_eWorkOrdResponse.Speciality,
                SpecialityId=_eWorkOrdResponse.SpecialityId,
                StatusDate=_eWorkOrdResponse.StatusDate,
                WOType =woType.TypeName,
                WOTypeId = woType.WOTypeId,
                ParentWorkOrderId=_workorderId,
                ChildWorkOrderId=id,
                StartDate=_eWorkOrdResponse.StartDate,
                CategoryId = _eWorkOrdResponse.CategoryId,
                CategoryName = _eWorkOrdResponse.CategoryName,
                SpecificId = _eWorkOrdResponse.SpecificId,
                SpecificName =_eWorkOrdResponse.SpecificName,


            };

        }
        private VMCreateWorkOrderDetails GetWorkOrderDetailsForFailure(int _workorderId)
        {
            objWoHelper = new WorkOrderHelper();
            // Returns the helper's view model for the given work order id. CreateFailureWO calls
            // it with the parent id.
            return objWoHelper.GetWorkOrderDetailsForFailure(_workorderId);
        }

        private Procedure GetFailureProcedureNo()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetFailureProcedureNo();
        }

        private WOType GetFailureWOTypeNo()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetFailureWOTypeNo();
        }

        public string DeleteWorkOrder(int _workorderId)
        {
            objWoHelper = new WorkOrderHelper();
            // The id goes to the helper, and which linked rows are removed is decided there. Its
            // result string is returned unchanged.
            return objWoHelper.DeleteWorkOrder(_workorderId);
        }

        public EquipmentType GetEqTypeByControlNo(string _controlNo)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetEqTypeByControlNo(_controlNo);
        }

        public List<WorkOrder> GetFailureWOList(int _parentWOId,int _taskWoId)
        {
            objWoHelper = new WorkOrderHelper();
            // Failure child orders are matched on both the parent work order id and the task id.
            return objWoHelper.GetFailureWOList(_parentWOId,_taskWoId);
        }

        public VMCreateWorkOrderDetails GetWorkOrderData(int _workorderId)
        {
            VMCreateWorkOrderDetails _vmeWorkOrder = new VMCreateWorkOrderDetails();

            // Every nested value below is dereferenced, including AssignedEngg, Requester,
            // BillingCode, Component, PONo, Priorities, Status, StorageLocation, Subcode, WoCode,
            // Category, Specific and the first summary entry. If one is null or the summary is
            // empty, the exception is printed at 1626 and the model is returned filled only up to
            // that field.
            try
            {
                var _eWorkOrdResponse = GetWorkOrderDetails(_workorderId);
                

                // ChildWorkOrderId here is the requested id itself, not a separate child.
                _vmeWorkOrder.ChildWorkOrderId = _workorderId;
                _vmeWorkOrder.Action = _eWorkOrdResponse.ActionComment;
                _vmeWorkOrder.AssignedEnggId = _eWorkOrdResponse.AssignedEngg.EmployeeId;
                _vmeWorkOrder.AssignedEngg = _eWorkOrdResponse.AssignedEngg.EmployeeName;
                _vmeWorkOrder.DueDate = _eWorkOrdResponse.DueDate;
                // Numbers are turned into strings with the default ToString, so their format
                // follows the current culture.
                _vmeWorkOrder.EstimatedHours = _eWorkOrdResponse.WOEstimateHrs.ToString();
                // Initial and InitialId reuse the assigned engineer's name and id rather than a
                // separate initials lookup.
                _vmeWorkOrder.Initial = _eWorkOrdResponse.AssignedEngg.EmployeeName; 
                _vmeWorkOrder.InitialId = _eWorkOrdResponse.AssignedEngg.EmployeeId;
                _vmeWorkOrder.IssueDate = _eWorkOrdResponse.IssueDate;
                _vmeWorkOrder.Requester = _eWorkOrdResponse.Requester.EmployeeName;
                _vmeWorkOrder.RequesterId = _eWorkOrdResponse.Requester.EmployeeId; 
                _vmeWorkOrder.Speciality = _eWorkOrdResponse.Speciality;
                _vmeWorkOrder.SpecialityId = _eWorkOrdResponse.SpecialityId;
                _vmeWorkOrder.StatusDate = _eWorkOrdResponse.StatusDate;
                _vmeWorkOrder.WOType = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().WoType;
                _vmeWorkOrder.WOTypeId = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().WoTypeNo;
                _vmeWorkOrder.EquipmentId = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().EquipmentId;
                _vmeWorkOrder.ControlNumber = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().ControlNo;
                _vmeWorkOrder.Hours = _eWorkOrdResponse.Hours.ToString();
                _vmeWorkOrder.IsAverage = _eWorkOrdResponse.isAverage;
                _vmeWorkOrder.IsBilling = _eWorkOrdResponse.isBilliable;
                _vmeWorkOrder.BillingCode = _eWorkOrdResponse.BillingCode.BillingCode;
                _vmeWorkOrder.BillingCodeId = _eWorkOrdResponse.BillingCode.BillingCodesId;
                _vmeWorkOrder.Component = _eWorkOrdResponse.Component.ComponentDescription;
                _vmeWorkOrder.ComponentId = _eWorkOrdResponse.Component.ComponentId;
                _vmeWorkOrder.Department = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().Department;
                _vmeWorkOrder.DepartmentId = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().DepartmentNo;
                _vmeWorkOrder.Downtimes = _eWorkOrdResponse.DownTime;
                _vmeWorkOrder.DPCCodes = _eWorkOrdResponse.DPCCodes;
                _vmeWorkOrder.LabourLumSum = _eWorkOrdResponse.LabourLumpSum.ToString();
                _vmeWorkOrder.Location = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().Location;
                _vmeWorkOrder.LocationId = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().LocationNo;
                _vmeWorkOrder.Part = _eWorkOrdResponse.PartNum;
                _vmeWorkOrder.PartId = _eWorkOrdResponse.PartId;
                _vmeWorkOrder.PartLumSum = _eWorkOrdResponse.PartLumSum.ToString();
                _vmeWorkOrder.PO = _eWorkOrdResponse.PONo.PONumber;
                _vmeWorkOrder.POId = _eWorkOrdResponse.PONo.POId;
                _vmeWorkOrder.Premium = _eWorkOrdResponse.Premium.ToString();
                _vmeWorkOrder.Priority = _eWorkOrdResponse.Priorities.PriorityName;
                _vmeWorkOrder.PriorityId = _eWorkOrdResponse.Priorities.WOPriorityId;
                _vmeWorkOrder.Procedure = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().Procedure;
                _vmeWorkOrder.ProcedureId = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().ProcedureId;
                _vmeWorkOrder.Quantity = _eWorkOrdResponse.Quantity.ToString();
                _vmeWorkOrder.Request = _eWorkOrdResponse.OthersWorkordersSummary.FirstOrDefault().Request;
                _vmeWorkOrder.StartDateTime = _eWorkOrdResponse.StartDate;
                _vmeWorkOrder.Status = _eWorkOrdResponse.Status.StatusName;
                _vmeWorkOrder.StatusId = _eWorkOrdResponse.Status.WOStatusId;
                _vmeWorkOrder.StorageLocation = _eWorkOrdResponse.StorageLocation.LocationDescription;
                _vmeWorkOrder.StorageLocationId = _eWorkOrdResponse.StorageLocation.LocationId;
                _vmeWorkOrder.SubCode = _eWorkOrdResponse.Subcode.SubcodeName;
                _vmeWorkOrder.SubCodeId = _eWorkOrdResponse.Subcode.SubcodeId;
                _vmeWorkOrder.TesterControls = _eWorkOrdResponse.TesterControls;
                _vmeWorkOrder.WOCode = _eWorkOrdResponse.WoCode.WOCodesName;
                _vmeWorkOrder.WOCodeId = _eWorkOrdResponse.WoCode.WOCodesId;
                _vmeWorkOrder.Attachments = _eWorkOrdResponse.Attachments;

                //Added Later
                _vmeWorkOrder.CategoryId = _eWorkOrdResponse.Category.WebimageID;
                _vmeWorkOrder.CategoryName = _eWorkOrdResponse.Category.Caption;
                _vmeWorkOrder.SpecificName = _eWorkOrdResponse.Specific.SpecificsName;
                _vmeWorkOrder.SpecificId = _eWorkOrdResponse.Specific.WISID;
            }

            catch (Exception excp)
            {
                Constants.PrintErrorMessage(excp);
            }



            return _vmeWorkOrder;
        }

        public EmployeeWO GetEmployeeWO(int childWorkOrderId)
        {
            objWoHelper = new WorkOrderHelper();
            // Reads the stored labour row of one work order by its id through the helper.
            return objWoHelper.GetEmployeeWO(childWorkOrderId);
        }

        /// <summary>
        /// Update the failure wo details and close
        /// </summary>
        /// <param name="requestOfWorkOrder"></param>
        /// <returns></returns>
        public string UpdateFailureWO(WorkOrderRequest requestOfWorkOrder)
        {
            objWoHelper = new WorkOrderHelper();
            // Set false so SetPartWorkOrder at 1670 copies the PO, code, billing flag and part
            // number, as on create.
            bIsWOUpdate = false;
            //Control No update for Group Work Order
            var objGroupWo = new GroupWorkOrder();
            SetControlNo(requestOfWorkOrder, ref objGroupWo);
            // Writes the group row the same way CreateWorkOrder does, with the work order id and
            // control number only.
            objWoHelper.UpdateControlWorkOrder(objGroupWo);

            //Work Order Details
            var objWorkOrd = new WorkOrder();
            SetWorkOrder(requestOfWorkOrder, ref objWorkOrd);
            // IsAttchment is only ever set to true here. With no attachments, it keeps the default
            // of a new WorkOrder.
            if (requestOfWorkOrder.Attachment != null && requestOfWorkOrder.Attachment.Count > 0)
            {
                objWorkOrd.IsAttchment = true;
            }
            objWoHelper.UpdateWorkOrder(objWorkOrd);

            //Employee-Work Order Details
            var objEmpWo = new EmployeeWO();
            SetEmployeeWorkOrder(requestOfWorkOrder, ref objEmpWo);
            // The labour row is updated in place rather than inserted, so a failure update adds no
            // labour rows.
            objWoHelper.UpdateEmployeeWorkOrderDetails(objEmpWo);

            //Part-Work Order Details
            var objPartWO = new PartWorkOrder();
            SetPartWorkOrder(requestOfWorkOrder, ref objPartWO);
            // Stored part rows for the order are deleted first, so the row built here replaces
            // them.
            objWoHelper.DeletePartWorkOrderDetails(requestOfWorkOrder.WoNo);
            objWoHelper.InsertPartWorkOrderDetails(objPartWO);

            //Delete indvidual down time codes from WO
            objWoHelper.DeleteDownTimeOfWorkOrder(requestOfWorkOrder.WoNo);
            //Insert down time codes for WO
            if (requestOfWorkOrder.DownTimeId != null)
            {
                // The down-time rows were just cleared. Each id in the request becomes one row
                // with no Since date through SetDownnTimeWorkOrder. A null list leaves the order
                // with none.
                foreach (int downTimeId in requestOfWorkOrder.DownTimeId)
                {
                    var objDownWo = new DownTimeWorkOrder();
                    SetDownnTimeWorkOrder(requestOfWorkOrder, downTimeId, ref objDownWo);
                    objWoHelper.InsertDownTimeOfWorkOrder(objDownWo);
                }
            }

            //Delete indvidual DPCs from WO
            objWoHelper.DeleteDPCWorkOrder(requestOfWorkOrder.WoNo);
            //Insert DPC to WO
            if (requestOfWorkOrder.DeviceProblemCodeId != null)
            {
                // DPC rows were cleared just above, so this list becomes the full set. A null list
                // leaves none.
                foreach (int dpcId in requestOfWorkOrder.DeviceProblemCodeId)
                {
                    var objDpcWo = new DPCWorkOrder();
                    SetDPCodeWorkOrder(requestOfWorkOrder, dpcId, ref objDpcWo);
                    objWoHelper.InsertDPCWorkOrder(objDpcWo);
                }
            }

            //Delete indvidual tester control numbers from WO
            objWoHelper.DeleteTesterWorkOrderDetails(requestOfWorkOrder.WoNo);
            //Insert tester control numbers to WO
            if (requestOfWorkOrder.TesterControlId != null)
            {
                // Tester rows were cleared just above, so the request's tester ids replace them.
                foreach (int testerInvId in requestOfWorkOrder.TesterControlId)
                {
                    var objTesterWo = new TesterWo();
                    SetTesterWorkOrder(requestOfWorkOrder, testerInvId, ref objTesterWo);
                    objWoHelper.InsertTesterWorkOrderDetails(objTesterWo);
                }
            }

            //Delete indvidual images from WO
            objWoHelper.DeleteWorkOrderAttachment(requestOfWorkOrder.WoNo);
            //Insert images to WO
            if (requestOfWorkOrder.Attachment != null)
            {
                // Attachments were cleared just above and are rebuilt from the request, unlike
                // UpdateWorkOrderDetails, which only adds.
                foreach (var attachmntSrc in requestOfWorkOrder.Attachment)
                {
                    var objWoImg = new WOAttachment();
                    SetWorkOrderAttachment(requestOfWorkOrder, attachmntSrc, ref objWoImg);
                    objWoHelper.InsertWorkOrderAttachment(objWoImg);
                }
            }


            //Delete indvidual tasks from WO
            objWoHelper.DeleteTaskWorkOrder(requestOfWorkOrder.WoNo);
            //Insert tasks to WO
            if (requestOfWorkOrder.PMTasks != null)
            {
                // Tasks were cleared just above and are reinserted with their incoming Sequence.
                // The stored values are not read back.
                foreach (var pmtask in requestOfWorkOrder.PMTasks)
                {
                    var objTaskWo = new TaskWo();
                    SetTaskWorkOrder(requestOfWorkOrder, pmtask, ref objTaskWo);
                    objWoHelper.InsertTaskWorkOrder(objTaskWo);
                }
            }
            // Returned once every step has run. The helper results above are not inspected.
            return "success";

        }

        public List<RequiredSettings> GetRequiredFields(int fieldUsedID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetRequiredFields(fieldUsedID);
        }

        /// <summary>
        /// Function to get Wostatus id for Close
        /// </summary>
        /// <returns></returns>
        public int GetCloseStatus()
        {
            objWoHelper = new WorkOrderHelper();
            // The id of the close status. CreateWorkOrder compares the request's status with it
            // before setting RespondedDate.
            return objWoHelper.GetCloseStatus();
        }

        public List<VMPendingWorkOrder> GetMultipleWOCloseList(int workOrderId, bool isWORequired, int empID)
        {
            objWoHelper = new WorkOrderHelper();
            // Passes the work order id, the isWORequired flag and the employee id to the helper,
            // which builds the pending work orders listed for closing together.
            return objWoHelper.GetMultipleWOCloseList(workOrderId, isWORequired, empID);
        }

        public List < VMFailureWO> GetFailureWOData(int parentWOId, int taskWoID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetFailureWOData(parentWOId, taskWoID);
        }

        public void CheckEscalationTimeOut(int empID)
        {
            objWoHelper = new WorkOrderHelper();
            // Checks escalation time-outs for the given employee through the helper. Nothing is
            // returned.
            objWoHelper.CheckEscalationTimeOut(empID);
        }

        public int GetScheduledId()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetScheduledId();

        }


        public List<VMPMProcedure> GetProcAndIntervalList(int eqinvID)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetProcAndIntervalList(eqinvID);
        }

        public List<VMCreateWorkOrderDetails> GetPendingWOList(int equipmentId, int woId, int procedureID)
        {
            objWoHelper = new WorkOrderHelper();
            // Pending work orders are matched on equipment, work order and procedure ids together.
            return objWoHelper.GetPendingWOList(equipmentId,woId,procedureID);
        }

        public List<DEFText> GetWODefaultText()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetWODefaultText();
        }

        public EquipmentInventory GetDefaultTesterControl()
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetDefaultTesterControl();
        }

        public List<VMHoursConfiguration> GetHoursConfigList(int assignID,string day)
        {
            objWoHelper = new WorkOrderHelper();
            // Hours configuration rows are filtered by assign id and a day string, passed as
            // given.
            return objWoHelper.GetHoursConfigList(assignID,day);
        }

        public string GetRequestText(List<PmTask> list)
        {
            string str = string.Empty;

            // Builds checklist text with a header naming the first task's procedure and number,
            // then a dashed line. A null or empty list returns an empty string.
            if (list!=null && list.Count > 0)
            {
                str = $"PROCEDURE: {list[0].MProcName} ({list[0].MProcNum}) ";
                str += "\n------------------------------------------------------------------\n";

                for (int i = 0; i < list.Count; i++)
                {
                    // Each task line is numbered from its list position starting at 1, not from
                    // its Sequence. For example, the third task reads "[  ] 3. " followed by its
                    // name.
                    str += $"[  ] {(i + 1).ToString()}. ";
                    str += list[i].Mttasknam + "\n";
                    // The task description gets its own line only when it is non-null and
                    // non-empty.
                    if (!string.IsNullOrEmpty(list[i].MttaskDescription))
                    {
                        str += list[i].MttaskDescription + "\n";
                    }
                    if (list[i].Min > 0 || list[i].Max > 0)
                    {
                        // This line appears only when Min or Max is above 0. For example, Min 0,
                        // Max 5 and Reading "3" give "     Min Val : 0 Max Val : 5, Value : 3". A
                        // blank Reading leaves the value empty.
                        str += $"     Min Val : {list[i].Min.ToString()} Max Val : {list[i].Max.ToString()}, Value : {((string.IsNullOrWhiteSpace(list[i].Reading)) ? string.Empty : list[i].Reading)}\n";
                    }
                }
            }

            return str;

        }

        public List<VMUserActivity> GetLabourHrsList(int workorderID)
        {
            objWoHelper = new WorkOrderHelper();
            // Labour hour entries for a work order, returned as user activity rows.
            return objWoHelper.GetLabourHrsList(workorderID);
        }

        public List<Category> GetCategoryList(int pageIndex, string search)
        {
            objWoHelper = new WorkOrderHelper();
            return objWoHelper.GetCategoryList(pageIndex, search);
        }

        public List<Specific> GetSpecificsList(int pageIndex, string search, int categoryID)
        {
            objWoHelper = new WorkOrderHelper();
            // Specifics are paged and searched within one category, given by categoryID.
            return objWoHelper.GetSpecificsList(pageIndex, search, categoryID);
        }

        public void DeleteWOAttachment(WOAttachment item)
        {
            objWoHelper = new WorkOrderHelper();
            // Removes the given attachment through the helper. Nothing is returned.
            objWoHelper.DeleteWOAttachment(item);
        }

        #endregion

        internal async Task<string> CallNewUserSetupWebService(string UserName, string DeviceMac, string LoginToken)
        {
            Webservice webservice = new Webservice();
            // Calls the new-user setup service directly, without a helper, and returns its reply
            // string unchanged.
            string result = await webservice.CallNewUserSetup(UserName, DeviceMac, LoginToken);

            return result;
        }

        public string UpdateWorkOrder(WorkOrder worder)
        {
            // Uses a local helper instead of objWoHelper, so the shared field is left as it was.
            // UpdateWorkOrderForAccpted below does the same.
            WorkOrderHelper wh = new WorkOrderHelper();
            return wh.UpdateWorkOrder(worder);
        }
        public string UpdateWorkOrderForAccpted(WorkOrder worder)
        {
            WorkOrderHelper wh = new WorkOrderHelper();
            return wh.UpdateWorkOrderForAccpted(worder);
        }
    }
}
