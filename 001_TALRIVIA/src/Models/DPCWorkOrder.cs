/*
 * Keeps one dpcwo record with two identities. One is a local AutoIncrement key used only by
 * SQLite. The other is the server dpcwo_id that travels in JSON. The record also carries an IsSync
 * flag.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("dpcwo"), JsonObject("dpcwo")]
    public class DPCWorkOrder
    {
        /// <summary>
        /// JsonIgnore keeps the local key out of the JSON in both directions. SQLite assigns it on
        /// insert, so it never clashes with server ids.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("dpcwo_local_id"), JsonIgnore]
        public int DPCWorkOrderLocalId { get; set; }

        [Column("dpcwo_id"), JsonProperty("dpcwo_id")]
        public int DPCWorkOrderId { get; set; }
        [Column("fda_dpc_pkid"), JsonProperty("fda_dpc_pkid")]
        public int FdaDpcPkid { get; set; }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorkOrderId { get; set; }
        /// <summary>
        /// addedon is kept as a string, not a DateTime, so its format is whatever the payload
        /// sends.
        /// </summary>
        [Column("addedon"), JsonProperty("addedon")]
        public string AddOn { get; set; }
        [Column("remarks"), JsonProperty("remarks")]
        public string Remarks { get; set; }
        [Column("corp_id"),JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        /// <summary>
        /// IsSync starts as true for every new instance, including deserialized ones. It has no
        /// JsonIgnore, so Json.NET still writes it under the key "IsSync".
        /// </summary>
        [Column("is_sync")]
        public bool IsSync { get; set; } = true;
    }
}
