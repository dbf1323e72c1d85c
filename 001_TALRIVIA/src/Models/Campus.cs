/*
 * Maps one campus row to the campus table and to JSON. It has the same field layout as Building: a
 * server-assigned key, description, corp_id, active flag and sitepro_id.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("campus")]
    public class Campus
    {
        /// <summary>
        /// The id comes from the payload. It is not generated locally.
        /// </summary>
        [PrimaryKey]
        [Column("campus_id"), JsonProperty("campus_id")]
        public int CampusId { get; set; }
        [Column("campus_descr"), JsonProperty("campus_descr")]
        public string CampusDescription { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }
        [Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SiteProId { get; set; }
    }
}
