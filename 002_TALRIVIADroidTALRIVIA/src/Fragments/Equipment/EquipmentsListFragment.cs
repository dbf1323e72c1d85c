/*
 * Shows the equipment list for the signed-in employee and offers filtering, barcode scanning,
 * control-number history lookup and creation of new equipment. The list is loaded through
 * EquipmentManager using a VMFilterCriteria built from the fragment arguments. OnCreateView wires
 * things up in a fixed order: it finds the views, applies roles, reads the employee id from
 * preferences, copies the arguments into the criteria, attaches click handlers and loads the list.
 * Delete and service-area confirmations open as dialogs that target this fragment, and onYes
 * carries out the confirmed action by its action string. While loading, a progress overlay blocks
 * touches, and its on/off state is kept across recreation through the saved instance bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Activities;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Java.Util;
using TALRIVIA.Models;
using static Android.App.DatePickerDialog;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Support.Design.Widget;
using Android.Provider;
using Android.Database;
using Android.Graphics;
using Android.Content;
using Android.App;
using Android.Support.V7.Widget;
using TALRIVIA.ViewModel;
using Android.Support.V4.Content;
using System.Net.Http;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    /// <summary>
    /// Implements both alert-listener interfaces so that dialogs targeting this fragment can report
    /// the user's choice through onYes and onNo.
    /// </summary>
    public class EquipmentsListFragment : Fragment, IYesAlertNoListenerDelete, IYesAlertNoListener
    {
        RecyclerView mRecyclerViewEquipmentList;
        /// <summary>
        /// Holds the control number last sent to the history lookup.
        /// </summary>
        string txtsearch = string.Empty;
         /// <summary>
         /// Search text taken from the arguments and copied into vMFilterCriteria.SearchPattern.
         /// </summary>
         string mSearch_Key = string.Empty;
        /// <summary>
        /// Tag naming the screen that opened this one; GetIntentData picks its branch by this
        /// value.
        /// </summary>
        string fragment = string.Empty;
        string manufacturerKey = string.Empty;
        string eqTypeKey = string.Empty;
        VMFilterCriteria vMFilterCriteria;
        BottomNavigationView bottomNavigationView;
        FrameLayout progressBarHolder;
        Activity activity;
        ImageView attachment;
        /// <summary>
        /// Service area for the history lookup; 0 means none came from the arguments, and
        /// BtnSearcHistory_Click then uses the current service area instead.
        /// </summary>
        int currentServiceId;
        EditText etControl;
        ImageButton btnSearchControl;
        ImageButton btnSearcHistory;
        /// <summary>
        /// Mirrors whether the progress overlay is showing; it is saved in OnSaveInstanceState and
        /// read back in OnCreateView to restore the overlay.
        /// </summary>
        bool isShowingDialog;

        EquipmentsListAdapter adapterEquipmentList;
        List<VMEquipmentListing> EquipmentList;

        TextView txtTitleToolbar, tvFilter;
        TextView tvNoResultFound;
        TextView username1;
        int mServiceAreaId;
        int patternBy;
        /// <summary>
        /// Employee id from AppPreferences; it must be read before GetIntentData copies it into
        /// AssignEngineerId.
        /// </summary>
        int empID;
        Refractored.Fab.FloatingActionButton btnCreateEquipment;


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment instance across configuration changes instead of recreating it.
            RetainInstance = true;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            SetHasOptionsMenu(true);

            View view = inflater.Inflate(Resource.Layout.equipment_list_layout, container, false);

            // InitView must run first, because SetRoles, GetIntentData and ClickEvents all use the
            // views it finds.
            InitView(view);
            SetRoles();
            // The activity field must be set before ShowProgressBar is called below, since that
            // method posts through it.
            activity = this.Activity;
            // A new criteria object is created each time the view is created, so when no search
            // arguments are present the list loads with the default criteria values.
            vMFilterCriteria = new VMFilterCriteria();
            if (savedInstanceState != null)
            {
                isShowingDialog = savedInstanceState.GetBoolean("IS_SHOWING_DIALOG", false);
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                }
            }

            txtTitleToolbar.Text = AppConstants.EQUIPMENT_LIST;
            // Preferences are read before arguments so that empID is already set when
            // GetIntentData assigns AssignEngineerId.
            GetPreferenceValue();
            GetIntentData();
            ClickEvents();
            CallAdapter();
            System.Console.WriteLine("\n\t\t\t @@@@@@@@@@@@@@@@@@@@@@@@ Navigate to Equipment  @@@@@@@@@@@@@@@@@@@@@@@@ end" + System.DateTime.Now.ToString());

            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first stops items from an earlier inflation being doubled when the menu is
            // rebuilt.
            menu.Clear(); //clear old inflated items.
            inflater.Inflate(Resource.Menu.menu_equipment, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override void OnResume()
        {
            base.OnResume();
            bottomNavigationView = Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            bottomNavigationView.PerformClick();
        }
        private void GetIntentData()
        {
            Bundle args = Arguments;
            if (args != null)
            {
                fragment = Arguments.GetString("fragment");
                // Coming from the filter dialog: every filter value is copied into
                // vMFilterCriteria, and the filter label is shown so the user can reopen the
                // dialog.
                if (fragment == AppConstants.SEARCH_WORK_ORDER_EQUIPMENT)
                {
                    tvFilter.Visibility = ViewStates.Visible;
                    patternBy = Arguments.GetInt(AppConstants.PATTERN_SELECTION);
                    mSearch_Key = Arguments.GetString(AppConstants.SEARCH_KEY);
                    mServiceAreaId = Arguments.GetInt(AppConstants.SERVICE_AREA_KEY);
                    manufacturerKey = Arguments.GetString(AppConstants.MANUFACTURER_SELECTION);
                    eqTypeKey = Arguments.GetString(AppConstants.EQTYPE_SELECTION);

                    vMFilterCriteria.SearchPattern = mSearch_Key;
                    vMFilterCriteria.ServiceAreaId = mServiceAreaId;
                    vMFilterCriteria.AssignEngineerId = empID;
                    vMFilterCriteria.PatternBy = patternBy;
                    vMFilterCriteria.Manufacturer = manufacturerKey;
                    vMFilterCriteria.EquipmentType = eqTypeKey;

                    // The label is hidden only when no service area, search text, manufacturer or
                    // equipment type was given; patternBy alone does not keep it visible.
                    if (mServiceAreaId == 0 && mSearch_Key == "" && manufacturerKey == "" && eqTypeKey == "")
                    {
                        tvFilter.Visibility = ViewStates.Gone;
                    }
                }
                else if (fragment == AppConstants.EQUIPMENT_LIST_SCAN_FRAGMENT)
                {
                    strBarcode = Arguments.GetString(AppConstants.KEY_BARCODE, string.Empty);
                    etControl.Text = string.IsNullOrEmpty(strBarcode) ? string.Empty : strBarcode;
                    currentServiceId = Arguments.GetInt(AppConstants.SERVICE_AREA);
                }              
            }
        }
        /// <summary>
        /// Can only make the create button visible, when the role list contains FRMEQINVADD;
        /// otherwise the button keeps the visibility set by the layout.
        /// </summary>
        void SetRoles()
        {
            ISettingManager manager = new SettingManager();
            List<Roles> roles = manager.GetRoles();
            if (roles != null)
            {
                foreach (var role in roles)
                {
                    if (role.RoleName.Equals("FRMEQINVADD"))
                    {
                        btnCreateEquipment.Visibility = ViewStates.Visible;
                    }
                }
            }
        }
        /// <summary>
        /// Fetches the list synchronously with the current vMFilterCriteria. An empty list shows
        /// the no-result text and attaches no new adapter. Any other result gets a new adapter and
        /// a linear layout manager, which replace the previous ones.
        /// </summary>
        private void CallAdapter()
        {
            ShowProgressBar(true);
            IEquipmentManager manager = new EquipmentManager();
            EquipmentList = manager.GetEquipmentList(vMFilterCriteria);
            ShowProgressBar(false);
            if (EquipmentList != null && EquipmentList.Count == 0)
            {
                tvNoResultFound.Visibility = ViewStates.Visible;
            }
            else
            {
                // The adapter receives this fragment and the recycler view along with the list.
                adapterEquipmentList = new EquipmentsListAdapter(EquipmentList, this, Activity, mRecyclerViewEquipmentList);
                mRecyclerViewEquipmentList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewEquipmentList.Context));
                mRecyclerViewEquipmentList.SetItemAnimator(new DefaultItemAnimator());
                mRecyclerViewEquipmentList.SetAdapter(adapterEquipmentList);
            }
        }
        /// <summary>
        /// Only asks for confirmation. The row position and equipment id go into the dialog bundle
        /// under Pos and EQID, and onYes performs the deletion for EQ_DELETE_ACTION using its pos
        /// and id arguments.
        /// </summary>
        internal void DeleteEquipment(int eqId, int position)
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, "Do you want to delete equipment? These will delete all its related workorder.");
            bundle.PutString(AppConstants.ACTION, AppConstants.EQ_DELETE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            bundle.PutInt("Pos", position);
            bundle.PutInt(AppConstants.EQID, eqId);

            var transaction = FragmentManager.BeginTransaction();
            var dialogFragment = new CustomAlertDeleteDialogFragment();
            dialogFragment.Arguments = bundle;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Show(transaction, "custom_dilog_fragment");

        }
        /// <summary>
        /// Reuses the delete dialog, with its Pos slot carrying the locally-created flag as 1 or 0
        /// and SUB_ACTION carrying the service area. For example, isLocallyCreated true puts 1
        /// under Pos, which onYes turns back into true for UpdateEquipmentFragment.
        /// </summary>
        internal void ChangeSericeAreaPopUP(int eqinvID, string serviceArea, bool isLocallyCreated)
        {
            var bundle = new Bundle();
            int isLocallyCreatedFlag = 0; 
            isLocallyCreatedFlag = (isLocallyCreated == true ? 1 : 0);
            bundle.PutString(AppConstants.ALERT_TITLE, "If you want to view this equipment, your default service area will be changed. Do you want to continue?");
            bundle.PutString(AppConstants.ACTION, AppConstants.CHANGE_SA_ACTION);
            bundle.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, false);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutInt("Pos", isLocallyCreatedFlag);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            bundle.PutInt(AppConstants.EQID, eqinvID);
            bundle.PutString(AppConstants.SUB_ACTION, serviceArea);

            var transaction = FragmentManager.BeginTransaction();
            var dialogFragment = new CustomAlertDeleteDialogFragment();
            dialogFragment.Arguments = bundle;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        private void GetPreferenceValue()
        {
            AppPreferences preferences = AppPreferences.getInstance();
            empID = preferences.getInt(AppConstants.EMPLOYEE_ID);
        }

        private void InitView(View view)
        {
            tvNoResultFound = view.FindViewById<TextView>(Resource.Id.tvNoResultFound);
            mRecyclerViewEquipmentList = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewEquipmentsList);
            btnCreateEquipment = view.FindViewById<Refractored.Fab.FloatingActionButton>(Resource.Id.btnCreateEquipment);

            // The toolbar title and username views belong to the host activity, so they are looked
            // up on Activity rather than on this fragment's view, and the username is hidden.
            txtTitleToolbar = (TextView)Activity.FindViewById(Resource.Id.toolbar_title);
            username1 = Activity.FindViewById<TextView>(Resource.Id.username1);
            username1.Visibility = ViewStates.Gone;
            progressBarHolder = (FrameLayout)view.FindViewById(Resource.Id.progressBarHolder);
            tvFilter = view.FindViewById<TextView>(Resource.Id.tvFilter);
            btnSearchControl = view.FindViewById<ImageButton>(Resource.Id.btnSearchControl);
            btnSearcHistory = view.FindViewById<ImageButton>(Resource.Id.btnSearcHistory);
            etControl = view.FindViewById<EditText>(Resource.Id.etControl);
        }

        /// <summary>
        /// Posts to the UI thread so it can be called from any thread. Showing sets NotTouchable on
        /// the whole window so no input reaches the list while loading, and hiding clears the flag.
        /// Every show therefore needs a matching hide, or the window stays untouchable.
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
            catch (Exception ex)
            {

            }
        }

        private void ClickEvents()
        {
            btnCreateEquipment.Click += BtnCreateEquipment_Click;
            tvFilter.Click += TvFilter_Click;
            btnSearchControl.Click += BtnSearchControl_Click;
            btnSearcHistory.Click += BtnSearcHistory_Click;
        }

        /// <summary>
        /// Opens the attachment viewer dialog for the given equipment id, passed under the
        /// WorkOrderId key. The dialog cannot be dismissed with back or an outside tap, and this
        /// fragment is its target.
        /// </summary>
        public void attchement(int eqid)
        {
            var transaction = FragmentManager.BeginTransaction();
            WOViewAttachment viewfiles = new WOViewAttachment();
            Bundle bundle = new Bundle();
            bundle.PutInt("WorkOrderId", eqid);
            viewfiles.Arguments = bundle;
            viewfiles.Cancelable = false;
            viewfiles.SetTargetFragment(this, 1);
            viewfiles.Cancelable = false;
            viewfiles.Show(transaction, "wo_attachment");
        }
        /// <summary>
        /// A control number is required; with an empty field only an OK-only alert is shown.
        /// </summary>
        private void BtnSearcHistory_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(etControl.Text))
            {
                var bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, "Please fill the control # field.");
                bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

                var transaction = FragmentManager.BeginTransaction();
                var dialogFragment = new CustomAlertDialogFragment();
                dialogFragment.Arguments = bundle;
                dialogFragment.Cancelable = false;
                dialogFragment.SetTargetFragment(this, 1);
                dialogFragment.Show(transaction, "custom_dilog_fragment");
            }
            else
            {

                // A service area from the scan arguments takes precedence; 0 falls back to
                // AppConstants.GetCurrentServiceArea().
                currentServiceId = currentServiceId == 0 ? AppConstants.GetCurrentServiceArea() : currentServiceId;

                txtsearch = etControl.Text;
                GetControlIdHistory(currentServiceId, txtsearch);
            }
        }

        /// <summary>
        /// Opens the scanner tagged EQUIPMENT_LIST_SCAN_FRAGMENT, the same value GetIntentData
        /// checks before reading KEY_BARCODE into the control field.
        /// </summary>
        private void BtnSearchControl_Click(object sender, EventArgs e)
        {


            Intent objIntent = new Intent(Application.Context, typeof(BarcodeScanActivity));
            objIntent.PutExtra("Fragment", AppConstants.EQUIPMENT_LIST_SCAN_FRAGMENT);
            StartActivity(objIntent);
        }
        private void TvFilter_Click(object sender, EventArgs e)
        {
            GoToFilter();
        }
        /// <summary>
        /// Opens AddEquipmentFragment with an empty bundle through the host, which must be a
        /// MainActivity for the cast to succeed.
        /// </summary>
        private void BtnCreateEquipment_Click(object sender, EventArgs e)
        {
            AddEquipmentFragment createEquipment = new AddEquipmentFragment();
            Bundle bundle = new Bundle();
            createEquipment.Arguments = bundle;
            ((MainActivity)Activity).LoadFragmentManager(createEquipment, true);
        }
        string strBarcode;

        public void onNo(string action, string subAction) { }


        /// <summary>
        /// Handles confirmed dialogs by their action string. The two checks are independent, and
        /// any other action does nothing.
        /// </summary>
        public void onYes(string action, string subAction, int pos, int id)
        {
            if (action.Equals(AppConstants.EQ_DELETE_ACTION))
            {
                int eqId = id;
                EquipmentManager manager = new EquipmentManager();

                string message = manager.DeleteEquipment(eqId);
                // Only the exact string success counts; any other message leaves the list
                // unchanged.
                if (message == "success")
                {
                    // The row is removed and the adapter notified, then CallAdapter reloads the
                    // whole list from EquipmentManager and attaches a new adapter.
                    EquipmentList.Remove(EquipmentList[pos]);
                    adapterEquipmentList.NotifyItemRemoved(pos);
                    adapterEquipmentList.NotifyDataSetChanged();
                    CallAdapter();
                }
            }
            if (action.Equals(AppConstants.CHANGE_SA_ACTION))
            {
                bool locallyCreated = false;
                // Pos carries the flag set by ChangeSericeAreaPopUP: 1 means locally created, and
                // any other value means not.
                if (pos == 1)
                { locallyCreated = true; }

                UpdateEquipmentFragment update = new UpdateEquipmentFragment();
                Bundle bundle = new Bundle();
                bundle.PutBoolean("IsLocallyCreated", locallyCreated);
                bundle.PutString("Fragment", AppConstants.UPDATE_EQUIPMENT);
                bundle.PutString("ServiceArea", subAction);
                bundle.PutInt("EqinvID", id);
                update.Arguments = bundle;
                ((MainActivity)activity).LoadFragmentManager(update, true);
            }
        }

        /// <summary>
        /// Opens the employee's web report URL in an external viewer with history parameters. For
        /// service area 12 and control A100, the appended query is
        /// ?id=history&amp;corp_id=12&amp;CONTROLNO=A100. The control field is cleared after the
        /// activity starts.
        /// </summary>
        private void GetControlIdHistory(int saID, string controlId)
        {
            //  getting url from dashBoards
            ISettingManager manager = new SettingManager();
            string webReportUrl = manager.GetEmployeeDetails().WebReportURL;
            string url = webReportUrl + "?id=history" + "&corp_id=" + saID.ToString() + "&CONTROLNO=" + controlId;
            if (url != null)
            {
                Android.Net.Uri objURI = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, objURI);
                this.StartActivity(intent);
                etControl.Text = string.Empty;
            }

        }

        /// <summary>
        /// Three-argument onYes required by a listener interface; nothing here reacts to it.
        /// </summary>
        public void onYes(string action, string subAction, int pos) { }

        /// <summary>
        /// Returns true for the filter, refresh and barcode items and false for any other item.
        /// Refresh delegates to MainActivity.HomeSync with Equipment.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_filter:
                    if (item.ItemId == Resource.Id.action_filter)
                        GoToFilter();
                    return true;


                case Resource.Id.action_refresh:
                    var mainActivity = (MainActivity)Activity;
                    mainActivity.HomeSync("Equipment");
                    return true;
                case Resource.Id.action_barcode:
                    if (item.ItemId == Resource.Id.action_barcode)
                        GoToBarCode();
                    return true;
            }

            return false;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("IS_SHOWING_DIALOG", isShowingDialog);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Starts the scanner tagged EQUIPMENT_LIST_FRAGMENT with the CHANGE_EQ_LOC_DEPT extra,
        /// unlike the search button's scan, which uses the scan-fragment tag.
        /// </summary>
        private void GoToBarCode()
        {
            Intent objIntent = new Intent(Application.Context, typeof(BarcodeScanActivity));
            objIntent.PutExtra(AppConstants.CHANGE_EQ_LOC_DEPT, "eq_dept_loc");
            objIntent.PutExtra("Fragment", AppConstants.EQUIPMENT_LIST_FRAGMENT);
            StartActivity(objIntent);
        }

        /// <summary>
        /// Pre-fills the filter dialog with the current criteria so it opens with the selections
        /// already in force; this fragment is its target.
        /// </summary>
        private void GoToFilter()
        {
            var transaction = FragmentManager.BeginTransaction();
            EquipmentListSearchControlsDialogFragment searchFragment = new EquipmentListSearchControlsDialogFragment();
            var bundle = new Bundle();
            bundle.PutInt(AppConstants.SERVICE_AREA_KEY, vMFilterCriteria.ServiceAreaId);
            bundle.PutString(AppConstants.SEARCH_KEY, vMFilterCriteria.SearchPattern);
            bundle.PutString(AppConstants.MANUFACTURER_SELECTION, vMFilterCriteria.Manufacturer);
            bundle.PutString(AppConstants.EQTYPE_SELECTION, vMFilterCriteria.EquipmentType);
            bundle.PutInt(AppConstants.PATTERN_SELECTION, vMFilterCriteria.PatternBy);
            searchFragment.Arguments = bundle;
            searchFragment.SetTargetFragment(this, 1);
            searchFragment.Show(transaction, "eqlist_search_dialog_fragment");
        }

    }
}
