/*
 * Holds login results as concrete Lists plus a LoginToken. It has no JSON attributes, so any
 * serializer uses the property names shown.
 */
using System.Collections.Generic;

namespace TALRIVIA.Models
{
    public class LoginResponse
    {
        public List<Areas> AreaList { get; set; }
        public int CurrentServiceArea { get; set; }
        public int EmployeeId { get; set; }
        public EmployeeInfo EmployeeInfoList { get; set; }
        public string ErrorMessage { get; set; }
        public List<Features> FeaturesList { get; set; }
        public List<Roles> RoleList { get; set; }
        public List<RequiredSettings> RequiredFieldList { get; set; }
        public string LoginToken { get; set; }
    }
}
