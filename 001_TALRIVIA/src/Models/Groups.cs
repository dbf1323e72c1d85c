/*
 * Maps the "groups" table and JSON, keyed by the server's groups_id, with a description, corp_id
 * and an active flag.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("groups")]
    public class Groups
    {
        [PrimaryKey]
        [Column("groups_id")]
        [JsonProperty("groups_id")]
        public int groups_id { get; set; }
        [Column("descr")]
        [JsonProperty("descr")]
        public string Description { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }
    }
}
