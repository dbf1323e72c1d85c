/*
 * Maps "mtschedeqmodelpartsched" rows listing a part and quantity per model frequency entry. The
 * key is auto-incremented by SQLite but is also read from and written to JSON.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtschedeqmodelpartsched")]
    public class MtSchedEqModelPartsSchedule
    {
        /// <summary>
        /// Both AutoIncrement and JsonProperty are set, so a value arriving in JSON and one
        /// generated by SQLite share this property.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        [Column("mt_eqm_parts_sched_id")]
        [JsonProperty("mt_eqm_parts_sched_id")]
        public int MtEqModelPartsSchedId { get; set; }
        [Column("parts_id")]
        [JsonProperty("parts_id")]
        public int PartsId { get; set; }
        /// <summary>
        /// A double, so fractional quantities such as 0.5 are kept.
        /// </summary>
        [Column("qty")]
        [JsonProperty("qty")]
        public double Quantity { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("lcondition")]
        [JsonProperty("lcondition")]
        public bool LCondition { get; set; }
        /// <summary>
        /// Matches the mt_eqm_fq_id column of the model frequency table.
        /// </summary>
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqModelFrequencyId { get; set; }
        [Column("cnotes")]
        [JsonProperty("cnotes")]
        public string CNotes { get; set; }
        /// <summary>
        /// JsonIgnore'd, so it exists only in the local table and defaults to 0 for rows built from
        /// JSON.
        /// </summary>
        [Column("meterread")]
        [JsonIgnore]
        public int MeterRead { get; set; }
    }
}
