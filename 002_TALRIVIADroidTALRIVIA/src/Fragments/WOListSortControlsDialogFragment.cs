/*
 * Shows a dialog of 25 checkboxes in which the user picks the work-order fields to display on list
 * items, then returns the choice to the fragment that opened it. OnCreateView builds the screen in
 * order: it finds the views, replaces their captions with labels from SettingManager, attaches
 * click handlers, and pre-checks the boxes named in the "SortControls" argument. Every tap calls
 * CheckCount, which rebuilds the selected-key list from the states of all boxes. The save image
 * sends that list to TargetFragment through IGetSortedList and stores it as JSON in
 * AppPreferences. The opener must set a target fragment that implements IGetSortedList.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using static Android.Widget.CompoundButton;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using Newtonsoft.Json;
using TALRIVIA.Models;
using TALRIVIA.BL;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Dialog for choosing list columns. It implements IYesAlertNoListener so it can be the target
    /// of the alert that IsCheckValidation shows.
    /// </summary>
    public class WOListSortControlsDialogFragment : DialogFragment, IYesAlertNoListener
    {
        /// <summary>
        /// Tapping this image saves the selection and closes the dialog.
        /// </summary>
        private ImageView imgSaveWOListSort;
        /// <summary>
        /// One checkbox per list field. CheckItems and CheckCount tie each box to a fixed key
        /// string, and those keys, not the displayed captions, are what get stored.
        /// </summary>
        private CheckBox filter_Serial;
        private CheckBox filter_eqtype;
        private CheckBox filter_reqtext;
        private CheckBox filter_model;
        private CheckBox filter_manufacturer;
        private CheckBox filter_dept;
        private CheckBox filter_location;
        private CheckBox filter_priority;
        private CheckBox filter_status;
        private CheckBox filter_wotype;
        private CheckBox filter_issuedate;
        private CheckBox filter_sa;
        private CheckBox filter_assgn_engg;
        private CheckBox filter_model_name;
        private CheckBox filter_category_name;
        private CheckBox filter_specific;
        private CheckBox filter_action;
        private CheckBox filter_asset_no;
        private CheckBox filter_status_date;
        private CheckBox filter_due_date;
        private CheckBox filter_labor_eng;
        private CheckBox filter_labor_start_date;
        private CheckBox filter_ownership;
        private CheckBox filter_last_inspection_date;
        private CheckBox filter_custodian;

        Dictionary<string, bool> workorderSort = new Dictionary<string, bool>();

        /// <summary>
        /// Current selection of field keys. CheckCount clears and refills it on each call, so it
        /// always reflects the box states at that moment. It stays empty until the first CheckCount
        /// call.
        /// </summary>
        IList<string> workOrderListItem = new List<string>();
        /// <summary>
        /// Selection passed in through Arguments. It stays null when no arguments are given or the
        /// key is absent. When CheckCount's limit branch runs, it is sent back and stored again in
        /// place of the new selection.
        /// </summary>
        IList<string> sortList;
        /// <summary>
        /// Maximum number of selected fields. CheckCount assigns it before comparing against it and
        /// before IsCheckValidation reads it.
        /// </summary>
        private int visibleThreshold;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// InitViews must run first because every later step dereferences the checkbox fields.
        /// GetIntentData runs after the handlers are attached, but pre-checking the boxes does not
        /// trigger them (see GetIntentData).
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // Passing false for attachToRoot returns the inflated layout unattached, so the
            // DialogFragment can place it in its own dialog window.
            var v = inflater.Inflate(Resource.Layout.wo_list_sort_controls_dialog, container, false);
            InitViews(v);
            SetDynamicLabels();
            ClickEvents();
            GetIntentData();
            return v;

        }

        public override void OnDestroy()
        {
            ShowsDialog = false;
            base.OnDestroy();
        }

        /// <summary>
        /// Removes the dialog's title bar. This has to happen while the window is still bare,
        /// before DialogFragment sets the inflated view as its content.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            return dialog;
        }

        /// <summary>
        /// Wires the save image and every checkbox. Each checkbox handler ends up calling
        /// CheckCount with its own box, so each tap re-evaluates the whole selection.
        /// </summary>
        void ClickEvents()
        {
            imgSaveWOListSort.Click += ImgSaveWOListSort_Click;
            filter_Serial.Click += Filter_Serial_Click;
            filter_eqtype.Click += Filter_eqtype_Click;
            filter_reqtext.Click += Filter_reqtext_Click;
            filter_model.Click += Filter_model_Click;
            filter_manufacturer.Click += Filter_manufacturer_Click;
            filter_dept.Click += Filter_dept_Click;
            filter_location.Click += Filter_location_Click;
            filter_priority.Click += Filter_priority_Click;
            filter_status.Click += Filter_status_Click;
            filter_wotype.Click += Filter_wotype_Click;
            filter_issuedate.Click += Filter_issuedate_Click;
            filter_sa.Click += Filter_sa_Click;
            filter_assgn_engg.Click += Filter_assgn_engg_Click;
            filter_model_name.Click += Filter_model_name_Click;
            filter_category_name.Click += Filter_category_name_Click;
            filter_specific.Click += Filter_specific_Click;
            filter_action.Click += Filter_action_Click;
            filter_asset_no.Click += Filter_asset_no_Click;
            filter_status_date.Click += Filter_status_date_Click;
            filter_due_date.Click += Filter_due_date_Click;
            filter_labor_eng.Click += Filter_labor_eng_Click;
            filter_ownership.Click += Filter_ownership_Click;
            filter_last_inspection_date.Click += Filter_last_inspection_date_Click;
            filter_custodian.Click += Filter_custodian_Click;
            filter_labor_start_date.Click += Filter_labor_start_date_Click;
        }

        /// <summary>
        /// Shared handler pattern: the condition holds whether the box is checked or unchecked, so
        /// each tap reaches CheckCount. The box is passed along so CheckCount can uncheck it if the
        /// selection goes over the limit. The handlers below follow the same pattern for their own
        /// boxes.
        /// </summary>
        private void Filter_labor_start_date_Click(object sender, EventArgs e)
        {
            if (filter_labor_start_date.Checked == true || filter_labor_start_date.Checked == false)
            {
                CheckCount(filter_labor_start_date);
            }
        }

        private void Filter_custodian_Click(object sender, EventArgs e)
        {
            if (filter_custodian.Checked == true || filter_custodian.Checked == false)
            {
                CheckCount(filter_custodian);
            }
        }

        private void Filter_last_inspection_date_Click(object sender, EventArgs e)
        {
            if (filter_last_inspection_date.Checked == true || filter_last_inspection_date.Checked == false)
            {
                CheckCount(filter_last_inspection_date);
            }
        }

        private void Filter_ownership_Click(object sender, EventArgs e)
        {
            if (filter_ownership.Checked == true || filter_ownership.Checked == false)
            {
                CheckCount(filter_ownership);
            }
        }

        private void Filter_labor_eng_Click(object sender, EventArgs e)
        {
            if (filter_labor_eng.Checked == true || filter_labor_eng.Checked == false)
            {
                CheckCount(filter_labor_eng);
            }
        }

        private void Filter_due_date_Click(object sender, EventArgs e)
        {
            if (filter_due_date.Checked == true || filter_due_date.Checked == false)
            {
                CheckCount(filter_due_date);
            }
        }

        private void Filter_status_date_Click(object sender, EventArgs e)
        {
            if (filter_status_date.Checked == true || filter_status_date.Checked == false)
            {
                CheckCount(filter_status_date);
            }
        }

        private void Filter_action_Click(object sender, EventArgs e)
        {
            if (filter_action.Checked == true || filter_action.Checked == false)
            {
                CheckCount(filter_action);
            }
        }

        private void Filter_asset_no_Click(object sender, EventArgs e)
        {
            if (filter_asset_no.Checked == true || filter_asset_no.Checked == false)
            {
                CheckCount(filter_asset_no);
            }
        }

        private void Filter_specific_Click(object sender, EventArgs e)
        {
            if (filter_specific.Checked == true || filter_specific.Checked == false)
            {
                CheckCount(filter_specific);
            }
        }

        private void Filter_category_name_Click(object sender, EventArgs e)
        {
            if (filter_category_name.Checked == true || filter_category_name.Checked == false)
            {
                CheckCount(filter_category_name);
            }
        }

        private void Filter_model_name_Click(object sender, EventArgs e)
        {
            if (filter_model_name.Checked == true || filter_model_name.Checked == false)
            {
                CheckCount(filter_model_name);
            }
        }

        private void Filter_assgn_engg_Click(object sender, EventArgs e)
        {
            if (filter_assgn_engg.Checked == true || filter_assgn_engg.Checked == false)
            {
                CheckCount(filter_assgn_engg);
            }
        }

        private void Filter_sa_Click(object sender, EventArgs e)
        {
            if (filter_sa.Checked == true || filter_sa.Checked == false)
            {
                CheckCount(filter_sa);
            }
        }

        private void Filter_issuedate_Click(object sender, EventArgs e)
        {
            if (filter_issuedate.Checked == true || filter_issuedate.Checked == false)
            {
                CheckCount(filter_issuedate);
            }
        }

        private void Filter_wotype_Click(object sender, EventArgs e)
        {
            if (filter_wotype.Checked == true || filter_wotype.Checked == false)
            {
                CheckCount(filter_wotype);
            }
        }

        private void Filter_status_Click(object sender, EventArgs e)
        {
            if (filter_status.Checked == true || filter_status.Checked == false)
            {
                CheckCount(filter_status);
            }
        }

        private void Filter_priority_Click(object sender, EventArgs e)
        {
            if (filter_priority.Checked == true || filter_priority.Checked == false)
            {
                CheckCount(filter_priority);
            }
        }

        private void Filter_location_Click(object sender, EventArgs e)
        {
            if (filter_location.Checked == true || filter_location.Checked == false)
            {
                CheckCount(filter_location);
            }
        }

        private void Filter_dept_Click(object sender, EventArgs e)
        {
            if (filter_dept.Checked == true || filter_dept.Checked == false)
            {
                CheckCount(filter_dept);
            }
        }

        private void Filter_manufacturer_Click(object sender, EventArgs e)
        {
            if (filter_manufacturer.Checked == true || filter_manufacturer.Checked == false)
            {
                CheckCount(filter_manufacturer);
            }
        }

        private void Filter_model_Click(object sender, EventArgs e)
        {
            if (filter_model.Checked == true || filter_model.Checked == false)
            {
                CheckCount(filter_model);
            }
        }

        private void Filter_reqtext_Click(object sender, EventArgs e)
        {

            if (filter_reqtext.Checked == true || filter_reqtext.Checked == false)
            {
                CheckCount(filter_reqtext);
            }
        }

        private void Filter_eqtype_Click(object sender, EventArgs e)
        {
            if (filter_eqtype.Checked == true || filter_eqtype.Checked == false)
            {
                CheckCount(filter_eqtype);
            }
        }

        private void Filter_Serial_Click(object sender, EventArgs e)
        {
            if (filter_Serial.Checked == true || filter_Serial.Checked == false)
            {
                CheckCount(filter_Serial);
            }
        }

        /// <summary>
        /// Save path. It refreshes the selection, hands it to the opening fragment, persists it,
        /// and dismisses the dialog, in that order.
        /// </summary>
        private void ImgSaveWOListSort_Click(object sender, EventArgs e)
        {
            // Boxes pre-checked from the arguments never raise Click, so without this call
            // workOrderListItem could still be empty or out of date when it is sent.
            CheckCount(null);
            // TargetFragment must implement IGetSortedList. If no target was set, the cast gives
            // null and the next call throws. If the target does not implement the interface, the
            // cast throws.
            IGetSortedList getSortedList = (IGetSortedList)TargetFragment;
            getSortedList.GetSortedList(workOrderListItem);
            // Clears the old stored list and writes the new one. For example, with only Asset #
            // and Status checked, the stored value is the JSON array ["Asset #","Status"].
            AppPreferences.getInstance().ClearSortList();
            StorePreferencevalue(workOrderListItem);
            Dismiss();
        }

        /// <summary>
        /// Restores the earlier selection by checking the box for each incoming key. Nothing is
        /// unchecked here, so boxes keep their layout defaults unless a key names them.
        /// </summary>
        void GetIntentData()
        {
            if (Arguments != null)
            {
                // Reads the string list stored under "SortControls". If the fragment was shown
                // without a Bundle, sortList stays null.
                sortList = Arguments.GetStringArrayList("SortControls");
            }
            // Skips restoring when the list is null or empty, and leaves every box in its layout
            // state.
            if (sortList != null && sortList.Count > 0)
            {
                foreach (string item in sortList)
                {
                    // Setting Checked from code does not raise the Click event, so CheckCount does
                    // not run for these keys here.
                    CheckItems(item);
                }
            }
        }

        /// <summary>
        /// Looks up every checkbox and the save image in the inflated layout. Each field must be
        /// assigned here before ClickEvents subscribes to it, or that subscription throws.
        /// </summary>
        void InitViews(View view)
        {
            filter_labor_eng = view.FindViewById<CheckBox>(Resource.Id.filter_labor_eng);
            filter_ownership = view.FindViewById<CheckBox>(Resource.Id.filter_ownership);
            filter_last_inspection_date = view.FindViewById<CheckBox>(Resource.Id.filter_last_inspection_date);
            filter_labor_start_date = view.FindViewById<CheckBox>(Resource.Id.filter_labor_start_date);
            filter_custodian = view.FindViewById<CheckBox>(Resource.Id.filter_custodian);

            imgSaveWOListSort = view.FindViewById<ImageView>(Resource.Id.imgSaveWOListSort);
            filter_status_date = view.FindViewById<CheckBox>(Resource.Id.filter_status_date);
            filter_due_date = view.FindViewById<CheckBox>(Resource.Id.filter_due_date);
            filter_Serial = view.FindViewById<CheckBox>(Resource.Id.filter_Serial);
            filter_eqtype = view.FindViewById<CheckBox>(Resource.Id.filter_eqtype);
            filter_model = view.FindViewById<CheckBox>(Resource.Id.filter_model);
            filter_wotype = view.FindViewById<CheckBox>(Resource.Id.filter_wotype);
            filter_issuedate = view.FindViewById<CheckBox>(Resource.Id.filter_issuedate);
            filter_reqtext = view.FindViewById<CheckBox>(Resource.Id.filter_reqtext);
            filter_manufacturer = view.FindViewById<CheckBox>(Resource.Id.filter_manufacturer);
            filter_model_name = view.FindViewById<CheckBox>(Resource.Id.filter_model_name);
            filter_priority = view.FindViewById<CheckBox>(Resource.Id.filter_priority);
            filter_status = view.FindViewById<CheckBox>(Resource.Id.filter_status);
            filter_manufacturer = view.FindViewById<CheckBox>(Resource.Id.filter_manufacturer);
            filter_dept = view.FindViewById<CheckBox>(Resource.Id.filter_dept);
            filter_location = view.FindViewById<CheckBox>(Resource.Id.filter_location);
            filter_sa = view.FindViewById<CheckBox>(Resource.Id.filter_sa);
            filter_assgn_engg = view.FindViewById<CheckBox>(Resource.Id.filter_assgn_engg);
            filter_category_name = view.FindViewById<CheckBox>(Resource.Id.filter_category_name);
            filter_specific = view.FindViewById<CheckBox>(Resource.Id.filter_specific);
            filter_action = view.FindViewById<CheckBox>(Resource.Id.filter_action);
            filter_asset_no = view.FindViewById<CheckBox>(Resource.Id.filter_asset_no);
        }

        /// <summary>
        /// Checks the box whose key matches the item. Unknown strings fall through without effect,
        /// and an item only ever sets a box to checked. The keys must match those used in
        /// CheckCount; for example, the work-order type key is "Wotype" here and there, not "WO
        /// Type".
        /// </summary>
        void CheckItems(string item)
        {
            switch (item)
            {
                case "Asset #":
                    filter_asset_no.Checked = true;
                    break;
                case "Serial #":
                    filter_Serial.Checked = true;
                    break;
                case "Priority":
                    filter_priority.Checked = true;
                    break;
                case "EQ Type":
                    filter_eqtype.Checked = true;
                    break;
                case "Status":
                    filter_status.Checked = true;
                    break;
                case "Model #":
                    filter_model.Checked = true;
                    break;
                case "Manufacturer":
                    filter_manufacturer.Checked = true;
                    break;
                case "Wotype":
                    filter_wotype.Checked = true;
                    break;
                case "Department":
                    filter_dept.Checked = true;
                    break;
                case "Issue Date":
                    filter_issuedate.Checked = true;
                    break;
                case "Location":
                    filter_location.Checked = true;
                    break;
                case "Request Text":
                    filter_reqtext.Checked = true;
                    break;
                case "Service Area":
                    filter_sa.Checked = true;
                    break;
                case "Model Name":
                    filter_model_name.Checked = true;
                    break;
                case "Assigned Engg":
                    filter_assgn_engg.Checked = true;
                    break;
                case "Category":
                    filter_category_name.Checked = true;
                    break;
                case "Specific":
                    filter_specific.Checked = true;
                    break;
                case "Action":
                    filter_action.Checked = true;
                    break;
                case "Status Date":
                    filter_status_date.Checked = true;
                    break;
                case "Due Date":
                    filter_due_date.Checked = true;
                    break;
                case "Labor Engg":
                    filter_labor_eng.Checked = true;
                    break;
                case "Labor Start Date":
                    filter_labor_start_date.Checked = true;
                    break;
                case "Last Inspection Date":
                    filter_last_inspection_date.Checked = true;
                    break;
                case "Ownership":
                    filter_ownership.Checked = true;
                    break;
                case "Custodian":
                    filter_custodian.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds workOrderListItem from all 25 boxes, then applies the size limit. sortcheck is
        /// the box just tapped; it is only dereferenced when the limit is exceeded.
        /// </summary>
        void CheckCount(CheckBox sortcheck)
        {
            // A fresh dictionary is built on every call from the current Checked values. The
            // result therefore depends only on the present state of the boxes, not on the order
            // they were tapped. Each key is added exactly once; adding a key twice would throw.
            Dictionary<string, bool> order = new Dictionary<string, bool>();
            order.Clear();
            order.Add("Asset #", filter_asset_no.Checked ? true : false);
            order.Add("Serial #", filter_Serial.Checked ? true : false);
            order.Add("EQ Type", filter_eqtype.Checked ? true : false);
            order.Add("Model #", filter_model.Checked ? true : false);
            order.Add("Wotype", filter_wotype.Checked ? true : false);
            order.Add("Issue Date", filter_issuedate.Checked ? true : false);
            order.Add("Request Text", filter_reqtext.Checked ? true : false);
            order.Add("Model Name", filter_model_name.Checked ? true : false);


            order.Add("Priority", filter_priority.Checked ? true : false);

            order.Add("Status", filter_status.Checked ? true : false);
            order.Add("Manufacturer", filter_manufacturer.Checked ? true : false);
            order.Add("Department", filter_dept.Checked ? true : false);
            order.Add("Location", filter_location.Checked ? true : false);
            order.Add("Service Area", filter_sa.Checked ? true : false);
            order.Add("Assigned Engg", filter_assgn_engg.Checked ? true : false);
            order.Add("Category", filter_category_name.Checked ? true : false);
            order.Add("Specific", filter_specific.Checked ? true : false);
            order.Add("Action", filter_action.Checked ? true : false);
            order.Add("Status Date", filter_status_date.Checked ? true : false);
            order.Add("Due Date", filter_due_date.Checked ? true : false);
            order.Add("Labor Engg", filter_labor_eng.Checked ? true : false);
            order.Add("Ownership", filter_ownership.Checked ? true : false);
            order.Add("Last Inspection Date", filter_last_inspection_date.Checked ? true : false);
            order.Add("Labor Start Date", filter_labor_start_date.Checked ? true : false);
            order.Add("Custodian", filter_custodian.Checked ? true : false);

            // Keeps only the keys whose box is checked. For example, if Serial # and Due Date are
            // the only checked boxes, the list becomes those two keys and nothing else.
            workOrderListItem.Clear();
            foreach (KeyValuePair<string, bool> item in order)
            {
                if (item.Value == true)
                {
                    workOrderListItem.Add(item.Key);
                }
            }

            // The limit is 25 on both tablet and phone.
            if (AppConstants.IsTablet(Activity) == true)
            {
                visibleThreshold = 25;
            }
            else
            {
                visibleThreshold = 25;
            }

            // Over the limit, the dialog shows an alert, drops the new selection, and sends the
            // incoming sortList back to the target and to preferences. It then unchecks the box
            // that was just tapped.
            if (workOrderListItem.Count > visibleThreshold)
            {
                IsCheckValidation();
                workOrderListItem.Clear();
                IGetSortedList getSortedList = (IGetSortedList)TargetFragment;
                // sortList may be null here if the dialog was opened without arguments. In that
                // case null is what gets passed on and serialized.
                getSortedList.GetSortedList(sortList);
                StorePreferencevalue(sortList);
                sortcheck.Checked = false;
            }
        }

        /// <summary>
        /// The parameter shadows the field of the same name. Whatever list is passed in, the new
        /// selection or the incoming one, is what gets stored.
        /// </summary>
        private void StorePreferencevalue(IList<string> workOrderListItem)
        {
            AppPreferences.getInstance().ClearSortList();
            // A null list serializes to the JSON literal null. A list serializes to a JSON array
            // of its key strings.
            var json = JsonConvert.SerializeObject(workOrderListItem);
            AppPreferences.getInstance().putString(AppConstants.SORT_WORKORDER_LIST, json);
        }

        /// <summary>
        /// Shows an OK-only alert. The title embeds the current limit, giving "Please choose any 25
        /// columns to display on list item." when visibleThreshold is 25.
        /// </summary>
        void IsCheckValidation()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, "Please choose any " + visibleThreshold.ToString() + " columns to display on list item.");
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment dialog = new CustomAlertDialogFragment
            {
                Arguments = bundle
            };

            // Makes this dialog the alert's target with request code 1, so the alert's answer
            // reaches onYes or onNo below.
            dialog.SetTargetFragment(this, 1);
            dialog.Show(transaction, "custom_dilog_fragment");
        }


        /// <summary>
        /// Replaces checkbox captions with labels from SettingManager. It changes only the text the
        /// user sees; the keys in CheckItems and CheckCount stay the same, so stored selections are
        /// not affected by renaming.
        /// </summary>
        private void SetDynamicLabels()
        {
            var settingManager = new SettingManager();
            // A null or empty result leaves every caption as the layout defines it. Entries with a
            // null key are skipped.
            List<DynamicLabelTordatix> dynamicLabels = settingManager.GetDynamicLabels();

            // Keys not listed in the switch below are ignored. For example, no case maps a label
            // to filter_category_name, so that box keeps its layout caption.
            if (dynamicLabels != null)
            {
                if (dynamicLabels.Count > 0)
                {
                    foreach (var item in dynamicLabels)
                    {
                        string strVar = item.DynamicLabelKey;
                        if (strVar != null)
                        {
                            switch (strVar)
                            {

                                case "Asset #":
                                    InsertDynamicLabel(item, filter_asset_no, "Asset #");
                                    break;
                                case "Serial #":
                                    InsertDynamicLabel(item, filter_Serial, "Serial #");
                                    break;
                                case "Priority":
                                    InsertDynamicLabel(item, filter_priority, "Priority");
                                    break;
                                case "EQ Type":
                                    InsertDynamicLabel(item, filter_eqtype, "EQ Type");
                                    break;
                                case "Status":
                                    InsertDynamicLabel(item, filter_status, "Status");
                                    break;
                                case "Model #":
                                    InsertDynamicLabel(item, filter_model, "Model #");
                                    break;
                                case "Manufacturer":
                                    InsertDynamicLabel(item, filter_manufacturer, "Manufacturer");
                                    break;
                                // The label key for the work-order type box is "WO Type", while
                                // its sort key elsewhere is "Wotype". The two lookups use separate
                                // strings.
                                case "WO Type":
                                    InsertDynamicLabel(item, filter_wotype, "WO Type");
                                    break;
                                case "Department":
                                    InsertDynamicLabel(item, filter_dept, "Department");
                                    break;
                                case "Issue Date":
                                    InsertDynamicLabel(item, filter_issuedate, "Issue Date");
                                    break;
                                case "Location":
                                    InsertDynamicLabel(item, filter_location, "Location");
                                    break;
                                case "Request Text":
                                    InsertDynamicLabel(item, filter_reqtext, "Request Text");
                                    break;
                                case "Service Area":
                                    InsertDynamicLabel(item, filter_sa, "Service Area");
                                    break;
                                case "Model Name":
                                    InsertDynamicLabel(item, filter_model_name, "Model Name");
                                    break;
                                case "Assigned Engg":
                                    InsertDynamicLabel(item, filter_assgn_engg, "Assigned Engg");
                                    break;
                                case "Action":
                                    InsertDynamicLabel(item, filter_action, "Action");
                                    break;
                                case "Status Date":
                                    InsertDynamicLabel(item, filter_status_date, "Status Date");
                                    break;
                                case "Due Date":
                                    InsertDynamicLabel(item, filter_due_date, "Due Date");
                                    break;
                                case "Labor Engg":
                                    InsertDynamicLabel(item, filter_labor_eng, "Labor Engg");
                                    break;
                                case "Ownership":
                                    InsertDynamicLabel(item, filter_ownership, "Ownership");
                                    break;
                                // The label key here is "Labor Start Date/Time", while the sort
                                // key for the same box is "Labor Start Date".
                                case "Labor Start Date/Time":
                                    InsertDynamicLabel(item, filter_labor_start_date, "Labor Start Date/Time");
                                    break;
                                case "Custodian":
                                    InsertDynamicLabel(item, filter_custodian, "Custodian");
                                    break;
                                case "Last Inspection Date":
                                    InsertDynamicLabel(item, filter_last_inspection_date, "Last Inspection Date");
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets the box caption to the configured value, or to defString when that value is null. A
        /// null item leaves the caption unchanged.
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, CheckBox label, String defString)
        {
            if (item != null)
            {
                label.Text = item.DynamicLabelValue ?? defString;
            }
        }
        /// <summary>
        /// Both alert callbacks do nothing. Dismissing the over-limit alert therefore has no
        /// further effect, because CheckCount has already restored the earlier selection before the
        /// alert is answered.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
        }

        public void onNo(string action, string subAction)
        {
        }
    }
}
