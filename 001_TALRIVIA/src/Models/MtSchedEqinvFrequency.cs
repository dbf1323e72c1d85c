/*
 * Maps "mtschedeqinvfreq" rows that give, for one equipment item and one PM record, a frequency,
 * an occurs count and seven weekday flags. Keyed by the server's mt_eqm_fq_id, which the parts
 * schedule tables point to by the same column name.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtschedeqinvfreq")]
    public class MtSchedEqinvFrequency
    {
        [PrimaryKey]
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqFrequencyId { get; set; }
        /// <summary>
        /// Holds the mt_eqm_pm_id value that is the key of "mtschedeqinvpm".
        /// </summary>
        [Column("mt_eqm_pm_id")]
        [JsonProperty("mt_eqm_pm_id")]
        public int MtEqProcedureId { get; set; }
        [Column("freq")]
        [JsonProperty("freq")]
        public int Frequency { get; set; }
        [Column("occurs")]
        [JsonProperty("occurs")]
        public int Occurs { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        /// <summary>
        /// The seven day flags are independent bools. Nothing here requires at least one to be
        /// true, and any flag missing from the JSON stays false.
        /// </summary>
        [Column("lmon")]
        [JsonProperty("lmon")]
        public bool LMonday { get; set; }
        [Column("ltue")]
        [JsonProperty("ltue")]
        public bool LTuesday { get; set; }
        [Column("lwed")]
        [JsonProperty("lwed")]
        public bool LWednesday { get; set; }
        [Column("lthu")]
        [JsonProperty("lthu")]
        public bool LThursday { get; set; }
        [Column("lfri")]
        [JsonProperty("lfri")]
        public bool LFriday { get; set; }
        [Column("lsat")]
        [JsonProperty("lsat")]
        public bool LSaturday { get; set; }
        [Column("lsun")]
        [JsonProperty("lsun")]
        public bool LSunday { get; set; }
        [Column("eqinv_id")]
        [JsonProperty("eqinv_id")]
        public int EquipmentId { get; set; }

    }
}
