/*
 * Builds the home dashboard from per-status work-order statistics. It reads the selected service
 * area and employee id from preferences, fills two fixed rows plus either one or two more
 * label/count/total/progress rows, and sends taps on counts or totals into a shared filter object
 * before calling a common navigation step. A search box and three radio buttons build a search
 * filter the same way. While the view is created, it may also copy the local database into a
 * timestamped zip under external storage and keep the number of zips bounded. OnCreateView fixes
 * the call order, because InitView must set every widget field before any other step reads one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using SortBy = TALRIVIA.ViewModel.SortBy;
using SearchBy = TALRIVIA.ViewModel.SearchBy;
using Java.IO;
using Java.Nio.Channels;
using TALRIVIA.BL;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Implements IYesAlertNoListener so that dialogs shown with SetTargetFragment(this, 1) can
    /// call back into onYes and onNo, which are both empty here.
    /// </summary>
    public class HomeFragment : Fragment, IYesAlertNoListener
    {
        /// <summary>
        /// Tracks whether the full-screen progress overlay is up. It is written to the bundle in
        /// OnSaveInstanceState and read back in OnCreateView, so a recreated view shows the overlay
        /// again.
        /// </summary>
        private bool isShowingDialog;
        /// <summary>
        /// Holds the overlay text restored into tvProgressText. In this class it is only assigned
        /// from the saved bundle.
        /// </summary>
        private string strLoadingMsg = string.Empty;
        private AlphaAnimation inAnimation;
        private AlphaAnimation outAnimation;
        /// <summary>
        /// For each row N, lblprogressN holds the status label, progressvalueN the count and
        /// progresstotalvalueN "/" plus the total. Rows 1 and 2 are filled for any non-empty
        /// result, row 3 only for three statistics, and rows 4 and 5 only for four.
        /// </summary>
        private TextView txtTitleToolbar,  txtBtnGo, progressvalue1 , progresstotalvalue1, progressvalue2, progresstotalvalue2,
            progressvalue3 , progressvalue4,progressvalue5,progresstotalvalue3 , progresstotalvalue4,progresstotalvalue5, serviceArea,lblprogress1,lblprogress2,lblprogress3,lblprogress4,lblprogress5,username1;
        private EditText etSearchBox;
        private TextView tvProgressText;
        private Activity activity;
        public string ServiceArea { get; private set; }
        public int ServiceAreaId { get; private set; }
        /// <summary>
        /// Taken from the host activity's layout, not from the fragment's own view.
        /// </summary>
        public Android.Support.V7.Widget.Toolbar toolbar;
        private RelativeLayout rlAssigned, rlCompleted, rlAccepted;
        private RadioButton rbWoNumber, rbControlNumber, rbAssetNumber;
        private RadioGroup rgNumbers;
        private FrameLayout progressBarHolder;
        /// <summary>
        /// One shared, mutable filter. Each tap handler overwrites only some of its fields, so
        /// values such as SearchPattern and PatternBy set by Go are still present when a count is
        /// tapped afterwards.
        /// </summary>
        private VMFilterCriteriaParselable filterCriteria;
        private ProgressBar progress1,progress2,progress3,progress4,progress5;
        private Context mContext;
        /// <summary>
        /// Used as Max and SecondaryProgress for every bar when the first statistic's total is
        /// zero. For example, a count of 5 then fills 5 of 100.
        /// </summary>
        private int defaultCount = 100;
        private string strBarcode = string.Empty;
        string controlID;
        string fragment = string.Empty;
        LinearLayout dynamic_ll, normal_ll;
        /// <summary>
        /// Backup state shared between CreateBackUpDirectory, CreateBackUP and
        /// copyAppDbToDownloadFolder. pathToNewFolder is the backup root and pathToSubFolder is a
        /// temporary folder that is zipped and then deleted.
        /// </summary>
        int is24HourCompleted;
        int backupFolderCount;
        /// <summary>
        /// First set to the temporary subfolder in copyAppDbToDownloadFolder, then replaced by the
        /// final zip path in CreateBackUP.
        /// </summary>
        string destExact;
        string pathToSubFolder;
        string destPath;
        string pathToNewFolder;
        /// <summary>
        /// RetainInstance keeps this fragment object across configuration changes, so its fields
        /// survive. SetHasOptionsMenu is what makes the framework call OnCreateOptionsMenu.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetHasOptionsMenu(true);
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.homeFragmentLayout, container, false);
            // The toolbar title and user name live in the activity layout, so they are found
            // through Activity rather than through view.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            username1 = Activity.FindViewById<TextView>(Resource.Id.username);
            username1.Visibility = ViewStates.Visible;
            txtTitleToolbar.Text = "Home";



            activity = Activity;
            toolbar = Activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // InitView must run before checkboxbox and ClickEvents, and before the data loaders,
            // because all of them dereference widget fields it assigns.
            InitView(view);
            checkboxbox();
            ClickEvents();


         
            // A new filter is created on every view creation, so criteria from an earlier view are
            // dropped even though the instance itself is retained.
            filterCriteria = new VMFilterCriteriaParselable();
            // GetSelectedServiceArea sets ServiceAreaId, which GetWorkOrderData then passes to the
            // statistics query, so this order matters.
            GetSelectedServiceArea();
            GetIntentData();
            GetWorkOrderData();
            // Runs the backup check directly inside view creation, before the saved overlay state
            // is restored.
            getDatabaseBackup();
            // Only a recreated view has a bundle. If the overlay was visible before, it is shown
            // again with the saved message.
            if (savedInstanceState != null)
            {
                isShowingDialog = savedInstanceState.GetBoolean("IS_SHOWING_DIALOG", false);
                strLoadingMsg = savedInstanceState.GetString("LoadingStatus");
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                    // The text update is posted to the UI thread, the same way ShowProgressBar
                    // posts its own changes.
                    Activity.RunOnUiThread(() => tvProgressText.Text = strLoadingMsg);
                }
            }
            // Passes the application context to the preferences helper instead of the activity.
            this.mContext = Application.Context;
            global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance(mContext);
            return view;
        }

        /// <summary>
        /// Creates a backup only when CheckDummyDataInsert returns a nonzero value. Zero skips the
        /// backup entirely.
        /// </summary>
        private void getDatabaseBackup()
        {
            GlobalManager globalManager = new GlobalManager();
            if (globalManager.CheckDummyDataInsert() != 0)
            {
                CreateBackUpDirectory();
            }

        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {

            // Clears items left by the activity or earlier fragments so that only this fragment's
            // menu resource appears.
            menu.Clear();
            inflater.Inflate(Resource.Menu.settings_home_profile_icon, menu);
            base.OnCreateOptionsMenu(menu, inflater);

        }
        /// <summary>
        /// Returns true for the three handled ids to consume the event. Any other id returns false
        /// so another handler can process it.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            switch (itemId)
            {

                // Each case casts the host to MainActivity, so this fragment assumes it is hosted
                // by that activity.
                case Resource.Id.actionLogout:
                    ((MainActivity)Activity).LogoutUser();
                    return true;
                case Resource.Id.actionSync:
                    ((MainActivity)Activity).HomeSync("Home");
                    return true;
                case Resource.Id.profileFragment:
                    // Opens the profile screen through the host's fragment loader with false as
                    // the second argument.
                    var settingsFragment = new ProfileFragment();
                    ((MainActivity)Activity).LoadFragmentManager(settingsFragment,false);
                    return true;

                default:
                    return false;
            }
        }
        /// <summary>
        /// Saves the overlay flag and message under the same keys that OnCreateView reads back.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("IS_SHOWING_DIALOG", isShowingDialog);
            outState.PutString("LoadingStatus", strLoadingMsg);
            base.OnSaveInstanceState(outState);
        }
        /// <summary>
        /// Count views filter by their row's status, total views go through SetAllPatternCriteria,
        /// and the radio buttons change the search keyboard.
        /// </summary>
        private void ClickEvents()
        {
            progressvalue1.Click += Progressvalue1_Click;
            progressvalue2.Click += Progressvalue2_Click;
            progressvalue3.Click += Progressvalue3_Click;
            progressvalue4.Click += Progressvalue4_Click;
            progressvalue5.Click += Progressvalue5_Click;
            progresstotalvalue1.Click += Progresstotalvalue1_Click;
            progresstotalvalue2.Click += Progresstotalvalue2_Click;
            progresstotalvalue3.Click += Progresstotalvalue3_Click;
            progresstotalvalue4.Click += Progresstotalvalue4_Click;
            progresstotalvalue5.Click += Progresstotalvalue5_Click;
          
            txtBtnGo.Click += TxtBtnGo_Click;

            rbWoNumber.Click += RbWoNumber_Click;
            rbControlNumber.Click += RbControlNumber_Click;
            rbAssetNumber.Click += RbAssetNumber_Click;

        }
        /// <summary>
        /// Dispatches on the current label text, so its behavior follows whatever text
        /// GetWorkOrderData or SetDynamicLabels last placed in lblprogress5. "HOURS DOCUMENTED" or
        /// any unlisted text does nothing.
        /// </summary>
        private void Progresstotalvalue5_Click(object sender, EventArgs e)
        {
            var progresslabel5 = lblprogress5.Text;
            switch (progresslabel5)
            {
                case "ASSIGNED (PENDING)":
                    SetAllPatternCriteria("ASSIGNED (PENDING)");
                    break;
                case "ACCEPTED":
                    SetAllPatternCriteria("ACCEPTED");
                    break;
                case "PENDING":
                    SetAllPatternCriteria("PENDING");
                    break;
                case "HOURS DOCUMENTED":
                    break;

            }
        }
         /// <summary>
         /// Resets ServiceAreaId to the dashboard selection, then maps the label to a sort:
         /// "PENDING" maps to SortBy.Completed, and "HOURS DOCUMENTED" opens the hours dialog
         /// instead of navigating.
         /// </summary>
         private void Progressvalue5_Click(object sender, EventArgs e)
        {
            filterCriteria.ServiceAreaId = ServiceAreaId;
            var progresslabel5 = lblprogress5.Text;

            switch (progresslabel5)
            {
                case "ASSIGNED (PENDING)":
                    filterCriteria.SortedBy = SortBy.Assigned;

                    GoToWorkOrderList();

                    break;
                case "ACCEPTED":
                    filterCriteria.SortedBy = SortBy.Accepted;

                    GoToWorkOrderList();
                    break;
                case "PENDING":
                    filterCriteria.SortedBy = SortBy.Completed;

                    GoToWorkOrderList();
                    break;
                case "HOURS DOCUMENTED":
                    ShowHourPopUp();
                    break;
            }

        }
         /// <summary>
         /// Same dispatch as the row 5 total handler, read from lblprogress4.
         /// </summary>
         private void Progresstotalvalue4_Click(object sender, EventArgs e)
        {
            var progresslabel4 = lblprogress4.Text;
            switch (progresslabel4)
            {
                case "ASSIGNED (PENDING)":
                    SetAllPatternCriteria("ASSIGNED (PENDING)");
                    break;
                case "ACCEPTED":
                    SetAllPatternCriteria("ACCEPTED");
                    break;
                case "PENDING":
                    SetAllPatternCriteria("PENDING");
                    break;
                case "HOURS DOCUMENTED":
                    break;

            }
        }
         /// <summary>
         /// Same mapping as the row 5 count handler, read from lblprogress4, which holds the third
         /// statistic when there are four.
         /// </summary>
         private void Progressvalue4_Click(object sender, EventArgs e)
        {
            filterCriteria.ServiceAreaId = ServiceAreaId;
            var progresslabel4= lblprogress4.Text;

            switch (progresslabel4)
            {
                case "ASSIGNED (PENDING)":
                    filterCriteria.SortedBy = SortBy.Assigned;

                    GoToWorkOrderList();

                    break;
                case "ACCEPTED":
                    filterCriteria.SortedBy = SortBy.Accepted;

                    GoToWorkOrderList();
                    break;
                case "PENDING":
                    filterCriteria.SortedBy = SortBy.Completed;

                    GoToWorkOrderList();
                    break;
                case "HOURS DOCUMENTED":
                    ShowHourPopUp();
                    break;
            }

        }


        /// <summary>
        /// Switches to a plain text keyboard so control-number searches can contain letters.
        /// Existing text is kept.
        /// </summary>
        private void RbControlNumber_Click(object sender, EventArgs e)
        {
            if (rbControlNumber.Checked)
            {
                etSearchBox.InputType = InputTypes.ClassText;
            }
        }

        /// <summary>
        /// Same as the control-number case: plain text input, and the current text is not touched.
        /// </summary>
        private void RbAssetNumber_Click(object sender, EventArgs e)
        {
            if (rbAssetNumber.Checked)
            {
                etSearchBox.InputType = InputTypes.ClassText;
            }
        }

        /// <summary>
        /// Switches to a signed numeric keyboard. Existing text is kept only if it matches
        /// ^[-|+]?[0-9]*$, which allows one leading '-', '|' or '+' and then digits: "-42" and ""
        /// stay, while "AB12" is cleared.
        /// </summary>
        private void RbWoNumber_Click(object sender, EventArgs e)
        {
            if (rbWoNumber.Checked)
            {
                etSearchBox.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned;

                if(!Regex.IsMatch(etSearchBox.Text.Trim(), @"^[-|+]?[0-9]*$")){
                    etSearchBox.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// Row 1 count handler, with the same status-to-sort mapping as the other count handlers.
        /// </summary>
        private void Progressvalue1_Click(object sender, EventArgs e)
        {
            filterCriteria.ServiceAreaId = ServiceAreaId;
            var progresslabel1 = lblprogress1.Text;

            switch (progresslabel1)
            {
                case "ASSIGNED (PENDING)":
                    filterCriteria.SortedBy = SortBy.Assigned;

                    GoToWorkOrderList();

                    break;
                case "ACCEPTED":
                    filterCriteria.SortedBy = SortBy.Accepted;

                    GoToWorkOrderList();
                    break;
                case "PENDING":
                    filterCriteria.SortedBy = SortBy.Completed;

                    GoToWorkOrderList();
                    break;
                case "HOURS DOCUMENTED":
                    ShowHourPopUp();
                    break;
            }

        }
        /// <summary>
        /// Row 2 count handler. Row 2 always holds the second statistic.
        /// </summary>
        private void Progressvalue2_Click(object sender, EventArgs e)
        {
            filterCriteria.ServiceAreaId = ServiceAreaId;
            var progresslabel2 = lblprogress2.Text;

            switch (progresslabel2)
            {
                case "ASSIGNED (PENDING)":
                    filterCriteria.SortedBy = SortBy.Assigned;

                    GoToWorkOrderList();

                    break;
                case "ACCEPTED":
                    filterCriteria.SortedBy = SortBy.Accepted;

                    GoToWorkOrderList();
                    break;
                case "PENDING":
                    filterCriteria.SortedBy = SortBy.Completed;

                    GoToWorkOrderList();
                    break;
                case "HOURS DOCUMENTED":
                    ShowHourPopUp();
                    break;
            }

        }
        /// <summary>
        /// Row 3 count handler. Row 3 is filled only when there are exactly three statistics.
        /// </summary>
        private void Progressvalue3_Click(object sender, EventArgs e)
        {
            filterCriteria.ServiceAreaId = ServiceAreaId;
            var progresslabel3 = lblprogress3.Text;
            switch (progresslabel3)
            {
                case "ASSIGNED (PENDING)":
                    filterCriteria.SortedBy = SortBy.Assigned;
                    
                    GoToWorkOrderList();
                    
                    break;
                case "ACCEPTED":
                    filterCriteria.SortedBy = SortBy.Accepted;
                    
                    GoToWorkOrderList();
                    break;
                case "PENDING":
                    filterCriteria.SortedBy = SortBy.Completed;

                    GoToWorkOrderList();
                    break;
                case "HOURS DOCUMENTED":
                    ShowHourPopUp();
                    break;
            }

        }
        /// <summary>
        /// Row 3 total handler. It passes the label to SetAllPatternCriteria and does nothing for
        /// "HOURS DOCUMENTED".
        /// </summary>
        private void Progresstotalvalue3_Click(object sender, EventArgs e)
        {
            var progresslabel3 = lblprogress3.Text;
            switch (progresslabel3)
            {
                case "ASSIGNED (PENDING)":
                    SetAllPatternCriteria("ASSIGNED (PENDING)");
                    break;
                case "ACCEPTED":
                    SetAllPatternCriteria("ACCEPTED");
                    break;
                case "PENDING":
                    SetAllPatternCriteria("PENDING");
                    break;
                case "HOURS DOCUMENTED":
                    break;

            }
        }
        /// <summary>
        /// Row 2 total handler, using the same dispatch as the other total handlers.
        /// </summary>
        private void Progresstotalvalue2_Click(object sender, EventArgs e)
        {
            var progresslabel2 = lblprogress2.Text;
            switch (progresslabel2)
            {
                case "ASSIGNED (PENDING)":
                    SetAllPatternCriteria("ASSIGNED (PENDING)");
                    break;
                case "ACCEPTED":
                    SetAllPatternCriteria("ACCEPTED");
                    break;
                case "PENDING":
                    SetAllPatternCriteria("PENDING");
                    break;
                case "HOURS DOCUMENTED":
                    break;

            }
        }
        /// <summary>
        /// Row 1 total handler, using the same dispatch as the other total handlers.
        /// </summary>
        private void Progresstotalvalue1_Click(object sender, EventArgs e)
        {
            var progresslabel1 = lblprogress1.Text;
            switch (progresslabel1)
            {
                
                case "ASSIGNED (PENDING)":
                    SetAllPatternCriteria("ASSIGNED (PENDING)");
                    break;
                case "ACCEPTED":
                    SetAllPatternCriteria("ACCEPTED");
                    break;
                case "PENDING":
                    SetAllPatternCriteria("PENDING");
                    break;
                case "HOURS DOCUMENTED":
                    break;

            }
        }

        /// <summary>
        /// Uses a different mapping from the count handlers: "ASSIGNED (PENDING)" maps to
        /// Completed, and "ACCEPTED" and "PENDING" map to Closed. For example, tapping "/12" beside
        /// ACCEPTED sorts by Closed. An unlisted value leaves SortedBy as it was but still
        /// navigates.
        /// </summary>
        public void SetAllPatternCriteria(string sortedbyValue)
        {
            filterCriteria.ServiceAreaId = ServiceAreaId;
            switch (sortedbyValue)
            {
                case "ASSIGNED (PENDING)":
                    filterCriteria.SortedBy = SortBy.Completed;


                    break;
                case "ACCEPTED":
                    filterCriteria.SortedBy = SortBy.Closed;


                    break;
                case "PENDING":
                    filterCriteria.SortedBy = SortBy.Closed;

                    break;


            }
            GoToWorkOrderList();
        }
        //Show All Workorder record
        private void TxtBtnGo_Click(object sender, EventArgs e)
        {
            ((MainActivity)Activity).HideSoftKeyboard();
            // Search results are not tied to a status. ServiceAreaId is set to 0 below, so the
            // search ignores the dashboard's area, until the next count tap restores it.
            filterCriteria.SortedBy = SortBy.All;


            // The work-order text is tested untrimmed, so " 42" fails the pattern and produces an
            // empty SearchPattern. Control and asset text are trimmed instead.
            if (rbWoNumber.Checked)
            {
                if (Regex.IsMatch(etSearchBox.Text, @"^[-|+]?[0-9]*$")){
                    filterCriteria.SearchPattern = etSearchBox.Text;
                }
                else
                {
                    filterCriteria.SearchPattern = string.Empty;
                }
               

            }
            else if (rbControlNumber.Checked)
            {
                filterCriteria.SearchPattern = etSearchBox.Text.Trim();
            }
            else if (rbAssetNumber.Checked)
            {

                filterCriteria.SearchPattern = etSearchBox.Text.Trim();
            }
            filterCriteria.ServiceAreaId = 0;
            // If no radio button is checked, PatternBy falls through to AssetNumber. SearchPattern
            // then keeps whatever value it had before.
            if (rbWoNumber.Checked)
            {
                filterCriteria.PatternBy = (int)PatternBy.WoNumber;
            }
            else if (rbControlNumber.Checked)
            {
                filterCriteria.PatternBy = (int)PatternBy.ControlNumber;
            }
            else
            {
                filterCriteria.PatternBy = (int)PatternBy.AssetNumber;
            }
            GoToWorkOrderList();
        }

        private void EtSearchBox_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (e.Text.ToString().Equals(@"^[-|+]?[0-9]*$")){
                etSearchBox.Text = e.Text.ToString();
                filterCriteria.SearchPattern = etSearchBox.Text;
            }
        }

        /// <summary>
        /// Sets the initial keyboard type from whichever radio button the layout starts with
        /// checked. If none is checked, the input type is left unchanged.
        /// </summary>
        private void checkboxbox()
        {
            if (rbWoNumber.Checked)
            {
                etSearchBox.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
            }
            else if (rbControlNumber.Checked)
            {
                etSearchBox.InputType = InputTypes.ClassText;

            }
            else if (rbAssetNumber.Checked)
            {
                etSearchBox.InputType = InputTypes.ClassText;

            }
        }

        //Alert
        private void ShowHourPopUp()
        {
            // Shows the hours dialog with an empty argument bundle, targeted back at this fragment
            // so it can call its listener methods.
            var ft = FragmentManager.BeginTransaction();
            HRHoursDialogFragment d = new HRHoursDialogFragment();
            Bundle bundle = new Bundle();
            d.Arguments = bundle;
            d.SetTargetFragment(this, 1);
            d.Show(ft, "wo_decline_button_control");
        }

        /// <summary>
        /// Every navigation path in this class ends here, and this method only shows a short toast
        /// using the host activity as context.
        /// </summary>
        private void GoToWorkOrderList()
        {
            Toast.MakeText(((MainActivity)Activity),"Not Found!.Activity Removed.",ToastLength.Short).Show();
        }

        /// <summary>
        /// Loads the user name and statistics and lays out the rows. Note that
        /// filterCriteria.ServiceAreaId comes from the SettingManager area, while the query uses
        /// the ServiceAreaId property read from preferences.
        /// </summary>
        private void GetWorkOrderData()
        {
            // The engineer id comes from preferences and is stored on the filter, which is then
            // used as the query argument.
            filterCriteria.AssignEngineerId = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

            EmployeeInfo profileInfo = AppConstants.GetProfileDetails();
            if (profileInfo != null)
            {
                // A null first name is shown as an empty string, and a null profile leaves the
                // text unchanged.
                username1.Text = profileInfo.FirstName == null ? string.Empty : profileInfo.FirstName.Trim();
            }

            Areas areaModel = new SettingManager().GetSelectedArea();

            if (areaModel != null)
                filterCriteria.ServiceAreaId = areaModel.Id;

            // Each returned item carries a label name, a count and a total. Its position in the
            // list decides which row it fills.
            List<VMWorkOrderStatistics> values = new WorkOrderManager().GetWorkOrderStatistics(filterCriteria.AssignEngineerId,ServiceAreaId);

            // The logged query text comes from a separate new WorkOrderManager instance, not from
            // the one that ran the query.
            AppConstants.WriteLog("\n\t-------------------------HomeFragment----------------\n" +
                "GetWorkOrderData()\n " +
                "Querry :" + new WorkOrderManager().GetPrintString());


            // Writes one log entry per statistic with its index, label name and total count.
            for (int i = 0; i < values.Count(); i++)
            {
                AppConstants.WriteLog("\n\t-------------------------HomeFragment----------------\n" +
               "GetWorkOrderData()\n Data :" +
               i.ToString() + ":" + values[i].LabelName + "\t" + values[i].LabelTotalCount.ToString());
            }



            // Four statistics show dynamic_ll (rows 4 and 5), three show normal_ll (row 3), and
            // any other count hides both. Counts above 1000 display as "1K+": 1500 shows "1K+",
            // but exactly 1000 shows "1000".
            if(values!= null && values.Count != 0)
            {
                dynamic_ll.Visibility = values.Count == 4 ? ViewStates.Visible : ViewStates.Gone;
                normal_ll.Visibility = values.Count == 3 ? ViewStates.Visible : ViewStates.Gone;
                lblprogress1.Text = values[0].LabelName;
                string labelCount1 = values[0].LabelCount > 1000 ? "1K+" : values[0].LabelCount.ToString();
                progressvalue1.Text = labelCount1;
                string totlalcount1 = values[0].LabelTotalCount > 1000 ? "1K+" : values[0].LabelTotalCount.ToString();
                progresstotalvalue1.Text = "/" + totlalcount1.ToString();

                lblprogress2.Text = values[1].LabelName;
                string labelCount2 = values[1].LabelCount > 1000 ? "1K+" : values[1].LabelCount.ToString();
                progressvalue2.Text = labelCount2.ToString();
                string totlalcount2 = values[1].LabelTotalCount > 1000 ? "1K+" : values[1].LabelTotalCount.ToString();
                progresstotalvalue2.Text = "/"+totlalcount2.ToString();
                
                // With four statistics, the third fills row 4 and the fourth fills row 5, and row
                // 3 is left as it was. Any count other than three or four fills only rows 1 and 2.
                switch(values.Count){
                    case 3:
                        lblprogress3.Text = values[2].LabelName;
                        string labelCount3 = values[2].LabelCount > 1000 ? "1K+" : values[2].LabelCount.ToString();
                        progressvalue3.Text = labelCount3.ToString();
                        string totlalcount3 = values[2].LabelTotalCount > 1000 ? "1K+" : values[2].LabelTotalCount.ToString();
                        progresstotalvalue3.Text = "/"+totlalcount3.ToString();
    
                        break;
                    case 4:
                        lblprogress4.Text = values[2].LabelName;
                        string labelCount4 = values[2].LabelCount > 1000 ? "1K+" : values[2].LabelCount.ToString();
                        progressvalue4.Text = labelCount4.ToString();
                        string totlalcount4 = values[2].LabelTotalCount > 1000 ? "1K+" : values[2].LabelTotalCount.ToString();
                        progresstotalvalue4.Text = "/"+totlalcount4.ToString();
    
                        lblprogress5.Text = values[3].LabelName;
                        string labelCount5 = values[3].LabelCount > 1000 ? "1K+" : values[3].LabelCount.ToString();
                        progressvalue5.Text = labelCount5.ToString();
                        string totlalcount5 = values[3].LabelTotalCount > 1000 ? "1K+" : values[3].LabelTotalCount.ToString();
                        progresstotalvalue5.Text = "/"+totlalcount5.ToString();
                        break;
                }

                // Only the first statistic's total picks the branch. When it is zero, every bar
                // uses defaultCount as its maximum even if other totals are nonzero. For example,
                // totals (0, 40) with count 10 on row 2 show 10 of 100, not 10 of 40.
                if (values[0].LabelTotalCount == 0)
                {
                    progress1.Max = defaultCount;
                    progress1.SecondaryProgress = defaultCount;
                    // SecondaryProgress equal to Max draws the full secondary track behind the
                    // count. ProgressBar clamps Progress to the range 0 to Max.
                    progress1.Progress =(int) values[0].LabelCount;
                    progress2.Max = defaultCount;
                    progress2.SecondaryProgress = defaultCount;
                    progress2.Progress = (int) values[1].LabelCount;

                    if(values.Count == 3){
                        progress3.Max = defaultCount;
                        progress3.SecondaryProgress = defaultCount;
                        progress3.Progress =(int) values[2].LabelCount;
                    }else if(values.Count == 4){
                        progress4.Max = defaultCount;
                        progress4.SecondaryProgress = defaultCount;
                        progress4.Progress =(int) values[2].LabelCount;

                        progress5.Max = defaultCount;
                        progress5.SecondaryProgress = defaultCount;
                        progress5.Progress =(int) values[3].LabelCount;
                    }
                    
                }
                else
                {
                    // Each bar is scaled to its own total. For example, a count of 30 with a total
                    // of 120 fills a quarter of the bar.
                    progress1.Max = values[0].LabelTotalCount;
                    progress1.SecondaryProgress = values[0].LabelTotalCount;
                    progress1.Progress = (int) values[0].LabelCount;
                    progress2.Max = values[1].LabelTotalCount;
                    progress2.SecondaryProgress = values[1].LabelTotalCount;
                    progress2.Progress = (int)values[1].LabelCount;
                    if(values.Count == 3){
                        progress3.Max = values[2].LabelTotalCount;
                        progress3.SecondaryProgress = values[2].LabelTotalCount;
                        progress3.Progress =(int) values[2].LabelCount;
                    }else if(values.Count == 4){
                        progress4.Max = values[2].LabelTotalCount;
                        progress4.SecondaryProgress = values[2].LabelTotalCount;
                        progress4.Progress =(int) values[2].LabelCount;

                        progress5.Max = values[3].LabelTotalCount;
                        progress5.SecondaryProgress = values[3].LabelTotalCount;
                        progress5.Progress =(int) values[3].LabelCount;
                    }
                }

            }

        }

        private void GetIntentData()
        {
        }

        /// <summary>
        /// Both values come from preferences. An empty name or the literal "ALL" displays "All
        /// Service Area", and any other name is shown trimmed.
        /// </summary>
        private void GetSelectedServiceArea()
        {
            ServiceArea = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getString(AppConstants.DASHBAORD_SERVICE_AREA);
            ServiceAreaId = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getInt(AppConstants.DASHBAORD_SERVICE_AREA_ID);


            if (!string.IsNullOrEmpty(ServiceArea))
            {
                if (!ServiceArea.Equals("ALL"))
                {
                    serviceArea.Text = ServiceArea.Trim();
                }
                else
                {
                    serviceArea.Text = "All Service Area";

                }
            }
            else
            {
                serviceArea.Text = "All Service Area";
            }
        }

        /// <summary>
        /// Replaces default texts with configured ones, keyed by the default label. Because the tap
        /// handlers match on label text, a configured replacement label makes those taps do
        /// nothing.
        /// </summary>
        private void SetDynamicLabels()
        {
            List<DynamicLabelTordatix> lstDynamicLabel = new SettingManager().GetDynamicLabels();
            if (lstDynamicLabel != null && lstDynamicLabel.Count > 0)
            {
                foreach (var item in lstDynamicLabel)
                {
                    switch (item.DynamicLabelKey)
                    {
                        case "ASSIGNED (PENDING)":
                            InsertDynamicLabel(item, lblprogress1, "ASSIGNED (PENDING)");
                            break;
                        case "ACCEPTED":
                            InsertDynamicLabel(item, lblprogress2, "ACCEPTED");
                            break;
                        case "PENDING":
                            InsertDynamicLabel(item, lblprogress3, "PENDING");
                            break;
                        case "WO Number":
                            InsertDynamicLabelForRadio(item, rbWoNumber, "WO Number");
                            break;
                        case "Control Number":
                            InsertDynamicLabelForRadio(item, rbControlNumber, "Control Number");
                            break;
                        case "Asset Number":
                            InsertDynamicLabelForRadio(item, rbAssetNumber, "Asset Number");
                            break;
                        case "Go":
                            InsertDynamicLabel(item, txtBtnGo, "Go");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The rbWoNumber parameter hides the field of the same name, so this applies to whichever
        /// radio button is passed in. A null value keeps the default text.
        /// </summary>
        private void InsertDynamicLabelForRadio(DynamicLabelTordatix item, RadioButton rbWoNumber, string defLabel)
        {
            if (item != null)
            {
                rbWoNumber.Text = item.DynamicLabelValue == null ? defLabel : item.DynamicLabelValue;
            }
        }

        /// <summary>
        /// A null item changes nothing, and a null value resets the label to defLabel.
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defLabel)
        {
            if (item != null)
            {
                label.Text = item.DynamicLabelValue == null ? defLabel : item.DynamicLabelValue;
            }
        }

        /// <summary>
        /// Every widget comes from the inflated fragment view except the progress overlay and its
        /// text, which belong to the activity layout and are shared with the host.
        /// </summary>
        private void InitView(View view)
        {
            progressvalue1 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progressvalue1);
            progresstotalvalue1 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progresstotalvalue1);
            progressvalue2 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progressvalue2);
            progresstotalvalue2 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progresstotalvalue2);
            progressvalue3 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progressvalue3);
            progresstotalvalue3 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progresstotalvalue3);
            progressvalue3 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progressvalue3);

            progressvalue4 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progressvalue4);
            progresstotalvalue4 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progresstotalvalue4);
            
            progressvalue5 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progressvalue5);
            progresstotalvalue5 = view.FindViewById<global::Android.Widget.TextView>(Resource.Id.progresstotalvalue5);

            etSearchBox = view.FindViewById<global::Android.Widget.EditText>(Resource.Id.etSearchBox);
            rlAccepted = view.FindViewById<RelativeLayout>(Resource.Id.rlAccepted);
            rlAssigned = view.FindViewById<RelativeLayout>(Resource.Id.rlAssigned);
            rlCompleted = view.FindViewById<RelativeLayout>(Resource.Id.rlCompleted);
            rbWoNumber = view.FindViewById<RadioButton>(Resource.Id.rbWoNumber);
            rgNumbers = view.FindViewById<RadioGroup>(Resource.Id.rgNumbers);
            rbControlNumber = view.FindViewById<RadioButton>(Resource.Id.rbControlNumber);
            rbAssetNumber = view.FindViewById<RadioButton>(Resource.Id.rbAssetNumber);
            txtBtnGo = view.FindViewById<TextView>(Resource.Id.txtBtnGo);


            progress1 = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress1);
            progress2 = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress2);
           
            progress3 = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress3);

            progress4 = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress4);
            progress5 = view.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress5);

            lblprogress1 = view.FindViewById<TextView>(Resource.Id.lblprogress1);
            lblprogress2 = view.FindViewById<TextView>(Resource.Id.lblprogress2);
            lblprogress3 = view.FindViewById<TextView>(Resource.Id.lblprogress3);
            lblprogress4 = view.FindViewById<TextView>(Resource.Id.lblprogress4);
            lblprogress5 = view.FindViewById<TextView>(Resource.Id.lblprogress5);
            
            serviceArea = view.FindViewById<TextView>(Resource.Id.serviceArea);
            dynamic_ll = view.FindViewById<LinearLayout>(Resource.Id.dynamic_ll);
            normal_ll = view.FindViewById<LinearLayout>(Resource.Id.normal_ll);
            // These two are found through Activity, so ShowProgressBar and the restore step in
            // OnCreateView act on the host's overlay.
            progressBarHolder = Activity.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            tvProgressText = Activity.FindViewById<TextView>(Resource.Id.tvProgressText);

        }

        /// <summary>
        /// Shows a non-cancelable alert with only OK enabled, NONE_ACTION, a fixed title and msg as
        /// its text, targeted back at this fragment.
        /// </summary>
        private void ShowSyncPopUp(string msg)
        {
            var ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment d = new CustomAlertDialogFragment();
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutString(AppConstants.MAIN_TITLE, "TALRIVIA Synchronize Call");
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            d.Arguments = bundle;
            d.SetTargetFragment(this, 1);
            d.Cancelable = false;
            d.Show(ft, "custom_dilog_fragment");
        }

        /// <summary>
        /// Empty callbacks: confirming or declining a dialog targeted at this fragment has no
        /// effect here.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {

        }

        /// <summary>
        /// Empty, like onYes.
        /// </summary>
        public void onNo(string action, string subAction)
        {

        }

        #region Create DB Backup
        /// <summary>
        /// Closes the database connection (false) before any copying and reopens it (true)
        /// afterwards, including in the catch. A missing folder is created and backed up at once.
        /// An existing folder is backed up only when the hour check passes.
        /// </summary>
        private void CreateBackUpDirectory()
        {
            try
            {
              


                Constants.CloseOpenConnection(false);

                //change the backup directory to TALRIVIA_Database Directory
                pathToNewFolder = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";


                var javaFile = new global::Java.IO.File(pathToNewFolder);
                // Only this second File object is used for the existence check.
                var mFilePath = new global::Java.IO.File(pathToNewFolder);

                // Create FolderName once when you open the app

                if (mFilePath.Exists())
                {
                    bool isFolderCreatedCheck = AppConstants.checkifFolderExist();
                    if (isFolderCreatedCheck)
                    {

                        // A new backup is made only when GetHourFromFile reports at least 24.
                        // Lower values skip the backup and leave the existing zips untouched.
                        is24HourCompleted = AppConstants.GetHourFromFile(pathToNewFolder);

                        if (is24HourCompleted >= 24)
                        {
                            //Delete the folder if the created time duration has more than 7 days
                            AppConstants.KeepRecentSeven();
                            // After KeepRecentSeven, seven or more folders cause the zip with the
                            // oldest CreationTime to be deleted before the new backup, so 7
                            // becomes 6 and then 7 again. If no .zip exists, First throws, which
                            // the catch logs before reopening the connection.
                            backupFolderCount = AppConstants.NumberOfFolder();
                            //Keeping the database as 7 days only
                            if (backupFolderCount >= 7)
                            {
                                var dir = new DirectoryInfo(pathToNewFolder);
                                FileSystemInfo oldestFile = dir.GetFileSystemInfos().Where(fi => Path.GetExtension(fi.Extension) == ".zip").OrderBy(
                                                      fi => fi.CreationTime).First();

                                System.IO.File.Delete(oldestFile.FullName);
                                CreateBackUP();
                            }
                            else if (backupFolderCount <= 6)
                            {
                                CreateBackUP();
                            }

                        }
                    }
                }
                else if (!mFilePath.Exists())
                {
                    // A first run has no folder yet, so it is created and a backup is made without
                    // any age check.
                    Directory.CreateDirectory(pathToNewFolder);
                    CreateBackUP();
                }


                // Reopens the connection closed at the start so the app can use the database
                // again.
                Constants.CloseOpenConnection(true);
            }
            catch (Exception ex)
            {
                // Any failure is logged and the connection is still reopened, so the database is
                // not left closed.
                Constants.PrintErrorMessage(ex);
                Constants.CloseOpenConnection(true);
            }
        }

        /// <summary>
        /// Copies the database into a temporary subfolder, zips that subfolder to &lt;backup
        /// root&gt;/&lt;NewBackupName&gt;.zip and deletes the subfolder. Exceptions are logged and
        /// swallowed, which can leave a subfolder without a zip.
        /// </summary>
        private void CreateBackUP()
        {
            try
            {

                // The backup name is used both as the copied file's name inside the zip and as the
                // zip's base name.
                string strDateTime = AppConstants.NewBackupName();

                bool isAppDbCopiedToDownload = copyAppDbToDownloadFolder("TALRIVIA_Database.sqlite", strDateTime);
                if (isAppDbCopiedToDownload)
                {
                    destExact = pathToNewFolder + "/" + strDateTime + ".zip";
                    zipFolder(pathToSubFolder, destExact);
                    if (Directory.Exists(pathToSubFolder))
                    {
                        Directory.Delete(pathToSubFolder, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        /// <summary>
        /// The subfolder is named from the current 12-hour clock time "hh:mm:ss", so a backup at
        /// 09:15:02 AM and one at 09:15:02 PM give the same name. The copied file takes
        /// destDbFileName, and the source comes from GetLocalFilePath(false).
        /// </summary>
        public bool copyAppDbToDownloadFolder(string sourceDbFileName, string destDbFileName)
        {
            pathToSubFolder = pathToNewFolder + "/" + System.DateTime.Now.ToString("hh:mm:ss");
            destExact = pathToSubFolder;
            Directory.CreateDirectory(pathToSubFolder);
            destPath = System.IO.Path.Combine(pathToSubFolder, destDbFileName);
            var mDestinationFile = new global::Java.IO.File(destPath);
            // Creates an empty destination file first, so the output stream below opens an
            // existing file.
            if (!mDestinationFile.Exists()) { mDestinationFile.CreateNewFile(); }

            var SDstorage = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var sourcePath = System.IO.Path.Combine(SDstorage, sourceDbFileName);

            string localFilePath = AppConstants.GetLocalFilePath(false);

            FileChannel src = new FileInputStream(localFilePath).Channel;

            FileChannel dst = new FileOutputStream(mDestinationFile).Channel;

            // Copies Size() bytes from the source channel, starting at position 0, into the
            // destination channel.
            dst.TransferFrom(src, 0, src.Size());

            src.Close();
            dst.Close();

            // Returns true whenever it reaches this line. Any failure throws to CreateBackUP's
            // catch instead of returning false.
            return true;
        }

        /// <summary>
        /// ZipFile.CreateFromDirectory throws if outZipPath already exists. That error is logged
        /// here, and CreateBackUP still deletes the subfolder afterwards.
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
        /// All changes are posted to the UI thread. Show fades the overlay in over 100 ms and sets
        /// NotTouchable so the window ignores touches, and hide fades it out and clears that flag.
        /// isShowingDialog changes only when the posted action runs.
        /// </summary>
        public void ShowProgressBar(bool show)
        {
            try
            {
                activity.RunOnUiThread(() =>
                {
                    if (show)
                    {
                        isShowingDialog = true;
                        inAnimation = new AlphaAnimation(0f, 1f);
                        inAnimation.Duration = 100;
                        progressBarHolder.Animation = inAnimation;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        outAnimation = new AlphaAnimation(1f, 0f);
                        outAnimation.Duration = 100;
                        progressBarHolder.Animation = outAnimation;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });

            }
            catch (Exception e)
            {
            }
        }
        #endregion
    }
}
