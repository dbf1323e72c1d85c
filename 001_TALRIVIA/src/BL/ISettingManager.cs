using TALRIVIA.Models;
using System.Collections.Generic;

namespace TALRIVIA.BL
{
    /// <summary>
    /// The settings business layer as the equipment list screen sees it: roles and the logged-in
    /// employee.
    /// </summary>
    public interface ISettingManager
    {
        List<Roles> GetRoles();

        EmployeeInfo GetEmployeeDetails();
    }
}
