/*
 * Stores the server's setup reply in the local worange table. JSON fields are mapped by lowercase
 * names, while CurrentWoId and IsActive are JsonIgnore and exist only in SQLite.
 */
using Newtonsoft.Json;
using SQLite;
namespace TALRIVIA.Models
{
	[Table("worange")]
	public class NewUserSetupResponse
	{
		/// <summary>
		/// AutoIncrement: insert with 0 and sqlite-net writes the new id back to the object.
		/// </summary>
		[PrimaryKey]
		[AutoIncrement]
		[Column("RangeId")]
		[JsonProperty("RangeId")]
		public int RangeId { get; set; }

		[Column("DeviceMac")]
		[JsonProperty("devicemac")]
		public string DeviceMac { get; set; }

		[Column("EndId")]
		[JsonProperty("endid")]
		public int EndId { get; set; }

		[Column("StartId")]
		[JsonProperty("startid")]
		public int StartId { get; set; }

		[Column("UqId")]
		[JsonProperty("uq_id")]
		public int UqId { get; set; }

		[Column("CurrentWoId")]
		[JsonIgnore]
		public int CurrentWoId { get; set; }

		[Column("IsActive")]
		[JsonIgnore]
		public bool IsActive { get; set; }

		[Column("UserName")]
		[JsonProperty("username")]
		public string UserName { get; set; }
	}
}
