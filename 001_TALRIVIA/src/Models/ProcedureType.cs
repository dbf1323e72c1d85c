/*
 * Maps a proctype lookup row; proctyp_id is the column Procedure.ProcedureTypeId points to, and
 * column and JSON names are identical.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("proctype")]
    public class ProcedureType
    {
        [PrimaryKey]
        [Column("proctyp_id")]
        [JsonProperty("proctyp_id")]
        public int ProcedureTypeId { get; set; }

        [Column("mptypename")]
        [JsonProperty("mptypename")]
        public string MPTypeName { get; set; }

        /// <summary>
        /// corp_id is named ServiceAreaId in C#, so raw SQL must use corp_id.
        /// </summary>
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }

        [Column("areatyp_id")]
        [JsonProperty("areatyp_id")]
        public int AreaTypeId { get; set; }
    }
}
