namespace TALRIVIA.Droid
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using global::TALRIVIA.BL;
    using global::TALRIVIA.Common;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using global::TALRIVIA.Models;

    /// <summary>
    /// Launcher. Opens the local database, sets the connectivity check, and then opens Config
    /// when no server address is stored, the single sign-on screen when the stored settings say
    /// so, and Login otherwise.
    /// </summary>
    [Activity(Label = "TALRIVIA", MainLauncher = true, Theme = "@style/MyTheme")]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// Set while the splash is opening the next screen; that screen clears it.
        /// </summary>
        public static bool configFlag;

        /// <summary>
        /// True when the app was updated since the last full download, so the data must be
        /// downloaded again before the app is used.
        /// </summary>
        public static bool NeedToLogout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Splash);

            string databasePath = GetDatabasePath("TALRIVIA_Database.sqlite").AbsolutePath;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(databasePath));
            new GlobalManager(databasePath, 1);
            Constants.IDevice = new Internet();
            new GlobalManager().CreateEQTDatabase();
            new GlobalManager().UpgradeDatabaseIfNecessary();

            string previousVersion = AppPreferences.getInstance().getString(AppConstants.PREVIOUS_APP_VERSION);
            NeedToLogout = !string.IsNullOrEmpty(previousVersion) && previousVersion != AppConstants.GetAndroidVersionCode();
            AppPreferences.getInstance().PutBoolean(AppConstants.NeedToLogout, NeedToLogout);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!configFlag)
            {
                configFlag = true;
                StartActivity(new Intent(this, GetNextScreen()));
                Finish();
            }
        }

        static System.Type GetNextScreen()
        {
            SettingsInfo settings = new GlobalManager().GetWebURLObjFromDB();
            if (settings == null || string.IsNullOrEmpty(settings.URL))
            {
                return typeof(TALRIVIA.Config);
            }
            if (settings.SingleSignOn)
            {
                return typeof(TALRIVIA.Activities.LoginADFSActivity);
            }
            return typeof(TALRIVIA.Login);
        }
    }
}
