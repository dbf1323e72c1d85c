/*
 * Answers the equipment screens from the local database: filtered and searched equipment lists,
 * one equipment with its images, and duplicate and existence checks on control and serial numbers.
 * It also inserts and updates equipment with its images, finds the contract covering an equipment
 * and the pending group work orders of a scanned one, and fills the lists behind the lookup
 * fields. Every method except InsertEqImages holds locker for its whole body while it queries
 * connection, so none of them overlap on it. Each of those methods catches its failures, hands
 * them to Constants.PrintErrorMessage and returns its result variable as it stands, which for most
 * is null or false. Insert and update each run in one transaction that also covers InsertEqImages.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALRIVIA.DL
{
    /// <summary>
    /// Equipment, barcode and control-number queries, and the lookups behind the equipment
    /// fields. Equipment created on the device gets a negative eqinv_id (one below the lowest id
    /// stored), so it never meets a server id, and is flagged IsLocallyCreated with isSynch = 1
    /// until it is uploaded.
    /// </summary>
    partial class EQ2Database
    {
        /// <summary>
        /// One VMEquipment per eqinv row, with the names of the rows its ids point at.
        /// </summary>
        // A lookup that the equipment has not got reads "NONE", as the equipment screens show and
        // test it.
        private const string EquipmentSelect = "SELECT e.eqinv_local_id AS EQInvLocalId, e.eqinv_id AS EQInvId, e.controlno AS ControlId, e.assetno AS AssetId, e.eqserial AS SerialId, e.gs1_udi AS GS1_UDI, " +
            "e.eqmodel_id AS ModelId, IFNULL(m.modelnum, 'NONE') AS ModelValue, e.vendm_id AS ManufacturerId, IFNULL(v.vendname, 'NONE') AS ManufacturerValue, e.eqtype_id AS EQTypeId, IFNULL(t.descr, 'NONE') AS EQTypeValue, " +
            "e.costcen_id AS DepartmentId, IFNULL(d.dptname, 'NONE') AS DepartmentValue, e.locatio_id AS LocationId, IFNULL(l.descr, 'NONE') AS LocationValue, e.eqdi_id AS DeviceInclusionId, IFNULL(di.descr, 'NONE') AS DeviceIncludsionValue, " +
            "e.vends_id AS SupplierId, IFNULL(s.vendname, 'NONE') AS SupplierValue, e.po_id AS POId, IFNULL(p.ponumber, 'NONE') AS POValue, e.employe_id AS AssignEnggId, IFNULL(emp.empname, 'NONE') AS AssignEnggValue, " +
            "e.last_inspection_date AS LastInspectionDateValue, e.eqrevision AS EquipmentRevision, e.ownership_id AS OwnershipID, IFNULL(o.ownership_descr, e.ownership) AS OwnershipValue, " +
            "e.eqwdate AS WarrantyDate, e.eqpdate AS PurchaseDate, e.eqtext AS EquipmentText, e.wonotes AS WorkOrderNotes, CAST(e.eqpcost AS TEXT) AS PurchaseCost, " +
            "e.eqsched AS ScheduledDate, e.startdate AS ServiceStartDate, e.eqsdate AS ServiceExpDate, e.schedby AS SchedBy, e.modelname AS ModelName, e.corp_id AS ServiceAreaId, " +
            "e.islocallycreated AS IsLocallyCreated, e.wosdate AS IssueDate, e.wostatus_id AS WOStatusId, e.wostatus AS WOStatus, e.empinit_id AS LaborInitialsId, e.empinit AS LaborInitials, " +
            "e.totaltime AS WOTotalTime, e.lwocreated AS isInspectionWOCreated, e.atext AS WoActionText " +
            "FROM eqinv e LEFT JOIN eqmodel m ON m.eqmodel_id = e.eqmodel_id LEFT JOIN vendors v ON v.vendors_id = e.vendm_id LEFT JOIN eqtype t ON t.eqtype_id = e.eqtype_id " +
            "LEFT JOIN costcen d ON d.costcen_id = e.costcen_id LEFT JOIN location l ON l.locatio_id = e.locatio_id LEFT JOIN eqdi di ON di.eqdi_id = e.eqdi_id " +
            "LEFT JOIN vendors s ON s.vendors_id = e.vends_id LEFT JOIN po p ON p.po_id = e.po_id LEFT JOIN employee emp ON emp.employe_id = e.employe_id " +
            "LEFT JOIN ownership o ON o.ownership_id = e.ownership_id ";

        #region Equipment

        /// <summary>
        /// Each clause adds its '?' placeholders and pushes the matching values onto args in the
        /// same order, so args lines up with the SQL. Example: ServiceAreaId 3, SearchPattern " ab
        /// " and PatternBy 0 give " AND e.corp_id = ? AND (e.controlno LIKE ? OR e.eqserial LIKE
        /// ?)" with args [3, "%ab%", "%ab%"]. A null filterCriteria throws on the first read, and
        /// the method returns null.
        /// </summary>
        internal List<VMEquipmentListing> GetEquipmentList(VMFilterCriteria filterCriteria)
        {
            lock (locker)
            {
                // Stays null when the query throws, so the caller gets null rather than an empty
                // list on failure.
                List<VMEquipmentListing> lstEquipment = null;
                try
                {
                    // ServiceAreaId 0 lists every area. PatternBy 1 searches the control number,
                    // 2 the serial number, anything else either of them.
                    var args = new List<object>();
                    // Starts empty because the query already opens with "WHERE 1 = 1", so each
                    // added clause can begin with AND.
                    string condition = string.Empty;
                    if (filterCriteria.ServiceAreaId > 0)
                    {
                        condition += " AND e.corp_id = ?";
                        args.Add(filterCriteria.ServiceAreaId);
                    }
                    if (!string.IsNullOrWhiteSpace(filterCriteria.SearchPattern))
                    {
                        // Trimmed and wrapped in % so LIKE matches the text anywhere in the
                        // column; a % or _ typed by the user still acts as a wildcard.
                        var pattern = "%" + filterCriteria.SearchPattern.Trim() + "%";
                        if (filterCriteria.PatternBy == 1)
                        {
                            condition += " AND e.controlno LIKE ?";
                            args.Add(pattern);
                        }
                        else if (filterCriteria.PatternBy == 2)
                        {
                            condition += " AND e.eqserial LIKE ?";
                            args.Add(pattern);
                        }
                        else
                        {
                            condition += " AND (e.controlno LIKE ? OR e.eqserial LIKE ?)";
                            args.Add(pattern);
                            // Added twice because this clause has two placeholders.
                            args.Add(pattern);
                        }
                    }
                    // Manufacturer and type are matched by name through the joined tables, not by
                    // id. Once this filter is set, equipment without a manufacturer row has a null
                    // v.vendname and drops out.
                    if (!string.IsNullOrWhiteSpace(filterCriteria.Manufacturer))
                    {
                        condition += " AND v.vendname LIKE ?";
                        args.Add("%" + filterCriteria.Manufacturer.Trim() + "%");
                    }
                    if (!string.IsNullOrWhiteSpace(filterCriteria.EquipmentType))
                    {
                        condition += " AND t.descr LIKE ?";
                        args.Add("%" + filterCriteria.EquipmentType.Trim() + "%");
                    }
                    // LEFT JOINs keep equipment whose manufacturer, type or area row is missing,
                    // with null names in those columns; rows are sorted by control number.
                    lstEquipment = connection.Query<VMEquipmentListing>("SELECT e.eqinv_id AS EqinvID, e.controlno AS ControlNo, e.assetno AS AssetNo, e.eqserial AS SerialNo, v.vendname AS Manufacturer, " +
                        "t.descr AS EqType, a.AreaName AS ServiceAreaName, e.islocallycreated AS IsLocallyCreated, e.isSynch AS IsSync FROM eqinv e " +
                        "LEFT JOIN vendors v ON v.vendors_id = e.vendm_id LEFT JOIN eqtype t ON t.eqtype_id = e.eqtype_id LEFT JOIN Areas a ON a.Id = e.corp_id " +
                        "WHERE 1 = 1" + condition + " ORDER BY e.controlno", args.ToArray());
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstEquipment;
            }
        }

        /// <summary>
        /// Reads the equipment through EquipmentSelect and then its EQImage rows by the same id.
        /// Images are read only when the row exists, so an unknown id returns null rather than an
        /// object with an empty list.
        /// </summary>
        internal VMEquipment GetEquipmentData(int eqinvID)
        {
            lock (locker)
            {
                VMEquipment objEquipment = null;
                try
                {
                    objEquipment = connection.Query<VMEquipment>(EquipmentSelect + "WHERE e.eqinv_id = ?", eqinvID).FirstOrDefault();
                    if (objEquipment != null)
                    {
                        objEquipment.EQAttachment = connection.Table<EQImage>().Where(c => c.EquipmentId == eqinvID).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objEquipment;
            }
        }

        /// <summary>
        /// Works like GetEquipmentData but by control number; when several rows share it, the first
        /// row the query returns is used, and its images are read by that row's EQInvId.
        /// </summary>
        internal VMEquipment GetEquipmentByControlno(string controlno)
        {
            lock (locker)
            {
                VMEquipment objEquipment = null;
                try
                {
                    objEquipment = connection.Query<VMEquipment>(EquipmentSelect + "WHERE e.controlno = ?", controlno).FirstOrDefault();
                    if (objEquipment != null)
                    {
                        var eqinvId = objEquipment.EQInvId;
                        objEquipment.EQAttachment = connection.Table<EQImage>().Where(c => c.EquipmentId == eqinvId).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objEquipment;
            }
        }

        /// <summary>
        /// An empty text or a 0 id leaves that filter out; the text matches the control or serial
        /// number anywhere in it.
        /// </summary>
        internal List<VMEquipment> GetEqInvSearcheResults(string controlNoOrSerial, int modelId, int venderId, int eqTypeId, int costcenId)
        {
            lock (locker)
            {
                List<VMEquipment> lstEquipment = null;
                try
                {
                    // Null text is treated as empty, so "? = ''" is true and the text filter is
                    // off.
                    var search = controlNoOrSerial ?? string.Empty;
                    // Each filter is bound twice, once to test for its off value and once to
                    // compare. Example: search "12" and modelId 7 give "'12' = ''" false, so the
                    // control or serial number must contain 12, and "7 = 0" false, so eqmodel_id
                    // must be 7. A venderId of 0 makes "0 = 0" true, so that filter is skipped.
                    lstEquipment = connection.Query<VMEquipment>(EquipmentSelect + "WHERE (? = '' OR e.controlno LIKE ? OR e.eqserial LIKE ?) AND (? = 0 OR e.eqmodel_id = ?) " +
                        "AND (? = 0 OR e.vendm_id = ?) AND (? = 0 OR e.eqtype_id = ?) AND (? = 0 OR e.costcen_id = ?) ORDER BY e.controlno",
                        search, "%" + search + "%", "%" + search + "%", modelId, modelId, venderId, venderId, eqTypeId, eqTypeId, costcenId, costcenId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstEquipment;
            }
        }

        /// <summary>
        /// Empty text when neither the control number nor the serial number is taken yet;
        /// otherwise the message the add screen shows. An empty serial is not checked.
        /// </summary>
        internal string GetValidationStatus(string controlNum, string serialNum)
        {
            lock (locker)
            {
                string result = null;
                try
                {
                    result = string.Empty;
                    // The control number is checked first; when it is taken, the serial number is
                    // not queried, so at most one message comes back. Both values are trimmed
                    // before the exact comparison, so " A1 " matches a stored "A1".
                    if (!string.IsNullOrWhiteSpace(controlNum) && connection.ExecuteScalar<int>("SELECT COUNT(*) FROM eqinv WHERE controlno = ?", controlNum.Trim()) > 0)
                    {
                        result = "Control number " + controlNum.Trim() + " already exists.";
                    }
                    else if (!string.IsNullOrWhiteSpace(serialNum) && connection.ExecuteScalar<int>("SELECT COUNT(*) FROM eqinv WHERE eqserial = ?", serialNum.Trim()) > 0)
                    {
                        result = "Serial number " + serialNum.Trim() + " already exists.";
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// True when any row has exactly this control number in any area; unlike
        /// GetValidationStatus, the value is not trimmed. An error gives false.
        /// </summary>
        internal bool IsEqSaved(string controlno)
        {
            lock (locker)
            {
                bool result = false;
                try
                {
                    result = connection.ExecuteScalar<int>("SELECT COUNT(*) FROM eqinv WHERE controlno = ?", controlno) > 0;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// Stores a new equipment made on the device with its images, in one transaction. The
        /// equipment takes the next negative id and, when the screen gave none, the selected
        /// service area; the images are tied to that id and marked for upload.
        /// </summary>
        internal string InsertEquipement(EquipmentInventory objEqinv, List<EQImage> lstAttachment)
        {
            lock (locker)
            {
                // Reports "success" or "failed" as text rather than a bool.
                string result = "failed";
                try
                {
                    // The lowest id is read and the row inserted inside one transaction and under
                    // locker, so no other method holding locker can insert between the read and
                    // the insert.
                    connection.BeginTransaction();
                    // IFNULL gives 0 for an empty table. Examples: lowest stored id 42 gives
                    // Math.Min(42, 0) - 1 = -1; lowest -5 gives -6; empty table gives -1.
                    var lowestId = connection.ExecuteScalar<int>("SELECT IFNULL(MIN(eqinv_id), 0) FROM eqinv");
                    // This and the assignments below change the caller's object, and they stay
                    // changed even when the transaction is rolled back.
                    objEqinv.EquipmentId = Math.Min(lowestId, 0) - 1;
                    // Done before the images are written, so InsertEqImages copies the chosen area
                    // onto each image too.
                    if (objEqinv.ServiceAreaId == 0)
                    {
                        objEqinv.ServiceAreaId = CorpId;
                    }
                    objEqinv.IsActive = true;
                    objEqinv.IsLocallyCreated = true;
                    objEqinv.IsSynch = 1;
                    // A null or empty list leaves the flag false.
                    objEqinv.IsAttachment = lstAttachment != null && lstAttachment.Count > 0;
                    connection.Insert(objEqinv);
                    // Runs inside the same transaction, so a failing image insert rolls back the
                    // equipment row as well.
                    InsertEqImages(objEqinv, lstAttachment);
                    connection.Commit();
                    result = "success";
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// Writes the fields of the update screen to the stored row (found by eqinv_id), in the
        /// selected service area when the screen gave none, and marks it for upload; the other
        /// columns keep their values. Images not stored yet (local id 0)
        /// are added. False when no row has that id.
        /// </summary>
        internal bool UpdateEquipment(EquipmentInventory objEquipment, List<EQImage> objAttachment)
        {
            lock (locker)
            {
                bool result = false;
                try
                {
                    // The transaction covers the row update, the is_attachment flag and the image
                    // inserts, so a failure in any of them undoes all three.
                    connection.BeginTransaction();
                    // Changes the caller's object, which keeps CorpId even if the update is rolled
                    // back.
                    if (objEquipment.ServiceAreaId == 0)
                    {
                        objEquipment.ServiceAreaId = CorpId;
                    }
                    // The values follow the SET list one to one, with EquipmentId last for the
                    // WHERE; a new column needs its value at the same position.
                    var rows = connection.Execute("UPDATE eqinv SET controlno = ?, eqserial = ?, assetno = ?, gs1_udi = ?, modelname = ?, eqmodel_id = ?, vendm_id = ?, eqtype_id = ?, " +
                        "costcen_id = ?, locatio_id = ?, eqdi_id = ?, ownership_id = ?, ownership = ?, vends_id = ?, eqrevision = ?, eqpcost = ?, po_id = ?, wonotes = ?, eqtext = ?, " +
                        "corp_id = ?, employe_id = ?, schedby = ?, eqwdate = ?, eqsdate = ?, eqsched = ?, eqpdate = ?, startdate = ?, lwocreated = ?, empinit = ?, empinit_id = ?, " +
                        "totaltime = ?, wosdate = ?, wostatus_id = ?, wostatus = ?, atext = ?, isSynch = 1 WHERE eqinv_id = ?",
                        objEquipment.ControlNumber, objEquipment.EquipmentSerial, objEquipment.AssetNumber, objEquipment.Gs1Udi, objEquipment.ModelName, objEquipment.EquipmentModelId,
                        objEquipment.VenderManufacturerId, objEquipment.EquipmentTypeId, objEquipment.DepartmentId, objEquipment.LocationId, objEquipment.EquipmentDeviceInvId,
                        objEquipment.OwnershipID, objEquipment.Ownership, objEquipment.VendorSupplierId, objEquipment.EquipmentRevision, objEquipment.EquipmentPurchaseCost,
                        objEquipment.POId, objEquipment.WONotes, objEquipment.EquipmentText, objEquipment.ServiceAreaId, objEquipment.EmployeeId, objEquipment.ScheduleBy,
                        objEquipment.EquipmentWarrantyDate, objEquipment.EquipmentServiceDate, objEquipment.EquipmentSchedule, objEquipment.EquipmentPurchaseDate,
                        objEquipment.StartDate, objEquipment.isInspectionWOCreated, objEquipment.LaborInitials, objEquipment.LaborInitialsId, objEquipment.WOTotalTime,
                        objEquipment.IssueDate, objEquipment.WOStatusId, objEquipment.WOStatus, objEquipment.WoActionText, objEquipment.EquipmentId);
                    // rows is 0 when no row has that id; then no image is stored, and the
                    // transaction commits with nothing changed.
                    if (rows > 0)
                    {
                        // Attachments with local id 0 are the new ones; images already stored are
                        // skipped, so sending the full list again does not duplicate them. A null
                        // list gives null here.
                        var lstNew = objAttachment?.Where(c => c.EQImageLocalId == 0).ToList();
                        if (lstNew != null && lstNew.Count > 0)
                        {
                            // Set only when new images arrive; otherwise the stored flag keeps its
                            // value.
                            connection.Execute("UPDATE eqinv SET is_attachment = 1 WHERE eqinv_id = ?", objEquipment.EquipmentId);
                            InsertEqImages(objEquipment, lstNew);
                        }
                        result = true;
                    }
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// Runs inside the caller's lock and transaction.
        /// </summary>
        private void InsertEqImages(EquipmentInventory objEqinv, List<EQImage> lstAttachment)
        {
            // A null list adds nothing; an empty list simply loops zero times.
            if (lstAttachment == null)
            {
                return;
            }
            foreach (var item in lstAttachment)
            {
                // The caller's EQImage objects are changed in place to carry the equipment's id,
                // area, model and type before each insert. An insert exception is not caught here
                // but propagates to the caller, which rolls back.
                item.EquipmentId = objEqinv.EquipmentId;
                item.ServiceAreaId = objEqinv.ServiceAreaId;
                item.EquipmentModelId = objEqinv.EquipmentModelId;
                item.EqTypeId = objEqinv.EquipmentTypeId;
                item.IsSync = true;
                connection.Insert(item);
            }
        }

        /// <summary>
        /// Only the rows for CorpId are returned; an area with no configuration gives an empty
        /// list, and an error gives null.
        /// </summary>
        internal List<EquipmentRequired> GetEquipmentRequiredFields()
        {
            lock (locker)
            {
                List<EquipmentRequired> lstRequired = null;
                try
                {
                    lstRequired = connection.Query<EquipmentRequired>("SELECT * FROM eqrequired WHERE corp_id = ?", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstRequired;
            }
        }

        /// <summary>
        /// The texts offered for the action text of the inspection work order that the add screen
        /// can create, so they are the work-order texts of the selected service area.
        /// </summary>
        internal List<DEFText> GetEQDefaultText()
        {
            lock (locker)
            {
                List<DEFText> lstText = null;
                try
                {
                    // Only active texts, sorted by textname.
                    lstText = connection.Query<DEFText>("SELECT * FROM deftext WHERE active = 1 AND corp_id = ? AND module = ? ORDER BY textname", CorpId, "WO");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstText;
            }
        }

        /// <summary>
        /// The contract that covers the equipment with this control number (through eqcontract).
        /// </summary>
        internal Contract GetServiceDate(string ControlNo)
        {
            lock (locker)
            {
                Contract objContract = null;
                try
                {
                    // When several contracts cover the equipment, the one with the latest contrend
                    // is returned; null when none does. Because the match is by control number,
                    // contracts of every eqinv row sharing that number are considered.
                    objContract = connection.Query<Contract>("SELECT c.* FROM contract c INNER JOIN eqcontract ec ON ec.contrac_id = c.contrac_id INNER JOIN eqinv e ON e.eqinv_id = ec.eqinv_id " +
                        "WHERE e.controlno = ? ORDER BY c.contrend DESC", ControlNo).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objContract;
            }
        }

        #endregion Equipment

        #region Equipment lookups

        /// <summary>
        /// With an equipment id, the type of that equipment; with 0, every active type of the
        /// selected service area.
        /// </summary>
        internal List<EquipmentType> GetEquipmenttype(int _eqID = 0)
        {
            lock (locker)
            {
                List<EquipmentType> lstType = null;
                try
                {
                    // 0 is the "all" value. The by-id branch joins through eqinv and has no active
                    // or area filter, so an inactive type still comes back, while an unknown id or
                    // an equipment without a type gives an empty list.
                    if (_eqID == 0)
                    {
                        lstType = connection.Query<EquipmentType>("SELECT * FROM eqtype WHERE active = 1 AND corp_id = ? ORDER BY descr", CorpId);
                    }
                    else
                    {
                        lstType = connection.Query<EquipmentType>("SELECT t.* FROM eqtype t INNER JOIN eqinv e ON e.eqtype_id = t.eqtype_id WHERE e.eqinv_id = ?", _eqID);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstType;
            }
        }

        /// <summary>
        /// A call with one int argument resolves to the optional-parameter overload above; this one
        /// takes a page index and search text.
        /// </summary>
        internal List<EquipmentType> GetEquipmenttype(int pageIndex, string search)
        {
            lock (locker)
            {
                List<EquipmentType> lstType = null;
                try
                {
                    // The base query already limits the rows to CorpId and active types;
                    // GetLookupPage gets "descr" twice, the page index, the search text and CorpId
                    // as the last argument.
                    lstType = GetLookupPage<EquipmentType>("SELECT * FROM eqtype WHERE corp_id = ? AND active = 1", "descr", "descr", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstType;
            }
        }

        internal EquipmentType GetEQTypeById(int eqtypeId)
        {
            lock (locker)
            {
                EquipmentType objType = null;
                try
                {
                    // Null when no type has this id; inactive types and other areas are included.
                    objType = connection.Table<EquipmentType>().Where(c => c.EquipmentTypeId == eqtypeId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objType;
            }
        }

        /// <summary>
        /// With a model id, that model; with 0, every active model of the selected service area.
        /// </summary>
        internal List<EquipmentModel> GetModelList(int _eqModelId = 0)
        {
            lock (locker)
            {
                List<EquipmentModel> lstModel = null;
                try
                {
                    // The by-id branch has no active or area filter, so a model chosen earlier
                    // still loads after it is deactivated.
                    if (_eqModelId == 0)
                    {
                        lstModel = connection.Query<EquipmentModel>("SELECT * FROM eqmodel WHERE active = 1 AND corp_id = ? ORDER BY modelnum", CorpId);
                    }
                    else
                    {
                        lstModel = connection.Query<EquipmentModel>("SELECT * FROM eqmodel WHERE eqmodel_id = ?", _eqModelId);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstModel;
            }
        }

        internal List<EquipmentModel> GetModelList(int pageIndex, string search)
        {
            lock (locker)
            {
                List<EquipmentModel> lstModel = null;
                try
                {
                    // Same paging call as the type lookup, with "modelnum" as the column name and
                    // CorpId as the last argument.
                    lstModel = GetLookupPage<EquipmentModel>("SELECT * FROM eqmodel WHERE corp_id = ? AND active = 1", "modelnum", "modelnum", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstModel;
            }
        }

        /// <summary>
        /// The model's name with the type and manufacturer it fixes; null for an unknown model.
        /// </summary>
        internal VMEQModelReference GetModelReferenceById(int modelId)
        {
            lock (locker)
            {
                VMEQModelReference objReference = null;
                try
                {
                    // LEFT JOINs keep the model when its type or vendor row is missing, and those
                    // names then come back null; null means no model has the id.
                    objReference = connection.Query<VMEQModelReference>("SELECT m.modelname AS EqModelName, m.eqtype_id AS EQTypeId, t.descr AS EQTypeName, m.vendors_id AS ManufaturerId, " +
                        "v.vendname AS ManufaturerName FROM eqmodel m LEFT JOIN eqtype t ON t.eqtype_id = m.eqtype_id LEFT JOIN vendors v ON v.vendors_id = m.vendors_id WHERE m.eqmodel_id = ?", modelId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objReference;
            }
        }

        /// <summary>
        /// With a vendor id, that vendor; with 0, every active vendor of the selected service area.
        /// </summary>
        internal List<Vendors> GetManufacturerList(int _vendorId = 0)
        {
            lock (locker)
            {
                List<Vendors> lstVendor = null;
                try
                {
                    // The by-id branch has no active or area filter, so a vendor chosen earlier
                    // still resolves after it is deactivated or when it belongs to another area.
                    if (_vendorId == 0)
                    {
                        lstVendor = connection.Query<Vendors>("SELECT * FROM vendors WHERE active = 1 AND corp_id = ? ORDER BY vendname", CorpId);
                    }
                    else
                    {
                        lstVendor = connection.Query<Vendors>("SELECT * FROM vendors WHERE vendors_id = ?", _vendorId);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstVendor;
            }
        }

        internal List<Vendors> GetManufacturerList(int pageIndex, string search)
        {
            lock (locker)
            {
                List<Vendors> lstVendor = null;
                try
                {
                    // Same paging call as the type lookup, with "vendname" as the column name.
                    lstVendor = GetLookupPage<Vendors>("SELECT * FROM vendors WHERE corp_id = ? AND active = 1", "vendname", "vendname", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstVendor;
            }
        }

        internal Vendors GetVendorById(int vendorId)
        {
            lock (locker)
            {
                Vendors objVendor = null;
                try
                {
                    // Null when no vendor has this id; active flag and area are not checked.
                    objVendor = connection.Table<Vendors>().Where(c => c.VendorsId == vendorId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objVendor;
            }
        }

        /// <summary>
        /// With an id, that device inclusion; with 0, every active one of the selected service
        /// area.
        /// </summary>
        internal List<EqDeviceInclusion> GetDeviceInclusionList(int _deviceInclusionId)
        {
            // No default value here, so callers pass 0 explicitly to get the whole list; the by-id
            // branch ignores active and area.
            lock (locker)
            {
                List<EqDeviceInclusion> lstInclusion = null;
                try
                {
                    if (_deviceInclusionId == 0)
                    {
                        lstInclusion = connection.Query<EqDeviceInclusion>("SELECT * FROM eqdi WHERE active = 1 AND corp_id = ? ORDER BY descr", CorpId);
                    }
                    else
                    {
                        lstInclusion = connection.Query<EqDeviceInclusion>("SELECT * FROM eqdi WHERE eqdi_id = ?", _deviceInclusionId);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstInclusion;
            }
        }

        internal List<EqDeviceInclusion> GetDeviceInclusionList(int pageIndex, string search)
        {
            lock (locker)
            {
                List<EqDeviceInclusion> lstInclusion = null;
                try
                {
                    lstInclusion = GetLookupPage<EqDeviceInclusion>("SELECT * FROM eqdi WHERE corp_id = ? AND active = 1", "descr", "descr", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstInclusion;
            }
        }

        /// <summary>
        /// Ownership has only the paged form, with "ownership_descr" as the column name.
        /// </summary>
        internal List<OwnerShip> GetOwnerShipList(int pageIndex, string search)
        {
            lock (locker)
            {
                List<OwnerShip> lstOwnerShip = null;
                try
                {
                    lstOwnerShip = GetLookupPage<OwnerShip>("SELECT * FROM ownership WHERE corp_id = ? AND active = 1", "ownership_descr", "ownership_descr", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstOwnerShip;
            }
        }

        #endregion Equipment lookups

        #region Barcode

        /// <summary>
        /// The same count as IsEqSaved; true when the control number exists in any area, false also
        /// on error.
        /// </summary>
        internal bool SearchBarcodeControlNo(string barcodeNumber)
        {
            lock (locker)
            {
                bool result = false;
                try
                {
                    result = connection.ExecuteScalar<int>("SELECT COUNT(*) FROM eqinv WHERE controlno = ?", barcodeNumber) > 0;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// The equipment with this control number, preferring the selected service area.
        /// </summary>
        internal EquipmentInventory CheckBarcodeNumber(string barcodeNumber)
        {
            lock (locker)
            {
                EquipmentInventory objEquipment = null;
                try
                {
                    // "corp_id = ?" evaluates to 1 for rows in CorpId and 0 for the rest, so DESC
                    // puts the selected area's row first. When no row is in that area, the first
                    // row from another area is returned; null when none match.
                    objEquipment = connection.Query<EquipmentInventory>("SELECT * FROM eqinv WHERE controlno = ? ORDER BY corp_id = ? DESC", barcodeNumber, CorpId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objEquipment;
            }
        }

        /// <summary>
        /// Every equipment with this control number in service area id; id 0 searches all areas.
        /// </summary>
        internal List<EquipmentInventory> CheckBarcodeNumberM(string barcodeNumber, int id)
        {
            lock (locker)
            {
                List<EquipmentInventory> lstEquipment = null;
                try
                {
                    // id is bound twice: "? = 0" turns the area filter off for 0, otherwise
                    // corp_id must equal id. Example: id 0 gives every area, id 2 gives only
                    // corp_id 2.
                    lstEquipment = connection.Query<EquipmentInventory>("SELECT * FROM eqinv WHERE controlno = ? AND (? = 0 OR corp_id = ?)", barcodeNumber, id, id);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstEquipment;
            }
        }

        /// <summary>
        /// Group rows of the still pending work orders (status not marked lnotpending) of the
        /// scanned equipment, found by its id or its control number.
        /// </summary>
        internal List<GroupWorkOrder> CheckWorkOrderInGroupwo(string barcodeNumber, string eqinv_id)
        {
            lock (locker)
            {
                List<GroupWorkOrder> lstGroupWO = null;
                try
                {
                    // The id is compared as text against the cast column, so "-3" matches local
                    // equipment -3. A null id becomes '', which no cast id equals, so only the
                    // control number can match. IFNULL counts a work order with no wostat row or a
                    // null lnotpending as pending. The inner joins drop group rows whose equipment
                    // or work order row is missing.
                    lstGroupWO = connection.Query<GroupWorkOrder>("SELECT g.* FROM groupwo g INNER JOIN eqinv e ON e.eqinv_id = g.eqinv_id INNER JOIN workord w ON w.workord_id = g.workord_id " +
                        "LEFT JOIN wostat s ON s.wostat_id = w.wostat_id WHERE (CAST(g.eqinv_id AS TEXT) = ? OR e.controlno = ?) AND IFNULL(s.lnotpending, 0) = 0",
                        eqinv_id ?? string.Empty, barcodeNumber);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstGroupWO;
            }
        }

        #endregion Barcode
    }
}
