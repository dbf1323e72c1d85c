/*
 * Stores rows that tie a piece of equipment to a work order within a group. Some columns are
 * serialized to and from JSON. The others are JsonIgnore'd and live only in the local table.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("groupwo")]
    public class GroupWorkOrder
    {
        /// <summary>
        /// The local auto-increment key is the primary key, so SQLite does not stop duplicate
        /// server groupwo_id values. It is never sent in or read from JSON.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        [Column("groupwo_local_id")]
        [JsonIgnore]
        public int GroupWorkOrderLocalId { get; set; }
        [Column("groupwo_id")]
        [JsonProperty("groupwo_id")]
        public int GroupWorkOrderId { get; set; }
        [Column("eqinv_id")]
        [JsonProperty("eqinv_id")]
        public int EquipmentId { get; set; }
        [Column("workord_id")]
        [JsonProperty("workord_id")]
        public int WorkOrderId { get; set; }
        /// <summary>
        /// This column and the JsonIgnore'd ones after it get their values only from local code,
        /// never from JSON.
        /// </summary>
        [Column("groups_id")]
        [JsonIgnore]
        public int GroupsId { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("eqclosed")]
        [JsonProperty("eqclosed")]
        public bool EquipmentClosed { get; set; }
        [Column("rowguid")]
        [JsonIgnore]
        public int RowGUID { get; set; }
        [Column("wosdate")]
        [JsonIgnore]
        public DateTime WorkOrderSDate { get; set; }
        [Column("reasonId")]
        [JsonIgnore]
        public int ReasonId { get; set; }
        [Column("reason")]
        [JsonIgnore]
        public string Reason { get; set; }

    }
}
