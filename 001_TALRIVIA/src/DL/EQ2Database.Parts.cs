/*
 * Reads the parts catalogue and writes the parts, part requests and requisitions recorded against
 * work orders through the local database connection. Every method holds locker for its whole body,
 * so calls from different threads run one at a time. Each method catches its own exceptions,
 * prints them and returns a failure value ("failed", -1, false or null) instead of throwing. A
 * request, requisition or requisition part is stored in two steps: an insert that fills its local
 * key, then an update that copies that key into its id. Parts added later must carry that returned
 * id, because the reads join children to their header on it. The two update methods each run in
 * one transaction; they rewrite a child that already has a stored id and insert one that has none.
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
    /// Parts, parts on work orders, part requests and requisitions. These requests, requisitions
    /// and requisition parts are only made on the device and uploaded, never downloaded, so each
    /// takes its local key as its server id, which its child rows carry and the upload reads.
    /// </summary>
    partial class EQ2Database
    {
        #region Parts

        /// <summary>
        /// Returns the active parts of the selected area (CorpId), sorted by part number. When the
        /// query throws, the result is null rather than an empty list, so callers must test for
        /// null.
        /// </summary>
        internal List<Parts> GetPartList()
        {
            lock (locker)
            {
                List<Parts> lstParts = null;
                try
                {
                    lstParts = connection.Query<Parts>("SELECT * FROM parts WHERE active = 1 AND corp_id = ? ORDER BY partnum", CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstParts;
            }
        }

        /// <summary>
        /// Finds one part by id with no area or active filter, so an inactive part is still
        /// returned. Returns null when the id is absent or the read fails.
        /// </summary>
        internal Parts GetPartList(int _PartId)
        {
            lock (locker)
            {
                Parts objPart = null;
                try
                {
                    objPart = connection.Table<Parts>().Where(c => c.PartsId == _PartId).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objPart;
            }
        }

        /// <summary>
        /// Returns one page of active parts of the selected area for a lookup list. GetLookupPage
        /// receives the base query with CorpId as its parameter, partnum for both of its column
        /// arguments, and the page index and search text as given.
        /// </summary>
        internal List<Parts> GetPartList(int pageIndex, string search)
        {
            lock (locker)
            {
                List<Parts> lstParts = null;
                try
                {
                    lstParts = GetLookupPage<Parts>("SELECT * FROM parts WHERE corp_id = ? AND active = 1", "partnum", "partnum", pageIndex, search, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstParts;
            }
        }

        /// <summary>
        /// Does the same lookup as GetPartList(int): the part with this PartsId, or null.
        /// </summary>
        internal Parts GetAddPartsDetails(int partNO)
        {
            lock (locker)
            {
                Parts objPart = null;
                try
                {
                    objPart = connection.Table<Parts>().Where(c => c.PartsId == partNO).FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objPart;
            }
        }

        /// <summary>
        /// Inserts the part row exactly as given, with none of the request or upload flags that
        /// InsertPartRequest sets. Returns "success" only when the insert returns without throwing.
        /// </summary>
        internal string InsertAddPart(PartWorkOrder partData)
        {
            lock (locker)
            {
                string result = "failed";
                try
                {
                    connection.Insert(partData);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// A part the employee asks for on the work order, stored as a partwo row marked as a
        /// request.
        /// </summary>
        internal string InsertPartRequest(PartWorkOrder partwo, int empID)
        {
            lock (locker)
            {
                string result = "failed";
                try
                {
                    // Both flags are set on the caller's own object before the insert. The stored
                    // row is therefore marked as a request and as waiting for upload, and the
                    // caller sees the same values afterwards.
                    partwo.IsPartRequest = true;
                    partwo.IsSynch = true;
                    connection.Insert(partwo);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// Deletes every partwo row of the work order, part requests included, since both kinds
        /// share the table. Nothing reports whether any row was there.
        /// </summary>
        internal void DeletePartWO(int wOID)
        {
            lock (locker)
            {
                try
                {
                    connection.Execute("DELETE FROM partwo WHERE workord_id = ?", wOID);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Returns the same object it was given, so after a successful insert the caller can read
        /// the local key that the insert fills in. When the insert throws, the object still comes
        /// back, paired with "failed".
        /// </summary>
        internal (string, PartWorkOrder) InsertPartWorkOrder(PartWorkOrder objPartWo)
        {
            lock (locker)
            {
                string result = "failed";
                try
                {
                    connection.Insert(objPartWo);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return (result, objPartWo);
            }
        }

        /// <summary>
        /// runInTransaction: all rows or none.
        /// </summary>
        internal string InsertPartWorkOrder(List<PartWorkOrder> lstPartWO, bool runInTransaction)
        {
            lock (locker)
            {
                string result = "failed";
                try
                {
                    // Only with runInTransaction true is the batch all or none. With false, a
                    // throw part-way can leave the earlier rows stored while the result is still
                    // "failed".
                    connection.InsertAll(lstPartWO, runInTransaction);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        #endregion Parts

        #region Part requests

        /// <summary>
        /// Returns one page of request types of the selected area for a lookup, with reqtype given
        /// for both column arguments. Unlike the parts lookup there is no active filter, so
        /// inactive types are listed too.
        /// </summary>
        internal List<PartRequestType> GetRequestType(int index, string searchText)
        {
            lock (locker)
            {
                List<PartRequestType> lstType = null;
                try
                {
                    lstType = GetLookupPage<PartRequestType>("SELECT * FROM ptreqtype WHERE corp_id = ?", "reqtype", "reqtype", index, searchText, CorpId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstType;
            }
        }

        /// <summary>
        /// Stores the request header under the local key as its ptreq_id and returns that id, or -1
        /// when the insert fails.
        /// </summary>
        internal int InsertPartRequestWO(PtRequest ptRequest, int assignID)
        {
            lock (locker)
            {
                int result = -1;
                try
                {
                    // The insert fills PtRequestLocalID; copying it into PtRequestID and updating
                    // makes the two equal, e.g. local key 12 gives ptreq_id 12. If the update
                    // throws after the insert, the row stays stored but -1 is returned.
                    connection.Insert(ptRequest);
                    ptRequest.PtRequestID = ptRequest.PtRequestLocalID;
                    connection.Update(ptRequest);
                    result = ptRequest.PtRequestID;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// The caller must set PtRequestID to the id that InsertPartRequestWO returned, because
        /// GetPartRequestList finds a request's parts by that value.
        /// </summary>
        internal string InsertRequestParts(PtRequestParts ptRequestParts)
        {
            lock (locker)
            {
                string result = "failed";
                try
                {
                    connection.Insert(ptRequestParts);
                    result = "success";
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// The latest request of the work order (of the equipment, when one is given) with its
        /// parts; null when there is none.
        /// </summary>
        internal VMPartRequest GetPartRequestList(int woId, int equipmentID)
        {
            lock (locker)
            {
                VMPartRequest objRequest = null;
                try
                {
                    // An equipmentID of 0 makes "? = 0" true, so a request for any equipment
                    // matches; otherwise only requests for that equipment count. Sorting by local
                    // key descending picks the newest: of requests with local keys 5 and 9, the
                    // one with 9 is returned.
                    var ptRequest = connection.Query<PtRequest>("SELECT * FROM ptrequest WHERE workord_id = ? AND (? = 0 OR eqinv_id = ?) ORDER BY ptrequest_local_id DESC",
                        woId, equipmentID, equipmentID).FirstOrDefault();
                    if (ptRequest != null)
                    {
                        // A request type missing from ptreqtype leaves RequestType null rather
                        // than failing the read.
                        var requestType = connection.Table<PartRequestType>().Where(c => c.ReqTypeId == ptRequest.RequestTypeID).FirstOrDefault();
                        // Parts are matched on PtRequestID, the copied key, and ToList runs that
                        // query before the Select, so the mapping to VMAddPart happens in memory.
                        // PtReqListID receives each part's local key, which UpdatePartRequestOrder
                        // uses to tell stored parts from new ones. IsSaved marks them as already
                        // stored.
                        objRequest = new VMPartRequest
                        {
                            PtRequestLocalID = ptRequest.PtRequestLocalID,
                            PtRequestID = ptRequest.PtRequestID,
                            WOID = ptRequest.WorkOrderID,
                            EquipmentID = ptRequest.EquipmentID,
                            Department = ptRequest.DepartmentID,
                            DepartmentName = ptRequest.DepartmentName,
                            Requester = ptRequest.RequesterID,
                            RequesterName = ptRequest.Requester,
                            Email = ptRequest.RequesterEmail,
                            Phone = ptRequest.RequesterPhone,
                            RequestDate = ptRequest.RequestDate,
                            RequestTypeID = ptRequest.RequestTypeID,
                            RequestType = requestType?.ReqType,
                            PRNotes = ptRequest.CNotes,
                            ServiceAreaID = ptRequest.ServiceAreaID,
                            IsIssueRequisition = ptRequest.IsIssueRequisition,
                            AddPartList = connection.Table<PtRequestParts>().Where(c => c.PtRequestID == ptRequest.PtRequestID).ToList().Select(c => new VMAddPart
                            {
                                PtReqListID = c.RequestListLocalID,
                                PartNo = c.PartsId,
                                PartNumber = c.PartNumber,
                                Manufacturer = c.Manufacturer,
                                Description = c.Description,
                                Quantity = c.Quantiy,
                                Notes = c.CNotes,
                                ServiceAreaID = c.ServiceAreaID,
                                IsSaved = true
                            }).ToList()
                        };
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objRequest;
            }
        }

        /// <summary>
        /// Writes the header fields back to the request (by its local id) and its parts: a part
        /// with a PtReqListID is updated, one without is added. Returns the number of request rows
        /// changed, or -1 when the write fails.
        /// </summary>
        internal int UpdatePartRequestOrder(VMPartRequest partwo)
        {
            lock (locker)
            {
                int result = -1;
                try
                {
                    // The header update and every part write share one transaction, so a throw
                    // anywhere rolls all of them back and the method returns -1.
                    connection.BeginTransaction();
                    result = connection.Execute("UPDATE ptrequest SET department_id = ?, dptname = ?, requester = ?, requester_id = ?, reqemail = ?, reqphone = ?, reqdate = ?, " +
                        "reqtype_id = ?, cnotes = ?, eqinv_id = ?, is_issue_requisition = ? WHERE ptrequest_local_id = ?",
                        partwo.Department, partwo.DepartmentName, partwo.RequesterName, partwo.Requester, partwo.Email, partwo.Phone, partwo.RequestDate,
                        partwo.RequestTypeID, partwo.PRNotes, partwo.EquipmentID, partwo.IsIssueRequisition, partwo.PtRequestLocalID);
                    // Execute returns the number of request rows changed. A result of 0 means no
                    // request has this local key: no part is touched, the empty transaction is
                    // still committed, and 0 is returned.
                    if (result > 0 && partwo.AddPartList != null)
                    {
                        // New parts need the header's ptreq_id, not its local key, so that
                        // GetPartRequestList finds them under this request.
                        var ptRequestID = connection.ExecuteScalar<int>("SELECT ptreq_id FROM ptrequest WHERE ptrequest_local_id = ?", partwo.PtRequestLocalID);
                        foreach (var part in partwo.AddPartList)
                        {
                            // A nonzero PtReqListID is the part's local key as filled by
                            // GetPartRequestList, so the row is rewritten in place and its stored
                            // service area is left as it was.
                            if (part.PtReqListID != 0)
                            {
                                connection.Execute("UPDATE ptreqparts SET parts_id = ?, partnum = ?, manufacturer = ?, descr = ?, qty = ?, cnotes = ? WHERE ptreqparts_local_id = ?",
                                    part.PartNo, part.PartNumber, part.Manufacturer, part.Description, part.Quantity, part.Notes, part.PtReqListID);
                            }
                            else
                            {
                                // A part added in the form takes the header's ptreq_id and the
                                // header's ServiceAreaID rather than any area of its own.
                                connection.Insert(new PtRequestParts
                                {
                                    PtRequestID = ptRequestID,
                                    PartsId = part.PartNo,
                                    PartNumber = part.PartNumber,
                                    Manufacturer = part.Manufacturer,
                                    Description = part.Description,
                                    Quantiy = part.Quantity,
                                    CNotes = part.Notes,
                                    ServiceAreaID = partwo.ServiceAreaID
                                });
                            }
                        }
                    }
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    result = -1;
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        #endregion Part requests

        #region Requisitions

        /// <summary>
        /// Stores the requisition header under the local key as its ptrequi_id and returns that id,
        /// or -1 when the insert fails.
        /// </summary>
        internal int InsertPartRequisition(PartRequisition ptRequest)
        {
            lock (locker)
            {
                int result = -1;
                try
                {
                    // An area of 0 is replaced by the selected area (CorpId) before the
                    // requisition is stored.
                    if (ptRequest.ServiceAreaID == 0)
                    {
                        ptRequest.ServiceAreaID = CorpId;
                    }
                    // As with requests, the insert fills the local key and the update copies it
                    // into ptrequi_id, e.g. local key 4 gives id 4. If either step throws, -1 is
                    // returned, though after a failed update the inserted row remains.
                    connection.Insert(ptRequest);
                    ptRequest.PartRequisitionID = ptRequest.PartRequisitionLocalID;
                    connection.Update(ptRequest);
                    result = ptRequest.PartRequisitionID;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// Stores a requisition part under the local key as its requipt_id and returns that id, or -1
        /// when the insert fails.
        /// </summary>
        internal int InsertPtRequisitionParts(PtRequisitionParts ptRequestParts)
        {
            lock (locker)
            {
                int result = -1;
                try
                {
                    // A requisition part with no area gets CorpId, the same fallback as the
                    // header.
                    if (ptRequestParts.ServiceAreaID == 0)
                    {
                        ptRequestParts.ServiceAreaID = CorpId;
                    }
                    // After these two writes the part's requipt_id equals its local key, which
                    // UpdatePartRequisition relies on when it rewrites parts by requipt_id.
                    connection.Insert(ptRequestParts);
                    ptRequestParts.RequisitionPartsID = ptRequestParts.RequisitionPartsLocalID;
                    connection.Update(ptRequestParts);
                    result = ptRequestParts.RequisitionPartsID;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// One ptreqlinker row per requisition part id in ptReqID, each pointing at ptReqPartsID.
        /// </summary>
        internal bool UpdatePtReqLinker(List<int> ptReqID, int ptReqPartsID)
        {
            lock (locker)
            {
                bool result = false;
                try
                {
                    // InsertAll runs with its transaction flag set, so either every linker row is
                    // stored or none is. An empty list stores nothing and still returns true.
                    // Every row gets CorpId as its area, whatever the area of the part.
                    connection.InsertAll(ptReqID.Select(c => new PtRequestLinker
                    {
                        RequisitionPartsID = c,
                        RequestListID = ptReqPartsID,
                        ServiceAreaID = CorpId
                    }), true);
                    result = true;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        /// <summary>
        /// The requisition of part request ptRequisitionID (the id PartRequestManager stores as
        /// its ptreq_id) with its parts, supplier and PO; null when there is none.
        /// </summary>
        internal VMIssueRequisition GetIssueRequisitonList(int ptRequisitionID, int equipmentID)
        {
            lock (locker)
            {
                VMIssueRequisition objRequisition = null;
                try
                {
                    // The lookup is by part request id, so if several requisitions share one
                    // request, only the one FirstOrDefault meets is used.
                    var requisition = connection.Table<PartRequisition>().Where(c => c.PtRequestID == ptRequisitionID).FirstOrDefault();
                    if (requisition != null)
                    {
                        // A missing supplier, PO or request row leaves the matching name fields
                        // null and WorkOrderID 0 rather than failing the read.
                        var supplier = connection.Table<Vendors>().Where(c => c.VendorsId == requisition.Supplier).FirstOrDefault();
                        var po = connection.Table<PO>().Where(c => c.POId == requisition.POID).FirstOrDefault();
                        var ptRequest = connection.Table<PtRequest>().Where(c => c.PtRequestID == requisition.PtRequestID).FirstOrDefault();
                        // Both PartRequisitionID and PRID carry the part request id, which is the
                        // key UpdatePartRequisition looks the requisition up by. The parts, by
                        // contrast, are matched on the requisition's own ptrequi_id and keep their
                        // requipt_id, so saved parts are later rewritten rather than added again.
                        objRequisition = new VMIssueRequisition
                        {
                            PartRequisitionID = requisition.PtRequestID,
                            PRID = requisition.PtRequestID,
                            WorkOrderID = ptRequest != null ? ptRequest.WorkOrderID : 0,
                            RequisitionDate = requisition.RequisitionDate,
                            SupplierID = requisition.Supplier,
                            Supplier = supplier?.VendorName,
                            IsCompleted = requisition.IsCompleted,
                            IsPORequired = requisition.IsPORequired,
                            POID = requisition.POID,
                            PO = po?.PONumber,
                            OrderedDate = requisition.OrderedDate,
                            ExpDeliveryDate = requisition.ExpDeliveryDate,
                            OrderReferenceNo = requisition.OrderReferenceNo,
                            InvoiceDate = requisition.InvoiceDate,
                            InvoiceNo = requisition.InvoiceNo,
                            Notes = requisition.Notes,
                            ShippingCharges = requisition.ShippingCharges,
                            OtherCharges = requisition.OtherCharges,
                            InvoiceTotal = requisition.InvoiceTotal,
                            ServiceAreaID = requisition.ServiceAreaID,
                            LocationID = requisition.LocationID,
                            IsOrdered = requisition.IsOrdered,
                            LstRequisitionParts = connection.Table<PtRequisitionParts>().Where(c => c.PTRequisitionID == requisition.PartRequisitionID).ToList().Select(c => new VMAddPart
                            {
                                RequisitionPartsID = c.RequisitionPartsID,
                                CatalogNumber = c.CatalogNumber,
                                Quantity = c.Quantity,
                                UnitCost = c.UnitCost,
                                DiscountPercentage = c.DiscountPercentage,
                                TaxPercentage = c.TaxPercentage,
                                ServiceAreaID = c.ServiceAreaID,
                                IsSaved = true
                            }).ToList()
                        };
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return objRequisition;
            }
        }

        /// <summary>
        /// Writes the header fields back to the requisition of part request
        /// objRequisition.PartRequisitionID, and its parts: a part with a RequisitionPartsID is
        /// updated, one without is added. False when there is no such requisition.
        /// </summary>
        internal bool UpdatePartRequisition(VMIssueRequisition objRequisition)
        {
            lock (locker)
            {
                bool result = false;
                try
                {
                    // The read, the header update and every part write share one transaction. On a
                    // throw all are rolled back and false is returned.
                    connection.BeginTransaction();
                    var requisition = connection.Table<PartRequisition>().Where(c => c.PtRequestID == objRequisition.PartRequisitionID).FirstOrDefault();
                    // When no requisition matches, nothing is written, the empty transaction is
                    // committed and the result stays false.
                    if (requisition != null)
                    {
                        // Only these header fields are copied; the requisition's area, request
                        // link and keys keep their stored values. Update then writes the row back
                        // by its primary key.
                        requisition.RequisitionDate = objRequisition.RequisitionDate;
                        requisition.Supplier = objRequisition.SupplierID;
                        requisition.IsCompleted = objRequisition.IsCompleted;
                        requisition.IsPORequired = objRequisition.IsPORequired;
                        requisition.POID = objRequisition.POID;
                        requisition.OrderedDate = objRequisition.OrderedDate;
                        requisition.ExpDeliveryDate = objRequisition.ExpDeliveryDate;
                        requisition.OrderReferenceNo = objRequisition.OrderReferenceNo;
                        requisition.InvoiceDate = objRequisition.InvoiceDate;
                        requisition.InvoiceNo = objRequisition.InvoiceNo;
                        requisition.Notes = objRequisition.Notes;
                        requisition.ShippingCharges = objRequisition.ShippingCharges;
                        requisition.OtherCharges = objRequisition.OtherCharges;
                        requisition.InvoiceTotal = objRequisition.InvoiceTotal;
                        requisition.LocationID = objRequisition.LocationID;
                        requisition.IsOrdered = objRequisition.IsOrdered;
                        connection.Update(requisition);
                        if (objRequisition.LstRequisitionParts != null)
                        {
                            foreach (var part in objRequisition.LstRequisitionParts)
                            {
                                // A nonzero RequisitionPartsID is a stored part's requipt_id, as
                                // filled by GetIssueRequisitonList, so that row is rewritten
                                // through it.
                                if (part.RequisitionPartsID != 0)
                                {
                                    connection.Execute("UPDATE ptrequisitionparts SET catnum = ?, qty_to_order = ?, unitcost = ?, discountpercent = ?, taxpercent = ? WHERE requipt_id = ?",
                                        part.CatalogNumber, part.Quantity, part.UnitCost, part.DiscountPercentage, part.TaxPercentage, part.RequisitionPartsID);
                                }
                                else
                                {
                                    // A new part takes the requisition's id and area, then gets
                                    // its local key as requipt_id the same way
                                    // InsertPtRequisitionParts does, so the next save rewrites it
                                    // instead of adding it again.
                                    var newPart = new PtRequisitionParts
                                    {
                                        PTRequisitionID = requisition.PartRequisitionID,
                                        CatalogNumber = part.CatalogNumber,
                                        Quantity = part.Quantity,
                                        UnitCost = part.UnitCost,
                                        DiscountPercentage = part.DiscountPercentage,
                                        TaxPercentage = part.TaxPercentage,
                                        ServiceAreaID = requisition.ServiceAreaID
                                    };
                                    connection.Insert(newPart);
                                    newPart.RequisitionPartsID = newPart.RequisitionPartsLocalID;
                                    connection.Update(newPart);
                                }
                            }
                        }
                        result = true;
                    }
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    connection.Rollback();
                    result = false;
                    Constants.PrintErrorMessage(ex);
                }
                return result;
            }
        }

        #endregion Requisitions
    }
}
