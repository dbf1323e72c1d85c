/*
 * Stores key and value string pairs in the dynamiclabelaress table. The local id is left out of
 * JSON, so only the key and the value are exchanged.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("dynamiclabelaress")]
    public class DynamicLabelTordatix
    {
        /// <summary>
        /// SQLite assigns this id on insert. Two rows can therefore share the same DynamicLabelKey.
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
