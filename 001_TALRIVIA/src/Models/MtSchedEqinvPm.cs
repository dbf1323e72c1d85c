/*
 * Maps "mtschedeqinvpm" rows tying an equipment item to a PM procedure, a priority, an employee
 * and a corp, with two flags. Its server-supplied mt_eqm_pm_id key is what MtSchedEqinvFrequency
 * rows carry in their own mt_eqm_pm_id column.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtschedeqinvpm")]
    public class MtSchedEqinvPm
    {
        [PrimaryKey]
        [Column("mt_eqm_pm_id")]
        [JsonProperty("mt_eqm_pm_id")]
        public int MtEqinvPmID { get; set; }
        [Column("eqinv_id")]
        [JsonProperty("eqinv_id")]
        public int EqinvID { get; set; }
        [Column("pmproc_id")]
        [JsonProperty("pmproc_id")]
        public int ProcedureID { get; set; }
        [Column("woprior_id")]
        [JsonProperty("woprior_id")]
        public int PriorityID { get; set; }
        [Column("employe_id")]
        [JsonProperty("employe_id")]
        public int EmployeeID { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaID { get; set; }
        /// <summary>
        /// LSchedule and LEmployee are plain flags. Boolean and bool are the same type, so both map
        /// the same way.
        /// </summary>
        [Column("lschedule")]
        [JsonProperty("lschedule")]
        public bool LSchedule { get; set; }
        [Column("lemployee")]
        [JsonProperty("lemployee")]
        public Boolean LEmployee { get; set; }
    }
}
