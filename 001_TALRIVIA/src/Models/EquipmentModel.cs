/*
 * Maps a row of table eqmodel to its JSON form. The eqmodel_id key has no AutoIncrement, so the id
 * must come with the record, and a second plain insert with the same id fails unless
 * insert-or-replace is used.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("eqmodel")]
    public class EquipmentModel
    {

        [PrimaryKey, Column("eqmodel_id"), JsonProperty("eqmodel_id")]
        public int EquipmentModelId { get; set; }

        [Column("modelnum"), JsonProperty("modelnum")]
        public string ModelNumber { get; set; }

        [Column("modelname"), JsonProperty("modelname")]
        public string ModelName { get; set; }

        [Column("eqtype_id"), JsonProperty("eqtype_id")]
        public int EquipmentTypeId { get; set; }

        [Column("vendors_id"), JsonProperty("vendors_id")]
        public int VendorId { get; set; }

        [Column("startdate"), JsonProperty("startdate")]
        public string StartDate { get; set; }

        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// IsEPHI carries only a Column attribute, so Newtonsoft serializes it under the name
        /// IsEPHI rather than phi. EquipmentInventory keeps its own phi column as a string.
        /// </summary>
        [Column("phi")]
        public bool IsEPHI { get; set; }

        [Column("pmproc_id"), JsonProperty("pmproc_id")]
        public int MProcedureID { get; set; }

        [Column("woprior_id"), JsonProperty("woprior_id")]
        public int WOPriorityId { get; set; }

        [Column("employe_id"), JsonProperty("employe_id")]
        public int EmployeeId { get; set; }

        [Column("lschedule"), JsonProperty("lschedule")]
        public int LSchedule { get; set; }

        [Column("descr"), JsonProperty("descr")]
        public string Description { get; set; }

        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreatypId { get; set; }
    }
}
