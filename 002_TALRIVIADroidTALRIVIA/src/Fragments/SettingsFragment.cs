/*
 * Runs the settings screen: it loads stored settings, chart choices, service areas and work-order
 * priorities into the controls, and it saves the user's edits on a background thread. Each spinner
 * handler parses the chosen entry into a field, and SettingSaveMethod reads those fields when it
 * persists. When the web service URL differs from the stored one, the URL is verified first;
 * accepting the change goes through changeURL, which uploads pending data, and DownloadData, which
 * clears preferences, flushes login data and opens a login screen. Alert dialogs report back
 * through onYes and onNo, keyed by the action string placed in each dialog's bundle. The screen
 * can also zip the log folder, upload a zip over FTP and open a mail chooser with attachments.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using System;
using TALRIVIA.Common;
using TALRIVIA.Models;
using System.Threading.Tasks;
using TALRIVIA.BL;
using Android.Content;
using TALRIVIA.Droid.TALRIVIA.Activities;
using System.Collections.Generic;
using System.Linq;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Net;
using Android.Support.Design.Widget;
using TALRIVIA.Droid.Resources.layout;
using Android.Graphics;
using Android.Views.Animations;
using Android.Runtime;
using System.IO;
using System.IO.Compression;
using Android.Support.V4.Content;
using System.Net;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Implements IYesAlertNoListener, so the dialogs shown here, which are given this fragment as
    /// target, report through onYes and onNo. It implements IOnLongClickListener for the save and
    /// cancel tooltips, and FragmentBackPressedListener with an empty backPressed.
    /// </summary>
    [System.Obsolete]
    public class SettingsFragment : Fragment, IYesAlertNoListener, View.IOnLongClickListener, FragmentBackPressedListener
    {
        #region UI Controls...
        TextView txtTitleToolbar;
        TextView tvDateTimeVal;
        TextView tvCurrencyVal,tvPassword;
        TextView tvAppStorageData, tvUrl, tvDateTime, tvCurrency, tvSharedDevice, tvTimer,tvSa;
        ImageButton btn_settings_save, btn_setting_cancel;
        EditText etAppDataStorage, etUrl;
        LinearLayout llUrl;
        FrameLayout progressBarHolder;
        #endregion

        #region Attribute...
        /// <summary>
        /// Text box values are copied into these fields on the UI thread in the save click, before
        /// the worker thread reads them.
        /// </summary>
        string strAppDataStorage = string.Empty, strWebUrl = string.Empty;
        /// <summary>
        /// The result of the last URL verification. changeURL and DownloadData read its
        /// ErrorMessage later to choose single sign-on and to get the sign-on address.
        /// </summary>
        public LoginResponse response;
        /// <summary>
        /// Names of the checked chart boxes. CheckCount and Validate rebuild it from scratch, and
        /// its count decides whether the three-chart minimum is met.
        /// </summary>
        IList<string> checkListItem = new List<string>();
        /// <summary>
        /// Copied from the verification response so ShowInvalidAlertMessage can show it as the
        /// alert title.
        /// </summary>
        string errorMessages;

        /// <summary>
        /// The last parsed selections of the timer, compression and list-count spinners. The
        /// ItemSelected handlers write them and SettingSaveMethod reads them.
        /// </summary>
        int timmer_val;
        int compression_val;
        int wolistcount_val;
        ArrayAdapter adapter;
        ArrayAdapter compress_adapter;
        ArrayAdapter dayofweek_adapter;
        ArrayAdapter wolist_adapter;
        public TextView btnstoreRestore, btnDraftEmail;
        public bool SingleSignOn;
        public SettingsInfo settingsInfo;
        public GlobalManager globalManager;
        public Spinner time_interval,compress_img,dayofweek,wolistcount;
        /// <summary>
        /// Passed to ShowPopUP to decide whether the alert shows a cancel button. It is set just
        /// before each popup.
        /// </summary>
        bool IS_CANCLE_BUTTON_SELECTED = false;
        bool isShared = false;
        /// <summary>
        /// Becomes true only after the correct password is entered in onYes. Because the instance
        /// is retained, it still enables the URL box when the view is rebuilt.
        /// </summary>
        bool isUrlEnabled = false;
        SettingManager settingManager;
        /// <summary>
        /// The settings as last loaded from the database. The save compares its URL with the text
        /// box to detect a URL change, and onNo restores the text box from it.
        /// </summary>
        SettingsInfo objSettingInfo;
        ProfileManager profileManager;
        Features objFeatureInfo;
        /// <summary>
        /// The chart rows loaded by GetPreferenceData. SetConfigationChart writes the check box
        /// states into these same objects before SetConfigChart saves them.
        /// </summary>
        List<ConfigurableCharts> configurableCharts;
        WOPriorityListAdapter woprioritiesAdapter;
        private RecyclerView rlWOPriorities;
        /// <summary>
        /// The priorities of the area shown in the recycler. The adapter is built on this list, and
        /// the save passes it to SetPriorities.
        /// </summary>
        private List<WOPriority> lstPriority;
        Android.Content.Context mContext;

        private Spinner spinnerServiceAreas;
        private CheckBox chkAssigned, chkAccepted, chkCompleted, chkHrHour,cbMarkShared,chkCompress;
        private List<Areas> lstAreas;
        int userId;
        int serviceAreaId;
        /// <summary>
        /// Counts taps on the URL row. Every third tap opens the password dialog, and the count is
        /// never reset.
        /// </summary>
        int tapCount = 0;
        /// <summary>
        /// The id of the area whose priorities are on screen. The area spinner handler reloads only
        /// when the picked id differs from it.
        /// </summary>
        int currentArea;
        private EmployeeInfo empLogged;
        /// <summary>
        /// Saved in OnSaveInstanceState so that a rebuilt view shows the progress overlay again if
        /// it was visible.
        /// </summary>
        private bool isShowingDialog;
        private Spinner timmer;
        public int EmpId;
        public int wolistcount_init;
        LinearLayout img_compress;
        string pathToNewFolder;
        string dayofweek_val;
        string dayofweek_init;

        #endregion

        /// <summary>
        /// Only this request code is handled in OnRequestPermissionsResult. The request in
        /// CheckAppPermissions uses AppConstants.WRITE_FILE_REQUEST.
        /// </summary>
        const int PERMISSIONS_STORAGE = 111;
        AlphaAnimation outAnimation, inAnimation;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment object across configuration changes. Because of that, the
            // saved-state branch of OnCreateView can reuse lstPriority and objSettingInfo without
            // reloading them.
            this.RetainInstance = true;
        }
        string displayMessage;
        public override void OnDestroy()
        {
            base.OnDestroy();
            // kill all your threads here
            if (settingThread != null)
            {
                // Stops a save that is still running when the fragment is destroyed, so the worker
                // does not go on touching a dead fragment.
                settingThread.Abort();
                settingThreadDelegate = null;
            }

        }
        /// <summary>
        /// The order of steps matters. InitView must come first because every later step uses its
        /// controls. The spinner adapters are set before GetSettingDetails selects positions in
        /// them, and GetPreferenceData sets the chart boxes before the first CheckCount rebuilds
        /// checkListItem.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_setting, container, false);


            //Init all the controls...
            InitView(view);

            // Hide the  button for draft email
            btnDraftEmail.Visibility = ViewStates.Gone;
           

            // Drop down adrapter for time interval...
            SetSpinnerAdapter();
            SetCompressionAdapter();
            SetDayOfWeekAdapter();
            SetWolistcount();
            mContext = Android.App.Application.Context;

            //Set app dynamic labels...
            SetDynamicLabels();

            //Set Service Area DropDdown
            SetServiceAreaDropDown();
            //------
            txtTitleToolbar.Text = AppConstants.SETTINGS;

            //Click Events...
            ClickEvents();

            //Set currency with code..
            SetCurrency();

            //GetPrefrence data
            GetPreferenceData();

            ((MainActivity)Activity).CallMethod(this);
            // Setting User Id
            userId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

            // profileManager has to exist before GetSettingDetails runs below, because that method
            // calls profileManager.GetFeatureData.
            profileManager = new ProfileManager();
            // Hides the help center view on the activity while this screen is shown.
            TextView tvHelpCenter = Activity.FindViewById<TextView>(Resource.Id.tvHelpCenter);
            tvHelpCenter.Visibility = ViewStates.Invisible;
            // The URL box stays disabled until the password dialog succeeds. InitView disables it
            // too, so this only matters once isUrlEnabled is true.
            if (!isUrlEnabled)
            {
                etUrl.Enabled = false;
            }
            else
            {
                etUrl.Enabled = true;
            }

            // On a fresh creation, everything is read from the database. After a recreation, the
            // retained fields are bound to the new view instead.
            if (savedInstanceState == null)
            {
                GetSettingDetails();
                empLogged = new ProfileManager().GetEmployeeInfo(userId);
                // Loads the priorities for the area marked as selected in the settings store, not
                // for the spinner position.
                lstPriority = new WorkOrderManager().GetPrioritiesFromServiceArea(new SettingManager().GetSelectedArea().Id);

                // When no priorities come back, the recycler is left without an adapter.
                if (lstPriority != null)
                {
                    woprioritiesAdapter = new WOPriorityListAdapter(lstPriority, Activity, this, rlWOPriorities);
                    rlWOPriorities.SetLayoutManager(new LinearLayoutManager(rlWOPriorities.Context));
                    rlWOPriorities.SetItemAnimator(new DefaultItemAnimator());
                    rlWOPriorities.SetAdapter(woprioritiesAdapter);
                }
            }
            else
            {
                // Restores the overlay if it was showing when the state was saved, for example
                // during a save in progress.
                isShowingDialog = savedInstanceState.GetBoolean(AppConstants.IS_SHOWING_DIALOG, false);
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                }

                // Reuses the retained lstPriority with the new recycler view.
                woprioritiesAdapter = new WOPriorityListAdapter(lstPriority, Activity, this, rlWOPriorities);

                rlWOPriorities.SetLayoutManager(new LinearLayoutManager(rlWOPriorities.Context));
                rlWOPriorities.SetItemAnimator(new DefaultItemAnimator());
                rlWOPriorities.SetAdapter(woprioritiesAdapter);

                objFeatureInfo = profileManager.GetFeatureData();
                // Date and time are joined with a single space, for example a Date of "01/02" and
                // a Time of "10:00" give "01/02 10:00". The line is empty when there is no feature
                // data.
                tvDateTimeVal.Text = (objFeatureInfo != null) ? objFeatureInfo.Date.Trim() + " " + objFeatureInfo.Time.Trim() : string.Empty;
                cbMarkShared.Checked = objSettingInfo.IsDeviceShared;
                chkCompress.Checked = AppPreferences.getInstance().GetBoolean(AppConstants.COMPRESSION_LIMIT) ? true : false;
                // A null argument only rebuilds checkListItem; it skips the minimum-chart check
                // and leaves the boxes as they are.
                CheckCount(null);
                tvCurrencyVal.Text = Constants.GetCurrentCurrency();
            }
            // Asks for external storage write access if it has not been granted, since the log zip
            // and upload work under external storage.
            CheckAppPermissions();
            return view;
        }

        /// <summary>
        /// Fills the list-count spinner from the wolistcount_array resource and hooks up the
        /// handler that turns the chosen text into wolistcount_val.
        /// </summary>
        private void SetWolistcount()
        {
            wolistcount.ItemSelected += Spinner_ItemSelected_wolistcount;
            wolist_adapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.wolistcount_array, Android.Resource.Layout.SimpleSpinnerItem);
            wolist_adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            wolistcount.Adapter = wolist_adapter;
        }

        void Spinner_ItemSelected_wolistcount(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            var selectedText = string.Format("{0}", spinner.GetItemAtPosition(e.Position));
            // Every entry in the array must be a plain integer, because Convert.ToInt32 throws
            // FormatException on any other text.
            wolistcount_val = Convert.ToInt32(selectedText);

        }

        /// <summary>
        /// Fills the compression spinner from compression_array. Its entries carry a percent sign
        /// that the handler removes.
        /// </summary>
        private void SetCompressionAdapter()
        {
            compress_img.ItemSelected += Spinner_ItemSelected_compression;
            compress_adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.compression_array, Android.Resource.Layout.SimpleSpinnerItem);

            compress_adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            compress_img.Adapter = compress_adapter;
        }
        void Spinner_ItemSelected_compression(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            var selectedText = string.Format("{0}", spinner.GetItemAtPosition(e.Position));
            // An entry such as "30%" becomes "30", which then parses to the integer 30.
            selectedText = selectedText.Replace("%", "");
            compression_val = Convert.ToInt32(selectedText);

        }

        private void SetDayOfWeekAdapter()
        {
            // Fills the day spinner from day_of_week_array. The handler keeps the chosen text
            // exactly as shown.
            dayofweek.ItemSelected += DayOfWeekSpinner_ItemSelected;
            dayofweek_adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.day_of_week_array, Android.Resource.Layout.SimpleSpinnerItem);

            dayofweek_adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            dayofweek.Adapter = dayofweek_adapter;
        }
        void DayOfWeekSpinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            String selectedText = string.Format("{0}", spinner.GetItemAtPosition(e.Position)).ToString();
            // Stored as display text. SettingSaveMethod writes it to the "dayofweek" preference,
            // and setdayofweek later finds it again by matching text.
            dayofweek_val = selectedText;

        }

        private void SetSpinnerAdapter()
        {
            // Fills the timer spinner from time_array. The handler parses the chosen entry as
            // whole minutes or whatever unit the array lists, into timmer_val.
            timmer.ItemSelected += Spinner_ItemSelected;
            adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.time_array, Android.Resource.Layout.SimpleSpinnerItem);

            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            timmer.Adapter = adapter;
        }

        void Spinner_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            var selectedText = string.Format("{0}", spinner.GetItemAtPosition(e.Position));
            // Throws FormatException if an entry of time_array is not a plain integer.
            timmer_val = Convert.ToInt32(selectedText);

        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only the overlay flag is saved; the other state lives on in the retained instance.
            outState.PutBoolean(AppConstants.IS_SHOWING_DIALOG, isShowingDialog);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Loads the service areas into the spinner and selects the one flagged IsSelected. If
        /// several are flagged, the last one wins for both the selection and currentArea. If none
        /// is flagged, currentArea stays 0.
        /// </summary>
        private void SetServiceAreaDropDown()
        {
            lstAreas = new List<Areas>();
            settingManager = new SettingManager();
            lstAreas = settingManager.GetAreas();
            var saAdapter = new ServiceAreaListAdapter(Activity, Resource.Layout.list_item_service_areas, lstAreas);
            spinnerServiceAreas.Adapter = saAdapter;

            int len = lstAreas.Count;
            for (int i = 0; i < len; i++)
            {
                if (lstAreas[i].IsSelected)
                {
                    spinnerServiceAreas.SetSelection(i);
                    // Recording the id here makes a selection event for this same area find no
                    // change in the handler, so it does not reload priorities.
                    currentArea = lstAreas[i].Id;
                }
            }
        }
        /// <summary>
        /// Set coreect currency...
        /// </summary>
        private void SetCurrency()
        {
            //Set currency..
            tvCurrencyVal.Text = Constants.GetCurrentCurrency();
        }
        /// <summary>
        /// Set dynamically labels...
        /// </summary>
        private void SetDynamicLabels()
        {
            // Replaces the default label text with values from the database. Keys not listed in
            // the switch are ignored, and labels with no row keep their layout text.
            IList<DynamicLabelTordatix> lstLabels = new SettingManager().GetDynamicLabels();

            if (lstLabels != null && lstLabels.Count > 0)
            {
                foreach (var item in lstLabels)
                {
                    switch (item.DynamicLabelKey)
                    {
                        case "App Data Storage":
                            InsertDynamicLabel(item, this.tvAppStorageData, "App Data Storage");
                            break;

                        case "Web Service URL":
                            InsertDynamicLabel(item, this.tvUrl, "Web Service URL");
                            break;

                        case "Date and Time":
                            InsertDynamicLabel(item, this.tvDateTime, "Date and Time");
                            break;

                        case "Currency":
                            InsertDynamicLabel(item, this.tvCurrency, "Currency");
                            break;

                        case "Mark Device as Shared":
                            InsertDynamicLabel(item, this.tvSharedDevice, "Mark Device as Shared");
                            break;

                        case "WO Listing Timer":
                            InsertDynamicLabel(item, this.tvTimer, "WO Listing Timer");
                            break;
                        case "Service Area":
                            InsertDynamicLabel(item, this.tvSa, "Service Area");
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Insert dynamic label text...
        /// </summary>
        /// <param name="item"></param>
        /// <param name="label"></param>
        /// <param name="defText"></param>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defText)
        {
            if (item != null)
            {
                // A row with a null value falls back to the English default that was passed in.
                label.Text = (item.DynamicLabelValue != null) ? item.DynamicLabelValue : defText;
            }
        }
        /// <summary>
        /// Service Area Spinner item selection listener
        /// </summary>
        void SpinnerServiceAreas_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            // Clears every IsSelected flag so that only the picked area stays flagged in the list
            // that is passed to SetAreaSelected.
            foreach (var item in lstAreas)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                    serviceAreaId = item.Id;
                }
            }
            lstAreas[e.Position].IsSelected = true;
            serviceAreaId = lstAreas[e.Position].Id;
            // The chosen area is stored at once, before Save is pressed.
            settingManager.SetAreaSelected(lstAreas[e.Position]);
            // Reloads only when the area really changed. The first event, for the area already
            // shown, does nothing more.
            if (currentArea != serviceAreaId)
            {
                // Replaces lstPriority, so a later save writes the priorities of the new area.
                lstPriority = new WorkOrderManager().GetPrioritiesFromServiceArea(serviceAreaId);

                woprioritiesAdapter = new WOPriorityListAdapter(lstPriority, Activity, this, rlWOPriorities);
                rlWOPriorities.SetLayoutManager(new LinearLayoutManager(rlWOPriorities.Context));
                rlWOPriorities.SetItemAnimator(new DefaultItemAnimator());
                rlWOPriorities.SetAdapter(woprioritiesAdapter);

                // Reloading puts the spinners, the shared box and the compression box back to
                // their stored values, which drops any unsaved edits to them.
                GetSettingDetails();
                currentArea = serviceAreaId;
            }
        }

        /// <summary>
        /// Getting the seting from Database and set to the appropriate control
        /// </summary>
        private void GetSettingDetails()
        {
            // Loads the stored settings into the controls. When no settings row exists, every
            // control is left as it is.
            settingManager = new SettingManager();
            objSettingInfo = settingManager.GetSettings();

                if (objSettingInfo != null)
                {
                    // Setting the storage location...
                    if (objSettingInfo.StorageLocation != null && objSettingInfo.StorageLocation != string.Empty)
                    {
                        etAppDataStorage.Text = objSettingInfo.StorageLocation.Trim();
                    }
                    else
                    {
                        // With no stored location, the app's personal folder from
                        // System.Environment is shown as the storage path.
                        etAppDataStorage.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    }
                    //---------------------------
                    // Setting the URL here...
                    etUrl.Text = objSettingInfo.URL != null ? objSettingInfo.URL.Trim() : (objSettingInfo.URL);

                    //Set Date and Time
                    objFeatureInfo = profileManager.GetFeatureData();
                tvDateTimeVal.Text = (objFeatureInfo != null) ? objFeatureInfo.Date.Trim() + " " + objFeatureInfo.Time.Trim() : string.Empty;

                //GetMarkSharedValue
                cbMarkShared.Checked = objSettingInfo.IsDeviceShared;
                // The compression flag comes from app preferences, not from the settings row,
                // because ChkCompress_Click writes it straight to preferences.
                chkCompress.Checked = AppPreferences.getInstance().GetBoolean(AppConstants.COMPRESSION_LIMIT) ? true : false;
                CheckCount(null);


                //Currency
                tvCurrencyVal.Text = Constants.GetCurrentCurrency();
                // Each setter picks the spinner entry whose text equals the stored value.
                // ArrayAdapter.GetPosition returns -1 when there is no match.
                setTimeInterval(objSettingInfo.TimeInterval);
                setCompressionLimit(objSettingInfo.CompressionPercentage);

                dayofweek_init = AppPreferences.getInstance().getString("dayofweek");
                // Defaults to "Monday" when no day was ever saved.
                dayofweek_init = string.IsNullOrEmpty(dayofweek_init) ? "Monday" : dayofweek_init;

                setdayofweek(dayofweek_init);
                wolistcount_init = AppPreferences.getInstance().getInt("wolistcount");
                // A stored 0 counts as unset, so the spinner shows "50".
                if (wolistcount_init == 0)
                {
                    setwolistcount("50");
                }
                else
                {
                    setwolistcount(wolistcount_init.ToString());
                }
                // The compression spinner row is shown only while the compression box is checked.
                img_compress.Visibility = chkCompress.Checked ? ViewStates.Visible : ViewStates.Gone;
            }

        }

        /// <summary>
        /// Builds a fresh adapter, puts it on the spinner and selects the entry whose text equals
        /// v. Each of the four setters writes its adapter into the shared adapter field, so that
        /// field holds whichever setter ran last.
        /// </summary>
        private void setwolistcount(string v)
        {
             adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.wolistcount_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            wolistcount.Adapter = adapter;

            int spinnerPosition = adapter.GetPosition(v.ToString());
            wolistcount.SetSelection(spinnerPosition);
        }

        private void setCompressionLimit(int compressionPercentage)
        {
             adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.compression_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            compress_img.Adapter = adapter;
            // A stored 30 becomes "30%", which is the form the compression entries use.
            string replace = compressionPercentage + "%";
            int spinnerPosition = adapter.GetPosition(replace);
            compress_img.SetSelection(spinnerPosition);
        }

        private void setTimeInterval(int time)
        {
             adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.time_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            timmer.Adapter = adapter;

            // A stored 5 is looked up as the text "5".
            int spinnerPosition = adapter.GetPosition(time.ToString());
            timmer.SetSelection(spinnerPosition);
        }

        private void setdayofweek(string time)
        {
             adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.day_of_week_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            dayofweek.Adapter = adapter;

            int spinnerPosition = adapter.GetPosition(time);
            dayofweek.SetSelection(spinnerPosition);
        }

        /// <summary>
        /// Leaves without saving by loading ProfileFragment in place of this screen.
        /// </summary>
        private void Btn_setting_cancel_Click(object sender, EventArgs e)
        {
            //Go to Profile Page..
            var profileFragment = new ProfileFragment();
            ((MainActivity)Activity).LoadFragmentManager(profileFragment, false);
        }
        /// <summary>
        /// URL update event...
        /// </summary>
        private void EtUrl_Click(object sender, EventArgs e)
        {
            // Hides any earlier wrong-password note when the row is tapped again.
            tvPassword.Visibility = ViewStates.Gone;
            tapCount++;
            // Fires on taps 3, 6, 9 and so on. The other taps only hide the note.
            if (tapCount % 3 == 0)
            {
                var bundle = new Bundle();
                // Marks the alert as a password prompt with a text field. onYes receives the text
                // the user typed as subAction, together with PASSWORD_ACTION.
                bundle.PutString(AppConstants.ALERT_TITLE, "Please enter password before edit settings options.");
                bundle.PutString(AppConstants.ACTION, AppConstants.PASSWORD_ACTION);
                bundle.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, true);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

                FragmentTransaction ft = FragmentManager.BeginTransaction();
                var fragment = new CustomAlertDialogFragment
                {
                    Arguments = bundle,
                };
                // Setting the target fragment lets the dialog's answer reach onYes and onNo.
                // Because it cannot be cancelled, the user has to press one of its buttons.
                fragment.SetTargetFragment(this, 1);
                fragment.Cancelable = false;
                fragment.Show(ft, "custom_dilog_fragment");
            }
        }
        /// <summary>
        /// Setting Save button click...
        /// </summary>
        private void Btn_settings_save_Click(object sender, EventArgs e)
        {
            // Validate...
            if (Validate())
            {
                // The text and check box values are captured before the worker starts.
                strAppDataStorage = etAppDataStorage.Text;
                strWebUrl = etUrl.Text;
                isShared = cbMarkShared.Checked;
                // Shows the overlay and blocks touches on the window until the save path hides it.
                ShowProgressBar(true);
                // Copies the chart check boxes into configurableCharts, which the worker then
                // passes to SetConfigChart.
                SetConfigationChart();
                // The thread is kept in fields so that OnDestroy can abort it.
                settingThreadDelegate = new System.Threading.ThreadStart(SettingSaveMethod);
                settingThread = new System.Threading.Thread(settingThreadDelegate);
                settingThread.Start();
            }
        }
        public System.Threading.Thread settingThread;
        public System.Threading.ThreadStart settingThreadDelegate;
        /// <summary>
        /// The toolbar title comes from the activity's layout. All other controls come from the
        /// inflated fragment view.
        /// </summary>
        private void InitView(View view)
        {
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            tvPassword = view.FindViewById<TextView>(Resource.Id.tvPassword);
            btn_setting_cancel = view.FindViewById<ImageButton>(Resource.Id.btn_setting_cancel);
            btn_settings_save = view.FindViewById<ImageButton>(Resource.Id.btn_settings_save);
            etAppDataStorage = view.FindViewById<EditText>(Resource.Id.etAppDataStorage);
            cbMarkShared = view.FindViewById<CheckBox>(Resource.Id.cb_mark_shared_setting);
            etUrl = view.FindViewById<EditText>(Resource.Id.etUrl);
            tvDateTimeVal = view.FindViewById<TextView>(Resource.Id.tvDateTimeVal);
            tvCurrencyVal = view.FindViewById<TextView>(Resource.Id.tvCurrencyVal);
            llUrl = view.FindViewById<LinearLayout>(Resource.Id.llUrl);
            rlWOPriorities = view.FindViewById<RecyclerView>(Resource.Id.rlWOPriorities);

            spinnerServiceAreas = view.FindViewById<Spinner>(Resource.Id.spinner_service_area);
            compress_img = view.FindViewById<Spinner>(Resource.Id.spinner_compression);
            dayofweek = view.FindViewById<Spinner>(Resource.Id.spinner_dayofweek);
            wolistcount = view.FindViewById<Spinner>(Resource.Id.spinner_wolistcount);
            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            tvAppStorageData = view.FindViewById<TextView>(Resource.Id.tvAppStorageData);
            tvUrl = view.FindViewById<TextView>(Resource.Id.tvUrl);
            tvDateTime = view.FindViewById<TextView>(Resource.Id.tvDateTime);
            tvCurrency = view.FindViewById<TextView>(Resource.Id.tvCurrency);
            tvSharedDevice = view.FindViewById<TextView>(Resource.Id.tvSharedDevice);
            tvTimer = view.FindViewById<TextView>(Resource.Id.tvTimer);
            tvSa = view.FindViewById<TextView>(Resource.Id.tvSA);
            chkAssigned = view.FindViewById<CheckBox>(Resource.Id.chk_Assigned);
            chkAccepted = view.FindViewById<CheckBox>(Resource.Id.chk_Accepted);
            chkCompleted = view.FindViewById<CheckBox>(Resource.Id.chk_completed);
            chkHrHour = view.FindViewById<CheckBox>(Resource.Id.chk_hrhour);
            chkCompress = view.FindViewById<CheckBox>(Resource.Id.cb_checkbox_compress);
            // The URL box starts disabled. Only the password path in onYes enables it again.
            etUrl.Enabled = false;
            
            img_compress = view.FindViewById<LinearLayout>(Resource.Id.img_compress);
            timmer = view.FindViewById<Spinner>(Resource.Id.spinner_time);
            btnstoreRestore = view.FindViewById<TextView>(Resource.Id.btn_store_restore);
            btnstoreRestore.SetTextColor(Color.ParseColor("#69D2AA"));
            btnstoreRestore.PaintFlags = PaintFlags.UnderlineText;
            btnDraftEmail = view.FindViewById<TextView>(Resource.Id.btn_draft_email);
            btnDraftEmail.SetTextColor(Color.ParseColor("#69D2AA"));
            btnDraftEmail.PaintFlags = PaintFlags.UnderlineText;
        }



        /// <summary>
        /// Click events
        /// </summary>
        private void ClickEvents()
        {
            // The URL row, not the text box itself, counts taps toward the password prompt.
            btnDraftEmail.Click += btn_DraftEmailClick;
            btn_settings_save.Click += Btn_settings_save_Click;
            btn_setting_cancel.Click += Btn_setting_cancel_Click;
            llUrl.Click += EtUrl_Click;
            btnstoreRestore.Click += btnstoreRestore_Click;
            chkCompress.Click += ChkCompress_Click;

            spinnerServiceAreas.ItemSelected += SpinnerServiceAreas_ItemSelected;
            // A long press on save or cancel shows a tooltip through OnLongClick.
            btn_settings_save.SetOnLongClickListener(this);
            btn_setting_cancel.SetOnLongClickListener(this);
        }
        /// <summary>
        /// Requesting for storage permission
        /// </summary>
        public void CheckAppPermissions()
        {
            // Requests storage write access only when it is not already granted. The answer
            // arrives in OnRequestPermissionsResult with AppConstants.WRITE_FILE_REQUEST.
            if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                string[] PermissionsStorage = { Android.Manifest.Permission.WriteExternalStorage };

                RequestPermissions(PermissionsStorage, AppConstants.WRITE_FILE_REQUEST);
            }
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Only a result with request code 111 is handled. Any other code goes straight to the
            // base class.
            if (requestCode == PERMISSIONS_STORAGE)
            {
                // An empty result array, which Android returns when the request is interrupted,
                // counts as a denial. A denial only shows a toast.
                if (grantResults.Length == 0 ||
                    grantResults[0] != Android.Content.PM.Permission.Granted)
                {
                    //permission denied! Disable the
                    //functionality tha depend son this permission.
                    Toast.MakeText(Application.Context, "Application cannot add attachment without access to the storage device.  Exiting...", ToastLength.Long).Show();
                }
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        //Start the Loade during the downlaoding of ftp files
        private void StartLoader()
        {
            // Shows a progress dialog that cannot be cancelled, tagged "dialog_progress" so that
            // StopLoader can find it by tag.
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment
            {
                Cancelable = false
            };
            var bundle = new Bundle();
            bundle.PutString("CrateWO", "truee");

            dialogFragment.Arguments = bundle;
            dialogFragment.Show(ft, "dialog_progress");
        }

        //Stop loader during the downlaoding of the ftp files
        private void StopLoader()
        {
            // Dismisses the kept dialog instance. If there is none, it looks the dialog up by tag.
            // Any exception, including a failed lookup, is swallowed.
            try
            {
                if (dialogFragment != null)
                {
                    dialogFragment.Dismiss();
                }
                else
                {
                    var prevFragment = FragmentManager.FindFragmentByTag("dialog_progress") as ProgressDialogFragment;
                    prevFragment.Dismiss();
                }
            }
            catch (System.Exception e)
            {
            }
        }

        ProgressDialogFragment dialogFragment;
        //Perform the upload ftp tasks
        public void UploadFTP()
        {
            // Uploads the newest zip, by creation time, found directly in /TALRIVIA_DataBase on
            // external storage to a fixed FTP path and file name, using a WebClient with fixed
            // credentials.
            var path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            var pathToNewFolder = path + "/TALRIVIA_DataBase/EQ2AndroidLog/AndroidLog";
            String ftpServer = @"ftp://ftp.logs.example";

            var request = new WebClient();
            request.Credentials = new NetworkCredential("FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");
            request.BaseAddress = ftpServer;
            string pathToNewFolder1 = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";
            var directory = new DirectoryInfo(pathToNewFolder1);

            // Last() throws InvalidOperationException when the folder holds no zip file.
            var ZipFile = directory.GetFileSystemInfos()
                .Where(fi => System.IO.Path.GetExtension(fi.Extension) == ".zip")
                .OrderBy(fi => fi.CreationTime)
                .Last();

            String ftpDestination = ftpServer + "/TALRIVIA_FTP_TEST/AndroidLog.zip";
            // UploadFile blocks until the transfer finishes or throws.
            request.UploadFile(ftpDestination, ZipFile.FullName);
        }

        /// <summary>
        /// The steps run in order: show the loader, upload the newest zip, close the loader, zip
        /// the current log folder, then open a mail chooser with the result attached.
        /// </summary>
        private void btn_DraftEmailClick(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() => {
                StartLoader();
            });
            UploadFTP();
            Activity.RunOnUiThread(() => {
                StopLoader();
            });
            try
            {
                var path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                pathToNewFolder = path + "/TALRIVIA_DataBase";
                global::TALRIVIA.Common.Constants.SetDateTimeFormat();
                String dateFormatString = "dd-MMM-yyyy";

                String timeFormatString = "hh:mm:ss";

                //1.Create zip with path i.e /TALRIVIA_DataBase/TALRIVIA_AndroidLog/20.2_2018-3-1 ,/TALRIVIA_DataBase/TALRIVIA_AndroidLog/20.2_2018-3-1.zip
                String versionCode = AppConstants.GetAndroidVersionCode();
                // The name has the shape TALRIVIA_<version>_dd-MMM-yyyy_hh:mm:ssLogFile, with hh
                // on the 12-hour clock.
                String folderName = "TALRIVIA_" + versionCode + "_" + DateTime.Now.ToString(dateFormatString + "_" + timeFormatString) + "LogFile";

                var pathToOldFolder = pathToNewFolder + "/EQ2AndroidLog/AndroidLog";

                // Deletes all earlier zips in EQ2AndroidLog, so after the next step that folder
                // holds only the new one.
                var filesToDelete = Directory.GetFiles(pathToNewFolder + "/EQ2AndroidLog", "*.zip", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < filesToDelete.Count(); i++)
                {
                    File.Delete(filesToDelete[i]);
                }

                String startPath = pathToNewFolder + "/EQ2AndroidLog/" + folderName + ".zip";
                // Zips the AndroidLog subfolder into a file placed next to it, so the archive
                // never tries to include itself.
                ZipFile.CreateFromDirectory(pathToOldFolder, startPath);


                var directory = new DirectoryInfo(pathToNewFolder + "/EQ2AndroidLog");

                // After the deletion above, the newest zip is the one just created, so file1 and
                // zipFile point to the same file.
                var latestZipFile = directory.GetFileSystemInfos()
                    .Where(fi => System.IO.Path.GetExtension(fi.Extension) == ".zip")
                    .OrderBy(fi => fi.CreationTime)
                    .Last();

                //Compile a mail for Sending that app is crash for specific time...
                var file1 = new Java.IO.File(latestZipFile.FullName);
                var zipFile = new Java.IO.File(startPath);

                // The authority "com.TALRIVIA.provider" must match a FileProvider declared in the
                // app manifest, or GetUriForFile throws.
                var appUrl1 = FileProvider.GetUriForFile(Android.App.Application.Context, "com.TALRIVIA.provider", file1);
                var appUrl4 = FileProvider.GetUriForFile(Android.App.Application.Context, "com.TALRIVIA.provider", zipFile);
                var fileList = new List<IParcelable>();
                fileList.Add(appUrl1);
                fileList.Add(appUrl4);

                // ActionSendMultiple takes the list of content URIs through ExtraStream.
                var email = new Intent(Android.Content.Intent.ActionSendMultiple);
                var recipients = new String[] { "developer@mail.example" };
                email.PutExtra(Android.Content.Intent.ExtraEmail, recipients);
                email.PutExtra(Android.Content.Intent.ExtraSubject, "TALRIVIA");
                email.PutParcelableArrayListExtra(Android.Content.Intent.ExtraStream, fileList);

                // The body asks the user for details of the problem and adds device fields from
                // Android.OS.Build.
                email.PutExtra(Android.Content.Intent.ExtraText, "\n\tPlease provide the below details:\n\t1.Specifics on the error or problem you are reporting \n\t2.Steps to reproduce \n\t3.Text from any error message \n\t4.and what you expected " +
                    "" +
                    "\n\n\t---------Device Information----------\n" +
                "MODEL: " + Android.OS.Build.Model + "\n" +
                "Version: " + Android.OS.Build.VERSION.Release + "\n" +
                "DEVICE: " + Android.OS.Build.Device + "\n" +
                "BRAND: " + Android.OS.Build.Brand + "\n" +
                "DISPLAY: " + Android.OS.Build.Display + "\n" +
                "BOARD: " + Android.OS.Build.Board + "\n" +
                "HOST: " + Android.OS.Build.Host + "\n" +
                "MANUFACTURER: " + Android.OS.Build.Manufacturer + "\n" +
                "PRODUCT: " + Android.OS.Build.Product);


                // The package is fixed to a single mail app, and GrantReadUriPermission lets that
                // app read the attached content URIs.
                email.SetType("message/rfc822");
                email.SetPackage("com.google.android.gm");
                email.SetFlags(ActivityFlags.GrantReadUriPermission);
                StartActivity(Intent.CreateChooser(email, "Send mail"));
            }
            catch (System.Exception ee)
            {
                // Any failure while zipping or mailing is only written to the console.
                Console.Write(ee);
            }

        }

        /// <summary>
        /// Writes the compression flag to preferences right away, without waiting for Save, and
        /// shows or hides the compression spinner row to match.
        /// </summary>
        private void ChkCompress_Click(object sender, EventArgs e)
        {
            if (!chkCompress.Checked)
            {
                AppPreferences.getInstance().PutBoolean(AppConstants.COMPRESSION_LIMIT, false);
                img_compress.Visibility = ViewStates.Gone;
            }
            else if (chkCompress.Checked)
            {
                img_compress.Visibility = ViewStates.Visible;
                AppPreferences.getInstance().PutBoolean(AppConstants.COMPRESSION_LIMIT, true);

            }
        }
        /// <summary>
        /// Opens the store and restore dialog with this fragment as its target.
        /// </summary>
        private void btnstoreRestore_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            var fragment = new StoreRestoreDialogFragment
            {
                Arguments = new Bundle(),
            };
            fragment.SetTargetFragment(this, 1);
            fragment.Show(ft, "setting_store_restore");

        }
        /// <summary>
        /// Rebuilds checkListItem from the four chart boxes. The box chkCompleted is stored under
        /// the key "PENDING" here and in every other mapping. With a box passed in and two or fewer
        /// charts checked, it shows the three-chart alert and flips that box back.
        /// </summary>
        private void CheckCount(CheckBox chkObject)
        {
            var dict = new Dictionary<string, bool>();
            dict.Clear();
            dict.Add("ASSIGNED (PENDING)", chkAssigned.Checked);
            dict.Add("ACCEPTED", chkAccepted.Checked);
            dict.Add("PENDING", chkCompleted.Checked);
            dict.Add("HOURS DOCUMENTED", chkHrHour.Checked);
            checkListItem.Clear();
            foreach (KeyValuePair<string, bool> entry in dict)
            {
                if (entry.Value)
                    checkListItem.Add(entry.Key);
            }

            // Check for validation...
            if (chkObject != null)
            {
                if (checkListItem.Count <= 2)
                {
                    CheckValidation();
                    checkListItem.Clear();
                    // For example, with three boxes checked, unchecking one leaves 2, so the alert
                    // shows and that box is checked again.
                    chkObject.Checked = !chkObject.Checked;
                }
            }
        }

        /// <summary>
        /// Shows an alert with only an OK button. Its action, CHECK_CONFIGATION_LIST, makes onYes
        /// rebuild checkListItem.
        /// </summary>
        private void CheckValidation()
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, "Select minimum 3 configurable charts.");
            bundle.PutString(AppConstants.ACTION, AppConstants.CHECK_CONFIGATION_LIST);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            FragmentTransaction ft = FragmentManager.BeginTransaction();
            var fragment = new CustomAlertDialogFragment
            {
                Arguments = bundle,
            };
            fragment.SetTargetFragment(this, 1);
            fragment.Cancelable = false;
            fragment.Show(ft, "custom_dilog_fragment");
        }


        /// <summary>
        /// Sets each chart box from the stored IsOn flag of the row with the matching name. Unknown
        /// names are skipped, and boxes with no row keep their layout default.
        /// </summary>
        private void GetPreferenceData()
        {
            configurableCharts = new SettingManager().GetConfigChartDetails();

            if (configurableCharts != null)
            {
                foreach (var chart in configurableCharts)
                {
                    switch (chart.ChartName)
                    {
                        case "ASSIGNED (PENDING)":
                            chkAssigned.Checked = chart.IsOn ? true : false;
                            break;
                        case "ACCEPTED":
                            chkAccepted.Checked = chart.IsOn ? true : false;
                            break;
                        case "PENDING":
                            chkCompleted.Checked = chart.IsOn ? true : false;
                            break;
                        case "HOURS DOCUMENTED":
                            chkHrHour.Checked = chart.IsOn ? true : false;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the box mapped to the given chart name. Unknown names do nothing, and it never
        /// unchecks a box.
        /// </summary>
        private void CheckItems(String item)
        {

            switch (item)
            {
                case "ASSIGNED (PENDING)":
                    chkAssigned.Checked = true;
                    break;
                case "ACCEPTED":
                    chkAccepted.Checked = true;
                    break;
                case "PENDING":
                    chkCompleted.Checked = true;
                    break;
                case "HOURS DOCUMENTED":
                    chkHrHour.Checked = true;
                    break;
            }
        }


        /// <summary>
        /// Both text boxes must be non-empty, and text made only of spaces counts as filled. Then
        /// at least three of the four charts must be checked; with only two checked, the chart
        /// alert shows and the method returns false.
        /// </summary>
        private bool Validate()
        {
            if (etAppDataStorage.Text != string.Empty && etUrl.Text != string.Empty)
            {
                var dict = new Dictionary<string, bool>();
                dict.Clear();
                dict.Add("ASSIGNED (PENDING)", chkAssigned.Checked);
                dict.Add("ACCEPTED", chkAccepted.Checked);
                dict.Add("PENDING", chkCompleted.Checked);
                dict.Add("HOURS DOCUMENTED", chkHrHour.Checked);
                checkListItem.Clear();
                foreach (KeyValuePair<string, bool> entry in dict)
                {
                    if (entry.Value)
                        checkListItem.Add(entry.Key);
                }

                if (checkListItem.Count <= 2)
                {
                    CheckValidation();
                    return false;
                }

                return true;
            }
            else
            {
                // A missing storage path or URL shows a plain OK alert and stops the save.
                ShowAlertMessage("Please fill all the mandatory fields.");
                return false;
            }
        }

        /// <summary>
        /// No ACTION key is put in the bundle, and the dialog is tagged
        /// AppConstants.CUSTOM_ALERT_DIALOG instead of the shared tag.
        /// </summary>
        private void ShowAlertMessage(string msg)
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            FragmentTransaction ft = FragmentManager.BeginTransaction();
            var fragment = new CustomAlertDialogFragment
            {
                Arguments = bundle,
            };
            fragment.SetTargetFragment(this, 1);
            fragment.Cancelable = false;
            fragment.Show(ft, AppConstants.CUSTOM_ALERT_DIALOG);
        }

        /// <summary>
        /// Requires configurableCharts to have been loaded by GetPreferenceData, because a null
        /// list throws here. Rows whose names match none of the four keys are left unchanged.
        /// </summary>
        private void SetConfigationChart()
        {
            foreach (var chart in configurableCharts)
            {
                if (chart.ChartName.Equals("ASSIGNED (PENDING)"))
                {
                    chart.IsOn = chkAssigned.Checked ? true : false;
                }
                else if (chart.ChartName.Equals("ACCEPTED"))
                {
                    chart.IsOn = chkAccepted.Checked ? true : false;
                }
                else if (chart.ChartName.Equals("PENDING"))
                {
                    chart.IsOn = chkCompleted.Checked ? true : false;
                }
                else if (chart.ChartName.Equals("HOURS DOCUMENTED"))
                {
                    chart.IsOn = chkHrHour.Checked ? true : false;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Because it is async void, the thread ends at the first await
        /// and the rest continues wherever the awaited task resumes. Charts, spinner preferences
        /// and priorities are saved before the URL comparison, so they are kept whichever branch
        /// runs next.
        /// </summary>
        private async void SettingSaveMethod()
        {
                settingManager = new SettingManager();
                var GraphResult = settingManager.SetConfigChart(configurableCharts);

                // settingsInfo is a field because changeURL later adds the URL and sign-on values
                // to this same object.
                settingsInfo = new SettingsInfo();
                settingsInfo.StorageLocation = strAppDataStorage;
                settingsInfo.IsDeviceShared = isShared;
                settingsInfo.TimeInterval = timmer_val;
                settingsInfo.CompressionPercentage = compression_val;
                AppPreferences.getInstance().putInt("wolistcount", wolistcount_val);
                AppPreferences.getInstance().putString("dayofweek", dayofweek_val);
                if (lstPriority != null)
                {
                    var updatePriority = new WorkOrderManager().SetPriorities(lstPriority, userId);
                }
                // Both sides are trimmed, so a URL that differs only in surrounding spaces counts
                // as unchanged. On this path settingsInfo itself is not passed to SetSettings.
                if (objSettingInfo.URL.ToString().Trim().Equals(etUrl.Text.ToString().Trim()))
                {
                    ShowProgressBar(false);
                    IS_CANCLE_BUTTON_SELECTED = false;
                    this.Activity.RunOnUiThread(() => ShowPopUP("Settings saved successfully.", AppConstants.NONE_ACTION, IS_CANCLE_BUTTON_SELECTED));
                }
                else if (!objSettingInfo.URL.ToString().Trim().Equals(etUrl.Text.ToString().Trim()))
                {
                    {
                        var GM = new GlobalManager();
                        var login_manager = new global::TALRIVIA.BL.LoginManager();
                        // ErrorMessage carries the status: "success", the no-internet text, text
                        // containing the sign-on service address checked below, or any other
                        // error.
                        response = await login_manager.VerifyUrl(etUrl.Text.ToString().Trim());
                        AppConstants.WriteLog("\n\t--------------------------SettingFragment-------------------\nSettingSaveMethod()\nResponse: " + response.ErrorMessage);
                        errorMessages = response.ErrorMessage;
                        // A valid URL asks for confirmation with a cancel button. Yes leads to
                        // changeURL through the Change_URL action, and No leads to onNo, which
                        // restores the old URL.
                        if (response.ErrorMessage == "success")
                        {
                            IS_CANCLE_BUTTON_SELECTED = true;
                            SingleSignOn = false;
                            ShowProgressBar(false);
                            this.Activity.RunOnUiThread(() => ShowPopUP("Changing web service url will flush login user data.", AppConstants.Change_URL, IS_CANCLE_BUTTON_SELECTED));
                        }
                        else if (response.ErrorMessage == "No internet connection to Re-sync the data.")
                        {
                            // On the no-internet and other-error paths, the error text is shown,
                            // and the settings object without a new URL is still written.
                            this.Activity.RunOnUiThread(() =>
                            {
                                ShowInvalidAlertMessage();
                            });

                            ShowProgressBar(false);
                                var result = settingManager.SetSettings(settingsInfo);
                        }
                        else if (response.ErrorMessage.Contains("https://www.cloud-service.example"))
                        {
                            // A sign-on address skips the confirmation and calls changeURL
                            // directly. SingleSignOn later makes DownloadData open the sign-on
                            // login.
                            SingleSignOn = true;
                            ShowProgressBar(false);
                            IS_CANCLE_BUTTON_SELECTED = true;
                            this.Activity.RunOnUiThread(() => changeURL());
                        }
                        else
                        {
                            this.Activity.RunOnUiThread(() =>
                            {
                                ShowInvalidAlertMessage();
                            });

                            ShowProgressBar(false);
                                var result = settingManager.SetSettings(settingsInfo);
                        }
                    }

                }
        }
        /// <summary>
        /// The parameter has the same name as the field it is passed from, so inside this method it
        /// hides that field.
        /// </summary>
        private void ShowPopUP(string name, string action, bool IS_CANCLE_BUTTON_SELECTED)
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, name);
            bundle.PutString(AppConstants.ACTION, action);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, IS_CANCLE_BUTTON_SELECTED);

            FragmentTransaction ft = FragmentManager.BeginTransaction();
            var fragment = new CustomAlertDialogFragment
            {
                Arguments = bundle,
            };
            fragment.SetTargetFragment(this, 1);
            fragment.Cancelable = false;
            fragment.Show(ft, "custom_dilog_fragment");
        }
        /// <summary>
        /// Uses the activity variant of the alert without a target fragment, and takes its title
        /// from errorMessages.
        /// </summary>
        private void ShowInvalidAlertMessage()
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, errorMessages);
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            FragmentTransaction ft = FragmentManager.BeginTransaction();
            var fragment = new CustomAlertDialogFragmentForActivity
            {
                Arguments = bundle,
            };
            fragment.Show(ft, "custom_dilog_fragment_for_activity");
        }

        /// <summary>
        /// Switches to the UI thread, so the worker and async paths can call it. A 100 ms fade runs
        /// while NotTouchable blocks touches on the whole window. Any exception, such as a null
        /// Activity after the fragment detaches, is swallowed.
        /// </summary>
        public void ShowProgressBar(bool show)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    if (show)
                    {
                        isShowingDialog = true;
                        inAnimation = new AlphaAnimation(0f, 1f);
                        inAnimation.Duration = 100;
                        progressBarHolder.Animation = inAnimation;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        // Disabling touch to add transition overlay..
                        Activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        outAnimation = new AlphaAnimation(1f, 0f);
                        outAnimation.Duration = 100;
                        progressBarHolder.Animation = outAnimation;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        // Removing transition overlay...
                        Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });
            }
            catch (System.Exception e)
            {

            }
        }


        public async void onYes(string action, string subAction, int pos)
        {
            // For the password prompt, subAction is the text typed in the dialog.
            if (action == AppConstants.PASSWORD_ACTION)
            {
                if (subAction == null || subAction == string.Empty)
                {
                    Toast.MakeText(Activity, AppConstants.ENTER_PASSWORD, ToastLength.Long).Show();
                }
                else
                {
                    settingManager = new SettingManager();
                    EmployeeInfo empInfo = settingManager.GetEmployeeDetails();
                    if (empInfo != null)
                    {
                        // Compares the entry with the stored password after
                        // Constants.DecodeFrom64. A match enables the URL box, and any other text
                        // shows the wrong-password note.
                        String password = Constants.DecodeFrom64(empInfo.Password.ToString().Trim());
                        if (subAction.Equals(password))
                        {
                            etUrl.Enabled = true;
                            isUrlEnabled = true;
                        }

                        else if (subAction != password)
                        {
                            tvPassword.Visibility = ViewStates.Visible;
                        }

                    }
                }
            }
            else if (action == "None")
            {
                // For the "None" action, it rebuilds the settings from the stored URL record and
                // the current controls, writes them, and returns to the profile screen. Nothing is
                // written when no URL record exists.
                var savedSettings = new GlobalManager().GetWebURLObjFromDB();
                if (savedSettings != null)
                {
                    var settingsInfos = new SettingsInfo();
                    settingsInfos.StorageLocation = strAppDataStorage;
                    settingsInfos.AdfsURL = savedSettings.AdfsURL.Trim();
                    settingsInfos.SingleSignOn = savedSettings.SingleSignOn;
                    settingsInfos.URL = savedSettings.URL != null ? savedSettings.URL.Trim() : string.Empty;
                    settingsInfos.IsDeviceShared = cbMarkShared.Checked;
                    settingsInfos.TimeInterval = timmer_val;
                    settingsInfos.CompressionPercentage = compression_val;
                    var result = settingManager.SetSettings(settingsInfos);
                ProfileFragment profileFragment = new ProfileFragment();
                ((MainActivity)Activity).LoadFragmentManager(profileFragment, false);

            }
            }
            else if (action == AppConstants.CHECK_CONFIGATION_LIST)
            {
                // After the chart alert closes, the list is rebuilt from the boxes as they are
                // now.
                checkListItem.Clear();
                CheckCount(null);
            }
            else if (action == AppConstants.Change_URL)
            {
                changeURL();
            }
            else if (action == AppConstants.SHOW_INCOMPLETEACTION_ACTION)
            {
            }
        }

        /// <summary>
        /// Writes the new URL and sign-on choice, then uploads pending data with the stored login
        /// details. Items that failed to sync are reported, and the upload status decides whether
        /// DownloadData runs or an error popup is shown.
        /// </summary>
        private async void changeURL()
        {
            globalManager = new GlobalManager();

            // A response containing the sign-on service address turns sign-on on and saves that
            // response as AdfsURL. Any other response clears both.
            if (response.ErrorMessage.Contains("https://www.cloud-service.example"))
            {
                settingsInfo.AdfsURL = response.ErrorMessage.Trim();
                settingsInfo.SingleSignOn = true;
            }
            else
            {
                settingsInfo.AdfsURL = string.Empty;
                settingsInfo.SingleSignOn = false;
            }
            settingsInfo.URL = etUrl.Text != null ? etUrl.Text.ToString().Trim() : etUrl.Text.ToString().Trim();
            var result = settingManager.SetSettings(settingsInfo);

            //Start flush after save.....
            var login_param = new LoginParameter();
            EmpId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

            string DeviceMac = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
            string LoginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
            var emp_info = new ProfileManager().GetEmployeeInfo(EmpId);

            login_param.UserName = emp_info.UserName;
            login_param.DeviceMac = DeviceMac;
            login_param.EmployeeID = EmpId;
            login_param.UserHostAddress = "local";
            login_param.LoginToken = LoginToken;
            ShowProgressBar(true);
            // The tuple is read as a list of failed equipment in Item1, a list of failed work
            // orders in Item2, and an upload status string in Item3.
            var responses_new = await new GlobalManager().UploadData(login_param);
            if (responses_new.Item1 != null && responses_new.Item1.Count > 0 || (responses_new.Item2 != null && responses_new.Item2.Count > 0))
            {
                if (responses_new.Item1 != null && responses_new.Item1.Count > 0)
                {
                    // Each failed name is added on its own line under its heading, then support
                    // contact text is appended.
                    var equipment = "Folowing equipments failed to sync:\n";
                    responses_new.Item1.ForEach(c => { equipment = equipment + c + "\n"; });
                    displayMessage = displayMessage + equipment;
                }
                if (responses_new.Item2 != null && responses_new.Item2.Count > 0)
                {

                    var workorder = "Folowing work order failed to sync:\n";
                    responses_new.Item2.ForEach(c => { workorder = workorder + c + "\n"; });
                    displayMessage = displayMessage + workorder;
                }
                displayMessage = displayMessage + "Please delete some attachment, or reduce the quality of an image and try again, else you can contact our support team through email at support@helpdesk.example";


                ShowProgressBar(false);
                ShowProgressBar(false);
                IS_CANCLE_BUTTON_SELECTED = false;
                ShowPopUP(displayMessage, AppConstants.SHOW_INCOMPLETEACTION_ACTION, IS_CANCLE_BUTTON_SELECTED);
            }
            // A null status is treated as empty, which falls through to the generic upload error.
            responses_new.Item3 = responses_new.Item3 ?? string.Empty;
            // "success" and "Not Found" both lead on to clearing data and logging in again. Other
            // statuses show a message and keep the session.
            if (responses_new.Item3.Trim().Equals("success") || responses_new.Item3.Trim().Equals("Not Found"))
            {
                DownloadData();
            }
            else if (responses_new.Item3.Trim().Equals("No internet connection to Re-sync the data."))
            {
                ShowProgressBar(false);
                IS_CANCLE_BUTTON_SELECTED = false;
                ShowPopUP("No internet connection.", AppConstants.NONE_ACTION, IS_CANCLE_BUTTON_SELECTED);
            }
            else if(responses_new.Item3.Trim().Equals("Internal server error."))
            {
                ShowProgressBar(false);
                IS_CANCLE_BUTTON_SELECTED = false;
                ShowPopUP("Internal server error.", AppConstants.NONE_ACTION, IS_CANCLE_BUTTON_SELECTED);
            }
            else
            {
                ShowProgressBar(false);
                IS_CANCLE_BUTTON_SELECTED = false;
                ShowPopUP("Error occurred while uploading data.", AppConstants.NONE_ACTION, IS_CANCLE_BUTTON_SELECTED);
            }

        }

        IList<string> sortWorkOrderListItem;
        private void DownloadData()
        {
            // Keeps the work-order sort list through the full preference wipe by reading it,
            // clearing everything, and writing it back. With no stored list, the JSON text "null"
            // is written back.
            var objString = AppPreferences.getInstance().getString(AppConstants.SORT_WORKORDER_LIST);
            if (objString != null)
            {
                sortWorkOrderListItem = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<string>>(objString);
            }
            AppPreferences.getInstance().clear();
            string serializedPersons = Newtonsoft.Json.JsonConvert.SerializeObject(sortWorkOrderListItem);
            AppPreferences.getInstance().putString(AppConstants.SORT_WORKORDER_LIST, serializedPersons);
            ShowProgressBar(true);
            // Flushing runs in step between the overlay calls, so the overlay only shows for its
            // own duration.
            new GlobalManager().FlushLoginData();
            ShowProgressBar(false);
            // A login screen opens only when a stored URL record exists. SingleSignOn chooses
            // between the plain login and the sign-on login, which receives the trimmed response
            // as its address.
            var savedSettings = new GlobalManager().GetWebURLObjFromDB();
            if (savedSettings != null)
            {
                //Move to login activity...
                if (!SingleSignOn)
                {
                    var intent = new Intent(Activity, typeof(Login));
                    StartActivity(intent);
                }

                else if (SingleSignOn)
                {
                    var intent = new Intent(Android.App.Application.Context, typeof(LoginADFSActivity));
                    intent.PutExtra("Fragment", AppConstants.LOGIN_ADFS);
                    intent.PutExtra(AppConstants.ADFS_URL, response.ErrorMessage.Trim());
                    StartActivity(intent);
                }
            }
        }
        /// <summary>
        /// Declining a URL change puts the stored URL back into the box. No for any other action
        /// does nothing.
        /// </summary>
        public void onNo(string action, string subAction)
        {
            if (action == AppConstants.Change_URL)
            {
                etUrl.Text = objSettingInfo.URL.Trim();
            }
        }

        /// <summary>
        /// Returning true consumes the long press, so no click event follows it.
        /// </summary>
        public bool OnLongClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btn_setting_cancel:
                    ShowToolTip(v, (int)GravityFlags.Top, "Cancel");
                    break;
                case Resource.Id.btn_settings_save:
                    ShowToolTip(v, (int)GravityFlags.Top, "Save");
                    break;

            }
            return true;
        }
        /// <summary>
        /// Shows the tooltip above the button for two seconds, then dismisses it. The await frees
        /// the UI thread during the wait.
        /// </summary>
        private async void ShowToolTip(View v, int top, string text)
        {
            ImageButton btn = (ImageButton)v;
            Com.Tooltip.Tooltip toolTip = new Com.Tooltip.Tooltip.Builder(btn).SetText(text).SetDismissOnClick(true).SetCornerRadius(8f).SetGravity(top).SetCancelable(true).SetTextColor(Color.ParseColor("#FFFFFF")).SetBackgroundColor(Color.ParseColor("#009D7F")).Show();
            await System.Threading.Tasks.Task.Delay(2000);
            toolTip.Dismiss();
            toolTip.Dismiss();
        }
        /// <summary>
        /// Back presses sent to this fragment do nothing.
        /// </summary>
        public void backPressed()
        {
        }
    }
}
