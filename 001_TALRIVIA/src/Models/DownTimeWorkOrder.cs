/*
 * Keeps one downwo record under a local AutoIncrement key, apart from its server dwo_id. It links
 * a downcode_id to a workord_id.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("downwo")]
    public class DownTimeWorkOrder
    {
        /// <summary>
        /// The local key is never serialized. SQLite assigns it on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("dwo_local_id"), JsonIgnore]
        public int DownTimeWorkOrderLocalId { get; set; }
        [Column("dwo_id"), JsonProperty("dwo_id")]
        public int DownTimeWorkOrderId { get; set; }
        [Column("downcode_id"), JsonProperty("downcode_id")]
        public int DownCodesId { get; set; }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorkOrderId { get; set; }
        /// <summary>
        /// The three fields below have no JsonProperty. Json.NET reads and writes them as
        /// "ServiceAreaID", "Since" and "IsSync".
        /// </summary>
        [Column("corp_id")]
        public int ServiceAreaID { get; set; }
        [Column("since")]
        public DateTime Since { get; set; }
        /// <summary>
        /// This flag defaults to true for every new instance.
        /// </summary>
        [Column("is_sync")]
        public bool IsSync { get; set; } = true;
    }
}
