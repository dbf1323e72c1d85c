/*
 * Turns part-request view models into the records the TALRIVIA.DAL helper persists, and hands
 * reads and updates straight through to that helper. Each public method creates a new
 * PartRequestHelper in the shared field before using it, so one call never depends on an earlier
 * call. Saving a part request inserts a header row and uses its returned id as the foreign key for
 * every part row. It then inserts matching work-order part rows in one batch. Saving a requisition
 * inserts a header and its line items, then links the line-item ids back to the part request.
 */
using TALRIVIA.DAL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using System.Collections.Generic;

namespace TALRIVIA.BL
{
    public class PartRequestManager
    {
        /// <summary>
        /// Reassigned at the start of every public method, so it only ever holds the helper created
        /// by the most recent call.
        /// </summary>
        PartRequestHelper objPartRequestHelper;
        /// <summary>
        /// Get Parts Info List
        /// </summary>
        public List<Parts> GetPartsDetails()
        {
            objPartRequestHelper = new PartRequestHelper();
            var partinfo =  objPartRequestHelper.GetPartsInfo();
            return partinfo;
        }

        /// <summary>
        /// Add Parts Info
        /// </summary>
        public bool AddPart(VMAddPart vMAddPart, int workOrderId)
        {
            objPartRequestHelper = new PartRequestHelper();
            // Only part id, quantity, notes and work order id are filled in; every other
            // PartWorkOrder property keeps its default when passed to InsertAddPart.
            PartWorkOrder objPartWorkOrder = new PartWorkOrder();
            objPartWorkOrder.PartsId = vMAddPart.PartNo;
            objPartWorkOrder.QuantiyPartWorkOrder = vMAddPart.Quantity;
            objPartWorkOrder.CNotes = vMAddPart.Notes;
            objPartWorkOrder.WorkOrderId = workOrderId;
            var result = objPartRequestHelper.InsertAddPart(objPartWorkOrder);
            return result;
        }
        /// <summary>
        /// Returns the new part request id, or -1 when the header insert returns -1 or when
        /// AddPartList is null or empty. Part rows are written only in the success case.
        /// </summary>
        public int InsertPartRequestOrder(VMPartRequest vMPartRequest)
        {
            objPartRequestHelper = new PartRequestHelper();
            PtRequest ptRequest = new PtRequest();
            ptRequest.WorkOrderID = vMPartRequest.WOID;
            ptRequest.DepartmentName = vMPartRequest.DepartmentName;
            ptRequest.DepartmentID = vMPartRequest.Department;
            ptRequest.RequesterEmail =vMPartRequest.Email;
            ptRequest.RequestNo = vMPartRequest.Requester;
            ptRequest.RequestTypeID = vMPartRequest.RequestTypeID;
            ptRequest.RequesterPhone = vMPartRequest.Phone;
            ptRequest.RequestDate = vMPartRequest.RequestDate;
            ptRequest.CNotes = vMPartRequest.PRNotes;
            ptRequest.ServiceAreaID = vMPartRequest.ServiceAreaID;
            ptRequest.Requester = vMPartRequest.RequesterName;
            ptRequest.RequesterID = vMPartRequest.Requester;
            ptRequest.EquipmentID = vMPartRequest.EquipmentID;
            // The returned id becomes PtRequestID on every part row below; -1 from the helper is
            // treated as a failed insert.
            var result = objPartRequestHelper.InsertPartRequestWO(ptRequest, vMPartRequest.AssignID);


            // Insert Issued Parts
            WorkOrderResponse objResponse = new WorkOrderManager().GetWorkOrderDetails(vMPartRequest.WOID, 0);
            // objResponse, loaded above with the work order id and 0, supplies the PO, storage
            // location, work-order code, issue date, billable flag and lump-sum amount shared by
            // every PartWorkOrder built in the loop.
            List<PartWorkOrder> lstPartWorkODer = new List<PartWorkOrder>();
            // All three conditions must hold; for example, a header id of 42 with two parts in the
            // list enters the loop, but a header id of -1 skips straight to the final return -1.
            if (vMPartRequest.AddPartList != null && vMPartRequest.AddPartList.Count > 0 && result!=-1)
            {
               
                foreach (var issuedPart in vMPartRequest.AddPartList)
                {
                    // Each requested part is inserted one at a time, tagged with the header id and
                    // the request's service area.
                    PtRequestParts objPart = new PtRequestParts();
                    objPart.PartsId = issuedPart.PartNo;
                    objPart.Quantiy = issuedPart.Quantity;
                    objPart.CNotes = issuedPart.Notes;
                    objPart.PartNumber = issuedPart.PartNumber;
                    objPart.Manufacturer = issuedPart.Manufacturer;
                    objPart.PtRequestID = result;
                    objPart.ServiceAreaID = vMPartRequest.ServiceAreaID;  
                    objPart.Description = issuedPart.Description;
                    objPartRequestHelper.InsertRequestParts(objPart);
                   
                    // A second record is built for the same part so it is also recorded against
                    // the work order, with IsSynch set to true.
                    PartWorkOrder  objPartWorkOrder = new PartWorkOrder();

                    objPartWorkOrder.EquipmentId =vMPartRequest.EquipmentID;
                    objPartWorkOrder.IsSynch = true;
                    // Missing sub-objects fall back to 0. For example, a work order with no PO
                    // gives PoId 0, while one whose PONo.POId is 17 gives 17. The same rule
                    // applies to storage location and WO code.
                    objPartWorkOrder.PoId = objResponse.PONo != null ? objResponse.PONo.POId : 0;
                    objPartWorkOrder.ServiceAreaId = vMPartRequest.ServiceAreaID;
                    objPartWorkOrder.StoragelocationId = objResponse.StorageLocation != null ? objResponse.StorageLocation.LocationId : 0;
                    objPartWorkOrder.WOCodesId = objResponse.WoCode != null ? objResponse.WoCode.WOCodesId : 0;
                    objPartWorkOrder.WorkOrderId = vMPartRequest.WOID;
                    objPartWorkOrder.CNotes = issuedPart.Notes;
                    objPartWorkOrder.PartNumber = issuedPart.PartNumber;
                    objPartWorkOrder.PartsId = issuedPart.PartNo;
                    objPartWorkOrder.QuantiyPartWorkOrder = issuedPart.Quantity;
                    objPartWorkOrder.WOSDate = objResponse.IssueDate;
                    objPartWorkOrder.IsBillable = objResponse.isBilliable;
                    objPartWorkOrder.PartAmount = objResponse.PartLumSum;
                    lstPartWorkODer.Add(objPartWorkOrder);
                }
                // Work-order part rows are collected during the loop and written in a single batch
                // call after all request-part rows are inserted.
                objPartRequestHelper.InsertPartWorkOrder(lstPartWorkODer);
                return result;
            }
            
            return -1;
        }
        /// <summary>
        /// Unlike the insert, the view model is passed to the helper unmapped.
        /// </summary>
        public int UpdatePartRequestOrder(VMPartRequest vMPartRequest)
        {
            objPartRequestHelper = new PartRequestHelper();
            return objPartRequestHelper.UpdatePartRequestOrder(vMPartRequest);
        }

        /// <summary>
        /// Get Request Types
        /// </summary>
        public List<PartRequestType> GetRequestType(int index, string searchText)
        {
            // index and searchText are forwarded unchanged; any paging or filtering is done by the
            // helper.
            objPartRequestHelper = new PartRequestHelper();
            var requestTypes = objPartRequestHelper.GetRequestType(index, searchText);
          

            return requestTypes;
        }
        public Parts GetAddPartsDetails(int partNO)
        {
            objPartRequestHelper = new PartRequestHelper();
            return objPartRequestHelper.GetAddPartsDetails(partNO);

        }
        public VMPartRequest GetPartRequestList(int woId,int equipmentID)
        {
            objPartRequestHelper = new PartRequestHelper();
            return objPartRequestHelper.GetPartRequestList(woId, equipmentID);
        }
        /// <summary>
        /// Insert Part Requisition
        /// </summary>
        public bool InsertPartRequisition(VMIssueRequisition objRequisition)
        {
            // Returns true only when the header insert succeeds, at least one line item exists,
            // and the linker update reports success. Otherwise it returns false.
            objPartRequestHelper = new PartRequestHelper();
            PartRequisition objReq = new PartRequisition();
            objReq.ExpDeliveryDate = objRequisition.ExpDeliveryDate;
            objReq.InvoiceDate = objRequisition.InvoiceDate;
            objReq.InvoiceNo = objRequisition.InvoiceNo;
            objReq.InvoiceTotal = objRequisition.InvoiceTotal;
            objReq.IsCompleted = objRequisition.IsCompleted;
            objReq.IsOrdered = objRequisition.IsOrdered;
            objReq.IsPORequired = objRequisition.IsPORequired;
            objReq.LocationID = objRequisition.LocationID;
            objReq.Notes = objRequisition.Notes;
            objReq.OrderedDate = objRequisition.OrderedDate;
            objReq.OrderReferenceNo = objRequisition.OrderReferenceNo;
            objReq.OtherCharges = objRequisition.OtherCharges;
            objReq.POID = objRequisition.POID;
            objReq.RequisitionDate = objRequisition.RequisitionDate;
            objReq.ServiceAreaID = objRequisition.ServiceAreaID;
            objReq.ShippingCharges = objRequisition.ShippingCharges;
            objReq.Supplier = objRequisition.SupplierID;
            // The requisition's PartRequisitionID is stored as PtRequestID and is also passed to
            // UpdatePtReqLinker below, tying this requisition to that request.
            objReq.PtRequestID = objRequisition.PartRequisitionID;
            var result = objPartRequestHelper.InsertPartRequisition(objReq);
            // Stays false when the header insert returns -1 or the parts list is null or empty, so
            // a header without line items reports false.
            bool recordsInserted = false;
            // Linker table
            List<int> ptReqPartsID = new List<int>();
            if (objRequisition.LstRequisitionParts != null && objRequisition.LstRequisitionParts.Count>0 && result!=-1)
            {
              
                foreach (var part in objRequisition.LstRequisitionParts)
                {
                    PtRequisitionParts objpartRequisition = new PtRequisitionParts();
                    objpartRequisition.CatalogNumber = part.CatalogNumber;
                    objpartRequisition.DiscountPercentage = part.DiscountPercentage;
                    objpartRequisition.PTRequisitionID = result;
                    objpartRequisition.Quantity = part.Quantity;
                    objpartRequisition.TaxPercentage = part.TaxPercentage;
                    objpartRequisition.UnitCost = part.UnitCost;
                    // The id returned for each line item is kept in input order; three parts give
                    // a list of three ids.
                    ptReqPartsID.Add(objPartRequestHelper.InsertPtRequisitionParts(objpartRequisition));
                }
                // Every collected line-item id is linked to the request in one call, and that
                // call's result becomes the method's result.
                recordsInserted = objPartRequestHelper.UpdatePtReqLinker(ptReqPartsID, objRequisition.PartRequisitionID);
            }
            return recordsInserted;
        }
        public bool UpdatePartRequisition(VMIssueRequisition objRequisition)
        {
            objPartRequestHelper = new PartRequestHelper();
            return objPartRequestHelper.UpdatePartRequisition(objRequisition);
        }
        public VMIssueRequisition GetIssueRequisitonList(int ptRequisitionID, int equipmentID)
        {
            objPartRequestHelper = new PartRequestHelper();
            return objPartRequestHelper.GetIssueRequisitonList(ptRequisitionID, equipmentID);
        }
    }
}
