/*
 * Stores one local row per date with a total-time value, keyed by a SQLite-generated id.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("history_hours")]
    public class HistoryHourList
    {
        [PrimaryKey]
        [AutoIncrement]
        [Column("history_hours_id")]
        [JsonIgnore]
        public int HistoryHourListId { get; set; }
        [Column("ddate")]
        [JsonProperty("ddate")]
        public DateTime DDate { get; set; }
        /// <summary>
        /// Kept as a string exactly as it comes from JSON, so nothing here parses or sums it.
        /// </summary>
        [Column("totaltime")]
        [JsonProperty("totaltime")]
        public string TotalTime { get; set; }
    }
}
