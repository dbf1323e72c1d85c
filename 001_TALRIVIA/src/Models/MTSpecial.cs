/*
 * Maps one mtspecl row as stored in SQLite and as sent by the server, under identical column and
 * JSON names, so one object serves both.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("mtspecl")]
    public class MTSpecial
    {
        [PrimaryKey]
        [Column("mtspecl_id")]
        [JsonProperty("mtspecl_id")]
        public int MTSpecialId { get; set; }

        [Column("mspeclty")]
        [JsonProperty("mspeclty")]
        public string MSpeciality { get; set; }

        /// <summary>
        /// The column is corp_id though the property is ServiceAreaId, so raw SQL queries must use
        /// corp_id.
        /// </summary>
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }

        [Column("cnotes")]
        [JsonProperty("cnotes")]
        public string CNotes { get; set; }

        [Column("areatyp_id")]
        [JsonProperty("areatyp_id")]
        public int AreaTypId { get; set; }
    }
}
