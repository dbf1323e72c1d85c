/*
 * Stores key and value string pairs in the dynamiclabeleq2 table. The local id is assigned by
 * SQLite and left out of JSON, so the pairs are exchanged only as dynamiclabelkey and
 * dynamiclabelvalue.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    /// <summary>
    /// Same shape as DynamicLabelTordatix, kept in a separate table.
    /// </summary>
    [Table("dynamiclabeleq2")]
    public class DynamicLabelTALRIVIA
    {
        /// <summary>
        /// The local key is never read from or written to JSON.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("dynamic_id"), JsonIgnore]
        public int DynamicLabelId { get; set; }
        [Column("dynamiclabelkey"), JsonProperty("dynamiclabelkey")]
        public string DynamicLabelKey { get; set; }
        [Column("dynamiclabelvalue"), JsonProperty("dynamiclabelvalue")]
        public string DynamicLabelValue { get; set; }


    }
}
