using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Server;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// The jobs that talk to the backend web API, through the client's own calls, against the
    /// server stand-in (stubs/Server) on a free loopback port with its seed data: "demo" (employee
    /// 12, areas 1 and 2, area 1 selected: 10 pieces of equipment, 10 parts), work order 24509 in area 2
    /// accepted by Ann Smith (15).
    /// </summary>
    public class ServerTests : IDisposable
    {
        readonly ApiServer server;
        readonly string url;
        readonly LoginManager loginManager = new LoginManager();

        public ServerTests()
        {
            TestDatabase.Create();
            server = AppTestHost.StartServer(out url);
            Constants.IDevice = new Reachability { Online = true };
            Constants.SpeedTestURL = url + "/speedtest";
            new GlobalManager().InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = url });
        }

        public void Dispose()
        {
            server.Stop();
        }

        async Task<LoginParameter> LoginAndDownload()
        {
            var login = await loginManager.AuthenticateLogin("demo", "demo123", "dev1", "local");
            var parameter = new LoginParameter { UserName = "demo", Password = "demo123", DeviceMac = "dev1", UserHostAddress = "local", LoginToken = login.LoginToken, EmployeeID = login.EmployeeId };
            Assert.Equal("success", await loginManager.SyncDatabaseCall(login, parameter, login.EmployeeId, true));
            return parameter;
        }

        [Fact]
        public async Task VerifyUrlTellsPasswordSiteSingleSignOnSiteAndWrongAddressApart()
        {
            Assert.Equal("success", (await loginManager.VerifyUrl(url)).ErrorMessage);
            Assert.Contains("https://www.eq2cloud.example", (await loginManager.VerifyUrl(url + "/sso")).ErrorMessage);
            Assert.Equal("Please enter a valid URL.", (await loginManager.VerifyUrl(url + "/nothing")).ErrorMessage);
        }

        [Fact]
        public async Task LoginChecksTheCredentials()
        {
            var login = await loginManager.AuthenticateLogin("demo", "demo123", "dev1", "local");
            Assert.Equal(("success", 12, 2, "John"), (login.ErrorMessage, login.EmployeeId, login.AreaList.Count, login.EmployeeInfoList.FirstName));
            Assert.Equal("Invalid username or password.", (await loginManager.AuthenticateLogin("demo", "wrong", "dev1", "local")).ErrorMessage);
            Assert.Equal("User does not exist.", (await loginManager.AuthenticateLogin("nobody", "demo123", "dev1", "local")).ErrorMessage);
        }

        [Fact]
        public async Task SingleSignOnReadsTheUserFromTheSignInPageAndLogsInWithTheServicePassword()
        {
            string signIn = (await loginManager.VerifyUrl(url + "/sso")).ErrorMessage;
            using (var client = new HttpClient())
            {
                string page = (await client.GetStringAsync(signIn + "&username=kim.lee&password=sso123")).ToLower();
                var login = await loginManager.AuthenticateLogin(Constants.GetUsername(page), "<SERVICE_PASSWORD>", "dev1", "local");
                Assert.Equal(("success", 21), (login.ErrorMessage, login.EmployeeId));
            }
        }

        [Fact]
        public async Task FullDownloadIsStoredInSqlite()
        {
            await LoginAndDownload();
            var workOrders = new WorkOrderManager().GetWorkOrder();
            Assert.Equal(14, workOrders.Count);
            Assert.True(workOrders.Single(w => w.WorkOrderId == 509).IsAccept);
            Assert.Equal(10, new GlobalManager().CheckDummyDataInsert());
            Assert.Equal(10, new WorkOrderManager().GetParts().Count);
            Assert.Equal("John", new ProfileManager().GetEmployeeInfo(12).FirstName);
        }

        [Fact]
        public async Task UploadedWorkOrderChangeComesBackInTheNextDownload()
        {
            var parameter = await LoginAndDownload();
            var manager = new WorkOrderManager();
            manager.UpdateWorkOrderDetails(new WorkOrderRequest { WoNo = 501, ControlNo = 101, StatusId = 2, PriorityNo = 2, WoTypeNo = 1, AssgnEngNo = 12, IntialsId = 12,
                IssueDate = DateTime.Now, StartDate = DateTime.Now, Hours = 0.5, ActionComment = "Cleared occlusion sensor" }, "Cleared occlusion sensor");

            Assert.Equal("success", (await new GlobalManager().UploadData(parameter)).uploadStatus);
            Assert.Equal("success", await loginManager.SyncDatabaseCall(new LoginResponse { ErrorMessage = "success" }, parameter, 12, true));
            var workOrder = manager.GetWorkOrder(501).Single();
            Assert.Equal(("Cleared occlusion sensor", 2), (workOrder.Action, workOrder.WOStatusId));
        }

        [Fact]
        public async Task WorkOrderHeldByAnotherEmployeeIsReportedAndItsAcceptRefused()
        {
            var parameter = await LoginAndDownload();
            var access = await new GlobalManager().CallCheckAcceptAsync(2, 24509, parameter);
            Assert.Equal(("success", 0, 15, "Ann"), (access.result, access.accessflag, access.employe_id, access.empfname));
            Assert.Equal(1, (await new GlobalManager().CallCheckAcceptAsync(1, 24501, parameter)).accessflag);

            var accept = await new WorkOrderManager().AcceptWorkorderAsync(12, 609, parameter);
            Assert.Equal("Work order 24509 already accepted by Ann Smith", accept.Message);
        }
    }
}
