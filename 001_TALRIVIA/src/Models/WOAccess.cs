/*
 * A JSON-only shape with no SQLite attributes, giving an employee's access flag for a work order
 * number within a corp_id.
 */
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    public class WOAccess
    {
        [JsonProperty("employe_id")]
        public int employe_id { get; set; }
        [JsonProperty("wonumber")]
        public int wonumber { get; set; }
        [JsonProperty("corp_id")]
        public int corp_id { get; set; }
        [JsonProperty("accessflag")]
        public int accessflag { get; set; }
        [JsonProperty("empfname")]
        public string empfname { get; set; }
        [JsonProperty("emplname")]
        public string emplname { get; set; }
        [JsonProperty("empinit")]
        public string empinit { get; set; }
        /// <summary>
        /// Excluded from JSON, so it is never filled by deserialization; only code sets it.
        /// </summary>
        [JsonIgnore]
        public string result { get; set; }
    }
}
