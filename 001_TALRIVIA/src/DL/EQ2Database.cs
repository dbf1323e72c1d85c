/*
 * Wraps one SQLite connection shared by every instance, and every query runs under the shared
 * static locker. The constructor opens the connection on first use, reads the selected area's Id
 * into CorpId, then uses that CorpId to look up a Features row that sets the BP corp flags. Other
 * methods handle the local login check, fetching attachments and part requests for given ids,
 * creating all tables in one transaction, removing locally created records, and storing a single
 * database version row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TALRIVIA.Models;
using TALRIVIA.Common;

namespace TALRIVIA.DL
{
    internal partial class EQ2Database
    {
        /// <summary>
        /// Created together with the connection on first construction, so it is null until an
        /// EQ2Database has been built; static methods that lock on it must not run before that.
        /// </summary>
        public static object locker;
        /// <summary>
        /// Stays 0 when GetSelectedArea returns null, and the Features lookup then runs with CorpId
        /// 0.
        /// </summary>
        private int CorpId;
        /// <summary>
        /// Both are set only when a Features row matches CorpId; otherwise they keep false and 0.
        /// </summary>
        private bool isBPCorpId = false;
        private int bpCorpId = 0;

        #region Constructor
        /// <summary>
        /// The order matters: CorpId must be set before CheckBPCorpIdForLoginUser, which filters
        /// Features by it. Every construction also forces a full garbage collection and waits for
        /// finalizers.
        /// </summary>
        public EQ2Database()
        {
            // The connection is static, so only the first instance opens it; later instances reuse
            // it and the same locker.
            if (connection == null)
            {
                locker = new object();
                connection = new SQLiteConnection(Constants.DatabasePath);
            }

            var objArea = GetSelectedArea();
            if (objArea != null)
            {
                CorpId = objArea.Id;
            }

            CheckBPCorpIdForLoginUser();

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion

        #region Methods       

        #region LOGIN

        /// <summary>
        /// Compares the entered credentials with the first EmployeeInfo row, so the local store is
        /// expected to hold one user. Returns "success" with that row, or "failed" with an empty
        /// EmployeeInfo. If the table is empty, reading employeeInfo.UserName throws, the exception
        /// is logged, and the result is "failed".
        /// </summary>
        internal (string, EmployeeInfo) AuthenticateLoginLocal(LoginParameter loginParameter)
        {
            lock (locker)
            {
                EmployeeInfo objEmpInfo = null;
                try
                {
                    objEmpInfo = new EmployeeInfo();
                    EmployeeInfo employeeInfo = connection.Table<EmployeeInfo>().FirstOrDefault();
                    // Upper-cases the caller's own LoginParameter in place. The stored UserName is
                    // compared as is, so it only matches if it is already upper case.
                    loginParameter.UserName = loginParameter.UserName.ToUpper();
                    var userName = employeeInfo.UserName;
                    // The stored password goes through DecodeFrom64 before an exact,
                    // case-sensitive comparison with the entered password.
                    var password = Common.Functions.DecodeFrom64(employeeInfo.Password);
                    if (userName == loginParameter.UserName && password== loginParameter.Password)
                    {
                        objEmpInfo = employeeInfo;
                        // The returned row carries the plain entered password instead of the
                        // stored value.
                        objEmpInfo.Password = loginParameter.Password;
                        return ("success", objEmpInfo);
                    }
                    else
                    {
                        return ("failed", objEmpInfo);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objEmpInfo);
                }
            }

        }

        #endregion LOGIN

        /// <summary>
        /// Returns only attachments already flagged IsSync whose EquipmentId is in arrEqinvId. An
        /// empty array gives an empty list; a query failure is logged and gives null.
        /// </summary>
        internal List<EQImage> GetEQAttachment(int[] arrEqinvId)
        {
            lock (locker)
            {
                List<EQImage> eqAttachments = null;
                try
                {
                    eqAttachments = connection.Table<EQImage>().Where(c => c.IsSync == true).Where(c=>arrEqinvId.Contains(c.EquipmentId)).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return eqAttachments;
            }
        }

        /// <summary>
        /// A two-step lookup: first the requests whose WorkOrderID is in arrWOLocalId, then the
        /// parts whose PtRequestID belongs to those requests. If either query throws, the tuple
        /// holds whatever was set before the failure, which may be null.
        /// </summary>
        internal (List<PtRequest>, List<PtRequestParts>) GetPtRequest(int[] arrWOLocalId)
        {
            lock (locker)
            {
                List<PtRequest> objPtRequest = null;
                List<PtRequestParts> objPtReqParts = null;
                try
                {
                    objPtRequest = connection.Table<PtRequest>().Where(c=> arrWOLocalId.Contains(c.WorkOrderID)).ToList();
                    // ToList never returns null, so the parts query always runs after a successful
                    // first query. With no matching requests it filters on an empty id array and
                    // returns an empty list.
                    if (objPtRequest != null)
                    {
                        var arrPtRequest= objPtRequest.Select(c => c.PtRequestID).ToArray();
                        objPtReqParts = connection.Table<PtRequestParts>().Where(c=> arrPtRequest.Contains(c.PtRequestID)).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return (objPtRequest,objPtReqParts);
            }
        }

        /// <summary>
        /// Links the first EmployeeInfo row to Employee through EmployeeInfo.Id ==
        /// Employee.EmployeeId. Returns null if either table has no match or the query throws.
        /// </summary>
        internal Employee GetEmployeeXML()
        {
            lock (locker)
            {
                Employee objEmp = null;
                try
                {
                    var objEmpInfo = connection.Table<EmployeeInfo>().FirstOrDefault();
                    if (objEmpInfo != null)
                    {
                        objEmp = connection.Table<Employee>().FirstOrDefault(c => c.EmployeeId==objEmpInfo.Id);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objEmp;
            }
        }

        /// <summary>
        /// Same two-step shape as GetPtRequest: requisitions are matched on their PtRequestID
        /// against v, then parts are matched on PTRequisitionID against the found PartRequisitionID
        /// values. For example, v = {5} finding requisition 12 returns the parts whose
        /// PTRequisitionID is 12.
        /// </summary>
        internal (List<PartRequisition>, List<PtRequisitionParts>) GetPartRequisition(int[] v)
        {
            lock (locker)
            {
                List<PartRequisition> objPtRequest = null;
                List<PtRequisitionParts> objPtReqParts = null;
                try
                {
                    objPtRequest = connection.Table<PartRequisition>().Where(c => v.Contains(c.PtRequestID)).ToList();
                    if (objPtRequest != null)
                    {
                        var arrPtRequest = objPtRequest.Select(c => c.PartRequisitionID).ToArray();
                        objPtReqParts = connection.Table<PtRequisitionParts>().Where(c => arrPtRequest.Contains(c.PTRequisitionID)).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return (objPtRequest, objPtReqParts);
            }
        }

        #region Features

        /// <summary>
        /// Takes the first Features row for the current CorpId. If a query error occurs, it is
        /// logged and the flags keep their defaults.
        /// </summary>
        private void CheckBPCorpIdForLoginUser()
        {
            lock (locker)
            {
                Features objFeature = null;
                try
                {
                    objFeature = connection.Query<Features>("select * from Features where CorpId = ?", CorpId).FirstOrDefault();

                    if (objFeature != null)
                    {
                        isBPCorpId = true;
                        bpCorpId = objFeature.BpCorpId;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }


        #endregion Features

        #region Database Tables

        /// <summary>
        /// Runs every CreateTable inside one transaction, so a failure on any table rolls back the
        /// whole batch instead of leaving a partial schema. The error is logged and not rethrown,
        /// so callers cannot tell the tables are missing.
        /// </summary>
        internal void CreateDbTables()
        {
            lock (locker)
            {
                try
                {
                    // BeginTransaction must pair with either Commit or Rollback below. Otherwise
                    // the shared connection would stay inside an open transaction for every later
                    // caller.
                    connection.BeginTransaction();
                    connection.CreateTable<SettingsInfo>();
                    connection.CreateTable<Areas>();
                    connection.CreateTable<EmployeeInfo>();
                    connection.CreateTable<Features>();
                    connection.CreateTable<Roles>();
                    connection.CreateTable<GroupEq>();
                    connection.CreateTable<DownWO>();
                    connection.CreateTable<DownTimeWorkOrder>();
                    connection.CreateTable<TaskPro>();
                    connection.CreateTable<WorkOrder>();
                    connection.CreateTable<DPCWorkOrder>();
                    connection.CreateTable<EmployeeWO>();
                    connection.CreateTable<ServiceArea>();
                    connection.CreateTable<Building>();
                    connection.CreateTable<Department>();
                    connection.CreateTable<EqDeviceInclusion>();
                    connection.CreateTable<PO>();
                    connection.CreateTable<Shifts>();
                    connection.CreateTable<Campus>();
                    connection.CreateTable<Contract>();
                    connection.CreateTable<Component>();
                    connection.CreateTable<EquipmentInventory>();
                    connection.CreateTable<GroupWorkOrder>();
                    connection.CreateTable<PartWorkOrder>();
                    connection.CreateTable<DEFText>();
                    connection.CreateTable<Employee>();
                    connection.CreateTable<EquipmentClass>();
                    connection.CreateTable<EquipmentModel>();
                    connection.CreateTable<Subcodes>();
                    connection.CreateTable<Units>();
                    connection.CreateTable<Wing>();
                    connection.CreateTable<ProcedureType>();
                    connection.CreateTable<Room>();
                    connection.CreateTable<Space>();
                    connection.CreateTable<Vendors>();
                    connection.CreateTable<WOAttachment>();
                    connection.CreateTable<Talrivia.Models.TaskWo>();
                    connection.CreateTable<TesterWo>();
                    connection.CreateTable<EquipmentSystem>();
                    connection.CreateTable<EquipmentType>();
                    connection.CreateTable<Floor>();
                    connection.CreateTable<Groups>();
                    connection.CreateTable<Location>();
                    connection.CreateTable<WOCodes>();
                    connection.CreateTable<WOStatus>();
                    connection.CreateTable<Procedure>();
                    connection.CreateTable<MTask>();
                    connection.CreateTable<MTSpecial>();
                    connection.CreateTable<Parts>();
                    connection.CreateTable<WOPriority>();
                    connection.CreateTable<WOType>();
                    connection.CreateTable<BillingCodes>();
                    connection.CreateTable<FdaDPC>();
                    connection.CreateTable<DeclineReason>();
                    connection.CreateTable<MIntervals>();
                    connection.CreateTable<Outcome>();
                    connection.CreateTable<RequiredSettings>();
                    connection.CreateTable<EquipmentRequired>();
                    connection.CreateTable<PartRequestType>();
                    connection.CreateTable<MtSchedEqinvFrequency>();
                    connection.CreateTable<MtSchedEqinvPartsSchedule>();
                    connection.CreateTable<MtSchedEqinvPm>();
                    connection.CreateTable<MtSchedEqModelFrequency>();
                    connection.CreateTable<MtSchedEqModelPartsSchedule>();
                    connection.CreateTable<MtSchedEqTypeFrequency>();
                    connection.CreateTable<MtSchedGroupsFrequency>();
                    connection.CreateTable<MtSchedGroupsPm>();
                    connection.CreateTable<MtSchedMprocFrequency>();
                    connection.CreateTable<EqModelPartsList>();
                    connection.CreateTable<EqContract>();
                    connection.CreateTable<EqinvPartsList>();
                    connection.CreateTable<OwnerShip>();
                    connection.CreateTable<DynamicLabelTALRIVIA>();
                    connection.CreateTable<DynamicLabelTordatix>();

                    connection.CreateTable<PtRequest>();
                    connection.CreateTable<PtRequestParts>();
                    connection.CreateTable<PartRequisition>();
                    connection.CreateTable<PtRequisitionParts>();
                    
                    connection.CreateTable<PtRequestLinker>();
                    connection.CreateTable<ConfigurableCharts>();
                    connection.CreateTable<EQImage>();
                    connection.CreateTable<UserActivity>();
                    connection.CreateTable<Category>();
                    connection.CreateTable<Specific>();
                    connection.CreateTable<HistoryHourList>();
                    connection.CreateTable<NewUserSetupResponse>();
                    connection.CreateTable<SitepProp>();
                    connection.CreateTable<AreaType>();
                    connection.CreateTable<TaskType>();


                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }
            }
        }
        #endregion Database Tables

        #region Sync Related Queries

        /// <summary>
        /// Deletes equipment first and then work orders, one record at a time, through
        /// DeleteEquipment and DeleteWorkOrder. If one of them throws, the rest are skipped and the
        /// error is only logged.
        /// </summary>
        internal void DeleteLocallyCreatedData()
        {
            lock (locker)
            {
                try
                {
                    var locEqInv = connection.Table<EquipmentInventory>().Where(c => c.IsLocallyCreated == true);
                    // Count() runs the query once and ToList() runs it again. The list is
                    // materialised before any deletion starts, so the delete calls do not change
                    // the rows being enumerated.
                    if (locEqInv != null && locEqInv.Count() > 0)
                    {
                        // Monitor locks are reentrant for the same thread, so a delete helper that
                        // also locks on locker will not block here.
                        locEqInv.ToList().ForEach(c =>
                        {
                            DeleteEquipment(c.EquipmentId);
                        });
                    }
                    var locWO = connection.Table<WorkOrder>().Where(c => c.IsLocallyCreated == true);
                    if (locWO != null && locWO.Count() > 0)
                    {
                        locWO.ToList().ForEach(c =>
                        {
                            DeleteWorkOrder(c.WorkOrderId);
                        });
                    }

                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }

            }
        }

        #endregion Sync Related Queries

        #region DATABASE VERSION

        /// <summary>
        /// Keeps at most one version row: any existing row is deleted before the new one is
        /// inserted, so GetDatabaseVersion's FirstOrDefault reads the value just written.
        /// </summary>
        static void SetDatabaseToVersion(int version)
        {
            lock (locker)
            {
                try
                {
                    // Only the dbversion column is selected, so the other properties of the
                    // returned object keep their defaults before it is passed to Delete.
                    var existing = connection.Query<DatabaseVersion>("SELECT dbversion FROM databaseversion").FirstOrDefault();
                    if (existing != null)
                    {
                        connection.Delete(existing);
                        var latest = new DatabaseVersion { DBVersion = version };
                        connection.Insert(latest);
                    }
                    else
                    {
                        var latest = new DatabaseVersion { DBVersion = version };

                        connection.Insert(latest);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Returns 0 both when no version row exists and when the query fails, so callers cannot
        /// tell an unversioned database from a read error.
        /// </summary>
        static int GetDatabaseVersion()
        {
            int version = 0;
            lock (locker)
            {
                try
                {
                    var query = connection.Query<DatabaseVersion>("SELECT dbversion FROM databaseversion").FirstOrDefault();
                    if (query != null)
                        version = query.DBVersion;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return version;
            }
        }

        #endregion DATABASE VERSION

        #endregion Methods

        #region Properties
        public const int LAST_DATABASE_VERSION = 8;
        /// <summary>
        /// Shared by all instances and the static version methods. Every access in this class
        /// happens inside lock (locker).
        /// </summary>
        public static SQLiteConnection connection;
        #endregion Properties
    }
}
