/*
 * Stores and reads the child rows of work orders, the rows the upload collects, the lookups behind
 * failure work orders, and the preventive-maintenance procedures and tasks. Most methods hold
 * locker around the connection and catch, print and report their own exceptions. Writes return
 * "success" or "failed" with the row; reads return null on error. Most child inserts fill a
 * missing service area from the work order through GetWorkOrderAreaId, and a row stored without an
 * id gets the negative of its local key, e.g. local key 7 becomes id -7. Writes that touch several
 * rows run in one transaction and roll back on failure, and the upload reads take either one id or
 * 0 with an array of work-order ids.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Talrivia.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALRIVIA.DL
{
    /// <summary>
    /// Work-order child records (equipment group, labour, parts, tasks, testers, down time,
    /// device problem codes, attachments), the upload reads, failure work orders and PM.
    /// Child rows created on the device get the negative of their local id as id, so the next
    /// download replaces them (DeleteAfterSync deletes ids like '-%').
    /// </summary>
    internal partial class EQ2Database
    {
        /// <summary>
        /// The service area of the work order, or the selected area when it has none.
        /// </summary>
        private int GetWorkOrderAreaId(int workOrderId)
        {
            // Takes no lock of its own; the methods here call it while holding locker. A missing
            // work order and an area of 0 both fall back to CorpId: a work order with area 0 under
            // selected area 3 gives 3.
            var workOrder = connection.Table<WorkOrder>().Where(c => c.WorkOrderId == workOrderId).FirstOrDefault();
            return workOrder != null && workOrder.ServiceAreaId != 0 ? workOrder.ServiceAreaId : CorpId;
        }

        #region Equipment group (groupwo)

        /// <summary>
        /// Fills an area of 0 from the work order and a missing start date with the current time,
        /// then inserts. A row that came without an id gets the negative of its local key. The
        /// insert and that update are not in one transaction: if the update throws, the inserted
        /// row stays and "failed" is returned.
        /// </summary>
        internal (string, GroupWorkOrder) InsertGroupWorkOrder(GroupWorkOrder objGroupWo)
        {
            lock (locker)
            {
                try
                {
                    if (objGroupWo.ServiceAreaId == 0)
                    {
                        objGroupWo.ServiceAreaId = GetWorkOrderAreaId(objGroupWo.WorkOrderId);
                    }
                    if (objGroupWo.WorkOrderSDate == DateTime.MinValue)
                    {
                        objGroupWo.WorkOrderSDate = DateTime.Now;
                    }
                    connection.Insert(objGroupWo);
                    if (objGroupWo.GroupWorkOrderId == 0)
                    {
                        objGroupWo.GroupWorkOrderId = -objGroupWo.GroupWorkOrderLocalId;
                        connection.Update(objGroupWo);
                    }
                    return ("success", objGroupWo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objGroupWo);
                }
            }
        }

        /// <summary>
        /// Sets the equipment of the work order's group row, creating the row if it has none.
        /// </summary>
        internal (string, GroupWorkOrder) UpdateControlWorkOrder(GroupWorkOrder objworkord)
        {
            GroupWorkOrder stored;
            lock (locker)
            {
                try
                {
                    // Only the equipment of the work order's first matching group row changes; its
                    // other fields keep their stored values. When no row exists, control leaves
                    // the lock and falls through to InsertGroupWorkOrder, which locks again and
                    // stores objworkord itself. A throw here returns "failed" without inserting
                    // anything.
                    stored = connection.Table<GroupWorkOrder>().Where(c => c.WorkOrderId == objworkord.WorkOrderId).FirstOrDefault();
                    if (stored != null)
                    {
                        stored.EquipmentId = objworkord.EquipmentId;
                        connection.Update(stored);
                        return ("success", stored);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objworkord);
                }
            }
            return InsertGroupWorkOrder(objworkord);
        }

        internal void UpdateGroupWorkOrder(GroupWorkOrder objGroupWO)
        {
            lock (locker)
            {
                try
                {
                    // The row must match both its id and its work order, and only EquipmentId is
                    // copied onto it. When nothing matches, nothing is written and the caller is
                    // not told.
                    var stored = connection.Table<GroupWorkOrder>().Where(c => c.GroupWorkOrderId == objGroupWO.GroupWorkOrderId && c.WorkOrderId == objGroupWO.WorkOrderId).FirstOrDefault();
                    if (stored != null)
                    {
                        stored.EquipmentId = objGroupWO.EquipmentId;
                        connection.Update(stored);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Replaces the group rows of the work order with the given ones.
        /// </summary>
        internal void UpdateBulkGroupWorkOrder(List<GroupWorkOrder> objGroupWO, int woId)
        {
            lock (locker)
            {
                try
                {
                    // The area is read before the transaction so that each new row without an area
                    // gets the work order's area. Deleting first and inserting the list inside one
                    // transaction makes the replacement all or none: if any insert throws, the
                    // rollback brings the old rows back. An empty list simply removes every group
                    // row of the work order.
                    int areaId = GetWorkOrderAreaId(woId);
                    connection.BeginTransaction();
                    connection.Execute("DELETE FROM groupwo WHERE workord_id = ?", woId);
                    foreach (var item in objGroupWO)
                    {
                        // Each item is moved to woId whatever work order it carried. A row without
                        // an id then gets the negative of its new local key.
                        item.WorkOrderId = woId;
                        if (item.ServiceAreaId == 0)
                        {
                            item.ServiceAreaId = areaId;
                        }
                        connection.Insert(item);
                        if (item.GroupWorkOrderId == 0)
                        {
                            item.GroupWorkOrderId = -item.GroupWorkOrderLocalId;
                            connection.Update(item);
                        }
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

        internal void DeleteGroupWorkOrderDetails(int workOrderId)
        {
            lock (locker)
            {
                try
                {
                    // Deletes every group row of the work order, with no transaction of its own.
                    connection.Execute("DELETE FROM groupwo WHERE workord_id = ?", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// id 0 reads the group rows of the work orders in the array, otherwise those of work
        /// order id.
        /// </summary>
        internal List<GroupWorkOrder> GetGroupWorkOrder(int id, int[] arrWOLocalId)
        {
            List<GroupWorkOrder> lstGroupWo = null;
            lock (locker)
            {
                try
                {
                    // Any nonzero id reads that single work order; 0 reads every work order whose
                    // id is in the array.
                    lstGroupWo = id != 0
                        ? connection.Table<GroupWorkOrder>().Where(c => c.WorkOrderId == id).ToList()
                        : connection.Table<GroupWorkOrder>().Where(c => arrWOLocalId.Contains(c.WorkOrderId)).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstGroupWo;
        }

        #endregion Equipment group (groupwo)

        #region Labour (empwo, user_activity)

        /// <summary>
        /// Stores a labour row and, when given, its action text and labour line. The work order
        /// waits for upload again, and its first documented labour start is its responded date.
        /// </summary>
        internal (string, EmployeeWO) InsertEmployeeWorkOrder(EmployeeWO objempwo, string atext = "", string labourString = "")
        {
            lock (locker)
            {
                try
                {
                    // The work order is read once and used for three defaults: the area (its own,
                    // else CorpId), the service date (its issue date) and, further down, the
                    // responded date.
                    var workOrder = connection.Table<WorkOrder>().Where(c => c.WorkOrderId == objempwo.WorkOrderId).FirstOrDefault();
                    if (objempwo.ServiceAreaId == 0)
                    {
                        objempwo.ServiceAreaId = workOrder != null && workOrder.ServiceAreaId != 0 ? workOrder.ServiceAreaId : CorpId;
                    }
                    if (objempwo.WorkOrderServiceDate == DateTime.MinValue && workOrder != null)
                    {
                        objempwo.WorkOrderServiceDate = workOrder.WOIssueDate;
                    }
                    // A missing end is the start plus TotalTime in seconds: a start of 09:00 with
                    // TotalTime 5400 gives 10:30. With no start, the end stays unset.
                    if (objempwo.EndDate == DateTime.MinValue && objempwo.StartDate != DateTime.MinValue)
                    {
                        objempwo.EndDate = objempwo.StartDate.AddSeconds(objempwo.TotalTime);
                    }
                    objempwo.IsSync = true;
                    // The labour row, its id fix, the activity row and the work-order update share
                    // one transaction, so a throw rolls all of them back and "failed" is returned.
                    connection.BeginTransaction();
                    connection.Insert(objempwo);
                    if (objempwo.EmployeeWOId == 0)
                    {
                        objempwo.EmployeeWOId = -objempwo.EmployeeWOLocalId;
                        connection.Update(objempwo);
                    }
                    // An activity row is written only when either text is non-empty. It points at
                    // the labour row by that row's final id, which is the negative key when one
                    // was assigned.
                    if (!string.IsNullOrEmpty(atext) || !string.IsNullOrEmpty(labourString))
                    {
                        connection.Insert(new UserActivity { EmployeeWOId = objempwo.EmployeeWOId, WorkOrderId = objempwo.WorkOrderId, ActionText = atext, LabourString = labourString });
                    }
                    if (workOrder != null)
                    {
                        // The responded date is set only once: when the work order has none yet
                        // and this labour has a start and a positive time. A first entry of 0
                        // seconds leaves it empty, and the next timed entry sets it.
                        if (workOrder.RespondedDate == DateTime.MinValue && objempwo.StartDate != DateTime.MinValue && objempwo.TotalTime > 0)
                        {
                            workOrder.RespondedDate = objempwo.StartDate;
                        }
                        // The work order is flagged with IsSynchData = 1 on every labour insert,
                        // even when its responded date is unchanged.
                        workOrder.IsSynchData = 1;
                        connection.Update(workOrder);
                    }
                    connection.Commit();
                    return ("success", objempwo);
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objempwo);
                }
            }
        }

        /// <summary>
        /// Rewrites the last labour row of the work order, or stores one when it has none.
        /// </summary>
        internal (string, EmployeeWO) UpdateEmployeeWorkOrder(EmployeeWO objempwo)
        {
            lock (locker)
            {
                try
                {
                    // The last row is the one with the highest local key. The given object takes
                    // over that row's local key and id, so Update rewrites that row in place with
                    // every field of objempwo, keeping the stored area when none is given.
                    var stored = connection.Table<EmployeeWO>().Where(c => c.WorkOrderId == objempwo.WorkOrderId).OrderByDescending(c => c.EmployeeWOLocalId).FirstOrDefault();
                    if (stored != null)
                    {
                        objempwo.EmployeeWOLocalId = stored.EmployeeWOLocalId;
                        objempwo.EmployeeWOId = stored.EmployeeWOId;
                        if (objempwo.ServiceAreaId == 0)
                        {
                            objempwo.ServiceAreaId = stored.ServiceAreaId;
                        }
                        objempwo.IsSync = true;
                        connection.Update(objempwo);
                        return ("success", objempwo);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objempwo);
                }
            }
            // Reached only when the work order has no labour row yet. InsertEmployeeWorkOrder then
            // stores the row as new, applies its defaults and flags the work order; a throw above
            // returns "failed" and never gets here.
            return InsertEmployeeWorkOrder(objempwo);
        }

        /// <summary>
        /// id 0 with an array reads the labour rows of those work orders.
        /// </summary>
        internal List<EmployeeWO> GetEmpWoDetailsByWOId(int workOrderId, int[] arrWOLocalId = null)
        {
            List<EmployeeWO> lstEmpWo = null;
            lock (locker)
            {
                try
                {
                    // Id 0 with an array returns the rows of all listed work orders, while id 0
                    // without an array looks for work order 0. Either way, rows come back in
                    // local-key order, the order they were stored.
                    lstEmpWo = (workOrderId == 0 && arrWOLocalId != null
                        ? connection.Table<EmployeeWO>().Where(c => arrWOLocalId.Contains(c.WorkOrderId))
                        : connection.Table<EmployeeWO>().Where(c => c.WorkOrderId == workOrderId)).OrderBy(c => c.EmployeeWOLocalId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstEmpWo;
        }

        /// <summary>
        /// The last labour row of the work order.
        /// </summary>
        internal EmployeeWO GetEmployeeWO(int childWorkOrderId)
        {
            EmployeeWO objEmpWo = null;
            lock (locker)
            {
                try
                {
                    // Ordering by local key descending makes the newest inserted row the one
                    // returned; null when the work order has none.
                    objEmpWo = connection.Table<EmployeeWO>().Where(c => c.WorkOrderId == childWorkOrderId).OrderByDescending(c => c.EmployeeWOLocalId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return objEmpWo;
        }

        internal void DeleteEmployeeWorkOrderDetails(int woNo)
        {
            lock (locker)
            {
                try
                {
                    // Deletes all labour rows of the work order; its user_activity rows are not
                    // touched here.
                    connection.Execute("DELETE FROM empwo WHERE workord_id = ?", woNo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        #endregion Labour (empwo, user_activity)

        #region Parts (partwo)

        /// <summary>
        /// Rewrites the part row (by local id, else the work order's first part row), or stores
        /// it when there is none.
        /// </summary>
        internal (string, PartWorkOrder) UpdatePartWorkOrder(PartWorkOrder objPartWo)
        {
            lock (locker)
            {
                try
                {
                    // With a local key the exact row is targeted. With 0, the work order's first
                    // part row (lowest local key) is taken, so on a work order with several parts
                    // a call without a local key rewrites the first one.
                    var stored = objPartWo.PartWorkOrderLocalId != 0
                        ? connection.Table<PartWorkOrder>().Where(c => c.PartWorkOrderLocalId == objPartWo.PartWorkOrderLocalId).FirstOrDefault()
                        : connection.Table<PartWorkOrder>().Where(c => c.WorkOrderId == objPartWo.WorkOrderId).OrderBy(c => c.PartWorkOrderLocalId).FirstOrDefault();
                    if (objPartWo.ServiceAreaId == 0)
                    {
                        objPartWo.ServiceAreaId = GetWorkOrderAreaId(objPartWo.WorkOrderId);
                    }
                    objPartWo.IsSynch = true;
                    // When rewriting, the stored local key is copied over so that Update hits that
                    // row, and the stored id is kept unless the caller gave one.
                    if (stored != null)
                    {
                        objPartWo.PartWorkOrderLocalId = stored.PartWorkOrderLocalId;
                        if (objPartWo.PartWorkOrderId == 0)
                        {
                            objPartWo.PartWorkOrderId = stored.PartWorkOrderId;
                        }
                        connection.Update(objPartWo);
                    }
                    else
                    {
                        // When no row is stored, the part is inserted and, lacking an id, gets the
                        // negative of its local key.
                        connection.Insert(objPartWo);
                        if (objPartWo.PartWorkOrderId == 0)
                        {
                            objPartWo.PartWorkOrderId = -objPartWo.PartWorkOrderLocalId;
                            connection.Update(objPartWo);
                        }
                    }
                    return ("success", objPartWo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objPartWo);
                }
            }
        }

        internal List<PartWorkOrder> GetPartWOForDetails(int workOrderId, int[] arrWOLocalId = null)
        {
            List<PartWorkOrder> lstPartWo = null;
            lock (locker)
            {
                try
                {
                    // Follows the same id and array rule as GetEmpWoDetailsByWOId and returns rows
                    // in local-key order.
                    lstPartWo = (workOrderId == 0 && arrWOLocalId != null
                        ? connection.Table<PartWorkOrder>().Where(c => arrWOLocalId.Contains(c.WorkOrderId))
                        : connection.Table<PartWorkOrder>().Where(c => c.WorkOrderId == workOrderId)).OrderBy(c => c.PartWorkOrderLocalId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstPartWo;
        }

        internal void DeletePartWorkOrderDetails(int woNo)
        {
            lock (locker)
            {
                try
                {
                    // Removes every part row of the work order, part requests included.
                    connection.Execute("DELETE FROM partwo WHERE workord_id = ?", woNo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Copies the parts scheduled for the PM frequency (equipment and model schedules) onto
        /// the new work order.
        /// </summary>
        internal string InsertScheduledParts(WorkOrderRequest requestOfWorkOrder, int mtSchedEqmFqId)
        {
            lock (locker)
            {
                try
                {
                    // Collects (part, quantity) pairs from the equipment schedule and the model
                    // schedule for the same frequency id. ToList runs each table query before the
                    // projection, so the pairs are built in memory. A part listed in both
                    // schedules is copied twice.
                    var scheduled = connection.Table<MtSchedEqinvPartsSchedule>().Where(c => c.MtEqModelFrequencyId == mtSchedEqmFqId).ToList()
                        .Select(c => new { c.PartsId, c.Quantity })
                        .Concat(connection.Table<MtSchedEqModelPartsSchedule>().Where(c => c.MtEqModelFrequencyId == mtSchedEqmFqId).ToList().Select(c => new { c.PartsId, c.Quantity }))
                        .ToList();
                    // The area is read once, before the transaction, and used for every new row.
                    int areaId = GetWorkOrderAreaId(requestOfWorkOrder.WoNo);
                    connection.BeginTransaction();
                    foreach (var item in scheduled)
                    {
                        // A part missing from the parts table still gets a row, with a null part
                        // number.
                        var part = connection.Table<Parts>().Where(c => c.PartsId == item.PartsId).FirstOrDefault();
                        var objPartWo = new PartWorkOrder
                        {
                            WorkOrderId = requestOfWorkOrder.WoNo,
                            PartsId = item.PartsId,
                            PartNumber = part == null ? null : part.PartNumber,
                            QuantiyPartWorkOrder = item.Quantity,
                            EquipmentId = requestOfWorkOrder.ControlNo,
                            OnDate = DateTime.Now,
                            WOSDate = requestOfWorkOrder.IssueDate,
                            ServiceAreaId = areaId,
                            IsSynch = true
                        };
                        connection.Insert(objPartWo);
                        // Each new row is created without an id, so it always receives the
                        // negative of its local key. All rows share one transaction; with nothing
                        // scheduled, the commit stores nothing and "success" is still returned.
                        objPartWo.PartWorkOrderId = -objPartWo.PartWorkOrderLocalId;
                        connection.Update(objPartWo);
                    }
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

        #endregion Parts (partwo)

        #region Tasks (taskwo)

        /// <summary>
        /// Stores the task result; a task that already has a local row is rewritten.
        /// </summary>
        internal (string, TaskWo) InsertTaskWorkOrder(TaskWo objTaskWo)
        {
            lock (locker)
            {
                try
                {
                    if (objTaskWo.ServiceAreaId == 0)
                    {
                        objTaskWo.ServiceAreaId = GetWorkOrderAreaId(objTaskWo.WorkOrderId);
                    }
                    objTaskWo.IsSync = true;
                    // A local key of 0 means the task is inserted. A nonzero key matching a row of
                    // the same work order is rewritten in place, and a nonzero key with no such
                    // row is inserted.
                    var stored = objTaskWo.TaskWoLocalId == 0 ? null : connection.Table<TaskWo>().Where(c => c.TaskWoLocalId == objTaskWo.TaskWoLocalId && c.WorkOrderId == objTaskWo.WorkOrderId).FirstOrDefault();
                    if (stored != null)
                    {
                        connection.Update(objTaskWo);
                    }
                    else
                    {
                        connection.Insert(objTaskWo);
                    }
                    // Runs after either branch, so a task still without an id gets the negative of
                    // its local key whether it was just inserted or rewritten: key 15 gives -15.
                    if (objTaskWo.TaskWoId == 0)
                    {
                        objTaskWo.TaskWoId = -objTaskWo.TaskWoLocalId;
                        connection.Update(objTaskWo);
                    }
                    return ("success", objTaskWo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objTaskWo);
                }
            }
        }

        internal List<TaskWo> GetTaskWorkOrder(int id, int[] arrWOLocalId)
        {
            List<TaskWo> lstTaskWo = null;
            lock (locker)
            {
                try
                {
                    // Any nonzero id reads that work order, and 0 reads the work orders in the
                    // array. Rows are sorted by task sequence rather than storage order.
                    lstTaskWo = (id != 0
                        ? connection.Table<TaskWo>().Where(c => c.WorkOrderId == id)
                        : connection.Table<TaskWo>().Where(c => arrWOLocalId.Contains(c.WorkOrderId))).OrderBy(c => c.Sequence).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstTaskWo;
        }

        internal void DeleteTaskWorkOrder(int woNo)
        {
            lock (locker)
            {
                try
                {
                    // Deletes every task result of the work order.
                    connection.Execute("DELETE FROM taskwo WHERE workord_id = ?", woNo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        #endregion Tasks (taskwo)

        #region Testers (testerwo)

        internal (string, TesterWo) InsertTesterWorkOrder(TesterWo objtesterWo)
        {
            lock (locker)
            {
                try
                {
                    // Fills the area from the work order and a missing start date with the current
                    // time, and marks the row for upload. It then inserts the row and gives it the
                    // negative local key when it has no id. There is no rewrite path, so each call
                    // adds a row.
                    if (objtesterWo.ServiceAreaId == 0)
                    {
                        objtesterWo.ServiceAreaId = GetWorkOrderAreaId(objtesterWo.WorkOrderId);
                    }
                    if (objtesterWo.WorkOrderSDate == DateTime.MinValue)
                    {
                        objtesterWo.WorkOrderSDate = DateTime.Now;
                    }
                    objtesterWo.IsSync = true;
                    connection.Insert(objtesterWo);
                    if (objtesterWo.TesterWOId == 0)
                    {
                        objtesterWo.TesterWOId = -objtesterWo.TesterWOLocalId;
                        connection.Update(objtesterWo);
                    }
                    return ("success", objtesterWo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objtesterWo);
                }
            }
        }

        internal List<TesterWo> GetTesterConrolsByWOId(int workOrderId, int[] arrWOLocalId = null)
        {
            List<TesterWo> lstTesterWo = null;
            lock (locker)
            {
                try
                {
                    // Follows the same id and array rule as the labour read and returns rows in
                    // local-key order.
                    lstTesterWo = (workOrderId == 0 && arrWOLocalId != null
                        ? connection.Table<TesterWo>().Where(c => arrWOLocalId.Contains(c.WorkOrderId))
                        : connection.Table<TesterWo>().Where(c => c.WorkOrderId == workOrderId)).OrderBy(c => c.TesterWOLocalId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstTesterWo;
        }

        internal void DeleteTesterWorkOrder(int workOrderId)
        {
            lock (locker)
            {
                try
                {
                    // Deletes every tester row of the work order.
                    connection.Execute("DELETE FROM testerwo WHERE workord_id = ?", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        internal void DeleteTesterWorkOrderDetails(int woNo)
        {
            // Only forwards to DeleteTesterWorkOrder.
            DeleteTesterWorkOrder(woNo);
        }

        #endregion Testers (testerwo)

        #region Down time (downwo)

        internal (string, DownTimeWorkOrder) InsertDownTimeOfWorkOrder(DownTimeWorkOrder objDownTimetWo)
        {
            lock (locker)
            {
                try
                {
                    // The area field here is ServiceAreaID. The same area fallback and negative-id
                    // rule apply as for the other child inserts, and each call adds a new row.
                    if (objDownTimetWo.ServiceAreaID == 0)
                    {
                        objDownTimetWo.ServiceAreaID = GetWorkOrderAreaId(objDownTimetWo.WorkOrderId);
                    }
                    objDownTimetWo.IsSync = true;
                    connection.Insert(objDownTimetWo);
                    if (objDownTimetWo.DownTimeWorkOrderId == 0)
                    {
                        objDownTimetWo.DownTimeWorkOrderId = -objDownTimetWo.DownTimeWorkOrderLocalId;
                        connection.Update(objDownTimetWo);
                    }
                    return ("success", objDownTimetWo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objDownTimetWo);
                }
            }
        }

        /// <summary>
        /// Rewrites the down-time row (by local id, else the work order's row with the same
        /// code).
        /// </summary>
        internal (string, DownTimeWorkOrder) UpdateDownTimeOfWorkOrder(DownTimeWorkOrder objDownTimetWo)
        {
            lock (locker)
            {
                try
                {
                    // With a local key the exact row is taken; with 0, the work order's row with
                    // the same down code. In that second case assigning DownCodesId below changes
                    // nothing, so only Since is effectively rewritten.
                    var stored = objDownTimetWo.DownTimeWorkOrderLocalId != 0
                        ? connection.Table<DownTimeWorkOrder>().Where(c => c.DownTimeWorkOrderLocalId == objDownTimetWo.DownTimeWorkOrderLocalId).FirstOrDefault()
                        : connection.Table<DownTimeWorkOrder>().Where(c => c.WorkOrderId == objDownTimetWo.WorkOrderId && c.DownCodesId == objDownTimetWo.DownCodesId).FirstOrDefault();
                    // No matching row is reported as "failed"; unlike the part and labour updates,
                    // this one never inserts.
                    if (stored == null)
                    {
                        return ("failed", objDownTimetWo);
                    }
                    // Only the code and the since time are copied onto the stored row, and the
                    // stored row is returned, so other fields of the argument are not saved.
                    stored.DownCodesId = objDownTimetWo.DownCodesId;
                    stored.Since = objDownTimetWo.Since;
                    stored.IsSync = true;
                    connection.Update(stored);
                    return ("success", stored);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objDownTimetWo);
                }
            }
        }

        /// <summary>
        /// The down codes recorded on the work order.
        /// </summary>
        internal List<DownWO> GetDownTimeByWOId(int workOrderId)
        {
            List<DownWO> lstDownWo = null;
            lock (locker)
            {
                try
                {
                    // Returns the down-code rows themselves (dc.*), one per downwo row in storage
                    // order, so a code entered twice appears twice. A downwo row whose code is
                    // missing from downcodes is dropped by the inner join.
                    lstDownWo = connection.Query<DownWO>("SELECT dc.* FROM downwo dw INNER JOIN downcodes dc ON dc.downcode_id = dw.downcode_id WHERE dw.workord_id = ? ORDER BY dw.dwo_local_id", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstDownWo;
        }

        /// <summary>
        /// The down-time rows of the work orders (id 0 = those in the array), for upload.
        /// </summary>
        internal List<DownTimeWorkOrder> GetDownTimeByWOId(int id, int[] arrWOLocalId)
        {
            List<DownTimeWorkOrder> lstDownWo = null;
            lock (locker)
            {
                try
                {
                    // Returns the stored downwo rows rather than their codes. Any nonzero id reads
                    // that work order, and 0 reads those in the array.
                    lstDownWo = (id != 0
                        ? connection.Table<DownTimeWorkOrder>().Where(c => c.WorkOrderId == id)
                        : connection.Table<DownTimeWorkOrder>().Where(c => arrWOLocalId.Contains(c.WorkOrderId))).OrderBy(c => c.DownTimeWorkOrderLocalId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstDownWo;
        }

        internal void DeleteDownTimeOfWorkOrder(int woNo)
        {
            lock (locker)
            {
                try
                {
                    // Deletes every down-time row of the work order.
                    connection.Execute("DELETE FROM downwo WHERE workord_id = ?", woNo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        internal void DeleteDownTimeWODetails(int workOrderId)
        {
            DeleteDownTimeOfWorkOrder(workOrderId);
        }

        #endregion Down time (downwo)

        #region Device problem codes (dpcwo)

        internal (string, DPCWorkOrder) InsertDPCWorkOrder(DPCWorkOrder objDPCWo)
        {
            lock (locker)
            {
                try
                {
                    if (objDPCWo.ServiceAreaId == 0)
                    {
                        objDPCWo.ServiceAreaId = GetWorkOrderAreaId(objDPCWo.WorkOrderId);
                    }
                    if (string.IsNullOrEmpty(objDPCWo.AddOn))
                    {
                        // An empty add-on time is filled with the current local time as text, with
                        // no time-zone offset.
                        objDPCWo.AddOn = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                    }
                    objDPCWo.IsSync = true;
                    // Inserts the row; one without an id then gets the negative of its local key,
                    // as with the other child rows.
                    connection.Insert(objDPCWo);
                    if (objDPCWo.DPCWorkOrderId == 0)
                    {
                        objDPCWo.DPCWorkOrderId = -objDPCWo.DPCWorkOrderLocalId;
                        connection.Update(objDPCWo);
                    }
                    return ("success", objDPCWo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objDPCWo);
                }
            }
        }

        /// <summary>
        /// The device problem codes recorded on the work order.
        /// </summary>
        internal List<FdaDPC> GetDeviceProblemCodeByWOId(int workOrderId)
        {
            List<FdaDPC> lstDpc = null;
            lock (locker)
            {
                try
                {
                    // Returns the problem-code rows themselves (fda_dpc joined on pkid), in the
                    // order they were recorded. A code recorded twice appears twice, and one
                    // missing from fda_dpc is dropped.
                    lstDpc = connection.Query<FdaDPC>("SELECT f.* FROM dpcwo dw INNER JOIN fda_dpc f ON f.pkid = dw.fda_dpc_pkid WHERE dw.workord_id = ? ORDER BY dw.dpcwo_local_id", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstDpc;
        }

        /// <summary>
        /// The device-problem-code rows of the work orders (id 0 = those in the array), for upload.
        /// </summary>
        internal List<DPCWorkOrder> GetDeviceProblemCodeByWOId(int id, int[] arrWOLocalId)
        {
            List<DPCWorkOrder> lstDpc = null;
            lock (locker)
            {
                try
                {
                    // Returns the stored dpcwo rows in local-key order. Any nonzero id reads that
                    // work order, and 0 reads those in the array.
                    lstDpc = (id != 0
                        ? connection.Table<DPCWorkOrder>().Where(c => c.WorkOrderId == id)
                        : connection.Table<DPCWorkOrder>().Where(c => arrWOLocalId.Contains(c.WorkOrderId))).OrderBy(c => c.DPCWorkOrderLocalId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstDpc;
        }

        internal void DeleteDPCWorkOrder(int woNo)
        {
            lock (locker)
            {
                try
                {
                    // Deletes every device-problem-code row of the work order.
                    connection.Execute("DELETE FROM dpcwo WHERE workord_id = ?", woNo);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        internal void DeleteDPCWorkOrderDetails(int workOrderId)
        {
            // Only forwards to DeleteDPCWorkOrder.
            DeleteDPCWorkOrder(workOrderId);
        }

        #endregion Device problem codes (dpcwo)

        #region Attachments (woimg)

        /// <summary>
        /// Stores the attachment; one that already has a local row is rewritten.
        /// </summary>
        internal (string, WOAttachment) InsertWorkOrderAttachment(WOAttachment objWoImg)
        {
            lock (locker)
            {
                try
                {
                    if (objWoImg.ServiceAreaId == 0)
                    {
                        objWoImg.ServiceAreaId = GetWorkOrderAreaId(objWoImg.WorkOrderId);
                    }
                    if (objWoImg.WOSDate == DateTime.MinValue)
                    {
                        objWoImg.WOSDate = DateTime.Now;
                    }
                    objWoImg.IsSync = true;
                    // An existing row must match both the local key and the work order. When one
                    // is found, its stored id is copied over so that a downloaded id survives the
                    // rewrite; otherwise the attachment is inserted as new.
                    var stored = objWoImg.WOAttachmentLocalId == 0 ? null : connection.Table<WOAttachment>().Where(c => c.WOAttachmentLocalId == objWoImg.WOAttachmentLocalId && c.WorkOrderId == objWoImg.WorkOrderId).FirstOrDefault();
                    if (stored != null)
                    {
                        objWoImg.WOAttachmentId = stored.WOAttachmentId;
                        connection.Update(objWoImg);
                    }
                    else
                    {
                        connection.Insert(objWoImg);
                    }
                    // After either branch, an attachment still without an id gets the negative of
                    // its local key.
                    if (objWoImg.WOAttachmentId == 0)
                    {
                        objWoImg.WOAttachmentId = -objWoImg.WOAttachmentLocalId;
                        connection.Update(objWoImg);
                    }
                    return ("success", objWoImg);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return ("failed", objWoImg);
                }
            }
        }

        internal List<WOAttachment> GetAttachmentList(int workOrderId)
        {
            // Forwards with no array, so only this work order's attachments are read, whether or
            // not they are waiting for upload.
            return GetAttachmentsByWOId(workOrderId);
        }

        /// <summary>
        /// The attachments of the work order; id 0 with an array reads the attachments of those
        /// work orders still waiting for upload.
        /// </summary>
        internal List<WOAttachment> GetAttachmentsByWOId(int workOrderId, int[] arrWOLocalId = null)
        {
            List<WOAttachment> lstAttachment = null;
            lock (locker)
            {
                try
                {
                    // Only the array read filters on IsSync, so the upload collects just the
                    // attachments still marked; the single-work-order read returns all of them.
                    lstAttachment = (workOrderId == 0 && arrWOLocalId != null
                        ? connection.Table<WOAttachment>().Where(c => c.IsSync == true).Where(c => arrWOLocalId.Contains(c.WorkOrderId))
                        : connection.Table<WOAttachment>().Where(c => c.WorkOrderId == workOrderId)).OrderBy(c => c.WOAttachmentLocalId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstAttachment;
        }

        /// <summary>
        /// Runs inside DeleteAfterSync's transaction, so it opens none of its own.
        /// </summary>
        internal void DeleteWorkOrderAttachment(int workOrderId)
        {
            lock (locker)
            {
                try
                {
                    // Deletes every attachment row of the work order.
                    connection.Execute("DELETE FROM woimg WHERE workord_id = ?", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        internal void DeleteAttachmentsWODetails(int workOrderId)
        {
            // Only forwards to DeleteWorkOrderAttachment.
            DeleteWorkOrderAttachment(workOrderId);
        }

        #endregion Attachments (woimg)

        #region Equipment upload

        /// <summary>
        /// Equipment waiting for upload: created on the device or changed (isSynch = 1).
        /// </summary>
        internal List<EquipmentInventory> GetEqInvNew()
        {
            List<EquipmentInventory> lstEquipment = null;
            lock (locker)
            {
                try
                {
                    // The two conditions are joined by OR, so equipment created on the device is
                    // returned whatever its IsSynch value.
                    lstEquipment = connection.Table<EquipmentInventory>().Where(c => c.IsLocallyCreated == true || c.IsSynch == 1).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstEquipment;
        }

        /// <summary>
        /// Removes the equipment with its images, and the work orders created for it on the
        /// device (they went up with it).
        /// </summary>
        internal string DeleteEquipment(int eqinvId)
        {
            List<int> localWorkOrders;
            lock (locker)
            {
                try
                {
                    // Work orders are linked to equipment through groupwo, and only those created
                    // on the device (islocallycreated = 1) are taken. Distinct stops a work order
                    // with several group rows for this equipment from being deleted twice.
                    localWorkOrders = connection.Query<WorkOrder>("SELECT wo.* FROM workord wo INNER JOIN groupwo gwo ON gwo.workord_id = wo.workord_id WHERE gwo.eqinv_id = ? AND wo.islocallycreated = 1", eqinvId)
                        .Select(c => c.WorkOrderId).Distinct().ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
                // Each work order is removed through DeleteWorkOrder while locker is still held;
                // C# lock is re-entrant on the same thread. The first one not reporting "success"
                // ends the method with "failed". The equipment and the remaining work orders stay,
                // while those already deleted stay deleted.
                foreach (int workOrderId in localWorkOrders)
                {
                    if (DeleteWorkOrder(workOrderId) != "success")
                    {
                        return "failed";
                    }
                }
                try
                {
                    // The images and the equipment row are deleted in one transaction, so both go
                    // or neither does.
                    connection.BeginTransaction();
                    connection.Execute("DELETE FROM eqimg WHERE eqinv_id = ?", eqinvId);
                    connection.Execute("DELETE FROM eqinv WHERE eqinv_id = ?", eqinvId);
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

        #endregion Equipment upload

        #region Failure work orders

        /// <summary>
        /// The work-order type of failure work orders: one named FAIL..., else the repair
        /// (category R) type, of the selected area first.
        /// </summary>
        internal WOType GetFailureWOTypeNo()
        {
            WOType woType = null;
            lock (locker)
            {
                try
                {
                    // In SQLite a comparison yields 1 or 0, so the ORDER BY puts the selected
                    // area's types first, then FAIL names before plain repair types, then the
                    // lowest id. If the selected area holds only a repair type and another area a
                    // FAILURE type, the repair type wins because area ranks before name. UPPER
                    // makes the name test ignore case. The result is null when no active type
                    // qualifies.
                    woType = connection.Query<WOType>("SELECT * FROM wotype WHERE active = 1 AND (UPPER(typename) LIKE '%FAIL%' OR wotypecat = 'R') ORDER BY (corp_id = ?) DESC, (UPPER(typename) LIKE '%FAIL%') DESC, wotype_id LIMIT 1", CorpId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return woType;
        }

        /// <summary>
        /// The procedure of failure work orders (named ...FAIL...), of the selected area first.
        /// </summary>
        internal Procedure GetFailureProcedureNo()
        {
            Procedure procedure = null;
            lock (locker)
            {
                try
                {
                    // Uses the same area-first ordering as GetFailureWOTypeNo. Only active
                    // procedures whose name contains FAIL in any case qualify, and ties go to the
                    // lowest id.
                    procedure = connection.Query<Procedure>("SELECT * FROM mproc WHERE active = 1 AND UPPER(mprocname) LIKE '%FAIL%' ORDER BY (corp_id = ?) DESC, mproc_id LIMIT 1", CorpId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return procedure;
        }

        internal List<WorkOrder> GetFailureWOList(int parentWOId, int taskWoId)
        {
            List<WorkOrder> lstWorkOrder = null;
            lock (locker)
            {
                try
                {
                    // Returns the work orders whose parent and parent task both match exactly; a
                    // taskWoId of 0 matches only work orders stored with task 0.
                    lstWorkOrder = connection.Table<WorkOrder>().Where(c => c.ParentWoId == parentWOId && c.TaskWoId == taskWoId).ToList();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstWorkOrder;
        }

        /// <summary>
        /// The failure work orders raised from the parent's tasks (taskWoId 0 = from any task).
        /// </summary>
        internal List<VMFailureWO> GetFailureWOData(int parentWOId, int taskWoId)
        {
            List<VMFailureWO> lstFailure = null;
            lock (locker)
            {
                try
                {
                    // The "? = 0 OR" test lets a taskWoId of 0 select children of every task. The
                    // left joins keep a child whose task, group row or equipment is missing, with
                    // those fields null. GROUP BY cw.workord_id cuts a child with several group
                    // rows down to one row, with SQLite taking its ControlNo from one of them.
                    // Children come back in issue-date order.
                    lstFailure = connection.Query<VMFailureWO>("SELECT pw.workord_id AS ParentWOId, CAST(pw.wonumber AS TEXT) AS ParentWONumber, tw.mttasknam AS TaskName, cw.parenttaskwo_id AS TaskWOID, tw.mtask_id AS TaskId, " +
                        " eq.controlno AS ControlNo, cw.wonumber AS ChildWorkOrderNumber, cw.wosdate AS IssueDate FROM workord cw INNER JOIN workord pw ON pw.workord_id = cw.parentwo_id " +
                        " LEFT JOIN taskwo tw ON tw.taskwo_id = cw.parenttaskwo_id AND tw.workord_id = pw.workord_id LEFT JOIN groupwo gwo ON gwo.workord_id = cw.workord_id LEFT JOIN eqinv eq ON eq.eqinv_id = gwo.eqinv_id " +
                        " WHERE cw.parentwo_id = ? AND (? = 0 OR cw.parenttaskwo_id = ?) GROUP BY cw.workord_id ORDER BY cw.wosdate", parentWOId, taskWoId, taskWoId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstFailure;
        }

        /// <summary>
        /// The details a failure work order takes over from its parent.
        /// </summary>
        internal VMCreateWorkOrderDetails GetWorkOrderDetailsForFailure(int workOrderId)
        {
            VMCreateWorkOrderDetails details = null;
            lock (locker)
            {
                try
                {
                    // LIMIT 1 keeps a single row when the work order has several group rows. The
                    // left joins give null names for a missing employee, requester, speciality,
                    // category or specific rather than dropping the work order. EstimatedHours
                    // comes back as text.
                    details = connection.Query<VMCreateWorkOrderDetails>("SELECT wo.workord_id AS ParentWorkOrderId, wo.atext AS Action, wo.employe_id AS AssignedEnggId, e.empname AS AssignedEngg, wo.duedate AS DueDate, CAST(wo.woesthrs AS TEXT) AS EstimatedHours, " +
                        " wo.wosdate AS IssueDate, wo.request_id AS RequesterId, r.empname AS Requester, wo.mtspecl_id AS SpecialityId, s.mspeclty AS Speciality, wo.wocdate AS StatusDate, " +
                        " wo.category_id AS CategoryId, c.caption AS CategoryName, wo.ws_id AS SpecificId, sp.specifics AS SpecificName, gwo.eqinv_id AS EquipmentId, eq.controlno AS ControlNumber, wo.corp_id AS ServiceAreaId " +
                        " FROM workord wo LEFT JOIN employee e ON e.employe_id = wo.employe_id LEFT JOIN employee r ON r.employe_id = wo.request_id LEFT JOIN mtspecl s ON s.mtspecl_id = wo.mtspecl_id " +
                        " LEFT JOIN webimages c ON c.webimage_id = wo.category_id LEFT JOIN webimagespecifics sp ON sp.wis_id = wo.ws_id LEFT JOIN groupwo gwo ON gwo.workord_id = wo.workord_id LEFT JOIN eqinv eq ON eq.eqinv_id = gwo.eqinv_id " +
                        " WHERE wo.workord_id = ? LIMIT 1", workOrderId).FirstOrDefault();
                    if (details != null)
                    {
                        // The initials and start come from the parent's last labour row (highest
                        // local key); with no labour row, they stay unset.
                        var labour = connection.Table<EmployeeWO>().Where(c => c.WorkOrderId == workOrderId).OrderByDescending(c => c.EmployeeWOLocalId).FirstOrDefault();
                        if (labour != null)
                        {
                            details.InitialId = labour.EmployeeId;
                            details.Initial = connection.Table<Employee>().Where(c => c.EmployeeId == labour.EmployeeId).FirstOrDefault()?.EmployeeName;
                            details.StartDateTime = labour.StartDate;
                            // An unset start (DateTime.MinValue) becomes null text rather than a
                            // formatted minimum date.
                            details.StartDate = labour.StartDate == DateTime.MinValue ? null : labour.StartDate.ToString(Constants.DATE_FORMAT);
                            details.StartTime = labour.StartDate == DateTime.MinValue ? null : labour.StartDate.ToString(Constants.TIME_FORMAT);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return details;
        }

        /// <summary>
        /// The failure work order's request text (from the failed tasks).
        /// </summary>
        internal string UpdateFailureWorkOrder(int workOrderId, string strRequest)
        {
            lock (locker)
            {
                try
                {
                    // Setting is_synched = 1 flags the work order along with its new text. Execute
                    // returns the number of rows changed, so an unknown work-order id gives
                    // "failed" without throwing.
                    int count = connection.Execute("UPDATE workord SET rtext = ?, is_synched = 1 WHERE workord_id = ?", strRequest, workOrderId);
                    return count > 0 ? "success" : "failed";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                    return "failed";
                }
            }
        }

        #endregion Failure work orders

        #region PM procedures and tasks

        /// <summary>
        /// The frequencies defined for the procedure, e.g. "1 Monthly".
        /// </summary>
        internal List<VMPMProcedure> GetPMProcedureFrequency(int procedureId)
        {
            List<VMPMProcedure> lstProcedure = null;
            lock (locker)
            {
                try
                {
                    // IFNULL is needed because in SQLite concatenating NULL gives NULL: a
                    // frequency of 3 with no interval description yields "3 " instead of a null
                    // Interval. PMProcedureId and MtSchedEqmFqID both carry the frequency row's id
                    // here. Rows are ordered by occurs, then by freq.
                    lstProcedure = connection.Query<VMPMProcedure>("SELECT f.mt_eqm_fq_id AS PMProcedureId, f.mproc_id AS ProcedureId, mp.mprocname AS ProcedureName, CAST(mp.procnum AS TEXT) AS ProcedureNo, " +
                        " CAST(f.freq AS TEXT) || ' ' || IFNULL(mi.mintervaldescr, '') AS Interval, f.esthours AS EstHours, f.mt_eqm_fq_id AS MtSchedEqmFqID, mi.mintervaltype AS MInterval " +
                        " FROM mtschedmprocfreq f LEFT JOIN mproc mp ON mp.mproc_id = f.mproc_id LEFT JOIN minterval mi ON mi.mintervalid = f.occurs WHERE f.mproc_id = ? ORDER BY f.occurs, f.freq", procedureId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstProcedure;
        }

        /// <summary>
        /// The PM procedures scheduled for the equipment, directly or through its groups, with
        /// their frequencies.
        /// </summary>
        internal List<VMPMProcedure> GetProcAndIntervalList(int eqinvId)
        {
            List<VMPMProcedure> lstProcedure = null;
            lock (locker)
            {
                try
                {
                    // The same column list heads both halves of the UNION ALL, so their columns
                    // line up. EstHours is looked up by procedure and interval in
                    // mtschedmprocfreq, taking one matching row, or 0 when none exists.
                    const string columns = "SELECT pm.mt_eqm_pm_id AS PMProcedureId, pm.pmproc_id AS ProcedureId, mp.mprocname AS ProcedureName, CAST(mp.procnum AS TEXT) AS ProcedureNo, " +
                        " CAST(f.freq AS TEXT) || ' ' || IFNULL(mi.mintervaldescr, '') AS Interval, " +
                        " IFNULL((SELECT pf.esthours FROM mtschedmprocfreq pf WHERE pf.mproc_id = pm.pmproc_id AND pf.occurs = f.occurs LIMIT 1), 0) AS EstHours, f.mt_eqm_fq_id AS MtSchedEqmFqID, mi.mintervaltype AS MInterval ";
                    // The first half reads schedules set on the equipment itself, the second those
                    // of each group it belongs to through groupeq. UNION ALL keeps duplicates, so
                    // a procedure scheduled both ways appears once per schedule. eqinvId is passed
                    // twice, once for each placeholder.
                    lstProcedure = connection.Query<VMPMProcedure>(columns +
                        " FROM mtschedeqinvpm pm INNER JOIN mtschedeqinvfreq f ON f.mt_eqm_pm_id = pm.mt_eqm_pm_id LEFT JOIN mproc mp ON mp.mproc_id = pm.pmproc_id LEFT JOIN minterval mi ON mi.mintervalid = f.occurs " +
                        " WHERE pm.eqinv_id = ? UNION ALL " + columns +
                        " FROM groupeq ge INNER JOIN mtschedgroupspm pm ON pm.groups_id = ge.groups_id INNER JOIN mtschedgroupsfreq f ON f.mt_eqm_pm_id = pm.mt_eqm_pm_id LEFT JOIN mproc mp ON mp.mproc_id = pm.pmproc_id LEFT JOIN minterval mi ON mi.mintervalid = f.occurs " +
                        " WHERE ge.eqinv_id = ?", eqinvId, eqinvId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstProcedure;
        }

        /// <summary>
        /// Holds the select shared by the procedure-task reads. It ends in the procedure-id
        /// condition plus a trailing space, so callers can append further AND conditions and an
        /// ORDER BY. IsDescription is 1 when the task text is non-empty, and 0 when it is empty or
        /// null.
        /// </summary>
        private const string ProcedureTaskQuery = "SELECT tp.mtask_id AS Mtask_id, tp.corp_id AS Corp_id, mt.mttasknam AS Mttasknam, mt.mttext AS MttaskDescription, mt.tasknum AS Tasknum, mt.minval AS Min, mt.maxval AS Max, " +
            " tp.sequence AS Sequence, mt.mthours AS EstHours, mp.mprocname AS MProcName, CAST(mp.procnum AS TEXT) AS MProcNum, (IFNULL(mt.mttext, '') <> '') AS IsDescription " +
            " FROM taskpro tp INNER JOIN mtask mt ON mt.mtask_id = tp.mtask_id LEFT JOIN mproc mp ON mp.mproc_id = tp.mproc_id WHERE tp.mproc_id = ? ";

        internal List<PmTask> GetTaskByProcedure(int procedureId)
        {
            List<PmTask> lstTask = null;
            lock (locker)
            {
                try
                {
                    // Returns all tasks linked to the procedure, in sequence order, with no
                    // interval filter.
                    lstTask = connection.Query<PmTask>(ProcedureTaskQuery + " ORDER BY tp.sequence", procedureId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstTask;
        }

        /// <summary>
        /// The tasks of the procedure due at the interval (letter D/W/M/Q/S/A, or the task's own
        /// frequency), and their estimated hours in total.
        /// </summary>
        internal (double, List<PmTask>) GetPMProcedureTask(int eqinvId, int procedureId, string intervalType, int mtSchedEqmFqId)
        {
            List<PmTask> lstTask = null;
            double estHours = 0;
            lock (locker)
            {
                try
                {
                    // A task with no interval is always included; otherwise its interval must
                    // contain the given letter, or the task must belong to this frequency row.
                    // LIKE in SQLite ignores ASCII case. With intervalType "Q", a task with
                    // interval "MQ" is included, while one with "A" is not unless its mt_eqm_fq_id
                    // equals mtSchedEqmFqId. A null intervalType becomes "%%", which matches any
                    // non-null interval.
                    lstTask = connection.Query<PmTask>(ProcedureTaskQuery + " AND (IFNULL(tp.interval, '') = '' OR tp.interval LIKE ? OR tp.mt_eqm_fq_id = ?) ORDER BY tp.sequence",
                        procedureId, "%" + (intervalType ?? string.Empty) + "%", mtSchedEqmFqId);
                    // The sum over an empty list is 0. If the query throws, the hours stay 0 and
                    // the list is null.
                    estHours = lstTask.Sum(c => c.EstHours);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return (estHours, lstTask);
        }

        /// <summary>
        /// The task results of the work order, with outcome text and the number of failure work
        /// orders raised from each task.
        /// </summary>
        internal List<PmTask> GetTaskByWorkorder(int workOrderId)
        {
            List<PmTask> lstTask = null;
            lock (locker)
            {
                try
                {
                    // The work order's task text overrides the task's own text when set.
                    // FailureWOCount counts child work orders whose parent and parent task are
                    // this row's, so a task that raised two failure work orders shows 2. The
                    // procedure name comes through the work order's mproc_id, and rows sort by
                    // sequence, then by local key when sequences tie.
                    lstTask = connection.Query<PmTask>("SELECT tw.mtask_id AS Mtask_id, tw.corp_id AS Corp_id, tw.mttasknam AS Mttasknam, IFNULL(tw.mttext, mt.mttext) AS MttaskDescription, mt.tasknum AS Tasknum, tw.minval AS Min, tw.maxval AS Max, " +
                        " tw.cvalue AS Reading, tw.outcome AS Outcome, oc.descr AS OutcomeDescription, tw.taskwo_id AS TaskWoId, tw.sequence AS Sequence, tw.taskwo_local_id AS TaskLocalWoId, mt.mthours AS EstHours, " +
                        " mp.mprocname AS MProcName, CAST(mp.procnum AS TEXT) AS MProcNum, (IFNULL(IFNULL(tw.mttext, mt.mttext), '') <> '') AS IsDescription, " +
                        " (SELECT COUNT(*) FROM workord cw WHERE cw.parentwo_id = tw.workord_id AND cw.parenttaskwo_id = tw.taskwo_id) AS FailureWOCount " +
                        " FROM taskwo tw LEFT JOIN mtask mt ON mt.mtask_id = tw.mtask_id LEFT JOIN outcome oc ON oc.outcome_id = tw.outcome LEFT JOIN workord wo ON wo.workord_id = tw.workord_id LEFT JOIN mproc mp ON mp.mproc_id = wo.mproc_id " +
                        " WHERE tw.workord_id = ? ORDER BY tw.sequence, tw.taskwo_local_id", workOrderId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return lstTask;
        }

        #endregion PM procedures and tasks
    }
}
