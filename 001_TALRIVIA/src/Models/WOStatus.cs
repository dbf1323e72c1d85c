/*
 * Holds one work-order status as a row of the local SQLite table, with each column named the same
 * as its JSON key.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("wostat")]
    public class WOStatus
    {     
        /// <summary>
        /// The id is taken from the payload rather than generated, since the key has no
        /// AutoIncrement.
        /// </summary>
        [PrimaryKey, Column("wostat_id")]
		[JsonProperty("wostat_id")]
		public int WOStatusId { get; set; }

		[Column("statname")]
		[JsonProperty("statname")]
		public string StatusName { get; set; }

		[Column("lnotpending")]
		[JsonProperty("lnotpending")]
		public bool LNotPending { get; set; }

		[Column("corp_id")]
		[JsonProperty("corp_id")]
		public int ServiceAreaId { get; set; }

		[Column("active")]
		[JsonProperty("active")]
		public bool IsActive { get; set; }

		[Column("cnotes")]
		[JsonProperty("cnotes")]
		public string CNotes { get; set; }
    }
}
