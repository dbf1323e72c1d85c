/*
 * Maps the wocodes table of named codes per corp_id with an active flag and notes, using the same
 * names for columns and JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("wocodes")]
    public class WOCodes
    {
        /// <summary>
        /// The caller supplies this key; SQLite does not generate it.
        /// </summary>
        [PrimaryKey, Column("wocodes_id"), JsonProperty("wocodes_id")]
        public int WOCodesId
        {
            get; set;
        }
        [Column("wocodename"), JsonProperty("wocodename")]
        public string WOCodesName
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
