/*
 * Describes the login result JSON, mapping its keys (some with different spelling, such as
 * "employe_id" and "areas") onto readable properties. The Features entries fill Features objects
 * by property name. The other list element types are deserialized by their own definitions.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TALRIVIA.Models
{
    public class LoginCall
    {
        [JsonProperty("CurrentServiceArea")]
        public int CurrentServiceArea { get; set; }

        [JsonProperty("EmployeeInfo")]
        public EmployeeInfo EmployeeInfo { get; set; }

        [JsonProperty("ErrorMessage")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// IList properties stay null when the key is absent from the JSON, so callers should check
        /// before iterating.
        /// </summary>
        [JsonProperty("Features")]
        public IList<Features> FeaturesList { get; set; }

        [JsonProperty("Roles")]
        public IList<Roles> RoleList { get; set; }

        [JsonProperty("areas")]
        public IList<Areas> AreaList { get; set; }

        [JsonProperty("employe_id")]
        public int EmployeeId { get; set; }

        [JsonProperty("worequiredfields")]
        public IList<RequiredSettings> RequiredFieldList { get; set; }

    }
}
