/*
 * Maps one area-type row to the areatype SQLite table and to JSON. The column name and the JSON
 * key are the same for each field.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("areatype")]
    public class AreaType
    {
        [PrimaryKey]
        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreaTypeId { get; set; }
        [Column("areatype"), JsonProperty("areatype")]
        public string AreaTypeName { get; set; }
    }
}
