using System;
using System.IO;
using System.Threading.Tasks;
using Server;
using SQLite;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Interface;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// A fresh SQLite file for each test, opened the way the app opens its database.
    /// </summary>
    public static class TestDatabase
    {
        public static string Create()
        {
            Constants.CloseOpenConnection(false);
            var path = Path.Combine(Path.GetTempPath(), "talrivia-test-" + Guid.NewGuid().ToString("N") + ".db3");
            var globalManager = new GlobalManager(path, 0);
            globalManager.CreateEQTDatabase();
            globalManager.UpgradeDatabaseIfNecessary();
            return path;
        }

        public static void Seed(string path, params object[] rows)
        {
            using (var db = new SQLiteConnection(path))
            {
                foreach (var row in rows)
                {
                    db.Insert(row);
                }
            }
        }
    }

    /// <summary>
    /// A fresh database and the server stand-in (stubs/Server) with its seed data on a free
    /// loopback port, the network on: "demo" / "demo123" is employee 12 in areas 1 (default) and 2.
    /// </summary>
    public abstract class ServerSession : IDisposable
    {
        protected readonly string path = TestDatabase.Create();
        protected readonly ApiServer server;
        protected readonly string url;
        protected readonly LoginManager loginManager = new LoginManager();

        protected ServerSession()
        {
            server = AppTestHost.StartServer(out url);
            Constants.IDevice = new Reachability { Online = true };
            Constants.SpeedTestURL = url + "/speedtest";
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>As Config and Login do: stores the address, logs in online and takes the full download.</summary>
        protected async Task<LoginParameter> LoginAndDownload()
        {
            new GlobalManager().InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = url });
            var parameter = new LoginParameter { UserName = "demo", Password = "demo123", DeviceMac = "dev1", UserHostAddress = "local", EmployeeID = 12 };
            await Download(parameter);
            return parameter;
        }

        /// <summary>As the sync does after an upload: logs in again, then takes the full download.</summary>
        protected async Task Download(LoginParameter parameter)
        {
            var login = await loginManager.AuthenticateLogin(parameter.UserName, parameter.Password, parameter.DeviceMac, parameter.UserHostAddress);
            parameter.LoginToken = login.LoginToken ?? parameter.LoginToken;
            Assert.Equal("success", await loginManager.SyncDatabaseCall(login, parameter, 12, true));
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
}
