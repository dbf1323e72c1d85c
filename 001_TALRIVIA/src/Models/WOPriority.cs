/*
 * Describes one work-order priority level, stored as a row of the local SQLite table and filled
 * from JSON whose keys mostly match the column names.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
   [Table("woprior")]
    public class WOPriority
    {
        /// <summary>
        /// The key has no AutoIncrement, so the id comes from the JSON payload, and a second row
        /// with the same id cannot be inserted.
        /// </summary>
        [PrimaryKey, Column("woprior_id")]
		[JsonProperty("woprior_id")]
		public int WOPriorityId{ get; set; }

		[Column("prioname")]
		[JsonProperty("prioname")]
		public string PriorityName { get; set; }

		[Column("responsetime")]
		[JsonProperty("responsetime")]
		public decimal ResponseTime { get; set; }

		[Column("closetime")]
		[JsonProperty("closetime")]
		public decimal CloseTime { get; set; }

		[Column("esctime")]
		[JsonProperty("esctime")]
		public decimal EstimateTime { get; set; }

		[Column("corp_id")]
		[JsonProperty("corp_id")]
		public int ServiceAreaId { get; set; }

		[Column("active")]
		[JsonProperty("active")]
		public bool IsActive { get; set; }

		[Column("hexcode")]
		[JsonProperty("hexcode")]
		public string ColorCode {get;set;}

		/// <summary>
		/// The column is named sequence but the JSON key is priority_sequence, so the table and the
		/// payload use different names for this value.
		/// </summary>
		[Column("sequence")]
		[JsonProperty("priority_sequence")]
		public int Sequence { get; set; }

		/// <summary>
		/// ParentID and DefaultEstimateTime are excluded from JSON, so they are only ever set and
		/// read on the device.
		/// </summary>
		[Column("parentid")]
		[JsonIgnore]
		public int ParentID { get; set; }

		[Column("default_esctime")]
		[JsonIgnore]
		public decimal DefaultEstimateTime { get; set; }
    }
}
