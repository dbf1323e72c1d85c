/*
 * Maps an outcome lookup row, an id and its description, with identical SQLite column and JSON
 * names; the key comes from the server.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("outcome")]
    public class Outcome
    {
        [PrimaryKey]
        [Column("outcome_id")]
        [JsonProperty("outcome_id")]
        public int OutcomeId { get; set; }
        [Column("descr")]
        [JsonProperty("descr")]
        public string Description { get; set; }
    }
}
