/*
 * Maps one row of the dca table to JSON. The class exposes it as Component, with descr as
 * ComponentDescription and corp_id as ServiceAreaId.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("dca")]
    public class Component
    {
        /// <summary>
        /// The key is taken from the JSON dca_id, not assigned on insert.
        /// </summary>
        [PrimaryKey]
        [Column("dca_id"), JsonProperty("dca_id")]
        public int ComponentId { get; set; }
        [Column("descr"), JsonProperty("descr")]
        public string ComponentDescription { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }
    }
}
