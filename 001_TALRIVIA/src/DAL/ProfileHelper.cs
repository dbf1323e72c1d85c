/*
 * Reads and saves employee profile and feature data by forwarding to a new EQ2Database, assigned
 * to objDatabase on each call.
 */
using TALRIVIA.DL;
using Plugin.Connectivity;
using TALRIVIA.ViewModel;
using TALRIVIA.Models;
using SQLite;
using TALRIVIA.Common;

namespace TALRIVIA.DAL
{
    class ProfileHelper
    {
        private EQ2Database objDatabase;

        internal ProfileHelper(){ }

        #region public function

        /// <summary>
        ///this function is responsible for getting EmployeeLogin in DB
        /// </summary>
        /// <returns></returns>
        internal EmployeeInfo GetEmployeeInfo()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEmployeeInfo();
        }

        /// <summary>
        /// Returns EQ2Database's status string unchanged.
        /// </summary>
        internal string SetEmployeeInfo(EmployeeInfo objEmpInfo)
        {
            objDatabase = new EQ2Database();
            return objDatabase.SetEmployeeInfo(objEmpInfo);
        }

        /// <summary>
        /// Overload that takes an employee id. The parameterless GetEmployeeInfo above passes no id
        /// and lets EQ2Database decide whose record to return.
        /// </summary>
        internal EmployeeInfo GetEmployeeInfo(int empID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEmployeeInfo(empID);
        }

        internal Features GetFeatureData()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetFeatureData();
        }
        #endregion
    }
}
