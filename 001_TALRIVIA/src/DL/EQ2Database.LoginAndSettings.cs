/*
 * Reads and writes the local SQLite store behind login, profile, settings, service areas,
 * work-order priorities and the full data download, through the class's shared connection. The
 * methods that query connection here do so inside lock(locker), so calls from different threads
 * run one at a time. Most methods catch any exception, pass it to Constants.PrintErrorMessage and
 * return a default instead: "failed", null, 0 or false. A caller therefore cannot tell an empty
 * table from a failed query when both yield the same default. The login user, the settings and the
 * features of a corporation are each read as the first matching row, so each is treated as a
 * single-row record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using SQLite;
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;

namespace TALRIVIA.DL
{
    internal partial class EQ2Database
    {
        #region Login state

        /// <summary>
        /// Empties the tables that InsertLoginData fills again. Employee info and areas are kept
        /// on a sync login, as InsertLoginData does not insert them then.
        /// </summary>
        internal void FlushLoginData(bool isSyncLogin)
        {
            lock (locker)
            {
                try
                {
                    // No transaction wraps these deletes. An exception stops the remaining ones,
                    // and tables that were already emptied stay empty.
                    connection.DeleteAll<Features>();
                    connection.DeleteAll<Roles>();
                    connection.DeleteAll<RequiredSettings>();
                    // On a full login all five tables are emptied. On a sync login only the first
                    // three are emptied.
                    if (!isSyncLogin)
                    {
                        connection.DeleteAll<EmployeeInfo>();
                        connection.DeleteAll<Areas>();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Returns the number of EmployeeInfo rows. It is 0 both when nobody is stored and when the
        /// query throws, so callers only learn whether a user row exists.
        /// </summary>
        internal int ISUserPresentLocal()
        {
            int result = 0;
            lock (locker)
            {
                try
                {
                    result = connection.Table<EmployeeInfo>().Count();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// The query has no ORDER BY. With more than one EmployeeInfo row, it returns whichever row
        /// SQLite yields first. Null means no row exists or the query failed.
        /// </summary>
        internal EmployeeInfo GetLoginUser()
        {
            EmployeeInfo result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<EmployeeInfo>().FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns "failed" when no employee has that Id, as well as on error. Only Active changes;
        /// the other columns are written back as they were read.
        /// </summary>
        internal string SetActiveLogin(int empId, bool active)
        {
            string result = "failed";
            lock (locker)
            {
                try
                {
                    var employeeInfo = connection.Table<EmployeeInfo>().FirstOrDefault(c => c.Id == empId);
                    if (employeeInfo != null)
                    {
                        employeeInfo.Active = active;
                        // Update writes the row back by its primary key, so the object read above
                        // must be the one updated.
                        connection.Update(employeeInfo);
                        result = "success";
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks whether the local data of the service area has outlived its expiry period
        /// (Features.ExpirationTime, in days) since the last full download.
        /// </summary>
        internal bool ISSessionTimeOut(int corpId)
        {
            bool result = false;
            lock (locker)
            {
                try
                {
                    // Only the features row of the given corporation counts. If the download held
                    // several for it, the first one wins.
                    var features = connection.Table<Features>().Where(c => c.CorpId == corpId).FirstOrDefault();
                    var settings = connection.Table<SettingsInfo>().FirstOrDefault();
                    // When either row is missing, the result stays false, so a device without
                    // settings or features is never treated as timed out.
                    if (features != null && settings != null)
                    {
                        // Example: a last sync 10 days ago with ExpirationTime 7 gives a point 3
                        // days in the past, which is earlier than Now, so the result is true. With
                        // ExpirationTime 0, any time after the sync counts as expired.
                        result = settings.LastSynchDate.AddDays(features.ExpirationTime) < DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the shared-device flag from the single settings row. It is false when there is no
        /// row yet or the query throws.
        /// </summary>
        internal bool CheckDeviceShared()
        {
            bool result = false;
            lock (locker)
            {
                try
                {
                    var settings = connection.Table<SettingsInfo>().FirstOrDefault();
                    if (settings != null)
                    {
                        result = settings.IsDeviceShared;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        #endregion Login state

        #region Profile

        /// <summary>
        /// Same result as GetLoginUser: the first EmployeeInfo row, or null.
        /// </summary>
        internal EmployeeInfo GetEmployeeInfo()
        {
            return GetLoginUser();
        }

        /// <summary>
        /// Looks up by Id rather than taking the first row. It returns null when no employee has
        /// that Id.
        /// </summary>
        internal EmployeeInfo GetEmployeeInfo(int empId)
        {
            EmployeeInfo result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<EmployeeInfo>().FirstOrDefault(c => c.Id == empId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Same result as GetLoginUser.
        /// </summary>
        internal EmployeeInfo GetEmployeeDetails()
        {
            return GetLoginUser();
        }

        /// <summary>
        /// The profile screen edits first name, last name and e-mail of the logged-in employee.
        /// </summary>
        internal string SetEmployeeInfo(EmployeeInfo objEmpInfo)
        {
            string result = "failed";
            lock (locker)
            {
                try
                {
                    // The target is the first EmployeeInfo row, whatever Id objEmpInfo carries.
                    // Fields of objEmpInfo other than these three are ignored.
                    var employeeInfo = connection.Table<EmployeeInfo>().FirstOrDefault();
                    if (employeeInfo != null)
                    {
                        // A null objEmpInfo throws here. The catch turns that into "failed" with
                        // the row unchanged.
                        employeeInfo.FirstName = objEmpInfo.FirstName;
                        employeeInfo.LastName = objEmpInfo.LastName;
                        employeeInfo.Email = objEmpInfo.Email;
                        connection.Update(employeeInfo);
                        result = "success";
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whatever GetDateTimeFormat returns.
        /// </summary>
        internal Features GetFeatureData()
        {
            return GetDateTimeFormat();
        }

        #endregion Profile

        #region Settings and URL

        /// <summary>
        /// Null on a first start before any settings row has been stored, and also when the query
        /// throws.
        /// </summary>
        internal SettingsInfo GetSettings()
        {
            SettingsInfo result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<SettingsInfo>().FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal SettingsInfo GetWebURLObjFromDB()
        {
            return GetSettings();
        }

        /// <summary>
        /// Null when there is no settings row yet.
        /// </summary>
        internal string GetWebURLFromDB()
        {
            var settings = GetSettings();
            return settings?.URL;
        }

        /// <summary>
        /// Saves the fields the settings screen edits into the single settings row, or stores
        /// the row when there is none yet. Without a URL (the screen's save of an address the
        /// server refused) the stored URL, AdfsURL and SingleSignOn stay.
        /// </summary>
        internal string SetSettings(SettingsInfo objSettingInfo)
        {
            string result = "failed";
            lock (locker)
            {
                try
                {
                    var settings = connection.Table<SettingsInfo>().FirstOrDefault();
                    // With no row yet, the whole object is inserted as given, including an empty
                    // URL.
                    if (settings == null)
                    {
                        connection.Insert(objSettingInfo);
                    }
                    else
                    {
                        settings.StorageLocation = objSettingInfo.StorageLocation;
                        settings.IsDeviceShared = objSettingInfo.IsDeviceShared;
                        // An empty URL keeps the stored address fields. A non-empty one replaces
                        // all three together.
                        if (!string.IsNullOrEmpty(objSettingInfo.URL))
                        {
                            // This compares against the stored URL before overwriting it, so the
                            // order of the two lines matters. The flag only turns on here.
                            // Example: stored A, saved B sets it true; saving B again leaves it
                            // true.
                            settings.IsURLChanged = settings.IsURLChanged || settings.URL != objSettingInfo.URL;
                            settings.URL = objSettingInfo.URL;
                            settings.AdfsURL = objSettingInfo.AdfsURL;
                            settings.SingleSignOn = objSettingInfo.SingleSignOn;
                        }
                        // These two fields are overwritten on every save, whatever the URL.
                        settings.CompressionPercentage = objSettingInfo.CompressionPercentage;
                        settings.TimeInterval = objSettingInfo.TimeInterval;
                        connection.Update(settings);
                    }
                    // Reached by both the insert path and the update path, so "success" means one
                    // of them ran without throwing.
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Stores the web service address chosen on the configuration screen. LoginURL keeps the
        /// address of the last login until UpdateURL copies the new one over it.
        /// </summary>
        internal void InsertOrUpdateURL(SettingsInfo objSettingInfo)
        {
            // Returns nothing, so a failure is only visible through the logged error.
            lock (locker)
            {
                try
                {
                    var settings = connection.Table<SettingsInfo>().FirstOrDefault();
                    if (settings == null)
                    {
                        connection.Insert(objSettingInfo);
                    }
                    else
                    {
                        // Same sticky flag as in SetSettings, but here an empty URL is also
                        // written, which clears the stored address.
                        settings.IsURLChanged = settings.IsURLChanged || settings.URL != objSettingInfo.URL;
                        settings.URL = objSettingInfo.URL;
                        settings.AdfsURL = objSettingInfo.AdfsURL;
                        settings.SingleSignOn = objSettingInfo.SingleSignOn;
                        connection.Update(settings);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Builds the view model for the settings screen from the settings row and the features row
        /// of the class's current CorpId, not the employee. An exception in either query leaves the
        /// result null.
        /// </summary>
        internal VMAppSettings GetAppSettingsDetails(int empId)
        {
            VMAppSettings result = null;
            lock (locker)
            {
                try
                {
                    var settings = connection.Table<SettingsInfo>().FirstOrDefault();
                    var features = connection.Table<Features>().Where(c => c.CorpId == CorpId).FirstOrDefault();
                    result = new VMAppSettings();
                    result.EmployeeId = empId;
                    // Without a settings row, the default of a freshly constructed SettingsInfo is
                    // used instead.
                    result.CompressionPercentage = settings != null ? settings.CompressionPercentage : new SettingsInfo().CompressionPercentage;
                    // Without a features row, every flag keeps the default VMAppSettings gives it.
                    if (features != null)
                    {
                        result.ISEnableBilling = features.EnableBilling;
                        result.IsEOC = features.IsEOC;
                        result.ISEnableTaskWo = features.EnableTaskWo;
                        result.ISEnableWoRequiredFields = features.EnableWoRequiredFields;
                        result.ISLAllowPassAllTaskWo = features.LAllowPassAllTaskWo;
                        result.ISLCallEscelation = features.LCallEscelation;
                        result.ISLEnableDpc = features.LEnableDpc;
                        result.ISLEnablePartRequisite = features.LEnablePartRequisite;
                        // The names differ here: LPartRequestEdit feeds ISLEnablePartRequestEdit.
                        result.ISLEnablePartRequestEdit = features.LPartRequestEdit;
                        result.ISLEnableSignature = features.LEnableSignature;
                        result.ISLItFields = features.LItFields;
                        result.ISLShowDueDate = features.LShowDueDate;
                        result.ISLShowPartLocation = features.LShowPartLocation;
                        result.ISLTester = features.LTester;
                        result.ISLTraining = features.LTraining;
                        result.ISUseContractServiceDate = features.UseContractServiceDate;
                        result.ISWe_AllowDepartmentChange = features.We_AllowDepartmentChange;
                        result.ISWe_AllowLocationChange = features.We_AllowLocationChange;
                        result.ISWe_AllowPriorityChange = features.We_AllowPriorityChange;
                        result.ISWe_AllowSpecialityChange = features.We_AllowSpecialityChange;
                        result.ISWe_AllowWoTypeChnage = features.We_AllowWoTypeChnage;
                        result.ISWe_Show_DueAfterChange = features.We_Show_DueAfterChange;
                        result.ISEnableTotalHrCount = features.EnableTotalHrCount;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// An empty table gives an empty list, while a failed query gives null. Callers can tell
        /// the two apart.
        /// </summary>
        internal List<DynamicLabelTordatix> GetDynamicLabels()
        {
            List<DynamicLabelTordatix> result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<DynamicLabelTordatix>().ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns all Roles rows. It is null only when the query throws.
        /// </summary>
        internal List<Roles> GetRoles()
        {
            List<Roles> result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<Roles>().ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns all chart configuration rows, or null when the query throws.
        /// </summary>
        internal List<ConfigurableCharts> GetConfigChartDetails()
        {
            List<ConfigurableCharts> result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<ConfigurableCharts>().ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal string SetConfigChart(List<ConfigurableCharts> configChart)
        {
            string result = "failed";
            lock (locker)
            {
                try
                {
                    // UpdateAll matches rows by primary key and runs in one transaction by
                    // default, so either all rows are updated or none. Entries with no matching
                    // stored row are not inserted. A null list throws, which gives "failed".
                    connection.UpdateAll(configChart);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        #endregion Settings and URL

        #region Service areas

        /// <summary>
        /// Returns every stored area, or null when the query throws.
        /// </summary>
        internal List<Areas> GetAreas()
        {
            List<Areas> result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<Areas>().ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Null when no area is selected, the table is empty or not created yet (first start).
        /// </summary>
        internal Areas GetSelectedArea()
        {
            Areas result = null;
            lock (locker)
            {
                try
                {
                    // If more than one row is flagged, the first one SQLite returns is used.
                    // SetAreaSelected keeps at most one flagged.
                    result = connection.Table<Areas>().FirstOrDefault(c => c.IsSelected == true);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal void SetAreaSelected(Areas area)
        {
            lock (locker)
            {
                try
                {
                    var areas = connection.Table<Areas>().ToList();
                    // This sets the flag on the matching area and clears it on all others. An Id
                    // that matches nothing leaves no area selected. A null area throws here once
                    // any area exists, and the error is logged.
                    areas.ForEach(c => c.IsSelected = c.Id == area.Id);
                    // The whole table is written back in one UpdateAll, so every row is rewritten
                    // on each selection.
                    connection.UpdateAll(areas);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// The corpId argument is matched against Areas.Id. It returns null when no area has that
        /// Id.
        /// </summary>
        internal string GetAreaName(int corpId)
        {
            string result = null;
            lock (locker)
            {
                try
                {
                    var area = connection.Table<Areas>().FirstOrDefault(c => c.Id == corpId);
                    if (area != null)
                    {
                        result = area.AreaName;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        #endregion Service areas

        #region Priorities and required fields

        internal WOPriority GetPrioritySettings(int priorityId)
        {
            WOPriority result = null;
            lock (locker)
            {
                try
                {
                    // Looks up by WOPriorityId. It returns null when the priority is unknown or
                    // the query throws.
                    result = connection.Table<WOPriority>().FirstOrDefault(c => c.WOPriorityId == priorityId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOPriority> GetAllPriorities()
        {
            List<WOPriority> result = null;
            lock (locker)
            {
                try
                {
                    // OrderBy becomes an ORDER BY in the query, so the list comes back in
                    // ascending Sequence order.
                    result = connection.Table<WOPriority>().OrderBy(c => c.Sequence).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Saves the times and colours edited on the settings screen for each priority.
        /// </summary>
        internal string SetPriorities(List<WOPriority> priorityList, int empId)
        {
            string result = "failed";
            lock (locker)
            {
                try
                {
                    // Rows are updated in one transaction by their primary key. The empId argument
                    // plays no part in the update.
                    connection.UpdateAll(priorityList);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<RequiredSettings> GetRequiredFields(int fieldUsedId)
        {
            List<RequiredSettings> result = null;
            lock (locker)
            {
                try
                {
                    // The ? placeholders are bound in order, fieldUsedId then CorpId. The rows are
                    // limited to the class's current corporation.
                    result = connection.Query<RequiredSettings>("SELECT * FROM worequired WHERE flduse_id = ? AND corp_id = ?", fieldUsedId, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        #endregion Priorities and required fields

        #region Database lifecycle

        /// <summary>
        /// Creates every table on a new database (or adds the missing tables and columns on an
        /// older one) and records the schema version.
        /// </summary>
        internal void UpgradeDatabaseIfNecessary()
        {
            lock (locker)
            {
                try
                {
                    // The version table is created first so that GetDatabaseVersion has a table to
                    // read on a fresh database.
                    connection.CreateTable<DatabaseVersion>();
                    // Tables are created or extended only when the stored version is below
                    // LAST_DATABASE_VERSION, so a start with an up-to-date database skips this
                    // work.
                    if (GetDatabaseVersion() < LAST_DATABASE_VERSION)
                    {
                        CreateDbTables();
                        connection.CreateTable<FailureWO>();
                        // The version is recorded last. If creating a table throws, the old
                        // version stays and the next start runs the upgrade again.
                        SetDatabaseToVersion(LAST_DATABASE_VERSION);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Stores a full download into the tables that GlobalManager.FlushData emptied, then seeds
        /// the local lookup tables and the sync time (InsertDummyData). Downloaded child rows are
        /// not pending upload, so their sync flags are cleared as DeleteAfterSync does.
        /// </summary>
        internal async Task InsertIntoDatbase(DownloadList downloadList, int empID)
        {
            // Task.Run moves the blocking inserts off the caller's thread. The lock is held for
            // the whole download, including InsertDummyData.
            await Task.Run(() =>
            {
                lock (locker)
                {
                    bool isStored = false;
                    try
                    {
                        // One transaction covers every insert below, so a failure in any list
                        // rolls back the whole download.
                        connection.BeginTransaction();
                        // Null lists are skipped, so a download may leave out any table. The false
                        // argument stops InsertAll from opening its own transaction inside the
                        // outer one.
                        void Store<T>(IList<T> rows)
                        {
                            if (rows != null)
                            {
                                connection.InsertAll(rows, false);
                            }
                        }

                        // These are plain inserts. A row that breaks a constraint, such as a
                        // primary key already present, throws and rolls back everything stored so
                        // far.
                        Store(downloadList.Buildings);
                        Store(downloadList.Campuses);
                        Store(downloadList.Contracts);
                        Store(downloadList.Department);
                        Store(downloadList.Component);
                        Store(downloadList.DefTexts);
                        Store(downloadList.Employee);
                        Store(downloadList.EqClasses);
                        Store(downloadList.EqDis);
                        Store(downloadList.EqInvList);
                        Store(downloadList.EqModels);
                        Store(downloadList.EqSystems);
                        Store(downloadList.EqTypes);
                        Store(downloadList.Floors);
                        Store(downloadList.GroupEqList);
                        Store(downloadList.GroupsList);
                        Store(downloadList.GroupWoList);
                        Store(downloadList.Locations);
                        Store(downloadList.MProcs);
                        Store(downloadList.MTasks);
                        Store(downloadList.MtSpecls);
                        Store(downloadList.PartsList);
                        Store(downloadList.Pos);
                        Store(downloadList.ProcTypes);
                        Store(downloadList.Rooms);
                        Store(downloadList.ServiceAreas);
                        Store(downloadList.Shifts);
                        Store(downloadList.Spaces);
                        Store(downloadList.Subcodes);
                        Store(downloadList.Units);
                        Store(downloadList.Vendors);
                        Store(downloadList.Wings);
                        Store(downloadList.WoCodes);
                        Store(downloadList.WoPriorList);
                        Store(downloadList.WoStatList);
                        Store(downloadList.WoTypeList);
                        Store(downloadList.MtSchedEqModelFrequency);
                        Store(downloadList.MtSchedEqTypeFrequency);
                        Store(downloadList.MtSchedGroupsFrequency);
                        Store(downloadList.MtSchedGroupsPm);
                        Store(downloadList.MtSchedMprocFrequency);
                        Store(downloadList.TaskPro);
                        Store(downloadList.Category);
                        Store(downloadList.Specific);
                        Store(downloadList.BillingCodes);
                        Store(downloadList.MtSchedEqinvFrequency);
                        Store(downloadList.MtSchedEqinvPm);
                        Store(downloadList.PartRequestType);
                        Store(downloadList.MtSchedEqinvPartsSchedule);
                        Store(downloadList.MtSchedEqModelPartsSchedule);
                        Store(downloadList.EqinvPartsList);
                        Store(downloadList.EqModelPartsList);
                        Store(downloadList.EqContract);
                        Store(downloadList.HistoryHourList);
                        Store(downloadList.AreaType);

                        // Work-order child rows from the server are not pending upload.
                        downloadList.EmployeeWO?.ToList().ForEach(c => c.IsSync = false);
                        // PartWoList rows carry the flag as IsSynch rather than IsSync.
                        downloadList.PartWoList?.ToList().ForEach(c => c.IsSynch = false);
                        downloadList.TaskWoList?.ToList().ForEach(c => c.IsSync = false);
                        downloadList.TesterWoList?.ToList().ForEach(c => c.IsSync = false);
                        downloadList.WoImgList?.ToList().ForEach(c => c.IsSync = false);
                        // These lists are stored only after their flags are cleared above. Storing
                        // them earlier would write the values sent by the server.
                        Store(downloadList.EmployeeWO);
                        Store(downloadList.PartWoList);
                        Store(downloadList.TaskWoList);
                        Store(downloadList.TesterWoList);
                        Store(downloadList.WoImgList);

                        // Work orders get the same derived values as a new order in DeleteAfterSync.
                        if (downloadList.WorkOrdList != null)
                        {
                            // Each work order is adjusted in memory before the single Store call
                            // after the loop.
                            foreach (var item in downloadList.WorkOrdList)
                            {
                                // A work order without a number takes its id. Example: WorkOrderId
                                // 5123 with WONumber 0 is stored with WONumber 5123.
                                if (item.WONumber == 0)
                                {
                                    item.WONumber = item.WorkOrderId;
                                }
                                item.LastSynchDate = DateTime.Now;
                                item.IsSynchData = 0;
                                // The category is looked up through the downloaded Specific list.
                                // Example: SpecificID 40 matching a Specific row with WISID 40 and
                                // WebimageID 7 gives CategoryID 7. No match, or no Specific list,
                                // gives 0.
                                var specific = downloadList.Specific?.FirstOrDefault(c => c.WISID == item.SpecificID);
                                item.CategoryID = specific != null ? specific.WebimageID : 0;
                                var empWo = downloadList.EmployeeWO?.FirstOrDefault(c => c.WorkOrderId == item.WorkOrderId);
                                // Only the first assignment row of the order is checked.
                                // RespondedDate is set only when that row has a real start date
                                // and has logged time.
                                if (empWo != null && empWo.StartDate != DateTime.MinValue && empWo.TotalTime > 0)
                                {
                                    item.RespondedDate = empWo.StartDate;
                                }
                                // AcceptStatus 1 means accepted and 2 means declined. Any other
                                // value leaves both flags false.
                                item.IsAccept = item.AcceptStatus == 1;
                                item.IsDecline = item.AcceptStatus == 2;
                            }
                            Store(downloadList.WorkOrdList);
                        }

                        // Site properties and task types are not emptied by FlushData.
                        if (downloadList.SiteProp != null)
                        {
                            foreach (var item in downloadList.SiteProp)
                            {
                                // InsertOrReplace matches on the primary key, so a repeated
                                // download overwrites existing rows instead of duplicating them.
                                connection.InsertOrReplace(item);
                            }
                        }
                        // TaskType rows are replaced only when the download carries a TaskType
                        // list. A null list keeps the stored rows.
                        if (downloadList.TaskType != null)
                        {
                            connection.DeleteAll<TaskType>();
                            Store(downloadList.TaskType);
                        }

                        // A work-order id range sent with the download becomes the active range,
                        // as InsertUserRange stores one.
                        var range = downloadList.UserSequence?.FirstOrDefault();
                        // Only the first entry of UserSequence is used.
                        if (range != null)
                        {
                            // All stored ranges are deactivated first, so the inserted range is
                            // the only active one.
                            connection.Execute("UPDATE worange SET IsActive = 0");
                            // A new range starts handing out ids from its first value.
                            range.CurrentWoId = range.StartId;
                            range.IsActive = true;
                            connection.Insert(range);
                        }

                        // isStored is set only after Commit returns. A failed commit goes to the
                        // catch, rolls back and skips InsertDummyData.
                        connection.Commit();
                        isStored = true;
                    }
                    catch (Exception ex)
                    {
                        connection.Rollback();
                        Constants.PrintErrorMessage(ex);
                    }

                    // InsertDummyData runs outside the try, after the commit. The stored download
                    // stays in place whatever it does. An exception it does not handle itself is
                    // not caught here, so it would surface from the awaited task.
                    if (isStored)
                    {
                        InsertDummyData(empID);
                    }
                }
            });
        }

        #endregion Database lifecycle

        /// <summary>
        /// Returns the text of the first element named tagname. Example:
        /// "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;" with "b" gives "x". Nothing here catches
        /// exceptions, so they reach the caller.
        /// </summary>
        private string ReadXMLTag(string strXML, string tagname)
        {
            XmlReader reader = XmlReader.Create(new StringReader(strXML));
            // If no such element exists, the reader ends at end of input, and the next call throws
            // XmlException.
            reader.ReadToFollowing(tagname);
            // The element must hold only text. A child element inside it makes this call throw.
            string tag = reader.ReadElementContentAsString();
            return tag;
        }
    }
}
