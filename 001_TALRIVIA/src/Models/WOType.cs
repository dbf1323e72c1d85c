/*
 * Maps one work-order type to a local SQLite row and to JSON, using the same name for each column
 * and its key, with the server id as primary key.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
   [Table("wotype")]
public class WOType
{
		[PrimaryKey, Column("wotype_id")] [JsonProperty("wotype_id")]
		public int WOTypeId { get; set; }

		[Column("typename")] [JsonProperty("typename")]
		public string TypeName { get; set; }

		[Column("wotypecat")] [JsonProperty("wotypecat")]
		public string WOTypeCategory { get; set; }

		[Column("corp_id")] [JsonProperty("corp_id")]
		public int ServiceAreaId { get; set; }

		[Column("active")] [JsonProperty("active")]
		public bool IsActive { get; set; }
	}
}
