/*
 * Carries the values of one work order from the app as a flat request object, mostly as numeric
 * ids rather than nested entities. No member has a JSON attribute, so Newtonsoft uses the property
 * names as keys. Lists such as attachments, PM tasks, tester ids and downtime ids stay null unless
 * the caller creates them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TALRIVIA.Models;

namespace TALRIVIA.Models
{
	public class WorkOrderRequest
	{
		public int WoNo { get; set; }
		public int ControlNo { get; set; }
		public int RequesterNo { get; set; }
		public int DepartmentNo { get; set; }
		public int LocationNo { get; set; }
		public int PriorityNo { get; set; }
		public int WoTypeNo { get; set; }
		/// <summary>
		/// EstHours is decimal like WorkOrder.WOEstimateHrs, while Hours and the lump sums below
		/// are double, so moving values between them needs a cast.
		/// </summary>
		public decimal EstHours { get; set; }
		public DateTime IssueDate { get; set; }
		public int AssgnEngNo { get; set; }
		public int SpecialityNo { get; set; }
		public int SubCodeNo { get; set; }
		public int StatusId { get; set; }
		public DateTime StatusDate { get; set; }
		public DateTime DueDate { get; set; }
		public int ProcedureId { get; set; }
		public string RequestComment { get; set; }
		public string ActionComment { get; set; }
		public int IntialsId { get; set; }
		public DateTime StartDate { get; set; }
		public Double Hours { get; set; }
		public Double LabourLumpSum { get; set; }
		public int WoCodeId { get; set; }
		public int ComponentId { get; set; }
		public int POId { get; set; }
		public int PartId { get; set; }
		public Double Quantity { get; set; }
		public Double PartLumpSum { get; set; }
		public int StorageLocationId { get; set; }
		public List<int> TesterControlId { get; set; }
		public List<int> DownTimeId { get; set; }
		public List<WOAttachment> Attachment { get; set; }
		/// <summary>
		/// The flags isBillable and isAvg are named isBilliable and isAverage on WorkOrderResponse,
		/// so JSON produced from one type does not fill the other.
		/// </summary>
		public bool isBillable { get; set; }
		public decimal Premium { get; set; }
		public List<int> DeviceProblemCodeId { get; set; }
		public int BillingCodeId { get; set; }
		public bool isAvg { get; set; }
		public List<PmTask> PMTasks { get; set; }
		public string SignatureString { get; set; }
		public DateTime SignatureTimestamp { get; set; }
		public bool IsUpdateWO { get; set; }
		public List<int> PendingWOList{ get; set; }
		public int MtSchedEqmFqID { get; set; }
		public string LabourString { get; set; }
		/// <summary>
		/// GroupWOList and GroupWOID carry grouped orders; the list holds WorkOrdersSummary items
		/// rather than plain ids.
		/// </summary>
		public List<WorkOrdersSummary> GroupWOList { get; set; }
		public int GroupWOID { get; set; }
		public string DeptName { get; set; }
		public string LocationName { get; set; }
		public string ServiceArea { get; set; }
		public bool IsFailureWO { get; set; }
		public int ParentWOId { get; set; }
        public int CategoryID { get; set; }
        public int SpecificID { get; set; }
		public bool IsFailureView { get; set; }

		/// <summary>
		/// Each Updated value has a matching isUpdated flag below, and the same names exist on
		/// WorkOrder.
		/// </summary>
		public string UpdatedAssetNo { get; set; }
		public string UpdatedSerialNo { get; set; }
		public string UpdatedEQType { get; set; }
		public string UpdatedModel { get; set; }
		public string UpdatedManufacturer { get; set; }
		public int UpdatedEQTypeId { get; set; }
		public int UpdatedModelId { get; set; }
		public int UpdatedManufacturerId { get; set; }
		public bool isUpdatedAssetNo { get; set; }
		public bool isUpdatedSerialNo { get; set; }
		public bool isUpdatedEQType { get; set; }
		public bool isUpdatedModel { get; set; }
		public bool isUpdatedManufacturer { get; set; }
		public string LaborEng { get; set; }
		public DateTime LaborStatDate { get; set; }
		public int WorkOrderId { get; set; }

		public int UpdatedEQLocationNo { get; set; }
		public string UpdatedEQLocationName { get; set; }
		public bool isUpdatedEQLocation { get; set; }
	}
}
