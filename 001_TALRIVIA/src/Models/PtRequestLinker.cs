/*
 * Maps the ptreqlinker SQLite table, where each row pairs a requipt_id with a reqli_id under a
 * corp_id.
 */
using SQLite;

namespace TALRIVIA.Models
{
    [Table("ptreqlinker")]
    class PtRequestLinker
    {
        /// <summary>
        /// SQLite generates this local key on insert. It is separate from RequestLinkerID, so the
        /// two ids cannot stand in for each other.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("reqlink_local_id")]
        public int RequestLinkerLocalID
        {
            get; set;
        }
        [Column("reqlink_id")]
        public int RequestLinkerID
        {
            get; set;
        }
        [Column("requipt_id")]
        public int RequisitionPartsID
        {
            get; set;
        }
        [Column("reqli_id")]
        public int RequestListID
        {
            get; set;
        }
        [Column("corp_id")]
        public int ServiceAreaID
        {
            get; set;
        }
    }
}
