/*
 * Builds XML text from locally stored maintenance data so it can be sent to a server. The data
 * covers work orders, their child records (down time, problem codes, groups, labour, parts, tasks,
 * testers, attachments, part requests), and new equipment with its images. GenerateUploadXML
 * drives the full upload: it picks the work order and equipment ids, then calls one private
 * builder per section. Each builder opens a fresh EQ2Database, queries by those ids and returns
 * one list element as a string. GetWOXml builds a smaller document for one work order's accept or
 * decline, while the image sections are checked against a configured size limit as they grow and
 * reported through a flag when left out. Most date fields equal to DateTime.MinValue are written
 * as the current local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using TALRIVIA.BL;
using TALRIVIA.DL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using TALRIVIA.Common;

namespace TALRIVIA.DAL
{
    /// <summary>
    /// Helper class for generating the upload XML.
    /// </summary>
    public class UploadHelper
    {
        /// <summary>
        /// Shared database handle. Nearly every query method replaces it with a new EQ2Database
        /// before reading, so no query depends on an instance made by an earlier call; the last
        /// instance created simply stays in the field.
        /// </summary>
        private EQ2Database objDatabase;
        /// <summary>
        /// DateTime start.
        /// </summary>
        private DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();

        /// <summary>
        /// Sets no state; the database handle is assigned by each query method when it runs, so an
        /// instance can be used right after construction.
        /// </summary>
        internal UploadHelper() { }

        /// <summary>
        /// Wraps a work order id and an employee id in a Root element. Appending an XElement writes
        /// its ToString form, so ids 12 and 7 yield
        /// &lt;Root&gt;&lt;workord_id&gt;12&lt;/workord_id&gt;, a newline,
        /// &lt;empid&gt;7&lt;/empid&gt;, a newline and &lt;/Root&gt;. The builder is returned
        /// unconverted, and the caller turns it into text.
        /// </summary>
        internal StringBuilder GenerateXMLAcceptPendingWO(int workorderid, int empid)
        {
            StringBuilder appenddata = new StringBuilder();
            appenddata.Append("<Root>");
            appenddata.Append(new XElement("workord_id", workorderid)).Append(Environment.NewLine);
            appenddata.Append(new XElement("empid", empid)).Append(Environment.NewLine);
            appenddata.Append("</Root>");
            return appenddata;
           
        }
        /// <summary>
        /// Same shape as the accept request but with a single Controlno element: equipment id 42
        /// gives &lt;Root&gt;&lt;Controlno&gt;42&lt;/Controlno&gt;, a newline and &lt;/Root&gt;.
        /// </summary>
        internal StringBuilder GenerateXMLPendingWO(int equipmentId)
        {
            StringBuilder appenddata = new StringBuilder();
            appenddata.Append("<Root>");
            appenddata.Append(new XElement("Controlno", equipmentId)).Append(Environment.NewLine);
            appenddata.Append("</Root>");
            return appenddata;
        }

        /// <summary>
        /// Returns the full upload document and a flag that is true when an image section had to be
        /// left out to stay under the size limit. With no explicit arrays, equipmentId and v choose
        /// the records. If either array is passed, workorder picks the work orders (null meaning
        /// every new one) and equipment filters the equipment. The work order ids from
        /// GetWorkOrderXML drive every per-work-order section, and the equipment ids from
        /// GetEqInvNewXML drive the equipment image section.
        /// </summary>
        internal (StringBuilder, bool) GenerateUploadXML(int equipmentId, int[] v, int[] equipment = null, int[] workorder = null)
        {
            var appenddata = new StringBuilder();
            appenddata.Append("<Root>");
            // Raised when either image section overflows; also gates whether equipment images are
            // attempted at all.
            bool xmlSizeExtends = false;
            // Filled through out parameters by the two selection calls below and appended to the
            // document later.
            string eqtypeIds = string.Empty;
            string versionDetails = string.Empty;
            int[] workOrderIds = null;
            int[] eqinvIds = null;
            // Limit in megabytes, read once per call so both image sections compare against the
            // same value.
            int getXMLUploadSize = new SettingHelper().GetSettings().XMLUploadSize;
            if (equipment == null && workorder == null)
            {
                // Zero equipment id and no work order list means upload everything new: all new
                // work orders and all new equipment.
                if (equipmentId == 0 && v == null)
                {
                    workOrderIds = GetWorkOrderXML(out versionDetails,null);
                    eqinvIds = GetEqInvNewXML(out eqtypeIds,0,null);
                }
                else
                {
                    // Otherwise v limits the work orders, while a null v still selects all of
                    // them. A non-zero equipmentId limits equipment to that one id; equipmentId 0
                    // here still selects all equipment.
                    workOrderIds = GetWorkOrderXML(out versionDetails, v);
                    eqinvIds = GetEqInvNewXML(out eqtypeIds, equipmentId,null);
                }
            }
            else
            {
               
                // Explicit arrays take precedence over v. A non-null equipment array filters the
                // equipment list; when it is null, equipmentId applies as in the branches above.
                workOrderIds = GetWorkOrderXML(out versionDetails, workorder);
                eqinvIds = GetEqInvNewXML(out eqtypeIds, equipmentId, equipment);
            }
            // Sections go in a fixed order: version, work order list, child lists, work order
            // attachments, equipment list, equipment images, part requests, and the full work
            // order id list. The strings filled by the selection calls are appended here and at
            // the equipment step, so those calls must run first.
            appenddata.Append(new XElement("version_no", TALRIVIA.Common.Constants.VersionNumber)).Append(Environment.NewLine);
             appenddata.Append(versionDetails).Append(Environment.NewLine);
            // Every child section is queried with the same id array. When the caller passed
            // workorder or v, that array is the caller's own and is not narrowed to ids found
            // among new work orders.
            appenddata.Append(GetDownWoXML(workOrderIds)).Append(Environment.NewLine);
            appenddata.Append(GetDpcWoXML(workOrderIds)).Append(Environment.NewLine);
            // Group WO
            appenddata.Append(GetGroupWorkOrderXML(workOrderIds)).Append(Environment.NewLine);
            // EMP WO           
            appenddata.Append(GetEmpWorkOrderXML(workOrderIds)).Append(Environment.NewLine);
            // Part WO
            appenddata.Append(GetPartWorkOrderXML(workOrderIds)).Append(Environment.NewLine);
            // TASK WO;
            appenddata.Append(GetTaskWorkOrderXML(workOrderIds)).Append(Environment.NewLine);
            // Tester WO
            appenddata.Append(GetTesterWorkOrderXML(workOrderIds)).Append(Environment.NewLine);
             // Attch WO
            double xmlSizeInMB = appenddata.Length / (1024.0 * 1024.0);
            // The size so far is the builder's character count (UTF-16 code units, not encoded
            // bytes) divided by 1024 × 1024. For a limit of 5 and a document of 3.2, attachments
            // adding 1.9 give 5.1 > 5, so an empty string comes back.
            var woimg = GetWOImgXML(workOrderIds, getXMLUploadSize, xmlSizeInMB);
            // An empty string is the overflow signal only: when there are no attachments the
            // builder returns a self-closing <woimglist/>, which is appended normally.
            if (!string.IsNullOrWhiteSpace(woimg))
            {
                appenddata.Append(woimg);
            }
            else
            {            
                // Attachments overflowed, so the whole woimglist element is absent from the
                // document. Setting the flag also stops the equipment image section below from
                // being tried.
                xmlSizeExtends = true;
            }
            // EQInv
            appenddata.Append(eqtypeIds).Append(Environment.NewLine);
            // EQ Img
            if (!xmlSizeExtends)
            {
                // The size is remeasured because the attachments and the equipment list have been
                // appended since the first measurement. As with attachments, an empty result drops
                // the eqimglist element and raises the flag.
                xmlSizeInMB = appenddata.Length / (1024.0 * 1024.0);
                var eqImg = GetEqImgXML(eqinvIds, getXMLUploadSize, xmlSizeInMB);
                if (!string.IsNullOrWhiteSpace(eqImg))
                {
                    appenddata.Append(eqImg);
                }
                else
                {           
                    xmlSizeExtends = true;
                }
            }
            
                // Part requests and the work order id list are added whatever the size outcome, so
                // a document whose images were dropped still carries them.
                appenddata.Append(GetPartRequestXML(workOrderIds)).Append(Environment.NewLine);
                appenddata.Append(GetxmlWorkOrderIdXML()).Append(Environment.NewLine);
          


            versionDetails = eqtypeIds = string.Empty;
            appenddata.Append("</Root>");
            appenddata.ToString();
            // The caller receives the builder itself, already closed with </Root>, together with
            // the overflow flag.
            return (appenddata, xmlSizeExtends);
        }
        private string GetxmlWorkOrderIdXML()
        {
            // Lists the id of every work order returned by GetAllWorkOrder, not only those
            // selected for upload. For example, ids 3 and 8 produce a workorder_id_list element
            // holding <workord_id>3</workord_id> and <workord_id>8</workord_id>.
            var objDB = new EQ2Database();
            List<WorkOrder> workOrders = objDB.GetAllWorkOrder();
            return new XElement("workorder_id_list", workOrders.Select(workorder => new XElement("workord_id", workorder.WorkOrderId))).ToString();
        }
        private string GetPartRequestXML(int[] arrWOLocalId)
        {
            // PART_REQUEST PART_REQUEST_PARTS
            objDatabase = new EQ2Database();
            // One call returns both the part requests and their requested part lines for the given
            // work order ids.
            var (lstPartRequest, lstPartRequestParts) = objDatabase.GetPtRequest(arrWOLocalId);
            // part request
            var appendptrequest = new XElement("ptrequestlist", lstPartRequest.Select(PtRequest => new XElement("ptrequest",
                   new XElement("ptreq_id", PtRequest.PtRequestID),
                   new XElement("requestno", PtRequest.RequestNo),
                   new XElement("department_id", PtRequest.DepartmentID),
                   new XElement("dptname", PtRequest.DepartmentName),
                   new XElement("requester", PtRequest.Requester),
                   new XElement("reqemail", PtRequest.RequesterEmail),
                   new XElement("reqphone", PtRequest.RequesterPhone),
                   new XElement("reqdate", PtRequest.RequestDate != DateTime.MinValue ? PtRequest.RequestDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("reqtype_id", PtRequest.RequestTypeID),
                   new XElement("workord_id", PtRequest.WorkOrderID),
                   new XElement("corp_id", PtRequest.ServiceAreaID),
                   new XElement("is_apprrej", PtRequest.IsAppOrRej),
                   new XElement("apprejon", PtRequest.AppOrRejDate != DateTime.MinValue ? PtRequest.AppOrRejDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("apprejby", PtRequest.AppOrRejBy),
                   new XElement("cnotes", PtRequest.CNotes),
                   new XElement("is_cancel", PtRequest.IsCancel ? 1 : 0),
                   new XElement("is_completed", PtRequest.IsCompleted ? 1 : 0),
                   new XElement("is_wo_for_delivery_only", PtRequest.IsWOForDeliveryOnly ? 1 : 0),
                   new XElement("is_issue_requisition", PtRequest.IsIssueRequisition ? 1 : 0)
                   ))).ToString();
            // Each list is serialized on its own and followed by a newline. Dates such as reqdate
            // and apprejon that equal DateTime.MinValue are written as the current local time in
            // yyyy-MM-ddTHH:mm:ss form, and booleans are written as 1 or 0.
            appendptrequest += Environment.NewLine;

            // Part lines are written as a flat list rather than nested in their request; ptreq_id
            // ties each line back to its request.
            var appendptrequestparts = new XElement("ptreqpartslist", lstPartRequestParts.Select(PtRequestParts => new XElement("ptreqparts",
                    new XElement("ptreq_id", PtRequestParts.PtRequestID),
                    new XElement("reqli_id", PtRequestParts.RequestListID),
                    new XElement("parts_id", PtRequestParts.PartsId),
                    new XElement("partnum", PtRequestParts.PartNumber),
                    new XElement("manufacturer", PtRequestParts.Manufacturer),
                    new XElement("descr", PtRequestParts.Description),
                    new XElement("qty", PtRequestParts.Quantiy),
                    new XElement("cnotes", PtRequestParts.CNotes),
                    new XElement("corp_id", PtRequestParts.ServiceAreaID),
                    new XElement("units_id", PtRequestParts.UnitsID),
                    new XElement("is_completed_system", PtRequestParts.IsSystemCompleted ? 1 : 0),                    
                    new XElement("lonetimeuse", PtRequestParts.LOneTimeUse? 1 : 0)
                   ))).ToString();
            // Newline keeps each list on its own line in the concatenated result.
            appendptrequestparts += Environment.NewLine;

            // PART_REQUISITION PART_REQUISITION_PARTS
            var (lstPartRequisition, lstPtRequistionParts) = objDatabase.GetPartRequisition(lstPartRequest.Select(c => c.PtRequestID).ToArray());
            // Requisitions and their lines are looked up by the ids of the requests just found,
            // not by work order id. A work order with no part request contributes no requisition,
            // and finding no requests passes an empty id array.
            var appendptrequisition = new XElement("ptrequisitionlist", lstPartRequisition.Select(PartRequisition => new XElement("ptrequisition",
                new XElement("requinum", PartRequisition.RequisitionNo),
                new XElement("ptrequi_id", PartRequisition.PartRequisitionID),
                new XElement("requidate", PartRequisition.RequisitionDate != DateTime.MinValue ? PartRequisition.RequisitionDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("corp_id", PartRequisition.ServiceAreaID),
                   new XElement("locatio_id", PartRequisition.LocationID),
                   new XElement("expdeldate", PartRequisition.ExpDeliveryDate != DateTime.MinValue ? PartRequisition.ExpDeliveryDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("vendors_id", PartRequisition.Supplier),
                   new XElement("shipcharge", PartRequisition.ShippingCharges),
                   new XElement("othercharge", PartRequisition.OtherCharges),
                   new XElement("invoiceno", PartRequisition.InvoiceNo),
                   new XElement("invoicedate", PartRequisition.InvoiceDate != DateTime.MinValue ? PartRequisition.InvoiceDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("receivedon", PartRequisition.ReceivedDate != DateTime.MinValue ? PartRequisition.ReceivedDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("notes", PartRequisition.Notes),
                   new XElement("is_porequired", PartRequisition.IsPORequired? 1 : 0),
                   new XElement("po_id", PartRequisition.POID),
                   new XElement("is_ordered", PartRequisition.IsOrdered? 1 : 0),
                   new XElement("order_refnum", PartRequisition.OrderReferenceNo),
                   new XElement("otherchargenotes", PartRequisition.OtherChargeNotes),
                   new XElement("is_completed", PartRequisition.IsCompleted? 1 : 0),
                   new XElement("ordered_on", PartRequisition.OrderedDate!= DateTime.MinValue ? PartRequisition.OrderedDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("invoicetotal", PartRequisition.InvoiceTotal),
                   new XElement("is_completed_system", PartRequisition.IsSystemCompleted ? 1 : 0),
                   new XElement("ptreq_id", PartRequisition.PtRequestID)

                   ))).ToString();
            // Same date fallback as above applies to requidate, expdeldate, invoicedate,
            // receivedon and ordered_on.
            appendptrequisition += Environment.NewLine;


            // Requisition part lines link to their requisition through ptrequi_id, again as a flat
            // list.
            var appendptrequisitionparts = new XElement("ptrequisitionpartslist", lstPtRequistionParts.Select(PtRequisitionParts => new XElement("ptrequisitionparts",
                    new XElement("corp_id", PtRequisitionParts.ServiceAreaID),
                    new XElement("requipt_id", PtRequisitionParts.RequisitionPartsID),
                    new XElement("unitcost",  PtRequisitionParts.UnitCost),
                    new XElement("discountpercent", PtRequisitionParts.DiscountPercentage),
                    new XElement("taxpercent",PtRequisitionParts.TaxPercentage),
                    new XElement("ptrequi_id",PtRequisitionParts.PTRequisitionID),
                    new XElement("catnum",PtRequisitionParts.CatalogNumber),
                    new XElement("units_id",PtRequisitionParts.UnitsID),
                    new XElement("qty_to_order",PtRequisitionParts.Quantity)
                   ))).ToString();
            appendptrequisitionparts += Environment.NewLine;

            // The four lists are joined in order, with one extra newline before and after the
            // whole block.
            return Environment.NewLine + appendptrequest + appendptrequestparts + appendptrequisition + appendptrequisitionparts + Environment.NewLine;
        }
        
        /// <summary>
        /// Builds the document for one group work order assignment. The group id is first resolved
        /// to its work order id. The work order element then carries AssignId as employe_id, and
        /// accept_decline_status decides whether the acceptance fields are filled. Child sections
        /// are built for that single id, with labour history added and with no attachments,
        /// equipment or size check, unlike the full upload.
        /// </summary>
        internal string GetWOXml(int groupWorkId, int accepet_decline_status, int AssignId)
        {
            string confirmXMLForWO = string.Empty;
            string xmlWorkOrder = string.Empty;

            var objWo = new WorkOrderManager();
            // All sections below use this resolved work order id, not groupWorkId.
            int workorderID = objWo.GetWorkOrderID(groupWorkId);


            // Fills xmlWorkOrder through its out parameter; this must happen before the newline is
            // appended to that string below.
            GetWorkOrderIDXML(workorderID, out xmlWorkOrder, AssignId, accepet_decline_status);
            // Wraps the single id in an array so the list-based section builders can be reused
            // unchanged.
            int[] woArray = new List<int> { workorderID }.ToArray();
            xmlWorkOrder += Environment.NewLine;
            confirmXMLForWO = GetDownWoXML(woArray) + Environment.NewLine;
            confirmXMLForWO += GetDpcWoXML(woArray) + Environment.NewLine;
            confirmXMLForWO += GetGroupWorkOrderXML(woArray) + Environment.NewLine;
            // Uses the overload that substitutes AssignId for any labour row whose stored employee
            // id is 0.
            confirmXMLForWO += GetEmpWorkOrderXML(woArray, AssignId) + Environment.NewLine;
            confirmXMLForWO += GetPartWorkOrderXML(woArray) + Environment.NewLine;
            confirmXMLForWO += GetTaskWorkOrderXML(woArray) + Environment.NewLine;
            confirmXMLForWO += GetTesterWorkOrderXML(woArray) + Environment.NewLine;
            confirmXMLForWO += GetPartRequestXML(woArray) + Environment.NewLine;
            // Labour history appears only in this document; GenerateUploadXML does not include it.
            confirmXMLForWO += GetLabourHistoryXML(woArray) + Environment.NewLine;

            // Everything sits inside a hand-written Root element: the work order list first, then
            // the child sections in the order built above.
            return "<Root>" + Environment.NewLine + xmlWorkOrder + confirmXMLForWO + Environment.NewLine + "</Root>";

        }
        /// <summary>
        /// Serializes the attachments of the given equipment ids and checks the size after each
        /// one. The running total is this section's character count over 1024 × 1024 plus
        /// xmlSizeInMB. Once it passes getXMLUploadSize, the method returns an empty string and
        /// discards the images already added.
        /// </summary>
        private string GetEqImgXML(int[] arrEqinvId, int getXMLUploadSize, double xmlSizeInMB)
        {
            StringBuilder eqImgXml = new StringBuilder();
            // Check the xml size while preparing the xml itself. 
            // If it extends the max-size it should return empty string;
            objDatabase = new EQ2Database();
            var res = objDatabase.GetEQAttachment(arrEqinvId);
            // A null or empty result yields a self-closing eqimglist, which callers treat as a
            // normal section.
            if (res != null && res.Count > 0)
            {
                eqImgXml.Append("<eqimglist>");
                foreach (EQImage woimg in res)
                {

                    // With a limit of 10, a document of 9.5 and images of 0.3 and 0.4, the first
                    // image gives 9.8 and continues. The second gives 10.2 > 10 and returns empty.
                    // The comparison is strict, so a total of exactly 10 still fits.
                    eqImgXml.Append(GetEqImageXMLByNode(woimg));
                    ///The size of the XML data that being uploaded is limited. 
                    if (eqImgXml.Length / (1024.0 * 1024.0) + xmlSizeInMB > getXMLUploadSize)
                        return string.Empty;
                }
            }
            else
                return @"<eqimglist/>";
            // The closing tag is reached only when every image fitted.
            eqImgXml.Append("</eqimglist>");
            return Convert.ToString(eqImgXml);
        }
        private string GetEqImageXMLByNode(EQImage woimg)
        {
            // One eqimg element per attachment. The image content is written as whatever
            // EquipmentImage holds, converted to text by XElement.
            return new XElement("eqimg",
           new XElement("eqinv_id", woimg.EquipmentId),
           new XElement("eqimage", woimg.EquipmentImage),
           new XElement("eqimg_id", woimg.EquipmentImageId),
           new XElement("eqname", woimg.EquipmentName),
           new XElement("eqdescr", woimg.EquipmentDescription),
           new XElement("corp_id", woimg.ServiceAreaId),
           new XElement("eqmodel_id", woimg.EquipmentModelId),
           new XElement("eqtype_id", woimg.EqTypeId),
           new XElement("attachidentity", woimg.attachidentity),
          new XElement("extension", woimg.Extension)).ToString();
        }
        private string GetDpcWoXML(int[] arrWOLocalId)
        {
            // dpcworder
            objDatabase = new EQ2Database();
            // Device problem codes for the work orders. Unlike most dates here, addedon is written
            // as its raw value, without the MinValue fallback.
            var res = objDatabase.GetDeviceProblemCodeByWOId(0, arrWOLocalId);
            var appenddatadpcwo = new XElement("dpcwolist", res.Select(gwo => new XElement("dpcwo",
                   new XElement("fda_dpc_pkid", gwo.FdaDpcPkid),
                   new XElement("workord_id", gwo.WorkOrderId),
                   new XElement("addedon", gwo.AddOn),
                   new XElement("dpcwo_id", gwo.DPCWorkOrderId),
                   new XElement("remarks", gwo.Remarks),
                   new XElement("corp_id", gwo.ServiceAreaId)
                   ))).ToString();


            return appenddatadpcwo;
        }
        private string GetDownWoXML(int[] arrWOLocalId)
        {
            // downworder
            objDatabase = new EQ2Database();
            // Down time entries for the work orders; since falls back to the current local time
            // when it equals DateTime.MinValue.
            var res = objDatabase.GetDownTimeByWOId(0, arrWOLocalId);
            var appenddatadwo = new XElement("downwolist", res.Select(gwo => new XElement("downwo",
                   new XElement("downcode_id", gwo.DownCodesId),
                   new XElement("dwo_id", gwo.DownTimeWorkOrderId),
                   new XElement("workord_id", gwo.WorkOrderId),
                   new XElement("corp_id", gwo.ServiceAreaID),
                   new XElement("since", gwo.Since != DateTime.MinValue ? gwo.Since.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))
                   ))).ToString();


            return appenddatadwo;
        }

        #region Upload - XML Creation Region
        /// <summary>
        /// This function retrieves the Work Order from local DB and gives as XML.
        /// </summary>
        public int[] GetWorkOrderXML(out string xmlWorkOrder, int[] c)
        {
            xmlWorkOrder = string.Empty;
            objDatabase = new EQ2Database();

            // Reads the work orders flagged as new. When c is given, the XML holds only those new
            // work orders whose id is in c, but the returned array is c itself, so ids in c that
            // are not new still reach the child sections. For example, new ids 4, 5, 6 with c =
            // {5, 9} write work order 5 and return {5, 9}. Without c, every new work order is
            // written and all their ids are returned.
            var lstTempWO = objDatabase.GetWorkOrderToXML(0, isNew: true);
            int[] woArray;
            if (c != null)
            {
                woArray = c;
                lstTempWO = lstTempWO.Where(cv => c.Contains(cv.WorkOrderId)).ToList();
            }
            else
            {
                woArray = lstTempWO.Select(s => s.WorkOrderId).ToArray();
            }
            // Request and action text pass through ReplaceString. cuser and signature become empty
            // when null or whitespace. accept_status and acceptedate are always empty in this
            // output, and signature_timestamp uses the same current-time fallback as the other
            // dates.
            xmlWorkOrder = new XElement("workorderlist", lstTempWO.Select(wo => new XElement("workord",
                    new XElement("workord_id", wo.WorkOrderId.ToString()),
                    new XElement("mproc_id", wo.MProcedureId),
                    new XElement("workord_local_id", wo.WorkOrderLocalId),
                    new XElement("duedate", wo.DueDate != DateTime.MinValue ? wo.DueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("costcen_id", wo.DepartmentId),
                    new XElement("request_id", wo.RequestId),
                    new XElement("subcode_id", wo.SubCodeId),
                    new XElement("wotype_id", wo.WOTypeId),
                    new XElement("locatio_id", wo.LocationId),
                    new XElement("mtspecl_id", wo.MTSpecialId),
                    new XElement("woprior_id", wo.WOPriorityId),
                    new XElement("wostat_id", wo.WOStatusId),
                    new XElement("employe_id", wo.EmployeeId),
                    new XElement("msched_id", wo.MScheduleId),
                    new XElement("woesthrs", wo.WOEstimateHrs),
                    new XElement("wocdate", wo.WOStatusDate != DateTime.MinValue ? wo.WOStatusDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("wosdate", wo.WOIssueDate != DateTime.MinValue ? wo.WOIssueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("rtext", ReplaceString(wo.Request)),
                    new XElement("atext", ReplaceString(wo.Action)),
                    new XElement("cuser", !string.IsNullOrWhiteSpace(wo.CUser) ? wo.CUser : string.Empty),
                    new XElement("accept_status", ""),
                    new XElement("corp_id", wo.ServiceAreaId),
                    new XElement("wonumber", wo.WONumber),
                    new XElement("bc_id", wo.BillingCodeId),
                 new XElement("isescalated", wo.IsEscalated),
                    new XElement("signature", !string.IsNullOrWhiteSpace(wo.Signature) ? wo.Signature : string.Empty),
                 new XElement("acceptedate", ""),
                 new XElement("parentwo_id", wo.ParentWoId),
                 new XElement("parenttaskwo_id", wo.TaskWoId),
                 new XElement("islocallycreated", wo.IsLocallyCreated ? 1 : 0),
                 new XElement("category_id", wo.CategoryID),
                 new XElement("ws_id", wo.SpecificID),
                 new XElement("signature_timestamp", wo.SignatureTimestamp != DateTime.MinValue ? wo.SignatureTimestamp.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))
                    ))).ToString();

            return woArray;
        }
        /// <summary>
        /// Replaces special characters in the string data with "-" so that the WO text is not cut off.
        /// </summary>
        /// <param name="strdata"></param>
        /// <returns></returns>
        private string ReplaceString(string strdata)
        {
            // Character class of punctuation replaced by a dash, including : ! @ # $ % ^ & * ( ) {
            // } | " ? < > ] ; ' / , and ~. Characters such as [ . _ - and letters are kept.
            Regex pattern = new Regex("[:!@#$%^&*()}{|\":?><\\]\\;'/,~]");
            if (!string.IsNullOrEmpty(strdata))
            { //Remove all special characters
                // The second pattern is a single escaped backslash, so backslashes become dashes
                // too. For example, Valve #2: leak (urgent) becomes Valve -2- leak -urgent-, and
                // C:\tmp becomes C--tmp.
                return Regex.Replace((pattern.Replace(strdata, "-")), @"\" + "\\", "-");
            }
            // Null and empty input are returned unchanged, so the element is written from the
            // original value.
            return strdata;
        }

        /// <summary>
        /// This function retrieves the Work Order by id from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private void GetWorkOrderIDXML(int workorderID, out string xmlWorkOrder, int AssignID, int accepet_decline_status)
        {

            objDatabase = new EQ2Database();
            // Loads the one work order by id with isNew false, unlike the new-only query the
            // upload uses. Both branches write AssignID as employe_id instead of the stored
            // employee, and send request, action, user and signature text unaltered.
            var lstTempWO = objDatabase.GetWorkOrder(workorderID, false);

            // Status 1 or 2 fills acceptedate (current time if unset) and sets accept_status to 1
            // when accepted, 2 when declined, else 0. Neither branch writes signature_timestamp,
            // which GetWorkOrderXML includes.
            if (accepet_decline_status == 1 || accepet_decline_status == 2)
            {
                // IsNew flag is applicable for Sqlite only. 
                // The server will always reset the records regardless of the flag.
                xmlWorkOrder = new XElement("workorderlist", lstTempWO.Select(wo => new XElement("workord",
                   new XElement("workord_id", wo.WorkOrderId.ToString()),
                    new XElement("mproc_id", wo.MProcedureId),
                   new XElement("workord_local_id", wo.WorkOrderLocalId),
                   new XElement("duedate", wo.DueDate != DateTime.MinValue ? wo.DueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("costcen_id", wo.DepartmentId),
                    new XElement("request_id", wo.RequestId),
                    new XElement("subcode_id", wo.SubCodeId),
                    new XElement("wotype_id", wo.WOTypeId),
                   new XElement("locatio_id", wo.LocationId),
                   new XElement("mtspecl_id", wo.MTSpecialId),
                   new XElement("woprior_id", wo.WOPriorityId),
                   new XElement("wostat_id", wo.WOStatusId),
                   new XElement("employe_id", AssignID),
                    new XElement("msched_id", wo.MScheduleId),
                    new XElement("woesthrs", wo.WOEstimateHrs),
                    new XElement("wocdate", wo.WOStatusDate != DateTime.MinValue ? wo.WOStatusDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("wosdate", wo.WOIssueDate != DateTime.MinValue ? wo.WOIssueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("rtext", wo.Request),
                   new XElement("atext", wo.Action),
                   new XElement("cuser", wo.CUser),
                   new XElement("corp_id", wo.ServiceAreaId),
                   new XElement("wonumber", wo.WONumber),
                   new XElement("bc_id", wo.BillingCodeId),
                 new XElement("isescalated", wo.IsEscalated),
                    new XElement("signature", wo.Signature),
                    new XElement("acceptedate", wo.AcceptedDate != DateTime.MinValue ? wo.AcceptedDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                 new XElement("parentwo_id", wo.ParentWoId),
                 new XElement("parenttaskwo_id", wo.TaskWoId),
                 new XElement("accept_status", wo.IsAccept ? 1 : wo.IsDecline ? 2 : 0),
                  new XElement("islocallycreated", wo.IsLocallyCreated ? 1 : 0),
                    new XElement("category_id", wo.CategoryID),
                 new XElement("ws_id", wo.SpecificID)
                   ))).ToString();
            }
            else
            {
                // Any other status sends the same fields, but with acceptedate and accept_status
                // left empty.
                xmlWorkOrder = new XElement("workorderlist", lstTempWO.Select(wo => new XElement("workord",
                   new XElement("workord_id", wo.WorkOrderId.ToString()),
                    new XElement("mproc_id", wo.MProcedureId),
                   new XElement("workord_local_id", wo.WorkOrderLocalId),
                   new XElement("duedate", wo.DueDate != DateTime.MinValue ? wo.DueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("costcen_id", wo.DepartmentId),
                    new XElement("request_id", wo.RequestId),
                    new XElement("subcode_id", wo.SubCodeId),
                    new XElement("wotype_id", wo.WOTypeId),
                   new XElement("locatio_id", wo.LocationId),
                   new XElement("mtspecl_id", wo.MTSpecialId),
                   new XElement("woprior_id", wo.WOPriorityId),
                   new XElement("wostat_id", wo.WOStatusId),
                   new XElement("employe_id", AssignID),
                    new XElement("msched_id", wo.MScheduleId),
                    new XElement("woesthrs", wo.WOEstimateHrs),
                    new XElement("wocdate", wo.WOStatusDate != DateTime.MinValue ? wo.WOStatusDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("wosdate", wo.WOIssueDate != DateTime.MinValue ? wo.WOIssueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("rtext", wo.Request),
                   new XElement("atext", wo.Action),
                   new XElement("cuser", wo.CUser),
                   new XElement("corp_id", wo.ServiceAreaId),
                   new XElement("wonumber", wo.WONumber),
                   new XElement("bc_id", wo.BillingCodeId),
                   new XElement("isescalated", wo.IsEscalated),
                   new XElement("signature", wo.Signature),
                   new XElement("acceptedate", ""),
                   new XElement("parentwo_id", wo.ParentWoId),
                   new XElement("parenttaskwo_id", wo.TaskWoId),
                   new XElement("accept_status", ""),
                   new XElement("islocallycreated", wo.IsLocallyCreated ? 1 : 0),
                    new XElement("category_id", wo.CategoryID),
                 new XElement("ws_id", wo.SpecificID)
                   ))).ToString();
            }


        }

        /// <summary>
        /// This function retrieves the Group Work Order from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetGroupWorkOrderXML(int[] arrWOLocalId)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            objDatabase = new EQ2Database();
            // Group work order rows for the ids; eqclosed is sent as 1 or 0, and wosdate falls
            // back to the current time.
            var lstTempGroupWO = objDatabase.GetGroupWorkOrder(0, arrWOLocalId);
            return new XElement("groupwolist", lstTempGroupWO.Select(gwo => new XElement("groupwo",
                   new XElement("eqinv_id", gwo.EquipmentId),
                   new XElement("workord_id", gwo.WorkOrderId),
                   new XElement("groups_id", gwo.GroupsId),
                   new XElement("corp_id", gwo.ServiceAreaId),
                   new XElement("eqclosed", gwo.EquipmentClosed ? 1 : 0),
                   new XElement("groupwo_id", gwo.GroupWorkOrderId),
                   new XElement("wosdate", gwo.WorkOrderSDate != DateTime.MinValue ? gwo.WorkOrderSDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                 new XElement("reasonId", gwo.ReasonId),
                 new XElement("reason", gwo.Reason)
                   ))).ToString();
        }

        /// <summary>
        /// This function retrieves the Employee Work Order from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetEmpWorkOrderXML(int[] arrWOLocalId, int employe_id)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            // EmployeeWO IsDelete flag is applicable for Sqlite only. 
            // The server will always delete the records if the Islocallycreated flag is zero
            objDatabase = new EQ2Database();
            // Rows whose EmployeeId is 0 are written with employe_id instead: a row with employee
            // 0 and employe_id 15 is sent with 15, while non-zero ids are kept.
            var lstTempEmployeeWO = objDatabase.GetEmpWoDetailsByWOId(0, arrWOLocalId);
            return new XElement("empwolist", lstTempEmployeeWO.Select(ewo => new XElement("empwo",
                    new XElement("workord_id", ewo.WorkOrderId),
                    new XElement("employe_id", ewo.EmployeeId != 0 ? ewo.EmployeeId : employe_id),
                    new XElement("hourrate", ewo.HourRate),
                    new XElement("premium", ewo.Premium),
                    new XElement("laboramt", ewo.LaborAmount),
                    new XElement("wocodes_id", ewo.WOCodesId),
                    new XElement("empwo_id", ewo.EmployeeWOId),
                    new XElement("startdate", ewo.StartDate != DateTime.MinValue ? ewo.StartDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("enddate", ewo.EndDate != DateTime.MinValue ? ewo.EndDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("po_id", ewo.POId),
                    new XElement("hourcost", ewo.HourCost),
                    new XElement("laborcost", ewo.LaborCost),
                    new XElement("totaltime", ewo.TotalTime),
                    new XElement("isvendor", ewo.IsVendor ? 1 : 0),
                    new XElement("eqinv_id", ewo.EquipmentId),
                    new XElement("corp_id", ewo.ServiceAreaId),
                    new XElement("prtaverage", ewo.PartAverage ? 1 : 0),
                    new XElement("useshift", ewo.UserShift ? 1 : 0),
                    new XElement("wosdate", ewo.WorkOrderServiceDate != DateTime.MinValue ? ewo.WorkOrderServiceDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("isbillable", ewo.IsBillable ? 1 : 0),
                    new XElement("dca_id", ewo.ComponentId),
                      new XElement("isbilled", ewo.IsBilled ? 1 : 0)
                    ))).ToString();
        }
        /// <summary>
        /// This function retrieves the Employee Work Order from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetEmpWorkOrderXML(int[] arrWOLocalId)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            // EmployeeWO IsDelete flag is applicable for Sqlite only. 
            // The server will always delete the records if the Islocallycreated flag is zero
            objDatabase = new EQ2Database();
            // Same fields as the overload above, but EmployeeId is written as stored, zero
            // included; the full upload uses this version.
            var lstTempEmployeeWO = objDatabase.GetEmpWoDetailsByWOId(0, arrWOLocalId);
            return new XElement("empwolist", lstTempEmployeeWO.Select(ewo => new XElement("empwo",
                    new XElement("workord_id", ewo.WorkOrderId),
                    new XElement("employe_id", ewo.EmployeeId),
                    new XElement("hourrate", ewo.HourRate),
                    new XElement("premium", ewo.Premium),
                    new XElement("laboramt", ewo.LaborAmount),
                    new XElement("wocodes_id", ewo.WOCodesId),
                    new XElement("empwo_id", ewo.EmployeeWOId),
                    new XElement("startdate", ewo.StartDate != DateTime.MinValue ? ewo.StartDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("enddate", ewo.EndDate != DateTime.MinValue ? ewo.EndDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("po_id", ewo.POId),
                    new XElement("hourcost", ewo.HourCost),
                    new XElement("laborcost", ewo.LaborCost),
                    new XElement("totaltime", ewo.TotalTime),
                    new XElement("isvendor", ewo.IsVendor ? 1 : 0),
                    new XElement("eqinv_id", ewo.EquipmentId),
                    new XElement("corp_id", ewo.ServiceAreaId),
                    new XElement("prtaverage", ewo.PartAverage ? 1 : 0),
                    new XElement("useshift", ewo.UserShift ? 1 : 0),
                    new XElement("wosdate", ewo.WorkOrderServiceDate != DateTime.MinValue ? ewo.WorkOrderServiceDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement("isbillable", ewo.IsBillable ? 1 : 0),
                    new XElement("dca_id", ewo.ComponentId),
                      new XElement("isbilled", ewo.IsBilled ? 1 : 0)
                    ))).ToString();
        }

        /// <summary>
        /// This function retrieves the Part Work Order from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetPartWorkOrderXML(int[] arrWOLocalId)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            // PartWorkOrder IsDelete flag is applicable for Sqlite only. 
            // The server will always delete the records if the Islocallycreated flag is zero
            objDatabase = new EQ2Database();
            // Part usage rows for the ids; flags are written as 1 or 0, and ondate and wosdate
            // fall back to the current time.
            var lstTempPartWO = objDatabase.GetPartWOForDetails(0, arrWOLocalId);
            return new XElement("partwolist", lstTempPartWO.Select(partwo => new XElement("partwo",
                  new XElement("workord_id", partwo.WorkOrderId),
                  new XElement("quanwo", partwo.QuantiyPartWorkOrder),
                  new XElement("ondate", partwo.OnDate != DateTime.MinValue ? partwo.OnDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                  new XElement("unitcost", partwo.UnitCost),
                  new XElement("partwo_id", partwo.PartWorkOrderId),
                  new XElement("partamt", partwo.PartAmount),
                  new XElement("partcost", partwo.PartCost),
                  new XElement("costedit", partwo.EditCost ? 1 : 0),
                  new XElement("eqinv_id", partwo.EquipmentId),
                  new XElement("wocodes_id", partwo.WOCodesId),
                  new XElement("parts_id", partwo.PartsId),
                  new XElement("units_id", partwo.UnitsId),
                  new XElement("po_id", partwo.PoId),
                  new XElement("corp_id", partwo.ServiceAreaId),
                  new XElement("prtaverage", partwo.PartAverage ? 1 : 0),
                  new XElement("wosdate", partwo.WOSDate != DateTime.MinValue ? partwo.WOSDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                  new XElement("partnum", partwo.PartNumber),
                  new XElement("isbillable", partwo.IsBillable ? 1 : 0),
                  new XElement("storloc_id", partwo.StoragelocationId),
                  new XElement("isvendor", partwo.IsVendor ? 1 : 0),
                      new XElement("isbilled", partwo.IsBilled ? 1 : 0),
                  new XElement("is_part_request", partwo.IsPartRequest ? 1 : 0)
                  ))).ToString();
        }

        /// <summary>
        /// This function retrieves the Task Work Order from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetTaskWorkOrderXML(int[] arrWOLocalId)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            // TaskWo IsDelete flag is applicable for Sqlite only. 
            // The server will always delete the records if the Islocallycreated flag is zero
            objDatabase = new EQ2Database();
            // Task rows with their minimum, maximum, reading and outcome values, written as stored
            // with no date or flag conversion.
            var lstTempTaskWO = objDatabase.GetTaskWorkOrder(0, arrWOLocalId);
            return new XElement("taskwolist", lstTempTaskWO.Select(taskwo => new XElement("taskwo",
                   new XElement("workord_id", taskwo.WorkOrderId),
                   new XElement("mtask_id", taskwo.MTaskId),
                   new XElement("taskwo_id", taskwo.TaskWoId),
                   new XElement("mttasknam", taskwo.MTTaskName),
                   new XElement("mttext", taskwo.MTText),
                   new XElement("minval", taskwo.Minimum),
                   new XElement("maxval", taskwo.Maximum),
                   new XElement("cvalue", taskwo.Reading),
                   new XElement("outcome", taskwo.Outcome),
                   new XElement("sequence", taskwo.Sequence),
                   new XElement("corp_id", taskwo.ServiceAreaId)
                   ))).ToString();

        }

        /// <summary>
        /// This function retrieves the Tester Work Order from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetTesterWorkOrderXML(int[] arrWOLocalId)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            // TesterWO IsDelete flag is applicable for Sqlite only. 
            // The server will always delete the records if the Islocallycreated flag is zero
            objDatabase = new EQ2Database();
            // Tester rows linking equipment to each work order, with their notes.
            var lstTempTesterWO = objDatabase.GetTesterConrolsByWOId(0, arrWOLocalId);
            return new XElement("testerwolist", lstTempTesterWO.Select(testerwo => new XElement("testerwo",
                   new XElement("eqinv_id", testerwo.EquipmentId),
                   new XElement("testerwo_id", testerwo.TesterWOId),
                   new XElement("workord_id", testerwo.WorkOrderId),
                   new XElement("corp_id", testerwo.ServiceAreaId),
                   new XElement("cnotes", testerwo.Notes)

                   ))).ToString();
        }

        /// <summary>
        /// This function retrieves the Work Order attachments from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetWOImgXML(int[] arrWOLocalId, int getXMLUploadSize, double xmlSizeInMB)
        {
            // Follows the same size-checked pattern as GetEqImgXML, over the work orders'
            // attachments. Exceeding getXMLUploadSize returns an empty string, which
            // GenerateUploadXML treats as overflow.
            StringBuilder woImgXml = new StringBuilder();
            // Check the xml size while preparing the xml itself. 
            // If it extends the max-size it should return empty string;
            objDatabase = new EQ2Database();
            var res = objDatabase.GetAttachmentsByWOId(0, arrWOLocalId);
            // A null or empty result returns <woimglist/>, which the caller appends as a normal,
            // non-empty section.
            if (res != null && res.Count > 0)
            {
                woImgXml.Append("<woimglist>");
                foreach (WOAttachment woimg in res)
                {
                    // Size is checked after each attachment is added, so a single oversized
                    // attachment is enough to drop the whole section.
                    woImgXml.Append(GetWoImageXMLByNode(woimg));
                    ///The size of the XML data that being uploaded is limited. 
                    if (woImgXml.Length / (1024.0 * 1024.0) + xmlSizeInMB > getXMLUploadSize)
                        return string.Empty;
                }
            }
            else
                return @"<woimglist/>";
            // Reached only when every attachment fitted under the limit.
            woImgXml.Append("</woimglist>");
            return Convert.ToString(woImgXml);
        }
        private string GetWoImageXMLByNode(WOAttachment item)
        {
            // Work order attachments reuse the equipment image tag names (eqimage, eqimg_id,
            // eqname, eqdescr) and add workord_id and wosdate.
            return new XElement("woimg",
          new XElement("workord_id", item.WorkOrderId),
          new XElement("eqimage", item.AttachmentImage),
          new XElement("eqimg_id", item.WOAttachmentId),
          new XElement("eqname", item.AttachmentName),
          new XElement("eqdescr", item.AttachmentDescription),
          new XElement("corp_id", item.ServiceAreaId),
          new XElement("wosdate", item.WOSDate != DateTime.MinValue ? item.WOSDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))
          ).ToString();
        }

        /// <summary>
        /// This function retrieves the Labour History from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private string GetLabourHistoryXML(int[] arrWOLocalId)
        {
            // IsNew flag is applicable for Sqlite only. 
            // The server will always reset the records regardless of the flag.
            // LabourHistory IsDelete flag is applicable for Sqlite only. 
            // The server will always delete the records if the Islocallycreated flag is zero
            objDatabase = new EQ2Database();
            // Labour history rows for the ids. startdate_time is written with a plain ToString(),
            // so it follows that value's default formatting rather than the fixed pattern used
            // elsewhere, and it has no MinValue fallback.
            var lstTempLabourHistory = objDatabase.GetLabourHistoryByWOId(0, arrWOLocalId);
            return new XElement("labourhistorylist", lstTempLabourHistory.Select(labourhistory => new XElement("labourhistory",
                    new XElement("workord_id", labourhistory.WorkOrderId),
                    new XElement("empwo_id", labourhistory.EmployeeWOId),
                    new XElement("atext", labourhistory.ActionText),
                    new XElement("labourstring", labourhistory.LabourString),
                    new XElement("startdate_time", labourhistory.StartDateTime.ToString())
                 ))).ToString();
        }

        /// <summary>
        /// This function retrieves the EQ INV New details from local DB and gives as XML
        /// </summary>
        /// <returns></returns>
        private int[] GetEqInvNewXML(out string xmlEqinv, int equipmentId, int[] equipment)
        {         
            objDatabase = new EQ2Database();
            // Reads equipment flagged as new. A null equipment array with equipmentId 0 keeps all
            // of it, and a non-zero equipmentId keeps only that id. A non-null equipment array
            // filters by membership and takes precedence over equipmentId.
            var lstTempEquipmentInventory = objDatabase.GetEqInvNew();
            int[] eqinvIds;
            if (equipment == null)
            {
                if (equipmentId == 0)
                {
                    eqinvIds = lstTempEquipmentInventory.Select(s => s.EquipmentId).ToArray();
                }
                else
                {
                    lstTempEquipmentInventory = lstTempEquipmentInventory.Where(c => c.EquipmentId == equipmentId).ToList();
                    eqinvIds = lstTempEquipmentInventory.Select(s => s.EquipmentId).ToArray();
                }
            }
            else
            {
                // Unlike the work order selection, the returned ids come from the filtered list:
                // new ids 1, 2, 3 with equipment {2, 7} return {2}.
                lstTempEquipmentInventory = lstTempEquipmentInventory.Where(c => equipment.Contains(c.EquipmentId)).ToList();
                eqinvIds = lstTempEquipmentInventory.Select(s => s.EquipmentId).ToArray();
            }
            // The out string carries the equipment list. eqrevision, isapproved and createdby are
            // always empty, and the date fields fall back to the current time.
            xmlEqinv = new XElement("eqinvlist", lstTempEquipmentInventory.Select(eqinv => new XElement("eqinv",
                   new XElement("eqinv_id", eqinv.EquipmentId.ToString()),
                   new XElement("controlno", eqinv.ControlNumber),
                   new XElement("costcen_id", eqinv.DepartmentId),
                   new XElement("vends_id", eqinv.VendorSupplierId),
                   new XElement("vendm_id", eqinv.VenderManufacturerId),
                   new XElement("eqtype_id", eqinv.EquipmentTypeId),
                   new XElement("eqmodel_id", eqinv.EquipmentModelId),
                   new XElement("locatio_id", eqinv.LocationId),
                   new XElement("po_id", eqinv.POId),
                   new XElement("eqdi_id", eqinv.EquipmentDeviceInvId),
                   new XElement("eqserial", eqinv.EquipmentSerial),
                   new XElement("eqrevision", string.Empty),
                   new XElement("eqpdate", eqinv.EquipmentPurchaseDate != DateTime.MinValue ? eqinv.EquipmentPurchaseDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("eqpcost", eqinv.EquipmentPurchaseCost),
                   new XElement("eqsdate", eqinv.EquipmentServiceDate != DateTime.MinValue ? eqinv.EquipmentServiceDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("opermanual", eqinv.OpertionalManual),
                   new XElement("srvmanual", eqinv.SrvManual),
                   new XElement("alarm", eqinv.Alarm),
                   new XElement("eqtext", eqinv.EquipmentText),
                   new XElement("emerpow", eqinv.EmerPow),
                   new XElement("upsupp", eqinv.UpSupp),
                   new XElement("eqsched", eqinv.EquipmentSchedule != DateTime.MinValue ? eqinv.EquipmentSchedule.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("active", eqinv.IsActive ? 1 : 0),
                   new XElement("corp_id", eqinv.ServiceAreaId),
                   new XElement("eqstorloc", eqinv.EquipmentStorageLocation),
                   new XElement("schedby", eqinv.ScheduleBy),
                   new XElement("ownership", eqinv.Ownership),
                   new XElement("riskvalue", eqinv.RiskValue),
                   new XElement("lrisk", eqinv.LRisk),
                   new XElement("isapproved", string.Empty),
                   new XElement("createdby", string.Empty),
                   new XElement("lschedule", eqinv.LsShedule),
                   new XElement("lfloat", eqinv.LFloat),
                   new XElement("startdate", eqinv.StartDate != DateTime.MinValue ? eqinv.StartDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("lmydate", eqinv.LMyDate),
                   new XElement("mydate", eqinv.MyDate),
                   new XElement("wonotes", eqinv.WONotes),
                   new XElement("lnetwork", eqinv.LNetwork),
                   new XElement("ldicom", eqinv.LDiCom),
                   new XElement("pnewage", eqinv.PneWage),
                   new XElement("lloaner", eqinv.LLoaner),
                   new XElement("gs1_udi", eqinv.Gs1Udi),
                   new XElement("ltester", eqinv.LTester),
                   new XElement("llibrary", eqinv.LLibrary),
                   new XElement("assetno", eqinv.AssetNumber),
                   new XElement("lnobackup", eqinv.LNoBackup),
                   new XElement("eqwdate", eqinv.EquipmentWarrantyDate != DateTime.MinValue ? eqinv.EquipmentWarrantyDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                   new XElement("islocallycreated", eqinv.IsLocallyCreated ? 1 : 0),
                   new XElement("lwocreated", eqinv.isInspectionWOCreated ? 1 : 0),
                   new XElement("wostatus_id", eqinv.WOStatusId),
                   new XElement("totaltime", eqinv.WOTotalTime),
                   new XElement("atext", eqinv.WoActionText),
                   new XElement("empinit_id", eqinv.LaborInitialsId),
                   new XElement("wosdate", eqinv.IssueDate != DateTime.MinValue ? eqinv.IssueDate.ToString("yyyy-MM-ddTHH:mm:ss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))
                   ))).ToString();
            return eqinvIds;
        }
        internal List<EquipmentInventory> GetEquipments()
        {
            objDatabase = new EQ2Database();
            // Returns the new equipment rows as objects, without filtering or XML.
            var lstTempEquipmentInventory = objDatabase.GetEqInvNew();            
            return lstTempEquipmentInventory;
        }
        internal List<WorkOrder> GetWorkOrders()
        {
            objDatabase = new EQ2Database();
            // Returns new work orders through GetWorkOrder with isNew true, a different query from
            // the GetWorkOrderToXML call that GetWorkOrderXML uses.
            var lstTempWO = objDatabase.GetWorkOrder(0, isNew: true);
            return lstTempWO;
        }
        internal List<GroupWorkOrder> GetGroupWo(int[] arrWOLocalId)
        {
            objDatabase = new EQ2Database();
            // Returns the group work order rows for the ids as objects rather than XML.
            var lstTempGroupWO = objDatabase.GetGroupWorkOrder(0, arrWOLocalId);
            return lstTempGroupWO;
        }
        #endregion
    }
}
