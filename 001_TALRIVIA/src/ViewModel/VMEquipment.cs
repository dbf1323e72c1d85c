/*
 * Carries one equipment record for viewing or editing. It holds identifiers, lookups as an id plus
 * display value, warranty, purchase and service dates, cost and attachments. It also holds
 * work-order fields such as issue date, status, labour initials, total time and action text.
 * PurchaseCost and EstHours are strings, so they must be parsed before any arithmetic.
 */
using System;
using System.Collections.Generic;
using TALRIVIA.Models;

namespace TALRIVIA.ViewModel
{
    public class VMEquipment
    {
        public string ControlId { get; set; }
        public string AssetId { get; set; }
        public string SerialId { get; set; }
        public string GS1_UDI { get; set; }
        public int ModelId { get; set; }
        public string ModelValue { get; set; }
        public int ManufacturerId { get; set; }
        public string ManufacturerValue { get; set; }
        public int EQTypeId { get; set; }
        public string EQTypeValue { get; set; }
        public int DepartmentId { get; set; }
        public string DepartmentValue { get; set; }
        public int LocationId { get; set; }
        public string LocationValue { get; set; }
        public int DeviceInclusionId { get; set; }
        public string DeviceIncludsionValue { get; set; }
        public int SupplierId { get; set; }
        public string SupplierValue { get; set; }
        public int POId { get; set; }
        public string POValue { get; set; }
        public int AssignEnggId { get; set; }
        public string AssignEnggValue { get; set; }        
        public string CustodianValue { get; set; }
        public string LastInspectionDateValue { get; set; }
        public string EquipmentRevision { get; set; }
        public int OwnershipID { get; set; }
        public string OwnershipValue { get; set; }
        public string EstHours { get; set; }
        /// <summary>
        /// The DateTime fields stay at DateTime.MinValue when they are never set.
        /// </summary>
        public DateTime WarrantyDate { get; set; }
        public DateTime PurchaseDate { get; set; }
        public string EquipmentText { get; set; }
        public string WorkOrderNotes { get; set; }
        public string PurchaseCost { get; set; }
        public DateTime ScheduledDate { get; set; }
        /// <summary>
        /// EQInvLocalId and EQInvId are two separate ids next to IsLocallyCreated; each one must be
        /// set on its own.
        /// </summary>
        public int EQInvLocalId { get; set; }
        public DateTime ServiceStartDate { get; set; }
        public DateTime ServiceExpDate { get; set; }
        public string SchedBy { get; set; }
        public string ModelName { get; set; }       
        public int EQInvId { get; set; }
        public int ServiceAreaId { get; set; }
        public bool IsLocallyCreated { get; set; }
        /// <summary>
        /// No initializer creates EQAttachment, so it is null until assigned.
        /// </summary>
        public List<EQImage> EQAttachment { get; set; }
        public DateTime IssueDate { get; set; }
        public int WOStatusId { get; set; }
        public string WOStatus { get; set; }
        public int LaborInitialsId { get; set; }
        public string LaborInitials { get; set; }
        public double WOTotalTime { get; set; }
        /// <summary>
        /// isInspectionWOCreated is false unless it is set.
        /// </summary>
        public bool isInspectionWOCreated { get; set; }
        public string WoActionText { get; set; }
    }
}
