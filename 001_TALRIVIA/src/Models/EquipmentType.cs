/*
 * Maps a row of table eqtype to JSON under matching names. The eqtype_id key arrives with the
 * record, since it has no AutoIncrement.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("eqtype")]
    public class EquipmentType
    {
        [PrimaryKey, Column("eqtype_id"), JsonProperty("eqtype_id")]
        public int EquipmentTypeId { get; set; }

        [Column("descr"), JsonProperty("descr")]
        public string Description { get; set; }

        [Column("startdate"), JsonProperty("startdate")]
        public string StartDate { get; set; }

        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Property Eqsystem holds column eqsystem_id, so sqlite-net LINQ queries must name
        /// Eqsystem while raw SQL names eqsystem_id.
        /// </summary>
        [Column("eqsystem_id"), JsonProperty("eqsystem_id")]
        public int Eqsystem { get; set; }

        [Column("eqclass_id"), JsonProperty("eqclass_id")]
        public int EqClassId { get; set; }

        /// <summary>
        /// This maps eqtypedep, the same column name that EquipmentInventory keeps as the nullable
        /// EquipmentTypeDep. Here it is a plain int, so a missing value becomes 0.
        /// </summary>
        [Column("eqtypedep"), JsonProperty("eqtypedep")]
        public int EqTypeDepreciation { get; set; }

        [Column("pmproc_id"), JsonProperty("pmproc_id")]
        public int MProcedureID { get; set; }

        [Column("woprior_id"), JsonProperty("woprior_id")]
        public int WOPriorityId { get; set; }

        [Column("employe_id"), JsonProperty("employe_id")]
        public int EmployeeId { get; set; }

        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreatypId { get; set; }
    }
}
