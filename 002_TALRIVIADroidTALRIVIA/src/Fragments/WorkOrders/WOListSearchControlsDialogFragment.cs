/*
 * Collects work-order search filters in a dialog and opens a WorkOrdersListFragment with them
 * packed into its arguments bundle. The filters are a search-number pattern with its key text,
 * status, schedule and sort radio groups, location and action text, an area-level spinner,
 * department, priority, status and service-area spinners, and three date ranges. OnCreateView
 * binds the views, fills the spinners and then restores the previous filters from Arguments. The
 * spinner handlers keep ids, names and positions in fields and in AppPreferences. Dates travel as
 * strings in Common.Constants.DATE_FORMAT, and a formatted DateTime.MinValue means the date is not
 * set.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using System;
using TALRIVIA.Common;
using System.Linq;
using Android.Content;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using System.Text.RegularExpressions;
using Android.Text;
using TALRIVIA.Models;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    /// <summary>
    /// Dialog fragment whose fields hold the working filter state between the view callbacks and
    /// the two buttons that build the result bundle.
    /// </summary>
    public class WOListSearchControlsDialogFragment : DialogFragment
    {
        Dialog dialog;
        RadioGroup radioGroup, rgNumbers;
        /// <summary>
        /// key is the search text sent as SEARCH_KEY, and radioSelection is the status word ("All",
        /// "Completed", "Assigned" or "Accepted") read from the status radio group.
        /// </summary>
        string key = string.Empty, radioSelection = string.Empty, currentRadioSelection = string.Empty, Schdule_UnShedule_Radio = string.Empty;
        /// <summary>
        /// Holds the text of the chosen area-spinner item, set only for the item names listed in
        /// spinner_ItemSelected.
        /// </summary>
        string SearchBy = string.Empty;
        /// <summary>
        /// Names of the chosen spinner items, "ALL" for the synthetic first entry of each list.
        /// </summary>
        public string priorityName = string.Empty, statusName = string.Empty, departmentName = string.Empty;
        EditText txtStatusStartDate, txtStatusEndDate, txtIssueStartDate, txtIssueEndDate, txtDueStartDate, txtDueEndDate;
        RadioButton all, assign, completed, accpeted;
        /// <summary>
        /// Unset dates stay DateTime.MinValue, which is formatted into the bundle and recognised as
        /// empty again by GetIntentValue.
        /// </summary>
        DateTime status_start, status_end, issue_start, issue_end, due_start, due_end;
        /// <summary>
        /// Raw date strings read back from Arguments before they are compared with the formatted
        /// DateTime.MinValue and parsed.
        /// </summary>
        string str_status_start, str_status_end, str_issue_start, str_issue_end, str_due_start, str_due_end;
        RadioButton rbWoNumber, rbControlNumber, rbAssetNumber, rbAllSchduleUnschdeule, rbSchedule, rbUnSchedule, rbPriority, rbascending, rbdescending;
        EditText txtSearch, txtLocation, txtAction;
        string locationKey, deptKey, actionKey;
        /// <summary>
        /// WorkOrderBy is 0, 1 or 2 for all, scheduled or unscheduled, and control_wo is 1, 2 or 3
        /// for WO, control or asset number, as set in BtnSearch_Click.
        /// </summary>
        int WorkOrderBy, control_wo, SearchByID;
        Spinner spinnerServiceAreas, spArea, spPriority, spStatus, spDepartment;
        int currentPatternSelection, currentScdeuleSelection;
        List<Areas> lstAreas;
        SettingManager settingsManager;
        ImageButton btnSearch, btnSearchCancel, btnIssueStartDate, btnIssueEndDate, btnStatusStartDate, btnStatusEndDate, btnRefresh, btnDueStartDate, btnDueEndDate;
        /// <summary>
        /// Spinner ids are -1 for the synthetic "ALL" entries, while serviceAreaId uses 0 for its
        /// "ALL" entry; the index fields are positions in the lists after "ALL" was inserted at 0.
        /// </summary>
        public int serviceAreaId = 0, priorityId = 0,priorityIndex = 0, statusId = 0, statusIndex = 0, departmentId = 0, departmetIndex = 0;
        public string serviceAreaName = string.Empty;
        TextView serviceArea;
        public Context mContext;
        List<WOStatus> getStatus;
        List<WOPriority> getPriority;
        List<Department> getDepartment;
        bool isSelectedDefault;
        ArrayAdapter adapter;
        static int is_Min_Selected;
        PriorityListAdapter priorityListAdapter;
        StatusListAdapter statusListAdapter;
        DepartmentListAdapter deptListAdapter;
        /// <summary>
        /// Set to true by every date-picker callback.
        /// </summary>
        bool isFormChanged;
        /// <summary>
        /// Set only by RefreshUI; BtnSearchCancel_Click reloads the list with reset filters only
        /// when it is true.
        /// </summary>
        bool isResetapplied;
        /// <summary>
        /// Sort choice: 2 is by priority, 0 ascending, 1 descending, matching the three sort radio
        /// buttons.
        /// </summary>
        int SortByValue;
        /// <summary>
        /// Casts Activity to MainActivity, so the dialog may only be hosted by that activity.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ((MainActivity)Activity).HideSoftKeyboard();
        }
        /// <summary>
        /// Order matters: InitView must run first because every later step uses the bound views.
        /// setArea and the spinner setters must run before GetIntentValue, which looks up adapter
        /// positions and calls SetSelection with stored indexes. SetServiceArea comes after
        /// GetIntentValue so it sees the restored serviceAreaId. Checkboxbox runs last so the
        /// keyboard type follows the restored number pattern.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.dialog_search_controls, container, false);
            InitView(view);
            Constants.SetDateTimeFormat();
            setArea();
            SetDynamicLabels();
            FnClickEvents();
            SetDepartment();
            SetPriority();
            SetStatus();
            GetIntentValue();
            SetServiceArea();
            Checkboxbox();
            return view;
        }
        /// <summary>
        /// Clears ShowsDialog before letting the base class finish the dismissal.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            ShowsDialog = false;
            base.OnDismiss(dialog);
        }
        /// <summary>
        /// Loads statuses, puts a synthetic "ALL" entry with id -1 at position 0 and binds them to
        /// the status spinner, so every real status sits one position later than in the loaded
        /// list. If the manager returns null, the spinner gets no adapter and no handler.
        /// </summary>
        void SetStatus()
        {
            getStatus = new WorkOrderManager().GetStatuses();
            if (getStatus != null)
            {
                WOStatus wOStatus = new WOStatus
                {
                    StatusName = "ALL",
                    WOStatusId = -1
                };
                // Inserting at 0 is what makes a stored STATUS_INDEX of 0 mean "ALL".
                getStatus.Insert(0, wOStatus);
                statusListAdapter = new StatusListAdapter(Activity, Resource.Layout.list_adapter, getStatus);
                spStatus.Adapter = statusListAdapter;
                // Android also reports the spinner's initial selection through this event, so the
                // handler can run without a user touch and overwrite the fields.
                spStatus.ItemSelected += SpinnerStatus_ItemSelected;
            }

        }
        /// <summary>
        /// Copies the id, name and position of the picked entry into the fields sent by the
        /// buttons, and saves the name and position in AppPreferences. Example: position 0 gives
        /// statusId -1 and statusName "ALL".
        /// </summary>
        void SpinnerStatus_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            statusId = getStatus.ElementAt(e.Position).WOStatusId;
            statusName = getStatus.ElementAt(e.Position).StatusName;
            AppPreferences.getInstance().putString(AppConstants.STATUS_SEQU, statusName);
            statusIndex = e.Position;
            AppPreferences.getInstance().putInt(AppConstants.STATUS_INDEX, e.Position);
        }

        /// <summary>
        /// Same pattern as SetStatus for priorities: "ALL" with id -1 goes first, so stored
        /// priority indexes count it as position 0.
        /// </summary>
        void SetPriority()
        {
            getPriority = new WorkOrderManager().GetPriorities();
            if (getPriority != null)
            {
                WOPriority wOPriority = new WOPriority
                {
                    PriorityName = "ALL",
                    WOPriorityId = -1
                };
                getPriority.Insert(0, wOPriority);
                priorityListAdapter = new PriorityListAdapter(Activity, Resource.Layout.list_adapter, getPriority);
                spPriority.Adapter = priorityListAdapter;
                spPriority.ItemSelected += SpinnerPriority_ItemSelected;
            }

        }
        /// <summary>
        /// Copies the picked priority into priorityId, priorityName and priorityIndex, and saves
        /// the name and position in AppPreferences.
        /// </summary>
        void SpinnerPriority_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            priorityId = getPriority.ElementAt(e.Position).WOPriorityId;
            priorityName = getPriority.ElementAt(e.Position).PriorityName;
            AppPreferences.getInstance().putString(AppConstants.PRIORITY_SEQU, priorityName);
            priorityIndex = e.Position;
            AppPreferences.getInstance().putInt(AppConstants.PRIORITY_INDEX, e.Position);
        }

        /// <summary>
        /// Same pattern as SetStatus for departments; a null result leaves the department spinner
        /// without an adapter.
        /// </summary>
        void SetDepartment()
        {
            getDepartment = new WorkOrderManager().GetDepartments();
            if (getDepartment != null)
            {
                Department department = new Department
                {
                    DepartmentName = "ALL",
                    DepartmentId = -1
                };
                getDepartment.Insert(0, department);
                deptListAdapter = new DepartmentListAdapter(Activity, Resource.Layout.list_adapter, getDepartment);
                spDepartment.Adapter = deptListAdapter;
                spDepartment.ItemSelected += SpinnerDepartment_ItemSelected;
            }

        }
        /// <summary>
        /// Copies the picked department into departmentId, departmentName and departmetIndex, and
        /// saves the name and position in AppPreferences.
        /// </summary>
        void SpinnerDepartment_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            departmentId = getDepartment.ElementAt(e.Position).DepartmentId;
            departmentName = getDepartment.ElementAt(e.Position).DepartmentName;
            AppPreferences.getInstance().putString(AppConstants.DEPARTMENT_SEQU, departmentName);
            departmetIndex = e.Position;
            AppPreferences.getInstance().putInt(AppConstants.DEPARTMENT_INDEX, e.Position);
        }

        /// <summary>
        /// Fills the area-level spinner from the Search string-array resource. The adapter is kept
        /// in a field because GetIntentValue uses it to find the position of the restored SearchBy
        /// text.
        /// </summary>
        void setArea()
        {
            spArea.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_ItemSelected);
            adapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.Search, Android.Resource.Layout.SimpleSpinnerItem);
            // Specify the layout to use when the list of choices appears
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Apply the adapter to the spinner
            spArea.Adapter = adapter;
        }
        /// <summary>
        /// Sets SearchBy to the chosen item's text when it is one of the listed names, for example
        /// picking "Floor" gives "Floor". Any other text leaves SearchBy unchanged.
        /// </summary>
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            switch (spinner.GetItemAtPosition(e.Position).ToString())
            {
                case "All":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;
                case "Location":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;

                case "Campus":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;

                case "Building":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;

                case "Wings":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;
                case "Floor":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;

                case "Room":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;

                case "Space":
                    SearchBy = spinner.GetItemAtPosition(e.Position).ToString();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each call adds one more handler to every button, so it is meant to run once per view, as
        /// OnCreateView does.
        /// </summary>
        void FnClickEvents()
        {
            btnSearch.Click += BtnSearch_Click;
            btnSearchCancel.Click += BtnSearchCancel_Click;
            rbWoNumber.Click += RbWoNumber_Click;
            rbControlNumber.Click += RbControlNumber_Click;
            rbAssetNumber.Click += RbAssetNumber_Click;
            btnRefresh.Click += BtnRefresh_Click;
            btnIssueStartDate.Click += BtnIssueStartDate_Click;
            btnIssueEndDate.Click += BtnIssueEndDate_Click;
            btnStatusStartDate.Click += BtnStatusStartDate_Click;
            btnStatusEndDate.Click += BtnStatusEndDate_Click;
            btnDueStartDate.Click += btnDueStartDate_Click;
            btnDueEndDate.Click += btnDueEndDate_Click;
        }

        /// <summary>
        /// Opens the picker for the due end date and passes the current due start as
        /// AppConstants.DATE with IS_MINVALUE_SELECTED true; the start-date buttons pass an empty
        /// date and false instead. When no start is picked, the date sent is the formatted
        /// DateTime.MinValue.
        /// </summary>
        void btnDueEndDate_Click(object sender, EventArgs e)
        {
            string startDateText = due_start.ToString(Common.Constants.DATE_FORMAT);
            var _bundle = new Bundle();
            _bundle.PutBoolean(AppConstants.IS_MINVALUE_SELECTED, true);
            _bundle.PutString(AppConstants.FRAGMENT, AppConstants.SEARCH_WORK_ORDER);
            _bundle.PutString(AppConstants.DATE, startDateText);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            // The callback shows only the date part but stores the full DateTime, and marks the
            // form as changed.
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                txtDueEndDate.Text = time.Date.ToString(Common.Constants.DATE_FORMAT);
                due_end = time;
                isFormChanged = true;
            });
            frag.Arguments = _bundle;
            // Makes this dialog the picker's target fragment, with request code 1.
            frag.SetTargetFragment(this, 1);
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens the picker for the due start date with no reference date and the flag false, then
        /// writes the picked value into txtDueStartDate and due_start.
        /// </summary>
        void btnDueStartDate_Click(object sender, EventArgs e)
        {
            var _bundle = new Bundle();
            _bundle.PutBoolean(AppConstants.IS_MINVALUE_SELECTED, false);
            _bundle.PutString(AppConstants.FRAGMENT, AppConstants.SEARCH_WORK_ORDER);
            _bundle.PutString(AppConstants.DATE, string.Empty);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                txtDueStartDate.Text = time.Date.ToString(Common.Constants.DATE_FORMAT);
                due_start = time;
                isFormChanged = true;
            });
            frag.Arguments = _bundle;
            frag.SetTargetFragment(this, 1);
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        void BtnRefresh_Click(object sender, EventArgs e)
        {
            RefreshUI();
        }

        /// <summary>
        /// Puts every control back to its default: sort by priority (also saved as 2 under
        /// "SortByValue"), WO number pattern, all schedules, "All" status, empty text boxes and
        /// DateTime.MinValue dates. It then rebuilds the spinners, which reloads their lists and
        /// puts each back at "ALL". It also sets isResetapplied, so a later cancel reloads the list
        /// with these defaults.
        /// </summary>
        void RefreshUI()
        {
            rbPriority.Checked = true;
            rbascending.Checked = false;
            rbdescending.Checked = false;
            AppPreferences.getInstance().putInt("SortByValue", 2);
            isResetapplied = true;
            rbWoNumber.Checked = true;
            rbControlNumber.Checked = false;
            rbAllSchduleUnschdeule.Checked = true;
            rbSchedule.Checked = false;
            rbUnSchedule.Checked = false;
            txtSearch.Text = string.Empty;
            // The field is cleared along with the text box because BtnSearchCancel_Click sends key
            // without reading txtSearch.
            key = string.Empty;
            all.Checked = true;
            assign.Checked = false;
            completed.Checked = false;
            accpeted.Checked = false;
            txtLocation.Text = string.Empty;
            txtAction.Text = string.Empty;
            txtStatusStartDate.Text = string.Empty;
            txtStatusEndDate.Text = string.Empty;
            txtIssueStartDate.Text = string.Empty;
            txtDueEndDate.Text = string.Empty;
            txtDueStartDate.Text = string.Empty;
            txtIssueEndDate.Text = string.Empty;
            status_start = DateTime.MinValue;
            status_end = DateTime.MinValue;
            issue_start = DateTime.MinValue;
            issue_end = DateTime.MinValue;
            due_end = DateTime.MinValue;
            due_start = DateTime.MinValue;
            // Re-creating the adapters is what moves the area, department, priority and status
            // spinners back to position 0.
            setArea();
            SetDepartment();
            SetPriority();
            SetStatus();
            // Must be zero before SetServiceArea so that the "ALL" entry, whose Id is 0, is the
            // one marked and selected.
            serviceAreaId = 0;
            SetServiceArea();

        }

        /// <summary>
        /// Opens the picker for the status end date and passes the current status start (the
        /// formatted DateTime.MinValue if unset) as AppConstants.DATE with the flag true.
        /// </summary>
        void BtnStatusEndDate_Click(object sender, EventArgs e)
        {
            var _bundle = new Bundle();
            string startDateText = status_start.ToString(Common.Constants.DATE_FORMAT);
            _bundle.PutBoolean(AppConstants.IS_MINVALUE_SELECTED, true);
            _bundle.PutString(AppConstants.FRAGMENT, AppConstants.SEARCH_WORK_ORDER);
            _bundle.PutString(AppConstants.DATE, startDateText);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                txtStatusEndDate.Text = time.Date.ToString(Common.Constants.DATE_FORMAT);
                status_end = time;
                isFormChanged = true;
            });
            frag.Arguments = _bundle;
            frag.SetTargetFragment(this, 1);
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens the picker for the status start date with an empty reference date and the flag
        /// false; this one is shown through the transaction rather than the FragmentManager.
        /// </summary>
        void BtnStatusStartDate_Click(object sender, EventArgs e)
        {
            var _bundle = new Bundle();
            _bundle.PutBoolean(AppConstants.IS_MINVALUE_SELECTED, false);
            _bundle.PutString(AppConstants.FRAGMENT, AppConstants.SEARCH_WORK_ORDER);
            _bundle.PutString(AppConstants.DATE, string.Empty);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                txtStatusStartDate.Text = time.Date.ToString(Common.Constants.DATE_FORMAT);
                status_start = time;
                isFormChanged = true;
            });
            frag.Arguments = _bundle;
            frag.SetTargetFragment(this, 1);
            frag.Show(transaction, DatePickerFragment.TAG);
        }
        /// <summary>
        /// Opens the picker for the issue end date and passes the current issue start as
        /// AppConstants.DATE with the flag true.
        /// </summary>
        void BtnIssueEndDate_Click(object sender, EventArgs e)
        {
            var _bundle = new Bundle();
            string startDateText = issue_start.ToString(Common.Constants.DATE_FORMAT);
            _bundle.PutBoolean(AppConstants.IS_MINVALUE_SELECTED, true);
            _bundle.PutString(AppConstants.FRAGMENT, AppConstants.SEARCH_WORK_ORDER);
            _bundle.PutString(AppConstants.DATE, startDateText);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                txtIssueEndDate.Text = time.Date.ToString(Common.Constants.DATE_FORMAT);
                issue_end = time;
                isFormChanged = true;
            });
            frag.Arguments = _bundle;
            frag.SetTargetFragment(this, 1);
            frag.Show(transaction, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens the picker for the issue start date with an empty reference date and the flag
        /// false.
        /// </summary>
        void BtnIssueStartDate_Click(object sender, EventArgs e)
        {
            var _bundle = new Bundle();
            _bundle.PutBoolean(AppConstants.IS_MINVALUE_SELECTED, false);
            _bundle.PutString(AppConstants.FRAGMENT, AppConstants.SEARCH_WORK_ORDER);
            _bundle.PutString(AppConstants.DATE, string.Empty);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                txtIssueStartDate.Text = time.Date.ToString(Common.Constants.DATE_FORMAT);
                issue_start = time;
                isFormChanged = true;
            });
            frag.Arguments = _bundle;
            frag.SetTargetFragment(this, 1);
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }
        /// <summary>
        /// Control numbers may contain letters, so the search box switches to a plain text
        /// keyboard.
        /// </summary>
        void RbControlNumber_Click(object sender, EventArgs e)
        {
            if (rbControlNumber.Checked)
            {
                txtSearch.InputType = Android.Text.InputTypes.ClassText;
            }
        }

        /// <summary>
        /// Asset numbers also use a plain text keyboard.
        /// </summary>
        void RbAssetNumber_Click(object sender, EventArgs e)
        {
            if (rbAssetNumber.Checked)
            {
                txtSearch.InputType = Android.Text.InputTypes.ClassText;
            }
        }

        /// <summary>
        /// Switches the search box to a signed numeric keyboard and clears any text that is not one
        /// optional character from [-|+] followed only by digits. Example: "-42" and an empty box
        /// are kept, "AB12" is cleared.
        /// </summary>
        void RbWoNumber_Click(object sender, EventArgs e)
        {
            if (rbWoNumber.Checked)
            {
                txtSearch.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned;
                if (!Regex.IsMatch(txtSearch.Text.Trim(), @"^[-|+]?[0-9]*$"))
                {
                    txtSearch.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Without a prior reset it only closes the dialog. After RefreshUI it reloads the
        /// work-order list so the defaults take effect even though Search was not pressed.
        /// </summary>
        void BtnSearchCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Only RefreshUI sets this flag, so it is true only after the refresh button was
                // used while the dialog was open.
                if (isResetapplied == true)
                {
                    if (all.Checked)
                    {
                        radioSelection = "All";
                    }
                    else if (completed.Checked)
                    {
                        radioSelection = "Completed";
                    }
                    else if (assign.Checked)
                    {
                        radioSelection = "Assigned";
                    }
                    else if (accpeted.Checked)
                    {
                        radioSelection = "Accepted";
                    }
                    if (rbAllSchduleUnschdeule.Checked)
                    {
                        WorkOrderBy = 0;
                    }
                    else if (rbSchedule.Checked)
                    {
                        WorkOrderBy = 1;
                    }
                    else if (rbUnSchedule.Checked)
                    {
                        WorkOrderBy = 2;
                    }
                    if (rbPriority.Checked)
                    {
                        SortByValue = 2;
                    }
                    else if (rbascending.Checked)
                    {
                        SortByValue = 0;
                    }
                    else if (rbdescending.Checked)
                    {
                        SortByValue = 1;
                    }
                    // The spinner fields are forced to the "ALL" values here rather than read from
                    // the spinners, so the bundle carries id -1, name "ALL" and index 0 for each.
                    statusName = "ALL";
                    priorityName = "ALL";
                    departmentName = "ALL";
                    statusId = -1;
                    priorityId = -1;
                    departmentId = -1;
                    statusIndex = 0;
                    priorityIndex = 0;
                    departmetIndex = 0;
                    // The bundle uses the same keys as BtnSearch_Click, so the list fragment reads
                    // a reset search the same way it reads a normal one.
                    Android.App.Fragment fragment = new WorkOrdersListFragment();
                    Bundle bundle = new Bundle();
                    bundle.PutString("fragment", AppConstants.SEARCH_WORK_ORDER);
                    bundle.PutString(AppConstants.SEARCH_KEY, key);
                    bundle.PutString(AppConstants.LOCATION_KEY, txtLocation.Text != null ? txtLocation.Text.ToString().Trim() : string.Empty);
                    bundle.PutString(AppConstants.ACTION_KEY, txtAction.Text != null ? txtAction.Text.ToString().Trim() : string.Empty);
                    bundle.PutInt(AppConstants.PRIORITY_ID, priorityId);
                    bundle.PutString(AppConstants.PRIORITY_NAME, priorityName);
                    bundle.PutInt(AppConstants.PRIORITY_INDEX, priorityIndex);
                    bundle.PutInt(AppConstants.STATUS_ID, statusId);
                    bundle.PutString(AppConstants.STATUS_NAME, statusName);
                    bundle.PutString(AppConstants.RADIO_SELECTION, radioSelection);
                    bundle.PutInt(AppConstants.SCHEDULE_SELECTION, WorkOrderBy);
                    bundle.PutInt(AppConstants.SORT_BY_PRIORITY, SortByValue);
                    bundle.PutInt(AppConstants.DEPARTMENT_ID, departmentId);
                    bundle.PutString(AppConstants.DEPARTMENT_NAME, departmentName);
                    bundle.PutInt(AppConstants.DEPARTMENT_INDEX, departmetIndex);
                    bundle.PutInt(AppConstants.STATUS_INDEX, statusIndex);
                    bundle.PutString(AppConstants.SEARCH_BY, SearchBy != null ? SearchBy : string.Empty);
                    // After a reset the dates are DateTime.MinValue unless a picker ran
                    // afterwards, so they go out as the formatted empty-date value.
                    bundle.PutString(AppConstants.STATUS_START_DATE, status_start.ToString(Common.Constants.DATE_FORMAT));
                    bundle.PutString(AppConstants.STATUS_END_DATE, status_end.ToString(Common.Constants.DATE_FORMAT));
                    bundle.PutString(AppConstants.ISSUE_START_DATE, issue_start.ToString(Common.Constants.DATE_FORMAT));
                    bundle.PutString(AppConstants.ISSUE_END_DATE, issue_end.ToString(Common.Constants.DATE_FORMAT));
                    bundle.PutString(AppConstants.DUE_START_DATE, due_start.ToString(Common.Constants.DATE_FORMAT));
                    bundle.PutString(AppConstants.DUE_END_DATE, due_end.ToString(Common.Constants.DATE_FORMAT));
                    fragment.Arguments = bundle;
                    ((MainActivity)Activity).LoadFragmentManager(fragment, true);
                }
                // The dialog is closed in both cases, whether or not the list was reloaded.
                this.Dismiss();
            }
            catch (Exception ex)
            {
                // Logs the error and still closes the dialog, so a failure while building the
                // bundle does not leave it open.
                Constants.PrintErrorMessage(ex);
                Dismiss();
            }
        }

        /// <summary>
        /// Reads every control into the filter fields, saves the sort choice, hands a
        /// WorkOrdersListFragment a bundle with all filters through
        /// MainActivity.LoadFragmentManager, and closes the dialog. If no radio in a group is
        /// checked, the value from the previous pass or from Arguments is kept.
        /// </summary>
        void BtnSearch_Click(object sender, EventArgs e)
        {
            // Must run before the dates are formatted below, because it fills in the missing end
            // of any one-sided range.
            CheckifToDateSelected();
            // Resets this static field on UpdateWorkOrderFragment to 0 before a new search is
            // loaded.
            UpdateWorkOrderFragment.isLoallyAccepted = 0;
            if (all.Checked)
            {
                radioSelection = "All";
            }
            else if (completed.Checked)
            {
                radioSelection = "Completed";
            }
            else if (assign.Checked)
            {
                radioSelection = "Assigned";
            }
            else if (accpeted.Checked)
            {
                radioSelection = "Accepted";
            }
            // Example: with rbSchedule checked, WorkOrderBy becomes 1 and is sent as
            // SCHEDULE_SELECTION.
            if (rbAllSchduleUnschdeule.Checked)
            {
                WorkOrderBy = 0;
            }
            else if (rbSchedule.Checked)
            {
                WorkOrderBy = 1;
            }
            else if (rbUnSchedule.Checked)
            {
                WorkOrderBy = 2;
            }
            if (rbPriority.Checked)
            {
                SortByValue = 2;
            }
            else if (rbascending.Checked)
            {
                SortByValue = 0;
            }
            else if (rbdescending.Checked)
            {
                SortByValue = 1;
            }
            // The pattern choice sets control_wo (1, 2 or 3), which is sent as PATTERN_SELECTION
            // and restored into the same radio by GetIntentValue.
            if (rbWoNumber.Checked)
            {
                control_wo = 1;
                // The test runs on the newly typed text. The text box is only read into key when
                // that text passes the signed-digits pattern.
                if (Regex.IsMatch(txtSearch.Text != null ? txtSearch.Text.ToString().Trim() : string.Empty, @"^[-|+]?[0-9]*$"))
                {
                    key = txtSearch.Text != null ? txtSearch.Text.ToString().Trim() : string.Empty;
                    
                }
                else
                {
                    // Text such as "12a" fails the pattern, so an empty key is sent instead.
                    key = string.Empty;
                }
            }
            else if (rbControlNumber.Checked)
            {
                control_wo = 2;
                key = txtSearch.Text != null ? txtSearch.Text.ToString().Trim() : string.Empty;

            }
            else if (rbAssetNumber.Checked)
            {
                control_wo = 3;
                key = txtSearch.Text != null ? txtSearch.Text.ToString().Trim() : string.Empty;

            }
            // Saved under two keys; GetIntentValue reads "SortByValue" back to restore the sort
            // radio next time the dialog opens.
            AppPreferences.getInstance().putInt("SortByValue", SortByValue);
            AppPreferences.getInstance().putInt("mySort", SortByValue);
            Android.App.Fragment fragment = new WorkOrdersListFragment();
            Bundle bundle = new Bundle();
            bundle.PutString("fragment", AppConstants.SEARCH_WORK_ORDER);
            bundle.PutString(AppConstants.SEARCH_KEY, key);
            bundle.PutString(AppConstants.LOCATION_KEY, txtLocation.Text != null ? txtLocation.Text.ToString().Trim() : string.Empty);
            bundle.PutString(AppConstants.ACTION_KEY, txtAction.Text != null ? txtAction.Text.ToString().Trim() : string.Empty);
            bundle.PutString(AppConstants.SEARCH_BY, SearchBy != null ? SearchBy : string.Empty);
            // The service area id goes out under the literal key "ID".
            bundle.PutInt("ID", serviceAreaId);
            bundle.PutString(AppConstants.RADIO_SELECTION, radioSelection);
            bundle.PutInt(AppConstants.SCHEDULE_SELECTION, WorkOrderBy);
            bundle.PutInt(AppConstants.SORT_BY_PRIORITY, SortByValue);
            bundle.PutInt(AppConstants.PATTERN_SELECTION, control_wo);
            bundle.PutInt(AppConstants.PRIORITY_ID, priorityId);
            bundle.PutString(AppConstants.PRIORITY_NAME, priorityName);
            bundle.PutInt(AppConstants.PRIORITY_INDEX, priorityIndex);
            bundle.PutInt(AppConstants.STATUS_ID, statusId);
            bundle.PutString(AppConstants.STATUS_NAME, statusName);
            bundle.PutInt(AppConstants.STATUS_INDEX, statusIndex);
            bundle.PutInt(AppConstants.DEPARTMENT_ID, departmentId);
            bundle.PutString(AppConstants.DEPARTMENT_NAME, departmentName);
            bundle.PutInt(AppConstants.DEPARTMENT_INDEX, departmetIndex);
            // Unset dates are still sent as the formatted DateTime.MinValue, which GetIntentValue
            // turns back into empty text.
            bundle.PutString(AppConstants.STATUS_START_DATE, status_start.ToString(Common.Constants.DATE_FORMAT));
            bundle.PutString(AppConstants.STATUS_END_DATE, status_end.ToString(Common.Constants.DATE_FORMAT));
            bundle.PutString(AppConstants.ISSUE_START_DATE, issue_start.ToString(Common.Constants.DATE_FORMAT));
            bundle.PutString(AppConstants.ISSUE_END_DATE, issue_end.ToString(Common.Constants.DATE_FORMAT));
            bundle.PutString(AppConstants.DUE_START_DATE, due_start.ToString(Common.Constants.DATE_FORMAT));
            bundle.PutString(AppConstants.DUE_END_DATE, due_end.ToString(Common.Constants.DATE_FORMAT));
            fragment.Arguments = bundle;
            ((MainActivity)Activity).LoadFragmentManager(fragment, true);
            // Closes the dialog after the list fragment has been handed to MainActivity.
            Dismiss();
        }
        /// <summary>
        /// Fills in the missing half of each status, issue and due range. If the end is empty, the
        /// end takes the start's text and value; if both are empty, both stay empty with the
        /// start's value. If only the start is empty, its text becomes the formatted
        /// DateTime.MinValue and its value becomes the end date. Example: issue end picked and
        /// start blank gives issue_start equal to issue_end, a one-day range.
        /// </summary>
        void CheckifToDateSelected()
        {
            if (string.IsNullOrEmpty(txtStatusEndDate.Text))
            {
                txtStatusEndDate.Text = txtStatusStartDate.Text;
                status_end = status_start;
            }
            else if (string.IsNullOrEmpty(txtStatusStartDate.Text))
            {
                txtStatusStartDate.Text = DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT);
                status_start = status_end;
            }
            if (string.IsNullOrEmpty(txtIssueEndDate.Text))
            {
                txtIssueEndDate.Text = txtIssueStartDate.Text;
                issue_end = issue_start;
            }
            else if (string.IsNullOrEmpty(txtIssueStartDate.Text))
            {
                txtIssueStartDate.Text = DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT);
                issue_start = issue_end;
            }
            if (string.IsNullOrEmpty(txtDueEndDate.Text))
            {
                txtDueEndDate.Text = txtDueStartDate.Text;
                due_end = due_start;
            }
            else if (string.IsNullOrEmpty(txtDueStartDate.Text))
            {
                txtDueStartDate.Text = DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT);
                due_start = due_end;
            }
        }

        /// <summary>
        /// Builds the service-area list with an "ALL" entry (Id 0) first, followed by the areas
        /// from SettingManager when there are any. It then flags the entries whose Id equals
        /// serviceAreaId, binds the adapter and selects the flagged position. If no entry matches,
        /// none is flagged and SetSelection is not called.
        /// </summary>
        void SetServiceArea()
        {
            lstAreas = new List<Areas>();
            settingsManager = new SettingManager();
            Areas areaAll = new Areas()
            {
                AreaName = "ALL",
                Id = 0,
                DefaultServiceArea = 0
            };
            if (serviceAreaId == 0)
                areaAll.IsSelected = isSelectedDefault.Equals(false) ? true : false;
            var seviceArea = settingsManager.GetAreas();
            lstAreas.Add(areaAll);
            if (seviceArea != null)
                lstAreas.AddRange(seviceArea);
            // Clears old flags and flags every entry whose Id matches serviceAreaId, so exactly
            // the matching entries are flagged after the loop.
            foreach (var item in lstAreas)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
                if (item.Id == serviceAreaId)
                    item.IsSelected = true;
            }
            var dataAdapter = new ServiceAreaListAdapter(Activity, Resource.Layout.list_adapter, lstAreas);
            spinnerServiceAreas.Adapter = dataAdapter;
            // Each call adds another handler; RefreshUI calls this method again on the same
            // spinner.
            spinnerServiceAreas.ItemSelected += SpinnerServiceAreas_ItemSelected;
            // Selects every flagged position in turn, so if several entries share the Id, the last
            // one wins.
            for (int i = 0; i < lstAreas.Count; ++i)
            {
                if (lstAreas[i].IsSelected)
                {
                    spinnerServiceAreas.SetSelection(i);
                }
            }
        }
        /// <summary>
        /// Sets the search box keyboard from the number-pattern radio: signed numeric for WO
        /// number, plain text for control and asset numbers.
        /// </summary>
        void Checkboxbox()
        {
            if (rbWoNumber.Checked)
            {
                txtSearch.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned;
            }
            else if (rbControlNumber.Checked)
            {
                txtSearch.InputType = Android.Text.InputTypes.ClassText;
            }
            else if (rbAssetNumber.Checked)
            {
                txtSearch.InputType = Android.Text.InputTypes.ClassText;
            }
        }
        /// <summary>
        /// Restores the previous filters from Arguments; with no Arguments, the defaults from the
        /// XML and the spinner setters stay in place. Any exception, for example a date string
        /// missing from Arguments, ends the restore at that point and is only logged, while values
        /// already set stay in place.
        /// </summary>
        void GetIntentValue()
        {
            try
            {
                var fragValue = Arguments;
                if (fragValue != null)
                {
                    // A missing "serviceId" falls back to 0, the "ALL" service area.
                    serviceAreaId = fragValue.GetInt("serviceId", 0);
                    key = fragValue.GetString("key");
                    priorityId = fragValue.GetInt(AppConstants.PRIORITY_ID);
                    priorityName = fragValue.GetString(AppConstants.PRIORITY_NAME);
                    statusId = fragValue.GetInt(AppConstants.STATUS_ID);
                    statusName = fragValue.GetString(AppConstants.STATUS_NAME);
                    departmentId = fragValue.GetInt(AppConstants.DEPARTMENT_ID);
                    departmentName = fragValue.GetString(AppConstants.DEPARTMENT_NAME);
                    txtSearch.Text = key;
                    currentRadioSelection = Arguments.GetString(AppConstants.RADIO_SELECTION);
                    currentPatternSelection = Arguments.GetInt(AppConstants.PATTERN_SELECTION);
                    currentScdeuleSelection = Arguments.GetInt(AppConstants.SCHEDULE_SELECTION);
                    // The sort choice comes from AppPreferences, not from Arguments, so it shows
                    // the last sort saved by Search or Refresh.
                    int myValue = AppPreferences.getInstance().getInt("SortByValue");
                    SortByValue = myValue;
                    locationKey = Arguments.GetString(AppConstants.LOCATION_KEY);
                    deptKey = Arguments.GetString(AppConstants.DEPARTNMENT_KEY);
                    actionKey = Arguments.GetString(AppConstants.ACTION_KEY);
                    SearchBy = Arguments.GetString(AppConstants.SEARCH_BY);
                    priorityIndex = Arguments.GetInt(AppConstants.PRIORITY_INDEX);
                    statusIndex = Arguments.GetInt(AppConstants.STATUS_INDEX);
                    departmetIndex = Arguments.GetInt(AppConstants.DEPARTMENT_INDEX);

                    // Relies on setArea having created the adapter; the position is looked up by
                    // the item text stored in SearchBy.
                    var spinnerPosition = adapter.GetPosition(SearchBy);
                    spArea.SetSelection(spinnerPosition);
                    str_status_start = Arguments.GetString(AppConstants.STATUS_START_DATE);
                    str_status_end = Arguments.GetString(AppConstants.STATUS_END_DATE);
                    str_issue_start = Arguments.GetString(AppConstants.ISSUE_START_DATE);
                    str_issue_end = Arguments.GetString(AppConstants.ISSUE_END_DATE);
                    str_due_start = Arguments.GetString(AppConstants.DUE_START_DATE);
                    str_due_end = Arguments.GetString(AppConstants.DUE_END_DATE);

                    // Each date string equal to the formatted DateTime.MinValue becomes empty text
                    // and a MinValue field. Any other string is shown as is and parsed with
                    // AppConstants.GetOnlyDateFromString.
                    txtStatusStartDate.Text = str_status_start.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? string.Empty : str_status_start;
                    status_start = str_status_start.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(str_status_start);
                    txtStatusEndDate.Text = str_status_end.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? string.Empty : str_status_end;
                    status_end = str_status_end.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(str_status_end);
                    txtIssueStartDate.Text = str_issue_start.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? string.Empty : str_issue_start;
                    issue_start = str_issue_start.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(str_issue_start);
                    txtIssueEndDate.Text = str_issue_end.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? string.Empty : str_issue_end;
                    issue_end = str_issue_end.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(str_issue_end);
                    txtDueStartDate.Text = str_due_start.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? string.Empty : str_due_start;
                    due_start = str_due_start.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(str_due_start);
                    txtDueEndDate.Text = str_due_end.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? string.Empty : str_due_end;
                    due_end = str_due_end.Equals(DateTime.MinValue.ToString(Common.Constants.DATE_FORMAT)) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(str_due_end);
                    // The stored index is a position in the spinner list that includes "ALL" at 0,
                    // so the spinner setters must already have bound their adapters.
                    if (priorityName != null)
                    {
                        spPriority.SetSelection(priorityIndex);
                    }
                    if (statusName != null)
                    {
                        spStatus.SetSelection(statusIndex);
                    }
                    if (!string.IsNullOrEmpty(locationKey))
                    {
                        txtLocation.Text = locationKey;
                    }
                    if (departmentName != null)
                    {
                        spDepartment.SetSelection(departmetIndex);
                    }
                    if (!string.IsNullOrEmpty(actionKey))
                    {
                        txtAction.Text = actionKey;
                    }
                    // Values other than 1, 2 or 3 leave the pattern radios as they were.
                    if (currentPatternSelection == 1)
                    {
                        rbWoNumber.Checked = true;
                    }
                    else if (currentPatternSelection == 2)
                    {
                        rbControlNumber.Checked = true;
                    }
                    else if (currentPatternSelection == 3)
                    {
                        rbAssetNumber.Checked = true;
                    }
                    if (currentScdeuleSelection == 0)
                    {
                        rbAllSchduleUnschdeule.Checked = true;
                    }
                    else if (currentScdeuleSelection == 1)
                    {
                        rbSchedule.Checked = true;
                    }
                    else if (currentScdeuleSelection == 2)
                    {
                        rbUnSchedule.Checked = true;
                    }

                    if (SortByValue == 2)
                    {
                        rbPriority.Checked = true;
                    }
                    else if (SortByValue == 1)
                    {
                        rbdescending.Checked = true;
                    }
                    else if (SortByValue == 0)
                    {
                        rbascending.Checked = true;
                    }
                    // "Closed" selects the "All" radio; a string not listed here leaves the status
                    // radio group unchanged.
                    switch (currentRadioSelection)
                    {
                        case "All":
                            radioGroup.Check(Resource.Id.radioAll);
                            break;
                        case "Closed":
                            radioGroup.Check(Resource.Id.radioAll);
                            break;
                        case "Completed":
                            radioGroup.Check(Resource.Id.radioCompleted);
                            break;
                        case "Assigned":
                            radioGroup.Check(Resource.Id.radioAssigned);
                            break;
                        case "Accepted":
                            radioGroup.Check(Resource.Id.radioAccepted);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }

        }
        /// <summary>
        /// Binds every control from the inflated layout; the action text box is the view with id
        /// txtPriority. It also calls AppPreferences.getInstance with the application context
        /// before any of the parameterless getInstance calls in this class run.
        /// </summary>
        void InitView(View view)
        {
            spinnerServiceAreas = view.FindViewById<Spinner>(Resource.Id.spinnerServiceAreaDG);
            spArea = view.FindViewById<Spinner>(Resource.Id.spinnerSearch);
            txtLocation = view.FindViewById<EditText>(Resource.Id.txtLocation);
            spDepartment = view.FindViewById<Spinner>(Resource.Id.spinnerDepartment);
            txtSearch = view.FindViewById<EditText>(Resource.Id.txtSearch);
            btnSearch = view.FindViewById<ImageButton>(Resource.Id.search_search);
            btnSearchCancel = view.FindViewById<ImageButton>(Resource.Id.search_search_cancel);
            radioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroup);
            all = view.FindViewById<RadioButton>(Resource.Id.radioAll);
            assign = view.FindViewById<RadioButton>(Resource.Id.radioAssigned);
            completed = view.FindViewById<RadioButton>(Resource.Id.radioCompleted);
            accpeted = view.FindViewById<RadioButton>(Resource.Id.radioAccepted);
            rbWoNumber = view.FindViewById<RadioButton>(Resource.Id.radioWONumber);
            rgNumbers = view.FindViewById<RadioGroup>(Resource.Id.rgNumbers);
            rbControlNumber = view.FindViewById<RadioButton>(Resource.Id.radioControlNumber);
            rbAssetNumber = view.FindViewById<RadioButton>(Resource.Id.radioAssetNumber);
            serviceArea = view.FindViewById<TextView>(Resource.Id.serviceArea);
            rbAllSchduleUnschdeule = view.FindViewById<RadioButton>(Resource.Id.radioAllScheduleUnSchedule);
            rbSchedule = view.FindViewById<RadioButton>(Resource.Id.radioSchedule);
            rbUnSchedule = view.FindViewById<RadioButton>(Resource.Id.radioUnSchedule);
            txtAction = view.FindViewById<EditText>(Resource.Id.txtPriority);
            spPriority = view.FindViewById<Spinner>(Resource.Id.spinnerPriority);
            spStatus = view.FindViewById<Spinner>(Resource.Id.spinnerStatus);
            btnIssueStartDate = view.FindViewById<ImageButton>(Resource.Id.search_issue_start_date);
            btnIssueEndDate = view.FindViewById<ImageButton>(Resource.Id.search_issue_end_date);
            btnStatusStartDate = view.FindViewById<ImageButton>(Resource.Id.search_status_start_date);
            btnStatusEndDate = view.FindViewById<ImageButton>(Resource.Id.search_status_end_date);
            txtStatusStartDate = view.FindViewById<EditText>(Resource.Id.txtStatusStart);
            txtStatusEndDate = view.FindViewById<EditText>(Resource.Id.txtStatusEnd);
            txtIssueStartDate = view.FindViewById<EditText>(Resource.Id.txtIssueStart);
            txtIssueEndDate = view.FindViewById<EditText>(Resource.Id.txtIssueEnd);
            btnRefresh = view.FindViewById<ImageButton>(Resource.Id.search_refresh);
            btnDueStartDate = view.FindViewById<ImageButton>(Resource.Id.search_due_start_date);
            btnDueEndDate = view.FindViewById<ImageButton>(Resource.Id.search_due_end_date);
            txtDueStartDate = view.FindViewById<EditText>(Resource.Id.txtDueStart);
            txtDueEndDate = view.FindViewById<EditText>(Resource.Id.txtDueEnd);
            rbPriority = view.FindViewById<RadioButton>(Resource.Id.radioPriority);
            rbascending = view.FindViewById<RadioButton>(Resource.Id.radioascending);
            rbdescending = view.FindViewById<RadioButton>(Resource.Id.radiodescending);

            mContext = Android.App.Application.Context;
            AppPreferences.getInstance(mContext);
        }
        /// <summary>
        /// Updates the service-area flags, takes the id and name of the picked entry into the
        /// fields sent by Search, and saves both in AppPreferences under the dashboard service-area
        /// keys.
        /// </summary>
        private void SpinnerServiceAreas_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            foreach (var item in lstAreas)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
                if (item.Id == serviceAreaId)
                    item.IsSelected = true;
            }
            lstAreas[e.Position].IsSelected = true;
            serviceAreaId = lstAreas.ElementAt(e.Position).Id;
            serviceAreaName = lstAreas.ElementAt(e.Position).AreaName;
            AppPreferences.getInstance().putString(AppConstants.DASHBAORD_SERVICE_AREA, serviceAreaName);
            AppPreferences.getInstance().putInt(AppConstants.DASHBAORD_SERVICE_AREA_ID, serviceAreaId);
        }
        /// <summary>
        /// Replaces the radio button texts with labels from SettingManager when their keys are
        /// present. The "Pending" key relabels the button that sends "Completed" as its radio
        /// selection. A null "Service Area" value falls back to the text "Service Area".
        /// </summary>
        void SetDynamicLabels()
        {
            List<DynamicLabelTordatix> lstLabels = new SettingManager().GetDynamicLabels();
            if (lstLabels != null && lstLabels.Count > 0)
            {
                foreach (var item in lstLabels)
                {
                    switch (item.DynamicLabelKey)
                    {
                        case "All":
                            InsertDynamicLabel(item, all, "All");
                            break;
                        case "Accepted":
                            InsertDynamicLabel(item, accpeted, "Accepted");
                            break;
                        case "Assigned":
                            InsertDynamicLabel(item, assign, "Assigned");
                            break;
                        case "Pending":
                            InsertDynamicLabel(item, completed, "Pending");
                            break;
                        case "WO Number":
                            InsertDynamicLabel(item, rbWoNumber, "WO Number");
                            break;
                        case "Control Number":
                            InsertDynamicLabel(item, rbControlNumber, "Control Number");
                            break;
                        case "Asset Number":
                            InsertDynamicLabel(item, rbAssetNumber, "Asset Number");
                            break;
                        case "Service Area":
                            if (item.DynamicLabelValue != null)
                                serviceArea.Text = item.DynamicLabelValue;
                            else
                                serviceArea.Text = "Service Area";
                            break;
                        default:
                            continue;
                    }
                }
            }
        }
        /// <summary>
        /// Leaves the button unchanged when item is null and uses defLabel when the item has no
        /// value.
        /// </summary>
        void InsertDynamicLabel(DynamicLabelTordatix item, RadioButton label, string defLabel)
        {
            if (item != null)
                label.Text = item.DynamicLabelValue != null ? item.DynamicLabelValue : defLabel;
        }
        /// <summary>
        /// Runs after base.OnStart so Dialog exists, then makes the window as wide as its parent
        /// and as tall as its content.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            dialog = Dialog;
            if (dialog != null)
            {
                var width = ViewGroup.LayoutParams.MatchParent;
                var height = ViewGroup.LayoutParams.WrapContent;
                dialog.Window.SetLayout(width, height);
            }
        }
        /// <summary>
        /// Builds a title-less dialog. RequestFeature has to be called before SetContentView, which
        /// is why the title is removed first. DialogFragment later puts the view from OnCreateView
        /// in as the content.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var view = new RelativeLayout(Activity);
            var param = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            param.AddRule(LayoutRules.AlignParentBottom);
            view.LayoutParameters = param;
            dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(view);
            return dialog;
        }
    }
}
