/*
 * Gathers the fields of a work-order form: header data, a labour entry, a part entry, tester,
 * downtime and DPC selections, billing, attachments and PM tasks. Most lookups come as an id plus
 * display text pair, such as WOTypeId with WOType or DepartmentId with Department. Inputs that
 * look numeric, such as EstimatedHours, Hours, Premium, LabourLumSum, Quantity and PartLumSum, are
 * strings, so they need parsing before any arithmetic.
 */
using System;
using System.Collections.Generic;
using TALRIVIA.Models;

namespace TALRIVIA.ViewModel
{
    public class VMCreateWorkOrderDetails
    {
        /// <summary>
        /// Both ids default to 0 when unset, and nothing here ties them to each other.
        /// </summary>
        public int ParentWorkOrderId { get; set; }
        public int ChildWorkOrderId { get; set; }
        public string WorkOrderNo { get; set; }
        public int EquipmentId { get; set; }
        public int ServiceAreaId { get; set; }
        public string ControlNumber { get; set; }
        public int WOTypeId { get; set; }
        public string WOType { get; set; }
        public int ProcedureId { get; set; }
        public string Procedure { get; set; }
        public int RequesterId { get; set; }
        public string Requester { get; set; }
        public int DepartmentId { get; set; }
        public string Department { get; set; }
        public int LocationId { get; set; }
        public string Location { get; set; }
        public int PriorityId { get; set; }
        public string Priority { get; set; }
        public string EstimatedHours { get; set; }
        /// <summary>
        /// Every DateTime here stays at DateTime.MinValue until it is assigned, so an unset date
        /// reads as that value rather than as null.
        /// </summary>
        public DateTime IssueDate { get; set; }
        public int AssignedEnggId { get; set; }
        public string AssignedEngg { get; set; }
        public int SpecialityId { get; set; }
        public string Speciality { get; set; }
        public int SubCodeId { get; set; }
        public string SubCode { get; set; }
        public int StatusId { get; set; }
        public string Status { get; set; }
        public DateTime StatusDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Request { get; set; }
        public string Action { get; set; }
        public int InitialId { get; set; }
        public string Initial { get; set; }
        public string Hours { get; set; }
        public string Premium { get; set; }
        /// <summary>
        /// StartDate and StartTime are text while StartDateTime is a DateTime. Nothing in this
        /// class keeps them in step, so code that changes one must update the others itself.
        /// </summary>
        public string StartDate { get; set; }
        public string StartTime { get; set; }
        public DateTime StartDateTime { get; set; }
        
        public string LabourLumSum { get; set; }
        public int WOCodeId { get; set; }
        public string WOCode { get; set; }
        public int ComponentId { get; set; }
        public string Component { get; set; }
        public int POId { get; set; }
        public string PO { get; set; }
        public int PartId { get; set; }
        public string Part { get; set; }
        public string Quantity { get; set; }
        public string PartLumSum { get; set; }
        public int StorageLocationId { get; set; }
        public string StorageLocation { get; set; }
        public string TesterControl { get; set; }
        public string DownTime { get; set; }
        public string DPCCode { get; set; }
        /// <summary>
        /// Tester, downtime and DPC selections each appear in several forms: a display string, an
        /// id string, a typed list and an id/text pair list. None of these is derived from another
        /// here.
        /// </summary>
        public string TesterControl_IDs { get; set; }
        public string DownTime_IDs { get; set; }
        public string DPCCode_IDs { get; set; }
        public int BillingCodeId { get; set; }
        public string BillingCode { get; set; }
        public bool IsBilling { get; set; }
        public bool IsAverage { get; set; }
        public int MTaskId { get; set; }
        /// <summary>
        /// The lists have no initializers, so each one is null until something assigns it.
        /// </summary>
        public List<EquipmentInventory> TesterControls { get; set; }
        public List<DownWO> Downtimes { get; set; }
        public List<FdaDPC> DPCCodes { get; set; }
        public List<WOAttachment> Attachments { get; set; }
        public List<PmTask> LstPmTasks { get; set; }

        /// <summary>
        /// Each pair holds an int id as Key and its display text as Value.
        /// </summary>
        public List<KeyValuePair<int,string>> TesterControlList { get; set; }
        public List<KeyValuePair<int, string>> DownTimeList { get; set; }
        public List<KeyValuePair<int, string>> DPCCodeList { get; set; }

        public bool IsFailureWOUpdate { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Category and specific values follow the same id plus name pattern as the lookups above.
        /// </summary>
        public int CategoryId { get; set; }
        public string SpecificName { get; set; }
        public int SpecificId { get; set; }
    }
}
