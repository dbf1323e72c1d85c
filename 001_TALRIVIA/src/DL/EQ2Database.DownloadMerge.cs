/*
 * Applies a downloaded sync payload to the local SQLite store in two phases, after first calling
 * GetCloseStatus, GetWorkOrder and GetEqInvNew. In the first phase, each entry of the payload's
 * delete list is routed by its lower-cased table name to one or more DELETE statements keyed on
 * the entry's id, and most cases catch and log their own failure so the remaining entries still
 * run. In the second phase, under the shared locker and inside one transaction, each table first
 * has rows with dash-prefixed keys cleared. Every downloaded record is then matched against the
 * stored rows and updated, replaced by delete-and-insert, or inserted. Work-order child tables are
 * matched by work order and then by their own id, stored work orders keep their local acceptance
 * state, and history hours are replaced wholesale. Any exception in the second phase rolls back
 * all of its writes and is logged, but deletes from the first phase stay applied.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALRIVIA.DL
{
    internal partial class EQ2Database
    {
        /// <summary>
        /// Expects a populated DownloadList whose DeleteList and per-table lists can be enumerated.
        /// Deletions run first, outside the lock and without a transaction. The merge runs
        /// afterwards as one locked transaction, so the two phases succeed or fail independently.
        /// The method returns nothing, and the only sign of failure is the message written by
        /// Constants.PrintErrorMessage.
        /// </summary>
        internal void DeleteAfterSync(DownloadList downloadList)
        {
            // These three calls run before any row of the delete list is removed, and before the
            // lock below is taken.
            GetCloseStatus();
            GetWorkOrder(0, true);
            GetEqInvNew();
            // ToList takes a copy of the delete list for ForEach to walk. A null DeleteList makes
            // ToList throw before anything is deleted, and that exception leaves this method
            // without reaching the merge phase.
            downloadList.DeleteList.ToList().ForEach(c =>
            {
                // The table name is lower-cased before the switch, so "WorkOrd" and "workord" both
                // reach the work order case, and a name with no matching case is skipped with
                // nothing logged. A null TableName throws here, outside every try block, which
                // ends the ForEach and the method.
                switch (c.TableName.ToLower())
                {
                    case "workord":
                        // Work orders are removed through DeleteWorkOrder instead of a direct
                        // statement. This case has no try/catch of its own, so an exception from
                        // that call leaves the ForEach, skips the remaining entries and skips the
                        // whole merge phase.
                        DeleteWorkOrder(c.PrimaryKeyID);
                        break;
                    case "building":
                        // The per-case try/catch keeps one bad entry from stopping the loop. The
                        // error is printed and the next delete-list entry is processed.
                        try
                        {
                            // Query<T> is used here only to run the DELETE statement, and no rows
                            // come back. The id is bound to the ? parameter instead of being
                            // pasted into the SQL text.
                            connection.Query<Building>("DELETE FROM building WHERE building_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;

                    case "campus":
                        try
                        {
                            // Campus rows are removed by campus_id alone, with no service-area
                            // condition, so every stored campus row carrying that id is deleted.
                            connection.Query<Campus>("DELETE FROM campus WHERE campus_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "contract":
                        try
                        {
                            // The contract key column is written contrac_id, matching the schema.
                            // SQLite rejects an unknown column name with an error, and the catch
                            // below would only log it and leave the row in place.
                            connection.Query<Contract>("DELETE FROM contract WHERE contrac_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "costcen":
                        try
                        {
                            // The costcen table is mapped to the Department model here, and its
                            // rows are removed by costcen_id.
                            connection.Query<Department>("DELETE FROM costcen WHERE costcen_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "dca":
                        try
                        {
                            // The dca table is mapped to the Component model, and its rows are
                            // removed by dca_id.
                            connection.Query<Component>("DELETE FROM dca WHERE dca_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "deftext":
                        try
                        {
                            // Default text rows are removed by deftext_id. As elsewhere in this
                            // switch, a failure here only skips this entry.
                            connection.Query<DEFText>("DELETE FROM deftext WHERE deftext_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "employee":
                        try
                        {
                            // The employee key column is employe_id. The delete-list id is
                            // compared against that column and no other.
                            connection.Query<Employee>("DELETE FROM employee WHERE employe_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "eqclass":
                        try
                        {
                            // Equipment class rows are removed by eqclass_id alone.
                            connection.Query<EquipmentClass>("DELETE FROM eqclass WHERE eqclass_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;

                    case "eqdi":
                        try
                        {
                            // Device inclusion rows in eqdi are removed by eqdi_id.
                            connection.Query<EqDeviceInclusion>("DELETE FROM eqdi WHERE eqdi_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "eqinv":
                        try
                        {
                            // The children of an equipment inventory record are removed before the
                            // record itself. Part schedules come first because they are found
                            // through a subquery on mtschedeqinvfreq. If the frequency rows were
                            // deleted first, the subquery would return nothing and those part
                            // schedules would stay behind.
                            connection.Query<MtSchedEqinvPartsSchedule>("DELETE FROM mtschedeqinvpartsched WHERE mt_eqm_fq_id IN (SELECT mt_eqm_fq_id FROM mtschedeqinvfreq WHERE eqinv_id = ?)", c.PrimaryKeyID);
                            // Once their part schedules are gone, the frequency rows for this
                            // eqinv_id are removed.
                            connection.Query<MtSchedEqinvFrequency>("DELETE FROM mtschedeqinvfreq WHERE eqinv_id=?", c.PrimaryKeyID);
                            // PM schedule rows for the same equipment inventory id are removed
                            // next.
                            connection.Query<MtSchedEqinvPm>("DELETE FROM mtschedeqinvpm WHERE eqinv_id=?", c.PrimaryKeyID);
                            // The equipment's parts list rows go next. After that the eqinv row
                            // itself is removed.
                            connection.Query<EqinvPartsList>("DELETE FROM eqinvpartslist WHERE eqinv_id=?", c.PrimaryKeyID);
                            // The inventory row is deleted last. If any earlier statement throws,
                            // this line is never reached, and the child rows deleted before the
                            // failure stay deleted.
                            connection.Query<EquipmentInventory>("DELETE FROM eqinv WHERE eqinv_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "eqmodel":
                        try
                        {
                            // Equipment model deletes follow the same order as inventory. Part
                            // schedules are found through mtschedeqmodelfreq by eqmodel_id and
                            // removed before those frequency rows, because the subquery depends on
                            // the frequencies still being present.
                            connection.Query<MtSchedEqModelPartsSchedule>("DELETE FROM mtschedeqmodelpartsched WHERE mt_eqm_fq_id IN(SELECT mt_eqm_fq_id FROM mtschedeqmodelfreq WHERE eqmodel_id = ?)", c.PrimaryKeyID);
                            // The model's frequency rows are removed after the part schedules that
                            // referred to them.
                            connection.Query<MtSchedEqModelFrequency>("DELETE FROM mtschedeqmodelfreq WHERE eqmodel_id=?", c.PrimaryKeyID);
                            // The model's parts list goes before the eqmodel row itself.
                            connection.Query<EqModelPartsList>("DELETE FROM eqmodelpartslist WHERE eqmodel_id=?", c.PrimaryKeyID);
                            connection.Query<EquipmentModel>("DELETE FROM eqmodel WHERE eqmodel_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "eqsystem":
                        try
                        {
                            // Equipment system rows are removed by eqsystem_id.
                            connection.Query<EquipmentSystem>("DELETE FROM eqsystem WHERE eqsystem_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;

                    case "eqtype":
                        try
                        {
                            // Equipment type frequency rows are removed before the type row, so no
                            // frequency is left pointing at the deleted type id.
                            connection.Query<MtSchedEqTypeFrequency>("DELETE FROM mtschedeqtypefreq WHERE eqtype_id=?", c.PrimaryKeyID);
                            connection.Query<EquipmentType>("DELETE FROM eqtype WHERE eqtype_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "floor":
                        try
                        {
                            // Floor rows are removed by floor_id, with no check for rooms or
                            // spaces that refer to it.
                            connection.Query<Floor>("DELETE FROM floor WHERE floor_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "groups":
                        try
                        {
                            // Group PM schedules and group equipment links are both removed by the
                            // group id they belong to.
                            connection.Query<MtSchedGroupsPm>("DELETE FROM mtschedgroupspm WHERE groups_id=?", c.PrimaryKeyID);
                            connection.Table<GroupEq>().Delete(cc => cc.GroupID.Equals(c.PrimaryKeyID));
                            // The group row itself is removed only after its PM schedules and
                            // equipment links.
                            connection.Query<Groups>("DELETE FROM groups WHERE groups_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "location":
                        try
                        {

                            // The location key column is locatio_id, and the delete-list id is
                            // matched against it directly.
                            connection.Query<Location>("DELETE FROM location WHERE locatio_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "mproc":
                        try
                        {
                            // For a procedure, task procedures and procedure frequencies are
                            // removed first, both by mproc_id, and then the mproc row.
                            connection.Query<TaskPro>("DELETE FROM taskpro WHERE mproc_id=?", c.PrimaryKeyID);
                            connection.Query<MtSchedMprocFrequency>("DELETE FROM mtschedmprocfreq WHERE mproc_id=?", c.PrimaryKeyID);
                            connection.Query<Procedure>("DELETE FROM mproc WHERE mproc_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "mtask":
                        try
                        {
                            // Task rows in mtask are removed by mtask_id.
                            connection.Query<MTask>("DELETE FROM mtask WHERE mtask_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "mtspecl":
                        try
                        {
                            // Special maintenance rows in mtspecl are removed by mtspecl_id.
                            connection.Query<MTSpecial>("DELETE FROM mtspecl WHERE mtspecl_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "parts":
                        try
                        {
                            // Parts rows are removed by parts_id. Parts lists in eqinvpartslist
                            // and eqmodelpartslist that name the part are not touched here.
                            connection.Query<Parts>("DELETE FROM parts WHERE parts_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "po":
                        try
                        {
                            // Purchase order rows are removed by po_id.
                            connection.Query<PO>("DELETE FROM po WHERE po_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "proctype":
                        try
                        {
                            // Procedure type rows are keyed by proctyp_id.
                            connection.Query<ProcedureType>("DELETE FROM proctype WHERE proctyp_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "room":
                        try
                        {
                            // Room rows are removed by room_id.
                            connection.Query<Room>("DELETE FROM room WHERE room_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "areaprop":
                        try
                        {
                            // The areaprop table holds ServiceArea records keyed by corp_id. The
                            // delete-list id for this table is therefore compared against corp_id.
                            connection.Query<ServiceArea>("DELETE FROM areaprop WHERE corp_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "shifts":
                        try
                        {
                            // Shift rows are removed by shifts_id.
                            connection.Query<Shifts>("DELETE FROM shifts WHERE shifts_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "space":
                        try
                        {
                            // Space rows are removed by space_id.
                            connection.Query<Space>("DELETE FROM space WHERE space_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }

                        break;
                    case "subcodes":
                        try
                        {
                            // Subcode rows are keyed by subcode_id.
                            connection.Query<Subcodes>("DELETE FROM subcodes WHERE subcode_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "units":
                        try
                        {
                            // Unit rows are removed by units_id.
                            connection.Query<Units>("DELETE FROM units WHERE units_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "vendors":
                        try
                        {
                            // Vendor rows are removed by vendors_id.
                            connection.Query<Vendors>("DELETE FROM vendors WHERE vendors_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "wing":
                        try
                        {
                            // Wing rows are removed by wing_id.
                            connection.Query<Wing>("DELETE FROM wing WHERE wing_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "wocodes":
                        try
                        {
                            // Work order code rows are removed by wocodes_id.
                            connection.Query<WOCodes>("DELETE FROM wocodes WHERE wocodes_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "woimg":
                        try
                        {
                            // Work order attachments in woimg are keyed by eqimg_id, so the id
                            // sent for woimg is matched against that column.
                            connection.Query<WOAttachment>("DELETE FROM woimg WHERE eqimg_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "woprior":
                        try
                        {
                            // Work order priority rows are removed by woprior_id.
                            connection.Query<WOPriority>("DELETE FROM woprior WHERE woprior_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "wostat":
                        try
                        {
                            // Work order status rows are removed by wostat_id.
                            connection.Query<WOStatus>("DELETE FROM wostat WHERE wostat_id=?", c.PrimaryKeyID);

                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "wotype":
                        try
                        {
                            // Work order type rows are removed by wotype_id.
                            connection.Query<WOType>("DELETE FROM wotype WHERE wotype_id=?", c.PrimaryKeyID);


                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;

                    case "mtsched_groups_freq":
                        try
                        {
                            // The delete-list table name here is mtsched_groups_freq, with
                            // underscores, while the SQLite table is mtschedgroupsfreq. Rows are
                            // removed by mt_eqm_fq_id.
                            connection.Query<MtSchedGroupsFrequency>("DELETE FROM mtschedgroupsfreq WHERE mt_eqm_fq_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;


                    case "webimages":
                        try
                        {
                            // The webimages table is mapped to Category, keyed by webimage_id.
                            connection.Query<Category>("DELETE FROM webimages WHERE webimage_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "webimagespecifics":
                        try
                        {
                            // The webimagespecifics table is mapped to Specific, keyed by wis_id.
                            connection.Query<Specific>("DELETE FROM webimagespecifics WHERE wis_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "billingcodes":
                        try
                        {
                            // Billing code rows are removed by bc_id.
                            connection.Query<BillingCodes>("DELETE FROM billingcodes WHERE bc_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "ptreqtype":
                        try
                        {
                            // Part request types live in ptreqtype and are keyed by reqtype_id.
                            connection.Query<PartRequestType>("DELETE FROM ptreqtype WHERE reqtype_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                    case "eqcontract":
                        try
                        {
                            // Equipment contract links are removed by eqcont_id.
                            connection.Query<EqContract>("DELETE FROM eqcontract WHERE eqcont_id=?", c.PrimaryKeyID);
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        break;
                }
            });
            // Only the merge below is serialized on locker. The delete phase above has already run
            // without holding it.
            lock (locker)
            {
                try
                {

                    // Every merge write from here up to Commit belongs to one transaction, so a
                    // failure on any table undoes all tables merged before it. The delete-list
                    // removals above are not part of this transaction.
                    connection.BeginTransaction();
                    // The LIKE pattern removes rows whose key, read as text, begins with '-'. For
                    // example, a key of -4 reads as "-4" and is removed, while 4 is kept. The same
                    // cleanup runs before the merge of each table below.
                    connection.Query<MtSchedEqinvPartsSchedule>("delete from mtschedeqinvpartsched WHERE mtschedeqinvpartsched.mt_eq_parts_sched_id like '-%'");
                    foreach (var item in downloadList.MtSchedEqinvPartsSchedule)
                    {
                        // A stored row matches when both its parts-schedule id and its service
                        // area equal the incoming item's. The same id in another service area
                        // counts as a different row.
                        MtSchedEqinvPartsSchedule obj = connection.Table<MtSchedEqinvPartsSchedule>().FirstOrDefault(cc => cc.MtEqPartsSchedId.Equals(item.MtEqPartsSchedId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // The matched row's local id is copied onto the incoming item before
                            // Update. sqlite-net's Update writes by the item's mapped primary key,
                            // so the stored local id is kept in the record that is written.
                            item.MtEqPartsSchedLocalId = obj.MtEqPartsSchedLocalId;
                            connection.Update(item);
                        }
                        else
                        {
                            // With no match, the downloaded item is added as a new row.
                            connection.Insert(item);
                        }
                    }
                    connection.Query<MtSchedEqinvFrequency>("delete from mtschedeqinvfreq WHERE mtschedeqinvfreq.mt_eqm_fq_id like '-%'");
                    foreach (var item in downloadList.MtSchedEqinvFrequency)
                    {
                        // Frequencies are matched on frequency id and service area. Unlike the
                        // parts schedule above, no local id is copied, so Update uses whatever
                        // primary key value the downloaded item already carries.
                        MtSchedEqinvFrequency obj = connection.Table<MtSchedEqinvFrequency>().FirstOrDefault(cc => cc.MtEqFrequencyId.Equals(item.MtEqFrequencyId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Task procedure rows with a dash-prefixed taskpro_id are cleared before
                    // merging.
                    connection.Query<TaskPro>("delete from taskpro WHERE taskpro.taskpro_id like '-%'");
                    foreach (var item in downloadList.TaskPro)
                    {
                        // Task procedures match on TaskProId and ServiceAreaID. A found row leads
                        // to an update, otherwise an insert.
                        TaskPro obj = connection.Table<TaskPro>().FirstOrDefault(cc => cc.TaskProId.Equals(item.TaskProId) && cc.ServiceAreaID.Equals(item.ServiceAreaID));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // The cleanup for procedure frequencies tests mt_eqm_fq_id.
                    connection.Query<MtSchedMprocFrequency>("delete from mtschedmprocfreq WHERE mtschedmprocfreq.mt_eqm_fq_id like '-%'");
                    foreach (var item in downloadList.MtSchedMprocFrequency)
                    {
                        // The match needs frequency id, procedure id and service area all equal. A
                        // frequency shared by two procedures is therefore kept as two separate
                        // rows.
                        MtSchedMprocFrequency obj = connection.Table<MtSchedMprocFrequency>().FirstOrDefault(cc => cc.MtEqFrequencyId.Equals(item.MtEqFrequencyId) && cc.MProcedureID.Equals(item.MProcedureID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // For this table an existing match is deleted and then inserted again,
                            // rather than updated. The delete uses the same keys as the match.
                            connection.Table<MtSchedMprocFrequency>().Delete(cc => cc.MtEqFrequencyId.Equals(item.MtEqFrequencyId) && cc.MProcedureID.Equals(item.MProcedureID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                            // The incoming item is inserted in place of the row removed just
                            // above.
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Group PM rows with a dash-prefixed mt_eqm_pm_id are cleared before merging.
                    connection.Query<MtSchedGroupsPm>("delete from mtschedgroupspm WHERE mtschedgroupspm.mt_eqm_pm_id like '-%'");
                    foreach (var item in downloadList.MtSchedGroupsPm)
                    {
                        // A group PM row matches only when PM id, group id, employee id and
                        // service area all agree. Changing the employee on the server therefore
                        // finds no match, and the item is inserted beside the old row.
                        MtSchedGroupsPm obj = connection.Table<MtSchedGroupsPm>().FirstOrDefault(cc => cc.MtEqinvPmID.Equals(item.MtEqinvPmID) && cc.GroupsID.Equals(item.GroupsID) && cc.EmployeeID.Equals(item.EmployeeID) && cc.ServiceAreaID.Equals(item.ServiceAreaID));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Group-equipment links whose groupeq_id begins with '-' are cleared first.
                    connection.Query<GroupEq>("delete from groupeq WHERE groupeq.groupeq_id like '-%'");
                    foreach (var item in downloadList.GroupEqList)
                    {
                        // The link matches on its own id plus equipment, group and service area.
                        // If any of these four differ, the item becomes a new row.
                        GroupEq obj = connection.Table<GroupEq>().FirstOrDefault(cc => cc.GroupEqId.Equals(item.GroupEqId) && cc.EqInvId.Equals(item.EqInvId) && cc.GroupID.Equals(item.GroupID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Equipment type frequencies with a dash-prefixed mt_eqm_fq_id are cleared
                    // first.
                    connection.Query<MtSchedEqTypeFrequency>("delete from mtschedeqtypefreq WHERE mtschedeqtypefreq.mt_eqm_fq_id like '-%'");
                    foreach (var item in downloadList.MtSchedEqTypeFrequency)
                    {
                        // The match uses frequency id, equipment type id and service area.
                        MtSchedEqTypeFrequency obj = connection.Table<MtSchedEqTypeFrequency>().FirstOrDefault(cc => cc.MtEqFrequencyId.Equals(item.MtEqFrequencyId) && cc.EqTypeID.Equals(item.EqTypeID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Groups whose groups_id begins with '-' are cleared first.
                    connection.Query<Groups>("delete from groups WHERE groups.groups_id like '-%'");
                    foreach (var item in downloadList.GroupsList)
                    {
                        // Groups match on groups_id and service area.
                        Groups obj = connection.Table<Groups>().FirstOrDefault(cc => cc.groups_id.Equals(item.groups_id) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Model part schedules with a dash-prefixed schedule id are cleared first.
                    connection.Query<MtSchedEqModelPartsSchedule>("delete from mtschedeqmodelpartsched WHERE mtschedeqmodelpartsched.mt_eqm_parts_sched_id like '-%'");
                    foreach (var item in downloadList.MtSchedEqModelPartsSchedule)
                    {
                        // The match uses schedule id, model frequency id and service area.
                        MtSchedEqModelPartsSchedule obj = connection.Table<MtSchedEqModelPartsSchedule>().FirstOrDefault(cc => cc.MtEqModelPartsSchedId.Equals(item.MtEqModelPartsSchedId) && cc.MtEqModelFrequencyId.Equals(item.MtEqModelFrequencyId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // The replacing delete keys on the schedule id alone. It therefore
                            // removes rows with that id for any frequency or service area before
                            // the incoming item is inserted.
                            connection.Query<MtSchedEqModelPartsSchedule>("delete from mtschedeqmodelpartsched WHERE mtschedeqmodelpartsched.mt_eqm_parts_sched_id=?", item.MtEqModelPartsSchedId);
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Equipment types whose eqtype_id begins with '-' are cleared first.
                    connection.Query<EquipmentType>("delete from eqtype WHERE eqtype.eqtype_id like '-%'");
                    foreach (var item in downloadList.EqTypes)
                    {
                        // Equipment types match on type id and service area. A match is updated,
                        // otherwise the type is inserted.
                        EquipmentType obj = connection.Table<EquipmentType>().FirstOrDefault(cc => cc.EquipmentTypeId.Equals(item.EquipmentTypeId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Model frequencies with a dash-prefixed mt_eqm_fq_id are cleared first.
                    connection.Query<MtSchedEqModelFrequency>("delete from mtschedeqmodelfreq WHERE mtschedeqmodelfreq.mt_eqm_fq_id like '-%'");
                    foreach (var item in downloadList.MtSchedEqModelFrequency)
                    {
                        // The match needs model frequency id, model id, parent id and service area
                        // to agree, so a change of parent on the server finds no match.
                        MtSchedEqModelFrequency obj = connection.Table<MtSchedEqModelFrequency>().FirstOrDefault(cc => cc.MtEqModelFrequencyId.Equals(item.MtEqModelFrequencyId) && cc.EqModelId.Equals(item.EqModelId) && cc.ParentId.Equals(item.ParentId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // The row is deleted by the same keys used to match it, and the
                            // incoming item is then inserted.
                            connection.Table<MtSchedEqModelFrequency>().Delete(cc => cc.MtEqModelFrequencyId.Equals(item.MtEqModelFrequencyId) && cc.EqModelId.Equals(item.EqModelId) && cc.ParentId.Equals(item.ParentId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                            // The downloaded frequency replaces the row deleted just above.
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Model parts-list rows with a dash-prefixed eqmodel_parts_id are cleared
                    // first.
                    connection.Query<EqModelPartsList>("delete from eqmodelpartslist WHERE eqmodelpartslist.eqmodel_parts_id like '-%'");
                    foreach (var item in downloadList.EqModelPartsList)
                    {
                        // The match uses parts-list id, model id, part id and service area.
                        EqModelPartsList obj = connection.Table<EqModelPartsList>().FirstOrDefault(cc => cc.EqModelPartsID.Equals(item.EqModelPartsID) && cc.EqModelId.Equals(item.EqModelId) && cc.PartsId.Equals(item.PartsId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // The replacing delete uses eqmodel_parts_id alone, which is narrower
                            // in keys than the four-part match. It removes every stored row
                            // carrying that id before the insert.
                            connection.Query<EqModelPartsList>("delete from eqmodelpartslist WHERE eqmodelpartslist.eqmodel_parts_id=?", item.EqModelPartsID);
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Equipment models whose eqmodel_id begins with '-' are cleared first.
                    connection.Query<EquipmentModel>("delete from eqmodel WHERE eqmodel.eqmodel_id like '-%'");
                    foreach (var item in downloadList.EqModels)
                    {
                        // Models match on model id and service area.
                        EquipmentModel obj = connection.Table<EquipmentModel>().FirstOrDefault(cc => cc.EquipmentModelId.Equals(item.EquipmentModelId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }

                    // Equipment parts-list rows with a dash-prefixed eqinv_parts_id are cleared
                    // first.
                    connection.Query<EqinvPartsList>("delete from eqinvpartslist WHERE eqinvpartslist.eqinv_parts_id like '-%'");
                    foreach (var item in downloadList.EqinvPartsList)
                    {
                        // The match uses the parts-list id and service area only.
                        EqinvPartsList obj = connection.Table<EqinvPartsList>().FirstOrDefault(cc => cc.EqinvPartsID.Equals(item.EqinvPartsID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // The matched parts-list row is replaced. The delete ignores service
                            // area, so all rows with this eqinv_parts_id go before the insert.
                            connection.Query<EqinvPartsList>("delete from eqinvpartslist WHERE eqinvpartslist.eqinv_parts_id=?", item.EqinvPartsID);
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Equipment contract links with a dash-prefixed eqcont_id are cleared first.
                    connection.Query<EqContract>("delete from eqcontract WHERE eqcontract.eqcont_id like '-%'");
                    foreach (var item in downloadList.EqContract)
                    {
                        // A link matches on its id together with the equipment, contract and
                        // service area ids.
                        EqContract obj = connection.Table<EqContract>().FirstOrDefault(cc => cc.EqContractId.Equals(item.EqContractId) && cc.EqinvID.Equals(item.EqinvID) && cc.ContractID.Equals(item.ContractID) && cc.ServiceAreaID.Equals(item.ServiceAreaID));
                        if (obj != null)
                        {
                          

                            // The replacing delete uses eqcont_id alone, and then the downloaded
                            // link is inserted.
                            connection.Query<EqContract>("delete from eqcontract WHERE eqcontract.eqcont_id=?", item.EqContractId);
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Procedures whose mproc_id begins with '-' are cleared first.
                    connection.Query<Procedure>("delete from mproc WHERE mproc.mproc_id like '-%'");
                    foreach (var item in downloadList.MProcs)
                    {
                        // Procedures match on procedure id and service area.
                        Procedure obj = connection.Table<Procedure>().FirstOrDefault(cc => cc.ProcedureId.Equals(item.ProcedureId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Group frequencies with a dash-prefixed mt_eqm_fq_id are cleared first.
                    connection.Query<MtSchedGroupsFrequency>("delete from mtschedgroupsfreq WHERE mtschedgroupsfreq.mt_eqm_fq_id like '-%'");
                    foreach (var item in downloadList.MtSchedGroupsFrequency)
                    {
                        // The match requires frequency id, procedure id, group id and service area
                        // to agree.
                        MtSchedGroupsFrequency obj = connection.Table<MtSchedGroupsFrequency>().FirstOrDefault(cc => cc.MtEqFrequencyId.Equals(item.MtEqFrequencyId) && cc.MtEqProcedureId.Equals(item.MtEqProcedureId) && cc.GroupID.Equals(item.GroupID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            // The groups frequency is replaced using the same keys as the match.
                            connection.Table<MtSchedGroupsFrequency>().Delete(cc => cc.MtEqFrequencyId.Equals(item.MtEqFrequencyId) && cc.MtEqProcedureId.Equals(item.MtEqProcedureId) && cc.GroupID.Equals(item.GroupID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                            // The incoming item is inserted after the matching row is removed
                            // above.
                            connection.Insert(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }

                    // Equipment systems whose eqsystem_id begins with '-' are cleared first.
                    connection.Query<EquipmentSystem>("delete from eqsystem WHERE eqsystem.eqsystem_id like '-%'");
                    foreach (var item in downloadList.EqSystems)
                    {
                        // Systems match on system id and service area.
                        EquipmentSystem obj = connection.Table<EquipmentSystem>().FirstOrDefault(cc => cc.EquipmentSystemId.Equals(item.EquipmentSystemId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }

                    // Special maintenance rows with a dash-prefixed mtspecl_id are cleared first.
                    connection.Query<MTSpecial>("delete from mtspecl WHERE mtspecl.mtspecl_id like '-%'");
                    foreach (var item in downloadList.MtSpecls)
                    {
                        // These rows match on special id and service area.
                        MTSpecial obj = connection.Table<MTSpecial>().FirstOrDefault(cc => cc.MTSpecialId.Equals(item.MTSpecialId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Vendors whose vendors_id begins with '-' are cleared first.
                    connection.Query<Vendors>("delete from vendors WHERE vendors.vendors_id like '-%'");
                    foreach (var item in downloadList.Vendors)
                    {
                        // Vendors match on vendor id and service area. A match is updated,
                        // otherwise the vendor is inserted.
                        Vendors obj = connection.Table<Vendors>().FirstOrDefault(cc => cc.VendorsId.Equals(item.VendorsId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Units whose units_id begins with '-' are cleared first.
                    connection.Query<Units>("delete from units WHERE units.units_id like '-%'");
                    foreach (var item in downloadList.Units)
                    {
                        // Units match on unit id and service area.
                        Units obj = connection.Table<Units>().FirstOrDefault(cc => cc.UnitsId.Equals(item.UnitsId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Procedure types with a dash-prefixed proctyp_id are cleared first.
                    connection.Query<ProcedureType>("delete from proctype WHERE proctype.proctyp_id like '-%'");
                    foreach (var item in downloadList.ProcTypes)
                    {
                        // Procedure types match on type id and service area.
                        ProcedureType obj = connection.Table<ProcedureType>().FirstOrDefault(cc => cc.ProcedureTypeId.Equals(item.ProcedureTypeId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Shifts whose shifts_id begins with '-' are cleared first.
                    connection.Query<Shifts>("delete from shifts WHERE shifts.shifts_id like '-%'");
                    foreach (var item in downloadList.Shifts)
                    {
                        // Shifts match on shift id and service area.
                        Shifts obj = connection.Table<Shifts>().FirstOrDefault(cc => cc.ShiftId.Equals(item.ShiftId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    connection.Query<Shifts>("delete from shifts WHERE shifts.shifts_id like '-%'");
                    foreach (var item in downloadList.Shifts)
                    {
                        Shifts obj = connection.Table<Shifts>().FirstOrDefault(cc => cc.ShiftId.Equals(item.ShiftId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }

                    // Part request types with a dash-prefixed reqtype_id are cleared first.
                    connection.Query<PartRequestType>("delete from ptreqtype WHERE ptreqtype.reqtype_id like '-%'");
                    foreach (var item in downloadList.PartRequestType)
                    {
                        // Request types match on request type id and service area.
                        PartRequestType obj = connection.Table<PartRequestType>().FirstOrDefault(cc => cc.ReqTypeId.Equals(item.ReqTypeId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }

                    // Category rows in webimages with a dash-prefixed webimage_id are cleared
                    // first.
                    connection.Query<Category>("delete from webimages WHERE webimages.webimage_id like '-%'");
                    foreach (var item in downloadList.Category)
                    {
                        // Categories match on web image id and service area. The work order merge
                        // further down reads Specific rows to fill CategoryID, while these
                        // Category rows are merged here.
                        Category obj = connection.Table<Category>().FirstOrDefault(cc => cc.WebimageID.Equals(item.WebimageID) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Work order types with a dash-prefixed wotype_id are cleared first.
                    connection.Query<WOType>("delete from wotype WHERE wotype.wotype_id like '-%'");
                    foreach (var item in downloadList.WoTypeList)
                    {
                        // Types match on type id and service area.
                        WOType obj = connection.Table<WOType>().FirstOrDefault(cc => cc.WOTypeId.Equals(item.WOTypeId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Work order statuses with a dash-prefixed wostat_id are cleared first.
                    connection.Query<WOStatus>("delete from wostat WHERE wostat.wostat_id like '-%'");
                    foreach (var item in downloadList.WoStatList)
                    {
                        // Statuses match on status id and service area.
                        WOStatus obj = connection.Table<WOStatus>().FirstOrDefault(cc => cc.WOStatusId.Equals(item.WOStatusId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Work order priorities with a dash-prefixed woprior_id are cleared first.
                    connection.Query<WOPriority>("delete from woprior WHERE woprior.woprior_id like '-%'");
                    foreach (var item in downloadList.WoPriorList)
                    {
                        // Priorities match on priority id and service area.
                        WOPriority obj = connection.Table<WOPriority>().FirstOrDefault(cc => cc.WOPriorityId.Equals(item.WOPriorityId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }



                    // Tasks whose mtask_id begins with '-' are cleared first.
                    connection.Query<MTask>("delete from mtask WHERE mtask.mtask_id like '-%'");
                    foreach (var item in downloadList.MTasks)
                    {
                        // Tasks match on task id and service area.
                        MTask obj = connection.Table<MTask>().FirstOrDefault(cc => cc.MTaskId.Equals(item.MTaskId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Device inclusion rows with a dash-prefixed eqdi_id are cleared first.
                    connection.Query<EqDeviceInclusion>("delete from eqdi WHERE eqdi.eqdi_id like '-%'");
                    foreach (var item in downloadList.EqDis)
                    {
                        // Device inclusions match on their id and service area.
                        EqDeviceInclusion obj = connection.Table<EqDeviceInclusion>().FirstOrDefault(cc => cc.EqDeviceInclusionId.Equals(item.EqDeviceInclusionId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Equipment classes with a dash-prefixed eqclass_id are cleared first.
                    connection.Query<EquipmentClass>("delete from eqclass WHERE eqclass.eqclass_id like '-%'");
                    foreach (var item in downloadList.EqClasses)
                    {
                        // Classes match on class id and service area.
                        EquipmentClass obj = connection.Table<EquipmentClass>().FirstOrDefault(cc => cc.EquipmentClassId.Equals(item.EquipmentClassId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Employees whose employe_id begins with '-' are cleared first.
                    connection.Query<Employee>("delete from employee WHERE employee.employe_id like '-%'");
                    foreach (var item in downloadList.Employee)
                    {
                        // Employees match on employee id and service area. The same employee id in
                        // two service areas is stored as two rows.
                        Employee obj = connection.Table<Employee>().FirstOrDefault(cc => cc.EmployeeId.Equals(item.EmployeeId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Default text rows with a dash-prefixed deftext_id are cleared first.
                    connection.Query<DEFText>("delete from deftext WHERE deftext.deftext_id like '-%'");
                    foreach (var item in downloadList.DefTexts)
                    {
                        // Default texts match on their id and service area.
                        DEFText obj = connection.Table<DEFText>().FirstOrDefault(cc => cc.DEFTextId.Equals(item.DEFTextId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Component rows in dca with a dash-prefixed dca_id are cleared first.
                    connection.Query<Component>("delete from dca WHERE dca.dca_id like '-%'");
                    foreach (var item in downloadList.Component)
                    {
                        //component
                        Component obj = connection.Table<Component>().FirstOrDefault(cc => cc.ComponentId.Equals(item.ComponentId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    connection.Query<Component>("delete from dca WHERE dca.dca_id like '-%'");
                    foreach (var item in downloadList.Component)
                    {
                        Component obj = connection.Table<Component>().FirstOrDefault(cc => cc.ComponentId.Equals(item.ComponentId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Departments in costcen with a dash-prefixed costcen_id are cleared first.
                    connection.Query<Department>("delete from costcen WHERE costcen.costcen_id like '-%'");
                    foreach (var item in downloadList.Department)
                    {
                        // Departments match on department id and service area.
                        Department obj = connection.Table<Department>().FirstOrDefault(cc => cc.DepartmentId.Equals(item.DepartmentId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Contracts whose contrac_id begins with '-' are cleared first.
                    connection.Query<Contract>("delete from contract WHERE contract.contrac_id like '-%'");
                    foreach (var item in downloadList.Contracts)
                    {
                        // Contracts match on contract id and service area.
                        Contract obj = connection.Table<Contract>().FirstOrDefault(cc => cc.ContractId.Equals(item.ContractId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Locations whose locatio_id begins with '-' are cleared first.
                    connection.Query<Location>("delete from location WHERE location.locatio_id like '-%'");
                    foreach (var item in downloadList.Locations)
                    {
                        // Locations match on location id and service area.
                        Location obj = connection.Table<Location>().FirstOrDefault(cc => cc.LocationId.Equals(item.LocationId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Spaces whose space_id begins with '-' are cleared first.
                    connection.Query<Space>("delete from space WHERE space.space_id like '-%'");
                    foreach (var item in downloadList.Spaces)
                    {
                        // Spaces match on space_id and service area.
                        Space obj = connection.Table<Space>().FirstOrDefault(cc => cc.space_id.Equals(item.space_id) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Rooms whose room_id begins with '-' are cleared first.
                    connection.Query<Room>("delete from room WHERE room.room_id like '-%'");
                    foreach (var item in downloadList.Rooms)
                    {
                        // Rooms match on room id and service area.
                        Room obj = connection.Table<Room>().FirstOrDefault(cc => cc.RoomId.Equals(item.RoomId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Floors whose floor_id begins with '-' are cleared first.
                    connection.Query<Floor>("delete from floor WHERE floor.floor_id like '-%'");
                    foreach (var item in downloadList.Floors)
                    {
                        // Floors match on floor id and service area.
                        Floor obj = connection.Table<Floor>().FirstOrDefault(cc => cc.FloorId.Equals(item.FloorId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Wings whose wing_id begins with '-' are cleared first.
                    connection.Query<Wing>("delete from wing WHERE wing.wing_id like '-%'");
                    foreach (var item in downloadList.Wings)
                    {
                        // Wings match on wing id and service area.
                        Wing obj = connection.Table<Wing>().FirstOrDefault(cc => cc.WingId.Equals(item.WingId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Service areas live in areaprop, so the dash-prefixed cleanup here tests
                    // corp_id.
                    connection.Query<ServiceArea>("delete from areaprop WHERE areaprop.corp_id like '-%'");
                    foreach (var item in downloadList.ServiceAreas)
                    {
                        // A service area is matched by ServiceAreaId alone, since the service area
                        // is itself the record and not a scope.
                        ServiceArea obj = connection.Table<ServiceArea>().FirstOrDefault(cc => cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Buildings whose building_id begins with '-' are cleared first.
                    connection.Query<Building>("delete from building WHERE building.building_id like '-%'");
                    foreach (var item in downloadList.Buildings)
                    {
                        // Buildings match on building id and service area.
                        Building obj = connection.Table<Building>().FirstOrDefault(cc => cc.BuildingId.Equals(item.BuildingId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Campuses whose campus_id begins with '-' are cleared first.
                    connection.Query<Campus>("delete from campus WHERE campus.campus_id like '-%'");
                    foreach (var item in downloadList.Campuses)
                    {
                        // Campuses match on campus id and service area.
                        Campus obj = connection.Table<Campus>().FirstOrDefault(cc => cc.CampusId.Equals(item.CampusId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Billing codes whose bc_id begins with '-' are cleared first.
                    connection.Query<BillingCodes>("delete from billingcodes WHERE billingcodes.bc_id like '-%'");
                    foreach (var item in downloadList.BillingCodes)
                    {
                        // Billing codes match on their id and service area.
                        BillingCodes obj = connection.Table<BillingCodes>().FirstOrDefault(cc => cc.BillingCodesId.Equals(item.BillingCodesId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Purchase orders whose po_id begins with '-' are cleared first.
                    connection.Query<PO>("delete from po WHERE po.po_id like '-%'");
                    foreach (var item in downloadList.Pos)
                    {
                        // Purchase orders match on PO id and service area.
                        PO obj = connection.Table<PO>().FirstOrDefault(cc => cc.POId.Equals(item.POId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Parts whose parts_id begins with '-' are cleared first.
                    connection.Query<Parts>("delete from parts WHERE parts.parts_id like '-%'");
                    foreach (var item in downloadList.PartsList)
                    {
                        // Parts match on part id and service area.
                        Parts obj = connection.Table<Parts>().FirstOrDefault(cc => cc.PartsId.Equals(item.PartsId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Work order codes with a dash-prefixed wocodes_id are cleared first.
                    connection.Query<WOCodes>("delete from wocodes WHERE wocodes.wocodes_id like '-%'");
                    foreach (var item in downloadList.WoCodes)
                    {
                        // Codes match on code id and service area.
                        WOCodes obj = connection.Table<WOCodes>().FirstOrDefault(cc => cc.WOCodesId.Equals(item.WOCodesId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Subcodes whose subcode_id begins with '-' are cleared first.
                    connection.Query<Subcodes>("delete from subcodes WHERE subcodes.subcode_id like '-%'");
                    foreach (var item in downloadList.Subcodes)
                    {
                        // Subcodes match on subcode id and service area.
                        Subcodes obj = connection.Table<Subcodes>().FirstOrDefault(cc => cc.SubcodeId.Equals(item.SubcodeId) && cc.ServiceAreaId.Equals(item.ServiceAreaId));
                        if (obj != null)
                        {
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Inventory rows whose eqinv_id begins with '-' are cleared before the
                    // equipment merge.
                    connection.Query<EquipmentInventory>("delete from eqinv WHERE eqinv.eqinv_id like '-%'");
                    foreach (var item in downloadList.EqInvList)
                    {
                        // Unlike the other master tables, equipment is matched by control number
                        // and serial, not by its server id and service area. A downloaded item
                        // with the same control number and serial as a stored row updates that row
                        // even when its eqinv id differs.
                        EquipmentInventory obj = connection.Table<EquipmentInventory>().FirstOrDefault(cc => cc.ControlNumber.Equals(item.ControlNumber) && cc.EquipmentSerial.Equals(item.EquipmentSerial));
                        if (obj != null)
                        {
                            // Copying the stored local id keeps the existing row's identity when
                            // the downloaded equipment is written over it.
                            item.EquipmentLocalId = obj.EquipmentLocalId;
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Group work orders whose groupwo_id begins with '-' are cleared first.
                    connection.Query<GroupWorkOrder>("delete from groupwo WHERE groupwo.groupwo_id like '-%'");
                    foreach (var item in downloadList.GroupWoList)
                    {
                        // Group work orders are matched by work order id only. For example, two
                        // incoming items for work order 50 with nothing stored: the first is
                        // inserted, the second then finds that row and updates it.
                        GroupWorkOrder obj = connection.Table<GroupWorkOrder>().Where(cc => cc.WorkOrderId == item.WorkOrderId).FirstOrDefault();
                        if (obj != null)
                        {
                            // The stored local id is carried over so that the update lands on the
                            // matched group work order row.
                            item.GroupWorkOrderLocalId = obj.GroupWorkOrderLocalId;
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Task work order rows with a dash-prefixed taskwo_id are cleared first.
                    connection.Query<Talrivia.Models.TaskWo>("delete from taskwo WHERE taskwo.taskwo_id like '-%'");
                    foreach (var item in downloadList.TaskWoList)
                    {
                        // All stored tasks of the same work order are loaded first, and the task
                        // match is then made in memory.
                        List<Talrivia.Models.TaskWo> obj = connection.Table<Talrivia.Models.TaskWo>().Where(cc => cc.WorkOrderId == item.WorkOrderId).ToList();
                        if (obj != null && obj.Count > 0)
                        {
                            // Within the work order's rows, the task matches on TaskWoId. Example:
                            // stored tasks 7 and 8 for work order 30, incoming task 8 updates, and
                            // incoming task 9 is inserted.
                            Talrivia.Models.TaskWo selectedItem = obj.FirstOrDefault(cc => item.TaskWoId == cc.TaskWoId);
                            if (selectedItem != null)
                            {
                                // The local id from the stored task is reused, so the update
                                // writes over that task's row.
                                item.TaskWoLocalId = selectedItem.TaskWoLocalId;
                                connection.Update(item);
                            }
                            else
                            {
                                connection.Insert(item);
                            }

                        }
                        else
                        {
                            // A work order with no stored tasks gets every incoming task inserted.
                            connection.Insert(item);
                        }
                    }

                    // Employee assignments are merged before the work orders because new work
                    // orders below read their start dates from downloadList.EmployeeWO.
                    foreach (var item in downloadList.EmployeeWO)
                    {
                        // Stored assignments for the item's work order are fetched, and the
                        // assignment id is matched among them.
                        List<EmployeeWO> obj = connection.Table<EmployeeWO>().Where(cc => cc.WorkOrderId == item.WorkOrderId).ToList();
                        if (obj != null && obj.Count > 0)
                        {
                            // An assignment matches on EmployeeWOId within its work order. A miss
                            // inserts the item as a new row.
                            EmployeeWO selectedItem = obj.FirstOrDefault(cc => item.EmployeeWOId == cc.EmployeeWOId);
                            if (selectedItem != null)
                            {
                                // The stored local id is copied so the update targets the existing
                                // assignment row.
                                item.EmployeeWOLocalId = selectedItem.EmployeeWOLocalId;
                                connection.Update(item);
                            }
                            else
                            {
                                connection.Insert(item);
                            }

                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Assignment rows in empwo whose empwo_id begins with '-' are removed here,
                    // after the assignment merge.
                    connection.Query<EmployeeWO>("delete from empwo WHERE empwo.empwo_id like '-%'");

                    foreach (var item in downloadList.WorkOrdList)
                    {
                        // A work order number of 0 is replaced by the work order id. For example,
                        // WONumber 0 with WorkOrderId 812 becomes WONumber 812, while a nonzero
                        // number is kept.
                        if (item.WONumber == 0)
                        {
                            item.WONumber = item.WorkOrderId;
                        }
                        // Every downloaded work order is stamped with the current local time as
                        // its last sync, and its sync flag is reset to 0.
                        item.LastSynchDate = DateTime.Now;
                        item.IsSynchData = 0;
                        // The work order's category is derived from its specific. The Specific row
                        // whose WISID equals SpecificID supplies its WebimageID as CategoryID, and
                        // if no such row is stored, CategoryID becomes 0.
                        Specific obj = connection.Table<Specific>().FirstOrDefault(cc => cc.WISID == item.SpecificID);
                        if (obj != null)
                        {
                            item.CategoryID = obj.WebimageID;
                        }
                        else
                        {
                            item.CategoryID = 0;
                        }
                        // An existing work order is found by server work order id alone, with no
                        // service-area condition.
                        var exObj = connection.Table<WorkOrder>().Where(cc => cc.WorkOrderId == item.WorkOrderId).FirstOrDefault();
                        if (exObj != null)
                        {
                            // For an existing work order, the acceptance fields, the local id and
                            // the responded date come from the stored row. Local accept or decline
                            // choices therefore survive a download that carries different values.
                            item.IsAccept = exObj.IsAccept;
                            item.IsDecline = exObj.IsDecline;
                            item.AcceptStatus = exObj.AcceptStatus;
                            item.AcceptedDate = exObj.AcceptedDate;
                            item.IsNetworkConnectivity = exObj.IsDecline;
                            // Reusing the stored local id makes the Update below write over the
                            // existing work order row.
                            item.WorkOrderLocalId = exObj.WorkOrderLocalId;
                            item.RespondedDate = exObj.RespondedDate;
                            item.IsSynchData = 0;
                            connection.Update(item);
                        }
                        else
                        {
                            // For a new work order, the first downloaded assignment for it can
                            // supply the responded date. This happens only when that assignment
                            // has a real start date and a positive total time; otherwise
                            // RespondedDate stays as downloaded.
                            var empWo = downloadList.EmployeeWO.FirstOrDefault(ccc => ccc.WorkOrderId == item.WorkOrderId);
                            if (empWo != null && empWo.StartDate != DateTime.MinValue && empWo.TotalTime>0)
                            {
                                item.RespondedDate = empWo.StartDate;
                            }
                            // AcceptStatus is mapped onto the two flags: 1 sets accepted, 2 sets
                            // declined, and any other value, 0 included, clears both.
                            if(item.AcceptStatus==1)
                            {
                                item.IsAccept = true;
                                item.IsDecline = false;
                            }
                            else if (item.AcceptStatus == 2)
                            {
                                item.IsAccept = false;
                                item.IsDecline = true;
                            }
                            else
                            {
                                item.IsAccept = false;
                                item.IsDecline = false;
                            }
                            // The new work order is inserted with the derived number, category,
                            // flags and responded date.
                            connection.Insert(item);
                        }
                        // UpdateIsSyncFlags runs for every downloaded work order, whether it was
                        // updated or inserted, inside this transaction.
                        UpdateIsSyncFlags(item.WorkOrderId);
                    }
                    // Part work order rows with a dash-prefixed partwo_id are cleared first.
                    connection.Query<PartWorkOrder>("delete from partwo WHERE partwo.partwo_id like '-%'");
                    foreach (var item in downloadList.PartWoList)
                    {
                        // Stored parts for the same work order are loaded, and the part row is
                        // matched among them.
                        List<PartWorkOrder> obj = connection.Table<PartWorkOrder>().Where(cc => cc.WorkOrderId == item.WorkOrderId).ToList();
                        if (obj != null && obj.Count > 0)
                        {
                            // A part row matches on PartWorkOrderId within its work order. A miss
                            // is inserted even when other parts of that work order exist.
                            PartWorkOrder selectedItem = obj.FirstOrDefault(cc => item.PartWorkOrderId == cc.PartWorkOrderId);
                            if (selectedItem != null)
                            {
                                // The stored local id is kept so the update writes over the
                                // matched part row.
                                item.PartWorkOrderLocalId = selectedItem.PartWorkOrderLocalId;
                                connection.Update(item);
                            }
                            else
                            {
                                connection.Insert(item);
                            }
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // Tester work order rows with a dash-prefixed testerwo_id are cleared first.
                    connection.Query<TesterWo>("delete from testerwo WHERE testerwo.testerwo_id like '-%'");
                    foreach (var item in downloadList.TesterWoList)
                    {
                        // Stored tester rows of the same work order are loaded, and the tester id
                        // is matched in memory.
                        List<TesterWo> obj = connection.Table<TesterWo>().Where(cc => cc.WorkOrderId == item.WorkOrderId).ToList();
                        if (obj != null && obj.Count > 0)
                        {
                            // A tester row matches on TesterWOId within its work order.
                            TesterWo selectedItem = obj.FirstOrDefault(cc => item.TesterWOId == cc.TesterWOId);
                            if (selectedItem != null)
                            {
                                // The stored local id is reused so the matched tester row is the
                                // one updated.
                                item.TesterWOLocalId = selectedItem.TesterWOLocalId;
                                connection.Update(item);
                            }
                            else
                            {
                                connection.Insert(item);
                            }
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    // attachWorder records each work order whose attachments have already been
                    // handled in this pass.
                    List<int> attachWorder = new List<int>();
                    // Attachment rows whose eqimg_id begins with '-' are cleared first.
                    connection.Query<WOAttachment>("delete from woimg WHERE woimg.eqimg_id like '-%'");
                    foreach (var item in downloadList.WoImgList)
                    {
                        // The work order's stored attachments are read before
                        // DeleteWorkOrderAttachment is called below.
                        List<WOAttachment> obj = connection.Table<WOAttachment>().Where(cc => cc.WorkOrderId == item.WorkOrderId).ToList();
                        if (obj != null && obj.Count > 0)
                        {
                            // DeleteWorkOrderAttachment runs at most once per work order in this
                            // pass. For example, three incoming attachments for work order 40 call
                            // it only for the first.
                            if (!attachWorder.Contains(item.WorkOrderId))
                            {
                                DeleteWorkOrderAttachment(item.WorkOrderId);
                                attachWorder.Add(item.WorkOrderId);
                            }
                            // An attachment matches on WOAttachmentId within the list read above.
                            WOAttachment selectedItem = obj.FirstOrDefault(cc => item.WOAttachmentId == cc.WOAttachmentId);
                            if (selectedItem != null)
                            {
                                // The stored local id is copied so the update addresses the
                                // matched attachment row.
                                item.WOAttachmentLocalId = selectedItem.WOAttachmentLocalId;
                                connection.Update(item);
                            }
                            else
                            {
                                connection.Insert(item);
                            }

                        }
                        else
                        {
                            // The work order id is recorded even on the insert path. Otherwise the
                            // second incoming attachment would find the first one just inserted
                            // and call DeleteWorkOrderAttachment for it.
                            attachWorder.Add(item.WorkOrderId);
                            connection.Insert(item);
                        }

                    }
                    // This cleanup tests eqinv_id, not the PM id, for the leading '-'.
                    connection.Query<MtSchedEqinvPm>("delete from mtschedeqinvpm WHERE mtschedeqinvpm.eqinv_id like '-%'");
                    foreach (var item in downloadList.MtSchedEqinvPm)
                    {
                        // PM schedule rows are matched on MtEqinvPmID alone, with no service-area
                        // condition.
                        MtSchedEqinvPm obj = connection.Table<MtSchedEqinvPm>().FirstOrDefault(cc => item.MtEqinvPmID == cc.MtEqinvPmID);
                        if (obj != null)
                        {
                            item.MtEqinvPmID = obj.MtEqinvPmID;
                            // A found PM row is updated with the downloaded values, and a miss is
                            // inserted below.
                            connection.Update(item);
                        }
                        else
                        {
                            connection.Insert(item);
                        }
                    }
                    //HistoryHour
                    connection.DeleteAll<Models.HistoryHourList>();
                    // History hours are not matched. Every stored row is deleted and the
                    // downloaded list inserted, so an empty list leaves the table empty.
                    connection.InsertAll(downloadList.HistoryHourList);
                    // The commit makes all merge writes visible at once, and it is reached only if
                    // every table merged without an exception.
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback undoes every merge write since BeginTransaction. Rows removed
                    // earlier by the delete list stay removed, and the error is then logged.
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }



            }
        }
    }
}
