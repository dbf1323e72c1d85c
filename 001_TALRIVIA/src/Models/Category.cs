/*
 * Maps one row of the webimages table to JSON. The class name Category does not match the table
 * name, so queries must go through this type.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("webimages")]
    public class Category
    {
        /// <summary>
        /// Unique on a column that is already the primary key adds a second index. It does not
        /// change which values are accepted.
        /// </summary>
        [PrimaryKey, Unique]
        [Column("webimage_id"), JsonProperty("webimage_id")]
        public int WebimageID { get; set; }
        [Column("caption"), JsonProperty("caption")]
        public string Caption { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("lenabled"), JsonProperty("lenabled")]
        public bool LEnabled { get; set; }
    }
}
