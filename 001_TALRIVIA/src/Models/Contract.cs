/*
 * Maps one contract row to the contract table and to JSON. It holds the contract number, corp_id,
 * start and end dates, shift text and an active flag.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("contract")]
    public class Contract
    {
        [PrimaryKey]
        [Column("contrac_id"), JsonProperty("contrac_id")]
        public int ContractId { get; set; }
        [Column("contractno"), JsonProperty("contractno")]
        public string ContractNumber { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        /// <summary>
        /// These are non-nullable DateTime values. If constart or contrend is missing from the
        /// JSON, the property keeps DateTime.MinValue instead of null.
        /// </summary>
        [Column("constart"), JsonProperty("constart")]
        public DateTime ContractStartDate { get; set; }
        [Column("contrend"), JsonProperty("contrend")]
        public DateTime ContractEndDate { get; set; }
        /// <summary>
        /// The shift text is kept as a plain string and is not parsed here.
        /// </summary>
        [Column("contshttxt"), JsonProperty("contshttxt")]
        public string ContractShiftText { get; set; }
        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }
    }
}
