/*
 * Represents a work order both as a row of the local SQLite table and as the JSON exchanged with
 * the server. Attributes split its members three ways. Members with both a column and a JSON key
 * travel both ways. Members marked JsonIgnore stay on the device. Members with no Column attribute
 * are still mapped by sqlite-net to columns named after the property. Every DateTime is
 * non-nullable, so a date missing from the payload stays DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;
using SQLite;
namespace TALRIVIA.Models
{
	[Table("workord")]
	public class WorkOrder
	{
		/// <summary>
		/// The primary key is this local counter, not the server id. The table therefore does not
		/// stop two rows from sharing one WorkOrderId, and lookups by server id need their own
		/// query.
		/// </summary>
		[PrimaryKey, AutoIncrement, Column("workord_local_id"), JsonIgnore]
		public int WorkOrderLocalId { get; set; }

		/// <summary>
		/// This is the server-side id, read from and written to JSON; as an int it is 0 until a
		/// value is assigned.
		/// </summary>
		[Column("workord_id"), JsonProperty("workord_id")]
		public int WorkOrderId { get; set; }

		[Column("mproc_id"), JsonProperty("mproc_id")]
		public int MProcedureId { get; set; }

		[Column("costcen_id"), JsonProperty("costcen_id")]
		public int DepartmentId { get; set; }

		[Column("request_id"), JsonProperty("request_id")]
		public int RequestId { get; set; }

		[Column("subcode_id"), JsonProperty("subcode_id")]
		public int SubCodeId { get; set; }

		[Column("wotype_id"), JsonProperty("wotype_id")]
		public int WOTypeId { get; set; }

		[Column("locatio_id"), JsonProperty("locatio_id")]
		public int LocationId { get; set; }

		[Column("mtspecl_id"), JsonProperty("mtspecl_id")]
		public int MTSpecialId { get; set; }

		[Column("woprior_id"), JsonProperty("woprior_id")]
		public int WOPriorityId { get; set; }

		[Column("wostat_id"), JsonProperty("wostat_id")]
		public int WOStatusId { get; set; }

		[Column("employe_id"), JsonProperty("employe_id")]
		public int EmployeeId { get; set; }

		[Column("msched_id"), JsonProperty("msched_id")]
		public int MScheduleId{ get; set; }

		[Column("woesthrs"), JsonProperty("woesthrs")]
		public decimal WOEstimateHrs { get; set; }

		[Column("wocdate"), JsonProperty("wocdate")]
		public DateTime WOStatusDate { get; set; }

		[Column("wosdate"), JsonProperty("wosdate")]
		public DateTime WOIssueDate { get; set; }

		[Column("rtext"), JsonProperty("rtext")]
		public string Request { get; set; }

		[Column("atext"), JsonProperty("atext")]
		public string Action { get; set; }

		[Column("cuser"), JsonProperty("cuser")]
		public string CUser { get; set; }

		[Column("corp_id"), JsonProperty("corp_id")]
		public int ServiceAreaId { get; set; }

		[Column("wonumber"), JsonProperty("wonumber")]
		public int WONumber { get; set; }

		[Column("rowguid"), JsonIgnore]
		public int RowGUID { get; set; }

		[Column("wonid"), JsonProperty("wonid")]
		public string wonid{ get; set; }

		[Column("bc_id"), JsonProperty("bc_id")]
		public int BillingCodeId { get; set; }

		/// <summary>
		/// IsSynchData and LastSynchDate are local sync bookkeeping; both are left out of JSON, so
		/// the payload never carries or sets them.
		/// </summary>
		[Column("is_synched"), JsonIgnore]
		public int IsSynchData { get; set; }

		[Column("last_synched"), JsonIgnore]
		public DateTime LastSynchDate { get; set; }

		[Column("duedate"), JsonProperty("duedate")]
		public DateTime DueDate { get; set; }

		[Column("signature"), JsonIgnore]
		public string Signature { get; set; }

		[Column("isresponded"), JsonIgnore]
		public DateTime IsResponded { get; set; }

		[Column("isescalated"), JsonIgnore]
		public bool IsEscalated { get; set; }

		[Column("isattachment"), JsonIgnore]
		public bool IsAttchment { get; set; }

		[Column("inserted_date"), JsonIgnore]
		public DateTime InsertedDate { get; set; }

		/// <summary>
		/// IsLocallyCreated is kept only on the device and is not part of the JSON payload.
		/// </summary>
		[Column("islocallycreated"), JsonIgnore]
		public bool IsLocallyCreated { get; set; }

        [Column("category_id"), JsonProperty("category_id")]
        public int CategoryID { get; set; }

        /// <summary>
        /// The column is ws_id but the JSON key is wis_id, so the two sides name this value
        /// differently.
        /// </summary>
        [Column("ws_id"), JsonProperty("wis_id")]
        public int SpecificID { get; set; }

		/// <summary>
		/// This member has no JSON attribute, so Newtonsoft serializes it under its property name,
		/// RespondedDate, unlike the snake_case keys around it.
		/// </summary>
		[Column("responded_in")]
		public DateTime RespondedDate { get; set; }

		[Column("isaccept"),JsonIgnore]
		public bool IsAccept { get; set; }

		[Column("isdecline"), JsonIgnore]
		public bool IsDecline { get; set; }

		[Column("acceptedate"), JsonProperty("acceptedate")]
		public DateTime AcceptedDate { get; set; }

		[Column("accept_status"), JsonProperty("accept_status")]
		public int AcceptStatus { get; set; }

		[Column("is_networkconnectivity"), JsonIgnore]
		public bool IsNetworkConnectivity { get; set; }

		[Column("parenttaskwo_id"), JsonProperty("parenttaskwo_id")]
		public int TaskWoId { get; set; }

		[Column("parentwo_id"), JsonProperty("parentwo_id")]
		public int ParentWoId { get; set; }

		[Column("signature_timestamp"), JsonProperty("signature_timestamp")]
		public DateTime SignatureTimestamp { get; set; }

		[Column("rhnumber"), JsonProperty("rhnumber")]
		public int RhNumber { get; set; }

		/// <summary>
		/// From here down no member has a Column attribute. sqlite-net still maps each public
		/// property to a column named after the property unless it carries Ignore. JsonIgnore keeps
		/// all of these out of the payload.
		/// </summary>
		[JsonIgnore]
		public string deviceMac { get; set; }

		[JsonIgnore]
		public string DepartmentName { get; set; }

		[JsonIgnore]
		public string LocationDescription { get; set; }

		[JsonIgnore]
		public string AreaName { get; set; }

		[JsonIgnore]
		public string MSpeciality { get; set; }

		[JsonIgnore]
		public string Status { get; set; }

		[JsonIgnore]
		public string Subcode { get; set; }

		[JsonIgnore]
		public string BillingCode { get; set; }

		[JsonIgnore]
		public string TypeName { get; set; }

		[JsonIgnore]
		public string PriorityName { get; set; }

		/// <summary>
		/// Each Updated value pairs with an isUpdated flag below, matching same-named members of
		/// WorkOrderRequest, so they can be copied across by name.
		/// </summary>
		[JsonIgnore]
		public string UpdatedAssetNo { get; set; }

		[JsonIgnore]
		public string UpdatedSerialNo { get; set; }

		[JsonIgnore]
		public string UpdatedEQType { get; set; }

		[JsonIgnore]
		public string UpdatedModel { get; set; }

		[JsonIgnore]
		public string UpdatedManufacturer { get; set; }

		[JsonIgnore]
		public int UpdatedEQTypeId { get; set; }

		[JsonIgnore]
		public int UpdatedModelId { get; set; }

		[JsonIgnore]
		public int UpdatedManufacturerId { get; set; }

		[JsonIgnore]
		public bool isUpdatedAssetNo { get; set; }

		[JsonIgnore]
		public bool isUpdatedSerialNo { get; set; }

		[JsonIgnore]
		public bool isUpdatedEQType { get; set; }

		[JsonIgnore]
		public bool isUpdatedModel { get; set; }

		[JsonIgnore]
		public bool isUpdatedManufacturer { get; set; }

		[JsonIgnore]
		public string LaborEng { get; set; }

		[JsonIgnore]
		public DateTime LaborStatDate { get; set; }

		/// <summary>
		/// This location pair uses different names from WorkOrderRequest, which calls them
		/// UpdatedEQLocationNo and UpdatedEQLocationName, so copying them needs an explicit
		/// mapping.
		/// </summary>
		[JsonIgnore]
		public bool isUpdatedEQLocation { get; set; }

		[JsonIgnore]
		public int UpdatedEQLocationID { get; set; }

		[JsonIgnore]
		public string UpdatedEQLocationDescription { get; set; }

		/// <summary>
		/// LastInspectionDate also appears on WorkOrderResponse and WorkOrdersSummary under the
		/// same name.
		/// </summary>
		[JsonIgnore]
		public DateTime LastInspectionDate { get; set; }

		[JsonIgnore]
		public string LoginToken { get; set; }
	}
}
