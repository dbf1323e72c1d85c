/*
 * Carries the credentials and device details for a login request as plain properties with no
 * serialization attributes, so their names are used as they stand.
 */
namespace TALRIVIA.Models
{
    public class LoginParameter
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DeviceMac { get; set; }
        public string UserHostAddress { get; set; }
        public int EmployeeID { get; set; }
        public string LoginToken { get; set; }
    }
    
}
