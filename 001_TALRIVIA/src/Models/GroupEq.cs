/*
 * Maps "groupeq" rows, each pairing a groups_id with an eqinv_id, to the local table and JSON. The
 * server's id is the primary key.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("groupeq")]
    public class GroupEq
    {
        [PrimaryKey]
        [Column("groupeq_id")]
        [JsonProperty("groupeq_id")]
        public  int GroupEqId { get; set; }
        [Column("groups_id")]
        [JsonProperty("groups_id")]
        public int GroupID { get; set; }
        [Column("eqinv_id")]
        [JsonProperty("eqinv_id")]
        public int EqInvId { get; set; }
        /// <summary>
        /// A flag stored per pairing, so each group/equipment row carries its own value.
        /// </summary>
        [Column("isprimary")]
        [JsonProperty("isprimary")]
        public bool IsPrimary { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
    }
}
