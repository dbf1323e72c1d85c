/*
 * Maps the siteprop table of site names keyed by sitepro_id, the same column that Room, Space,
 * Wing and ServiceArea carry.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("siteprop")]
    public class SitepProp
    {
        [PrimaryKey, Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SitePropId
        {
            get; set;
        }
        [Column("sitename"), JsonProperty("sitename")]
        public string SiteName
        {
            get; set;
        }
    }
}
