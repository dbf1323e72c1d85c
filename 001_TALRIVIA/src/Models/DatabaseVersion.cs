/*
 * A one-column table holding an integer version number. It has no primary key, so sqlite-net
 * cannot update or delete its rows by key.
 */
using SQLite;

namespace TALRIVIA.Models
{
    [Table("databaseversion")]
    public class DatabaseVersion
    {
        [Column("dbversion")]
        public int DBVersion { get; set; } 
    }
}
