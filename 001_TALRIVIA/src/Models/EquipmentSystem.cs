/*
 * Maps a row of table eqsystem under matching column and JSON names. The eqsystem_id key is
 * supplied with the record, not generated, and matches by name the eqsystem_id columns of eqtype
 * and eqinv.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("eqsystem")]
    public class EquipmentSystem
    {

        [PrimaryKey, Column("eqsystem_id"), JsonProperty("eqsystem_id")]
        public int EquipmentSystemId { get; set; }

        [Column("sysname"), JsonProperty("sysname")]
        public string SystemName { get; set; }

        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }

        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreaTypeId { get; set; }
    }
}
