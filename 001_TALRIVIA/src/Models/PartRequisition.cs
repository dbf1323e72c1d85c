/*
 * Maps a locally stored ptrequisition row: a local AutoIncrement key, the server id, and
 * requisition details such as dates, supplier, charges, invoice and order state. Every column
 * except the local key and PtRequestID is JsonIgnore, so its JSON form holds just those two, named
 * by their C# property names. The ptreq_id column ties the row to a PtRequest.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    /// <summary>
    /// No access modifier, so the class is internal and usable only inside its own assembly.
    /// </summary>
    [Table("ptrequisition")]
    class PartRequisition
    {
        /// <summary>
        /// sqlite-net fills this on insert when it is 0. It is separate from PartRequisitionID, the
        /// server's ptrequi_id.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        [Column("ptrequisition_local_id")]
        public int PartRequisitionLocalID { get; set; }
        [Column("ptrequi_id")]
        [JsonIgnore]
        public int PartRequisitionID { get; set; }

        [Column("requinum")]
        [JsonIgnore]
        public int RequisitionNo { get; set; }
        /// <summary>
        /// Non-nullable DateTime: a date never set holds DateTime.MinValue rather than null, and
        /// the same holds for every DateTime column here.
        /// </summary>
        [Column("requidate")]
        [JsonIgnore]
        public DateTime RequisitionDate { get; set; }
        [Column("corp_id")]
        [JsonIgnore]
        public int ServiceAreaID { get; set; }
        [Column("locatio_id")]
        [JsonIgnore]
        public int LocationID { get; set; }
        [Column("expdeldate")]
        [JsonIgnore]
        public DateTime ExpDeliveryDate { get; set; }
        [Column("vendors_id")]
        [JsonIgnore]
        public int Supplier { get; set; }
        [Column("shipcharge")]
        [JsonIgnore]
        public double ShippingCharges { get; set; }
        [Column("othercharge")]
        [JsonIgnore]
        public double OtherCharges { get; set; }
        [Column("invoiceno")]
        [JsonIgnore]
        public string InvoiceNo { get; set; }
        [Column("invoicedate")]
        [JsonIgnore]
        public DateTime InvoiceDate { get; set; }
        [Column("receivedon")]
        [JsonIgnore]
        public DateTime ReceivedDate { get; set; }
        [Column("notes")]
        [JsonIgnore]
        public string Notes { get; set; }
        [Column("is_porequired")]
        [JsonIgnore]
        public bool IsPORequired { get; set; }
        /// <summary>
        /// Refers to the po_id key of the PO table.
        /// </summary>
        [Column("po_id")]
        [JsonIgnore]
        public int POID { get; set; }
        [Column("is_ordered")]
        [JsonIgnore]
        public bool IsOrdered { get; set; }
        [Column("order_refnum")]
        [JsonIgnore]
        public string OrderReferenceNo { get; set; }
        [Column("otherchargenotes")]
        [JsonIgnore]
        public string OtherChargeNotes { get; set; }
        [Column("is_completed")]
        [JsonIgnore]
        public bool IsCompleted { get; set; }
        [Column("ordered_on")]
        [JsonIgnore]
        public DateTime OrderedDate { get; set; }
        [Column("invoicetotal")]
        [JsonIgnore]
        public double InvoiceTotal { get; set; }
        [Column("is_completed_system")]
        [JsonIgnore]
        public bool IsSystemCompleted { get; set; }
        [Column("ptreq_id")]
        public int PtRequestID { get; set; }
    }
}
