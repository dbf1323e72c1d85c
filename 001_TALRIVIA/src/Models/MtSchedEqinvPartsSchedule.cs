/*
 * Maps "mtschedeqinvpartsched" rows listing parts and quantities per equipment frequency entry. A
 * SQLite-generated local key is kept apart from the server's id column, so the server id is not
 * unique in the local table.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtschedeqinvpartsched")]
    public class MtSchedEqinvPartsSchedule
    {
        /// <summary>
        /// JsonIgnore'd and generated on insert, so it never travels to or from the server.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        [Column("mt_eq_parts_sched_local_id")]
        [JsonIgnore]
        public int MtEqPartsSchedLocalId { get; set; }
        [Column("mt_eq_parts_sched_id")]
        [JsonProperty("mt_eq_parts_sched_id")]
        public int MtEqPartsSchedId { get; set; }
        [Column("parts_id")]
        [JsonProperty("parts_id")]
        public int PartsId { get; set; }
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
        /// Points to mt_eqm_fq_id, the key of "mtschedeqinvfreq".
        /// </summary>
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqModelFrequencyId { get; set; }
        [Column("cnotes")]
        [JsonProperty("cnotes")]
        public string CNotes { get; set; }
        /// <summary>
        /// Stored per part row, so each row carries its own area type.
        /// </summary>
        [Column("areatyp_id")]
        [JsonProperty("areatyp_id")]
        public int AreaTypeId { get; set; }
    }
}
