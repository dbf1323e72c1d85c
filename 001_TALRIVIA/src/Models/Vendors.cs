/*
 * Maps the vendors table of vendor contact details: a name, two phone numbers, notes and an email,
 * with corp_id, areatyp_id and an active flag. Columns and JSON use the same names.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("vendors")]
    public class Vendors
    {
        /// <summary>
        /// The caller supplies this key. Duplicates break the primary key.
        /// </summary>
        [PrimaryKey, Column("vendors_id"), JsonProperty("vendors_id")]
        public int VendorsId
        {
            get; set;
        }
        [Column("vendname"), JsonProperty("vendname")]
        public string VendorName
        {
            get; set;
        }
        [Column("phonealt"), JsonProperty("phonealt")]
        public string AlternativePhoneNo
        {
            get; set;
        }
        [Column("phonenum"), JsonProperty("phonenum")]
        public string PhoneNumber
        {
            get; set;
        }
        [Column("vendnotes"), JsonProperty("vendnotes")]
        public string VenderNotes
        {
            get; set;
        }
        /// <summary>
        /// Free text; nothing here checks its format.
        /// </summary>
        [Column("email"), JsonProperty("email")]
        public string EmailId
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
        /// <summary>
        /// Shares the areatyp_id column name with ServiceArea.AreatypId and TaskType.AreaTypeId.
        /// </summary>
        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreatypId
        {
            get; set;
        }
    }
}
