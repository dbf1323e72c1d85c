/*
 * Shows a paged list of the signed-in employee's work orders and drives searching, sorting,
 * deleting and opening them. OnCreateView builds one VMFilterCriteria from the fragment's
 * arguments. Those arguments come from a search dialog, a barcode scan, the home screen or a work
 * order item; with no arguments it defaults to all orders in the dashboard service area. OnResume
 * then calls GetWOListAndBind, which starts LoadWOList on a new thread. LoadWOList fetches through
 * WorkOrderManager, drops CLOSED rows, derives the page count and posts BindWorkOrderList to the
 * UI thread. The paging buttons, the page spinner and the dialogs' listener callbacks change the
 * shared criteria or rows and then rebind or reload.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TALRIVIA.Droid.TALRIVIA.Services;
using TALRIVIA.ViewModel;
using SortBy = TALRIVIA.ViewModel.SortBy;
using SearchBy = TALRIVIA.ViewModel.SearchBy;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    /// <summary>
    /// The listener interfaces let the sort, search, alert and decline flows call back into this
    /// fragment. Every dialog here is shown with SetTargetFragment(this, 1), so its answer comes
    /// back to the matching GetSortedList, GetDeclineList, onYes or onNo overload.
    /// </summary>
    [Activity(Label = "WorkOrdersListFragment", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class WorkOrdersListFragment : Android.App.Fragment, IGetSortedList, IGetDeclineList, IYesAlertNoListener, IYesAlertNoListenerDelete, IYesAlertNoListenerAccept
    {

        private Android.Support.V7.Widget.Toolbar toolbar;
        private TextView txtTitleToolbar, tvFilter, tvProgressText, tvNoResultFound;
        private TextView username1;
        /// <summary>
        /// Sort selection parsed from the search dialog's radio value with Enum.Parse; it stays at
        /// the enum default when the arguments carry no search.
        /// </summary>
        private SortBy sortByRadioSelection;
        private SearchBy searchBy;
        private WorkOrderManager workOrderManager;
        private WebView web_view;
        private Spinner spPageIndex;
        private ProgressBar ProgressBar;
        /// <summary>
        /// Zero-based spinner position of the page being shown. It is saved as PAGE_CURRENT and
        /// reapplied by Spinner_ItemSelected on the first selection event after a restore.
        /// </summary>
        private int currentPosition;
        /// <summary>
        /// Starts at 1 and is incremented on every spinner selection event. Only events seen while
        /// it is not 1 load a page, so the first selection event in the fragment's life does not
        /// trigger a fetch.
        /// </summary>
        private int isfromDropDownSelection = 1;
        /// <summary>
        /// workOrderList holds the rows currently bound to the adapter. finalWOlist is the object
        /// FilterItems returned most recently, which is the same list after each load.
        /// </summary>
        private List<VMWorkOrderListing> workOrderList, finalWOlist;
        /// <summary>
        /// Filter values as they arrived from the search dialog. SearchBy is a string field that
        /// shares its name with the SearchBy enum alias, so the enum is reached through the alias
        /// in Enum.Parse.
        /// </summary>
        string radioSelection = string.Empty, mSearch_Key = string.Empty, locationSearch_Key, DepartmentSearch_Key,
                  ActionSearch_Key, SearchBy = string.Empty, fragment = string.Empty, updatewo;
        string priorityName = string.Empty;
        string statusName = string.Empty;
        /// <summary>
        /// Numeric filter inputs copied out of the arguments. workOrderId is written by several
        /// argument branches and then overwritten by the WorkorderID argument.
        /// </summary>
        int workOrderId, mServiceAreaId, patternBy, WorkOrderBy, control_wo, priorityId, priorityIndex, statusId, statusIndex, SortByValue;
        /// <summary>
        /// IsFromUpdate is set only when a single barcode scan asks for the update action. It
        /// allows BindWorkOrderList to open a lone result straight away instead of listing it.
        /// </summary>
        bool IsDecline, isShowingDialog, IsFromUpdate;
        /// <summary>
        /// Date range strings from the search dialog, kept so they can be converted with
        /// GetOnlyDateFromString into the criteria's date fields.
        /// </summary>
        private string status_start, status_end, issue_end, issue_start, due_start, due_end;
        private static readonly int REQUEST_STORAGE = 20;
        /// <summary>
        /// Static flag that other classes can read to tell whether this list has a live view: set
        /// true in OnCreateView and false in OnDestroyView.
        /// </summary>
        public static bool ActiveWOlistingFragment = false;
        /// <summary>
        /// Ordered names of the columns the adapter shows. It comes from the saved preference when
        /// one exists, otherwise from the default list in OnCreateView, and is replaced by
        /// GetSortedList.
        /// </summary>
        IList<string> sortWorkOrderListItem;
        private BottomNavigationView bottomNavigationView, navigationView;
        private RecyclerView mRecyclerViewWOList;
        private WorkOrderListAdapter adapterWOList;
        private Activity activity;
        /// <summary>
        /// vMFilterCriteria is the single query object read by every load.
        /// vmFilterCriteriaParselable is a parcelable copy handed to the adapter and to
        /// UpdateWorkOrderFragment; it can be null when the arguments supplied none.
        /// </summary>
        private VMFilterCriteriaParselable vmFilterCriteriaParselable;
        private VMFilterCriteria vMFilterCriteria;
        private FrameLayout progressBarHolder;
        List<WOPriority> priorityList;
        /// <summary>
        /// Number of pages, derived in LoadWOList from the total row count and the page size. It is
        /// saved as PAGE_COUNT so BindSpinner can rebuild the page labels after a restore.
        /// </summary>
        private int spinnerLimit = 0;
        /// <summary>
        /// Set only when the list is opened from a work order item (WORK_ORDERLIST) and passed on
        /// unchanged to UpdateWorkOrderFragment in the three-argument onYes.
        /// </summary>
        public static VMWorkOrderListParselable vmworkorderList;
        /// <summary>
        /// serviceAreaId is the area selected in the three-argument onYes. wolistcount_init is the
        /// page size, taken from the wolistcount preference or 50 when that preference reads 0.
        /// </summary>
        public static int serviceAreaId, wolistcount_init;
        private SettingManager settingsManager;
        private List<Areas> lstAreas;
        private Button btnPrevious, btnNext;
        /// <summary>
        /// BindSpinner rebuilds the page labels only while both isFormNext and isFromPrevious are
        /// false. The paging buttons set them to true and only the restore path in OnCreateView
        /// resets them, so after a button press later loads keep the existing labels.
        /// </summary>
        private bool IsFromDecline, isFromSaveInstance = false, isFormNext = false, isFromPrevious = false;
        /// <summary>
        /// Interval read from the stored settings and handed to every WorkOrderListAdapter; it
        /// stays 0 when no settings are stored.
        /// </summary>
        private int time_interval;

        
        /// <summary>
        /// References to the last search and sort dialogs, used by OnOptionsItemSelected to decide
        /// whether a new one may be opened.
        /// </summary>
        private DialogFragment WOListSearch = null;
        private DialogFragment WoListSort = null;
        private ProgressDialogFragment dialogFragment;
        /// <summary>
        /// Holds the newest loading thread so OnDestroy can abort it. Each reload replaces both
        /// fields.
        /// </summary>
        public ThreadStart loadThreadDelegate;
        public Thread loadThread;
        bool isBckgoundFlag, isLandscape;
        private global::Android.Content.BroadcastReceiver mReceiver;
        /// <summary>
        /// Static copy of the host activity, set in OnCreateView and returned by GetActivity for
        /// callers without a fragment reference.
        /// </summary>
        private static Activity myActivity;
        private Android.Content.IntentFilter filter;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Retaining the instance keeps this object, and with it vMFilterCriteria,
            // workOrderManager and the loaded rows, across configuration changes. The restore
            // branch of OnCreateView depends on this because it does not recreate those objects.
            RetainInstance = true;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ActiveWOlistingFragment = false;
            // Detaching the adapter lets the RecyclerView drop its item views. The receiver is
            // unregistered here to pair with the registration in OnCreateView, and nulled so a
            // second call does not unregister it again.
            mRecyclerViewWOList?.SetAdapter(null);
            if (mReceiver != null)
            {
                Activity.UnregisterReceiver(mReceiver);
                mReceiver = null;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Sets the shared paused flag, then aborts the thread in loadThread. Only the latest
            // loading thread is referenced there, so loads started earlier and the thread started
            // by AcceptWOAlreadyAccepted are not stopped here.
            AppCommonData.AppConstants.isPaused = true;
            if (loadThread != null)
            {
                loadThread.Abort();
            }

            loadThreadDelegate = null;

        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The flags and activity references are set before InitView, which looks up views in
            // both the fragment layout and the host activity's layout.
            View rootView = inflater.Inflate(Resource.Layout.WoListingLayout, container, false);
            ActiveWOlistingFragment = true;
            activity = Activity;
            myActivity = Activity;
            // InitView must run before ClickEvents and before the argument branches below, because
            // they use tvFilter, txtTitleToolbar, navigationView and the paging controls it looks
            // up.
            InitView(rootView);

            global::TALRIVIA.Common.Constants.SetDateTimeFormat();
            ClickEvents();
            GetTimeIntervals();
            GetPreferenceValue();

            // Registers a PowerButtonBroadcastReceiver for screen-off broadcasts for as long as
            // the view exists; OnDestroyView unregisters it.
            mReceiver = new PowerButtonBroadcastReceiver();
            filter = new IntentFilter(Intent.ActionScreenOff);
            filter.AddAction(Intent.ActionScreenOff);
            Activity.RegisterReceiver(mReceiver, filter);



            // A null bundle means a fresh view, so the criteria are built from the arguments.
            // Otherwise the retained fields are reused and only the paging state is read back from
            // the bundle.
            if (savedInstanceState == null)
            {
                workOrderList = new List<VMWorkOrderListing>();
                workOrderManager = new WorkOrderManager();
                vMFilterCriteria = new VMFilterCriteria();
                navigationView.Menu.FindItem(Resource.Id.menu_work_orders).SetChecked(true);
                // The employee id becomes AssignEngineerId in the search, single-barcode and home
                // branches and in the no-arguments default, so those queries are limited to that
                // engineer's orders.
                int EmpId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
                var bundle = Arguments;
                if (bundle != null)
                {
                    // The "fragment" argument names the screen that opened this list and picks
                    // which of the branches below fills the criteria.
                    fragment = bundle.GetString("fragment");
                    if (fragment == AppConstants.SEARCH_WORK_ORDER)
                    {
                        tvFilter.Visibility = ViewStates.Visible;
                        radioSelection = Arguments.GetString(AppConstants.RADIO_SELECTION);
                        WorkOrderBy = Arguments.GetInt(AppConstants.SCHEDULE_SELECTION);
                        SortByValue = Arguments.GetInt(AppConstants.SORT_BY_PRIORITY);
                        control_wo = Arguments.GetInt(AppConstants.PATTERN_SELECTION);
                        locationSearch_Key = Arguments.GetString(AppConstants.LOCATION_KEY);
                        DepartmentSearch_Key = Arguments.GetString(AppConstants.DEPARTMENT_NAME);
                        ActionSearch_Key = Arguments.GetString(AppConstants.ACTION_KEY);
                        SearchBy = Arguments.GetString(AppConstants.SEARCH_BY);
                        // radioSelection must be the exact name of a SortBy member, or Enum.Parse
                        // throws and view creation fails; the same holds for SearchBy a few lines
                        // below.
                        sortByRadioSelection = (SortBy)Enum.Parse(typeof(SortBy), radioSelection);

                        // Each of these three selections sets the same toolbar title; any other
                        // selection keeps the title InitView already set.
                        if (radioSelection.Equals(AppConstants.STATUS_COMPLETED))
                        {
                            txtTitleToolbar.Text = AppConstants.WORKOEDER;
                        }
                        else if (radioSelection.Equals(AppConstants.STATUS_ASSIGNED))
                        {
                            txtTitleToolbar.Text = AppConstants.WORKOEDER;
                        }
                        else if (radioSelection.Equals(AppConstants.ACCEPTED_WORKORDER))
                        {
                            txtTitleToolbar.Text = AppConstants.WORKOEDER;
                        }
                        searchBy = (SearchBy)Enum.Parse(typeof(SearchBy), SearchBy);
                        mSearch_Key = Arguments.GetString(AppConstants.SEARCH_KEY);
                        // The service area id arrives under the plain key "ID", unlike the other
                        // values, which use AppConstants keys.
                        mServiceAreaId = Arguments.GetInt("ID");
                        priorityId = Arguments.GetInt(AppConstants.PRIORITY_ID);
                        priorityName = Arguments.GetString(AppConstants.PRIORITY_NAME);
                        priorityIndex = Arguments.GetInt(AppConstants.PRIORITY_INDEX);
                        statusId = Arguments.GetInt(AppConstants.STATUS_ID);
                        statusName = Arguments.GetString(AppConstants.STATUS_NAME);
                        statusIndex = Arguments.GetInt(AppConstants.STATUS_INDEX);
                        string statusStart = Arguments.GetString(AppConstants.STATUS_START_DATE);

                        status_start = Arguments.GetString(AppConstants.STATUS_START_DATE);
                        status_end = Arguments.GetString(AppConstants.STATUS_END_DATE);
                        issue_start = Arguments.GetString(AppConstants.ISSUE_START_DATE);
                        issue_end = Arguments.GetString(AppConstants.ISSUE_END_DATE);
                        due_start = Arguments.GetString(AppConstants.DUE_START_DATE);
                        due_end = Arguments.GetString(AppConstants.DUE_END_DATE);

                        // Copies every search input into the shared criteria. The date strings are
                        // turned into date values so they can be formatted back with DATE_FORMAT
                        // when the search dialog is reopened.
                        vMFilterCriteria.PatternBy = control_wo;
                        vMFilterCriteria.SortedBy = sortByRadioSelection;
                        vMFilterCriteria.SearchPattern = mSearch_Key;
                        vMFilterCriteria.WorkOrderBy = WorkOrderBy;
                        vMFilterCriteria.SortingBy = SortByValue;
                        vMFilterCriteria.ServiceAreaId = mServiceAreaId;
                        vMFilterCriteria.AssignEngineerId = EmpId;
                        vMFilterCriteria.Department = DepartmentSearch_Key;
                        vMFilterCriteria.Action = ActionSearch_Key;
                        vMFilterCriteria.SearchByText = locationSearch_Key;
                        vMFilterCriteria.SearchBy = searchBy;
                        vMFilterCriteria.PriorityId = priorityId;
                        vMFilterCriteria.WoStatusId = statusId;
                        vMFilterCriteria.StatusStartDate = AppConstants.GetOnlyDateFromString(status_start);
                        vMFilterCriteria.StatusEndDate = AppConstants.GetOnlyDateFromString(status_end);
                        vMFilterCriteria.IssueStartDate = AppConstants.GetOnlyDateFromString(issue_start);
                        vMFilterCriteria.IssueEndDate = AppConstants.GetOnlyDateFromString(issue_end);
                        vMFilterCriteria.DueStartDate = AppConstants.GetOnlyDateFromString(due_start);
                        vMFilterCriteria.DueEndDate = AppConstants.GetOnlyDateFromString(due_end);

                        // The filter link is hidden only for an "All" search with no area, no
                        // text, no schedule choice and priority "ALL". The check that follows then
                        // decides the final visibility anyway.
                        if (radioSelection.Equals("All") && mServiceAreaId == 0 && mSearch_Key == "" && WorkOrderBy == 0)
                        {
                            if (!string.IsNullOrEmpty(priorityName) && priorityName.Equals("ALL"))
                            {
                                tvFilter.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                tvFilter.Visibility = ViewStates.Visible;
                            }
                        }
                        // Whatever the block above chose, this sets the final filter link
                        // visibility: hidden when SortByValue is 2 and shown for any other value.
                        if (SortByValue == 2) { 
                        tvFilter.Visibility = ViewStates.Gone;
                        } else {
                            tvFilter.Visibility = ViewStates.Visible;
                        }
                        // The parcelable copy carries only the engineer, pattern, text, area,
                        // priority, status and the status and issue dates. Due dates, sort,
                        // search-by, department and action do not travel with it.
                        vmFilterCriteriaParselable = new VMFilterCriteriaParselable
                        {
                            AssignEngineerId = vMFilterCriteria.AssignEngineerId,
                            PatternBy = vMFilterCriteria.PatternBy,
                            SearchPattern = vMFilterCriteria.SearchPattern,
                            ServiceAreaId = vMFilterCriteria.ServiceAreaId,
                            PriorityId = vMFilterCriteria.PriorityId,
                            WoStatusId = vMFilterCriteria.WoStatusId,
                            StatusStartDate = vMFilterCriteria.StatusStartDate,
                            StatusEndDate = vMFilterCriteria.StatusEndDate,
                            IssueStartDate = vMFilterCriteria.IssueStartDate,
                            IssueEndDate = vMFilterCriteria.IssueEndDate
                        };
                    }
                    else if (fragment == AppConstants.SINGLE_BARCODE)
                    {
                        // updatewo must be present for a single scan, because Equals is called on
                        // it. A value equal to BARCODE_ACTION_UOW turns on IsFromUpdate, so a
                        // single matching order is opened directly.
                        updatewo = Arguments.GetString(AppConstants.BARCODE_SINGLE);
                        if (updatewo.Equals(AppConstants.BARCODE_ACTION_UOW))
                        {
                            IsFromUpdate = true;
                        }
                        mServiceAreaId = Arguments.GetInt(AppConstants.SERVICE_AREA);
                        workOrderId = Arguments.GetInt(AppConstants.WO_NO);
                        mSearch_Key = Arguments.GetString(AppConstants.BARCODE);
                        // A single scan always searches with pattern 2 and the scanned code as the
                        // text, and uses -1 for priority and status, the same values the home path
                        // uses when it has no saved filter.
                        vMFilterCriteria.PatternBy = 2;
                        vMFilterCriteria.SortedBy = sortByRadioSelection;
                        vMFilterCriteria.SearchPattern = mSearch_Key;
                        vMFilterCriteria.WorkOrderBy = WorkOrderBy;
                        vMFilterCriteria.ServiceAreaId = mServiceAreaId;
                        vMFilterCriteria.AssignEngineerId = EmpId;
                        vMFilterCriteria.PriorityId = -1;
                        vMFilterCriteria.WoStatusId = -1;
                        // The date strings are not set anywhere in this branch, so they are
                        // converted as whatever value the fields already hold.
                        vMFilterCriteria.StatusStartDate = AppConstants.GetOnlyDateFromString(status_start);
                        vMFilterCriteria.StatusEndDate = AppConstants.GetOnlyDateFromString(status_end);
                        vMFilterCriteria.IssueStartDate = AppConstants.GetOnlyDateFromString(issue_start);
                        vMFilterCriteria.IssueEndDate = AppConstants.GetOnlyDateFromString(issue_end);
                        vMFilterCriteria.DueStartDate = AppConstants.GetOnlyDateFromString(due_start);
                        vMFilterCriteria.DueEndDate = AppConstants.GetOnlyDateFromString(due_end);
                    }
                    else if (fragment == AppConstants.WORK_ORDERLIST)
                    {
                        // Only the area and work order id are taken from the parcel. The criteria
                        // keep their defaults here and get no engineer id, while the static fields
                        // keep the parcel for the service-area change in onYes.
                        vmworkorderList = (VMWorkOrderListParselable)bundle.GetParcelable("VMWorkOder");
                        serviceAreaId = vmworkorderList.SAId;
                        workOrderId = vmworkorderList.WorkOrderId;
                    }
                    else if (fragment == AppConstants.HOME)
                    {
                        // The saved sort position "mySort" becomes SortingBy, so the home screen's
                        // sort order is reused here.
                        int sortPosition = AppPreferences.getInstance().getInt("mySort");
                        vmFilterCriteriaParselable = (VMFilterCriteriaParselable)bundle.GetParcelable("FilterCriteria");
                        if (vmFilterCriteriaParselable != null)
                        {
                            tvFilter.Visibility = ViewStates.Visible;
                            vMFilterCriteria.SearchPattern = vmFilterCriteriaParselable.SearchPattern;
                            // SearchPattern must not be null here, because ToString is called on
                            // it to seed mSearch_Key.
                            mSearch_Key = vMFilterCriteria.SearchPattern.ToString();
                            vMFilterCriteria.ServiceAreaId = vmFilterCriteriaParselable.ServiceAreaId;
                            vMFilterCriteria.PatternBy = vmFilterCriteriaParselable.PatternBy;
                            vMFilterCriteria.PageCount = vmFilterCriteriaParselable.PageCount;
                            vMFilterCriteria.SortedBy = vmFilterCriteriaParselable.SortedBy;
                            vMFilterCriteria.SearchBy = vmFilterCriteriaParselable.SearchBy;
                            vMFilterCriteria.Action = vmFilterCriteriaParselable.Action;
                            vMFilterCriteria.Department = vmFilterCriteriaParselable.Department;
                            vMFilterCriteria.SearchByText = vmFilterCriteriaParselable.SearchByText;
                            vMFilterCriteria.PriorityId = vmFilterCriteriaParselable.PriorityId;
                            vMFilterCriteria.WoStatusId = vmFilterCriteriaParselable.WoStatusId;
                            vMFilterCriteria.StatusStartDate = vmFilterCriteriaParselable.StatusStartDate;
                            vMFilterCriteria.StatusEndDate = vmFilterCriteriaParselable.StatusEndDate;
                            vMFilterCriteria.IssueStartDate = vmFilterCriteriaParselable.IssueStartDate;
                            vMFilterCriteria.IssueEndDate = vmFilterCriteriaParselable.IssueEndDate;
                            vMFilterCriteria.SortingBy = sortPosition;
                            // SortedBy is compared by its enum name. For the All status, the
                            // filter link shows only when a search text is set.
                            if (vMFilterCriteria.SortedBy.ToString().Equals(AppConstants.STATUS_ALL))
                            {
                                if (string.IsNullOrEmpty(vMFilterCriteria.SearchPattern))
                                {
                                    tvFilter.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    tvFilter.Visibility = ViewStates.Visible;
                                }
                            }

                            if (vMFilterCriteria.SortedBy.ToString().Equals(AppConstants.STATUS_COMPLETED))
                            {
                                txtTitleToolbar.Text = AppConstants.WORKOEDER;
                            }
                            else if (vMFilterCriteria.SortedBy.ToString().Equals(AppConstants.STATUS_ASSIGNED))
                            {
                                txtTitleToolbar.Text = AppConstants.WORKOEDER;
                            }
                            else if (vMFilterCriteria.SortedBy.ToString().Equals(AppConstants.STATUS_ACCEPTED))
                            {
                                txtTitleToolbar.Text = AppConstants.WORKOEDER;
                            }
                            vMFilterCriteria.AssignEngineerId = EmpId;
                        }
                        else
                        {
                            // Without a saved filter the criteria use the field defaults, area 0
                            // and an empty search text, plus -1 for priority and status.
                            vMFilterCriteria.ServiceAreaId = mServiceAreaId;
                            vMFilterCriteria.SearchPattern = mSearch_Key ?? string.Empty;
                            vMFilterCriteria.SortedBy = sortByRadioSelection;
                            vMFilterCriteria.AssignEngineerId = EmpId;
                            vMFilterCriteria.PriorityId = -1;
                            vMFilterCriteria.WoStatusId = -1;
                        }
                    }
                    else if (fragment == AppConstants.MULTIPLE_BARCODE)
                    {
                        // Restores the filter that was active before the multiple-barcode scan. No
                        // engineer id is set when the parcel is missing, and unlike the home path
                        // no title or filter link is adjusted.
                        vmFilterCriteriaParselable = (VMFilterCriteriaParselable)Arguments.GetParcelable("FilterCriteria");
                        if (vmFilterCriteriaParselable != null)
                        {
                            vMFilterCriteria.SearchPattern = vmFilterCriteriaParselable.SearchPattern;
                            mSearch_Key = vMFilterCriteria.SearchPattern.ToString();
                            vMFilterCriteria.ServiceAreaId = vmFilterCriteriaParselable.ServiceAreaId;
                            vMFilterCriteria.PatternBy = vmFilterCriteriaParselable.PatternBy;
                            vMFilterCriteria.PageCount = vmFilterCriteriaParselable.PageCount;
                            vMFilterCriteria.SearchBy = vmFilterCriteriaParselable.SearchBy;
                            vMFilterCriteria.Department = vmFilterCriteriaParselable.Department;
                            vMFilterCriteria.Action = vmFilterCriteriaParselable.Action;
                            vMFilterCriteria.SearchByText = vmFilterCriteriaParselable.SearchByText;
                            vMFilterCriteria.SortedBy = vmFilterCriteriaParselable.SortedBy;
                            vMFilterCriteria.AssignEngineerId = EmpId;
                            vMFilterCriteria.PriorityId = vmFilterCriteriaParselable.PriorityId;
                            vMFilterCriteria.WoStatusId = vmFilterCriteriaParselable.WoStatusId;
                            vMFilterCriteria.WoStatusId = vmFilterCriteriaParselable.WoStatusId;
                            vMFilterCriteria.StatusStartDate = vmFilterCriteriaParselable.StatusStartDate;
                            vMFilterCriteria.StatusEndDate = vmFilterCriteriaParselable.StatusEndDate;
                            vMFilterCriteria.IssueStartDate = vmFilterCriteriaParselable.IssueStartDate;
                            vMFilterCriteria.IssueEndDate = vmFilterCriteriaParselable.IssueEndDate;
                        }
                    }
                    // Reads the saved column order again after the branches, so a list saved by
                    // the sort dialog replaces the default.
                    GetPreferenceValue();

                    // These two values are read whatever branch ran. A missing key gives false and
                    // 0, which overwrites any workOrderId set above.
                    IsDecline = Arguments.GetBoolean("IsDecline");
                    workOrderId = Arguments.GetInt("WorkorderID");
                }
                else
                {
                    // Opening with no arguments stores 2 as the SortByValue preference and shows
                    // all statuses for the engineer. The area is used only when a dashboard area
                    // name is stored.
                    AppPreferences.getInstance().putInt("SortByValue", 2);
                    vMFilterCriteria.AssignEngineerId = EmpId;
                    vMFilterCriteria.SortedBy = SortBy.All;
                    string SA = AppPreferences.getInstance().getString(AppConstants.DASHBAORD_SERVICE_AREA);
                    int sID = AppPreferences.getInstance().getInt(AppConstants.DASHBAORD_SERVICE_AREA_ID);

                    if (!string.IsNullOrEmpty(SA))
                    {
                        vMFilterCriteria.ServiceAreaId = sID;
                    }
                }

                // Default column order when no saved order was found. GetPreferenceValue, called
                // earlier, has already filled the list when one was stored.
                if (sortWorkOrderListItem == null)
                {
                    sortWorkOrderListItem = new List<string> {

                     AppConstants.ASSET_WO,
                     AppConstants.SERIAL_WO,
                     AppConstants.STATUS_WO,
                     AppConstants.MANUFATURE_WO,
                     AppConstants.ISSUE_DATE_WO,
                    AppConstants.SA_WO,
                    AppConstants.MODEL_WO,
                     AppConstants.LOCATION_WO,
                     AppConstants.CATEGOTY_WO,
                     AppConstants.SPECIFIC_WO
                    };
                }
            }
            else
            {
                // After a restore the paging flags are cleared so BindSpinner rebuilds the labels
                // from the saved page count. isFromSaveInstance makes the next spinner event
                // reselect the saved page instead of taking the event's position.
                isFromSaveInstance = true;
                isFormNext = false;
                isFromPrevious = false;
                currentPosition = savedInstanceState.GetInt("PAGE_CURRENT");
                spinnerLimit = savedInstanceState.GetInt("PAGE_COUNT");
                BindSpinner();
                isShowingDialog = savedInstanceState.GetBoolean(AppConstants.IS_SHOWING_DIALOG, false);
                if (isShowingDialog)
                {
                    // Redisplays the loading overlay if it was up when the state was saved, so the
                    // load started by OnResume does not show it a second time.
                    ShowProgressBar(true);
                }
            }
            SetRoles();
            // Page size for both paths. A stored 0, which is also what an unset preference yields,
            // falls back to 50, so LoadWOList never divides by zero.
            wolistcount_init = AppPreferences.getInstance().getInt("wolistcount");
            if (wolistcount_init == 0) {
                wolistcount_init = 50;
                vMFilterCriteria.WoListCount = 50;
            } else {
                vMFilterCriteria.WoListCount = wolistcount_init;
            }
            return rootView;
        }

        private void GetTimeIntervals()
        {
            // Reads the stored settings; when none exist time_interval keeps its current value,
            // which is 0 on first use.
            SettingManager settingsManager = new SettingManager();
            global::TALRIVIA.Models.SettingsInfo settingsInfo = settingsManager.GetSettings();
            if (settingsInfo != null)
            {
                time_interval = settingsInfo.TimeInterval;
            }
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            // These keys mirror the reads in OnCreateView. The next and previous flags are saved
            // as well, but the restore path resets both to false instead of reading them.
            outState.PutBoolean("IS_SHOWING_DIALOG", isShowingDialog);
            outState.PutBoolean("IS_FROMPREVIOUS", isFromPrevious);
            outState.PutBoolean("IS_FROMNEXT", isFormNext);
            outState.PutInt("PAGE_CURRENT", currentPosition);
            outState.PutInt("PAGE_COUNT", spinnerLimit);
            base.OnSaveInstanceState(outState);
        }
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clears whatever the activity or a previous fragment put in the menu, so only the
            // search menu's items show while this list is active.
            menu.Clear();
            inflater.Inflate(Resource.Menu.search, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // A dialog is opened only when none was created yet, or when the last one reports
            // ShowsDialog false; this keeps repeated taps from stacking copies.
            switch (item.ItemId)
            {
                case Resource.Id.advanced_search:
                    if (item.ItemId == Resource.Id.advanced_search)
                    {
                        if (WOListSearch == null)
                        {
                            ShowAdavancedSearch();
                        } else if (!WOListSearch.ShowsDialog) {
                            ShowAdavancedSearch();
                        }
                    }
                    return true;
                case Resource.Id.advance_sort:
                    if (item.ItemId == Resource.Id.advance_sort)
                    {
                        if (WoListSort == null) {
                            ShowAdavancedSort();
                        } else if (!WoListSort.ShowsDialog) {
                            ShowAdavancedSort();
                        }
                    }
                   
                    return true;
                // Sync and logout are delegated to the host, so the host must be a MainActivity or
                // the cast throws.
                case Resource.Id.sync:
                    ((MainActivity)Activity).HomeSync("WOList");
                    return true;
                case Resource.Id.logout:
                    ((MainActivity)Activity).LogoutUser();
                    return true;
                default:
                    return false;
            }
        }


        private void ShowAdavancedSort()
        {
            // The current column order is passed to the sort dialog; the chosen order comes back
            // through GetSortedList because this fragment is its target.
            Bundle args = new Bundle();
            args.PutStringArrayList("SortControls", sortWorkOrderListItem);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            WoListSort = new WOListSortControlsDialogFragment
            {
                Arguments = args
            };
            WoListSort.SetTargetFragment(this, 1);
            WoListSort.Cancelable = false;
            WoListSort.Show(transaction, "wolist_sort_dialog_fragment");
        }

        private void ShowAdavancedSearch()
        {
            // Fills the search dialog with every current criterion so it opens showing the active
            // filter. The fields updated here are also what later calls will send.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            WOListSearch = new WOListSearchControlsDialogFragment();
            Bundle args = new Bundle();
            args.PutInt("serviceId", vMFilterCriteria.ServiceAreaId);
            args.PutString("key", vMFilterCriteria.SearchPattern);
            radioSelection = vMFilterCriteria.SortedBy.ToString();
            SearchBy = vMFilterCriteria.SearchBy.ToString();
            patternBy = vMFilterCriteria.PatternBy;
            priorityId = vMFilterCriteria.PriorityId;
            statusId = vMFilterCriteria.WoStatusId;
            args.PutString(AppConstants.RADIO_SELECTION, radioSelection);
            args.PutString(AppConstants.DEPARTNMENT_KEY, vMFilterCriteria.Department);
            args.PutString(AppConstants.ACTION_KEY, vMFilterCriteria.Action);
            args.PutString(AppConstants.LOCATION_KEY, vMFilterCriteria.SearchByText);
            args.PutString(AppConstants.SEARCH_BY, SearchBy);
            args.PutInt(AppConstants.PATTERN_SELECTION, patternBy);
            args.PutInt(AppConstants.PRIORITY_ID, priorityId);
            args.PutString(AppConstants.PRIORITY_NAME, priorityName);
            args.PutInt(AppConstants.PRIORITY_INDEX, priorityIndex);
            args.PutInt(AppConstants.STATUS_ID, statusId);
            args.PutString(AppConstants.STATUS_NAME, statusName);
            args.PutInt(AppConstants.STATUS_INDEX, statusIndex);
            // Dates go out formatted with DATE_FORMAT, the same form the dialog returns and
            // GetOnlyDateFromString reads back in OnCreateView.
            args.PutString(AppConstants.STATUS_START_DATE, vMFilterCriteria.StatusStartDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.STATUS_END_DATE, vMFilterCriteria.StatusEndDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.ISSUE_START_DATE, vMFilterCriteria.IssueStartDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.ISSUE_END_DATE, vMFilterCriteria.IssueEndDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.DUE_START_DATE, vMFilterCriteria.DueStartDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.DUE_END_DATE, vMFilterCriteria.DueEndDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutInt(AppConstants.SCHEDULE_SELECTION, vMFilterCriteria.WorkOrderBy);
            WOListSearch.Arguments = args;
            WOListSearch.SetTargetFragment(this, 1);
            WOListSearch.Cancelable = false;
            WOListSearch.Show(transaction, "wolist_search_dialog_fragment");
        }

        public override void OnResume()
        {
            base.OnResume();
            // Clicks the bottom navigation view, then reloads the current page on every resume,
            // including returning from an opened work order.
            bottomNavigationView = Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            bottomNavigationView.PerformClick();
            GetWOListAndBind();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        private void ClickEvents()
        {
            tvFilter.Click += TvFilter_Click;
            btnPrevious.Click += BtnPrevious_Click;
            btnNext.Click += BtnNext_Click;
        }
        private void BtnNext_Click(object sender, EventArgs e)
        {
            // Marks the load as a page step so BindSpinner keeps its labels. For example PageCount
            // 2 becomes 3 and the spinner moves to position 2. The load runs on another thread, so
            // the selection changes before the rows arrive.
            isFormNext = true;
            vMFilterCriteria.PageCount = vMFilterCriteria.PageCount + 1;
            GetWOListAndBind();
            spPageIndex.SetSelection(vMFilterCriteria.PageCount - 1);
        }

        private void BtnPrevious_Click(object sender, EventArgs e)
        {
            // Mirror of the Next handler: PageCount 3 becomes 2 and the spinner moves to position
            // 1. BindWorkOrderList hides this button on page 1, so the count is not stepped below
            // 1 through it.
            isFromPrevious = true;
            vMFilterCriteria.PageCount = vMFilterCriteria.PageCount - 1;
            GetWOListAndBind();
            spPageIndex.SetSelection(vMFilterCriteria.PageCount - 1);
        }

        private void TvFilter_Click(object sender, EventArgs e)
        {
            // Opens the same search dialog as the menu item, seeded from the criteria, but the
            // instance is not kept in WOListSearch. The key comes from mSearch_Key, and priority
            // and status ids are read straight from the criteria.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            WOListSearchControlsDialogFragment dialog = new WOListSearchControlsDialogFragment();

            Bundle args = new Bundle();
            args.PutInt("serviceId", vMFilterCriteria.ServiceAreaId);
            args.PutString("key", mSearch_Key);
            radioSelection = vMFilterCriteria.SortedBy.ToString();
            SearchBy = vMFilterCriteria.SearchBy.ToString();

            args.PutString(AppConstants.RADIO_SELECTION, radioSelection);
            args.PutInt(AppConstants.SCHEDULE_SELECTION, vMFilterCriteria.WorkOrderBy);
            args.PutInt(AppConstants.PATTERN_SELECTION, vMFilterCriteria.PatternBy);
            args.PutString(AppConstants.DEPARTNMENT_KEY, vMFilterCriteria.Department);
            args.PutString(AppConstants.ACTION_KEY, vMFilterCriteria.Action);
            args.PutString(AppConstants.LOCATION_KEY, vMFilterCriteria.SearchByText);
            args.PutInt(AppConstants.PRIORITY_ID, vMFilterCriteria.PriorityId);
            args.PutInt(AppConstants.PRIORITY_INDEX, priorityIndex);
            args.PutString(AppConstants.PRIORITY_NAME, priorityName);
            args.PutInt(AppConstants.STATUS_ID, vMFilterCriteria.WoStatusId);
            args.PutInt(AppConstants.STATUS_INDEX, statusIndex);
            args.PutString(AppConstants.STATUS_NAME, statusName);
            args.PutString(AppConstants.SEARCH_BY, SearchBy);
            args.PutString(AppConstants.STATUS_START_DATE, vMFilterCriteria.StatusStartDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.STATUS_END_DATE, vMFilterCriteria.StatusEndDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.ISSUE_START_DATE, vMFilterCriteria.IssueStartDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.ISSUE_END_DATE, vMFilterCriteria.IssueEndDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.DUE_START_DATE, vMFilterCriteria.DueStartDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));
            args.PutString(AppConstants.DUE_END_DATE, vMFilterCriteria.DueEndDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT));

            dialog.Arguments = args;
            dialog.SetTargetFragment(this, 1);
            dialog.Cancelable = false;
            dialog.Show(transaction, "wolist_search_dialog_fragment");
        }

        private void GetPreferenceValue()
        {
            // The preference holds the column names as a JSON array. When it is missing the
            // current list is kept unchanged.
            string sortedItemsList = AppPreferences.getInstance().getString(AppConstants.SORT_WORKORDER_LIST);
            if (sortedItemsList != null)
            {
                sortWorkOrderListItem = JsonConvert.DeserializeObject<IList<string>>(sortedItemsList);
            }
        }

        private void InitView(View view)
        {
            // SetHasOptionsMenu must be called for OnCreateOptionsMenu to run. The toolbar, title,
            // username and bottom navigation come from the host activity's layout, the rest from
            // this fragment's view.
            SetHasOptionsMenu(true);
            tvNoResultFound = view.FindViewById<TextView>(Resource.Id.tvNoResultFound);
            mRecyclerViewWOList = view.FindViewById<RecyclerView>(Resource.Id.mRecyclerViewWOList);
            mRecyclerViewWOList.SmoothScrollToPosition(0);
            // Keeps up to 20 off-screen item views cached so scrolling back does not rebind them.
            mRecyclerViewWOList.SetItemViewCacheSize(20);
            mRecyclerViewWOList.SetWillNotCacheDrawing(false);
            toolbar = Activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            tvFilter = view.FindViewById<TextView>(Resource.Id.tvFilter);
            navigationView = Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            txtTitleToolbar.Text = AppConstants.WORKOEDER;
            username1 = Activity.FindViewById<TextView>(Resource.Id.username);
            username1.Visibility = ViewStates.Gone;
            web_view = view.FindViewById<WebView>(Resource.Id.webview);
            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            tvProgressText = view.FindViewById<TextView>(Resource.Id.tvProgressText);
            btnPrevious = view.FindViewById<Button>(Resource.Id.btnPrevious);
            btnNext = view.FindViewById<Button>(Resource.Id.btnNext);
            spPageIndex = view.FindViewById<Spinner>(Resource.Id.spPageIndex);
            ProgressBar = view.FindViewById<ProgressBar>(Resource.Id.loadingbar);
        }

        private void SetRoles()
        {
            List<global::TALRIVIA.Models.Roles> roleList = new SettingManager().GetRoles();
            if (roleList != null)
            {
                foreach (global::TALRIVIA.Models.Roles role in roleList)
                {
                    role.RoleName.Equals("FRMWORKORDADD");
                }
            }
        }
        public void ShowProgressBar(bool show)
        {
            // Callable from any thread, since the change runs through RunOnUiThread. While the
            // overlay shows, the window is flagged NotTouchable so touches are blocked until it is
            // hidden. Any exception, such as a null activity, is swallowed.
            try
            {
                activity.RunOnUiThread(() =>
                {
                    if (show)
                    {
                        // isShowingDialog changes only when the posted action runs, so a caller on
                        // the loading thread may still read the old value for a moment.
                        isShowingDialog = true;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Only isLandscape is updated here; the list is not reloaded on rotation.
            base.OnConfigurationChanged(newConfig);
            // Checks the orientation of the screen
            if (newConfig.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                isLandscape = false;
                System.Console.WriteLine("Changed to portrait");
            }
            else if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                isLandscape = true;
                System.Console.WriteLine("Changed to landscape");
            }
        }

        private void LoadWOList()
        {
            try
            {
                // Runs on the loading thread. A null result from the manager makes FilterItems
                // throw inside Enumerable.Where, which lands in the catch and leaves the previous
                // rows in place.
                workOrderList = FilterItems(workOrderManager.GetWorkOrderList(vMFilterCriteria));
                if (workOrderList != null && workOrderList.Count != 0)
                {
                    var lastWorkOrder = workOrderList.LastOrDefault();
                    // ListCount on the last row is read as the total number of matches. With page
                    // size 50, a total of 120 leaves a remainder of 20 and gives 3 pages, while a
                    // total of 100 gives exactly 2.
                    if ((lastWorkOrder.ListCount % wolistcount_init) == 0)
                    {
                        spinnerLimit = (lastWorkOrder.ListCount / wolistcount_init);
                    }
                    else
                    {
                        spinnerLimit = (lastWorkOrder.ListCount / wolistcount_init) + 1;
                    }
                }
                // An empty page keeps the earlier spinnerLimit. The overlay is hidden before the
                // bind is posted, so the UI briefly becomes touchable before the rows appear.
                ShowProgressBar(false);
                Log.Debug("***********************************&&&&&&&&&&&&&&", "LOADER STOP  " + System.DateTime.Now.ToString());
                activity.RunOnUiThread(() =>
                {
                    BindWorkOrderList();
                });
            }
            catch (Exception)
            {
                ShowProgressBar(false);
            }
        }

        private void BindWorkOrderList()
        {
            // Runs on the UI thread. The paging controls are made visible first, then hidden again
            // for empty results, and the labels are rebuilt by BindSpinner unless a paging button
            // started this load.
            btnPrevious.Visibility = ViewStates.Visible;
            btnNext.Visibility = ViewStates.Visible;
            spPageIndex.Visibility = ViewStates.Visible;
            BindSpinner();
            priorityList = new List<WOPriority>();
            // Priorities are read fresh on each bind and handed to the adapter.
            priorityList = new SettingManager().GetAllPriorities();
            // A row count other than 1, including 0, uses this branch. Exactly one row, or a null
            // list, falls to the single-result branch below.
            if (workOrderList != null && workOrderList.Count != 1)
            {
                if (workOrderList.Count == 0)
                {
                    tvNoResultFound.Visibility = ViewStates.Visible;
                    tvFilter.Visibility = ViewStates.Visible;
                    btnPrevious.Visibility = ViewStates.Gone;
                    btnNext.Visibility = ViewStates.Gone;
                    spPageIndex.Visibility = ViewStates.Gone;

                    return;
                }
                else
                {
                    if (vMFilterCriteria != null)
                    {
                        // Previous is hidden on page 1. Next is hidden whenever the page holds
                        // fewer rows than the page size, for example 37 rows on a page of 50.
                        btnPrevious.Visibility = ((vMFilterCriteria.PageCount) == 1) ? ViewStates.Invisible : ViewStates.Visible;
                        btnNext.Visibility = (workOrderList.Count != (wolistcount_init)) ? ViewStates.Invisible : ViewStates.Visible;
                    }
                }
                
                adapterWOList = new WorkOrderListAdapter(workOrderList, Activity, this, mRecyclerViewWOList, sortWorkOrderListItem, priorityList, vmFilterCriteriaParselable, time_interval);
                mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
                mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
                mRecyclerViewWOList.SetAdapter(adapterWOList);
            }
            else
            {
                // A single-result load that came back empty shows the no-result text and hides
                // paging, but leaves the filter link as it is.
                if ((workOrderList != null) && workOrderList.Count == 0)
                {
                    tvNoResultFound.Visibility = ViewStates.Visible;
                    btnPrevious.Visibility = ViewStates.Gone;
                    btnNext.Visibility = ViewStates.Gone;
                    spPageIndex.Visibility = ViewStates.Gone;
                    return;
                }
                else
                {
                    // One row after a scan asking for the update action opens that order instead
                    // of listing it, unless it is declined or a decline just happened.
                    if ((workOrderList != null) && workOrderList.Count == 1 && IsFromUpdate)
                    {
                        if (workOrderList[0].IsDecline == 0 && !IsFromDecline)
                        {
                            var sa = AppConstants.GetCurrentServiceAreaName();
                            if (workOrderList[0].SA != null)
                            {
                                // The row's area is compared by name with the current default
                                // area. A mismatch asks before switching: SUB_ACTION carries the
                                // area name and Pos carries the work order id, which the
                                // four-argument onYes reads back. When SA is null, neither path
                                // runs and the list is left unbound.
                                if (!(workOrderList[0].SA).Equals(sa))
                                {
                                    Bundle args = new Bundle();
                                    args.PutString(AppConstants.ALERT_TITLE, "If you want to view this work order, your default service area will be changed. Do you want to continue?");
                                    args.PutString(AppConstants.ACTION, AppConstants.CHANGE_SA_ACTION);
                                    args.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, false);
                                    args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                                    args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
                                    args.PutString(AppConstants.SUB_ACTION, workOrderList[0].SA);
                                    args.PutInt("Pos", workOrderList[0].WorkOrderId);
                                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                                    CustomAlertDeleteDialogFragment alertDialog = new CustomAlertDeleteDialogFragment
                                    {
                                        Arguments = args
                                    };
                                    alertDialog.SetTargetFragment(this, 1);
                                    alertDialog.Cancelable = false;
                                    alertDialog.Show(transaction, "custom_dilog_fragment");
                                    return;
                                }
                                else
                                {
                                    // Same area, so the order opens at once with its area,
                                    // department, location, group id and the current filter,
                                    // letting the update screen return to this filter.
                                    ShowProgressBar(true);
                                    string sAId = workOrderList[0].SA;
                                    int workOrderId = workOrderList[0].WorkOrderId;
                                    string departmentName = workOrderList[0].Department;
                                    string locationName = workOrderList[0].Location;
                                    UpdateWorkOrderFragment frgmentWorkOrder = new UpdateWorkOrderFragment();

                                    var args = new Bundle();
                                    args.PutInt(AppConstants.WO_NO, workOrderId);
                                    args.PutInt("ISACCEPTED", workOrderList[0].IsAccept);
                                    args.PutString("serviceAreaId", sAId);
                                    args.PutString(AppConstants.DEPARTMENT, departmentName);
                                    args.PutString(AppConstants.LOCATION, locationName);
                                    args.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                                    args.PutInt("groupID", workOrderList[0].GroupWoId);
                                    args.PutString("Fragment", AppConstants.CHANGE_SERVICE_AREA);
                                    frgmentWorkOrder.Arguments = args;
                                    ((MainActivity)activity).LoadFragmentManager(frgmentWorkOrder, true);
                                    ShowProgressBar(false);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A declined order, or one reached after a decline, is listed instead
                            // of opened.
                            adapterWOList = new WorkOrderListAdapter(workOrderList, Activity, this, mRecyclerViewWOList, sortWorkOrderListItem, priorityList, vmFilterCriteriaParselable, time_interval);
                            mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
                            mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
                            mRecyclerViewWOList.SetAdapter(adapterWOList);
                        }
                    }
                    else
                    {
                        if (vMFilterCriteria != null)
                        {
                            // A lone row from any other path is bound as a normal list with the
                            // same paging rules as the multi-row branch.
                            btnPrevious.Visibility = ((vMFilterCriteria.PageCount) == 1) ? ViewStates.Invisible : ViewStates.Visible;
                            btnNext.Visibility = (workOrderList.Count != (wolistcount_init)) ? ViewStates.Invisible : ViewStates.Visible;
                        }
                        adapterWOList = new WorkOrderListAdapter(workOrderList, Activity, this, mRecyclerViewWOList, sortWorkOrderListItem, priorityList, vmFilterCriteriaParselable, time_interval);
                        mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
                        mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
                        mRecyclerViewWOList.SetAdapter(adapterWOList);
                    }
                }
            }
        }

        private void BindSpinner()
        {
            try
            {
                // Labels are built only for full reloads. A paging step keeps the existing labels
                // so the spinner position set by the button is not reset to the first page.
                if (!isFormNext && !isFromPrevious)
                {
                    // i advances in step with j, so spinnerLimit 3 yields "Page 1", "Page 2",
                    // "Page 3", and spinnerLimit 0 yields an empty spinner.
                    int i = 1;
                    List<String> pageLabels = new List<String>();
                    for (int j = 1; j <= spinnerLimit; j++)
                    {
                        if (i <= spinnerLimit)
                        {
                            pageLabels.Add("Page " + i);
                            i = ++i;
                        }
                    }
                    // The handler is removed before it is added, so each rebuild keeps a single
                    // subscription to the same handler.
                    spPageIndex.ItemSelected -= Spinner_ItemSelected;
                    spPageIndex.ItemSelected += Spinner_ItemSelected;

                    ArrayAdapter pageAdapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleSpinnerItem, pageLabels);
                    pageAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    // Setting a new adapter replaces the labels; errors are logged through
                    // PrintErrorMessage instead of being thrown.
                    spPageIndex.Adapter = pageAdapter;
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // User choices set the page from the position, so position 0 becomes PageCount 1.
            // After a restore the saved position is reselected instead and the flag is cleared, so
            // the next event takes the user's choice.
            if (isfromDropDownSelection != 1)
            {
                if (!isFromSaveInstance)
                {
                    Spinner spinner = (Spinner)sender;
                    vMFilterCriteria.PageCount = e.Position + 1;
                    currentPosition = e.Position;
                }
                if (isFromSaveInstance)
                {
                    spPageIndex.SetSelection(currentPosition);
                    isFromSaveInstance = false;
                }

                // This page is fetched directly on the UI thread, with no loading overlay and no
                // change to spinnerLimit, then bound with the same Previous and Next rules as
                // BindWorkOrderList.
                workOrderList = FilterItems(workOrderManager.GetWorkOrderList(vMFilterCriteria));
                if (vMFilterCriteria != null)
                {
                    btnPrevious.Visibility = ((vMFilterCriteria.PageCount) == 1) ? ViewStates.Invisible : ViewStates.Visible;
                    btnNext.Visibility = (workOrderList.Count != (wolistcount_init)) ? ViewStates.Invisible : ViewStates.Visible;
                }

                adapterWOList = new WorkOrderListAdapter(workOrderList, Activity, this, mRecyclerViewWOList, sortWorkOrderListItem, priorityList, vmFilterCriteriaParselable, time_interval);
                mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
                mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
                mRecyclerViewWOList.SetAdapter(adapterWOList);
            }
            isfromDropDownSelection++;
        }

        public void ShowDeclineReason(int workOrderId, int itemPosition, bool status)
        {
          
        }

        public void GetSortedList(IList<string> workOrderListItem)
        {
            // Callback from the sort dialog. The new column order is kept for later binds and the
            // current rows are rebound at once, with no reload.
            sortWorkOrderListItem = workOrderListItem;
            adapterWOList = new WorkOrderListAdapter(workOrderList, Activity, this, mRecyclerViewWOList, workOrderListItem, priorityList, vmFilterCriteriaParselable, time_interval);
            mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
            mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
            mRecyclerViewWOList.SetAdapter(adapterWOList);
        }

        internal void ShowRequestText(string result)
        {
            // Shows an OK-only alert carrying the given text, with no follow-up action.
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, result);
            args.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment alertDialog = new CustomAlertDialogFragment
            {
                Arguments = args
            };
            alertDialog.SetTargetFragment(this, 1);
            alertDialog.Cancelable = false;
            alertDialog.Show(transaction, "custom_dilog_fragment");
        }

        internal void DislayNetworkConnectivity(int saID, int controlId, int assignEngg)
        {
            // The service area, control and engineer ids are appended as query values, and the
            // address is opened by whatever activity handles ActionView.
            string url = "https://reports.example/webenterprisesales/reports/reportviewer.aspx?id=networkeqinv&corp_id=" + saID.ToString() + "&eqid=" + controlId.ToString() + "&uid=" + assignEngg.ToString();
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }


        internal void DisplayHighRisk(int saID, int workOrederId)
        {
            // Appends the service area and work order ids as query values and opens the address
            // with ActionView.
            string url = "https://reports.example/webenterprisesales/reports/reportviewer.aspx?id=ephieqinv&corp_id=" + saID.ToString() + "&woid=" + workOrederId.ToString();
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        internal void GetControlIdHistory(int saID, string controlId)
        {
            // The address is built from the employee's stored report base URL plus the area and
            // the control number; the employee details must exist or this throws.
            SettingManager settingsManager = new SettingManager();
            EmployeeInfo details = settingsManager.GetEmployeeDetails();

            string url = details.WebReportURL + "?id=history&corp_id=" + saID.ToString() + "&CONTROLNO=" + controlId;
            if (url != null)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
        }

        internal void GetAgeOfDeviceHistory(int controlId)
        {
            // Builds a device age report address from the stored report base URL and the control
            // id, then opens it with ActionView.
            SettingManager settingsManager = new SettingManager();
            EmployeeInfo details = settingsManager.GetEmployeeDetails();

            string url = details.WebReportURL + "?id=hr_age&eqinv_id=" + controlId;

            if (url != null)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
        }

        internal void GetAttachmentHistory(int WorkorderId, int controlId)
        {
            // Builds an attachment report address from the stored base URL with the work order and
            // control ids, then opens it with ActionView.
            SettingManager settingsManager = new SettingManager();
            EmployeeInfo details = settingsManager.GetEmployeeDetails();
            string url = details.WebReportURL + "?id=hr_attachment&workord_id=" + WorkorderId + "&eqinv_id=" + controlId;
            if (url != null)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
        }

        internal void DeleteWorkOrder(int workorder_Id, int position)
        {
            // Only asks for confirmation. The delete itself happens in the four-argument onYes
            // when the dialog reports WO_DELETE_ACTION, with Pos as the adapter position and EQID
            // carrying the work order id.
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, "Do you want to delete the Work order?");
            args.PutString(AppConstants.ACTION, AppConstants.WO_DELETE_ACTION);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            args.PutInt("Pos", position);
            args.PutInt(AppConstants.EQID, workorder_Id);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDeleteDialogFragment alertDialog = new CustomAlertDeleteDialogFragment
            {
                Arguments = args
            };
            alertDialog.SetTargetFragment(this, 1);
            alertDialog.Cancelable = false;
            alertDialog.Show(transaction, "custom_dilog_fragment");
        }

        internal void DisplayRTLS(int saID, int workOrederId)
        {
            // Builds the same query shape as DisplayHighRisk and DisplayEphi, with the area and
            // work order ids, and opens it with ActionView.
            string url = "https://reports.example/webenterprisesales/reports/reportviewer.aspx?id=ephieqinv&corp_id=" + saID.ToString() + "&woid=" + workOrederId.ToString();
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        internal void DisplayVender(int manufacutrerId)
        {
            // Only the first vendor returned for the manufacturer is shown; when the list is null
            // or empty no alert appears.
            List<Vendors> details = new EquipmentManager().GetManufacturerList(manufacutrerId);
            if (details != null && details.Count > 0)
            {
                string result = "Vendor's Name: " + details[0].VendorName + " \nVendor's Email: " + details[0].EmailId + " \nVendor's Contact #: " + details[0].PhoneNumber;
                Bundle args = new Bundle();
                args.PutString(AppConstants.ALERT_TITLE, result);
                args.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
                args.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, false);
                args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                CustomAlertDialogFragment alertDialog = new CustomAlertDialogFragment
                {
                    Arguments = args
                };
                alertDialog.SetTargetFragment(this, 1);
                alertDialog.Cancelable = false;
                alertDialog.Show(transaction, "custom_dilog_fragment");
            }
        }


        internal void DisplayEphi(int saID, int workOrederId)
        {
            // Appends the area and work order ids as query values and opens the address with
            // ActionView.
            string url = "https://reports.example/webenterprisesales/reports/reportviewer.aspx?id=ephieqinv&corp_id=" + saID.ToString() + "&woid=" + workOrederId.ToString();
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        
        /// <summary>
        /// Starts a background load. The overlay is shown only if it is not already up, so a
        /// restored overlay is not shown twice. Each call replaces loadThread, so OnDestroy can
        /// stop only the latest load.
        /// </summary>
        internal void GetWOListAndBind()
        {
            if (!isShowingDialog)
            {
                Log.Debug("***********************************&&&&&&&&&&&&&&", "LOADER START  " + System.DateTime.Now.ToString());
                ShowProgressBar(true);
            }
            // Earlier loads are not stopped when this field is replaced. Each finished load posts
            // its own bind, so the one that finishes last decides what is shown.
            loadThreadDelegate = new ThreadStart(LoadWOList);
            loadThread = new Thread(loadThreadDelegate);
            loadThread.Start();
        }

        internal void GetWOListUpdateAccepted(int itemPosition, int workOrderId)
        {
            // Reloads the current page exactly like GetWOListAndBind, showing the overlay only if
            // it is not already up.
            if (!isShowingDialog)
            {
                ShowProgressBar(true);
            }
            loadThreadDelegate = new ThreadStart(LoadWOList);
            loadThread = new Thread(loadThreadDelegate);
            loadThread.Start();
        }

        internal void ViewAttachmentList(int WOId)
        {
        }

        internal void GetWorkOrderAlreadyAccepted(string msg, int empId, int groupId)
        {
        }

        public void GetDeclineList(Activity activity, int itemPosition, bool isNetConnected)
        {
            // When connected, the row is removed locally at once and IsFromDecline is set so a
            // single-row reload is listed rather than opened; this reload shows no overlay.
            // itemPosition must be within workOrderList. Offline, only the reload runs, with the
            // overlay.
            if (isNetConnected)
            {
                IsFromDecline = true;
                workOrderList.Remove(workOrderList[itemPosition]);
                adapterWOList.NotifyItemRemoved(itemPosition);
                adapterWOList.NotifyDataSetChanged();
                loadThreadDelegate = new ThreadStart(LoadWOList);
                loadThread = new Thread(loadThreadDelegate);
                loadThread.Start();

            }
            else
            {
                if (!isShowingDialog)
                {
                    ShowProgressBar(true);
                }
                loadThreadDelegate = new ThreadStart(LoadWOList);
                loadThread = new Thread(loadThreadDelegate);
                loadThread.Start();
            }
        }

        public void onYes(string action, string subAction, int pos)
        {
            // Confirmed switch of the default area. Every selected area is unselected in memory,
            // and only the area whose id equals serviceAreaId is marked and saved through
            // SetAreaSelected.
            if (action == AppConstants.CHANGE_SA_ACTION)
            {
                settingsManager = new SettingManager();
                lstAreas = settingsManager.GetAreas();
                foreach (Areas areaSelected in lstAreas)
                {
                    if (areaSelected.IsSelected)
                    {
                        areaSelected.IsSelected = false;
                    }
                    if (areaSelected.Id == serviceAreaId)
                    {
                        areaSelected.IsSelected = true;
                        settingsManager.SetAreaSelected(areaSelected);
                    }
                }

                ShowProgressBar(true);
                UpdateWorkOrderFragment frgmentWorkOrder = new UpdateWorkOrderFragment();
                Bundle bundle = new Bundle();
                string departmentName, locationName;
                // Department and location are taken from the first row, so workOrderList must hold
                // at least one row when this runs.
                departmentName = workOrderList[0].Department;
                locationName = workOrderList[0].Location;
                bundle.PutBoolean("IsShowFooter", false);
                bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                bundle.PutInt("serviceAreaId", serviceAreaId);
                bundle.PutParcelable("VMWorkOder", vmworkorderList);
                bundle.PutString(AppConstants.DEPARTMENT, departmentName);
                bundle.PutString(AppConstants.LOCATION, locationName);
                bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER);
                frgmentWorkOrder.Arguments = bundle;
                ((MainActivity)activity).LoadFragmentManager(frgmentWorkOrder, true);
                ShowProgressBar(false);
            }
        }

        public void onNo(string action, string subAction)
        {
            // Declining the area switch leaves the default area unchanged and shows the loaded
            // rows as a normal list.
            if (action.Equals(AppConstants.CHANGE_SA_ACTION))
            {
                adapterWOList = new WorkOrderListAdapter(workOrderList, Activity, this, mRecyclerViewWOList, sortWorkOrderListItem, priorityList, vmFilterCriteriaParselable, time_interval);
                mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
                mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
                mRecyclerViewWOList.SetAdapter(adapterWOList);
            }
        }

        public void onYes(string action, string subAction, int pos, int id)
        {
            // The server must answer exactly "success". The row at pos is then removed locally and
            // the page is reloaded, which refills it from the server.
            if (action.Equals(AppConstants.WO_DELETE_ACTION))
            {
                int WorkOrderID = id;
                string status = new WorkOrderManager().DeleteWorkOrder(WorkOrderID);
                if (status == "success")
                {
                    workOrderList.Remove(workOrderList[pos]);
                    adapterWOList.NotifyItemRemoved(pos);
                    adapterWOList.NotifyDataSetChanged();
                    GetWOListAndBind();
                }
            }
            else if (action.Equals(AppConstants.CHANGE_SA_ACTION))
            {
                // Here pos is the work order id and subAction the area name that BindWorkOrderList
                // put in the dialog's arguments; both go to UpdateWorkOrderFragment unchanged.
                ShowProgressBar(true);
                UpdateWorkOrderFragment frgmentWorkOrder = new UpdateWorkOrderFragment();
                Bundle bundle = new Bundle();
                bundle.PutInt(AppConstants.WO_NO, pos);
                bundle.PutString("serviceAreaId", subAction);
                bundle.PutString("Fragment", AppConstants.CHANGE_SERVICE_AREA);
                frgmentWorkOrder.Arguments = bundle;
                ((MainActivity)activity).LoadFragmentManager(frgmentWorkOrder, true);
                ShowProgressBar(false);
            }
        }

        private void AcceptWOAlreadyAccepted(int empID, int workOrderId, bool isAccepted)
        {
            try
            {
                // The accept call runs on the calling thread. On a trimmed "success" the list
                // reloads on a thread that is not kept in loadThread, so OnDestroy does not abort
                // it; failures are only logged.
                string status = new WorkOrderManager().AcceptWorkorder(empID, workOrderId, isAccepted);
                if (status.Trim().Equals("success"))
                {
                    if (!isShowingDialog)
                    {
                        ShowProgressBar(true);
                    }
                    ThreadStart childref = new ThreadStart(LoadWOList);
                    Thread childThread = new Thread(childref);
                    childThread.Start();
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        public void onYes(string action, string subAction, int emp, int group, bool EOC)
        {
            // Only ACCEPT_ACTION is handled. The group id is passed in the work order id position
            // and the accept flag is always true.
            if (action.Equals(AppConstants.ACCEPT_ACTION)) {
                int empId = emp;
                int groupId = group;
                bool status = true;
                AcceptWOAlreadyAccepted(empId, groupId, status);
            }
        }

        internal bool getPermisison()
        {
            // Returns true only when write access is already granted. Otherwise it starts a
            // request and returns false; the answer arrives in OnRequestPermissionsResult.
            bool permission = false;
            if ((int)Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.WriteExternalStorage) == (int)Android.Content.PM.Permission.Granted)
            {
                permission = true;
            }
            else
                Android.Support.V4.App.ActivityCompat.RequestPermissions(Activity, new string[] { Android.Manifest.Permission.WriteExternalStorage }, AppConstants.WRITE_FILE_REQUEST);
            return permission;
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if ((requestCode == AppConstants.WRITE_FILE_REQUEST) || (requestCode == AppConstants.CAMERA_REQUEST))
            {
                // For the write-file and camera request codes, the storage alert is shown unless
                // exactly two results came back and the first is granted. Other request codes go
                // to the base class.
                if ((grantResults.Length != 2) || (grantResults[0] != Android.Content.PM.Permission.Granted))
                {
                    acceptAttachmentCall();
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        void acceptAttachmentCall()
        {
            // Explains with an OK-only alert that storage access is needed. The NONE action leaves
            // the dialog with nothing further to do.
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, "File storage access is required to select files.");
            args.PutString(AppConstants.ACTION, AppConstants.NONE);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDeleteDialogFragment alertDialog = new CustomAlertDeleteDialogFragment
            {
                Arguments = args
            };
            alertDialog.SetTargetFragment(this, 1);
            alertDialog.Cancelable = false;
            alertDialog.Show(transaction, "custom_dilog_fragment");
        }

        public void showAlertAccept(string wo_no, string name)
        {

            // The three alert methods here share SAVE_EQU_ACTION with KEY_CHECK_ASSIGED_WO and
            // differ only in text. They use the host activity's FragmentManager rather than this
            // fragment's own.
            string result = "This work order " + wo_no + " already been accepted by " + name;
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, result);
            args.PutString(AppConstants.ACTION, AppConstants.SAVE_EQU_ACTION);
            args.PutString(AppConstants.SUB_ACTION, AppConstants.KEY_CHECK_ASSIGED_WO);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = activity.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
                Cancelable = false
            };
            customAlertDialogFragment.SetTargetFragment(this, 1);
            customAlertDialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        public void showAlertAcceptNotPresent(string msg)
        {

            string result = msg;
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, result);
            args.PutString(AppConstants.ACTION, AppConstants.SAVE_EQU_ACTION);
            args.PutString(AppConstants.SUB_ACTION, AppConstants.KEY_CHECK_ASSIGED_WO);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = activity.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
                Cancelable = false
            };
            customAlertDialogFragment.SetTargetFragment(this, 1);
            customAlertDialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        public void showAlert(string msg)
        {
            string result = msg;
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, result);
            args.PutString(AppConstants.ACTION, AppConstants.SAVE_EQU_ACTION);
            args.PutString(AppConstants.SUB_ACTION, AppConstants.KEY_CHECK_ASSIGED_WO);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = activity.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
                Cancelable = false
            };
            customAlertDialogFragment.SetTargetFragment(this, 1);
            customAlertDialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        public static Activity GetActivity()
        {
            // Returns the activity from the most recent OnCreateView, even after that view is
            // destroyed.
            return myActivity;
        }

        public void getScreenOrientation()
        {
            IWindowManager windowManager = Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            SurfaceOrientation orientation = windowManager.DefaultDisplay.Rotation;

            // Rotation 0 or 180 counts as portrait and any other rotation as landscape; only
            // isLandscape is updated.
            if ((orientation == SurfaceOrientation.Rotation0) || (orientation == SurfaceOrientation.Rotation180))
            {
                isLandscape = false;
            }
            else
            {
                isLandscape = true;
            }
        }

        internal List<VMWorkOrderListing> FilterItems(List<VMWorkOrderListing> wolist)
        {
            // Keeps every row whose Status is not exactly "CLOSED". The match is case-sensitive,
            // so OPEN, CLOSED and Closed keep OPEN and Closed. The result is stored in finalWOlist
            // and returned, and a null input throws.
            finalWOlist = new List<VMWorkOrderListing>(wolist.Where(
           delegate (VMWorkOrderListing workOrder)
           {
               return workOrder.Status != "CLOSED";
           }
       ));
            return finalWOlist;
        }

        private void StartLoader()
        {
            // Shows a non-cancelable progress dialog under the tag "dialog_progress", which
            // StopLoader uses when no instance is held.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment();
            dialogFragment.Cancelable = false;
            Bundle bundle = new Bundle();
            bundle.PutString("UpdateWO", "truee");
            dialogFragment.Arguments = bundle;
            dialogFragment.Show(transaction, "dialog_progress");
        }

        private void StopLoader()
        {
            try
            {
                // Dismisses the held dialog, or else the one found by tag. Any failure, including
                // no dialog found, is swallowed.
                if (this.dialogFragment != null)
                {
                    this.dialogFragment.Dismiss();
                }
                else
                {
                    var dialogFragment = (ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
                    dialogFragment.Dismiss();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
