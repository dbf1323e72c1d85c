/*
 * Runs the ADFS sign-in screen. The login button checks storage permission and loads the sign-in
 * URL in a WebView. After each page finishes, its HTML is scanned for a "username:" marker, and
 * the user name taken from it is authenticated on a background thread. A successful online login
 * downloads the database directly, or first zips a backup copy of the local database and uploads
 * pending data when local data already exists. A "local login" reply continues offline or forces
 * that resync. Worker threads hand results back through RunOnUiThread, and fields such as
 * loginRes, EmpId, objLoginParameter, syncStatus and the overlay flags carry state between the
 * steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Models;
using Java.IO;
using Java.Nio.Channels;
using WindowsAzure.Messaging;
using AppConstants = TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;
using Constants = TALRIVIA.Common.Constants;
using Environment = Android.OS.Environment;

namespace TALRIVIA.Droid.TALRIVIA.Activities
{
    [Activity(Label = "LoginADFSActivity", Theme = "@style/MyTheme", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LoginADFSActivity : Activity
    {
        /// <summary>
        /// Request code that OnActivityResult checks for; OnRequestPermissionsResult also stores it
        /// in currentRequestCode when storage permission is refused.
        /// </summary>
        private static readonly int REQUEST_STORAGE = 20;

        public int EmpId { get; private set; }

        /// <summary>
        /// Hosts the sign-in page; its state is written into and read back from the activity
        /// bundle, so a recreation keeps the loaded page.
        /// </summary>
        public WebView webView;
        string url;
        /// <summary>
        /// Status string returned by SyncDatabaseCall; GetSyncdResult treats only the exact value
        /// "success" as done and otherwise shows the string itself as the alert text.
        /// </summary>
        string syncStatus;
        string passWord;
        string incomplteSyncResult, pathToSubFolder, destPath;

        NotificationHub hub;

        Android.App.Dialog dialog;

        public string android_id;
        public bool isSaveInstance;
        /// <summary>
        /// Current progress text, kept in a field so OnSaveInstanceState can persist it and
        /// OnCreate can show it again over the restored overlay.
        /// </summary>
        private string strLoadingMsg = String.Empty;
        private string destExact;
        /// <summary>
        /// Filled by DownloadSync and reused by SucessSync, so the download after an incomplete
        /// upload sends the same user name, employee id and token.
        /// </summary>
        LoginParameter objLoginParameter;
        public string m_deviceIdIMEI = String.Empty;

        public string LoginToken;
        /// <summary>
        /// Server reply from AuthenticateLogin; SyncMethod branches on its ErrorMessage,
        /// SetSharedPref copies its id and token, and the later sync calls pass it on.
        /// </summary>
        public LoginResponse loginRes;
        FrameLayout progressBarHolder;
        string strFragment;
        int currentRequestCode;

        Android.Widget.Button btnLogin;
        public string htmlURL;
        public string username;
        /// <summary>
        /// Mirrors whether the progress overlay is visible; ShowProgressBar sets it, and it
        /// survives recreation through the saved bundle.
        /// </summary>
        bool isShowingDialog;
        TextView tvCopyRight, tvVersionInfo, tvProgressText;
        ImageButton imgGoToWebUrlPage;
        RelativeLayout relative_loginView;
        public bool stopLoading = false;
        Android.Content.Context mContext;
        public bool configFlagLogin = false;
        public bool isDownloadFailed;
        public bool isSessionTimeOut;
        /// <summary>
        /// True when CheckDummyDataInsert returns non-zero, meaning local data exists; a successful
        /// online login then backs up and uploads before downloading.
        /// </summary>
        bool isDataAvailable;
        /// <summary>
        /// Backup root under external storage, set by CreateBackUpDirectory before CreateBackUP and
        /// copyAppDbToDownloadFolder build their paths from it.
        /// </summary>
        string pathToNewFolder;
        int backupFolderCount;

        /// <summary>
        /// Set by the constructor so the nested WebViewClientClass, which holds no reference to the
        /// activity, can call sendResult; each new instance replaces the previous one.
        /// </summary>
        public static LoginADFSActivity objLoginADFSActivity;

        public LoginADFSActivity()
        {
            objLoginADFSActivity = this;
        }

        /// <summary>
        /// Binds the views and reads the sign-in URL, the stored employee id and token, and the
        /// version text before any navigation decision, since NavigateToHomePage depends on EmpId.
        /// On a fresh start it may go straight to the main screen, or to Config when no web URL is
        /// stored; after recreation it only restores the overlay and its text.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            SplashActivity.configFlag = false;
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_adfs);
            InitView();
            GetIntentData();
            GetPreferenceValue();
            GetVersionCode();

            GlobalManager objGlobalManager = new GlobalManager();
            // CheckDummyDataInsert returns a number, and any non-zero value converts to true; for
            // example, 3 gives true and 0 gives false.
            isDataAvailable = Convert.ToBoolean(objGlobalManager.CheckDummyDataInsert());

            HideSoftKeyboard();
            FnClickEvents();

            if (savedInstanceState != null)
            {
                isShowingDialog = savedInstanceState.GetBoolean(AppCommonData.AppConstants.IS_SHOWING_DIALOG, false);
                isSessionTimeOut = savedInstanceState.GetBoolean(AppCommonData.AppConstants.IS_SESSIONTIMEOUT, false);
                isDataAvailable = savedInstanceState.GetBoolean(AppCommonData.AppConstants.IS_DATA_AVAILABLE, false);
                strLoadingMsg = savedInstanceState.GetString(AppCommonData.AppConstants.LoadingStatus);
                isSaveInstance = true;
                // The overlay is shown again only if it was visible when state was saved, so an
                // in-progress login keeps blocking touches after recreation.
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                    RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);
                }
            }
            else
            {
                isSaveInstance = false;
                // Auto-navigation runs only on a fresh start, so it is not repeated when the
                // activity is recreated.
                NavigateToHomePage();
                GlobalManager gManager = new GlobalManager();
                string webURl = gManager.GetWebURLFromDB();
                // An empty stored web URL means the app has not been configured, so the Config
                // screen replaces this one.
                if (string.IsNullOrEmpty(webURl))
                {
                    StartActivity(new Intent(Android.App.Application.Context, typeof(Config)));
                    Finish();
                }
            }
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            webView.RestoreState(savedInstanceState);
            base.OnRestoreInstanceState(savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean(AppCommonData.AppConstants.IS_SHOWING_DIALOG, isShowingDialog);
            outState.PutBoolean(AppCommonData.AppConstants.IS_DATA_AVAILABLE, isDataAvailable);
            outState.PutBoolean(AppCommonData.AppConstants.IS_SESSIONTIMEOUT, isSessionTimeOut);
            outState.PutString(AppCommonData.AppConstants.LoadingStatus, strLoadingMsg);
            // The WebView writes its own page history into the same bundle that the flags above go
            // into.
            webView.SaveState(outState);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// NavigateToHomePage skips auto-login when the employee id read here is 0.
        /// </summary>
        private void GetPreferenceValue()
        {
            EmpId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            LoginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
        }

        /// <summary>
        /// Skips sign-in when the stored employee matches the active local login and no logout is
        /// pending. Escalation time-outs are checked first. An expired session for the engineer's
        /// service area then forces a resync prompt, and missing local data shows a no-data alert.
        /// Otherwise MainActivity opens and this activity finishes.
        /// </summary>
        private void NavigateToHomePage()
        {
            if (EmpId != 0)
            {
                loginUser = new LoginManager().GetLoginUser();
                if (loginUser != null)
                {
                    bool isNeedToLogout = AppPreferences.getInstance().GetBoolean(AppConstants.NeedToLogout);
                    if (EmpId == loginUser.Id && loginUser.Active == true && isNeedToLogout == false)
                    {
                        CheckEscalationTimeOut(EmpId);
                        Employee engineer = new WorkOrderManager().GetAssignedEngineer(EmpId);
                        if (engineer != null)
                        {
                            // When no engineer is assigned, isSessionTimeOut keeps its previous
                            // value.
                            isSessionTimeOut = new GlobalManager().ISSessionTimeOut(engineer.ServiceAreaId);
                        }
                        isDataAvailable = Convert.ToBoolean(new GlobalManager().CheckDummyDataInsert());

                        if (!isSessionTimeOut)
                        {
                            if (isDataAvailable)
                            {


                                StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
                                Finish();
                            }
                            else
                            {
                                ShowAlertMessage("No data found", AppCommonData.AppConstants.SESSION_ACTION);
                            }
                        }
                        else
                        {
                            ShowAlertMessage("Your session has been expired. You must re-sync the data.", AppCommonData.AppConstants.SESSION_ACTION);
                            GlobalManager gManager = new GlobalManager();
                            string webURl = gManager.GetWebURLFromDB();
                            if (string.IsNullOrEmpty(webURl))
                            {
                                StartActivity(new Intent(Android.App.Application.Context, typeof(Config)));
                                Finish();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the Android id as DEVICE_ID, later sent as DeviceMac. It then opens the sign-in
        /// page only when a URL exists and write-storage permission is already held; otherwise the
        /// permission request continues in OnRequestPermissionsResult. With an empty url, only the
        /// id is stored.
        /// </summary>
        private void CheckPhonePermission()
        {
            this.android_id = Settings.Secure.GetString(ContentResolver, "android_id");
            AppPreferences.getInstance().putString(AppConstants.DEVICE_ID, this.android_id);
            if (!string.IsNullOrEmpty(url))
            {
                if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) == Permission.Granted)
                {
                    // COMPRESSION_LIMIT is set true on every path that starts the web view after
                    // storage access is confirmed.
                    AppPreferences.getInstance().PutBoolean(AppConstants.COMPRESSION_LIMIT, true);
                    this.startWebView(url);
                }
                else
                    ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.WriteExternalStorage }, AppConstants.WRITE_FILE_REQUEST);
            }
        }

        /// <summary>
        /// A "Fragment" extra equal to LOGIN_ADFS supplies the URL from the intent, and any other
        /// non-empty extra leaves url unset. Without the extra, the URL comes from the stored
        /// settings, trimmed.
        /// </summary>
        private void GetIntentData()
        {
            strFragment = Intent.GetStringExtra("Fragment");
            if (!string.IsNullOrEmpty(strFragment))
            {
                if (strFragment == AppCommonData.AppConstants.LOGIN_ADFS)
                {
                    url = Intent.GetStringExtra(AppCommonData.AppConstants.ADFS_URL);
                }
            }
            else
            {
                SettingManager objSettingManager = new SettingManager();
                string strURL = objSettingManager.GetSettings().AdfsURL;
                url = strURL.Trim();
            }
        }

        /// <summary>
        /// Steps back in the WebView history when it has focus and can go back; otherwise it sends
        /// the user to the home screen without finishing this activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (webView.IsFocused && webView.CanGoBack())
            {
                webView.GoBack();
            }
            else
            {
                //----- go back to home screen
                Intent intent = new Intent(Intent.ActionMain);
                intent.AddCategory(Intent.CategoryHome);
                intent.SetFlags(ActivityFlags.NewTask);
                StartActivity(intent);
            }
        }

        private void FnClickEvents()
        {
            imgGoToWebUrlPage.Click += ImgGoToWebUrlPage_Click;
            btnLogin.Click += BtnLogin_Click;
        }

        private void BtnLogin_Click(object sender, EventArgs e)
        {
            CheckPhonePermission();
        }

        /// <summary>
        /// Shows the overlay with the authenticating text and moves authentication to a new thread,
        /// so the network call stays off the UI thread. The name used is the username field that
        /// sendResult sets.
        /// </summary>
        public void ADFSLoginCall(string username)
        {
            try
            {
                ShowProgressBar(true);
                strLoadingMsg = AppCommonData.AppConstants.Authenticating;
                RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);
                ThreadStart threadDelegate = new ThreadStart(this.LoginUserMethodNew);
                new System.Threading.Thread(threadDelegate).Start();
            }
            catch (System.Exception ex)
            {
                ShowProgressBar(false);
            }
        }

        /// <summary>
        /// Runs on a worker thread; once AuthenticateLogin completes, SyncMethod is posted to the
        /// UI thread. passWord is kept in a field because SyncMethod reuses it in the sync
        /// parameters.
        /// </summary>
        private async void LoginUserMethodNew()
        {
            passWord = "<SERVICE_PASSWORD>";
            loginRes = await new LoginManager().AuthenticateLogin(username, passWord, android_id, "local");
            RunOnUiThread(() => { SyncMethod(); });
        }
        private (List<string>, List<string>, string) response;
        private EmployeeInfo loginUser;
        /// <summary>
        /// Branches on loginRes.ErrorMessage. "success" stores the login, then either starts the
        /// backup, upload and download chain when local data exists, or downloads directly. "local
        /// login" takes the offline path, and any other text is shown as an error. A null loginRes
        /// does nothing.
        /// </summary>
        private async void SyncMethod()
        {
            if (loginRes != null)
            {
                if (loginRes.ErrorMessage.Equals("success"))
                {
                    // SetSharedPref must run before EmpId is read back, because it writes the id
                    // and token from loginRes into preferences.
                    SetSharedPref();
                    EmpId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

                    string strLoginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
                    configFlagLogin = true;
                    // With existing local data, the pending changes are backed up and uploaded on
                    // worker threads before the download.
                    if (isDataAvailable)
                    {
                        ThreadStart threadDelegate = new ThreadStart(BackupSync);
                        new System.Threading.Thread(threadDelegate).Start();
                    }
                    else
                    {
                        strLoadingMsg = AppCommonData.AppConstants.DOWNLOADING;
                        RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);
                        LoginParameter objLoginParameter = new LoginParameter
                        {
                            UserName = username,
                            Password = passWord,
                            DeviceMac = android_id,
                            UserHostAddress = "local",
                            LoginToken = strLoginToken
                        };
                        //-----sync method ------//
                        syncStatus = await new LoginManager().SyncDatabaseCall(loginRes, objLoginParameter, EmpId, true);
                        // The overlay is hidden before GetSyncdResult decides where to go next.
                        ShowProgressBar(false);
                        RunOnUiThread(() => { GetSyncdResult(); });
                    }
                }
                else if (loginRes.ErrorMessage.Equals("local login"))
                {
                    // Offline path: the id comes from the reply, and the session, data and logout
                    // checks decide whether a resync is needed before entering the app.
                    EmpId = loginRes.EmployeeId;
                    CheckEscalationTimeOut(loginRes.EmployeeId);
                    Employee engineer = new WorkOrderManager().GetAssignedEngineer(EmpId);
                    if (engineer != null)
                    {
                        isSessionTimeOut = new GlobalManager().ISSessionTimeOut(engineer.ServiceAreaId);
                    }
                    isDataAvailable = Convert.ToBoolean(new GlobalManager().CheckDummyDataInsert());

                    LoginManager objLoginManager = new LoginManager();
                    objLoginManager.SetActiveLogin(EmpId, true);
                    // A resync is needed when the session expired, no local data exists or
                    // SplashActivity flagged a logout, and it starts only when the device reports
                    // connectivity.
                    if (isSessionTimeOut || !isDataAvailable || SplashActivity.NeedToLogout)
                    {
                        bool isConnected = await Constants.IDevice.CheckConnectivity();
                        if (isConnected)
                        {
                            ThreadStart threadDelegate = new ThreadStart(BackupSync);
                            new System.Threading.Thread(threadDelegate).Start();
                        }
                        else
                        {
                            ShowAlertMessage("No internet connection to Re-sync the data.", AppCommonData.AppConstants.INTER_NET_ACTION);
                        }
                    }
                    else
                    {
                        // UpdateURL failures are logged and do not stop navigation to
                        // MainActivity.
                        try
                        {
                            SettingManager objSetting = new SettingManager();
                            objSetting.UpdateURL();
                        }
                        catch (System.Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
                        Finish();
                    }
                    // Runs after Finish or after the resync thread has started, storing the
                    // reply's initials, id and token; configFlagLogin is reset for this path.
                    SetSharedPref();
                    configFlagLogin = false;
                }
                else
                    ShowAlertMessage(loginRes.ErrorMessage, AppCommonData.AppConstants.ERROR_ACTION);
            }
        }

        /// <summary>
        /// Only updates the progress text and starts DownloadSync on another thread, where the
        /// backup, upload and download chain actually runs.
        /// </summary>
        private async void BackupSync()
        {
            strLoadingMsg = AppCommonData.AppConstants.BACKUP;
            RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);
            ThreadStart threadDelegate = new ThreadStart(this.DownloadSync);
            new System.Threading.Thread(threadDelegate).Start();
        }

        /// <summary>
        /// Backs up the database, then uploads pending data with UploadData. Its tuple holds the
        /// failed equipment names, the failed work-order names and a status text. Status "success"
        /// with no failures goes on to DownloadMethod, and any failures produce an alert whose OK
        /// starts SucessSync. Otherwise the status text is mapped to an alert and nothing is
        /// downloaded.
        /// </summary>
        private async void DownloadSync()
        {
            this.CreateBackUpDirectory();

            // Download method to dowload the database
            strLoadingMsg = AppCommonData.AppConstants.DOWNLOADING;
            RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);

            objLoginParameter = new LoginParameter();
            // The user name comes from the locally stored employee record when one exists,
            // otherwise from the name read from the sign-in page.
            EmployeeInfo employeeInfo = new ProfileManager().GetEmployeeInfo(EmpId);
            if (employeeInfo != null)
                objLoginParameter.UserName = employeeInfo.UserName;
            else
                objLoginParameter.UserName = username;

            objLoginParameter.DeviceMac = android_id;
            objLoginParameter.EmployeeID = EmpId;
            objLoginParameter.UserHostAddress = "local";
            objLoginParameter.Password = "<SERVICE_PASSWORD>";
            objLoginParameter.LoginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
            //-----sync method ------//
            response = await new GlobalManager().UploadData(objLoginParameter);

            if (!string.IsNullOrWhiteSpace(response.Item3) && response.Item3.Equals("success"))
            {
                // Example: one failed equipment "E1" and no failed work orders builds "Following
                // equipments failed to sync:\nE1\n" followed by the support and backup-location
                // text, and the download still follows once OK is pressed.
                if ((response.Item1 != null && response.Item1.Count > 0) || (response.Item2 != null && response.Item2.Count > 0))
                {
                    displayMessage = string.Empty;
                    if (response.Item1 != null && response.Item1.Count > 0)
                    {
                        string equipment = "Following equipments failed to sync:\n";
                        response.Item1.ForEach(c => equipment += c + "\n");
                        displayMessage += equipment;
                    }

                    if (response.Item2 != null && response.Item2.Count > 0)
                    {
                        string workorder = "\nFollowing work order failed to sync:\n";
                        response.Item2.ForEach(c => workorder += c + "\n");
                        displayMessage += workorder;
                    }

                    displayMessage += "\nPlease contact our support team through email at support@helpdesk.example\n \nBackup file location : Internal Storage/TALRIVIA_Database/";
                    // The overlay stays visible here because the download starts from this
                    // dialog's OK handler.
                    ShowAlertMessageForSync(displayMessage, AppCommonData.AppConstants.SYNC_INCOMPLETEACTION_ACTION);
                }
                else
                {
                    RunOnUiThread(() => { DownloadMethod(); });
                }
            }
            else if ((response.Item1 != null && response.Item1.Count > 0) || (response.Item2 != null && response.Item2.Count > 0))
            {
                displayMessage = string.Empty;
                if (response.Item1 != null && response.Item1.Count > 0)
                {
                    string equipment = "Following equipments failed to sync:\n";
                    response.Item1.ForEach(c => equipment += c + "\n");
                    displayMessage += equipment;
                }

                if (response.Item2 != null && response.Item2.Count > 0)
                {
                    string workorder = "\nFollowing work order failed to sync:\n";
                    response.Item2.ForEach(c => workorder += c + "\n");
                    displayMessage += workorder;
                }

                displayMessage += "\nPlease contact our support team through email at support@helpdesk.example\n \nBackup file location : \nInternal Storage/TALRIVIA_Database/";
                ShowProgressBar(false);
                ShowAlertMessageForSync(displayMessage, AppCommonData.AppConstants.SYNC_INCOMPLETEACTION_ACTION);
            }
            else
            {
                ShowProgressBar(false);
                // A null status becomes an empty string so the Trim and comparisons below do not
                // throw; it then falls through to the generic upload error.
                response.Item3 = response.Item3 ?? string.Empty;
                if (response.Item3.Trim().Equals("No internet connection to Re-sync the data."))
                    ShowAlertMessage("No internet connection.", AppCommonData.AppConstants.NONE);
                else if (response.Item3.Trim().Equals("Your connection seems to be slow, please work in offline. Or get the stable internet connection."))
                    ShowAlertMessage("Your connection seems to be slow, please work in offline. Or get the stable internet connection.", AppCommonData.AppConstants.NONE);
                else if ((response.Item3).Trim().Equals("failed"))
                    ShowAlertMessage("Error occurred while uploading data.", AppCommonData.AppConstants.NONE);
                else if (response.Item3.Trim().Contains("Internal server error."))
                    ShowAlertMessage("Internal server error.", AppCommonData.AppConstants.NONE);
                else if (response.Item3.Equals("Not Found"))
                    ShowAlertMessage(response.Item3 + "", AppCommonData.AppConstants.NONE);
                else
                    ShowAlertMessage("Error occurred while uploading data.", AppCommonData.AppConstants.NONE);
            }
        }

        /// <summary>
        /// Builds the dialog inside RunOnUiThread because DownloadSync calls it from a worker
        /// thread. OK dismisses it and starts SucessSync on a new thread, so the download runs even
        /// after a partial upload.
        /// </summary>
        private void ShowAlertMessageForSync(string loginRes, string action)
        {
            RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("TALRIVIA");
                builder.SetMessage(loginRes);

                builder.SetPositiveButton("OK", (senderAlert, args) =>
                 {
                     dialog.Dismiss();
                     ThreadStart threadDelegate = new ThreadStart(SucessSync);
                     new System.Threading.Thread(threadDelegate).Start();
                 });
                dialog = builder.Create();
                dialog.Show();
            });
        }

        /// <summary>
        /// Relies on DownloadSync having filled objLoginParameter and on loginRes from the login.
        /// It downloads the database, hides the overlay and posts GetSyncdResult to the UI thread.
        /// </summary>
        private async void SucessSync()
        {
            syncStatus = await new LoginManager().SyncDatabaseCall(loginRes, objLoginParameter, EmpId, true);
            ShowProgressBar(false);
            RunOnUiThread(() => { GetSyncdResult(); });
        }

        /// <summary>
        /// Check whether any back up directory exists and 
        /// if exists proceed for further backup process.
        /// Otherwise create a new folder. 
        /// </summary>
        private void CreateBackUpDirectory()
        {
            // The shared database connection is closed so the file is copied while the connection
            // is not open. It is reopened at the end even if a backup step throws, because the
            // catch only logs.
            Constants.CloseOpenConnection(isForReopen: false);
            try
            {
                pathToNewFolder = Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";
                Java.IO.File newDirectory = new Java.IO.File(pathToNewFolder);

                Java.IO.File directoryInfo = new Java.IO.File(pathToNewFolder);
                if (directoryInfo.Exists())
                {
                    // If the folder exists but checkifFolderExist reports false, no backup is
                    // made.
                    bool isavailable = AppConstants.checkifFolderExist();
                    if (isavailable)
                    {
                        AppConstants.KeepRecentSeven();
                        backupFolderCount = AppConstants.NumberOfFolder();
                        // With seven or more backups, the zip with the earliest creation time is
                        // deleted before the new one is written; for example, a count of 7 deletes
                        // one zip and then adds one.
                        if (backupFolderCount >= 7)
                        {
                            var directory = new DirectoryInfo(pathToNewFolder);
                            var myFile = (from f in directory.GetFileSystemInfos()
                                          where System.IO.Path.GetExtension(f.Extension) == ".zip"
                                          orderby f.CreationTime
                                          select f).First();

                            System.IO.File.Delete(myFile.FullName);

                            CreateBackUP();
                        }
                        else if (backupFolderCount <= 6)
                        {
                            CreateBackUP();
                        }
                    }
                }
                else if (!directoryInfo.Exists())
                {
                    // First run: the backup root is created and the first backup is written into
                    // it.
                    System.IO.Directory.CreateDirectory(pathToNewFolder);
                    CreateBackUP();
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
            Constants.CloseOpenConnection(isForReopen: true);
        }

        /// <summary>
        /// Copies the database into a temporary sub-folder, zips that folder into the backup root
        /// using the NewBackupName value plus ".zip", then deletes the sub-folder so only the zip
        /// remains. Errors are logged and the backup is skipped.
        /// </summary>
        private void CreateBackUP()
        {
            try
            {
                string dateandtime = AppConstants.NewBackupName();
                bool isChecked = copyAppDbToDownloadFolder("TALRIVIA_Database.sqlite", dateandtime);
                if (isChecked)
                {
                    // destExact is overwritten here; copyAppDbToDownloadFolder had first pointed
                    // it at the sub-folder.
                    destExact = pathToNewFolder + "/" + dateandtime + ".zip";
                    zipFolder(pathToSubFolder, destExact);
                    if (System.IO.Directory.Exists(pathToSubFolder))
                    {
                        System.IO.Directory.Delete(pathToSubFolder, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        /// <summary>
        /// CreateFromDirectory throws if the target zip already exists; that error and any other
        /// are logged, and CreateBackUP still deletes the sub-folder afterwards.
        /// </summary>
        private static void zipFolder(string inputFolderPath, string outZipPath)
        {
            try
            {
                ZipFile.CreateFromDirectory(inputFolderPath, outZipPath);
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        /// <summary>
        /// Creates a sub-folder named from the current 12-hour time and an empty file named
        /// destDbFileName inside it. It then copies the bytes of the file at
        /// AppConstants.GetLocalFilePath(false) into that file through NIO channels. It returns
        /// true once done, and exceptions propagate to CreateBackUP.
        /// </summary>
        public bool copyAppDbToDownloadFolder(string sourceDbFileName, string destDbFileName)
        {
            pathToSubFolder = pathToNewFolder + "/" + DateTime.Now.ToString("hh:mm:ss");
            destExact = pathToSubFolder;
            System.IO.Directory.CreateDirectory(pathToSubFolder);
            destPath = System.IO.Path.Combine(pathToSubFolder, destDbFileName);
            Java.IO.File destfile = new Java.IO.File(destPath);
            if (!destfile.Exists())
            {
                destfile.CreateNewFile();
            }

            var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var sourcePath = System.IO.Path.Combine(folder, sourceDbFileName);

            string path = AppConstants.GetLocalFilePath(false);
            var fileInChannel = new FileInputStream(path).Channel;
            FileChannel fileOutChannel = new FileOutputStream(destfile).Channel;
            // TransferFrom writes from position 0 of the destination, up to the size of the source
            // channel.
            fileOutChannel.TransferFrom(fileInChannel, 0, fileInChannel.Size());

            fileInChannel.Close();
            fileOutChannel.Close();

            return true;
        }

        /// <summary>
        /// Unlike the other alert helpers, it does not switch to the UI thread, so it has to be
        /// called from there; OK opens a follow-up upload-error alert.
        /// </summary>
        private void ShowAlertMessageIncompteSync(string syncStatus, string sYNC_INCOMPLETEACTION_ACTION)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle("TALRIVIA");
            builder.SetMessage(syncStatus);

            builder.SetPositiveButton("OK", (senderAlert, args) =>
            {
                ShowAlertMessage("Error while uploading the data", AppCommonData.AppConstants.NONE);
            });
            dialog = builder.Create();
            dialog.Show();
        }

        private void CheckEscalationTimeOut(int empId)
        {
            WorkOrderManager objWorkOrder = new WorkOrderManager();
            objWorkOrder.CheckEscalationTimeOut(empId);
        }

        /// <summary>
        /// Worker-thread download for the path where the upload succeeded. It builds parameters
        /// from the fields and the stored token, then hides the overlay and posts GetSyncdResult.
        /// </summary>
        private async void SyncInBackbackground()
        {
            var loginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);

            var loginParams = new LoginParameter
            {
                UserName = username,
                Password = passWord,
                DeviceMac = android_id,
                UserHostAddress = "local",
                LoginToken = loginToken
            };

            syncStatus = await new LoginManager().SyncDatabaseCall(loginRes, loginParams, EmpId, true);

            ShowProgressBar(false);
            RunOnUiThread(() => { GetSyncdResult(); });
        }

        /// <summary>
        /// Only the exact status "success" marks the login active, records the current app version
        /// as PREVIOUS_APP_VERSION and refreshes the URL. MainActivity then opens if local data now
        /// exists, otherwise an error alert is shown, and this activity finishes either way. Any
        /// other status, including null, becomes the alert text.
        /// </summary>
        private void GetSyncdResult()
        {
            if ((syncStatus != null) && (syncStatus == "success"))
            {
                LoginManager objLoginManager = new LoginManager();
                objLoginManager.SetActiveLogin(EmpId, true);

                string currentAppVersion = AppConstants.GetAndroidVersionCode();
                //update version code
                AppPreferences.getInstance().putString(AppConstants.PREVIOUS_APP_VERSION, currentAppVersion);

                try
                {
                    SettingManager objSetting = new SettingManager();
                    objSetting.UpdateURL();
                }
                catch (System.Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }

                if (new GlobalManager().CheckDummyDataInsert() != 0)
                {
                    StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
                }
                else
                {
                    ShowAlertMessage("Something went wrong please try again..", AppCommonData.AppConstants.NONE_ACTION);
                }
                Finish();
            }
            else
                ShowAlertMessage(syncStatus, AppCommonData.AppConstants.NONE_ACTION);
        }

        /// <summary>
        /// Called on the UI thread; it updates the text and hands the download to
        /// SyncInBackbackground on a worker thread.
        /// </summary>
        private async void DownloadMethod()
        {
            // Download method to dowload the database
            strLoadingMsg = AppCommonData.AppConstants.DOWNLOADING;
            RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);

            ThreadStart threadDelegate = new ThreadStart(this.SyncInBackbackground);
            new System.Threading.Thread(threadDelegate).Start();
        }

        private string displayMessage;
        /// <summary>
        /// Worker threads can call this because the dialog is built inside RunOnUiThread. OK also
        /// hides the progress overlay, which is how the failure paths release the blocked screen.
        /// The dialog field holds the latest dialog, and the OK handler dismisses it.
        /// </summary>
        private void ShowAlertMessage(string loginRes, string action)
        {
            RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("TALRIVIA");
                builder.SetMessage(loginRes);

                builder.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    dialog.Dismiss();
                    ShowProgressBar(false);
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }

        /// <summary>
        /// Registers for push notification.
        /// </summary>
        private void RegisterForPushNotification()
        {
            try
            {
                hub = new NotificationHub("<NOTIFICATION_HUB_NAME>", "<NOTIFICATION_HUB_CONNECTION_STRING>", this);
                // The employee id is the only registration tag; for example, EmpId 42 gives the
                // tag "42". Nothing is registered when the stored token is null, and errors are
                // logged.
                List<string> tags = new List<string> { EmpId.ToString() };
                string token = AppPreferences.getInstance().GetFirebaseToken(AppConstants.FIREBASE_TOKEN);
                if (token != null)
                {
                    Registration registration = hub.Register(token, tags.ToArray());

                    string regId = registration.RegistrationId;
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        private void SetSharedPref()
        {
            if (loginRes != null)
            {
                // Initials fall back to an empty string when the reply carries no employee info.
                string empInitials = loginRes.EmployeeInfoList != null ? loginRes.EmployeeInfoList.Initial : string.Empty;
                AppPreferences.getInstance().putString(AppConstants.EMPLOYEE_INITIALS, empInitials);
                AppPreferences.getInstance().putInt(AppCommonData.AppConstants.EMPLOYEE_ID, loginRes.EmployeeId);
                AppPreferences.getInstance().putString(AppCommonData.AppConstants.LOGIN_TOKEN, loginRes.LoginToken);
            }
        }

        /// <summary>
        /// NotTouchable blocks every touch on the window while the overlay is shown, and the flag
        /// is cleared when it is hidden. The change is posted to the UI thread so worker threads
        /// can call this method.
        /// </summary>
        private void ShowProgressBar(bool show)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    if (show)
                    {
                        isShowingDialog = true;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });
            }
            catch (System.Exception ex)
            {

            }
        }

        private void InitView()
        {
            progressBarHolder = FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            btnLogin = FindViewById<Android.Widget.Button>(Resource.Id.botton_login); 
            tvProgressText = FindViewById<TextView>(Resource.Id.progressText);
            imgGoToWebUrlPage = FindViewById<ImageButton>(Resource.Id.img_back_go_to_web_url_page);
            relative_loginView = FindViewById<RelativeLayout>(Resource.Id.relative_loginView);            
            tvCopyRight = FindViewById<TextView>(Resource.Id.tvCopyRight);
            tvVersionInfo = FindViewById<TextView>(Resource.Id.tvVersionInfo);

            webView = FindViewById<Android.Webkit.WebView>(Resource.Id.web_view_for_login_ggd);
        }

        /// <summary>
        /// Takes the third dot-separated part of versionName as Constants.VersionNumber; for
        /// example, "2.1.15" gives 15. A name with fewer than three parts or a non-numeric third
        /// part throws here during OnCreate.
        /// </summary>
        private void GetVersionCode()
        {
            var context = Android.App.Application.Context;
            string versionName = context.PackageManager.GetPackageInfo(context.PackageName, PackageInfoFlags.MetaData).VersionName;
            string[] verEach = versionName.Split('.');
            System.Console.WriteLine(verEach[2]);
            Constants.VersionNumber = int.Parse(verEach[2]);
            string versionCode = context.PackageManager.GetPackageInfo(context.PackageName, PackageInfoFlags.MetaData).VersionCode.ToString();
            tvVersionInfo.Text = AppConstants.Version + versionName;
            tvCopyRight.Text = Constants.GetCopyrightText();
        }

        /// <summary>
        /// Keeps every navigation inside the WebView and, after each page load, reads the page HTML
        /// to detect the sign-in result.
        /// </summary>
        internal class WebViewClientClass : WebViewClient
        {
            private string htmlURL;

            /// <summary>
            /// Returning true after loading the URL itself stops the system from handing the link
            /// to another app.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                view.LoadUrl(url);
                return true;
            }


            public override void OnReceivedLoginRequest(WebView view, string realm, string account, string args)
            {
                base.OnReceivedLoginRequest(view, realm, account, args);
            }

            public override async void OnPageFinished(WebView view, string url)
            {
                await HideLearningDivs(view);
            }

            /// <summary>
            /// Reads the whole document HTML through JavaScript and awaits the callback. The
            /// lowercased text is checked for "username:", and on a match the view's child views
            /// are removed and the activity takes over through the static objLoginADFSActivity.
            /// </summary>
            public async Task HideLearningDivs(WebView view)
            {
                string html = string.Empty;
                var v = new JavaScriptResult();
                string script = @"(function() { return ('<html>'+document.getElementsByTagName('html')[0].innerHTML+'</html>'); })();";

                view.EvaluateJavascript(script, v);
                htmlURL = await v.JsResult;
                if(!String.IsNullOrEmpty(htmlURL))
                {
                    htmlURL = htmlURL.ToLower();
                    if(htmlURL.Contains("username:"))
                    {
                        view.RemoveAllViews();
                        objLoginADFSActivity.sendResult(htmlURL, view);
                    }
                }

            }

            public override void OnReceivedClientCertRequest(WebView view, ClientCertRequest request)
            {
                base.OnReceivedClientCertRequest(view, request);
            }

            public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
            {
                base.OnReceivedError(view, request, error);
            }

            public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
            {
                base.OnReceivedHttpError(view, request, errorResponse);
            }



        }

        internal class MyWebChromeClient : WebChromeClient
        {
            /// <summary>
            /// Confirms every JavaScript alert immediately and returns true, so no alert dialog is
            /// shown.
            /// </summary>
            public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
            {
                result.Confirm();
                return true;
            }
        }

        private void startWebView(string url)
        {
            try
            {
                webView.Visibility = ViewStates.Visible;
                WebSettings webSettings = webView.Settings;
                // JavaScript is needed both by the sign-in page and by the HTML-reading script
                // that runs after each page load.
                webSettings.JavaScriptEnabled = true;
                webView.SetWebViewClient(new WebViewClientClass());
                webView.LoadUrl(url);
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        public void HideSoftKeyboard()
        {
            // The keyboard is hidden only when a view has focus, since the window token comes from
            // that view.
            if (this.CurrentFocus != null)
            {
                InputMethodManager inputMethodManager =
                    (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, 0);
            }
        }

        private void ImgGoToWebUrlPage_Click(object sender, EventArgs e)
        {
            // Leaves for the Config screen and finishes this activity.
            StartActivity(new Intent(this, typeof(Config)));
            Finish();
        }
        
        /// <summary>
        /// Hides the WebView, extracts the user name from the lowercased page HTML with
        /// Constants.GetUsername and starts authentication; text without "username:" does nothing.
        /// </summary>
        public void sendResult(string htmlURL, WebView webView)
        {
            webView.Visibility = ViewStates.Gone;            
            htmlURL = htmlURL.ToLower();
            if(htmlURL.Contains("username:"))
            {
                username = Constants.GetUsername(htmlURL);
                ADFSLoginCall(username);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Starts the sign-in page when an activity launched with REQUEST_STORAGE returns any
            // result other than Canceled.
            if (resultCode != Result.Canceled && requestCode == REQUEST_STORAGE)
            {
                AppPreferences.getInstance().PutBoolean(AppConstants.COMPRESSION_LIMIT, true);
                this.startWebView(url);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // For the write-file or camera request, exactly one granted result starts the sign-in
            // page. A refusal, or any other request code, shows a prompt that opens the app
            // settings.
            if (requestCode == AppConstants.WRITE_FILE_REQUEST || requestCode == AppConstants.CAMERA_REQUEST)
            {
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
                {
                    AppPreferences.getInstance().PutBoolean(AppConstants.COMPRESSION_LIMIT, true);

                    this.startWebView(url);
                }
                else
                {
                    currentRequestCode = REQUEST_STORAGE;
                    ShowAlertMessagePermission("Permission was not granted,Open setting to allow File storage access.");
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                ShowAlertMessagePermission("Permission was not granted,Open setting to allow File storage access.");
            }
        }

        private void ShowAlertMessagePermission(string msg)
        {
            RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle("TALRIVIA");
                builder.SetMessage(msg);

                builder.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    // Opens this app's details page in the system settings, where storage access
                    // can be granted.
                    StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                     Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
                    dialog.Dismiss();
                    ShowProgressBar(false);
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }


    }
}
