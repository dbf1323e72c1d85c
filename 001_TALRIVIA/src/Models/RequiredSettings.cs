/*
 * Maps the worequired table. Each row names a table and a field, with an on/off flag and a use id
 * per corp_id, and uses the same names for columns and JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("worequired")]
    public class RequiredSettings
    {
        /// <summary>
        /// Not auto-incremented, so the id must be set before insert. A second row with the same id
        /// breaks the primary key.
        /// </summary>
        [PrimaryKey, Column("woreqfld_id"), JsonProperty("woreqfld_id")]
        public int WoRequiredId
        {
            get; set;
        }
        [Column("fieldname"), JsonProperty("fieldname")]
        public string FieldName
        {
            get; set;
        }
        [Column("flduse_id"), JsonProperty("flduse_id")]
        public int FieldUseId
        {
            get; set;
        }
        [Column("tablename"), JsonProperty("tablename")]
        public string TableName
        {
            get; set;
        }
        [Column("is_on"), JsonProperty("is_on")]
        public bool IsOn
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
    }
}
