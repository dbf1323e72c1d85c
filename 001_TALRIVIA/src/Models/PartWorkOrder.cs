/*
 * Maps a partwo row that records a part used on a work order, kept in local SQLite and exchanged
 * with the server as JSON. Each row has two ids: a local AutoIncrement key that never goes to
 * JSON, and the server's partwo_id. RowGUID, WOSDate, IsPartRequest and IsSynch are also
 * JsonIgnore, so they live only locally.
 */
using Newtonsoft.Json;
using SQLite;
using System;
namespace TALRIVIA.Models
{
	[Table("partwo")]
	public class PartWorkOrder
	{
		/// <summary>
		/// Filled by sqlite-net on insert when it is 0. It is independent of PartWorkOrderId, which
		/// comes from the server JSON.
		/// </summary>
		[PrimaryKey]
		[AutoIncrement]
		[Column("partwo_local_id")]
		[JsonIgnore]
		public int PartWorkOrderLocalId { get; set; }

		[Column("partwo_id")]
		[JsonProperty("partwo_id")]
		public int PartWorkOrderId { get; set; }

		[Column("workord_id")]
		[JsonProperty("workord_id")]
		public int WorkOrderId { get; set; }

		[Column("quanwo")]
		[JsonProperty("quanwo")]
		public double QuantiyPartWorkOrder { get; set; }

		[Column("ondate")]
		[JsonProperty("ondate")]
		public DateTime OnDate { get; set; }

		/// <summary>
		/// UnitCost and PartCost are decimal while QuantiyPartWorkOrder and PartAmount are double,
		/// so arithmetic mixing them needs an explicit cast in C#.
		/// </summary>
		[Column("unitcost")]
		[JsonProperty("unitcost")]
		public decimal UnitCost { get; set; }

		[Column("partamt")]
		[JsonProperty("partamt")]
		public double PartAmount { get; set; }

		[Column("partcost")]
		[JsonProperty("partcost")]
		public decimal PartCost { get; set; }

		[Column("costedit")]
		[JsonProperty("costedit")]
		public bool EditCost { get; set; }

		[Column("eqinv_id")]
		[JsonProperty("eqinv_id")]
		public int EquipmentId { get; set; }

		[Column("wocodes_id")]
		[JsonProperty("wocodes_id")]
		public int WOCodesId { get; set; }

		[Column("parts_id")]
		[JsonProperty("parts_id")]
		public int PartsId { get; set; }

		[Column("units_id")]
		[JsonProperty("units_id")]
		public int UnitsId { get; set; }

		[Column("po_id")]
		[JsonProperty("po_id")]
		public int PoId { get; set; }

		[Column("corp_id")]
		[JsonProperty("corp_id")]
		public int ServiceAreaId { get; set; }

		[Column("prtaverage")]
		[JsonProperty("prtaverage")]
		public bool PartAverage { get; set; }
		[Column("rowguid")]
		[JsonIgnore]
		public int RowGUID { get; set; }

		[Column("wosdate")]
		[JsonIgnore]
		public DateTime WOSDate { get; set; }

		[Column("partnum")]
		[JsonProperty("partnum")]
		public string PartNumber { get; set; }

		[Column("cnotes")]
		[JsonProperty("cnotes")]
		public string CNotes { get; set; }

		[Column("isbillable")]
		[JsonProperty("isbillable")]
		public bool IsBillable { get; set; }

		[Column("storloc_id")]
		[JsonProperty("storloc_id")]
		public int StoragelocationId { get; set; }

		[Column("isvendor")]
		[JsonProperty("isvendor")]
		public bool IsVendor { get; set; }

		[Column("isbilled")]
		[JsonProperty("isbilled")]
		public bool IsBilled { get; set; }

		[Column("is_part_request")]
		[JsonIgnore]
		public bool IsPartRequest { get; set; }

		/// <summary>
		/// Defaults to true for any newly constructed object. A row read from SQLite takes the
		/// stored value instead, and JSON never sets it.
		/// </summary>
		[Column("is_synch")]
		[JsonIgnore]
		public bool IsSynch { get; set; } = true;

	}
}
