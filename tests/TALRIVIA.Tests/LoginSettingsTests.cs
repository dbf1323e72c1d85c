using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Interface;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    public class LoginSettingsTests
    {
        [Fact]
        public void ServerUrlIsStoredInOneSettingsRow()
        {
            TestDatabase.Create();
            var globalManager = new GlobalManager();
            Assert.Null(globalManager.GetWebURLFromDB());

            globalManager.InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = "http://127.0.0.1:1/a" });
            globalManager.InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = "http://127.0.0.1:1/b", SingleSignOn = true });

            Assert.Equal("http://127.0.0.1:1/b", globalManager.GetWebURLFromDB());
            var settings = globalManager.GetWebURLObjFromDB();
            Assert.True(settings.SingleSignOn);
            Assert.Null(settings.LoginURL);
            new SettingManager().UpdateURL();
            Assert.Equal("http://127.0.0.1:1/b", new SettingManager().GetSettings().LoginURL);
        }

        [Fact]
        public async Task FullDownloadIsStoredAndReadBack()
        {
            TestDatabase.Create();
            using (var server = new LoginTestServer(LoginData.Download()))
            {
                Assert.Equal("success", await LoginData.Sync(server));
            }

            var settingManager = new SettingManager();
            Assert.Equal(2, settingManager.GetSelectedArea().Id);
            Assert.Equal(new[] { 1, 2, 3 }, settingManager.GetAllPriorities().Select(p => p.WOPriorityId).OrderBy(i => i));
            Assert.Contains(settingManager.GetDynamicLabels(), l => l.DynamicLabelKey == "Priority");
            Assert.Equal("FRMEQINVADD", settingManager.GetRoles().Single().RoleName);
            Assert.Equal("Tess", new ProfileManager().GetEmployeeInfo(12).FirstName);
            Assert.True(settingManager.GetAppSettingsDetails(12).ISEnableBilling);
            Assert.Equal(1, new GlobalManager().CheckDummyDataInsert());
        }

        [Fact]
        public async Task SecondFullDownloadReplacesTheFirst()
        {
            TestDatabase.Create();
            using (var server = new LoginTestServer(LoginData.Download()))
            {
                await LoginData.Sync(server);
                var labels = new SettingManager().GetDynamicLabels().Count;
                Assert.Equal("success", await LoginData.Sync(server));
                Assert.Equal(labels, new SettingManager().GetDynamicLabels().Count);
            }
            Assert.Equal(3, new SettingManager().GetAllPriorities().Count);
            Assert.Equal(1, new GlobalManager().CheckDummyDataInsert());
            Assert.Equal(2, new SettingManager().GetAreas().Count);
        }

        [Fact]
        public async Task LocalLoginChecksTheStoredPassword()
        {
            TestDatabase.Create();
            using (var server = new LoginTestServer(LoginData.Download()))
            {
                await LoginData.Sync(server);
            }
            new SettingManager().UpdateURL();
            Constants.IDevice = new Reachability { Online = false };
            var loginManager = new LoginManager();

            var ok = await loginManager.AuthenticateLogin("tech", "secret", "dev1", "local");
            Assert.Equal("local login", ok.ErrorMessage);
            Assert.Equal(12, ok.EmployeeId);
            Assert.Equal("success", loginManager.SetActiveLogin(12, true));
            Assert.True(loginManager.GetLoginUser().Active);

            // A wrong password, a changed server address or no stored user all go to the server.
            Assert.Equal("No internet connection.", (await loginManager.AuthenticateLogin("tech", "wrong", "dev1", "local")).ErrorMessage);
            new GlobalManager().InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = "http://127.0.0.1:1/other" });
            Assert.Equal("No internet connection.", (await loginManager.AuthenticateLogin("tech", "secret", "dev1", "local")).ErrorMessage);
            new SettingManager().UpdateURL();
            new GlobalManager().FlushLoginData();
            Assert.Null(loginManager.GetLoginUser());
            Assert.Equal("No internet connection.", (await loginManager.AuthenticateLogin("tech", "secret", "dev1", "local")).ErrorMessage);
        }

        [Fact]
        public async Task SettingsChartsPrioritiesProfileAndAreaRoundTrip()
        {
            TestDatabase.Create();
            using (var server = new LoginTestServer(LoginData.Download()))
            {
                await LoginData.Sync(server);
            }
            var settingManager = new SettingManager();
            var url = settingManager.GetSettings().URL;
            Assert.Equal("success", settingManager.SetSettings(new SettingsInfo { URL = url, IsDeviceShared = true, CompressionPercentage = 60, TimeInterval = 5 }));
            Assert.True(new GlobalManager().CheckDeviceShared());
            Assert.Equal(60, settingManager.GetAppSettingsDetails(12).CompressionPercentage);
            Assert.False(new GlobalManager().ISSessionTimeOut(2));
            var charts = settingManager.GetConfigChartDetails();
            charts[0].IsOn = false;
            Assert.Equal("success", settingManager.SetConfigChart(charts));
            Assert.False(settingManager.GetConfigChartDetails()[0].IsOn);
            var priorities = new WorkOrderManager().GetPrioritiesFromServiceArea(2);
            priorities[0].ResponseTime = 4;
            Assert.Equal("success", new WorkOrderManager().SetPriorities(priorities, 12));
            Assert.Equal(4, settingManager.GetPrioritySettings(priorities[0].WOPriorityId).ResponseTime);

            settingManager.SetAreaSelected(settingManager.GetAreas().Single(a => a.Id == 3));
            Assert.Equal(3, settingManager.GetSelectedArea().Id);
            Assert.Single(settingManager.GetAreas(), a => a.IsSelected);
            Assert.False(settingManager.GetAppSettingsDetails(12).ISEnableBilling);

            var profileManager = new ProfileManager();
            Assert.Equal("success", profileManager.SetProfileDetails("Ann", "Lee", "ann@example.org"));
            var profile = profileManager.GetProfileDetails();
            Assert.Equal(new[] { "Ann", "Lee", "ann@example.org", "TECH" }, new[] { profile.FirstName, profile.LastName, profile.Email, profile.UserName });
        }

        [Fact]
        public async Task SessionTimesOutWhenTheDataIsOlderThanItsExpiry()
        {
            var path = TestDatabase.Create();
            using (var server = new LoginTestServer(LoginData.Download()))
            {
                await LoginData.Sync(server);
            }
            Assert.False(new GlobalManager().ISSessionTimeOut(2));
            using (var db = new SQLiteConnection(path))
            {
                db.Execute("UPDATE SettingsInfo SET LastSynchDate = ?", DateTime.Now.AddDays(-8));
            }
            Assert.True(new GlobalManager().ISSessionTimeOut(2));
        }
    }

    internal class Reachability : IInternet
    {
        public bool Online;

        public Task<bool> CheckConnectivity()
        {
            return Task.FromResult(Online);
        }
    }

    /// <summary>
    /// The login reply and download the sync test server hands out: employee 12 ("TECH" /
    /// "secret") in service areas 2 (selected) and 3.
    /// </summary>
    internal static class LoginData
    {
        public static LoginResponse Login()
        {
            return new LoginResponse
            {
                ErrorMessage = "success",
                EmployeeId = 12,
                EmployeeInfoList = new EmployeeInfo { Id = 12, UserName = "TECH", Password = Functions.EncodePasswordToBase64("secret"), FirstName = "Tess", CorpId = 2 },
                AreaList = new List<Areas> { new Areas { Id = 2, AreaName = "Biomed", DefaultServiceArea = 2, IsSelected = true }, new Areas { Id = 3, AreaName = "Facilities", DefaultServiceArea = 2 } },
                FeaturesList = new List<Features> { new Features { CorpId = 2, EmployeeId = 12, EnableBilling = true, ExpirationTime = 7 }, new Features { CorpId = 3, EmployeeId = 12, ExpirationTime = 7 } },
                RoleList = new List<Roles> { new Roles { RoleName = "FRMEQINVADD" } },
                RequiredFieldList = new List<RequiredSettings> { new RequiredSettings { WoRequiredId = 1, FieldName = "atext", FieldUseId = 1, IsOn = true, ServiceAreaId = 2 } },
            };
        }

        public static DownloadList Download()
        {
            return new DownloadList
            {
                WoPriorList = new List<WOPriority> { new WOPriority { WOPriorityId = 1, PriorityName = "High", ServiceAreaId = 2, IsActive = true }, new WOPriority { WOPriorityId = 2, PriorityName = "Low", ServiceAreaId = 2, IsActive = true }, new WOPriority { WOPriorityId = 3, PriorityName = "Routine", ServiceAreaId = 3, IsActive = true } },
                Employee = new List<Employee> { new Employee { EmployeeId = 12, EmployeeName = "Tess Tech", ServiceAreaId = 2, IsActive = true } },
                EqInvList = new List<EquipmentInventory> { new EquipmentInventory { EquipmentId = 500, ControlNumber = "C-500", ServiceAreaId = 2, IsActive = true } },
                Specific = new List<Specific> { new Specific { WISID = 4, WebimageID = 9, SpecificsName = "Leak", ServiceAreaID = 2 } },
                SiteProp = new List<SitepProp> { new SitepProp { SitePropId = 1, SiteName = "Main" } },
                TaskType = new List<TaskType> { new TaskType { TaskTypeId = 1, ServiceAreaId = 2 } },
            };
        }

        public static async Task<string> Sync(LoginTestServer server)
        {
            Constants.IDevice = new Reachability { Online = true };
            Constants.SpeedTestURL = server.Url + "/speed";
            new GlobalManager().InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = server.Url });
            var parameter = new LoginParameter { UserName = "TECH", Password = "secret", DeviceMac = "dev1", UserHostAddress = "local", LoginToken = "token" };
            return await new LoginManager().SyncDatabaseCall(Login(), parameter, 12, true);
        }
    }

    /// <summary>
    /// A loopback HTTP server for the sync calls: the speed page (sent in timed chunks), the
    /// parts pages and the full download.
    /// </summary>
    internal sealed class LoginTestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string download;
        public readonly string Url;

        public LoginTestServer(DownloadList downloadList, string partsJson = "{\"partslist\":[]}")
        {
            download = JsonConvert.SerializeObject(downloadList);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(() => Serve(partsJson));
        }

        private async Task Serve(string partsJson)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var path = context.Request.Url.AbsolutePath;
                var response = context.Response;
                if (path == "/speed")
                {
                    response.SendChunked = true;
                    var chunk = new byte[1024];
                    for (int i = 0; i < 20; i++)
                    {
                        response.OutputStream.Write(chunk, 0, chunk.Length);
                        response.OutputStream.Flush();
                        Thread.Sleep(3);
                    }
                }
                else
                {
                    var body = Encoding.UTF8.GetBytes(path.EndsWith("/postpartsdata") ? partsJson : download);
                    response.ContentType = "application/json";
                    response.OutputStream.Write(body, 0, body.Length);
                }
                response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
