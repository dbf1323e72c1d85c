/*
 * Maps the webimagespecifics table, where each row holds a specifics text for one webimage_id
 * within a corp_id.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("webimagespecifics")]
    public class Specific
    {
        /// <summary>
        /// The caller supplies this key. A duplicate wis_id breaks the primary key.
        /// </summary>
        [PrimaryKey, Column("wis_id"), JsonProperty("wis_id")]
        public int WISID
        {
            get; set;
        }
        [Column("webimage_id"), JsonProperty("webimage_id")]
        public int WebimageID
        {
            get; set;
        }
        [Column("specifics"), JsonProperty("specifics")]
        public string SpecificsName
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaID
        {
            get; set;
        }
    }
}
