/*
 * Maps the subcodes table of named subcodes per corp_id with an active flag and notes, using the
 * same names for columns and JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("subcodes")]
    public class Subcodes
    {
        /// <summary>
        /// The caller supplies this key; SQLite does not generate it. Reusing an id breaks the
        /// primary key.
        /// </summary>
        [PrimaryKey, Column("subcode_id"), JsonProperty("subcode_id")]
        public int SubcodeId
        {
            get; set;
        }
        [Column("scname"), JsonProperty("scname")]
        public string SubcodeName
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("active"), JsonProperty("active")]
        public bool IsActive
        {
            get; set;
        }
        [Column("cnotes"), JsonProperty("cnotes")]
        public string CNotes
        {
            get; set;
        }
    }
}
