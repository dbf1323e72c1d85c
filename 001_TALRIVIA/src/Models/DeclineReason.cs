/*
 * Maps one decline reason (id and description) to the declinreason table and to JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("declinreason")]
    public class DeclineReason
    {
        /// <summary>
        /// The reason id comes from the payload and is not generated locally.
        /// </summary>
        [PrimaryKey]
        [Column("reasonid"), JsonProperty("reasonid")]
        public int ReasonId { get; set; }
        [Column("reasondescr"), JsonProperty("reasondescr")]
        public string ReasonDescription { get; set; }
    }
}
