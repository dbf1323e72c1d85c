/*
 * Holds a requisition's supplier, PO, order and invoice data, charges, and its VMAddPart lines.
 * InvoiceTotal is a stored value; nothing here sums the lines, ShippingCharges and OtherCharges
 * into it.
 */
using System;
using System.Collections.Generic;

namespace TALRIVIA.ViewModel
{
    public class VMIssueRequisition
    {
        public DateTime RequisitionDate { get; set; }
        public int SupplierID { get; set; }
        public int WorkOrderID { get; set; }
        public string Supplier { get; set; }
        public bool IsCompleted { get; set; }
        public bool IsPORequired { get; set; }
        public int POID { get; set; }
        public string PO { get; set; }
        public DateTime OrderedDate { get; set; }
        public DateTime ExpDeliveryDate { get; set; }
        public string OrderReferenceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string InvoiceNo { get; set; }
        public string Notes { get; set; }
        public double ShippingCharges { get; set; }
        public double OtherCharges { get; set; }
        public double InvoiceTotal { get; set; }
        public int ServiceAreaID { get; set; }
        public int LocationID { get; set; }
        public bool IsOrdered { get; set; }
        /// <summary>
        /// The list is null until it is assigned.
        /// </summary>
        public List<VMAddPart> LstRequisitionParts { get; set; }
        /// <summary>
        /// PartRequisitionID and PRID are two separate ints, and each must be set on its own.
        /// </summary>
        public int PartRequisitionID { get; set; }
        public int PRID { get; set; }
    }
}
