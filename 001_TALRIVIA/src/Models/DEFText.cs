/*
 * Maps one row of the deftext table to JSON. Each row is a named paragraph of text for one
 * corp_id, tagged with a module string and an active flag.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("deftext")]
    public class DEFText
    {
        [PrimaryKey]
        [Column("deftext_id"), JsonProperty("deftext_id")]
        public int DEFTextId { get; set; }

        [Column("textname"), JsonProperty("textname")]
        public string TextName { get; set; }

        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        /// <summary>
        /// Paragraph holds the text body, and TextName is its label.
        /// </summary>
        [Column("paragraph"), JsonProperty("paragraph")]
        public string Paragraph { get; set; }

        /// <summary>
        /// Module is stored as free text, so matching on it depends on exact string equality.
        /// </summary>
        [Column("module"), JsonProperty("module")]
        public string Module { get; set; }

        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }
    }
}
