/*
 * Maps the space table, shaped like room and wing: a description, corp_id, an active flag and
 * sitepro_id, with matching JSON names.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("space")]
    public class Space
    {
        /// <summary>
        /// The property keeps the column's own name, space_id. The caller supplies this key; SQLite
        /// does not generate it.
        /// </summary>
        [PrimaryKey, Column("space_id"), JsonProperty("space_id")]
        public int space_id
        {
            get; set;
        }
        [Column("space_descr"), JsonProperty("space_descr")]
        public string SpaceDescription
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
