/*
 * Forwards local login checks to EQ2Database, each through a new instance: counting users stored
 * locally, authenticating a LoginParameter offline, reading the logged-in user and setting an
 * employee's active flag.
 */
using TALRIVIA.Common;
using TALRIVIA.DL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using SQLite;

namespace TALRIVIA.DAL
{
    class LoginHelper
    {
        public int ISUserPresentLocal()
        {
            var database = new EQ2Database();
            return database.ISUserPresentLocal();
        }

        /// <summary>
        /// The tuple pairs a message with the matched EmployeeInfo, and EQ2Database fills both.
        /// </summary>
        public (string Message, EmployeeInfo employeeInfo) AuthenticateLoginLocal(LoginParameter loginParameter)
        {
            var database = new EQ2Database();
            return database.AuthenticateLoginLocal(loginParameter);
        }

        internal EmployeeInfo GetLoginUser()
        {
            var database = new EQ2Database();
            return database.GetLoginUser();
        }

        internal string SetActiveLogin(int empId, bool active)
        {
            var database = new EQ2Database();
            return database.SetActiveLogin(empId, active);
        }
    }
}
