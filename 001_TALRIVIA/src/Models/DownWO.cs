/*
 * Maps one row of the downcodes table: a code, description, corp_id and active flag. Only the id,
 * code and descr fields have explicit JSON keys.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("downcodes")]
    public class DownWO
    {
        /// <summary>
        /// With AutoIncrement, sqlite-net's Insert leaves this column out and assigns a new id.
        /// Only InsertOrReplace keeps the downcode_id read from JSON.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("downcode_id"), JsonProperty("downcode_id")]
        public int DownCodeId { get; set; }
        [Column("code"), JsonProperty("code")]
        public string Code { get; set; }
        [Column("descr"), JsonProperty("descr")]
        public string Description { get; set; }
        [Column("corp_id")]
        public int ServiceAreaID { get; set; }
        [Column("active")]
        public bool Active { get; set; }
    }
}
