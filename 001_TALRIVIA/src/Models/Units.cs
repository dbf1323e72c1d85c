/*
 * Maps the units table of unit names and unit type names per corp_id. PtRequestParts and
 * PtRequisitionParts carry the same units_id column.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("units")]
    public class Units
    {
        /// <summary>
        /// The caller supplies this key; SQLite does not generate units_id.
        /// </summary>
        [PrimaryKey, Column("units_id"), JsonProperty("units_id")]
        public int UnitsId
        {
            get; set;
        }
        [Column("unitname"), JsonProperty("unitname")]
        public string UnitName
        {
            get; set;
        }
        [Column("unittypename"), JsonProperty("unittypename")]
        public string UnitTypeName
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
