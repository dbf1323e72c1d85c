/*
 * Maps a parts row stored in SQLite and received from the server. PartsModel wraps a list of them
 * under the partslist JSON key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("parts")]
    public class Parts
    {
        [PrimaryKey]
        [Column("parts_id")]
        [JsonProperty("parts_id")]
        public int PartsId { get; set; }
        [Column("partnum")]
        [JsonProperty("partnum")]
        public string PartNumber { get; set; }
        [Column("mpartnum")]
        [JsonProperty("mpartnum")]
        public string MPartNumber { get; set; }
        [Column("manufacturer")]
        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }
        [Column("partdescr")]
        [JsonProperty("partdescr")]
        public string PartDescription { get; set; }
        [Column("pttypename")]
        [JsonProperty("pttypename")]
        public string PTTypeName { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }
        /// <summary>
        /// totalRecord is a real column and JSON field, so each stored row keeps whatever value the
        /// server sent with it.
        /// </summary>
        [Column("totalRecord")]
        [JsonProperty("totalRecord")]
        public int totalRecord { get; set; }
        [Column("areatyp_id")]
        [JsonProperty("areatyp_id")]
        public int AreatypeId { get; set; }
    }
    public class PartsModel
    {
        /// <summary>
        /// Declared as IList. Newtonsoft fills it with a List&lt;Parts&gt;, and it stays null when
        /// partslist is absent.
        /// </summary>
        [JsonProperty("partslist")]
        public IList<Parts> PartsList { get; set; }
    }
}
