/*
 * Hosts the signed-in screens: fragments are swapped into one content frame, the back button is
 * routed through a screen's confirm listener, and logout and the upload-then-download sync run
 * from here. A sync starts on a new thread in HomeSync and goes through SyncAsync, then
 * DownloadAsync; all view changes go through RunOnUiThread in ShowProgressBar and
 * ShowAlertMessage. The progress overlay makes the window untouchable, so every sync path ends in
 * an alert or a reloaded screen, and an alert without a follow-up action hides the overlay again.
 * FragmentToLoad is a static hand-off taken once in OnResume.
 */
namespace TALRIVIA.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Support.Design.Widget;
    using Android.Support.V7.App;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using global::TALRIVIA.Common;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments.Equipment;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments.LocationScan;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
    using global::TALRIVIA.Droid.TALRIVIA.Interfaces;
    using Toolbar = Android.Support.V7.Widget.Toolbar;

    /// <summary>
    /// Host of every screen after sign-in: the toolbar (each fragment adds its own menu), the
    /// content frame the fragments are loaded into, and the bottom navigation. Opens on Home.
    /// </summary>
    [Activity(Label = "TALRIVIA", Theme = "@style/MyTheme", WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class MainActivity : AppCompatActivity, IYesAlertNoListenerForActivity
    {
        /// <summary>
        /// A screen built by the barcode scanner from its result; loaded when this activity
        /// comes back to the front.
        /// </summary>
        internal static Android.App.Fragment FragmentToLoad;

        Toolbar toolbar;
        BottomNavigationView bottomNavigation;
        FrameLayout progressBarHolder;
        TextView tvProgressText;
        /// <summary>
        /// The screen that receives back presses in place of the normal handling; null when no
        /// screen asked for them.
        /// </summary>
        FragmentBackPressedListener backPressedListener;
        /// <summary>
        /// Lets exactly one back press skip the listener; OnBackPressed resets it to false each
        /// time a press passes through.
        /// </summary>
        bool isConfirmBack;
        /// <summary>
        /// Read once in OnCreate and used for logout, the employee lookup and the sync calls.
        /// </summary>
        int EmpId;
        /// <summary>
        /// The alert last built by ShowAlertMessage; its OK handler dismisses it through this
        /// field.
        /// </summary>
        Android.App.Dialog dialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            progressBarHolder = FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            tvProgressText = FindViewById<TextView>(Resource.Id.tvProgressText);
            bottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            bottomNavigation.NavigationItemSelected += BottomNavigation_NavigationItemSelected;

            EmpId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            // Armed on every creation of this activity, not only on first launch.
            StartBackupAlarm();

            // savedInstanceState is null only on a first creation. When the activity is recreated,
            // the FragmentManager restores the screen that was shown, and loading Home again here
            // would replace it.
            if (savedInstanceState == null)
            {
                LoadFragmentManager(new HomeFragment(), false);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (FragmentToLoad != null)
            {
                var fragment = FragmentToLoad;
                // Cleared before loading so the hand-off is used once, even if this activity
                // resumes again.
                FragmentToLoad = null;
                // Added to the back stack, so back returns to the screen shown before it.
                LoadFragmentManager(fragment, true);
            }
        }

        /// <summary>
        /// Arms the repeating database backup; RepeatingAlarm re-arms itself on each run.
        /// </summary>
        void StartBackupAlarm()
        {
            // Request code 0 and no flags, so each call builds an equal PendingIntent for
            // RepeatingAlarm, which AlarmManager treats as the same alarm.
            PendingIntent pi = PendingIntent.GetBroadcast(this, 0, new Intent(this, typeof(RepeatingAlarm)), 0);
            AlarmManager am = (AlarmManager)GetSystemService(AlarmService);
            // A one-shot alarm on the elapsed-realtime clock, so wall-clock changes do not move
            // it. Adding 60000 ms sets it one minute from now; it wakes the device and fires even
            // when the device is idle.
            am.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + 60000, pi);
        }

        void BottomNavigation_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            // Tabs load without a back-stack entry; an item id not listed here changes nothing.
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_home:
                    LoadFragmentManager(new HomeFragment(), false);
                    break;
                case Resource.Id.menu_work_orders:
                    LoadFragmentManager(new WorkOrdersListFragment(), false);
                    break;
                case Resource.Id.menu_scan_location:
                    LoadFragmentManager(new LocationScanFragment(), false);
                    break;
                case Resource.Id.menu_add_equipment:
                    LoadFragmentManager(new EquipmentsListFragment(), false);
                    break;
                case Resource.Id.menu_profile:
                    LoadFragmentManager(new ProfileFragment(), false);
                    break;
            }
        }

        /// <summary>
        /// Shows the fragment in the content frame. The back-stack entry is named after the
        /// fragment's class, which is what PopBackStack(name) calls look for.
        /// </summary>
        public void LoadFragmentManager(Android.App.Fragment fragment, bool addToBackStack)
        {
            // Hiding the keyboard first, while the old screen still has focus, keeps it from
            // staying open over the new one.
            HideSoftKeyboard();
            var transaction = FragmentManager.BeginTransaction();
            // Replace removes whatever is in content_frame. The tag is the Java class name, so
            // FindFragmentByTag with that name finds the shown screen.
            transaction.Replace(Resource.Id.content_frame, fragment, fragment.Class.Name);
            if (addToBackStack)
            {
                transaction.AddToBackStack(fragment.Class.Name);
            }
            // Commit is not immediate: the new screen appears after the current UI work finishes.
            transaction.Commit();
        }

        #region Back press

        /// <summary>
        /// The screen that wants to confirm before leaving.
        /// </summary>
        public void CallMethod(FragmentBackPressedListener fragment)
        {
            backPressedListener = fragment;
        }

        public void ClearBackPressedListener()
        {
            backPressedListener = null;
        }

        /// <summary>
        /// Set by a screen that has confirmed the back press, so the next one goes through.
        /// </summary>
        public void IsConfirmBack(bool isConfirm)
        {
            isConfirmBack = isConfirm;
        }

        public override void OnBackPressed()
        {
            // Example: a screen that registered itself gets the first back press. Once it calls
            // IsConfirmBack(true), the next press falls through, resets the flag, and then pops or
            // leaves.
            if (backPressedListener != null && !isConfirmBack)
            {
                backPressedListener.backPressed();
                return;
            }
            isConfirmBack = false;
            if (FragmentManager.BackStackEntryCount > 0)
            {
                // Pops asynchronously, restoring the screen that the last back-stacked
                // LoadFragmentManager call replaced.
                FragmentManager.PopBackStack();
            }
            else
            {
                // With nothing to pop, the home screen is brought forward instead of finishing, so
                // this activity is not finished.
                Intent startMain = new Intent(Intent.ActionMain);
                startMain.AddCategory(Intent.CategoryHome);
                startMain.SetFlags(ActivityFlags.NewTask);
                StartActivity(startMain);
            }
        }

        #endregion

        #region Keyboard

        public void HideSoftKeyboard()
        {
            // CurrentFocus is null when no view has focus; then there is no window token to hide
            // the keyboard from.
            if (CurrentFocus != null)
            {
                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
            }
        }

        /// <summary>
        /// Static, so a fragment can hide the keyboard from any attached view without this
        /// activity; it uses the view's own context and window token.
        /// </summary>
        public static void HideKeyboard(View view)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)view.Context.GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
        }

        #endregion

        #region Logout and sync

        /// <summary>
        /// Ends the session: the user is marked inactive, so the login screen (the single sign-on
        /// one when the stored settings say so) asks for the credentials again.
        /// </summary>
        public void LogoutUser()
        {
            // The local login is made inactive first, then the stored token and dashboard
            // service-area choice are removed, and only then is the login screen opened.
            new BL.LoginManager().SetActiveLogin(EmpId, false);
            AppPreferences.getInstance().RemoveActionString(AppConstants.LOGIN_TOKEN);
            AppPreferences.getInstance().RemoveActionString(AppConstants.DASHBAORD_SERVICE_AREA);
            AppPreferences.getInstance().RemoveInt(AppConstants.DASHBAORD_SERVICE_AREA_ID);
            Models.SettingsInfo settings = new BL.GlobalManager().GetWebURLObjFromDB();
            // When no settings are stored, this is treated as no single sign-on and opens the
            // plain Login screen.
            var intent = new Intent(this, settings != null && settings.SingleSignOn ? typeof(TALRIVIA.Activities.LoginADFSActivity) : typeof(TALRIVIA.Login));
            // ClearTask together with NewTask ends every activity of the task, so back cannot
            // return to a signed-in screen.
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Uploads what was changed on the device, then downloads the data again and reopens the
        /// screen named by <paramref name="fromScreen"/> ("Home", "WOList", "Equipment",
        /// "Profile").
        /// </summary>
        public void HomeSync(string fromScreen)
        {
            ShowProgressBar(true, AppConstants.LOADING);
            // The sync runs on its own thread so network and database work stay off the UI thread.
            // The overlay is shown first and blocks touches until a result is shown.
            new Thread(() => SyncAsync(fromScreen)).Start();
        }

        async void SyncAsync(string fromScreen)
        {
            try
            {
                // Without a connection nothing is uploaded; the alert has no follow-up, so showing
                // it also hides the overlay.
                if (!await Constants.IDevice.CheckConnectivity())
                {
                    ShowAlertMessage("No internet connection.", null);
                    return;
                }
                var employee = new BL.ProfileManager().GetEmployeeInfo(EmpId);
                // The same credentials serve the upload and, in DownloadAsync, a fresh login;
                // employee.Password goes through Constants.DecodeFrom64 before use.
                var loginParameter = new Models.LoginParameter
                {
                    UserName = employee.UserName,
                    Password = Constants.DecodeFrom64(employee.Password),
                    DeviceMac = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID),
                    EmployeeID = EmpId,
                    UserHostAddress = "local",
                    LoginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN)
                };

                var response = await new BL.GlobalManager().UploadData(loginParameter);
                // A null status becomes empty and so ends in the generic upload error below.
                string uploadStatus = response.Item3 == null ? string.Empty : response.Item3.Trim();
                string failedMessage = GetFailedSyncMessage(response.Item1, response.Item2);
                // Items that failed to sync take priority over the status. Their alert keeps the
                // overlay, and its OK starts the download on a new thread.
                if (failedMessage != null)
                {
                    ShowAlertMessage(failedMessage, () => new Thread(() => DownloadAsync(loginParameter, fromScreen)).Start());
                }
                else if (uploadStatus.Equals("success"))
                {
                    // On success the download runs on this same background thread.
                    DownloadAsync(loginParameter, fromScreen);
                }
                else if (uploadStatus.Equals("No internet connection to Re-sync the data."))
                {
                    ShowAlertMessage("No internet connection.", null);
                }
                else if (uploadStatus.Equals("Your connection seems to be slow, please work in offline. Or get the stable internet connection."))
                {
                    ShowAlertMessage(uploadStatus, null);
                }
                else if (uploadStatus.Contains("Internal server error."))
                {
                    ShowAlertMessage("Internal server error.", null);
                }
                else
                {
                    ShowAlertMessage("Error occurred while uploading data.", null);
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
                ShowAlertMessage(AppConstants.SOMETHING_WENT_WRONG, null);
            }
        }

        /// <summary>
        /// The equipment and work orders the server refused, as Login lists them; null when
        /// there are none.
        /// </summary>
        static string GetFailedSyncMessage(List<string> equipments, List<string> workOrders)
        {
            // Null and empty lists count alike. Example: equipments ["A","B"] and a null
            // workOrders give the equipment heading, then A and B on their own lines, then the
            // support note.
            if ((equipments == null || equipments.Count == 0) && (workOrders == null || workOrders.Count == 0))
            {
                return null;
            }
            string displayMessage = string.Empty;
            if (equipments != null && equipments.Count > 0)
            {
                displayMessage += "Following equipments failed to sync:\n" + string.Join("\n", equipments) + "\n";
            }
            if (workOrders != null && workOrders.Count > 0)
            {
                displayMessage += "\nFollowing work order failed to sync:\n" + string.Join("\n", workOrders) + "\n";
            }
            displayMessage += "\nPlease contact our support team through email at support@helpdesk.example\n \nBackup file location : Internal Storage/TALRIVIA_Database/";
            return displayMessage;
        }

        async void DownloadAsync(Models.LoginParameter loginParameter, string fromScreen)
        {
            try
            {
                // The overlay text changes to the downloading message; the overlay itself stays up
                // from the upload.
                ShowProgressBar(true, AppConstants.DOWNLOADING);
                var loginRes = await new BL.LoginManager().AuthenticateLogin(loginParameter.UserName, loginParameter.Password, loginParameter.DeviceMac, loginParameter.UserHostAddress);
                // Both "success" and "local login" count as signed in. A null reply shows the
                // generic error; any other reply shows its own message.
                if (loginRes == null || !(loginRes.ErrorMessage == "success" || loginRes.ErrorMessage == "local login"))
                {
                    ShowAlertMessage(loginRes != null ? loginRes.ErrorMessage : AppConstants.SOMETHING_WENT_WRONG, null);
                    return;
                }
                string syncStatus = await new BL.LoginManager().SyncDatabaseCall(loginRes, loginParameter, EmpId, true);
                if (syncStatus == "success")
                {
                    // SplashActivity compares the stored version code with the current one at
                    // launch, so after a full download the app no longer asks to log out for an
                    // update.
                    new BL.LoginManager().SetActiveLogin(EmpId, true);
                    AppPreferences.getInstance().putString(AppConstants.PREVIOUS_APP_VERSION, AppConstants.GetAndroidVersionCode());
                    RunOnUiThread(() =>
                    {
                        ShowProgressBar(false, string.Empty);
                        // The synced screen is loaded without a back-stack entry, after the
                        // overlay is hidden.
                        LoadFragmentManager(GetSyncedScreen(fromScreen), false);
                    });
                }
                else
                {
                    ShowAlertMessage(syncStatus, null);
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
                ShowAlertMessage(AppConstants.SOMETHING_WENT_WRONG, null);
            }
        }

        static Android.App.Fragment GetSyncedScreen(string fromScreen)
        {
            // "Home" and any unknown name both give Home.
            switch (fromScreen)
            {
                case "WOList":
                    return new WorkOrdersListFragment();
                case "Equipment":
                    return new EquipmentsListFragment();
                case "Profile":
                    return new ProfileFragment();
                default:
                    return new HomeFragment();
            }
        }

        void ShowProgressBar(bool show, string text)
        {
            RunOnUiThread(() =>
            {
                // The text is set even when hiding; ShowAlertMessage passes the current text back
                // so it is kept.
                tvProgressText.Text = text;
                progressBarHolder.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
                if (show)
                {
                    // NotTouchable makes the activity window ignore all touches while the overlay
                    // shows; alerts have their own window and still take taps.
                    Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                }
                else
                {
                    Window.ClearFlags(WindowManagerFlags.NotTouchable);
                }
            });
        }

        /// <summary>
        /// Shows the message; OK runs onOk when given.
        /// </summary>
        void ShowAlertMessage(string message, Action onOk)
        {
            RunOnUiThread(() =>
            {
                // The overlay stays up only when onOk will start more work; otherwise it is hidden
                // as the alert appears.
                ShowProgressBar(onOk != null, tvProgressText.Text);
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
                builder.SetTitle(AppConstants.TALRIVIA);
                builder.SetMessage(message);
                builder.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    dialog.Dismiss();
                    onOk?.Invoke();
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }

        #endregion

        /// <summary>
        /// The alerts shown here through CustomAlertDialogFragmentForActivity (Settings' invalid
        /// address) only inform: OK and CANCEL just close them.
        /// </summary>
        public void onYes(string action, string barcode, int barcodeTag)
        {
        }

        public void onNo(string action, string barcode, int barcodeTag)
        {
        }
    }
}
