/*
 * Maps one billing-code row to the billingcodes table and to JSON. Each column and its JSON key
 * share a name, so a downloaded object can be stored as it is.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("billingcodes")]
    public class BillingCodes
    {
        /// <summary>
        /// There is no AutoIncrement, so the id comes from the payload. A second object with the
        /// same id breaks the primary-key constraint on a plain insert.
        /// </summary>
        [PrimaryKey]
        [Column("bc_id"), JsonProperty("bc_id")]
        public int BillingCodesId { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("billingcode"), JsonProperty("billingcode")]
        public string BillingCode { get; set; }
        [Column("cnotes"), JsonProperty("cnotes")]
        public string CNotes { get; set; }
        [Column("active"), JsonProperty("active")]
        public bool Active { get; set; }
        [Column("nbillingrole"), JsonProperty("nbillingrole")]
        public int NBillingRole { get; set; }
    }
}
