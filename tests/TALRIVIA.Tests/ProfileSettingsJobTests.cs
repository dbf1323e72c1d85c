/*
 * Drives the profile, settings, backup and background service screens through AppTestHost after
 * logging in as demo, asserting on screen dumps and on what SettingManager, GlobalManager, the
 * database and the backup folder hold afterwards. OpenSettings and TapUrlThrice chain the screen
 * steps several tests share, and each test gets its own host, disposed by xUnit after the test.
 * Backups are checked as files under the device folder's sdcard backup directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// The profile, settings, backups and background services as a user reaches them after logging in: the Device engine on the app,
    /// against the server stand-in (AppTestHost).
    /// </summary>
    public class ProfileSettingsJobTests : IDisposable
    {
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            app.Dispose();
        }

        /// <summary>
        /// Backups land here, under the host's device folder.
        /// </summary>
        string BackupFolder => Path.Combine(app.DeviceDir, "sdcard", "TALRIVIA_DataBase");

        /// <summary>
        /// Logs in, opens the profile and then its settings menu, returning that screen.
        /// </summary>
        string OpenSettings()
        {
            app.LoginAsDemo();
            app.Run("tap menu_profile");
            return app.Run("menu menuSettings");
        }

        /// <summary>Taps the server address three times, as the settings screen asks before it may change.</summary>
        string TapUrlThrice()
        {
            // Only the third tap leads on, so the first two return nothing the tests use.
            app.Run("tap llUrl");
            app.Run("tap llUrl");
            return app.Run("tap llUrl");
        }

        [Fact]
        public void ProfileShowsTheEmployeeAndSaves()
        {
            app.LoginAsDemo();
            var screen = app.Run("menu profileFragment");
            Assert.Contains("#etfirstname EditText \"John\" (disabled)", screen);
            Assert.Contains("#et_email EditText \"jdoe@hospital.test\" (disabled)", screen);
            Assert.Contains("#tv_version_info TextView \"Version : 1.0.1\"", screen);
            Assert.Contains("#tv_copyright TextView \"Copyright", screen);
            Assert.Contains("message: Profile updated successfully.", app.Run("tap btn_Save_profile"));
        }

        [Fact]
        public void ProfileSaveChecksTheMandatoryFieldsAndTheEmail()
        {
            // Changed on the server before login, so the download brings down an address that
            // fails the email check.
            app.Server.Records.FindEmployee("demo")["empemail"] = "jdoe@";
            app.LoginAsDemo();
            app.Run("tap menu_profile");
            Assert.Contains("message: Please enter a valid email address.", app.Run("tap btn_Save_profile"));
            app.Run("dialog OK");
            // Clears a profile field locally; opening home and then profile reloads it, so save
            // hits the mandatory-field check.
            new ProfileManager().SetProfileDetails("John", "Doe", string.Empty);
            app.Run("tap menu_home");
            app.Run("tap menu_profile");
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap btn_Save_profile"));
        }

        [Fact]
        public void SettingsAreSavedAndActWhereTheAppReadsThem()
        {
            // Three priority rows come with the download.
            Assert.Contains("#rlWOPriorities RecyclerView (3 items)", OpenSettings());
            app.Run("select spinner_service_area 1");
            app.Run("select spinner_wolistcount 0");
            app.Run("type priority_response_time 3.5");
            app.Run("check cb_mark_shared_setting");
            app.Run("check chk_Assigned");
            app.Run("check chk_Accepted");
            Assert.Contains("message: Select minimum 3 configurable charts.", app.Run("tap btn_settings_save"));
            app.Run("dialog OK");
            app.Run("check chk_Accepted");
            Assert.Contains("message: Settings saved successfully.", app.Run("tap btn_settings_save"));
            Assert.Contains("fragments: ProfileFragment", app.Run("dialog OK"));

            Assert.Equal(2, new SettingManager().GetSelectedArea().Id);
            Assert.True(new SettingManager().GetSettings().IsDeviceShared);
            Assert.False(new SettingManager().GetConfigChartDetails().Single(c => c.ChartName == "ASSIGNED (PENDING)").IsOn);
            var screen = app.Run("menu menuSettings");
            Assert.Contains("#spinner_wolistcount Spinner \"10\"", screen);
            Assert.Contains("#spinner_service_area Spinner \"North Clinic\"", screen);
            Assert.Contains("#priority_response_time EditText \"3.5\"", screen);
            app.Run("tap menu_work_orders");
            // Opening work orders loads the saved list count into this static field.
            Assert.Equal(10, WorkOrdersListFragment.wolistcount_init);
            screen = app.Run("tap menu_home");
            // The home screen follows the chart settings, so the turned-off charts are gone.
            Assert.Contains("#lblprogress3 TextView \"PENDING\"", screen);
            Assert.DoesNotContain("HOURS DOCUMENTED", screen);
        }

        [Fact]
        public void ServerAddressChangeIsBehindThePassword()
        {
            OpenSettings();
            // Three taps ask for the password first; confirming with none gives a toast.
            Assert.Contains("message: Please enter password before edit settings options.", TapUrlThrice());
            Assert.Contains("toast: Please enter password.", app.Run("dialog OK"));
            TapUrlThrice();
            // A wrong password keeps the address field disabled.
            app.Run("type etPassword wrong");
            var screen = app.Run("dialog OK");
            Assert.Contains("#tvPassword TextView \"Incorrect password.\"", screen);
            Assert.Contains("(disabled)", screen.Split('\n').Single(l => l.Contains("#etUrl")));
            TapUrlThrice();
            app.Run("type etPassword demo123");
            app.Run("dialog OK");
            // A changed address warns that login data will be flushed, and CANCEL restores the
            // stored address.
            app.Run("type etUrl " + app.Url + "/");
            Assert.Contains("message: Changing web service url will flush login user data.", app.Run("tap btn_settings_save"));
            Assert.Contains("#etUrl EditText \"" + app.Url + "\"", app.Run("dialog CANCEL"));
            // An address whose server answers with single sign-on sends the app to the ADFS login
            // screen and is stored.
            app.Run("type etUrl " + app.Url + "/sso");
            app.Run("tap btn_settings_save");
            Assert.StartsWith("[LoginADFSActivity]", app.Run("wait LoginADFSActivity"));
            Assert.Equal(app.Url + "/sso", new GlobalManager().GetWebURLFromDB());
        }

        [Fact]
        public void MandatoryFieldsAlertClosesOnOk()
        {
            OpenSettings();
            // Clears a mandatory field; closing the alert must not crash the app.
            app.Run("type etAppDataStorage ");
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap btn_settings_save"));
            Assert.DoesNotContain("CRASH", app.Run("dialog OK"));
        }

        [Fact]
        public void RefusedServerAddressKeepsTheStoredOne()
        {
            OpenSettings();
            TapUrlThrice();
            app.Run("type etPassword demo123");
            app.Run("dialog OK");
            // A server that refuses the address leaves the stored one untouched.
            app.Run("type etUrl " + app.Url + "/nothing");
            Assert.Contains("message: Please enter a valid URL.", app.RunAndSettle("tap btn_settings_save"));
            Assert.DoesNotContain("CRASH", app.Run("dialog OK"));
            Assert.Equal(app.Url, new GlobalManager().GetWebURLFromDB());
        }

        [Fact]
        public void BackupIsStoredZippedAndTheFolderOpened()
        {
            OpenSettings();
            app.Run("tap btn_store_restore");
            // Spinner position 1 reads "7 Days".
            Assert.Contains("#spStoreRetentionDays Spinner \"7 Days\"", app.Run("select spStoreRetentionDays 1"));
            // Open folder sends a GET_CONTENT intent pointing at the backup folder.
            Assert.Contains("sent outside the app: Intent { act=android.intent.action.GET_CONTENT dat=" + BackupFolder, app.Run("tap btnOpenFolder"));
            int before = Directory.GetFiles(BackupFolder, "*.zip").Length;
            Assert.Contains("message: Backup stored successfully.", app.Run("tap btnStore"));
            // Each stored backup adds one zip.
            Assert.Equal(before + 1, Directory.GetFiles(BackupFolder, "*.zip").Length);
            Assert.DoesNotContain("StoreRestoreDialogFragment", app.Run("dialog OK"));
        }

        [Fact]
        public void BackupKeepsAtMostSeven()
        {
            OpenSettings();
            // Backdated one day, so it is the oldest zip.
            var oldest = Path.Combine(BackupFolder, "TALRIVIA_1_oldest.zip");
            File.WriteAllText(oldest, string.Empty);
            File.SetLastWriteTime(oldest, DateTime.Now.AddDays(-1));
            // Starts from the current count, so the folder holds exactly 7 zips before storing.
            for (int i = Directory.GetFiles(BackupFolder, "*.zip").Length; i < 7; i++)
                File.WriteAllText(Path.Combine(BackupFolder, "TALRIVIA_1_old" + i + ".zip"), string.Empty);
            app.Run("tap btn_store_restore");
            // At 7 zips the app warns first. Confirming stores the new backup and deletes the
            // oldest, so the count stays 7.
            Assert.Contains("message: Only 7 Backups are allowed.This will delete your Previous Backup.", app.Run("tap btnStore"));
            Assert.Contains("message: Backup stored successfully.", app.Run("dialog OK"));
            Assert.Equal(7, Directory.GetFiles(BackupFolder, "*.zip").Length);
            Assert.False(File.Exists(oldest));
        }

        [Fact]
        public void BackgroundServicesAlarmAndPushRun()
        {
            app.LoginAsDemo();
            // Firing alarms runs the repeating receiver, which writes a sqlite backup into the
            // backup folder.
            Assert.Contains("toast: repeating_received", app.Run("alarms"));
            Assert.NotEmpty(Directory.GetFiles(BackupFolder, "TALRIVIA_*.sqlite"));
            app.Run("tap menu_work_orders");
            // A screen-off broadcast while work orders are open reports the app as running in the
            // background.
            Assert.Contains("App is running in background", app.Run("broadcast android.intent.action.SCREEN_OFF"));
            app.Run("tap menu_profile");
            // The pushed message becomes a notification; its id is captured so tapping it reopens
            // home.
            var pushed = Regex.Match(app.Run("push Part arrived"), @"notification: \[(\d+)\] #0 TALRIVIA: Part arrived");
            Assert.True(pushed.Success);
            Assert.StartsWith("[MainActivity] fragments: HomeFragment", app.Run("notification " + pushed.Groups[1].Value));
        }

        [Fact]
        public void ListTimerEscalatesExpiredWorkOrders()
        {
            OpenSettings();
            // Saves area position 1 and timer position 1, so the work order list's timer runs.
            app.Run("select spinner_service_area 1");
            app.Run("select spinner_time 1");
            app.Run("tap btn_settings_save");
            app.Run("dialog OK");
            // 24508, not accepted, expires too and sits right after the expired 24501.
            using (var db = new SQLite.SQLiteConnection(TALRIVIA.Common.Constants.DatabasePath))
                db.Execute("UPDATE workord SET isaccept = 0 WHERE workord_id = 508");
            app.Run("tap menu_work_orders");
            // Gives the list timer time to run at least once.
            System.Threading.Thread.Sleep(1000);
            var screen = app.Run("screen");
            // Escalated expired orders leave the list, while 24502 stays; the database shows 511
            // flagged as escalated.
            Assert.DoesNotContain("\"24511\"", screen);
            Assert.DoesNotContain("\"24508\"", screen);
            Assert.Contains("\"24502\"", screen);
            using (var db = new SQLite.SQLiteConnection(TALRIVIA.Common.Constants.DatabasePath))
                Assert.Equal(1, db.ExecuteScalar<int>("SELECT isescalated FROM workord WHERE workord_id = 511"));
        }
    }
}
