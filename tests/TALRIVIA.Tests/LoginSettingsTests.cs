using System;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// What the device keeps after the download from the server stand-in: the server address,
    /// the stored login, the settings and the session's expiry.
    /// </summary>
    public class LoginSettingsTests : ServerSession
    {
        [Fact]
        public void ServerUrlIsStoredInOneSettingsRow()
        {
            var globalManager = new GlobalManager();
            // A fresh database has no address.
            Assert.Null(globalManager.GetWebURLFromDB());

            // Both writes use Id 1, so the second replaces the first instead of adding a row.
            globalManager.InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = "http://127.0.0.1:1/a" });
            globalManager.InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = "http://127.0.0.1:1/b", SingleSignOn = true });

            Assert.Equal("http://127.0.0.1:1/b", globalManager.GetWebURLFromDB());
            var settings = globalManager.GetWebURLObjFromDB();
            Assert.True(settings.SingleSignOn);
            // LoginURL stays null until SettingManager.UpdateURL copies the current URL into it.
            Assert.Null(settings.LoginURL);
            new SettingManager().UpdateURL();
            Assert.Equal("http://127.0.0.1:1/b", new SettingManager().GetSettings().LoginURL);
        }

        [Fact]
        public async Task LocalLoginChecksTheStoredPassword()
        {
            await LoginAndDownload();
            new SettingManager().UpdateURL();
            // Offline from here on, so a local login that fails reports "No internet connection."
            Constants.IDevice = new Reachability { Online = false };

            var ok = await loginManager.AuthenticateLogin("demo", "demo123", "dev1", "local");
            // The stored password is accepted without the server, for employee 12.
            Assert.Equal(("local login", 12), (ok.ErrorMessage, ok.EmployeeId));
            Assert.Equal("success", loginManager.SetActiveLogin(12, true));
            Assert.True(loginManager.GetLoginUser().Active);

            // A wrong password, a changed server address or no stored user all go to the server.
            Assert.Equal("No internet connection.", (await loginManager.AuthenticateLogin("demo", "wrong", "dev1", "local")).ErrorMessage);
            // The address now differs from the one stored at login, so even the right password
            // goes to the server.
            new GlobalManager().InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = "http://127.0.0.1:1/other" });
            Assert.Equal("No internet connection.", (await loginManager.AuthenticateLogin("demo", "demo123", "dev1", "local")).ErrorMessage);
            // Putting the address back and then flushing login data leaves no stored user.
            new SettingManager().UpdateURL();
            new GlobalManager().FlushLoginData();
            Assert.Null(loginManager.GetLoginUser());
            Assert.Equal("No internet connection.", (await loginManager.AuthenticateLogin("demo", "demo123", "dev1", "local")).ErrorMessage);
        }

        [Fact]
        public async Task APasswordWithQueryCharactersReachesTheServerAsTyped()
        {
            // The server record now holds a password with &, #, + and %, which only matches if the
            // app sends it unaltered.
            server.Records.FindEmployee("demo")["password"] = "d&mo#1+2%";
            new GlobalManager().InsertOrUpdateWebServiceURL(new SettingsInfo { Id = 1, URL = url });
            Assert.Equal("success", (await loginManager.AuthenticateLogin("demo", "d&mo#1+2%", "dev1", "local")).ErrorMessage);
        }

        [Fact]
        public async Task SettingsAndTheSelectedServiceAreaRoundTrip()
        {
            await LoginAndDownload();
            var settingManager = new SettingManager();
            // A successful save reports "success" and is read back by both managers.
            Assert.Equal("success", settingManager.SetSettings(new SettingsInfo { URL = url, IsDeviceShared = true, CompressionPercentage = 60, TimeInterval = 5 }));
            Assert.True(new GlobalManager().CheckDeviceShared());
            Assert.Equal(60, settingManager.GetAppSettingsDetails(12).CompressionPercentage);

            // Selecting area 2 leaves it the only selected area.
            settingManager.SetAreaSelected(settingManager.GetAreas().Single(a => a.Id == 2));
            Assert.Equal(2, settingManager.GetSelectedArea().Id);
            Assert.Single(settingManager.GetAreas(), a => a.IsSelected);
            Assert.True(settingManager.GetAppSettingsDetails(12).ISEnableBilling);
        }

        [Fact]
        public async Task SessionTimesOutWhenTheDataIsOlderThanItsExpiry()
        {
            await LoginAndDownload();
            // Right after download the session is current. Backdating LastSynchDate by 8 days
            // makes ISSessionTimeOut(1) report a timeout.
            Assert.False(new GlobalManager().ISSessionTimeOut(1));
            using (var db = new SQLiteConnection(path))
            {
                db.Execute("UPDATE SettingsInfo SET LastSynchDate = ?", DateTime.Now.AddDays(-8));
            }
            Assert.True(new GlobalManager().ISSessionTimeOut(1));
        }
    }
}
