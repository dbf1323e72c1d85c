/*
 * Handles login by choosing between the login web service and a local credential check, and
 * forwards to LoginHelper and Webservice for the current user, the active-login flag and database
 * sync. AuthenticateLogin decides from stored settings. If the saved service URL differs from the
 * saved login URL, it goes straight to the web service. Otherwise it tries local credentials when
 * a local user exists, and falls back to the web service when that check reports failure.
 */
using TALRIVIA.DAL;
using TALRIVIA.Models;
using TALRIVIA.Service_Access_Layer;
using System;
using System.Threading.Tasks;

namespace TALRIVIA.BL
{
    public class LoginManager
    {
        /// <summary>
        /// Method to Verify entered url
        /// </summary>
        public async Task<LoginResponse> VerifyUrl(string url)
        {
            return await new Webservice().VerifyWebServiceUrl(url);
        }

        /// <summary>
        /// Method to Make Logins
        /// </summary>    
        public async Task<LoginResponse> AuthenticateLogin(string username, string password, string deviceMac, string hostAddress)
        {
            SQliteHelperClass _objSQliteHelperClass = new SQliteHelperClass();
            WorkOrderManager wm = new WorkOrderManager();
            Webservice webservice = new Webservice();
            LoginParameter loginPara = new LoginParameter() { UserName = username, Password = password, DeviceMac = deviceMac, UserHostAddress = hostAddress };
            // This default becomes the result only in the local-login branch, where its fields are
            // filled in. Every other branch replaces it with the web service response.
            LoginResponse response = new LoginResponse { ErrorMessage = "failed" };
            EmployeeInfo employeeInfo = new EmployeeInfo();
            bool webserviceLogin = false;
            var settingsInfo = new SettingManager().GetSettings();
            if (settingsInfo != null)
            {
                // A null or empty LoginURL is compared as "". For example, URL "x" with LoginURL
                // null differs, so the web service is used. When the URLs are equal, or no
                // settings exist, the local path below is tried.
                if (!(settingsInfo).URL.Equals((string.IsNullOrEmpty(settingsInfo.LoginURL) ? string.Empty : settingsInfo.LoginURL)))
                {
                    webserviceLogin = true;
                }
            }
            string strErrorMessage = string.Empty;
            if (webserviceLogin)
            {
                response = await webservice.CallLoginWebService(loginPara);
            }
            else if (new LoginHelper().ISUserPresentLocal() > 0)
            {
                (string errorMessage, employeeInfo) = new LoginHelper().AuthenticateLoginLocal(loginPara);
                strErrorMessage = errorMessage;
                // A blank or "failed" local result falls back to the web service. Any other
                // message counts as a local success, and the reply is built from the local
                // employee with the status "local login".
                if (string.IsNullOrEmpty(errorMessage) || errorMessage == "failed")
                {
                    response = await webservice.CallLoginWebService(loginPara);
                }
                else
                {
                    response.EmployeeInfoList = new EmployeeInfo();
                    response.EmployeeInfoList = employeeInfo;
                    response.EmployeeId = employeeInfo.Id;
                    response.ErrorMessage = "local login";
                }

            }
            else
            {
                // No local user is stored, so only the web service can authenticate.
                response = await webservice.CallLoginWebService(loginPara);
            }

            return response;
        }

        public async Task<LoginResponse> CallLogin(string username, string password, string deviceMac, string hostAddress)
        {
            LoginParameter loginPara = new LoginParameter() { UserName = username, Password = password, DeviceMac = deviceMac, UserHostAddress = hostAddress };
            return await new Webservice().CallLoginWebService(loginPara);
        }




        public EmployeeInfo GetLoginUser()
        {
            LoginHelper _objLoginHelper = new LoginHelper();
            return _objLoginHelper.GetLoginUser();
        }
        public string SetActiveLogin(int empId, bool active = false)
        {
            LoginHelper _objLoginHelper = new LoginHelper();
            return _objLoginHelper.SetActiveLogin(empId, active);
        }

        public async Task<string> SyncDatabaseCall(LoginResponse loginRes, LoginParameter loginParameter, int empID,bool sendFull)
        {
            // Passes sendFull through unchanged and returns the service's status string.
            return await new Webservice().SynDatabase(loginRes, loginParameter, empID,sendFull);
        }


    }
}
