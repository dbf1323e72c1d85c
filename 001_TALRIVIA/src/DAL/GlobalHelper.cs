/*
 * Sets up and queries the app's local SQLite database. It creates the full table schema inside a
 * single transaction, reports how many equipment inventory rows exist, and forwards settings,
 * login, session, sync and upgrade calls to a new EQ2Database instance per call. The class has no
 * fields, so no state is shared between calls and any method can be called on its own. Until the
 * schema exists, the row count reports 0, because the query on the missing eqinv table fails and
 * the failure is caught.
 */
using TALRIVIA.Common;
using TALRIVIA.DL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Plugin.Connectivity;
using SQLite;
using System;

namespace TALRIVIA.DAL
{
    class GlobalHelper
    {
        /// <summary>
        /// Returns the number of rows in the eqinv table. It reads only the eqinv_local_id column
        /// and maps each row onto EquipmentInventory. For example, 25 stored rows give 25. An empty
        /// table gives 0, and so does any exception, so a caller can't tell an empty table from a
        /// failed query.
        /// </summary>
        internal int CheckDummyDataInsert()
        {
            var connection = new SQLiteConnection(Constants.DatabasePath);
            {
                try
                {
                    // A query on a database where eqinv was never created throws, and the catch
                    // below turns that into 0.
                    var result = connection.Query<EquipmentInventory>("SELECT  eqinv_local_id  FROM eqinv");
                    // Each exit path closes the connection before returning, since the connection
                    // is opened fresh for this call and not kept.
                    if (result != null)
                    {
                        connection.Close();
                        return result.Count;
                    }
                }
                catch (Exception)
                {
                    connection.Close();
                    return 0;
                }
            }
            connection.Close();
            return 0;
        }

        /// <summary>
        /// Only delegates to CreateDbTables.
        /// </summary>
        internal void CreateEQTDatabase()
        {
            CreateDbTables();
        }

        /// <summary>
        /// Opens its own connection, creates every model's table inside one transaction and commits
        /// once at the end. In sqlite-net, CreateTable does not recreate a table that already
        /// exists, so running this against an existing database leaves existing tables in place.
        /// </summary>
        internal void CreateDbTables()
        {
            var connection = new SQLiteConnection(Constants.DatabasePath);

            {
                try
                {
                    // The transaction makes schema creation all or nothing: if any CreateTable
                    // throws, the rollback in the catch undoes the tables created earlier in this
                    // call.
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
                    // Qualified with the Talrivia namespace, whose casing differs from the
                    // TALRIVIA namespaces imported above.
                    connection.CreateTable<Talrivia.Models.TaskWo>();
                    connection.CreateTable<TesterWo>();
                    connection.CreateTable<EquipmentSystem>();
                    connection.CreateTable<EquipmentType>();
                    connection.CreateTable<Floor>();
                    connection.CreateTable<Groups>();
                    connection.CreateTable<Location>();
                    connection.CreateTable<WOCodes>();
                    connection.CreateTable<WOStatus>();
                    // Qualified so that TALRIVIA.Models.Procedure is the type used when creating the
                    // table.
                    connection.CreateTable<TALRIVIA.Models.Procedure>();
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
                    // Reached only when every CreateTable above succeeded.
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    connection.Close();
                    // The exception is printed and not rethrown, so this method returns normally
                    // even when some tables were not created.
                    Constants.PrintErrorMessage(ex);
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Reads the stored web URL through a new EQ2Database. GetWebURLObjFromDB and
        /// InsertOrUpdateURL below follow the same one-instance-per-call pattern.
        /// </summary>
        public string GetWebURLFromDB()
        {
            var database = new EQ2Database();
            return database.GetWebURLFromDB();
        }

        public void SetJson(string json)
        {
            GetJson(json);
        }

        internal string GetJson(string json)
        {
            return json;
        }

        /// <summary>
        /// Returns the whole SettingsInfo record rather than only the URL string.
        /// </summary>
        public SettingsInfo GetWebURLObjFromDB()
        {
            var database = new EQ2Database();
            return database.GetWebURLObjFromDB();
        }

        public void InsertOrUpdateURL(SettingsInfo objSettingInfo)
        {
            var database = new EQ2Database();
            database.InsertOrUpdateURL(objSettingInfo);
        }

        /// <summary>
        /// Forwards the corporation id unchanged; the true or false answer comes entirely from
        /// EQ2Database.
        /// </summary>
        internal bool ISSessionTimeOut(int CorpId)
        {
            var database = new EQ2Database();
            return database.ISSessionTimeOut(CorpId);
        }

        internal bool CheckDeviceShared()
        {
            var database = new EQ2Database();
            return database.CheckDeviceShared();
        }

        internal void InsertDummyData(int empID)
        {
            var database = new EQ2Database();
            database.InsertDummyData(empID);
        }

        internal void FlushLoginData()
        {
            var database = new EQ2Database();
            // Always passes false as the flag, so callers of this helper can't choose the other
            // mode.
            database.FlushLoginData(false);
        }

        /// <summary>
        /// Hands the DownloadList over unchanged; which rows are removed is decided from its
        /// contents inside EQ2Database.
        /// </summary>
        internal void DeleteAfterSync(DownloadList downloadList)
        {
            var database = new EQ2Database();
            database.DeleteAfterSync(downloadList);
        }

        /// <summary>
        /// isSyncLogin defaults to false, so a plain call and an explicit false behave the same.
        /// The string result is passed back exactly as returned.
        /// </summary>
        internal string InsertLoginData(LoginResponse loginResponse, bool isSyncLogin = false)
        {
            var database = new EQ2Database();
            return database.InsertLoginData(loginResponse, isSyncLogin);
        }

        /// <summary>
        /// This function will upgrade the database if there any scheme changed
        /// </summary>
        internal void UpgradeDatabaseIfNecessary()
        {
            // Uses a new EQ2Database just for this call, like the other forwarding methods here.
            var database = new EQ2Database();
            database.UpgradeDatabaseIfNecessary();
        }

        /// <summary>
        /// Returns the whole Features record; the caller reads the date and time format out of it.
        /// </summary>
        internal Features GetDateTimeFormat()
        {
            var database = new EQ2Database();
            return database.GetDateTimeFormat();
        }
    }
}
