/*
 * Returns the detail of a work order with related records nested as objects, such as status,
 * priority, employees and billing code, where WorkOrderRequest carries only their ids. No
 * attribute renames any member, so the property names serve unchanged as JSON keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
	public class WorkOrderResponse
	{
		public int WoNo { get; set; }
        /// <summary>
        /// OthersWorkordersSummary lists other orders as WorkOrdersSummary items and is null until
        /// set.
        /// </summary>
        public List<WorkOrdersSummary> OthersWorkordersSummary { get; set; }
		public int PartId { get; set; }
		public string PartNum { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime DueDate { get; set; }
		public DateTime IssueDate { get; set; }
		public DateTime StatusDate { get; set; }
		public int ControlNo { get; set; }
		public Double Hours { get; set; }
		public decimal Premium { get; set; }
		public Double LabourLumpSum { get; set; }
		public WOCodes WoCode { get; set; }
		public Component Component { get; set; }
		public PO PONo { get; set; }
		public Double Quantity { get; set; }
		/// <summary>
		/// PartLumSum and LaborStartDate differ from PartLumpSum and LaborStatDate on
		/// WorkOrderRequest, so the JSON keys do not line up between the two types.
		/// </summary>
		public Double PartLumSum { get; set; }
		public WOStatus Status { get; set; }
		public Subcodes Subcode { get; set; }
		public Location StorageLocation { get; set; }
		public string ActionComment { get; set; }
		public BillingCodes BillingCode { get; set; }
		public List<EquipmentInventory> TesterControls { get; set; }
		public List<DownWO> DownTime { get; set; }
		public List<FdaDPC> DPCCodes { get; set; }
		public List<WOAttachment> Attachments { get; set; }
		public bool isBilliable { get; set; }
		public bool isAverage { get; set; }
		public string Department { get; set; }
		public string Location { get; set; }
		public string Speciality { get; set; }
		public string WOType { get; set; }
		/// <summary>
		/// Priority is a plain name while Priorities holds the full WOPriority record; the two are
		/// set independently.
		/// </summary>
		public string Priority { get; set; }
		public List<PmTask> PMTasks { get; set; }
		public decimal WOEstimateHrs { get; set; }
		public Employee Requester { get; set; }
		public Employee AssignedEngg { get; set; }
		public int SpecialityId { get; set; }
		public WOPriority Priorities { get; set; }
		public string ServiceArea { get; set; }
        public Category Category { get; set; }
        public Specific Specific { get; set; }
		public string Signature { get; set; }
		public DateTime SignatureTimestamp { get; set; }
		public string LaborEng { get; set; }
		public DateTime LaborStartDate { get; set; }
		public int WOTypeId { get; set; }
		public DateTime LastInspectionDate { get; set; }
	}
}
