/*
 * Maps the shifts table of named shifts per corp_id with an active flag, using the same names for
 * columns and JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("shifts")]
    public class Shifts
    {
        /// <summary>
        /// The caller sets this key; SQLite does not generate it.
        /// </summary>
        [PrimaryKey, Column("shifts_id"), JsonProperty("shifts_id")]
        public int ShiftId
        {
            get; set;
        }
        [Column("shiftname"), JsonProperty("shiftname")]
        public string ShiftName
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
    }
}
