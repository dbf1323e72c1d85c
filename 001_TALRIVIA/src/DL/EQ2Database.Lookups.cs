/*
 * Reads the reference tables behind the app's pickers from the local SQLite database through
 * sqlite-net. Most lookups come in three forms: one row by its id, all active rows of the current
 * CorpId in a fixed order, and a numbered page of 100 rows built by GetLookupPage, optionally
 * narrowed by a LIKE on one column. Every method except GetLookupPage takes locker around its
 * database work, so it waits for other code locking the same object, and GetLookupPage relies on
 * its callers already holding that lock. Failures are printed through Constants.PrintErrorMessage
 * and come back as a null result rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TALRIVIA.Common;
using TALRIVIA.Models;

namespace TALRIVIA.DL
{
    /// <summary>
    /// Dropdown lookups: by id a single row, without arguments the active rows of the selected
    /// service area (CorpId), and by (pageIndex, search) one page of 100 rows, page 1 first,
    /// filtered on the name when a search text is given.
    /// </summary>
    internal partial class EQ2Database
    {
        #region Lookups

        /// <summary>
        /// Finds the department by its id alone, so a row that is inactive or belongs to another
        /// CorpId is still returned. No match gives null, and so does a failed query.
        /// </summary>
        internal Department GetDepartmentList(int departmentId)
        {
            Department result = null;
            // Taken before connection is touched, so this query cannot interleave with other
            // database work that locks the same object.
            lock (locker)
            {
                try
                {
                    result = connection.Table<Department>().FirstOrDefault(c => c.DepartmentId == departmentId);
                }
                catch (Exception ex)
                {
                    // The error is only printed. result keeps its initial null, so a caller cannot
                    // tell a failed query from a missing id.
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the active departments of the current CorpId sorted by dptname. An area with none
        /// gives an empty list, and a failed query gives null.
        /// </summary>
        internal List<Department> GetDepartmentList()
        {
            List<Department> result = null;
            lock (locker)
            {
                try
                {
                    // CorpId is read when the query runs, so switching the service area changes
                    // what the next call returns.
                    result = connection.Query<Department>("SELECT * FROM costcen WHERE corp_id = ? AND active = 1 ORDER BY dptname", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Pages the same active departments. The helper appends its search and paging clauses
        /// after the WHERE condition here, so this text must not carry its own ORDER BY or LIMIT.
        /// </summary>
        internal List<Department> GetDepartmentList(int pageIndex, string search)
        {
            List<Department> result = null;
            lock (locker)
            {
                try
                {
                    // dptname is both the searched and the sorted column. CorpId becomes the first
                    // positional argument, ahead of the LIKE and OFFSET values the helper adds.
                    result = GetLookupPage<Department>("SELECT * FROM costcen WHERE corp_id = ? AND active = 1", "dptname", "dptname", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// A list even for one employee: 0 gives every active employee of the service area.
        /// </summary>
        internal List<Employee> GetEmployeeList(int employeeId)
        {
            List<Employee> result = null;
            lock (locker)
            {
                try
                {
                    // Zero means all employees. The corp and active filters apply only in this
                    // branch.
                    if (employeeId == 0)
                    {
                        result = connection.Query<Employee>("SELECT * FROM employee WHERE corp_id = ? AND active = 1 ORDER BY empname", CorpId);
                    }
                    else
                    {
                        // A specific id is matched alone, so an inactive employee or one from
                        // another area is still found. The result is a list of the matching rows,
                        // empty when there are none.
                        result = connection.Query<Employee>("SELECT * FROM employee WHERE employe_id = ?", employeeId);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Employee> GetEmployeeList(int pageIndex, string search)
        {
            List<Employee> result = null;
            lock (locker)
            {
                try
                {
                    // For pageIndex 2 and search "sm", the SQL becomes: WHERE corp_id = ? AND
                    // active = 1 AND empname LIKE ? ORDER BY empname LIMIT 100 OFFSET ?. It is
                    // bound to CorpId, "%sm%" and 100.
                    result = GetLookupPage<Employee>("SELECT * FROM employee WHERE corp_id = ? AND active = 1", "empname", "empname", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the location by LocationId with no corp or active filter. An unknown id gives
        /// null.
        /// </summary>
        internal Location GetLocationList(int locationId)
        {
            Location result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<Location>().FirstOrDefault(c => c.LocationId == locationId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Location> GetLocationList()
        {
            List<Location> result = null;
            lock (locker)
            {
                try
                {
                    // Returns the plain descr, not the pipe-joined text that the paged variant
                    // builds.
                    result = connection.Query<Location>("SELECT * FROM location WHERE corp_id = ? AND active = 1 ORDER BY descr", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// A page of the picker's locations, each described as location|campus|building|wing|floor|room|space,
        /// the form the scan screens split into their fields.
        /// </summary>
        internal List<Location> GetLocationList(int pageIndex, string search)
        {
            List<Location> result = null;
            lock (locker)
            {
                try
                {
                    // IFNULL keeps each missing part as an empty field. In SQLite, || with a NULL
                    // yields NULL, so without it one missing building would blank the whole descr.
                    // A location with only a campus gives descr|campus|||||, which is still seven
                    // fields. Columns are listed one by one so that the joined text comes back
                    // under the name descr.
                    result = GetLookupPage<Location>("SELECT locatio_id, descr || '|' || IFNULL(campus_descr, '') || '|' || IFNULL(building_descr, '') || '|' || IFNULL(wing_descr, '') || '|' || IFNULL(floor_descr, '') || '|' || IFNULL(room_descr, '') || '|' || IFNULL(space_descr, '') AS descr, campus_id, building_id, wing_id, floor_id, room_id, space_id, corp_id, active FROM location WHERE corp_id = ? AND active = 1", "descr", "descr", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the priority by WOPriorityId alone. An inactive priority or one from another
        /// area still resolves.
        /// </summary>
        internal WOPriority GetPriorityList(int priorityId)
        {
            WOPriority result = null;
            lock (locker)
            {
                try
                {
                    result = connection.Table<WOPriority>().FirstOrDefault(c => c.WOPriorityId == priorityId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOPriority> GetPriorityList()
        {
            List<WOPriority> result = null;
            lock (locker)
            {
                try
                {
                    // Priorities sort by sequence rather than by name, unlike most lists in this
                    // file.
                    result = connection.Query<WOPriority>("SELECT * FROM woprior WHERE corp_id = ? AND active = 1 ORDER BY sequence", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOPriority> GetPrioritiesList(int pageIndex, string search)
        {
            List<WOPriority> result = null;
            lock (locker)
            {
                try
                {
                    // Searches prioname but orders by sequence, so a narrowed page keeps the
                    // priority order instead of becoming alphabetical.
                    result = GetLookupPage<WOPriority>("SELECT * FROM woprior WHERE corp_id = ? AND active = 1", "prioname", "sequence", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOPriority> GetPriorityFromServiceAreaList(int serviceAreaId)
        {
            List<WOPriority> result = null;
            lock (locker)
            {
                try
                {
                    // The service area comes from the argument instead of CorpId. This lets a
                    // caller list the active priorities of an area other than the selected one.
                    result = connection.Query<WOPriority>("SELECT * FROM woprior WHERE corp_id = ? AND active = 1 ORDER BY sequence", serviceAreaId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal WOType GetWoTypeList(int woTypeId)
        {
            WOType result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the work-order type by WOTypeId with no corp or active filter,
                    // giving null when nothing matches.
                    result = connection.Table<WOType>().FirstOrDefault(c => c.WOTypeId == woTypeId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOType> GetWoTypeList()
        {
            List<WOType> result = null;
            lock (locker)
            {
                try
                {
                    // Gives the active types of the current CorpId in typename order.
                    result = connection.Query<WOType>("SELECT * FROM wotype WHERE corp_id = ? AND active = 1 ORDER BY typename", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOType> GetWOTypeList(int pageIndex, string search)
        {
            List<WOType> result = null;
            lock (locker)
            {
                try
                {
                    // Searches and sorts on typename, with CorpId as the only argument before the
                    // helper's own values.
                    result = GetLookupPage<WOType>("SELECT * FROM wotype WHERE corp_id = ? AND active = 1", "typename", "typename", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal MTSpecial GetSpecialityList(int specialId)
        {
            MTSpecial result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the speciality by MTSpecialId alone. Inactive rows are still found.
                    result = connection.Table<MTSpecial>().FirstOrDefault(c => c.MTSpecialId == specialId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<MTSpecial> GetSpecialityList()
        {
            List<MTSpecial> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the specialities of the current area from mtspecl, sorted by mspeclty.
                    result = connection.Query<MTSpecial>("SELECT * FROM mtspecl WHERE corp_id = ? AND active = 1 ORDER BY mspeclty", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<MTSpecial> GetSpecialityList(int pageIndex, string search)
        {
            List<MTSpecial> result = null;
            lock (locker)
            {
                try
                {
                    // Pages mtspecl with mspeclty as both the LIKE column and the sort column.
                    result = GetLookupPage<MTSpecial>("SELECT * FROM mtspecl WHERE corp_id = ? AND active = 1", "mspeclty", "mspeclty", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal Subcodes GetFailureOrSubCodeList(int subCodeId)
        {
            Subcodes result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the subcode by SubcodeId, with null for an unknown id or a failed
                    // query.
                    result = connection.Table<Subcodes>().FirstOrDefault(c => c.SubcodeId == subCodeId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Subcodes> GetFailureOrSubCodeList()
        {
            List<Subcodes> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the active subcodes of the current CorpId in scname order.
                    result = connection.Query<Subcodes>("SELECT * FROM subcodes WHERE corp_id = ? AND active = 1 ORDER BY scname", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Subcodes> GetFailureOrSubCodeList(int pageIndex, string search)
        {
            List<Subcodes> result = null;
            lock (locker)
            {
                try
                {
                    // Searches and orders on scname. A search of "pump" adds scname LIKE '%pump%'
                    // as a bound value.
                    result = GetLookupPage<Subcodes>("SELECT * FROM subcodes WHERE corp_id = ? AND active = 1", "scname", "scname", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal WOStatus GetStatusList(int statusId)
        {
            WOStatus result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the status by WOStatusId only, so statuses outside the current area
                    // still resolve.
                    result = connection.Table<WOStatus>().FirstOrDefault(c => c.WOStatusId == statusId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOStatus> GetStatusList()
        {
            List<WOStatus> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the active statuses of the selected area, sorted by statname.
                    result = connection.Query<WOStatus>("SELECT * FROM wostat WHERE corp_id = ? AND active = 1 ORDER BY statname", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOStatus> GetStatusList(int pageIndex, string search)
        {
            List<WOStatus> result = null;
            lock (locker)
            {
                try
                {
                    // Pages wostat, searching and ordering on statname.
                    result = GetLookupPage<WOStatus>("SELECT * FROM wostat WHERE corp_id = ? AND active = 1", "statname", "statname", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal WOCodes GetWoCodeList(int woCodeId)
        {
            WOCodes result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the work-order code by WOCodesId, with no active or corp check.
                    result = connection.Table<WOCodes>().FirstOrDefault(c => c.WOCodesId == woCodeId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOCodes> GetWoCodeList()
        {
            List<WOCodes> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the active codes of the current CorpId in wocodename order.
                    result = connection.Query<WOCodes>("SELECT * FROM wocodes WHERE corp_id = ? AND active = 1 ORDER BY wocodename", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WOCodes> GetWoCodeList(int pageIndex, string search)
        {
            List<WOCodes> result = null;
            lock (locker)
            {
                try
                {
                    // wocodename serves as both the search column and the sort column.
                    result = GetLookupPage<WOCodes>("SELECT * FROM wocodes WHERE corp_id = ? AND active = 1", "wocodename", "wocodename", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal Component GetComponentList(int componentId)
        {
            Component result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the component by ComponentId, read from the dca table that the list
                    // queries below also use.
                    result = connection.Table<Component>().FirstOrDefault(c => c.ComponentId == componentId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Component> GetComponentList()
        {
            List<Component> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the active components of the current CorpId, sorted by descr.
                    result = connection.Query<Component>("SELECT * FROM dca WHERE corp_id = ? AND active = 1 ORDER BY descr", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Component> GetComponentList(int pageIndex, string search)
        {
            List<Component> result = null;
            lock (locker)
            {
                try
                {
                    // Pages dca, matching the search text anywhere in descr.
                    result = GetLookupPage<Component>("SELECT * FROM dca WHERE corp_id = ? AND active = 1", "descr", "descr", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal FdaDPC GetDPCodeList(int dpcId)
        {
            FdaDPC result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the row by FdaDPCId. This table has no corp or active columns in
                    // any query here.
                    result = connection.Table<FdaDPC>().FirstOrDefault(c => c.FdaDPCId == dpcId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<FdaDPC> GetDPCodeList()
        {
            List<FdaDPC> result = null;
            lock (locker)
            {
                try
                {
                    // Reads the whole fda_dpc table in pkid order, without corp or active filters.
                    result = connection.Query<FdaDPC>("SELECT * FROM fda_dpc ORDER BY pkid");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<FdaDPC> GetDPCodeList(int pageIndex, string search)
        {
            List<FdaDPC> result = null;
            lock (locker)
            {
                try
                {
                    // WHERE 1 = 1 gives the helper a condition to append AND to, because this
                    // table has no filter of its own; otherwise the added text would follow the
                    // table name directly and fail. With no args, the OFFSET is the only
                    // positional value unless a search adds the LIKE value before it.
                    result = GetLookupPage<FdaDPC>("SELECT * FROM fda_dpc WHERE 1 = 1", "description", "pkid", pageIndex, search);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal BillingCodes GetBillingCodeList(int billingCodeId)
        {
            BillingCodes result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the billing code by BillingCodesId, ignoring the active flag.
                    result = connection.Table<BillingCodes>().FirstOrDefault(c => c.BillingCodesId == billingCodeId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<BillingCodes> GetBillingCodeList()
        {
            List<BillingCodes> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the active billing codes of the current CorpId, sorted by billingcode.
                    result = connection.Query<BillingCodes>("SELECT * FROM billingcodes WHERE corp_id = ? AND active = 1 ORDER BY billingcode", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<BillingCodes> GetBillingCodeList(int pageIndex, string search)
        {
            List<BillingCodes> result = null;
            lock (locker)
            {
                try
                {
                    // Searches and orders on billingcode, bound after CorpId.
                    result = GetLookupPage<BillingCodes>("SELECT * FROM billingcodes WHERE corp_id = ? AND active = 1", "billingcode", "billingcode", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal DownWO GetDownTimeList(int downId)
        {
            DownWO result = null;
            lock (locker)
            {
                try
                {
                    // Matches on DownCodeId. The down-code queries here never filter by corp.
                    result = connection.Table<DownWO>().FirstOrDefault(c => c.DownCodeId == downId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<DownWO> GetDownTimeList()
        {
            List<DownWO> result = null;
            lock (locker)
            {
                try
                {
                    // Lists active down codes from every area in downcode_id order. There is no
                    // corp_id condition, so the list does not change with CorpId.
                    result = connection.Query<DownWO>("SELECT * FROM downcodes WHERE active = 1 ORDER BY downcode_id");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<DownWO> GetDownTimeList(int pageIndex, string search)
        {
            List<DownWO> result = null;
            lock (locker)
            {
                try
                {
                    // Filters on active alone, so CorpId is not passed. The search runs on descr
                    // while the order stays downcode_id.
                    result = GetLookupPage<DownWO>("SELECT * FROM downcodes WHERE active = 1", "descr", "downcode_id", pageIndex, search);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal Category GetCategory(int categoryId)
        {
            Category result = null;
            lock (locker)
            {
                try
                {
                    // Category rows are keyed by WebimageID. No match gives null.
                    result = connection.Table<Category>().FirstOrDefault(c => c.WebimageID == categoryId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Category> GetCategoryList(int pageIndex, string search)
        {
            List<Category> result = null;
            lock (locker)
            {
                try
                {
                    // lenabled = 1 takes the place of the active filter that the other tables use.
                    // The caption column is both searched and sorted.
                    result = GetLookupPage<Category>("SELECT * FROM webimages WHERE corp_id = ? AND lenabled = 1", "caption", "caption", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal Specific GetSpecific(int specificId)
        {
            Specific result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the specific by WISID alone, not limited to a category.
                    result = connection.Table<Specific>().FirstOrDefault(c => c.WISID == specificId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<Specific> GetSpecificsList(int pageIndex, string search, int categoryId)
        {
            List<Specific> result = null;
            lock (locker)
            {
                try
                {
                    // Binds two positional args, CorpId for corp_id and categoryId for webimage_id
                    // in that order, ahead of the LIKE and OFFSET values. No active or lenabled
                    // filter applies to specifics.
                    result = GetLookupPage<Specific>("SELECT * FROM webimagespecifics WHERE corp_id = ? AND webimage_id = ?", "specifics", "specifics", pageIndex, search, CorpId, categoryId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<DeclineReason> GetDeclineReasons()
        {
            List<DeclineReason> result = null;
            lock (locker)
            {
                try
                {
                    // Returns every decline reason in reasonid order, with no corp or active
                    // filter and no paging.
                    result = connection.Query<DeclineReason>("SELECT * FROM declinreason ORDER BY reasonid");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// The default action texts of the work-order module for the selected service area.
        /// </summary>
        internal List<DEFText> GetWODefaultText()
        {
            List<DEFText> result = null;
            lock (locker)
            {
                try
                {
                    // The module is bound as the parameter "WO", so only work-order texts of the
                    // current CorpId come back, in textname order.
                    result = connection.Query<DEFText>("SELECT * FROM deftext WHERE corp_id = ? AND active = 1 AND module = ? ORDER BY textname", CorpId, "WO");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// A list even for one outcome: 0 gives every outcome.
        /// </summary>
        internal List<Outcome> GetOutcome(int outcomeId)
        {
            List<Outcome> result = null;
            lock (locker)
            {
                try
                {
                    // Zero returns every outcome in OutcomeId order. Neither branch filters by
                    // corp or active.
                    if (outcomeId == 0)
                    {
                        result = connection.Table<Outcome>().OrderBy(c => c.OutcomeId).ToList();
                    }
                    else
                    {
                        // Where followed by ToList gives a list that is empty, not null, when the
                        // id is unknown. Null here means the query failed.
                        result = connection.Table<Outcome>().Where(c => c.OutcomeId == outcomeId).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal PO GetPoNumberList(int poId)
        {
            PO result = null;
            lock (locker)
            {
                try
                {
                    // Looks up the PO by POId, whatever its active flag or area.
                    result = connection.Table<PO>().FirstOrDefault(c => c.POId == poId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<PO> GetPoNumberList()
        {
            List<PO> result = null;
            lock (locker)
            {
                try
                {
                    // Lists the active POs of the current CorpId, sorted by ponumber.
                    result = connection.Query<PO>("SELECT * FROM po WHERE corp_id = ? AND active = 1 ORDER BY ponumber", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<PO> GetPoNumbersList(int pageIndex, string search)
        {
            List<PO> result = null;
            lock (locker)
            {
                try
                {
                    // Pages po rows, searching and ordering on ponumber.
                    result = GetLookupPage<PO>("SELECT * FROM po WHERE corp_id = ? AND active = 1", "ponumber", "ponumber", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal EquipmentInventory GetTesterControlNoList(int controlId)
        {
            EquipmentInventory result = null;
            lock (locker)
            {
                try
                {
                    // Matches on EquipmentId without the ltester condition, so any eqinv row with
                    // that id comes back.
                    result = connection.Table<EquipmentInventory>().FirstOrDefault(c => c.EquipmentId == controlId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<EquipmentInventory> GetTesterControlNoList()
        {
            List<EquipmentInventory> result = null;
            lock (locker)
            {
                try
                {
                    // Only rows with ltester = 1 that are active and in the current CorpId are
                    // returned, sorted by controlno.
                    result = connection.Query<EquipmentInventory>("SELECT * FROM eqinv WHERE ltester = 1 AND corp_id = ? AND active = 1 ORDER BY controlno", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<EquipmentInventory> GetTesterControlNoList(int pageIndex, string search)
        {
            List<EquipmentInventory> result = null;
            lock (locker)
            {
                try
                {
                    // Keeps the same three conditions as the full list and pages on controlno.
                    // CorpId fills the only placeholder in the base text.
                    result = GetLookupPage<EquipmentInventory>("SELECT * FROM eqinv WHERE ltester = 1 AND corp_id = ? AND active = 1", "controlno", "controlno", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        #endregion Lookups

        /// <summary>
        /// One page of a lookup: the base query must end in a WHERE condition; a search text adds
        /// a LIKE on searchColumn. Pages hold 100 rows and start at 1.
        /// </summary>
        private List<T> GetLookupPage<T>(string query, string searchColumn, string orderColumn, int pageIndex, string search, params object[] args) where T : new()
        {
            // Copies args so the values added below leave the caller's array untouched.
            // Placeholders are filled in order, so args must match the ? marks in query before any
            // added clause.
            var parameters = new List<object>(args);
            // A null or empty search skips the filter and gives the unfiltered page.
            if (!string.IsNullOrEmpty(search))
            {
                // searchColumn becomes part of the SQL text, and only the search value travels as
                // a parameter. The clause starts with AND, which is why every base query has to
                // end in a condition.
                query += " AND " + searchColumn + " LIKE ?";
                // Wrapping the text in % matches it anywhere in the column. A % or _ inside the
                // search text also acts as a LIKE wildcard.
                parameters.Add("%" + search + "%");
            }
            // orderColumn is also inserted as text. The page size is fixed at 100, while the
            // offset stays a bound parameter added last to match the final ?.
            query += " ORDER BY " + orderColumn + " LIMIT 100 OFFSET ?";
            // pageIndex 1 gives offset 0, and pageIndex 3 gives (3 - 1) * 100 = 200, which is rows
            // 201 to 300. Zero or a negative index is raised to 1 by Math.Max and returns the
            // first page.
            parameters.Add((Math.Max(pageIndex, 1) - 1) * 100);
            // Runs under the caller's lock, since the helper takes none itself. Any exception
            // rises to the caller's catch, which prints it and returns null.
            return connection.Query<T>(query, parameters.ToArray());
        }
    }
}
