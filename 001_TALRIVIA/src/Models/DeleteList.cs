/*
 * Stores entries from the JSON deletedlist in the deleted table. Each entry holds a table name, a
 * pkid value and an rno number as received.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("deleted")]
    public class DeleteList
    {
        /// <summary>
        /// The local key is assigned on insert. JsonIgnore keeps it out of the JSON.
        /// </summary>
        [PrimaryKey,AutoIncrement]
        [Column("deleted_id"),JsonIgnore]
        public int DeletedListID { get; set; }
        [Column("tablename"),JsonProperty("tablename")]
        public string TableName { get; set; }
        [Column("pkid"),JsonProperty("pkid")]
        public int PrimaryKeyID { get; set; }
        [Column("rno"),JsonProperty("rno")]
        public int RowNo { get; set; }
    }
}
