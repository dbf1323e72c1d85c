/*
 * Maps a ptreqtype lookup row; reqtype_id is the column PtRequest.RequestTypeID holds.
 */
using Newtonsoft.Json;
using SQLite;
namespace TALRIVIA.Models
{
	[Table("ptreqtype")]
	public class PartRequestType
	{
		[PrimaryKey]
		[Column("reqtype_id")]
		[JsonProperty("reqtype_id")]
		public int ReqTypeId { get; set; }

		[Column("reqtype")]
		[JsonProperty("reqtype")]
		public string ReqType { get; set; }

		[Column("corp_id")]
		[JsonProperty("corp_id")]
		public int ServiceAreaId { get; set; }

		/// <summary>
		/// Not read from JSON, so a deserialized object has IsActive false until it is set or
		/// loaded from SQLite.
		/// </summary>
		[Column("active")]
		[JsonIgnore]
		public bool IsActive { get; set; }
	}
}
