/*
 * Maps the room table of rooms within a corp_id and a sitepro_id, using the same names for columns
 * and JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("room")]
    public class Room
    {
        /// <summary>
        /// The caller supplies this key; SQLite does not generate it. A duplicate RoomId breaks the
        /// primary key.
        /// </summary>
        [PrimaryKey, Column("room_id"), JsonProperty("room_id")]
        public int RoomId
        {
            get; set;
        }
        [Column("room_descr"), JsonProperty("room_descr")]
        public string RoomDescription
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
        [Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SiteProId
        {
            get; set;
        }
    }
}
