/*
 * Maps "minterval" rows with a server-assigned id, a type string and a description to SQLite and
 * JSON.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("minterval")]
    public class MIntervals
    {
        [PrimaryKey]
        [Column("mintervalid")]
        [JsonProperty("mintervalid")]
        public int MIntervalId { get; set; }
        [Column("mintervaltype")]
        [JsonProperty("mintervaltype")]
        public string MIntervalType { get; set; }
        [Column("mintervaldescr")]
        [JsonProperty("mintervaldescr")]
        public string MIntervalDescription { get; set; }
    }
}
