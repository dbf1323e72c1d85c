/*
 * Runs the sign-in screen: it authenticates a user, then either opens the main screen or refreshes
 * the local database first. On a fresh start, OnCreate tries NavigateToHomePage for a remembered
 * active employee. Otherwise the login button validates input, checks write-storage permission and
 * calls LoginUser, which authenticates on a worker thread and hands the response to SyncMethod on
 * the UI thread. A server "success" with local data chains BackupSync, DownloadSync (zip backup
 * plus upload), SucessSync (download) and GetSyncdResult, each stage on a new thread. Without
 * local data, the download runs directly. The stages share state through fields such as loginRes,
 * EmpId, LoginToken, objLoginParameter, syncStatus and the backup paths.
 */
namespace TALRIVIA.Droid.TALRIVIA
{
    using System;
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.Media;
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Support.V4.Content;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Firebase.Iid;
    using System.IO;
    using Environment = Android.OS.Environment;
    using System.IO.Compression;
    using System.Collections.Generic;
    using System.Linq;
    using Android.Graphics;
    using Android.Util;
    using Android.Graphics.Drawables;
    using Java.IO;
    using global::TALRIVIA.Common;

    /// <summary>
    /// The soft keyboard starts hidden. The class also acts as the yes/no listener whose onYes maps
    /// action strings to follow-up steps.
    /// </summary>
    [Activity(Label = "Login", Theme = "@style/MyTheme", WindowSoftInputMode = SoftInput.StateHidden)]
    public class Login : Activity, Interfaces.IYesAlertNoListenerForActivity
    {
        EditText etUsername;
        EditText etPassword;
        TextView tvProgressText, tvCopyRight, tvVersionInfo;
        /// <summary>
        /// The two credential fields hold the trimmed text captured by IsValidInput and are reused
        /// by the sync stages. syncStatus receives the SyncDatabaseCall result that GetSyncdResult
        /// inspects.
        /// </summary>
        string strUsername = string.Empty, strPassword = string.Empty, syncStatus = string.Empty;
        /// <summary>
        /// Mirrors whether the blocking progress overlay is visible. It is saved in
        /// OnSaveInstanceState so a recreated activity can show the overlay again.
        /// </summary>
        bool isShowingDialog;
        /// <summary>
        /// strLoadingMsg is the current progress caption, persisted with the overlay flag so the
        /// same text reappears after recreation.
        /// </summary>
        string strLoadingMsg = string.Empty, m_deviceIdIMEI = string.Empty;
        Button btnLogin;
        Android.App.Dialog dialog;
        /// <summary>
        /// Read from the secure settings on each login click, stored in preferences and sent to the
        /// server as the device identifier.
        /// </summary>
        public string android_id;
        /// <summary>
        /// Request code that OnActivityResult checks before restarting the login.
        /// </summary>
        static readonly int REQUEST_STORAGE = 20;
        int currentRequestCode;
        /// <summary>
        /// Starts as the employee id stored in preferences, where 0 means none stored. A login
        /// overwrites it with the id from the server response.
        /// </summary>
        public int EmpId { get; private set; }
        /// <summary>
        /// Built in DownloadSync and reused by SucessSync for the download call, so SucessSync
        /// expects DownloadSync to have filled it in.
        /// </summary>
        Models.LoginParameter objLoginParameter;
        Context mContext;
        /// <summary>
        /// Set by copyAppDbToDownloadFolder. pathToSubFolder is the temporary folder that
        /// CreateBackUP zips and then deletes.
        /// </summary>
        string destExact, pathToSubFolder, destPath;
        int backupFolderCount;
        Models.LoginParameter loginParam;
        /// <summary>
        /// Root backup folder on external storage. CreateBackUpDirectory sets it, and CreateBackUP
        /// and copyAppDbToDownloadFolder build their paths from it.
        /// </summary>
        string pathToNewFolder;
        /// <summary>
        /// configFlagLogin is set true after a server "success" and false after a local login or a
        /// failed start. isDownloadFailed records the outcome of the last GetSyncdResult.
        /// </summary>
        public bool configFlagLogin, isDownloadFailed, isSessionTimeOut;
        /// <summary>
        /// True when CheckDummyDataInsert reports a non-zero count. It decides whether a login
        /// uploads before downloading and whether the home page may open.
        /// </summary>
        bool isDataAvailable;
        Android.App.FragmentTransaction transaction;
        Android.App.DialogFragment dialogFragment;

        ImageButton imgGoToWebUrlPage;
        /// <summary>
        /// The last authentication response. SyncMethod, SetSharedPref and SucessSync all read it.
        /// </summary>
        Models.LoginResponse loginRes;
        Models.EmployeeInfo loginUser;
        /// <summary>
        /// Full-screen overlay that ShowProgressBar toggles while background work runs.
        /// </summary>
        FrameLayout progressBarHolder;
        RelativeLayout relative_loginView;
        public string LoginToken;

        WindowsAzure.Messaging.NotificationHub hub;
        (List<string>, List<string>, string) response;
        string incomplteSyncResult;
        string displayMessage;

        /// <summary>
        /// The order of calls matters. InitView must run before GetVersionCode and the restore
        /// branch touch the views, and GetPreferenceValue must load EmpId before NavigateToHomePage
        /// reads it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Clears the splash screen's static flag each time this screen is created.
            SplashActivity.configFlag = false;

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_login);

            InitView();
            GetPreferenceValue();
            GetVersionCode();
            mContext = this;
            HideSoftKeyboard();
            // For example, a count of 3 gives true and a count of 0 gives false. In the restore
            // branch, the bundle value replaces this result.
            isDataAvailable = new BL.GlobalManager().CheckDummyDataInsert() == 0 ? false : true;

            // After recreation, the saved flags and caption replace the fresh values. If work was
            // in progress, the overlay is shown again with its last message.
            if (savedInstanceState != null)
            {
                isShowingDialog = savedInstanceState.GetBoolean(AppCommonData.AppConstants.IS_SHOWING_DIALOG, false);
                isSessionTimeOut = savedInstanceState.GetBoolean(AppCommonData.AppConstants.IS_SESSIONTIMEOUT, false);
                isDataAvailable = savedInstanceState.GetBoolean(AppCommonData.AppConstants.IS_DATA_AVAILABLE, false);
                strLoadingMsg = savedInstanceState.GetString(AppCommonData.AppConstants.LoadingStatus);
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                    RunOnUiThread(() => { tvProgressText.Text = strLoadingMsg; });
                }
            }
            else
            {
                // On a fresh start, the auto-navigation attempt runs first. Then, if no web URL is
                // stored in the database, the configuration screen opens and this activity
                // finishes.
                NavigateToHomePage();
                var db = new BL.GlobalManager();
                if (string.IsNullOrEmpty(db.GetWebURLFromDB()))
                {
                    StartActivity(new Intent(Android.App.Application.Context, typeof(Config)));
                    Finish();
                }
            }
            // The click path is: hide the keyboard, record the device id, validate the fields,
            // then either log in at once or request storage permission. The permission result
            // continues in OnRequestPermissionsResult. Any exception in the handler is caught and
            // ignored, so the screen stays as it is.
            btnLogin.Click += (a, c) =>
            {
                try
                {
                    HideSoftKeyboard();
                    android_id = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);

                    Droid.TALRIVIA.Classes.AppPreferences.getInstance().putString(AppCommonData.AppConstants.DEVICE_ID, android_id);

                    if (IsValidInput())
                    {
                        // The storage permission is needed because the login flow writes zip
                        // backups of the database to external storage.
                        if ((int)ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted)
                        {
                            // The compression flag is set to true before every login start, here
                            // and in both permission callbacks.
                            Droid.TALRIVIA.Classes.AppPreferences.getInstance().PutBoolean(AppCommonData.AppConstants.COMPRESSION_LIMIT, true);
                            LoginUser();
                        }
                        else
                        {
                            // The request code WRITE_FILE_REQUEST is what
                            // OnRequestPermissionsResult matches to resume the login.
                            ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.WriteExternalStorage }, AppCommonData.AppConstants.WRITE_FILE_REQUEST);
                        }
                    }
                    else
                    {
                        ShowAlertMessage(AppCommonData.AppConstants.USER_PASS_EMPTY_MSG, AppCommonData.AppConstants.NONE_ACTION);
                    }

                }
                catch (Exception) { }

            };
            imgGoToWebUrlPage.Click += ImgGoToWebUrlPage_Click;

        }
        /// <summary>
        /// Loads the stored employee id. A value of 0 makes NavigateToHomePage do nothing.
        /// </summary>
        void GetPreferenceValue()
        {
            EmpId = Droid.TALRIVIA.Classes.AppPreferences.getInstance().getInt(AppCommonData.AppConstants.EMPLOYEE_ID);
        }

        /// <summary>
        /// loginThread carries authentication and download work. loginThreadupload carries the
        /// backup and upload chain. Each stage assigns a new thread to these fields, so they hold
        /// only the latest thread of each kind.
        /// </summary>
        public ThreadStart loginThreadUploadDelegate;
        public ThreadStart loginThreadDelegate;
        public Thread loginThreadupload;
        public Thread loginThread;
        /// <summary>
        /// Both threads are aborted and their delegates cleared only when an upload thread has been
        /// created.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (loginThreadupload != null)
            {
                loginThreadupload.Abort();
                loginThread.Abort();
                loginThreadUploadDelegate = null;
                loginThreadDelegate = null;
            }
        }
        /// <summary>
        /// Skips the login form only when several conditions hold. For example, with stored id 12,
        /// the stored login user must have id 12, be active and have no logout pending. Then the
        /// session is checked, and the main screen opens if data exists, otherwise "No data found"
        /// is shown. If any condition fails, nothing happens and the form stays.
        /// </summary>
        void NavigateToHomePage()
        {
            if (EmpId != 0)
            {
                loginUser = new BL.LoginManager().GetLoginUser();
                if (loginUser != null)
                {
                    var needToLogout = Droid.TALRIVIA.Classes.AppPreferences.getInstance().GetBoolean(Droid.TALRIVIA.AppCommonData.AppConstants.NeedToLogout);
                    if (EmpId == loginUser.Id && loginUser.Active && !needToLogout)
                    {
                        // Escalation timeouts are checked before the session test on both the
                        // auto-login and the local-login paths.
                        CheckEscalationTimeOut(EmpId);
                        var employee = new BL.WorkOrderManager().GetAssignedEngineer(EmpId);
                        // isSessionTimeOut changes only when an assigned engineer record is found.
                        // Otherwise it keeps its earlier value.
                        if (employee != null)
                            isSessionTimeOut = new BL.GlobalManager().ISSessionTimeOut(employee.ServiceAreaId);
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
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only the base behaviour runs here. The saved values are read back in OnCreate instead.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);           
        }

        /// <summary>
        /// Must run after SetContentView, or every lookup finds nothing.
        /// </summary>
        private void InitView()
        {
            etUsername = FindViewById<EditText>(Resource.Id.et_username);
            etPassword = FindViewById<EditText>(Resource.Id.et_password);
            btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
            imgGoToWebUrlPage = FindViewById<ImageButton>(Resource.Id.img_go_to_weburl_page);
            progressBarHolder = FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            tvProgressText = FindViewById<TextView>(Resource.Id.tvProgressText);
            relative_loginView = FindViewById<RelativeLayout>(Resource.Id.relative_loginView);
            tvCopyRight = FindViewById<TextView>(Resource.Id.tvCopyRight);
            tvVersionInfo = FindViewById<TextView>(Resource.Id.tv_version_info);
        }

        /// <summary>
        /// Leaves the login screen for the configuration screen and finishes this activity.
        /// </summary>
        private void ImgGoToWebUrlPage_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(this, typeof(Config)));
            Finish();
        }

        /// <summary>
        /// Saves the four values that OnCreate reads back when the bundle is non-null.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean(AppCommonData.AppConstants.IS_SHOWING_DIALOG, isShowingDialog);
            outState.PutBoolean(AppCommonData.AppConstants.IS_DATA_AVAILABLE, isDataAvailable);
            outState.PutBoolean(AppCommonData.AppConstants.IS_SESSIONTIMEOUT, isSessionTimeOut);
            outState.PutString(AppCommonData.AppConstants.LoadingStatus, strLoadingMsg);

            base.OnSaveInstanceState(outState);
        }
        /// <summary>
        /// Does nothing when no view has focus, because there is then no window token to pass.
        /// </summary>
        public void HideSoftKeyboard()
        {
            if (CurrentFocus != null)
            {
                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, 0);
            }
        }

        void GetVersionCode()
        {
            Context context = Android.App.Application.Context;

            // get package manager
            string appVersion = context.PackageManager.GetPackageInfo(context.PackageName, Android.Content.PM.PackageInfoFlags.MetaData).VersionName;
            string[] words = appVersion.Split('.');
            System.Console.WriteLine(words[2]);
            Constants.VersionNumber = int.Parse(words[2]);
            string appVersionName = context.PackageManager.GetPackageInfo(context.PackageName, Android.Content.PM.PackageInfoFlags.MetaData).VersionCode.ToString();
            // The label shows the full version name, for example the prefix followed by "2.4.17".
            tvVersionInfo.Text = AppCommonData.AppConstants.Version + appVersion;
            tvCopyRight.Text = Constants.GetCopyrightText();
        }

        /// <summary>
        /// Both fields must be non-empty after trimming, so input of only spaces fails. The trimmed
        /// values are kept in fields for the later sync calls.
        /// </summary>
        bool IsValidInput()
        {
            strUsername = etUsername.Text.Trim();
            strPassword = etPassword.Text.Trim();
            if (strUsername != string.Empty && strPassword != string.Empty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the overlay with the authenticating caption, then moves the network call off the
        /// UI thread. If the thread cannot be started, the flag is cleared and the overlay hidden.
        /// </summary>
        void LoginUser()
        {
            try
            {
                ShowProgressBar(true);
                strLoadingMsg = AppCommonData.AppConstants.Authenticating;
                RunOnUiThread(() => { tvProgressText.Text = strLoadingMsg; });
                loginThreadDelegate = new ThreadStart(LoginUserMethodNew);
                loginThread = new Thread(loginThreadDelegate);
                loginThread.Start();
            }
            catch (Exception)
            {
                configFlagLogin = false;
                ShowProgressBar(false);
            }

        }

        /// <summary>
        /// Runs on the worker thread. It awaits authentication with the fixed host address "local"
        /// and the stored device id, then passes the response to SyncMethod on the UI thread.
        /// </summary>
        async void LoginUserMethodNew()
        {
            loginRes = await new BL.LoginManager().AuthenticateLogin(strUsername, strPassword, android_id, "local");
            RunOnUiThread(() =>
            {
                SyncMethod();
            });
        }
        /// <summary>
        /// Branches on the response text. "success" stores the session and syncs, "local login"
        /// opens the app or forces a re-sync, and any other text is shown in a dialog. A null
        /// response only hides the overlay.
        /// </summary>
        async void SyncMethod()
        {
            if (loginRes != null)
            {
                if (loginRes.ErrorMessage.Equals("success"))
                {
                    // The id and token are written to preferences first and then read back, so the
                    // fields match what was stored.
                    SetSharedPref();
                    EmpId = Droid.TALRIVIA.Classes.AppPreferences.getInstance().getInt(AppCommonData.AppConstants.EMPLOYEE_ID);
                    LoginToken = Droid.TALRIVIA.Classes.AppPreferences.getInstance().getString(AppCommonData.AppConstants.LOGIN_TOKEN);
                    configFlagLogin = true;
                    // With existing local data, the backup and upload chain runs before the
                    // download. Without it, the download starts at once with its own parameter
                    // object.
                    if (isDataAvailable)
                    {
                        loginThreadUploadDelegate = new ThreadStart(BackupSync);
                        loginThreadupload = new Thread(loginThreadUploadDelegate);
                        loginThreadupload.Start();
                    }
                    else
                    {
                        strLoadingMsg = AppCommonData.AppConstants.DOWNLOADING;
                        RunOnUiThread(() => { tvProgressText.Text = strLoadingMsg; });
                        var loginParamDwn = new Models.LoginParameter()
                        {
                            UserName = strUsername,
                            Password = strPassword,
                            DeviceMac = android_id,
                            UserHostAddress = "local",
                            LoginToken = LoginToken
                        };

                        // The awaited download result goes into syncStatus, and GetSyncdResult
                        // then decides whether to open the main screen.
                        syncStatus = await new BL.LoginManager().SyncDatabaseCall(loginRes, loginParamDwn, EmpId, true);
                        ShowProgressBar(false);
                        RunOnUiThread(() =>
                        {
                            GetSyncdResult();
                        });
                    }
                }
                else if (loginRes.ErrorMessage.Equals("local login"))
                {
                    // This branch takes the employee id from the response, checks escalations and
                    // the session, and marks that employee's login active.
                    EmpId = loginRes.EmployeeId;
                    CheckEscalationTimeOut(loginRes.EmployeeId);
                    var employee = new BL.WorkOrderManager().GetAssignedEngineer(EmpId);
                    if (employee != null)
                        isSessionTimeOut = new BL.GlobalManager().ISSessionTimeOut(employee.ServiceAreaId);
                    var loginManager = new BL.LoginManager();
                    loginManager.SetActiveLogin(EmpId, true);
                    // A re-sync is forced when the session expired, no data exists or the splash
                    // screen asked for logout. It needs connectivity, otherwise an alert is shown.
                    if (isSessionTimeOut || !isDataAvailable || SplashActivity.NeedToLogout)
                    {
                        bool answer = await Constants.IDevice.CheckConnectivity();
                        if (answer == true)
                        {
                            loginThreadUploadDelegate = new ThreadStart(BackupSync);
                            loginThreadupload = new Thread(loginThreadUploadDelegate);
                            loginThreadupload.Start();
                        }
                        else
                            ShowAlertMessage("No internet connection to Re-sync the data.", AppCommonData.AppConstants.INTER_NET_ACTION);
                    }
                    else
                    {
                        // A failure to update the URL is only logged and does not stop the main
                        // screen from opening.
                        try
                        {
                            new BL.SettingManager().UpdateURL();
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                        StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
                        Finish();
                    }
                    // The session values are stored after either sub-branch, including when the
                    // activity is already finishing.
                    SetSharedPref();
                    configFlagLogin = false;
                }
                else
                {
                    // Any other response text is shown as is. The dialog's OK hides the overlay.
                    ShowAlertMessage(loginRes.ErrorMessage, AppCommonData.AppConstants.ERROR_ACTION);
                }
            }
            else
            {
                ShowProgressBar(false);
            }
        }

        /// <summary>
        /// Updates the caption and starts a further thread running DownloadSync, replacing the
        /// reference in loginThreadupload.
        /// </summary>
        async void BackupSync()
        {
            strLoadingMsg = AppCommonData.AppConstants.BACKUP;
            RunOnUiThread(() => { tvProgressText.Text = strLoadingMsg; });
            loginThreadUploadDelegate = new ThreadStart(DownloadSync);
            loginThreadupload = new Thread(loginThreadUploadDelegate);
            loginThreadupload.Start();
        }

        /// <summary>
        /// Despite its name, this backs up the database and uploads pending data. The download
        /// happens later in SucessSync. The backup runs before UploadData, so the zip holds the
        /// database as it was before the upload.
        /// </summary>
        async void DownloadSync()
        {
            CreateBackUpDirectory();
            strLoadingMsg = AppCommonData.AppConstants.DOWNLOADING;
            RunOnUiThread(() => { tvProgressText.Text = strLoadingMsg; });
            objLoginParameter = new Models.LoginParameter();
            // The stored profile user name is preferred, and the typed name is used only when no
            // profile is found. The password always comes from the text box.
            var employeeDetail = new BL.ProfileManager().GetEmployeeInfo(EmpId);
            if (employeeDetail != null)
                objLoginParameter.UserName = employeeDetail.UserName;
            else
                objLoginParameter.UserName = etUsername.Text.Trim();
            objLoginParameter.DeviceMac = android_id;
            objLoginParameter.EmployeeID = EmpId;
            objLoginParameter.UserHostAddress = "local";
            objLoginParameter.Password = etPassword.Text.Trim();
            objLoginParameter.LoginToken = LoginToken;

            response = await new BL.GlobalManager().UploadData(objLoginParameter);
            // A "success" status with failed items lists them with the backup location. Pressing
            // OK still continues to the download. For example, Item1 = ["E7"] produces "Following
            // equipments failed to sync:\nE7\n" followed by the contact text.
            if (!string.IsNullOrWhiteSpace(response.Item3) && response.Item3.Equals("success"))
            {
                if ((response.Item1 != null && response.Item1.Count > 0) || (response.Item2 != null && response.Item2.Count > 0))
                {

                    displayMessage = string.Empty;
                    if (response.Item1 != null && response.Item1.Count > 0)
                    {
                        string equipment = "Following equipments failed to sync:\n";
                        response.Item1.ForEach((c) =>
                        {
                            equipment += c + "\n";

                        });
                        displayMessage += equipment;
                    }
                    if (response.Item2 != null && response.Item2.Count > 0)
                    {
                        string workorder = "\nFollowing work order failed to sync:\n";
                        response.Item2.ForEach((c) =>
                        {
                            workorder += c + "\n";

                        });
                        displayMessage += workorder;
                    }
                    displayMessage += "\nPlease contact our support team through email at support@helpdesk.example\n \nBackup file location : Internal Storage/TALRIVIA_Database/";
                    ShowAlertMessageForSync(displayMessage, AppCommonData.AppConstants.SYNC_INCOMPLETEACTION_ACTION);

                }
                else
                {
                    RunOnUiThread(() =>
                    {

                        DownloadMethod();

                    });
                }

            }
            else if ((response.Item1 != null && response.Item1.Count > 0) || (response.Item2 != null && response.Item2.Count > 0))
            {
                displayMessage = string.Empty;
                if (response.Item1 != null && response.Item1.Count > 0)
                {
                    string equipment = "Following equipments failed to sync:\n";
                    response.Item1.ForEach((c) =>
                    {
                        equipment += c + "\n";

                    });
                    displayMessage += equipment;
                }
                if (response.Item2 != null && response.Item2.Count > 0)
                {
                    string workorder = "Following work order failed to sync:\n";
                    response.Item2.ForEach((c) =>
                    {
                        workorder += c + "\n";

                    });
                    displayMessage += workorder;
                }
                displayMessage += "Please contact our support team through email at support@helpdesk.example\n" +
                                      "Backup file location :" +
                                    " Internal Storage/TALRIVIA_Database/";
                ShowProgressBar(false);
                ShowAlertMessageForSync(displayMessage, AppCommonData.AppConstants.SYNC_INCOMPLETEACTION_ACTION);
            }
            else if (response.Item3 == null)
            {
                ShowProgressBar(false);
                ShowAlertMessage("Error occurred while uploading data.", AppCommonData.AppConstants.NONE);
            }
            else if (response.Item3.Trim().Equals("No internet connection to Re-sync the data."))
            {
                ShowProgressBar(false);
                ShowAlertMessage("No internet connection.", AppCommonData.AppConstants.NONE);
            }
            else if (response.Item3.Trim().Equals("Your connection seems to be slow, please work in offline. Or get the stable internet connection."))
            {
                ShowProgressBar(false);
                ShowAlertMessage(
                 "Your connection seems to be slow, please work in offline. Or get the stable internet connection.", AppCommonData.AppConstants.NONE);
            }
            else if (response.Item3.Trim().Equals("failed"))
            {
                ShowProgressBar(false);
                ShowAlertMessage("Error occurred while uploading data.", AppCommonData.AppConstants.NONE);
            }
            else if (response.Item3.Trim().Contains("Internal server error."))
            {
                ShowProgressBar(false);
                ShowAlertMessage("Internal server error.", AppCommonData.AppConstants.NONE);
            }
            else if (response.Item3.Equals("Not Found"))
            {
                ShowProgressBar(false);
                ShowAlertMessage(response.Item3.ToString(), AppCommonData.AppConstants.NONE);
            }
            else
            {
                // Any status not matched above gets the generic upload error.
                ShowProgressBar(false);
                ShowAlertMessage("Error occurred while uploading data.", AppCommonData.AppConstants.NONE);
            }
        }
        /// <summary>
        /// Closes the database connection around the file copy and reopens it afterwards. Errors
        /// are only logged, so the connection is reopened even when the backup fails.
        /// </summary>
        void CreateBackUpDirectory()
        {
            Constants.CloseOpenConnection(false);
            try
            {
                pathToNewFolder = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";
                Java.IO.File NewFolderPath = new Java.IO.File(pathToNewFolder);
                Java.IO.File NewFolderParentFolderPath = new Java.IO.File(pathToNewFolder);
                // If the folder exists but checkifFolderExist returns false, no backup is made.
                if (NewFolderParentFolderPath.Exists())
                {
                    bool IsZipFileExist = AppCommonData.AppConstants.checkifFolderExist();
                    if (IsZipFileExist == true)
                    {
                        // After KeepRecentSeven prunes the folder, a count of 7 or more first
                        // deletes the zip with the oldest creation time. For example, 7 zips
                        // become 6 and the new backup brings the count back to 7.
                        AppCommonData.AppConstants.KeepRecentSeven();
                        backupFolderCount = AppCommonData.AppConstants.NumberOfFolder();
                        if (backupFolderCount >= 7)
                        {
                            var directory = new DirectoryInfo(pathToNewFolder);
                            // If no .zip file is present, First throws. The exception is logged by
                            // the catch below and no backup is made.
                            var myfile = (from f in directory.GetFileSystemInfos()
                                          where System.IO.Path.GetExtension(f.Extension) == ".zip"
                                          orderby f.CreationTime
                                          select f).First();

                            System.IO.File.Delete(myfile.FullName);
                            CreateBackUP();
                        }
                        else if (backupFolderCount <= 6)
                        {
                            CreateBackUP();
                        }
                    }
                }
                else if (!NewFolderParentFolderPath.Exists())
                {
                    // On first use, the folder is created and the first backup written.
                    System.IO.Directory.CreateDirectory(pathToNewFolder);
                    CreateBackUP();
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
            Constants.CloseOpenConnection(true);
        }
        /// <summary>
        /// Copies the database into a temporary subfolder under the name from NewBackupName. It
        /// then zips that subfolder to &lt;root&gt;/&lt;name&gt;.zip and deletes the subfolder
        /// recursively. Any error is logged and ends the backup.
        /// </summary>
        void CreateBackUP()
        {
            try
            {
                var subFolderName = AppCommonData.AppConstants.NewBackupName();
                bool IsCopied = copyAppDbToDownloadFolder("TALRIVIA_Database.sqlite", subFolderName);
                if (IsCopied == true)
                {
                    // destExact is overwritten here with the zip path. The copy step had set it to
                    // the subfolder.
                    destExact = pathToNewFolder + "/" + subFolderName + ".zip";
                    zipFolder(pathToSubFolder, destExact);
                    if (System.IO.Directory.Exists(pathToSubFolder))
                    {
                        System.IO.Directory.Delete(pathToSubFolder, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }


        /// <summary>
        /// ZipFile.CreateFromDirectory throws if the target zip already exists or the source folder
        /// is missing. Here that is only logged.
        /// </summary>
        static void zipFolder(string inputFolderPath, string outZipPath)
        {
            try
            {
                System.IO.Compression.ZipFile.CreateFromDirectory(inputFolderPath, outZipPath);
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }
        /// <summary>
        /// Names the temporary subfolder after the current 12-hour clock time, for example
        /// "03:45:12". It creates an empty destination file and copies the live database into it
        /// through file channels. The method returns true whenever it completes, and any exception
        /// propagates to CreateBackUP.
        /// </summary>
        public bool copyAppDbToDownloadFolder(string sourceDbFileName, string destDbFileName)
        {
            pathToSubFolder = pathToNewFolder + "/" + DateTime.Now.ToString("hh:mm:ss");

            destExact = pathToSubFolder;
            System.IO.Directory.CreateDirectory(pathToSubFolder);
            destPath = System.IO.Path.Combine(pathToSubFolder, destDbFileName);

            Java.IO.File myFile = new Java.IO.File(destPath);
            if (!myFile.Exists())
            {
                myFile.CreateNewFile();
            }
            string sourcePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string sourceFile = System.IO.Path.Combine(sourcePath, sourceDbFileName);


            var sourceFilePath = AppCommonData.AppConstants.GetLocalFilePath(false);
            //Now create new database file also in backup location
            Java.Nio.Channels.FileChannel src = new Java.IO.FileInputStream(sourceFilePath).Channel;
            Java.Nio.Channels.FileChannel dst = new Java.IO.FileOutputStream(myFile).Channel;
            dst.TransferFrom(src, 0, src.Size());
            src.Close();
            dst.Close();

            return true;
        }
        /// <summary>
        /// Starts the download on a new thread held in loginThread.
        /// </summary>
        async void DownloadMethod()
        {
            loginThreadDelegate = new ThreadStart(SucessSync);
            loginThread = new Thread(loginThreadDelegate);
            loginThread.Start();
        }
        /// <summary>
        /// Stores the initials, which are empty when the response has no employee info, together
        /// with the employee id and login token. Nothing is written when loginRes is null.
        /// </summary>
        void SetSharedPref()
        {
            if (loginRes != null)
            {
                var empInitial = loginRes.EmployeeInfoList != null ? loginRes.EmployeeInfoList.Initial : string.Empty;
                Droid.TALRIVIA.Classes.AppPreferences.getInstance().
                     putString(AppCommonData.AppConstants.EMPLOYEE_INITIALS, empInitial);
                Droid.TALRIVIA.Classes.AppPreferences.getInstance().
                     putInt(AppCommonData.AppConstants.EMPLOYEE_ID, loginRes.EmployeeId);
                Droid.TALRIVIA.Classes.AppPreferences.getInstance().
                    putString(AppCommonData.AppConstants.LOGIN_TOKEN, loginRes.LoginToken);
            }
        }
        /// <summary>
        /// Shows a message whose OK button starts the download thread.
        /// </summary>
        void ShowAlertMessageForSucessSync(string displayMessage, string SYNC_INCOMPLETEACTION_ACTION)
        {
            RunOnUiThread(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("TALRIVIA");
                builder.SetMessage(displayMessage);
                builder.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    loginThreadDelegate = new ThreadStart(SucessSync);
                    loginThread = new Thread(loginThreadDelegate);
                    loginThread.Start();
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }

        /// <summary>
        /// Runs on a worker thread. It downloads using loginRes and the parameters built in
        /// DownloadSync, hides the overlay and evaluates the result on the UI thread.
        /// </summary>
        async void SucessSync()
        {

            syncStatus = await new BL.LoginManager().SyncDatabaseCall(loginRes, objLoginParameter, EmpId, true);
            ShowProgressBar(false);
            RunOnUiThread(() =>
            {
                GetSyncdResult();

            });
        }

        /// <summary>
        /// Only the exact text "success" counts. The employee is then marked active, the current
        /// version code recorded as the previous version and the URL updated, with errors logged.
        /// The activity finishes whether or not data was found. Any other status, including null,
        /// sets isDownloadFailed and is shown in a dialog.
        /// </summary>
        void GetSyncdResult()
        {
            if (syncStatus != null && syncStatus == "success")
            {
                isDownloadFailed = false;
                new BL.LoginManager().SetActiveLogin(EmpId, true);
                string appVersionCode = AppCommonData.AppConstants.GetAndroidVersionCode();
                Droid.TALRIVIA.Classes.AppPreferences.getInstance().
                    putString(AppCommonData.AppConstants.PREVIOUS_APP_VERSION, appVersionCode);
                try
                {
                    new BL.SettingManager().UpdateURL();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                // Data is checked again after the download, because the main screen expects local
                // data.
                if (new BL.GlobalManager().CheckDummyDataInsert() != 0)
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
            {
                isDownloadFailed = true;
                ShowAlertMessage(syncStatus, AppCommonData.AppConstants.NONE_ACTION);
            }
        }

        /// <summary>
        /// Delegates the escalation timeout check for the given employee to the work order manager.
        /// </summary>
        void CheckEscalationTimeOut(int empId)
        {
            var manager = new BL.WorkOrderManager();
            manager.CheckEscalationTimeOut(empId);
        }

        /// <summary>
        /// Posts to the UI thread, so worker threads can call it. While the overlay is visible,
        /// NotTouchable stops touches reaching the window. isShowingDialog changes only when the
        /// posted action runs.
        /// </summary>
        public void ShowProgressBar(bool show)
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
            catch (Exception) { }

        }
        /// <summary>
        /// Shows a non-cancelable progress fragment under the tag "dialog_progress", the tag that
        /// CloseProgressDialogFragment looks up.
        /// </summary>
        void ShowProgressDialogFragment()
        {
            transaction = FragmentManager.BeginTransaction();
            dialogFragment = new Fragments.ProgressDialogFragment
            {
                Cancelable = false
            };
            dialogFragment.Show(transaction, "dialog_progress");
        }

        void CloseProgressDialogFragment()
        {
            var dialogFrag = (Fragments.ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
            dialogFrag.Dismiss();
        }

        /// <summary>
        /// Posts a dialog to the UI thread and stores it in the shared dialog field just before
        /// Show. The OK handler dismisses the dialog that field holds and hides the overlay.
        /// </summary>
        void ShowAlertMessage(string loginRes, string action)
        {
            RunOnUiThread(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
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
        /// Shown when some items failed to upload. Pressing OK starts the download thread, so the
        /// sync continues after the user acknowledges the list.
        /// </summary>
        void ShowAlertMessageForSync(string loginRes, string action)
        {
            RunOnUiThread(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("TALRIVIA");
                builder.SetMessage(loginRes);
                builder.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    dialog.Dismiss();
                    loginThreadDelegate = new ThreadStart(SucessSync);
                    loginThread = new Thread(loginThreadDelegate);
                    loginThread.Start();
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }

        /// <summary>
        /// Pressing OK opens this app's system details page, where storage access can be granted,
        /// and hides the overlay.
        /// </summary>
        void ShowAlertMessagePermission(string msg)
        {
            RunOnUiThread(() =>
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("TALRIVIA");
                builder.SetMessage(msg);
                builder.SetPositiveButton("OK", (senderAlert, args) =>
                {

                    StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
                    dialog.Dismiss();
                    ShowProgressBar(false);
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }
        /// <summary>
        /// Restarts the login when a non-cancelled result arrives for REQUEST_STORAGE.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (resultCode != Result.Canceled)
            {
                if (requestCode == REQUEST_STORAGE)
                {
                    Droid.TALRIVIA.Classes.AppPreferences.getInstance().PutBoolean(AppCommonData.AppConstants.COMPRESSION_LIMIT, true);
                    LoginUser();
                }
            }
        }
        /// <summary>
        /// For the write-file or camera request codes, the login restarts only when exactly one
        /// result was returned and it is a grant. Any other outcome, including an unrelated request
        /// code, shows the settings prompt.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == AppCommonData.AppConstants.WRITE_FILE_REQUEST || requestCode == AppCommonData.AppConstants.CAMERA_REQUEST)
            {
                if ((grantResults.Length == 1) && ((int)grantResults[0] == (int)Android.Content.PM.Permission.Granted))
                {
                    Droid.TALRIVIA.Classes.AppPreferences.getInstance().PutBoolean(AppCommonData.AppConstants.COMPRESSION_LIMIT, true);

                    LoginUser();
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
        /// <summary>
        /// Sends the user to the home launcher instead of the default back behaviour, so this
        /// activity is not finished.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent startMain = new Intent(Intent.ActionMain);
            startMain.AddCategory(Intent.CategoryHome);
            startMain.SetFlags(ActivityFlags.NewTask);
            StartActivity(startMain);

        }

        /// <summary>
        /// NONE, SESSION and INTERNET actions only hide the overlay. ERROR_ACTION starts the backup
        /// and upload chain on a new thread.
        /// </summary>
        public void onYes(string action, string barcode, int tag)
        {
            if (action.Equals(AppCommonData.AppConstants.NONE_ACTION))
            {
                ShowProgressBar(false);
            }
            else if (action.Equals(AppCommonData.AppConstants.SESSION_ACTION))
            {
                ShowProgressBar(false);
            }
            else if (action.Equals(AppCommonData.AppConstants.INTER_NET_ACTION))
            {
                ShowProgressBar(false);
            }
            else if (action.Equals(AppCommonData.AppConstants.ERROR_ACTION))
            {
                loginThreadUploadDelegate = new ThreadStart(BackupSync);
                loginThreadupload = new Thread(loginThreadUploadDelegate);
                loginThreadupload.Start();
            }
        }

        public void onNo(string action, string barcode, int tag)
        {

        }
    }
}
