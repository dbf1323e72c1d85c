/*
 * Maps a mproc row for a procedure, with identical SQLite column and JSON names, plus one flag
 * that lives only in memory.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("mproc")]
    public class Procedure
    {
        [PrimaryKey]
        [Column("mproc_id")]
        [JsonProperty("mproc_id")]
        public int ProcedureId { get; set; }

        [Column("mprocname")]
        [JsonProperty("mprocname")]
        public string ProcedureName { get; set; }

        [Column("procnum")]
        [JsonProperty("procnum")]
        public int ProcedureNumber { get; set; }

        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("proctyp_id")]
        [JsonProperty("proctyp_id")]
        public int ProcedureTypeId { get; set; }

        [Column("cnotes")]
        [JsonProperty("cnotes")]
        public string Notes { get; set; }

        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Marked [Ignore] and [JsonIgnore], so it is neither stored nor serialized. It is false on
        /// every object loaded from SQLite or JSON and must be set again each time.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool isSetForWorkOrder { get; set; }

        [Column("areatyp_id")]
        [JsonProperty("areatyp_id")]
        public int AreaTypId { get; set; }
    }
}
