/*
 * Flat list row for one work order, with display strings kept next to the ids they describe, such
 * as Priority and PriorityNo.
 */
using System;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
	public class WorkOrdersSummary
	{
		public int WoId { get; set; }
        /// <summary>
        /// WoNo is a string here but an int on WorkOrderRequest and WorkOrderResponse, so it needs
        /// a conversion when copied.
        /// </summary>
        public string WoNo { get; set; }
		public int WoTypeNo { get; set; }
		public int EquipmentId { get; set; }
		public string ControlNo { get; set; }
		public string AssetNo { get; set; }
		public int PartId { get; set; }
		public string WoType{ get; set; }
		public DateTime IssueDate { get; set; }
		public string Priority { get; set; }
		public string Department { get; set; }
		public string Location { get; set; }
		public int ProcedureId { get; set; }
		public string Procedure { get; set; }
		/// <summary>
		/// EquId is a separate property from EquipmentId, and nothing ties their values together.
		/// </summary>
		public int EquId { get; set; }
		public string Request { get; set; }
		public string EQType { get; set; }
		public int LocationNo { get; set; }
		public int PriorityNo { get; set; }
		public int DepartmentNo { get; set; }
		public string Speciality { get; set; }
		public int SpecialityNo { get; set; }
		public string SerialId { get; set; }
		public int EQTypeId { get; set; }
		public int ModelId { get; set; }
		public string Model { get; set; }
		public int AssignEngID { get; set; }
		public string AssignEngName { get; set; }
		public bool IsLocallyCreated { get; set; }
		/// <summary>
		/// GroupWOId and GroupWOID are two distinct properties that differ only in case; setting
		/// one leaves the other unchanged.
		/// </summary>
		public int GroupWOId { get; set; }
		public int GroupWOID { get; set; }
		/// <summary>
		/// PriorityHours is an int, while WOPriority stores its times as decimals.
		/// </summary>
		public int PriorityHours { get; set; }
		public string Custodian { get; set; }
		public string OwnershipDescription { get; set; }
		public string Manufacturer { get; set; }
		public string LOS { get; set; }
		public string Hospital { get; set; }
		public string LaborEng { get; set; }
		public DateTime LastInspectionDate { get; set; }
	}

}
