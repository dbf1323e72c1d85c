/*
 * Maps table fda_dpc with JSON keys identical to its column names. The pkid key is supplied with
 * the data rather than generated, so reloading the same rows needs insert-or-replace to avoid key
 * conflicts.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("fda_dpc")]
    public class FdaDPC
    {
        [PrimaryKey, Column("pkid"), JsonProperty("pkid")]
        public int FdaDPCId { get; set; }

        [Column("category"), JsonProperty("category")]
        public string Category { get; set; }

        [Column("description"), JsonProperty("description")]
        public string Description { get; set; }

        [Column("nci_code"), JsonProperty("nci_code")]
        public string NciCode { get; set; }

        [Column("fda_code"), JsonProperty("fda_code")]
        public string FdaCode { get; set; }

        [Column("parentid"), JsonProperty("parentid")]
        public int ParentId { get; set; }

        [Column("issue"), JsonProperty("issue")]
        public string Issue { get; set; }

        /// <summary>
        /// IsSystem is an int rather than a bool, so both the column and the JSON field hold a
        /// number for it.
        /// </summary>
        [Column("is_system"), JsonProperty("is_system")]
        public int IsSystem { get; set; }
    }
}
