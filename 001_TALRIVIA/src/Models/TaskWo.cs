/*
 * Maps one work-order task row both to a local SQLite table and to JSON. Each property has a
 * SQLite column name, and every property except the local key and the sync flag also has a
 * matching JSON name. The auto-increment local key is marked JsonIgnore, so it never goes into
 * JSON. That lets a row keep a device-side key apart from TaskWoId.
 */
using Newtonsoft.Json;
using SQLite;

namespace Talrivia.Models
{
    [Table("taskwo")]
    public class TaskWo
    {
        [PrimaryKey, AutoIncrement, Column("taskwo_local_id"), JsonIgnore]
        public int TaskWoLocalId { get; set; }
        [Column("taskwo_id"), JsonProperty("taskwo_id")]
        public int TaskWoId { get; set; }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorkOrderId { get; set; }
        [Column("mtask_id"), JsonProperty("mtask_id")]
        public int MTaskId { get; set; }
        [Column("mttasknam"), JsonProperty("mttasknam")]
        public string MTTaskName { get; set; }
        [Column("mttext"), JsonProperty("mttext")]
        public string MTText { get; set; }
        [Column("minval"), JsonProperty("minval")]
        public double Minimum { get; set; }
        [Column("maxval"), JsonProperty("maxval")]
        public double Maximum { get; set; }
        /// <summary>
        /// Reading is stored as text while Minimum and Maximum are doubles, so comparing a reading
        /// with its limits needs a parse first.
        /// </summary>
        [Column("cvalue"), JsonProperty("cvalue")]
        public string Reading { get; set; }
        [Column("outcome"), JsonProperty("outcome")]
        public int Outcome { get; set; }
        [Column("sequence"), JsonProperty("sequence")]
        public int Sequence { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        /// <summary>
        /// IsSync has no JsonProperty, so Newtonsoft uses the property name; when incoming JSON
        /// lacks it, the true default stays.
        /// </summary>
        [Column("is_sync")]
        public bool IsSync { get; set; } = true;
    }
}
