/*
 * Maps "mtask" rows: server-keyed task definitions with a name, number, text, control type,
 * numeric bounds and hours, scoped by corp_id and areatyp_id.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtask")]
    public class MTask
    {
        [PrimaryKey]
        [Column("mtask_id")]
        [JsonProperty("mtask_id")]
        public int MTaskId { get; set; }
        [Column("mttasknam")]
        [JsonProperty("mttasknam")]
        public string MTTaskName { get; set; }
        [Column("tasknum")]
        [JsonProperty("tasknum")]
        public int TaskNumber { get; set; }
        [Column("mttext")]
        [JsonProperty("mttext")]
        public string MTText { get; set; }
        /// <summary>
        /// Kept as a raw string; nothing in this class restricts which values are allowed.
        /// </summary>
        [Column("controltyp")]
        [JsonProperty("controltyp")]
        public string ControlType { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }
        /// <summary>
        /// MinValue and MaxValue are stored as independent doubles. Nothing here checks that the
        /// minimum is below the maximum, and absent values read as 0.
        /// </summary>
        [Column("minval")]
        [JsonProperty("minval")]
        public double MinValue { get; set; }
        [Column("maxval")]
        [JsonProperty("maxval")]
        public double MaxValue { get; set; }
        /// <summary>
        /// The mthours column is exposed as EstmHours.
        /// </summary>
        [Column("mthours")]
        [JsonProperty("mthours")]
        public double EstmHours { get; set; }
        [Column("areatyp_id")]
        [JsonProperty("areatyp_id")]
        public int AreaTypeId { get; set; }
    }
}
