/*
 * Maps "mtschedeqtypefreq" rows giving a frequency and occurs count per eqtype_id. Like the model
 * frequency table, it declares no primary key, so rows can be inserted and queried but not updated
 * or deleted by key through sqlite-net.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtschedeqtypefreq")]
    public class MtSchedEqTypeFrequency
    {
        /// <summary>
        /// The column is still named mt_eqm_fq_id, like the other frequency tables.
        /// </summary>
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqFrequencyId { get; set; }
        [Column("eqtype_id")]
        [JsonProperty("eqtype_id")]
        public int EqTypeID { get; set; }
        [Column("freq")]
        [JsonProperty("freq")]
        public int Frequency { get; set; }
        [Column("occurs")]
        [JsonProperty("occurs")]
        public int Occurs { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
    }
}
