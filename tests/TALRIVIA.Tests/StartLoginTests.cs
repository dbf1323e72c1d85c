using System;
using System.Linq;
using System.Text.RegularExpressions;
using TALRIVIA.BL;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Start, login, sync and logout as a user runs them from the launcher: the Device engine on the app,
    /// against the server stand-in (AppTestHost). Seed data: "demo" (John, employee 12) holds 8
    /// work orders: 7 not closed, 4 of them accepted, 2 neither accepted nor declined.
    /// </summary>
    public class StartLoginTests : IDisposable
    {
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            app.Dispose();
        }

        [Fact]
        public void ConfigChecksTheAddressStoresItAndOpensLogin()
        {
            Assert.StartsWith("[Config]", app.Start);
            // Saving with the address empty shows the mandatory-fields dialog, which must be
            // dismissed before the next command.
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap btnSave"));
            app.Run("dialog negative");
            app.Run("type etUrl http://127.0.0.1:1");
            // Port 1 on loopback is expected to fail, and the app reports it as no internet
            // connection.
            Assert.Contains("message: No internet connection.", app.RunAndSettle("tap btnSave"));
            app.Run("dialog negative");
            app.Run("type etUrl " + app.Url);
            Assert.StartsWith("[Login]", app.RunAndSettle("tap btnSave"));
            // The accepted address is stored in the database.
            Assert.Equal(app.Url, new GlobalManager().GetWebURLFromDB());
        }

        [Fact]
        public void LoginDownloadsEverythingLogsInAgainAfterRestartAndLocallyWithoutServer()
        {
            app.Run("type etUrl " + app.Url);
            app.RunAndSettle("tap btnSave");
            Assert.Contains("message: Please enter username and password.", app.Run("tap btnLogin"));
            app.Run("dialog positive");
            app.Run("type et_username demo");
            app.Run("type et_password wrong");
            Assert.Contains("message: Invalid username or password.", app.RunAndSettle("tap btnLogin"));
            app.Run("dialog positive");
            app.Run("type et_password demo123");
            Assert.Contains("#username TextView \"John\"", app.RunAndSettle("tap btnLogin"));
            Assert.Equal(14, new WorkOrderManager().GetWorkOrder().Count);

            // After a restart, the active login goes straight to Home.
            Assert.StartsWith("[MainActivity] fragments: HomeFragment", app.RunAndSettle("restart"));
            app.StopServer();
            app.Run("menu actionLogout");
            app.Run("type et_username demo");
            app.Run("type et_password demo123");
            // With the server gone, logging out and back in with the same credentials still
            // reaches Home, so the login is checked locally.
            Assert.StartsWith("[MainActivity] fragments: HomeFragment", app.RunAndSettle("tap btnLogin"));
        }

        [Fact]
        public void SingleSignOnReadsTheUserFromTheSignInPageAndDownloads()
        {
            app.Run("type etUrl " + app.Url + "/sso");
            // An address ending in /sso opens the single sign-on screen instead of Login.
            Assert.StartsWith("[LoginADFSActivity]", app.RunAndSettle("tap btnSave"));
            Assert.Contains("title \"Sign in\"", app.RunAndSettle("tap botton_login"));
            string signIn = app.Url + "/adfs/ls/?wa=wsignin1.0&wtrealm=https://www.eq2cloud.example&whr=https://www.cloud-service.example";
            // The web command loads the sign-in page with the credentials in its query. The app
            // reads the user from it and downloads, then shows Kim on Home.
            Assert.Contains("#username TextView \"Kim\"", app.RunAndSettle("web web_view_for_login_ggd " + signIn + "&username=kim.lee&password=sso123"));
            Assert.Equal(21, new LoginManager().GetLoginUser().Id);
            // Logging out of a single sign-on session returns to that screen, not to Login.
            Assert.StartsWith("[LoginADFSActivity]", app.Run("menu actionLogout"));
        }

        [Fact]
        public void HomeTilesCountTheDownloadedWorkOrdersAndHoursTileListsTheWeek()
        {
            string home = app.LoginAsDemo();
            // The values match the seed counts in the class summary: 2 of 7, 4 of 8 and 7 of 8.
            foreach (var tile in new[] { "progressvalue1 TextView \"2", "progresstotalvalue1 TextView \"/7", "progressvalue2 TextView \"4", "progresstotalvalue2 TextView \"/8",
                "progressvalue4 TextView \"7", "progresstotalvalue4 TextView \"/8", "lblprogress5 TextView \"HOURS DOCUMENTED" })
                Assert.Contains("#" + tile + "\"", home);

            new WorkOrderManager().UpdateWorkOrderDetails(new WorkOrderRequest { WoNo = 501, ControlNo = 101, StatusId = 2, PriorityNo = 2, WoTypeNo = 1, AssgnEngNo = 12, IntialsId = 12,
                IssueDate = DateTime.Now, StartDate = DateTime.Now, Hours = 1.5, ActionComment = "Replaced battery" }, "Replaced battery");
            // Leaving Home and coming back reloads the tiles with the hours written straight into
            // the database.
            app.Run("tap menu_work_orders");
            Assert.Contains("#progressvalue5 TextView \"1.5\"", app.Run("tap menu_home"));
            string hours = app.Run("tap progressvalue5");
            Assert.Contains("[dialog HRHoursDialogFragment]", hours);
            // The dialog lists rows, each headed by a line holding only an index such as [3].
            // Splitting on those lines and keeping the row with today's English weekday name
            // checks today's row alone.
            string today = Regex.Split(hours, @"\n *\[\d+\]\n").Single(row => row.Contains("#tv_day TextView \"" + DateTime.Today.DayOfWeek + "\""));
            Assert.Contains("#tv_shift_hrs TextView \"8\"", today);
            Assert.Contains("#tv_doc_hr TextView \"1.5\"", today);
        }

        [Fact]
        public void SyncUploadsTheLocalChangeAndDownloadsAgainFromEachScreen()
        {
            app.LoginAsDemo();
            new WorkOrderManager().UpdateWorkOrderDetails(new WorkOrderRequest { WoNo = 501, ControlNo = 101, StatusId = 2, PriorityNo = 2, WoTypeNo = 1, AssgnEngNo = 12, IntialsId = 12,
                IssueDate = DateTime.Now, StartDate = DateTime.Now, Hours = 0.5, ActionComment = "Cleared occlusion sensor" }, "Cleared occlusion sensor");
            app.Run("tap menu_work_orders");
            // A sync from the work order list stays on that list, and afterwards the server holds
            // the new action text.
            Assert.StartsWith("[MainActivity] fragments: WorkOrdersListFragment", app.RunAndSettle("menu sync"));
            Assert.Equal("Cleared occlusion sensor", (string)app.Server.Records.FindWorkOrderByNumber(24501, 1)["atext"]);

            app.Run("tap menu_add_equipment");
            Assert.StartsWith("[MainActivity] fragments: EquipmentsListFragment", app.RunAndSettle("menu action_refresh"));
            app.Run("tap menu_profile");
            Assert.StartsWith("[MainActivity] fragments: ProfileFragment", app.RunAndSettle("menu sync"));
            app.StopServer();
            // With the server stopped, Home still shows the 0.5 hours from the local data, and a
            // sync reports no internet.
            Assert.Contains("#progressvalue5 TextView \"0.5\"", app.Run("tap menu_home"));
            Assert.Contains("message: No internet connection.", app.RunAndSettle("menu actionSync"));
        }

        [Fact]
        public void LogoutReturnsToLoginAndEndsAutoLogin()
        {
            app.LoginAsDemo();
            Assert.StartsWith("[Login]", app.Run("menu actionLogout"));
            // Logout marks the stored login inactive, so a restart lands on Login instead of Home.
            Assert.False(new LoginManager().GetLoginUser().Active);
            Assert.StartsWith("[Login]", app.RunAndSettle("restart"));
        }

        [Fact]
        public void LogoutForgetsTheServiceAreaPickedInTheSearch()
        {
            app.LoginAsDemo();
            app.RunAndSettle("tap menu_work_orders");
            app.Run("menu advanced_search");
            app.Run("select spinnerServiceAreaDG 1");
            app.RunAndSettle("tap search_search");
            app.Run("menu logout");
            app.Run("type et_username asmith");
            app.Run("type et_password smith123");
            // Another user who logs in sees All Service Area, so the earlier pick in the search is
            // not carried over.
            Assert.Contains("#serviceArea TextView \"All Service Area\"", app.RunAndSettle("tap btnLogin"));
        }

        [Fact]
        public void BottomNavigationAndToolbarMenusReachEveryScreen()
        {
            app.LoginAsDemo();
            // Each tap or menu item must swap the main activity's fragment. Run also fails the
            // test on a refused command.
            Assert.StartsWith("[MainActivity] fragments: WorkOrdersListFragment", app.Run("tap menu_work_orders"));
            Assert.StartsWith("[MainActivity] fragments: LocationScanFragment", app.Run("tap menu_scan_location"));
            Assert.StartsWith("[MainActivity] fragments: EquipmentsListFragment", app.Run("tap menu_add_equipment"));
            Assert.StartsWith("[MainActivity] fragments: ProfileFragment", app.Run("tap menu_profile"));
            Assert.StartsWith("[MainActivity] fragments: SettingsFragment", app.Run("menu menuSettings"));
            Assert.StartsWith("[MainActivity] fragments: HomeFragment", app.Run("tap menu_home"));
            Assert.StartsWith("[MainActivity] fragments: ProfileFragment", app.Run("menu profileFragment"));
        }
    }
}
