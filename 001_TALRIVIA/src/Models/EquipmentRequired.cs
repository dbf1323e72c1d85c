/*
 * Maps a row of table eqrequired, which pairs a fieldname and tablename with an is_on flag for
 * each corp_id.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("eqrequired")]
    public class EquipmentRequired
    {

        /// <summary>
        /// The JSON key woreqfld_id differs from the column eqreqfld_id, so a payload must carry
        /// woreqfld_id to fill this key.
        /// </summary>
        [PrimaryKey, Column("eqreqfld_id"), JsonProperty("woreqfld_id")]
        public int EqRequiredId { get; set; }

        [Column("fieldname"), JsonProperty("fieldname")]
        public string FieldName { get; set; }

        [Column("flduse_id"), JsonProperty("flduse_id")]
       public int FieldUseId { get; set; }

        [Column("tablename"), JsonProperty("tablename")]
        public string TableName { get; set; }

        [Column("is_on"), JsonProperty("is_on")]
        public bool IsOn { get; set; }

        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
    }
}
