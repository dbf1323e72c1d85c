/*
 * Maps a mtschedgroupspm row, keyed by mt_eqm_pm_id, that ties a group to a procedure, a priority,
 * an employee and a service area by their ids. Frequency rows in MtSchedGroupsFrequency point back
 * to it through the same column.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("mtschedgroupspm")]
    public class MtSchedGroupsPm
    {
        /// <summary>
        /// Key comes from the server; it is not AutoIncrement.
        /// </summary>
        [PrimaryKey]
        [Column("mt_eqm_pm_id")]
        [JsonProperty("mt_eqm_pm_id")]
        public int MtEqinvPmID { get; set; }
        [Column("groups_id")]
        [JsonProperty("groups_id")]
        public int GroupsID { get; set; }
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
        [Column("lemployee")]
        [JsonProperty("lemployee")]
        public bool LEmployee { get; set; }
    }
}
