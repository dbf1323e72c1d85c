/*
 * Maps one requested part both to the ptreqparts SQLite table and to JSON. Properties with a
 * JsonProperty attribute use the same name for the column and the JSON field. Newtonsoft
 * serializes the three id properties that lack one under their C# property names, not under their
 * column names. The two JsonIgnore flags live only in the local table.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("ptreqparts")]
    class PtRequestParts
    {
        /// <summary>
        /// SQLite generates this local key on insert. Despite its name, it is separate from
        /// RequestListID, which holds reqli_id.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("ptreqparts_local_id")]
        public int RequestListLocalID
        {
            get;set;
        }
        [Column("reqli_id")]
        public int RequestListID
        {
            get; set;
        }
        [Column("ptreq_id")]
        public int PtRequestID
        {
            get; set;
        }
        [Column("parts_id")]
        [JsonProperty("parts_id")]
        public int PartsId
        {
            get; set;
        }
        [Column("partnum")]
        [JsonProperty("partnum")]
        public string PartNumber
        {
            get; set;
        }
        [Column("manufacturer")]
        [JsonProperty("manufacturer")]
        public string Manufacturer
        {
            get; set;
        }
        [Column("descr")]
        [JsonProperty("descr")]
        public string Description
        {
            get; set;
        }
        [Column("qty")]
        [JsonProperty("qty")]
        public double Quantiy
        {
            get; set;
        }
        [Column("cnotes")]
        [JsonProperty("cnotes")]
        public string CNotes
        {
            get; set;
        }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaID
        {
            get; set;
        }
        [Column("units_id")]
        [JsonProperty("units_id")]
        public int UnitsID
        {
            get; set;
        }
        /// <summary>
        /// Never read from or written to JSON, so its value comes only from the stored row or from
        /// code.
        /// </summary>
        [Column("is_completed_system")]
        [JsonIgnore]
        public bool IsSystemCompleted
        {
            get; set;
        }
        [Column("lonetimeuse")]
        [JsonIgnore]
        public bool LOneTimeUse
        {
            get; set;
        }
    }
}
