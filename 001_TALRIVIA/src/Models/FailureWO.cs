/*
 * Maps the local table failurewo, linking a parent and a child id with an mtask_id. It has no JSON
 * attributes, so Newtonsoft would use the property names, and sqlite-net assigns its key on
 * insert.
 */
using SQLite;

namespace TALRIVIA.Models
{
    [Table("failurewo")]
    public class FailureWO
    {
        [PrimaryKey, AutoIncrement, Column("failurewo_local_id")]
        public int FailureWOId { get; set; }

        [Column("parentwo_id")]
        public int ParentWOId { get; set; }

        [Column("childwo_id")]
        public int ChildWOId { get; set; }

        [Column("mtask_id")]
        public int MTaskId { get; set; }
    }
}
