/*
 * Maps a mtschedmprocfreq row giving a frequency, an occurrence count and estimated hours for one
 * procedure, with identical JSON and column names.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    /// <summary>
    /// Declares no [PrimaryKey], so sqlite-net's key-based Get, Update and Delete are not available
    /// for it.
    /// </summary>
    [Table("mtschedmprocfreq")]
    public class MtSchedMprocFrequency
    {
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqFrequencyId { get; set; }
        /// <summary>
        /// Same column name as Procedure.ProcedureId.
        /// </summary>
        [Column("mproc_id")]
        [JsonProperty("mproc_id")]
        public int MProcedureID { get; set; }
        [Column("freq")]
        [JsonProperty("freq")]
        public int Frequency { get; set; }
        [Column("occurs")]
        [JsonProperty("occurs")]
        public int Occurs { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("esthours")]
        [JsonProperty("esthours")]
        public double EstHours { get; set; }
        [Column("rowguid")]
        [JsonProperty("rowguid")]
        public int RowGUID { get; set; }
        [Column("lreqforcomp")]
        [JsonProperty("lreqforcomp")]
        public bool LReqForCompletion { get; set; }
    }
}
