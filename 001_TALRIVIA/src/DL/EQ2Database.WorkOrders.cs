/*
 * Keeps the device's local SQLite copy of work orders: it reads and filters workord rows with
 * their joined lookups, creates rows that wait for upload, merges screen edits into stored rows,
 * and records acceptance, decline, escalation, closing and labour. Most internal methods wrap
 * their database work in lock(locker) on the shared connection, catch their own exceptions through
 * Constants.PrintErrorMessage, and report failure as null, 0 or "failed" instead of throwing.
 * Private helpers such as FindWorkOrder, EscalateExpired, GetDocumentedHours,
 * GetWOTypeIdByCategory and GetUserActivities take no lock, so their callers must already hold it.
 * Most writes set IsSynchData (is_synched) to 1, the value that GetWorkOrder's isNew filter
 * selects.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALRIVIA.DL
{
    /// <summary>
    /// Work orders: reading, creating and updating the workord rows, the work-order list and the
    /// Home statistics, accept / decline / escalation, closing and labour.
    /// </summary>
    internal partial class EQ2Database
    {
        #region Work order rows

        /// <summary>
        /// woId 0 reads every work order. isNew reads only the rows still waiting for upload
        /// (is_synched = 1).
        /// </summary>
        internal List<WorkOrder> GetWorkOrder(int woId = 0, bool isNew = false)
        {
            // Stays null when the query throws, so callers can tell a failed read (null) from one
            // that matched nothing (an empty list).
            List<WorkOrder> lstWorkOrder = null;
            lock (locker)
            {
                try
                {
                    var query = connection.Table<WorkOrder>();
                    // The two filters stack: with a woId and isNew both set, the result holds that
                    // work order only if it is still waiting for upload.
                    if (woId != 0)
                    {
                        query = query.Where(c => c.WorkOrderId == woId);
                    }
                    if (isNew)
                    {
                        query = query.Where(c => c.IsSynchData == 1);
                    }
                    // The query is only built up to this point; ToList is what runs it against the
                    // connection, inside the lock.
                    lstWorkOrder = query.ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstWorkOrder;
        }

        /// <summary>
        /// The work orders that go into the upload XML.
        /// </summary>
        internal List<WorkOrder> GetWorkOrderToXML(int woId, bool isNew)
        {
            // Takes no lock itself; GetWorkOrder takes it.
            return GetWorkOrder(woId, isNew);
        }

        /// <summary>
        /// The work order with the names of its department, location, speciality, type, priority,
        /// status, failure code, billing code and service area filled in.
        /// </summary>
        internal List<WorkOrder> GetUpdateWorkOrderDetails(int woId = 0)
        {
            List<WorkOrder> lstWorkOrder = null;
            lock (locker)
            {
                try
                {
                    // Each placeholder is positional, so woId is passed twice, once for "? = 0"
                    // and once for the id match. With woId 0 the first test is true for every row
                    // and the whole table comes back in local-id order. Every lookup is a LEFT
                    // JOIN, so a work order with a missing or unknown department, priority and so
                    // on is still returned, with that name left null.
                    lstWorkOrder = connection.Query<WorkOrder>("SELECT wo.*, d.dptname AS DepartmentName, l.descr AS LocationDescription, s.mspeclty AS MSpeciality, t.typename AS TypeName, p.prioname AS PriorityName, st.statname AS Status, sc.scname AS Subcode, bc.billingcode AS BillingCode, a.AreaName AS AreaName FROM workord wo " +
                        " LEFT JOIN costcen d ON d.costcen_id = wo.costcen_id LEFT JOIN location l ON l.locatio_id = wo.locatio_id LEFT JOIN mtspecl s ON s.mtspecl_id = wo.mtspecl_id " +
                        " LEFT JOIN wotype t ON t.wotype_id = wo.wotype_id LEFT JOIN woprior p ON p.woprior_id = wo.woprior_id LEFT JOIN wostat st ON st.wostat_id = wo.wostat_id " +
                        " LEFT JOIN subcodes sc ON sc.subcode_id = wo.subcode_id LEFT JOIN billingcodes bc ON bc.bc_id = wo.bc_id LEFT JOIN Areas a ON a.Id = wo.corp_id " +
                        " WHERE (? = 0 OR wo.workord_id = ?) ORDER BY wo.workord_local_id", woId, woId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstWorkOrder;
        }

        internal int GetWorkOrderID(int groupWorkId)
        {
            // 0 is returned both when no group row has this id and when the read fails.
            int workOrderId = 0;
            lock (locker)
            {
                try
                {
                    // The group row (groupwo) links a work order to one piece of equipment; only
                    // its WorkOrderId is needed here.
                    var groupWo = connection.Table<GroupWorkOrder>().Where(c => c.GroupWorkOrderId == groupWorkId).FirstOrDefault();
                    if (groupWo != null)
                    {
                        workOrderId = groupWo.WorkOrderId;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return workOrderId;
        }

        /// <summary>
        /// A new work order takes its id, and its number, from the user's id range on this device
        /// (counting down from a negative start); with no active range the server hands out a new
        /// one first. The row is marked as created locally and waiting for upload.
        /// </summary>
        internal async Task<(string, WorkOrder)> InsertWorkOrder(WorkOrder workOrder)
        {
            // Stays "failed" if the id lookup or the insert throws; the work order is still
            // returned so the caller keeps what it sent.
            string result = "failed";
            try
            {
                // An id of 0 means the caller has not been given one yet; a non-zero id is kept as
                // given.
                if (workOrder.WorkOrderId == 0)
                {
                    string userName;
                    // The user name is read under the lock, but the await that follows runs
                    // outside it, because C# does not allow await inside a lock block.
                    lock (locker)
                    {
                        // The first EmployeeInfo row stands for the logged-in user; with no such
                        // row userName is null and is passed on as it is.
                        userName = connection.Table<EmployeeInfo>().FirstOrDefault()?.UserName;
                    }
                    workOrder.WorkOrderId = await GetUserSequenceWorkOrderId(userName, workOrder.deviceMac, workOrder.LoginToken);
                }
                // The lock is taken again for the defaults and the insert, after the awaited id
                // has arrived.
                lock (locker)
                {
                    // Each default below fills only an unset value: 0 for numbers,
                    // DateTime.MinValue for dates, so values the caller set are kept.
                    if (workOrder.WONumber == 0)
                    {
                        // The work-order number copies the id when none was given, so a new row
                        // shows the same number as its id.
                        workOrder.WONumber = workOrder.WorkOrderId;
                    }
                    if (workOrder.ServiceAreaId == 0)
                    {
                        // CorpId is the area this database instance is working in; the same field
                        // drives the area filters elsewhere in this class.
                        workOrder.ServiceAreaId = CorpId;
                    }
                    if (workOrder.WOIssueDate == DateTime.MinValue)
                    {
                        workOrder.WOIssueDate = DateTime.Now;
                    }
                    if (workOrder.WOStatusDate == DateTime.MinValue)
                    {
                        workOrder.WOStatusDate = DateTime.Now;
                    }
                    // Unlike the issue and status dates, InsertedDate is always overwritten with
                    // the current time.
                    workOrder.InsertedDate = DateTime.Now;
                    workOrder.IsLocallyCreated = true;
                    // 1 is the flag GetWorkOrder(isNew: true) selects, so the new row is picked up
                    // by the next upload.
                    workOrder.IsSynchData = 1;
                    connection.Insert(workOrder);
                    result = "success";
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
            return (result, workOrder);
        }

        /// <summary>
        /// Finds the stored row by server id, or by local id when the caller has no server id.
        /// </summary>
        private WorkOrder FindWorkOrder(WorkOrder objworkord)
        {
            // Callers hold the lock; this helper takes none. A work order made on the device may
            // have no server id yet, and then its local id is the key.
            if (objworkord.WorkOrderId != 0)
            {
                return connection.Table<WorkOrder>().Where(c => c.WorkOrderId == objworkord.WorkOrderId).FirstOrDefault();
            }
            return connection.Table<WorkOrder>().Where(c => c.WorkOrderLocalId == objworkord.WorkOrderLocalId).FirstOrDefault();
        }

        /// <summary>
        /// Callers build a fresh WorkOrder holding only what the screen edited, so only the values
        /// it carries (non-empty, non-zero, set dates, true flags) replace the stored ones.
        /// </summary>
        private static void CopyWorkOrderValues(WorkOrder from, WorkOrder to)
        {
            // Reflection walks every public property of WorkOrder, so a property added to the
            // model is merged here without further code.
            foreach (var property in typeof(WorkOrder).GetProperties())
            {
                // Both ids are skipped so the merge can never move the stored row onto another
                // key; read-only properties cannot be set at all.
                if (property.Name == nameof(WorkOrder.WorkOrderLocalId) || property.Name == nameof(WorkOrder.WorkOrderId) || !property.CanWrite)
                {
                    continue;
                }
                var value = property.GetValue(from);
                var type = property.PropertyType;
                // A value type counts as set only when it differs from its default, e.g. int 0,
                // bool false or DateTime.MinValue are skipped, while 5, true or a real date are
                // copied. A reference value, a string included, is copied whenever it is not null.
                // A consequence is that this merge can never turn a stored value back to 0, false
                // or MinValue.
                bool isSet = value != null && !(type.IsValueType && value.Equals(Activator.CreateInstance(type)));
                if (isSet)
                {
                    property.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// Merges the caller's partial WorkOrder into the stored row and marks it for upload;
        /// returns the stored row on success, the caller's object on failure.
        /// </summary>
        internal (string, WorkOrder) UpdateWorkOrder(WorkOrder objworkord)
        {
            lock (locker)
            {
                try
                {
                    var stored = FindWorkOrder(objworkord);
                    if (stored == null)
                    {
                        return ("failed", objworkord);
                    }
                    // stored is the object read from the connection, so after the copy it holds
                    // the merged values that Update writes back by its key.
                    CopyWorkOrderValues(objworkord, stored);
                    // Set after the merge, because the copy never carries a 0 and cannot reset the
                    // flag itself.
                    stored.IsSynchData = 1;
                    connection.Update(stored);
                    return ("success", stored);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objworkord);
                }
            }
        }

        /// <summary>
        /// Saves the update screen: the edited values, the attachment flag as the screen sets it,
        /// and the labour start as responded date once labour is documented.
        /// </summary>
        internal (string, WorkOrder) UpdateWorkOrderDetails(WorkOrder objworkord)
        {
            lock (locker)
            {
                try
                {
                    var stored = FindWorkOrder(objworkord);
                    if (stored == null)
                    {
                        return ("failed", objworkord);
                    }
                    CopyWorkOrderValues(objworkord, stored);
                    // The flag ends up true if the caller set it or if any WOAttachment row exists
                    // for this work order; it overwrites whatever the merge copied, and it cannot
                    // be cleared while attachments remain. Example: the caller sends false and two
                    // attachment rows exist, so the stored flag is true.
                    stored.IsAttchment = objworkord.IsAttchment || connection.Table<WOAttachment>().Where(c => c.WorkOrderId == stored.WorkOrderId).Count() > 0;
                    stored.IsSynchData = 1;
                    connection.Update(stored);
                    return ("success", stored);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objworkord);
                }
            }
        }

        /// <summary>
        /// The work order was accepted elsewhere: it takes the accepting employee and the caller's
        /// sync state.
        /// </summary>
        internal (string, WorkOrder) UpdateWorkOrderForAccpted(WorkOrder objworkord)
        {
            lock (locker)
            {
                try
                {
                    var stored = FindWorkOrder(objworkord);
                    if (stored == null)
                    {
                        return ("failed", objworkord);
                    }
                    // Only these two columns change; the rest of the stored row is left as it was.
                    stored.EmployeeId = objworkord.EmployeeId;
                    // The sync flag comes from the caller as it is, so the caller decides whether
                    // this change is uploaded (1) or treated as already in step with the server.
                    stored.IsSynchData = objworkord.IsSynchData;
                    connection.Update(stored);
                    return ("success", stored);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objworkord);
                }
            }
        }

        /// <summary>
        /// Writes the reassignment fields of the summary screen onto the stored work order by
        /// server id and fills in the new priority's closing hours.
        /// </summary>
        internal (string, WorkOrdersSummary) UpdateWorkOrderAdditionalDetails(WorkOrdersSummary orderRequest)
        {
            lock (locker)
            {
                try
                {
                    // Only the server id is used here; a work order known only by its local id is
                    // not found and "failed" is returned.
                    var stored = connection.Table<WorkOrder>().Where(c => c.WorkOrderId == orderRequest.WoId).FirstOrDefault();
                    if (stored == null)
                    {
                        return ("failed", orderRequest);
                    }
                    // These five ids are written unconditionally, so a 0 in the request clears the
                    // stored value, unlike the merge in CopyWorkOrderValues.
                    stored.DepartmentId = orderRequest.DepartmentNo;
                    stored.MTSpecialId = orderRequest.SpecialityNo;
                    stored.WOPriorityId = orderRequest.PriorityNo;
                    stored.LocationId = orderRequest.LocationNo;
                    stored.WOTypeId = orderRequest.WoTypeNo;
                    // The engineer is replaced only when one is given; 0 keeps the current
                    // assignment.
                    if (orderRequest.AssignEngID != 0)
                    {
                        stored.EmployeeId = orderRequest.AssignEngID;
                    }
                    stored.IsSynchData = 1;
                    connection.Update(stored);
                    // IFNULL turns a missing closetime into 0, and CAST makes the stored value an
                    // integer, e.g. a closetime of 24 gives PriorityHours 24 for the screen's
                    // due-time display.
                    orderRequest.PriorityHours = connection.ExecuteScalar<int>("SELECT CAST(IFNULL(closetime, 0) AS INTEGER) FROM woprior WHERE woprior_id = ?", orderRequest.PriorityNo);
                    return ("success", orderRequest);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", orderRequest);
                }
            }
        }

        /// <summary>
        /// Removes the work order with every row that hangs on it.
        /// </summary>
        internal string DeleteWorkOrder(int workOrderId)
        {
            lock (locker)
            {
                try
                {
                    // All ten deletes run in one transaction: either the work order and everything
                    // linked to it go, or, after a failure, the rollback keeps all of them.
                    connection.BeginTransaction();
                    // Dependent rows are removed before the workord row itself, so no child row is
                    // left pointing at a deleted work order even for part of the transaction.
                    connection.Execute("DELETE FROM groupwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM empwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM partwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM taskwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM testerwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM downwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM dpcwo WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM woimg WHERE workord_id = ?", workOrderId);
                    connection.Execute("DELETE FROM user_activity WHERE workord_id = ?", workOrderId);
                    // The match is on the server id only; rows linked by local id alone are not
                    // touched.
                    connection.Execute("DELETE FROM workord WHERE workord_id = ?", workOrderId);
                    connection.Commit();
                    return "success";
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
            }
        }

        #endregion Work order rows

        #region Work order list and statistics

        /// <summary>
        /// Rows of the list joined from the work order, its equipment (first group row) and the
        /// lookups. Every condition takes its value as a parameter except AdvanceFilters, whose
        /// values are ids and dates.
        /// </summary>
        private const string WorkOrderListFrom = " FROM workord wo " +
            " LEFT JOIN groupwo gwo ON gwo.groupwo_local_id = (SELECT MIN(g2.groupwo_local_id) FROM groupwo g2 WHERE g2.workord_id = wo.workord_id) " +
            " LEFT JOIN eqinv eq ON eq.eqinv_id = gwo.eqinv_id LEFT JOIN eqtype et ON et.eqtype_id = eq.eqtype_id LEFT JOIN eqmodel em ON em.eqmodel_id = eq.eqmodel_id " +
            " LEFT JOIN vendors v ON v.vendors_id = eq.vendm_id LEFT JOIN costcen d ON d.costcen_id = wo.costcen_id LEFT JOIN location l ON l.locatio_id = wo.locatio_id " +
            " LEFT JOIN mtspecl s ON s.mtspecl_id = wo.mtspecl_id LEFT JOIN employee e ON e.employe_id = wo.employe_id LEFT JOIN woprior p ON p.woprior_id = wo.woprior_id " +
            " LEFT JOIN wostat st ON st.wostat_id = wo.wostat_id LEFT JOIN wotype t ON t.wotype_id = wo.wotype_id LEFT JOIN subcodes sc ON sc.subcode_id = wo.subcode_id " +
            " LEFT JOIN Areas a ON a.Id = wo.corp_id LEFT JOIN webimages c ON c.webimage_id = wo.category_id LEFT JOIN webimagespecifics sp ON sp.wis_id = wo.ws_id " +
            " LEFT JOIN ownership o ON o.ownership_id = eq.ownership_id ";

        /// <summary>
        /// SortedBy: Accepted = open and accepted, Assigned = open and not yet accepted or
        /// declined, Completed = every open (pending) work order, All and Closed = no status
        /// limit. PatternBy: 1 WO number, 2 control number, 3 asset number, 0 any of them.
        /// WorkOrderBy: 1 scheduled (PM type), 2 unscheduled. SortingBy: 2 priority, 0 issue date
        /// ascending, 1 descending. Department "ALL" (the search dialog's first row) is any
        /// department. Escalated work orders have left the engineer's list. Rows whose status is
        /// named "CLOSED" are left out of the count and the page, as the list drops them.
        /// </summary>
        internal List<VMWorkOrderListing> GetWorkOrderList(VMFilterCriteria filterBy)
        {
            // Null is returned when any step throws, including the count or the paging query.
            List<VMWorkOrderListing> lstWorkOrder = null;
            lock (locker)
            {
                try
                {
                    // args must be filled in the same order as the ? marks are appended to where;
                    // the first one belongs to the status-name test.
                    var args = new List<object> { "CLOSED" };
                    // IFNULL keeps work orders with no status in the list, since a NULL statname
                    // would otherwise fail the <> test.
                    string where = " WHERE wo.isescalated = 0 AND IFNULL(st.statname, '') <> ?";
                    // 0 for the engineer or the area means no limit on that column.
                    if (filterBy.AssignEngineerId != 0)
                    {
                        where += " AND wo.employe_id = ?";
                        args.Add(filterBy.AssignEngineerId);
                    }
                    if (filterBy.ServiceAreaId != 0)
                    {
                        where += " AND wo.corp_id = ?";
                        args.Add(filterBy.ServiceAreaId);
                    }
                    // Any other SortedBy value, such as All or Closed, adds no status condition.
                    switch (filterBy.SortedBy)
                    {
                        case SortBy.Accepted:
                            where += " AND IFNULL(st.lnotpending, 0) = 0 AND wo.isaccept = 1";
                            break;
                        case SortBy.Assigned:
                            where += " AND IFNULL(st.lnotpending, 0) = 0 AND wo.isaccept = 0 AND wo.isdecline = 0";
                            break;
                        case SortBy.Completed:
                            where += " AND IFNULL(st.lnotpending, 0) = 0";
                            break;
                    }
                    if (!string.IsNullOrWhiteSpace(filterBy.SearchPattern))
                    {
                        // The pattern is wrapped in % on both sides, so it matches anywhere in the
                        // value: searching "123" finds work-order number 41235 as well as 123.
                        string pattern = "%" + filterBy.SearchPattern.Trim() + "%";
                        switch (filterBy.PatternBy)
                        {
                            case 1:
                                where += " AND CAST(wo.wonumber AS TEXT) LIKE ?";
                                args.Add(pattern);
                                break;
                            case 2:
                                where += " AND eq.controlno LIKE ?";
                                args.Add(pattern);
                                break;
                            case 3:
                                where += " AND eq.assetno LIKE ?";
                                args.Add(pattern);
                                break;
                            // Any PatternBy other than 1, 2 or 3 searches the three columns at
                            // once, which needs the pattern three times in args.
                            default:
                                where += " AND (CAST(wo.wonumber AS TEXT) LIKE ? OR eq.controlno LIKE ? OR eq.assetno LIKE ?)";
                                args.Add(pattern);
                                args.Add(pattern);
                                args.Add(pattern);
                                break;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(filterBy.SearchByText))
                    {
                        // The column name is only ever one of the fixed strings below; the user's
                        // text goes in as a parameter. An unlisted SearchBy leaves column null and
                        // adds no condition.
                        string column = null;
                        switch (filterBy.SearchBy)
                        {
                            case SearchBy.Location: column = "l.descr"; break;
                            case SearchBy.Campus: column = "l.campus_descr"; break;
                            case SearchBy.Building: column = "l.building_descr"; break;
                            case SearchBy.Wings: column = "l.wing_descr"; break;
                            case SearchBy.Floor: column = "l.floor_descr"; break;
                            case SearchBy.Room: column = "l.room_descr"; break;
                            case SearchBy.Space: column = "l.space_descr"; break;
                        }
                        if (column != null)
                        {
                            where += " AND " + column + " LIKE ?";
                            args.Add("%" + filterBy.SearchByText.Trim() + "%");
                        }
                    }
                    // A substring match on the department name, so "CARD" would also match any
                    // department whose name contains it.
                    if (!string.IsNullOrWhiteSpace(filterBy.Department) && filterBy.Department != "ALL")
                    {
                        where += " AND d.dptname LIKE ?";
                        args.Add("%" + filterBy.Department.Trim() + "%");
                    }
                    if (!string.IsNullOrWhiteSpace(filterBy.Action))
                    {
                        where += " AND wo.atext LIKE ?";
                        args.Add("%" + filterBy.Action.Trim() + "%");
                    }
                    // Scheduled means the type's category is 'P'; the unscheduled test uses IFNULL
                    // so work orders with no type count as unscheduled.
                    if (filterBy.WorkOrderBy == 1)
                    {
                        where += " AND t.wotypecat = 'P'";
                    }
                    else if (filterBy.WorkOrderBy == 2)
                    {
                        where += " AND IFNULL(t.wotypecat, '') <> 'P'";
                    }
                    where += AdvanceFilters(filterBy);

                    // The count runs before LIMIT and OFFSET are added to args, so total is the
                    // number of matching rows over all pages, not just this page.
                    int total = connection.ExecuteScalar<int>("SELECT COUNT(*)" + WorkOrderListFrom + where, args.ToArray());

                    string orderBy;
                    switch (filterBy.SortingBy)
                    {
                        case 0: orderBy = " ORDER BY wo.wosdate ASC, wo.workord_local_id"; break;
                        case 1: orderBy = " ORDER BY wo.wosdate DESC, wo.workord_local_id DESC"; break;
                        // Any SortingBy other than 0 or 1 sorts by priority sequence; a work order
                        // with no priority gets 9999 and so comes last, then by issue date.
                        default: orderBy = " ORDER BY IFNULL(p.sequence, 9999), wo.wosdate, wo.workord_local_id"; break;
                    }
                    // A page size or page below 1 falls back to 50 rows and page 1. Example: page
                    // 3 with 50 a page gives LIMIT 50 OFFSET 100.
                    int pageSize = filterBy.WoListCount > 0 ? filterBy.WoListCount : 50;
                    int page = filterBy.PageCount > 0 ? filterBy.PageCount : 1;
                    args.Add(pageSize);
                    // These two values are the last args, matching LIMIT ? OFFSET ? at the end of
                    // the paging query.
                    args.Add((page - 1) * pageSize);

                    // Each column is renamed with AS to the VMWorkOrderListing property it fills;
                    // IsAttachment is true when the stored flag is set or any woimg row exists for
                    // the work order.
                    lstWorkOrder = connection.Query<VMWorkOrderListing>("SELECT wo.workord_id AS WorkOrderId, wo.wonumber AS WorkorderNumber, gwo.groupwo_id AS GroupWoId, wo.employe_id AS AssignEngineerId, e.empname AS AssignEngineer, " +
                        " eq.eqinv_id AS ControlId, eq.controlno AS ControlNumber, eq.eqtype_id AS TypeId, et.descr AS Type, eq.eqmodel_id AS ModelId, em.modelname AS Model, em.modelnum AS ModelNumber, em.phi AS IsEPHI, eq.eqserial AS SerialNumber, eq.assetno AS Asset, " +
                        " wo.last_synched AS lastSyncDate, eq.networkconectivity AS Is_NetworkConnectivity, eq.is_highrisk AS IsHighRisk, (v.vendors_id IS NOT NULL) AS IsVendor, eq.rtls_tagno AS IsRTLS, o.ownership_descr AS Ownership, " +
                        " wo.costcen_id AS DepartmentId, d.dptname AS Department, wo.locatio_id AS LocationId, l.descr AS Location, l.campus_descr AS Campus, l.building_descr AS Building, l.wing_descr AS Wings, l.floor_descr AS Floor, l.room_descr AS Room, l.space_descr AS Space, " +
                        " wo.mtspecl_id AS SpecialityId, s.mspeclty AS Speciality, wo.woprior_id AS PriorityId, p.prioname AS Priority, p.hexcode AS ColorPriority, p.sequence AS PrioritySequence, " +
                        " eq.vendm_id AS ManufacutrerId, v.vendname AS Manufacutrer, wo.rtext AS RequestText, wo.atext AS Action, wo.wostat_id AS StatusId, st.statname AS Status, st.lnotpending AS LNotPending, " +
                        " wo.subcode_id AS FailureId, sc.scname AS Failure, wo.wotype_id AS WOTypeId, t.typename AS WOType, (t.wotypecat = 'P') AS IsScheduledWorkOrder, wo.wosdate AS IssueDate, wo.wocdate AS StatusDate, wo.duedate AS DueDate, " +
                        " wo.corp_id AS SAId, a.AreaName AS SA, (wo.isattachment = 1 OR EXISTS (SELECT 1 FROM woimg wi WHERE wi.workord_id = wo.workord_id)) AS IsAttachment, wo.islocallycreated AS IsLocallyCreated, wo.isaccept AS IsAccept, wo.isdecline AS IsDecline, " +
                        " wo.acceptedate AS AcceptedDate, wo.responded_in AS RespondedDate, wo.is_networkconnectivity AS IsNetworkConnectivity, wo.is_synched AS IsSynch, " +
                        " wo.category_id AS CategoryId, c.caption AS CategoryName, wo.ws_id AS SpecificId, sp.specifics AS SpecificName, wo.parentwo_id AS ParentWorkorderId, " +
                        " wo.LaborEng AS LaborEng, wo.LaborStatDate AS laborStartDate, wo.LastInspectionDate AS lastInspectionDate, gwo.reason AS DeclineText " +
                        WorkOrderListFrom + where + orderBy + " LIMIT ? OFFSET ?", args.ToArray());

                    // Priorities and purchase dates are read once for the whole page and matched
                    // in memory, instead of one query per card.
                    var priorities = connection.Table<WOPriority>().ToList();
                    var equipmentIds = lstWorkOrder.Select(c => c.ControlId).Distinct().ToArray();
                    // Grouping by equipment id takes the first row for each id, so repeated ids
                    // cannot make ToDictionary throw.
                    var purchaseDates = connection.Table<EquipmentInventory>().Where(c => equipmentIds.Contains(c.EquipmentId)).ToList()
                        .GroupBy(c => c.EquipmentId).ToDictionary(c => c.Key, c => c.First().EquipmentPurchaseDate);
                    var now = DateTime.Now;
                    foreach (var item in lstWorkOrder)
                    {
                        // Every row of the page carries the same total, which the list uses as its
                        // overall count.
                        item.ListCount = total;
                        var purchaseDate = purchaseDates.ContainsKey(item.ControlId) ? purchaseDates[item.ControlId] : DateTime.MinValue;
                        item.IsAgeOfDevice = purchaseDate != DateTime.MinValue;
                        // Age in whole years using 365.25 days a year: a purchase 800 days ago
                        // gives 800 / 365.25 = 2.19, so 2. Rows with no equipment or no purchase
                        // date get 0 and IsAgeOfDevice false.
                        item.AgeOfDevice = item.IsAgeOfDevice ? (int)((now - purchaseDate).TotalDays / 365.25) : 0;
                        var priority = priorities.FirstOrDefault(c => c.WOPriorityId == item.PriorityId);
                        // A work order with no matching priority gets 0 hours for response, close
                        // and escalation.
                        double responseHours = priority == null ? 0 : (double)priority.ResponseTime;
                        double closeHours = priority == null ? 0 : (double)priority.CloseTime;
                        double escalationHours = priority == null ? 0 : (double)priority.EstimateTime;
                        // Hours become seconds: a response time of 1.5 hours gives 5400.
                        item.TempResponseTime = (int)(responseHours * 3600);
                        item.EscalationInSec = (int)(escalationHours * 3600);
                        // ISEscalatedTime tells the card which of the three timer states below
                        // applies: 1, 2 or 3.
                        if (item.IsAccept == 1)
                        {
                            if (item.RespondedDate != DateTime.MinValue)
                            {
                                // Responded: the final response and completion times.
                                item.ISEscalatedTime = 3;
                                var responded = item.RespondedDate - item.IssueDate;
                                // Completion runs to the status date once the status is not
                                // pending, otherwise up to now, so an open work order's completion
                                // time keeps growing.
                                var completed = (item.LNotPending == 1 ? item.StatusDate : now) - item.IssueDate;
                                item.RespondTime = Constants.GetTimeFormatFromSeconds((int)responded.TotalSeconds);
                                item.CompletionTime = Constants.GetTimeFormatFromSeconds((int)completed.TotalSeconds);
                                // A limit of 0 hours never counts as elapsed. Example: response
                                // limit 2 hours, responded 2.5 hours after issue, so
                                // IsResponseTimeElapsed is true.
                                item.IsResponseTimeElapsed = responseHours > 0 && responded.TotalHours > responseHours;
                                item.IsCompletionTimeElapsed = closeHours > 0 && completed.TotalHours > closeHours;
                            }
                            else
                            {
                                // Accepted, not yet responded: the response time counts down.
                                item.ISEscalatedTime = 2;
                                // Seconds left until the response limit; negative once it has
                                // passed. Example: issued 10:00, 2 hours to respond, now 11:30
                                // gives 1800.
                                item.Time = (int)(item.IssueDate.AddHours(responseHours) - now).TotalSeconds;
                            }
                        }
                        else
                        {
                            // Not accepted (declined ones too, which the card shows greyed): the
                            // escalation time counts down.
                            item.ISEscalatedTime = 1;
                            // Same countdown against the escalation hours (the priority's
                            // EstimateTime), which EscalateExpired uses to flag the work order.
                            item.Time = (int)(item.IssueDate.AddHours(escalationHours) - now).TotalSeconds;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstWorkOrder;
        }

        /// <summary>
        /// The Home tiles for the engineer (serviceAreaId 0 = every area): ASSIGNED (PENDING) of
        /// all pending, ACCEPTED of all, PENDING of all, and, where the area counts hours,
        /// HOURS DOCUMENTED this week (Monday on) of the weekly working time. The count query is
        /// kept for GetPrintString.
        /// </summary>
        internal List<VMWorkOrderStatistics> GetWorkOrderStatistics(int assignUser, int serviceAreaId)
        {
            // Null when any count fails; the tiles are built only after all four counts succeed.
            List<VMWorkOrderStatistics> lstStatistics = null;
            lock (locker)
            {
                try
                {
                    // The counts use the same base query, so they differ only by the status and
                    // accept conditions added to it; serviceAreaId goes in twice for "? = 0 OR
                    // corp_id = ?", and 0 counts every area.
                    string query = "SELECT COUNT(*) FROM workord wo LEFT JOIN wostat st ON st.wostat_id = wo.wostat_id WHERE wo.isescalated = 0 AND wo.employe_id = ? AND (? = 0 OR wo.corp_id = ?)";
                    string pending = " AND IFNULL(st.lnotpending, 0) = 0";
                    printString = query;
                    int total = connection.ExecuteScalar<int>(query, assignUser, serviceAreaId, serviceAreaId);
                    // open counts only pending statuses (lnotpending 0 or no status), while total
                    // also holds closed and other non-pending ones.
                    int open = connection.ExecuteScalar<int>(query + pending, assignUser, serviceAreaId, serviceAreaId);
                    int accepted = connection.ExecuteScalar<int>(query + pending + " AND wo.isaccept = 1", assignUser, serviceAreaId, serviceAreaId);
                    // Assigned means open, neither accepted nor declined, the same test as the
                    // Assigned list filter.
                    int assigned = connection.ExecuteScalar<int>(query + pending + " AND wo.isaccept = 0 AND wo.isdecline = 0", assignUser, serviceAreaId, serviceAreaId);

                    lstStatistics = new List<VMWorkOrderStatistics>
                    {
                        new VMWorkOrderStatistics { LabelName = "ASSIGNED (PENDING)", LabelCount = assigned, LabelTotalCount = open },
                        new VMWorkOrderStatistics { LabelName = "ACCEPTED", LabelCount = accepted, LabelTotalCount = total },
                        new VMWorkOrderStatistics { LabelName = "PENDING", LabelCount = open, LabelTotalCount = total }
                    };

                    // The hours tile depends on the Features row of the current area, not of
                    // serviceAreaId.
                    var features = connection.Table<Features>().Where(c => c.CorpId == CorpId).FirstOrDefault();
                    if (features != null && features.EnableTotalHrCount)
                    {
                        // Steps back to Monday: DayOfWeek counts Sunday as 0, so (day + 6) % 7 is
                        // 0 on Monday, 2 on Wednesday and 6 on Sunday, the number of days to go
                        // back.
                        var weekStart = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
                        double hours = 0;
                        // One GetDocumentedHours call per day from Monday through today, today
                        // included.
                        for (var day = weekStart; day <= DateTime.Today; day = day.AddDays(1))
                        {
                            hours += GetDocumentedHours(assignUser, day);
                        }
                        // Documented hours are rounded to two places and shown against the area's
                        // weekly working time.
                        lstStatistics.Add(new VMWorkOrderStatistics { LabelName = "HOURS DOCUMENTED", LabelCount = Math.Round(hours, 2), LabelTotalCount = features.LEmpWorkingTime });
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstStatistics;
        }

        /// <summary>
        /// Hours documented on a day: the server's history for that day plus the labour rows of
        /// the employee not uploaded yet.
        /// </summary>
        private double GetDocumentedHours(int employeeId, DateTime day)
        {
            // The day runs from its midnight up to, but not including, the next midnight.
            var dayEnd = day.AddDays(1);
            // History TotalTime is text, parsed with the invariant culture so a "." decimal point
            // reads the same on any device language; text that does not parse adds 0. This sum is
            // not filtered by employee.
            double hours = connection.Table<HistoryHourList>().Where(c => c.DDate >= day && c.DDate < dayEnd).ToList()
                .Sum(c => double.TryParse(c.TotalTime, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : 0);
            // Labour rows keep TotalTime in seconds and only those with IsSync true count; the sum
            // is converted with Constants.ConvertSecondsToDecimal before it is added to the
            // history hours.
            int seconds = (int)connection.Table<EmployeeWO>().Where(c => c.EmployeeId == employeeId && c.IsSync == true && c.StartDate >= day && c.StartDate < dayEnd).ToList().Sum(c => c.TotalTime);
            return hours + Constants.ConvertSecondsToDecimal(seconds);
        }

        /// <summary>
        /// The work order's equipment rows (one per group row), the work order itself first.
        /// woNumber finds the work order when no id is given.
        /// </summary>
        internal List<WorkOrdersSummary> GetOtherWOSummary(int workOrderId, int woNumber)
        {
            // Null when the query throws; a work order with no group row still gives one row, with
            // its equipment columns null.
            List<WorkOrdersSummary> lstSummary = null;
            lock (locker)
            {
                try
                {
                    // Unlike the list query, the groupwo join here is not limited to one row, so
                    // each equipment of the work order gives its own row, ordered by group-row
                    // local id.
                    lstSummary = connection.Query<WorkOrdersSummary>("SELECT wo.workord_id AS WoId, CAST(wo.wonumber AS TEXT) AS WoNo, wo.wotype_id AS WoTypeNo, t.typename AS WoType, gwo.eqinv_id AS EquipmentId, gwo.eqinv_id AS EquId, eq.controlno AS ControlNo, eq.assetno AS AssetNo, " +
                        " wo.wosdate AS IssueDate, wo.woprior_id AS PriorityNo, p.prioname AS Priority, wo.costcen_id AS DepartmentNo, d.dptname AS Department, wo.locatio_id AS LocationNo, l.descr AS Location, " +
                        " wo.mproc_id AS ProcedureId, mp.mprocname AS Procedure, wo.rtext AS Request, eq.eqtype_id AS EQTypeId, et.descr AS EQType, wo.mtspecl_id AS SpecialityNo, s.mspeclty AS Speciality, eq.eqserial AS SerialId, " +
                        " eq.eqmodel_id AS ModelId, em.modelname AS Model, wo.employe_id AS AssignEngID, e.empname AS AssignEngName, wo.islocallycreated AS IsLocallyCreated, gwo.groupwo_id AS GroupWOId, " +
                        " CAST(IFNULL(p.closetime, 0) AS INTEGER) AS PriorityHours, o.ownership_descr AS OwnershipDescription, v.vendname AS Manufacturer, a.AreaName AS Hospital, wo.LaborEng AS LaborEng, wo.LastInspectionDate AS LastInspectionDate " +
                        " FROM workord wo LEFT JOIN groupwo gwo ON gwo.workord_id = wo.workord_id LEFT JOIN eqinv eq ON eq.eqinv_id = gwo.eqinv_id LEFT JOIN eqtype et ON et.eqtype_id = eq.eqtype_id " +
                        " LEFT JOIN eqmodel em ON em.eqmodel_id = eq.eqmodel_id LEFT JOIN vendors v ON v.vendors_id = eq.vendm_id LEFT JOIN ownership o ON o.ownership_id = eq.ownership_id " +
                        " LEFT JOIN wotype t ON t.wotype_id = wo.wotype_id LEFT JOIN woprior p ON p.woprior_id = wo.woprior_id LEFT JOIN costcen d ON d.costcen_id = wo.costcen_id " +
                        " LEFT JOIN location l ON l.locatio_id = wo.locatio_id LEFT JOIN mproc mp ON mp.mproc_id = wo.mproc_id LEFT JOIN mtspecl s ON s.mtspecl_id = wo.mtspecl_id " +
                        " LEFT JOIN employee e ON e.employe_id = wo.employe_id LEFT JOIN Areas a ON a.Id = wo.corp_id " +
                        " WHERE wo.workord_id = ? OR (? = 0 AND ? <> 0 AND wo.wonumber = ?) ORDER BY gwo.groupwo_local_id", workOrderId, workOrderId, woNumber, woNumber);
                    // GroupWOID and GroupWOId are two properties that differ only in case; the
                    // query fills one and this copies it into the other.
                    lstSummary.ForEach(c => c.GroupWOID = c.GroupWOId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstSummary;
        }

        #endregion Work order list and statistics

        #region Accept, decline, escalation

        /// <summary>
        /// Marks the work order of the group row accepted. isAccepted is false when the device is
        /// offline: the next upload (GlobalManager.UploadData) then sends the acceptance through
        /// WorkOrderManager's accept call.
        /// </summary>
        internal string AcceptWorkorderAsync(int assignId, int groupWorkId, bool isAccepted)
        {
            // Returns "failed" when the group row or its work order cannot be found or the update
            // throws.
            lock (locker)
            {
                try
                {
                    var groupWo = connection.Table<GroupWorkOrder>().Where(c => c.GroupWorkOrderId == groupWorkId).FirstOrDefault();
                    // The group row is the link from the card to the work order; without it there
                    // is nothing to accept.
                    var workOrder = groupWo == null ? null : connection.Table<WorkOrder>().Where(c => c.WorkOrderId == groupWo.WorkOrderId).FirstOrDefault();
                    if (workOrder == null)
                    {
                        return "failed";
                    }
                    workOrder.IsAccept = true;
                    workOrder.IsDecline = false;
                    workOrder.AcceptStatus = (int)Enums.AcceptDecline.Accept;
                    // AcceptedDate is the device's current time.
                    workOrder.AcceptedDate = DateTime.Now;
                    workOrder.EmployeeId = assignId;
                    // IsNetworkConnectivity records that the acceptance was made offline, the
                    // reverse of isAccepted.
                    workOrder.IsNetworkConnectivity = !isAccepted;
                    // Online, the sync flag is left as it was; offline, 1 puts the work order in
                    // the next upload.
                    if (!isAccepted)
                    {
                        workOrder.IsSynchData = 1;
                    }
                    connection.Update(workOrder);
                    return "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
            }
        }

        /// <summary>
        /// Marks the work order of the group row declined and keeps the reason on the group row.
        /// isDecline is false when the device is offline: the decline then waits for the upload.
        /// </summary>
        internal string DeclineWorkorderAsync(int assignId, int groupWorkId, int reasonId, string reason, bool isDecline)
        {
            lock (locker)
            {
                try
                {
                    var groupWo = connection.Table<GroupWorkOrder>().Where(c => c.GroupWorkOrderId == groupWorkId).FirstOrDefault();
                    var workOrder = groupWo == null ? null : connection.Table<WorkOrder>().Where(c => c.WorkOrderId == groupWo.WorkOrderId).FirstOrDefault();
                    if (workOrder == null)
                    {
                        return "failed";
                    }
                    // The transaction starts only after both rows are found, so the early "failed"
                    // return has nothing to roll back.
                    connection.BeginTransaction();
                    // The reason id and text are kept on the group row, which is where the list
                    // reads DeclineText.
                    groupWo.ReasonId = reasonId;
                    groupWo.Reason = reason;
                    connection.Update(groupWo);
                    workOrder.IsAccept = false;
                    workOrder.IsDecline = true;
                    workOrder.AcceptStatus = (int)Enums.AcceptDecline.Decline;
                    workOrder.EmployeeId = assignId;
                    // As in AcceptWorkorderAsync, the flag is the reverse of isDecline and only
                    // the offline case sets the sync flag.
                    workOrder.IsNetworkConnectivity = !isDecline;
                    if (!isDecline)
                    {
                        workOrder.IsSynchData = 1;
                    }
                    connection.Update(workOrder);
                    // Group row and work order are committed together, so a failure on either
                    // leaves both unchanged after the rollback.
                    connection.Commit();
                    return "success";
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
            }
        }

        /// <summary>
        /// Flags as escalated the open, unanswered work orders whose escalation time (priority
        /// esctime hours after issue) has run out, of the employee (0 = anyone), of the given
        /// priorities (null = any), in the areas that escalate. They are uploaded with the flag.
        /// </summary>
        private void EscalateExpired(int employeeId, List<int> priorityIds)
        {
            // Callers hold the lock and run this inside their own transaction, so all flags set in
            // one call are kept or undone together.
            var now = DateTime.Now;
            // Only areas whose Features row has LCallEscelation set take part; a work order in any
            // other area is never escalated here.
            var escalatingAreas = connection.Table<Features>().Where(c => c.LCallEscelation == true).ToList().Select(c => c.CorpId).ToList();
            var priorities = connection.Table<WOPriority>().ToList();
            var openStatuses = connection.Table<WOStatus>().Where(c => c.LNotPending == false).ToList().Select(c => c.WOStatusId).ToList();
            // The first Where runs in the database; the rest runs in memory on the loaded rows. A
            // status id of 0 (none) counts as open.
            var candidates = connection.Table<WorkOrder>().Where(c => c.IsEscalated == false && c.IsAccept == false && c.IsDecline == false).ToList()
                .Where(c => (employeeId == 0 || c.EmployeeId == employeeId) && (priorityIds == null || priorityIds.Contains(c.WOPriorityId))
                    && escalatingAreas.Contains(c.ServiceAreaId) && (c.WOStatusId == 0 || openStatuses.Contains(c.WOStatusId)));
            // ToList takes a fixed copy of the candidates before rows are updated.
            foreach (var workOrder in candidates.ToList())
            {
                var priority = priorities.FirstOrDefault(c => c.WOPriorityId == workOrder.WOPriorityId);
                // Escalation is due once issue time plus the priority's EstimateTime hours has
                // passed. Example: issued 08:00 with 4 hours, flagged at any check from 12:00 on.
                // A work order whose priority is not found is never flagged.
                if (priority != null && workOrder.WOIssueDate.AddHours((double)priority.EstimateTime) <= now)
                {
                    workOrder.IsEscalated = true;
                    // 1 puts the escalated work order into the next upload.
                    workOrder.IsSynchData = 1;
                    connection.Update(workOrder);
                }
            }
        }

        /// <summary>
        /// Called by the list timer with the priority ids of the cards whose escalation time ran
        /// out.
        /// </summary>
        internal void EscalateWO(List<int> workOrderIds)
        {
            lock (locker)
            {
                try
                {
                    connection.BeginTransaction();
                    // The list is passed as the priority filter, with 0 so that no employee limit
                    // applies.
                    EscalateExpired(0, workOrderIds);
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// At login: the employee's work orders whose escalation time ran out while the app was
        /// closed.
        /// </summary>
        internal void CheckEscalationTimeOut(int empId)
        {
            lock (locker)
            {
                try
                {
                    connection.BeginTransaction();
                    // null means no priority limit; only this employee's work orders are checked.
                    EscalateExpired(empId, null);
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Clears the escalation flag of work orders whose escalation has been uploaded.
        /// </summary>
        internal string UpdateEscalatedWorkOrder()
        {
            lock (locker)
            {
                try
                {
                    // Only rows whose sync flag is already 0 are cleared, so an escalation still
                    // waiting for upload keeps its flag.
                    connection.Execute("UPDATE workord SET isescalated = 0 WHERE isescalated = 1 AND is_synched = 0");
                    return "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
            }
        }

        #endregion Accept, decline, escalation

        #region Closing

        /// <summary>
        /// The id of the closed status (not pending, named CLOSE...), preferring the selected
        /// area's; 0 when there is none.
        /// </summary>
        internal int GetCloseStatus()
        {
            int statusId = 0;
            lock (locker)
            {
                try
                {
                    // Sorting by (corp_id = ?) DESC puts a status of the current area first, since
                    // the match gives 1 and others 0; among equals the lowest id wins. The name
                    // match is upper-cased, so "Closed" and "CLOSED" both qualify.
                    var status = connection.Query<WOStatus>("SELECT * FROM wostat WHERE lnotpending = 1 AND UPPER(statname) LIKE 'CLOSE%' ORDER BY (corp_id = ?) DESC, wostat_id LIMIT 1", CorpId).FirstOrDefault();
                    if (status != null)
                    {
                        statusId = status.WOStatusId;
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return statusId;
        }

        /// <summary>
        /// The other open work orders of the same equipment assigned to the employee, which can be
        /// closed together with this one. When required fields are enforced (isWORequired) only
        /// those of the same work-order type are offered, as the fields filled for this one apply
        /// to them.
        /// </summary>
        internal List<VMPendingWorkOrder> GetMultipleWOCloseList(int workOrderId, bool isWORequired, int empId)
        {
            List<VMPendingWorkOrder> lstPending = null;
            lock (locker)
            {
                try
                {
                    // The current work order (cur) is joined to its group rows, then to every
                    // group row on the same equipment and to that row's work order; GROUP BY keeps
                    // one row per work order when several equipment rows match. The current work
                    // order, escalated, declined and non-pending ones and those of other employees
                    // are left out.
                    lstPending = connection.Query<VMPendingWorkOrder>("SELECT wo.workord_id AS WorkOrderId, CAST(wo.wonumber AS TEXT) AS WONumber, st.statname AS Status, p.prioname AS Priority, t.typename AS WOType, eq.controlno AS ControlNumber, wo.signature AS Signature " +
                        " FROM workord cur INNER JOIN groupwo cg ON cg.workord_id = cur.workord_id INNER JOIN groupwo gwo ON gwo.eqinv_id = cg.eqinv_id INNER JOIN workord wo ON wo.workord_id = gwo.workord_id " +
                        " LEFT JOIN wostat st ON st.wostat_id = wo.wostat_id LEFT JOIN woprior p ON p.woprior_id = wo.woprior_id LEFT JOIN wotype t ON t.wotype_id = wo.wotype_id LEFT JOIN eqinv eq ON eq.eqinv_id = gwo.eqinv_id " +
                        " WHERE cur.workord_id = ? AND wo.workord_id <> cur.workord_id AND wo.employe_id = ? AND IFNULL(st.lnotpending, 0) = 0 AND wo.isescalated = 0 AND wo.isdecline = 0 " +
                        " AND (? = 0 OR wo.wotype_id = cur.wotype_id) GROUP BY wo.workord_id ORDER BY wo.wosdate", workOrderId, empId, isWORequired ? 1 : 0);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstPending;
        }

        /// <summary>
        /// Closes each listed work order with the signature and the assigned engineer (kept when
        /// assignedId is 0), and marks its equipment closed.
        /// </summary>
        internal void ClosePendingWO(List<int> pendingWOList, string signatureString, int assignedId)
        {
            // Looked up before the lock is taken; GetCloseStatus takes the lock itself. When no
            // closed status exists, closeStatus is 0 and that value is written to each work order.
            int closeStatus = GetCloseStatus();
            lock (locker)
            {
                try
                {
                    // One transaction for the whole list: a failure on any work order rolls back
                    // all of them.
                    connection.BeginTransaction();
                    foreach (int workOrderId in pendingWOList)
                    {
                        var workOrder = connection.Table<WorkOrder>().Where(c => c.WorkOrderId == workOrderId).FirstOrDefault();
                        if (workOrder == null)
                        {
                            // Ids with no stored work order are skipped without failing the rest.
                            continue;
                        }
                        workOrder.WOStatusId = closeStatus;
                        workOrder.WOStatusDate = DateTime.Now;
                        if (assignedId != 0)
                        {
                            workOrder.EmployeeId = assignedId;
                        }
                        // A blank signature keeps any stored one and its timestamp.
                        if (!string.IsNullOrWhiteSpace(signatureString))
                        {
                            workOrder.Signature = signatureString;
                            workOrder.SignatureTimestamp = DateTime.Now;
                        }
                        workOrder.IsSynchData = 1;
                        connection.Update(workOrder);
                        // Every group row of the work order is marked closed, not just the first.
                        connection.Execute("UPDATE groupwo SET eqclosed = 1 WHERE workord_id = ?", workOrderId);
                    }
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Open work orders of the equipment other than woId, with the procedure (0 = any).
        /// </summary>
        internal List<VMCreateWorkOrderDetails> GetPendingWOList(int equipmentId, int woId, int procedureId)
        {
            List<VMCreateWorkOrderDetails> lstPending = null;
            lock (locker)
            {
                try
                {
                    // The INNER JOIN on groupwo keeps only work orders that have equipment; GROUP
                    // BY gives one row per work order. procedureId goes in twice for "? = 0 OR",
                    // so 0 accepts any procedure.
                    lstPending = connection.Query<VMCreateWorkOrderDetails>("SELECT wo.workord_id AS ChildWorkOrderId, wo.parentwo_id AS ParentWorkOrderId, CAST(wo.wonumber AS TEXT) AS WorkOrderNo, gwo.eqinv_id AS EquipmentId, wo.corp_id AS ServiceAreaId, eq.controlno AS ControlNumber, " +
                        " wo.wotype_id AS WOTypeId, t.typename AS WOType, wo.mproc_id AS ProcedureId, mp.mprocname AS Procedure, wo.woprior_id AS PriorityId, p.prioname AS Priority, wo.wostat_id AS StatusId, st.statname AS Status, " +
                        " wo.wosdate AS IssueDate, wo.wocdate AS StatusDate, wo.duedate AS DueDate, wo.rtext AS Request, wo.atext AS Action, wo.employe_id AS AssignedEnggId, e.empname AS AssignedEngg " +
                        " FROM workord wo INNER JOIN groupwo gwo ON gwo.workord_id = wo.workord_id LEFT JOIN eqinv eq ON eq.eqinv_id = gwo.eqinv_id LEFT JOIN wotype t ON t.wotype_id = wo.wotype_id " +
                        " LEFT JOIN mproc mp ON mp.mproc_id = wo.mproc_id LEFT JOIN woprior p ON p.woprior_id = wo.woprior_id LEFT JOIN wostat st ON st.wostat_id = wo.wostat_id LEFT JOIN employee e ON e.employe_id = wo.employe_id " +
                        " WHERE gwo.eqinv_id = ? AND wo.workord_id <> ? AND (? = 0 OR wo.mproc_id = ?) AND IFNULL(st.lnotpending, 0) = 0 GROUP BY wo.workord_id ORDER BY wo.wosdate", equipmentId, woId, procedureId, procedureId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstPending;
        }

        #endregion Closing

        #region Work order types

        /// <summary>
        /// The first active work-order type of the selected area (any area when none matches it)
        /// whose category is the given one; 0 when there is none.
        /// </summary>
        private int GetWOTypeIdByCategory(string category)
        {
            // The caller holds the lock. The (corp_id = ?) DESC sort puts a type of the current
            // area first, then the lowest id.
            var woType = connection.Query<WOType>("SELECT * FROM wotype WHERE active = 1 AND wotypecat = ? ORDER BY (corp_id = ?) DESC, wotype_id LIMIT 1", category, CorpId).FirstOrDefault();
            return woType == null ? 0 : woType.WOTypeId;
        }

        /// <summary>
        /// The work-order type of incoming inspections (category I).
        /// </summary>
        internal int GetIncomingInspectionId()
        {
            // Returns 0 both when no active category-I type exists and when the read fails.
            lock (locker)
            {
                try
                {
                    return GetWOTypeIdByCategory("I");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return 0;
                }
            }
        }

        /// <summary>
        /// The work-order type of scheduled (PM) work orders (category P).
        /// </summary>
        internal int GetScheduledId()
        {
            // Returns 0 both when no active category-P type exists and when the read fails.
            lock (locker)
            {
                try
                {
                    return GetWOTypeIdByCategory("P");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return 0;
                }
            }
        }

        #endregion Work order types

        #region Labour

        /// <summary>
        /// One more labour row for the work order, with its action text and labour line.
        /// </summary>
        internal string AddMoreLabour(VMAddMoreLabour objRequest)
        {
            // The equipment comes from the first group row found for the work order; 0 when it has
            // none.
            int equipmentId = 0;
            lock (locker)
            {
                try
                {
                    var groupWo = connection.Table<GroupWorkOrder>().Where(c => c.WorkOrderId == objRequest.WorkOrderId).FirstOrDefault();
                    equipmentId = groupWo == null ? 0 : groupWo.EquipmentId;
                }
                catch (Exception ex)
                {
                    // A failed lookup stops here, before any labour row is built.
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
            }
            // Built after the lock is released; InsertEmployeeWorkOrder receives it together with
            // the action text and labour line, and its first tuple value is returned as the
            // result.
            var objEmpWo = new EmployeeWO
            {
                WorkOrderId = objRequest.WorkOrderId,
                StartDate = objRequest.StartDate,
                LaborAmount = objRequest.LaborAmount,
                TotalTime = objRequest.TotalTime,
                EmployeeId = objRequest.EmployeeId,
                ServiceAreaId = objRequest.ServiceAreaId,
                ComponentId = objRequest.ComponentId,
                POId = objRequest.POId,
                WOCodesId = objRequest.WOCodesId,
                Premium = objRequest.Premium,
                IsBillable = objRequest.IsBillable,
                LaborCost = objRequest.LaborCost,
                PartAverage = objRequest.PartAverage,
                EquipmentId = equipmentId
            };
            return InsertEmployeeWorkOrder(objEmpWo, objRequest.ActionText, objRequest.LabourHistory).Item1;
        }

        /// <summary>
        /// The labour history of the work orders: each action text with its labour row's start
        /// and hours.
        /// </summary>
        private List<VMUserActivity> GetUserActivities(int[] workOrderIds)
        {
            // Both tables are read once for all given work orders and matched in memory.
            var activities = connection.Table<UserActivity>().Where(c => workOrderIds.Contains(c.WorkOrderId)).ToList();
            var labour = connection.Table<EmployeeWO>().Where(c => workOrderIds.Contains(c.WorkOrderId)).ToList();
            // Activities are returned in the order of their ids; each is matched to the labour row
            // with the same work order and EmployeeWOId.
            return activities.OrderBy(c => c.UserActicityId).Select(c =>
            {
                var empWo = labour.FirstOrDefault(l => l.WorkOrderId == c.WorkOrderId && l.EmployeeWOId == c.EmployeeWOId);
                return new VMUserActivity
                {
                    WorkOrderId = c.WorkOrderId,
                    EmployeeWOId = c.EmployeeWOId,
                    ActionText = c.ActionText,
                    LabourString = c.LabourString,
                    StartDateTime = empWo == null ? DateTime.MinValue : empWo.StartDate,
                    TotalLabourHrs = empWo == null ? 0 : empWo.TotalTime / 3600.0
                };
            }).ToList();
        }

        /// <summary>
        /// The labour history of one work order; null when the read fails.
        /// </summary>
        internal List<VMUserActivity> GetLabourHrsList(int workOrderId)
        {
            List<VMUserActivity> lstActivity = null;
            lock (locker)
            {
                try
                {
                    lstActivity = GetUserActivities(new[] { workOrderId });
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstActivity;
        }

        internal List<VMUserActivity> GetLabourHistoryByWOId(int id, int[] arrWOLocalId)
        {
            List<VMUserActivity> lstActivity = null;
            lock (locker)
            {
                try
                {
                    // A non-zero id is used alone; otherwise the array ids are matched against the
                    // WorkOrderId column.
                    lstActivity = GetUserActivities(id != 0 ? new[] { id } : arrWOLocalId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstActivity;
        }

        /// <summary>
        /// One row per day from the last given week day (Monday, Tuesday...) up to today: the
        /// area's shift hours and the hours documented by the employee.
        /// </summary>
        internal List<VMHoursConfiguration> GetHoursConfigList(int assignId, string day)
        {
            List<VMHoursConfiguration> lstHours = null;
            lock (locker)
            {
                try
                {
                    DayOfWeek firstDay;
                    // Parsing ignores case, so "monday" works; a day that does not parse starts
                    // the list on Monday.
                    if (!Enum.TryParse(day, true, out firstDay))
                    {
                        firstDay = DayOfWeek.Monday;
                    }
                    var features = connection.Table<Features>().Where(c => c.CorpId == CorpId).FirstOrDefault();
                    // 8 shift hours are used when the area has no Features row.
                    int shiftHours = features == null ? 8 : features.LShiftHours;
                    // Steps back to the most recent firstDay, today included. Example: today
                    // Thursday (4), firstDay Tuesday (2) gives (4 - 2 + 7) % 7 = 2 days back; if
                    // today is firstDay the list holds today only.
                    var start = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek - (int)firstDay + 7) % 7));
                    lstHours = new List<VMHoursConfiguration>();
                    for (var date = start; date <= DateTime.Today; date = date.AddDays(1))
                    {
                        double documented = Math.Round(GetDocumentedHours(assignId, date), 2);
                        // IsShiftHrsExtended marks days whose rounded documented hours exceed the
                        // shift, e.g. 8.5 against 8.
                        lstHours.Add(new VMHoursConfiguration { Day = date, ShiftHours = shiftHours, DocumentedHours = documented, IsShiftHrsExtended = documented > shiftHours });
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstHours;
        }

        #endregion Labour

        #region Equipment of work orders

        /// <summary>
        /// The age of the equipment from its purchase date.
        /// </summary>
        internal string GetAgeOfDeviceMessage(int eqinvId)
        {
            lock (locker)
            {
                try
                {
                    // A missing equipment row and an unset purchase date give the same "not known"
                    // message.
                    var equipment = connection.Table<EquipmentInventory>().Where(c => c.EquipmentId == eqinvId).FirstOrDefault();
                    if (equipment == null || equipment.EquipmentPurchaseDate == DateTime.MinValue)
                    {
                        return "The age of this device is not known.";
                    }
                    var age = DateTime.Today - equipment.EquipmentPurchaseDate.Date;
                    int years = (int)(age.TotalDays / 365.25);
                    // Whole years of 365.25 days, then whole months of 30.44 days from what is
                    // left. Example: 800 days gives 2 years (730.5 days), leaving 69.5 days, 69.5
                    // / 30.44 = 2.28, so 2 months.
                    int months = (int)((age.TotalDays - years * 365.25) / 30.44);
                    return "Device " + equipment.ControlNumber + " is " + years + " year(s) and " + months + " month(s) old (purchased " + equipment.EquipmentPurchaseDate.ToString(Constants.DATE_FORMAT) + ").";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    // Null only when the read throws; the missing-data case above returns a
                    // message instead.
                    return null;
                }
            }
        }

        /// <summary>
        /// controlId 0 gives the active equipment of the selected area (every area when none is
        /// selected), otherwise that equipment.
        /// </summary>
        internal List<EquipmentInventory> GetWOControllDetails(int controlId = 0)
        {
            List<EquipmentInventory> lstEquipment = null;
            lock (locker)
            {
                try
                {
                    if (controlId != 0)
                    {
                        lstEquipment = connection.Table<EquipmentInventory>().Where(c => c.EquipmentId == controlId).ToList();
                    }
                    else
                    {
                        // CorpId goes in twice for "? = 0 OR corp_id = ?"; with CorpId 0 the first
                        // test is true and equipment of every area is returned.
                        lstEquipment = connection.Query<EquipmentInventory>("SELECT * FROM eqinv WHERE active = 1 AND (? = 0 OR corp_id = ?) ORDER BY controlno", CorpId, CorpId);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstEquipment;
        }

        /// <summary>
        /// Page pageIndex (from 1, 100 a page) of the active equipment whose control number holds
        /// search.
        /// </summary>
        internal List<EquipmentInventory> GetWOControlList(int pageIndex, string search)
        {
            List<EquipmentInventory> lstEquipment = null;
            lock (locker)
            {
                try
                {
                    // A pageIndex below 1 is read as page 1; page 3 gives OFFSET 200. A null
                    // search becomes "%%", which matches every control number.
                    lstEquipment = connection.Query<EquipmentInventory>("SELECT * FROM eqinv WHERE active = 1 AND (? = 0 OR corp_id = ?) AND controlno LIKE ? ORDER BY controlno LIMIT 100 OFFSET ?",
                        CorpId, CorpId, "%" + (search ?? string.Empty).Trim() + "%", (Math.Max(pageIndex, 1) - 1) * 100);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstEquipment;
        }

        internal EquipmentType GetEqTypeByControlNo(string controlNo)
        {
            EquipmentType equipmentType = null;
            lock (locker)
            {
                try
                {
                    // If several equipment rows share the control number, the first row returned
                    // is used; null when none match or the read fails.
                    equipmentType = connection.Query<EquipmentType>("SELECT et.* FROM eqtype et INNER JOIN eqinv eq ON eq.eqtype_id = et.eqtype_id WHERE eq.controlno = ?", controlNo).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return equipmentType;
        }

        /// <summary>
        /// The tester of the logged-in employee (its control number or id).
        /// </summary>
        internal EquipmentInventory GetDefaultTesterControl()
        {
            EquipmentInventory tester = null;
            lock (locker)
            {
                try
                {
                    var employee = connection.Table<EmployeeInfo>().FirstOrDefault();
                    if (employee != null && !string.IsNullOrWhiteSpace(employee.TesterID))
                    {
                        // TesterID is trimmed and compared both to the control number and to the
                        // id as text, so either form finds the tester; the first match is
                        // returned.
                        tester = connection.Query<EquipmentInventory>("SELECT * FROM eqinv WHERE controlno = ? OR CAST(eqinv_id AS TEXT) = ?", employee.TesterID.Trim(), employee.TesterID.Trim()).FirstOrDefault();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return tester;
        }

        /// <summary>
        /// The testers recorded on the work order.
        /// </summary>
        internal List<EquipmentInventory> GetTCByWOId(int workOrderId)
        {
            List<EquipmentInventory> lstTester = null;
            lock (locker)
            {
                try
                {
                    // Testers come back in the order their testerwo rows were stored locally; a
                    // tester row whose equipment is missing is dropped by the INNER JOIN.
                    lstTester = connection.Query<EquipmentInventory>("SELECT eq.* FROM testerwo tw INNER JOIN eqinv eq ON eq.eqinv_id = tw.eqinv_id WHERE tw.workord_id = ? ORDER BY tw.testerwo_local_id", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstTester;
        }

        #endregion Equipment of work orders

        #region Lookups of work orders

        /// <summary>
        /// The employee row with this id; null when none matches or the read fails.
        /// </summary>
        internal Employee GetAssignedEngineer(int employeeId)
        {
            Employee employee = null;
            lock (locker)
            {
                try
                {
                    employee = connection.Table<Employee>().Where(c => c.EmployeeId == employeeId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return employee;
        }

        /// <summary>
        /// The active work-order types of the current area, or of every area when CorpId is 0,
        /// sorted by name; null when the read fails.
        /// </summary>
        internal List<WOType> GetWOTypeDetails()
        {
            List<WOType> lstWOType = null;
            lock (locker)
            {
                try
                {
                    lstWOType = connection.Query<WOType>("SELECT * FROM wotype WHERE active = 1 AND (? = 0 OR corp_id = ?) ORDER BY typename", CorpId, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstWOType;
        }

        /// <summary>
        /// The active procedures of the selected area; the one the work order uses is marked.
        /// </summary>
        internal List<Procedure> GetWOProcedureDetails(int workOrderNo)
        {
            List<Procedure> lstProcedure = null;
            lock (locker)
            {
                try
                {
                    // When the work order is not found, the list is still returned with no
                    // procedure marked.
                    var workOrder = connection.Table<WorkOrder>().Where(c => c.WorkOrderId == workOrderNo).FirstOrDefault();
                    lstProcedure = connection.Query<Procedure>("SELECT * FROM mproc WHERE active = 1 AND (? = 0 OR corp_id = ?) ORDER BY mprocname", CorpId, CorpId);
                    // Each procedure is compared with the work order's MProcedureId, so at most
                    // the matching one is marked true.
                    lstProcedure.ForEach(c => c.isSetForWorkOrder = workOrder != null && c.ProcedureId == workOrder.MProcedureId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstProcedure;
        }

        /// <summary>
        /// Page pageIndex (from 1, 100 a page) of the active procedures whose name or number
        /// holds search.
        /// </summary>
        internal List<Procedure> GetWOProcedureList(int pageIndex, string search)
        {
            List<Procedure> lstProcedure = null;
            lock (locker)
            {
                try
                {
                    // The same pattern is matched against the name and against the procedure
                    // number cast to text; a null search matches all. A pageIndex below 1 is read
                    // as page 1, e.g. page 2 gives OFFSET 100.
                    string pattern = "%" + (search ?? string.Empty).Trim() + "%";
                    lstProcedure = connection.Query<Procedure>("SELECT * FROM mproc WHERE active = 1 AND (? = 0 OR corp_id = ?) AND (mprocname LIKE ? OR CAST(procnum AS TEXT) LIKE ?) ORDER BY mprocname LIMIT 100 OFFSET ?",
                        CorpId, CorpId, pattern, pattern, (Math.Max(pageIndex, 1) - 1) * 100);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstProcedure;
        }

        #endregion Lookups of work orders
    }
}
