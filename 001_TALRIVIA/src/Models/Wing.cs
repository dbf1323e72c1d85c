/*
 * Maps the wing table, shaped like room and space: a description, corp_id, an active flag and
 * sitepro_id, with matching JSON names.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("wing")]
    public class Wing
    {
        /// <summary>
        /// The caller supplies this key. A repeated wing_id breaks the primary key.
        /// </summary>
        [PrimaryKey, Column("wing_id"), JsonProperty("wing_id")]
        public int WingId
        {
            get; set;
        }
        [Column("wing_descr"), JsonProperty("wing_descr")]
        public string WingDescription
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("active"), JsonProperty("active")]
        public bool IsActive
        {
            get; set;
        }
        [Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SiteProId
        {
            get; set;
        }
    }
}
