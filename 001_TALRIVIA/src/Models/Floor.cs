/*
 * Maps the server's floor records to the local "floor" table through matching column and JSON
 * names. The server supplies floor_id as the key, so it is not generated locally.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("floor")]
    public class Floor
    {
        [PrimaryKey]
        [Column("floor_id")]
        [JsonProperty("floor_id")]
        public int FloorId { get; set; }
        [Column("floor_descr")]
        [JsonProperty("floor_descr")]
        public string FloorDescription { get; set; }
        /// <summary>
        /// The corp_id column is exposed as ServiceAreaId, so raw SQL must use corp_id.
        /// </summary>
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }
        [Column("sitepro_id")]
        [JsonProperty("sitepro_id")]
        public int SiteProId { get; set; }
    }
}
