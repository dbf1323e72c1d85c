/*
 * Maps a locally stored ptrequest row with a local AutoIncrement key, the server ptreq_id, and
 * request details: department, requester, dates, type, work order, equipment, and approval and
 * status flags. Only PtRequestLocalID, RequestNo and AppOrRejDate lack JsonIgnore, so JSON holds
 * only those three, under their C# names.
 */
using Newtonsoft.Json;
using SQLite;
using System;
namespace TALRIVIA.Models
{
	[Table("ptrequest")]
	public class PtRequest
	{
		/// <summary>
		/// sqlite-net fills this on insert when it is 0. PartRequisition rows refer to PtRequestID,
		/// not to this key.
		/// </summary>
		[PrimaryKey]
		[AutoIncrement]
		[Column("ptrequest_local_id")]
		public int PtRequestLocalID { get; set; }

		[Column("ptreq_id")]
		[JsonIgnore]
		public int PtRequestID { get; set; }

		[Column("requestno")]
		public int RequestNo { get; set; }

		[Column("department_id")]
		[JsonIgnore]
		public int DepartmentID { get; set; }

		[Column("dptname")]
		[JsonIgnore]
		public string DepartmentName { get; set; }

		[Column("requester")]
		[JsonIgnore]
		public string Requester { get; set; }

		[Column("requester_id")]
		[JsonIgnore]
		public int RequesterID { get; set; }

		[Column("reqemail")]
		[JsonIgnore]
		public string RequesterEmail { get; set; }

		[Column("reqphone")]
		[JsonIgnore]
		public string RequesterPhone { get; set; }

		[Column("reqdate")]
		[JsonIgnore]
		public DateTime RequestDate { get; set; }

		/// <summary>
		/// Same column as PartRequestType.ReqTypeId.
		/// </summary>
		[Column("reqtype_id")]
		[JsonIgnore]
		public int RequestTypeID { get; set; }

		[Column("workord_id")]
		[JsonIgnore]
		public int WorkOrderID { get; set; }

		[Column("corp_id")]
		[JsonIgnore]
		public int ServiceAreaID { get; set; }

		/// <summary>
		/// An int rather than a bool like IsCancel and IsCompleted.
		/// </summary>
		[Column("is_apprrej")]
		[JsonIgnore]
		public int IsAppOrRej { get; set; }

		[Column("apprejon")]
		public DateTime AppOrRejDate { get; set; }

		[Column("apprejby")]
		[JsonIgnore]
		public string AppOrRejBy { get; set; }

		[Column("cnotes")]
		[JsonIgnore]
		public string CNotes { get; set; }

		[Column("is_cancel")]
		[JsonIgnore]
		public bool IsCancel { get; set; }

		[Column("is_completed")]
		[JsonIgnore]
		public bool IsCompleted { get; set; }

		[Column("is_wo_for_delivery_only")]
		[JsonIgnore]
		public bool IsWOForDeliveryOnly { get; set; }

		[Column("is_issue_requisition")]
		[JsonIgnore]
		public bool IsIssueRequisition { get; set; }

		[Column("eqinv_id")]
		[JsonIgnore]
		public int EquipmentID { get; set; }
	}
}
