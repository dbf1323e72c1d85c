/*
 * Holds one frequency row of the mtschedgroupsfreq table, stored in SQLite and read from JSON
 * under the same names. It links to MtSchedGroupsPm through mt_eqm_pm_id and groups_id. It carries
 * a flag for each weekday plus a week-of-month number.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    /// <summary>
    /// No property carries [PrimaryKey], so sqlite-net's key-based Get, Update and Delete cannot be
    /// used on this type.
    /// </summary>
    [Table("mtschedgroupsfreq")]
    public class MtSchedGroupsFrequency
    {
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqFrequencyId { get; set; }
        /// <summary>
        /// Same column as MtSchedGroupsPm.MtEqinvPmID, which is that table's primary key.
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
        [Column("groups_id")]
        [JsonProperty("groups_id")]
        public int GroupID { get; set; }
        [Column("nweekofmonth")]
        [JsonProperty("nweekofmonth")]
        public int NWeekOfMonth { get; set; }
    }
}
