/*
 * Passes employee profile and feature lookups to a new ProfileHelper per call. When saving a
 * profile, it sends an EmployeeInfo that carries only first name, last name and email.
 */
using TALRIVIA.DAL;
using TALRIVIA.Models;

namespace TALRIVIA.BL
{
    public class ProfileManager
    {
        ProfileHelper objProfileHelper;
        /// <summary>
        /// Uses the helper's parameterless GetEmployeeInfo; GetEmployeeInfo below selects by id
        /// instead.
        /// </summary>
        public EmployeeInfo GetProfileDetails()
        {
            objProfileHelper = new ProfileHelper();
            return objProfileHelper.GetEmployeeInfo();
        }

        public string SetProfileDetails(string firstName,string lastName,string emailId)
        {
            objProfileHelper = new ProfileHelper();
            // Properties other than the three names and email keep their defaults; the helper's
            // string result is returned as is.
            EmployeeInfo objEmployeeInfo = new EmployeeInfo();
            objEmployeeInfo.FirstName = firstName;
            objEmployeeInfo.LastName = lastName;
            objEmployeeInfo.Email =  emailId;
            return objProfileHelper.SetEmployeeInfo(objEmployeeInfo);
        }


        public EmployeeInfo GetEmployeeInfo(int empID)
        {
            objProfileHelper = new ProfileHelper();
            return objProfileHelper.GetEmployeeInfo(empID);
        }

        public Features GetFeatureData()
        {
            objProfileHelper = new ProfileHelper();
            return objProfileHelper.GetFeatureData();
        }
    }
}
