/*
 * Maps a po table row: id, number text, corp_id and active flag, with identical column and JSON
 * names. PartRequisition.POID refers to the same po_id column.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("po")]
    public class PO
    {
        [PrimaryKey]
        [Column("po_id")]
        [JsonProperty("po_id")]
        public int POId { get; set; }

        [Column("ponumber")]
        [JsonProperty("ponumber")]
        public string PONumber { get; set; }

        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }
    }
}
