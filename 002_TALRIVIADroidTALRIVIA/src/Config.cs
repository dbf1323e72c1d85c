/*
 * Lets the user enter the web service address, checks it with the server on a worker thread, and
 * then opens the login screen, opens the single sign-on login screen, or shows the server's
 * message in an alert. VerifyUrl trims the field, shows the progress overlay and starts
 * VerifyWebServiceUrl on a new Thread. That method awaits the check, saves the address on success
 * and hides the overlay. isShowingDialog and strLoadingMsg are kept across recreation, so OnCreate
 * can show the overlay again and restart the check. Alerts use
 * CustomAlertDialogFragmentForActivity, whose buttons call onYes and onNo here.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using System;
using System.Threading;

namespace TALRIVIA.Droid.TALRIVIA
{
    /// <summary>
    /// Implements the activity alert listener because CustomAlertDialogFragmentForActivity casts
    /// its host activity to IYesAlertNoListenerForActivity when it attaches and when a button is
    /// pressed.
    /// </summary>
    [Activity(Label = "Config", Theme = "@style/MyTheme")]
    public class Config : Activity, IYesAlertNoListenerForActivity
    {
        private EditText etUrl;
        private Button btnSave;
        private Context mContext;
        /// <summary>
        /// Progress text shown in the overlay; it is saved with the instance state so a recreated
        /// screen shows the same text.
        /// </summary>
        string strLoadingMsg = string.Empty;
        public int backPressedCount;
        private AlphaAnimation outAnimation, inAnimation;
        private FrameLayout progressBarHolder;
        /// <summary>
        /// True while the progress overlay is shown. It is set only inside the UI-thread block of
        /// ShowProgressBar and saved in OnSaveInstanceState, so a recreated screen knows a check
        /// was running.
        /// </summary>
        private bool isShowingDialog;
        /// <summary>
        /// Trimmed address taken from the field by VerifyUrl and read by the worker thread, so it
        /// is set before the thread starts.
        /// </summary>
        private string strWebUrl = string.Empty;
        /// <summary>
        /// Reply message from the last check; ShowInvalidAlertMessage shows it as the alert text.
        /// </summary>
        private string errorMessages = string.Empty;
        private TextView tvProgressText;
        /// <summary>
        /// Worker thread and its delegate for the server check; OnDestroy aborts the thread and
        /// clears the delegate.
        /// </summary>
        ThreadStart verifyThreadDelegate;
        Thread verifyThread;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Resets the static flag on SplashActivity each time this screen is created.
            SplashActivity.configFlag = false;
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_config);
            mContext = this;
            // The controls are looked up before the click handler is attached and before the
            // restore block below uses tvProgressText and etUrl; this call also prefills the field
            // from the database.
            FnInitControls();
            FnClickEvents();

            // A non-null bundle means the activity is being recreated, for example after rotation,
            // and the saved flag tells whether a check was in progress.
            if (savedInstanceState != null)
            {
                isShowingDialog = savedInstanceState.GetBoolean(AppConstants.IS_SHOWING_DIALOG, false);
                strLoadingMsg = savedInstanceState.GetString(AppConstants.LoadingStatus);
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                    RunOnUiThread(() =>
                    {
                        tvProgressText.Text = strLoadingMsg;
                    });
                    // The check of the destroyed screen is dropped, so it is started again here
                    // once the entered address has been restored into the field.
                    etUrl.Post(() => VerifyUrl());
                }
            }
        }

        /// <summary>
        /// Aborting the worker, together with the destroyed check after the server reply, keeps it
        /// from reaching StartActivity or Finish on a destroyed activity; the delegate is dropped
        /// so it cannot be started again.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            verifyThread?.Abort();
            verifyThreadDelegate = null;
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Writes under the same keys that OnCreate reads back, before the base call.
            outState.PutBoolean(AppConstants.IS_SHOWING_DIALOG, isShowingDialog);
            outState.PutString(AppConstants.LoadingStatus, strLoadingMsg);
            base.OnSaveInstanceState(outState);
        }

        private void FnClickEvents()
        {
            btnSave.Click += BtnSaveClick;
        }

        private void BtnSaveClick(object sender, EventArgs e)
        {
            VerifyUrl();
        }
        
        /// <summary>
        /// Starts one server check. If the field holds nothing after trimming, an alert is shown
        /// and no thread starts; for example, an input of three spaces becomes empty. Otherwise the
        /// overlay and loading text are shown and VerifyWebServiceUrl runs on a newly created
        /// thread.
        /// </summary>
        async void VerifyUrl()
        {
            strWebUrl = etUrl.Text.Trim();
            if (strWebUrl.Equals(string.Empty))
            {
                ShowAlertMessage("Please fill all the mandatory fields.");
                return;
            }
            ShowProgressBar(true);
            strLoadingMsg = AppConstants.LOADING;
            RunOnUiThread(() =>
            {
                tvProgressText.Text = strLoadingMsg;
            });

            verifyThreadDelegate = new ThreadStart(VerifyWebServiceUrl);
            verifyThread = new Thread(verifyThreadDelegate);
            verifyThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread started by VerifyUrl and branches on the text of the reply's
        /// ErrorMessage. The exact word success saves the address with single sign-on off and opens
        /// Login. A text containing the fixed sign-on host saves that text as AdfsURL with single
        /// sign-on on and opens the sign-on activity. The no-internet text, and any other text,
        /// shows the reply in an alert.
        /// </summary>
        async void VerifyWebServiceUrl()
        {
            GlobalManager globalManager = new GlobalManager();
            LoginManager loginManager = new LoginManager();

            SettingsInfo objWebUrl = new SettingsInfo();
            // Settings row id 1 is the row that both saving branches insert or update.
            objWebUrl.Id = 1;

            LoginResponse responseMessage = await loginManager.VerifyUrl(strWebUrl);
            if (IsDestroyed)
            {
                return;
            }
            // Stored before branching so the alert shown on the UI thread reads this reply's text.
            errorMessages = responseMessage.ErrorMessage;
            if (responseMessage.ErrorMessage == "success")
            {
                objWebUrl.URL = strWebUrl;
                objWebUrl.AdfsURL = string.Empty;
                objWebUrl.SingleSignOn = false;
                globalManager.InsertOrUpdateWebServiceURL(objWebUrl);

                // The preferences singleton is first given the application context, and only then
                // is the parameterless getInstance used to store the address.
                mContext = Application.Context;
                AppPreferences.getInstance(mContext);
                AppPreferences.getInstance().putString(AppConstants.WEB_SERVICE, strWebUrl);
                ShowProgressBar(false);
                StartActivity(new Intent(Application.Context, typeof(Login)));
                Finish();
            }
            else if (responseMessage.ErrorMessage == ("No internet connection to Re-sync the data."))
            {
                // The alert goes through RunOnUiThread because this method runs off the UI thread,
                // and fragment transactions belong on the main thread.
                RunOnUiThread(() => {
                    ShowInvalidAlertMessage();
                });
                ShowProgressBar(false);
            }
            else if (responseMessage.ErrorMessage.Contains("https://www.eq2cloud.example"))
            {
                objWebUrl.URL = strWebUrl;
                objWebUrl.AdfsURL = responseMessage.ErrorMessage.Trim();
                objWebUrl.SingleSignOn = true;
                globalManager.InsertOrUpdateWebServiceURL(objWebUrl);

                Intent filterActivityIntent = new Intent(Application.Context, typeof(global::TALRIVIA.Droid.TALRIVIA.Activities.LoginADFSActivity));
                // Passes the LOGIN_ADFS fragment key and the trimmed sign-on address to
                // LoginADFSActivity as extras.
                filterActivityIntent.PutExtra("Fragment", AppConstants.LOGIN_ADFS);
                filterActivityIntent.PutExtra(AppConstants.ADFS_URL, responseMessage.ErrorMessage.Trim());
                StartActivity(filterActivityIntent);
                Finish();
            }
            else
            {
                RunOnUiThread(() =>
                {
                    ShowInvalidAlertMessage();
                });
                ShowProgressBar(false);
            }
        }
        /// <summary>
        /// Finds the views and prefills the field with the trimmed address already stored in the
        /// database; a null result leaves the field as laid out.
        /// </summary>
        private void FnInitControls()
        {
            etUrl = (EditText)FindViewById(Resource.Id.etUrl);
            progressBarHolder = FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            btnSave = (Button)FindViewById(Resource.Id.btnSave);
            tvProgressText = (TextView)FindViewById(Resource.Id.tvProgressText);
            GlobalManager globalManager = new GlobalManager();
            string strGetURL = globalManager.GetWebURLFromDB();
            if (strGetURL != null)
            {
                etUrl.Text = strGetURL.Trim();
            }
        }

        /// <summary>
        /// Shows errorMessages in an alert with only an OK button and NONE_ACTION; it differs from
        /// ShowAlertMessage only in where the text comes from.
        /// </summary>
        private void ShowInvalidAlertMessage()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, errorMessages);
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragmentForActivity fragment = new CustomAlertDialogFragmentForActivity();
            fragment.Arguments = bundle;
            fragment.Show(ft, "custom_dilog_fragment_for_activity");
        }

        private void ShowAlertMessage(string message)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, message);
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragmentForActivity fragment = new CustomAlertDialogFragmentForActivity();
            fragment.Arguments = bundle;
            fragment.Show(ft, "custom_dilog_fragment_for_activity");
        }

        /// <summary>
        /// Back does not close this screen. It sends the user to the home launcher in a new task
        /// and leaves this activity in place.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent main = new Intent(Intent.ActionMain);
            main.AddCategory(Intent.CategoryHome);
            main.SetFlags(ActivityFlags.NewTask);
            StartActivity(main);
        }

        /// <summary>
        /// Shows or hides the overlay on the UI thread, so it can be called from the worker thread.
        /// While shown, NotTouchable on the window blocks every touch, including a second Save tap;
        /// hiding clears that flag. Both directions fade over 100 ms.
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
                        inAnimation = new AlphaAnimation(0f, 1f);
                        inAnimation.Duration = 100;
                        progressBarHolder.Animation = inAnimation;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        outAnimation = new AlphaAnimation(1f, 0f);
                        outAnimation.Duration = 100;
                        progressBarHolder.Animation = outAnimation;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Alert button callbacks; this screen takes no action when OK is pressed.
        /// </summary>
        public void onYes(string action, string barcode, int barcodeTag)
        {
        }

        public void onNo(string action, string barcode, int barcodeTag)
        {
        }
    }
}
