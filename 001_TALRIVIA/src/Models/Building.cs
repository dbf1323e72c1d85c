/*
 * Maps one building row to the building table and to JSON. The corp_id field is exposed as
 * ServiceAreaId.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("building")]
    public class Building
    {
        /// <summary>
        /// The key comes from the server, not from SQLite. A repeated building_id clashes with the
        /// stored row unless an insert-or-replace is used.
        /// </summary>
        [PrimaryKey]
        [Column("building_id"), JsonProperty("building_id")]
        public int BuildingId { get; set; }
        [Column("building_descr"), JsonProperty("building_descr")]
        public string BuildingDescription { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }
        [Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SiteProId { get; set; }
    }
}
