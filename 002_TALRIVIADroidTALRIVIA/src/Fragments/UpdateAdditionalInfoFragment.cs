/*
 * Loads one work order and lets the user edit the department, location, priority, specialty, work
 * order type and assigned engineer of one entry in its related-orders list, then saves those
 * values. OnCreateView reads the ids from Arguments, loads the order through WorkOrderManager, and
 * binds both the card list and the edit fields. The selected entry is shared through the
 * "GroupPosition" preference: BindUIFields resets it to 0, and GroupWO, updateResult,
 * UpdateLocation and AdditionalInfo read it. updateResult and UpdateLocation write each chosen
 * value twice, into the edit field (text plus id Tag) and into that entry in workOrderResponse.
 * Save runs on a background thread and may accept the order first; AdditionalInfo then writes the
 * entry and either returns to the target fragment or saves the parent fragment and offers a sync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using ImageButton = Android.Widget.ImageButton;
using LinearLayout = Android.Widget.LinearLayout;
using TextView = Android.Widget.TextView;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Serves as the target fragment for the dropdown, location, alert and accept dialogs it opens,
    /// and receives their results through the implemented listener interfaces. It also handles long
    /// clicks on the save and cancel buttons.
    /// </summary>
    public class UpdateAdditionalInfoFragment : Android.App.Fragment, SendDataFromDialogListener, SendDataFromDialogLocation, IYesAlertNoListener, IYesAlertNoListenerAccept, View.IOnLongClickListener
    {
        Activity activity;
        ImageButton imgbtnSaveInfo, btnCancelAdditionalInfo;
        ImageView btnLocation;
        TextView txtTitleToolbar;
        TextView tvDepartment;
        TextView tvLocation;
        TextView tvSpeciality;
        TextView tvWOType;
        TextView tvPriority;
        TextView tvAssignedEngg;

        EditText etDepartment;
        EditText etLocation;
        EditText etSpeciality;
        EditText etWOType;
        EditText etPriority;
        EditText etAssignedEng;

        /// <summary>
        /// Set by each field's click handler just before CallFragmentForListSelection reads them,
        /// so they always describe the most recently opened picker.
        /// </summary>
        private string strDropDownField = string.Empty;
        private string strSelection = string.Empty;

        /// <summary>
        /// Holds the loaded order. Its OthersWorkordersSummary list is edited in place and is the
        /// source AdditionalInfo saves from, not the edit fields.
        /// </summary>
        private WorkOrderResponse workOrderResponse;
        private RecyclerView rvUpdateWOSummary;
        private UpdateAdditionalListAdapter updateAddWOListAdapter;
        /// <summary>
        /// Both come from Arguments. groupId is passed to AcceptWorkorderAsync when saving.
        /// </summary>
        private int woId, groupId;
        /// <summary>
        /// 1 means the order is already accepted. It is read from Arguments and set to 1 again
        /// after a successful accept in acceptWOAlreadyAccepted.
        /// </summary>
        int isAccepted;
        /// <summary>
        /// Written by ShowProgressBar to mirror whether the progress overlay is showing.
        /// </summary>
        bool isShowingDialog;
        FrameLayout progressBarHolder;
        /// <summary>
        /// When this is 0, the order is loaded without an equipment id.
        /// </summary>
        int eqinvID = 0;
        int assgnEngg = 0;
        /// <summary>
        /// The logged-in employee's id from preferences. The save compares it against the assigned
        /// engineer's Tag.
        /// </summary>
        private int empID;
        /// <summary>
        /// Set by UpdateLocation. It is passed back into the location dialog and on to the target
        /// fragment after a save.
        /// </summary>
        string Roomdesc = string.Empty;

        /// <summary>
        /// Recreated on every save click, so each click starts a new thread.
        /// </summary>
        public ThreadStart additionalSaveDelegate;
        public Thread saveThread;
        /// <summary>
        /// The parent fragment. It is saved through this reference when the order belongs to
        /// another engineer.
        /// </summary>
        private UpdateWorkOrderFragment updateWorkOrderFragment;

        public UpdateAdditionalInfoFragment(UpdateWorkOrderFragment updateWorkOrderFragment)
        {
            this.updateWorkOrderFragment = updateWorkOrderFragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps the loaded order, ids and Roomdesc when the activity is recreated, so the
            // order does not have to be reloaded.
            RetainInstance = true;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.layout_updateAdditionalinformation, container, false);

            InitView(view);
            Constants.SetDateTimeFormat();
            // These three calls change only label texts and Enabled flags, so they can run before
            // any data is bound.
            SetDynamicLabels();
            SettingVisilibility();
            SetRoles();
            FnClickEvents();
            activity = Activity;
            var txtTitleMenu = Activity.FindViewById<TextView>(Resource.Id.txtTitleMenu);
            // The menu title is hidden while this screen is shown.
            txtTitleMenu.Visibility = ViewStates.Invisible;
            // The work order is loaded only on first creation. RetainInstance keeps the fields
            // across a configuration change, but the views are inflated anew, so on recreation the
            // new views are rebound from the retained fields.
            if (savedInstanceState == null)
            {
                Bundle bundle = Arguments;
                if (bundle != null)
                {
                    woId = bundle.GetInt("WOID");
                    groupId = bundle.GetInt("GROUPID");
                    isAccepted = bundle.GetInt("ISACCEPTED");
                    eqinvID = bundle.GetInt(AppConstants.EQID);
                    assgnEngg = bundle.GetInt(AppConstants.ASSNG_ENG);
                    // Fills the engineer field from the Arguments id. If the order loads,
                    // BindUIFields later overwrites this with entry 0's engineer.
                    List<Employee> empDetails = new WorkOrderManager().GetAssigEng(assgnEngg);
                    if (empDetails != null && empDetails.Count > 0)
                    {
                        etAssignedEng.Text = empDetails[0].EmployeeName;
                        // Stored as a long here, while the other binders store the summary's id.
                        // The save reads it through Convert.ToInt32, which accepts either type.
                        etAssignedEng.Tag = Convert.ToInt64(assgnEngg);
                    }
                }
                empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

                // The second argument passed to GetWorkOrderDetails is the equipment id, or 0 when
                // none was given.
                if (eqinvID == 0)
                {
                    Android.Util.Log.Debug("***********************************&&&&&&&&&&&&&&", "UpdateAdditionalIno  START" + DateTime.Now.ToString());
                    workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(woId, 0);
                    Android.Util.Log.Debug("***********************************&&&&&&&&&&&&&&", "UpdateAdditionalIno STOP " + DateTime.Now.ToString());
                }
                else
                {
                    Android.Util.Log.Debug("***********************************&&&&&&&&&&&&&&", "UpdateAdditionalIno  START" + DateTime.Now.ToString());
                    workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(woId, eqinvID);
                    Android.Util.Log.Debug("***********************************&&&&&&&&&&&&&&", "UpdateAdditionalIno STOP " + DateTime.Now.ToString());
                }
                // The card list is built only for a loaded order. BindUIFields checks for null
                // itself, but always resets the AssignempID preference.
                if (workOrderResponse != null)
                {
                    BindSummaryList();
                }
                BindUIFields();
            }
            else if (workOrderResponse != null)
            {
                BindSummaryList();
                // Restores the edit fields to the entry that was selected before recreation, using
                // the stored position.
                GroupWO(AppPreferences.getInstance().getInt("GroupPosition"));
            }
            return view;
        }

        /// <summary>The related-orders cards of the loaded work order.</summary>
        private void BindSummaryList()
        {
            // A new adapter is built on each call, so a recreated view gets a list tied to its own
            // RecyclerView. The adapter receives this fragment and empID.
            updateAddWOListAdapter = new UpdateAdditionalListAdapter(this, Activity, workOrderResponse, rvUpdateWOSummary, empID);
            rvUpdateWOSummary.SetLayoutManager(new LinearLayoutManager(rvUpdateWOSummary.Context));
            rvUpdateWOSummary.SetItemAnimator(new DefaultItemAnimator());
            rvUpdateWOSummary.SetAdapter(updateAddWOListAdapter);
        }

        /// <summary>
        /// The engineer field is enabled only when some role's name equals "MP249". Each
        /// non-matching role before it disables the field. A null roles list disables the field,
        /// but an empty list leaves Enabled as the layout set it. The return value is always true
        /// and is not used.
        /// </summary>
        private bool SetRoles()
        {
            var roles = new SettingManager().GetRoles();
            if (roles != null)
            {
                foreach (var item in roles)
                {
                    if (item.RoleName.Equals("MP249"))
                    {
                        etAssignedEng.Enabled = true;
                        return true;
                    }
                    else
                    {
                        etAssignedEng.Enabled = false;
                    }
                }
            }
            else
            {
                etAssignedEng.Enabled = false;
            }

            return true;
        }
        /// <summary>
        /// Each field click handler follows the same pattern: it records which list to show, asks
        /// for a single selection, and opens the picker dialog with this fragment as its target.
        /// </summary>
        private void EtWOType_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.WOTYPE;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }
        private void EtSpeciality_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.SPECIALITY;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }
        private void EtDepartment_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.DEPARTMENT;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }
        private void EtLocation_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.LOCATION;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }
        private void EtPriority_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.PRIORITY;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }
        /// <summary>
        /// Leaves without saving. Edits already written into workOrderResponse stay in memory for
        /// as long as this instance is kept.
        /// </summary>
        private void BtnCancelAdditionalInfo_Click(object sender, EventArgs e)
        {
            FragmentManager.PopBackStackImmediate();
        }

        /// <summary>
        /// The progress overlay also blocks touches, so a second tap cannot start a second save
        /// thread. Every branch of AdditionalSaveMethodAsync hides the overlay again.
        /// </summary>
        private async void ImgbtnSaveInfo_Click(object sender, EventArgs e)
        {

            Activity.RunOnUiThread(() =>
            {
                ShowProgressBar(true);
            });


            additionalSaveDelegate = new ThreadStart(AdditionalSaveMethodAsync);


            saveThread = new Thread(additionalSaveDelegate);
            saveThread.Start();
        }

        /// <summary>
        /// Runs on the thread started by ImgbtnSaveInfo_Click, so every view update goes through
        /// RunOnUiThread. The awaited accept call may resume on another thread.
        /// </summary>
        private async void AdditionalSaveMethodAsync()
        {

            Console.WriteLine("\n-------------------------------UpdateAdditionalInfoSave----------------Start------------" + DateTime.Now.ToString());

            // 0 means the order belongs to the logged-in user; 1 means it is saved for another
            // assigned engineer.
            int isMatch = 0;

            LoginParameter loginParameter = new LoginParameter();
            var action = AppConstants.UPDATE_ADDITIONAL_ACTION;

            // The Tag holds the assigned engineer's id as set by BindUIFields, GroupWO or
            // updateResult. When it equals the logged-in employee, the order is handled as the
            // user's own; otherwise isMatch becomes 1 and the assigned engineer's id is used for
            // this save.
            int saveEmpID = empID;
            if (Convert.ToInt32(etAssignedEng.Tag) == empID)
            {
                // For the user's own order, the login name comes from the profile.
                var empInfo = new ProfileManager().GetEmployeeInfo(empID);
                loginParameter.UserName = empInfo.UserName;
            }
            else
            {
                isMatch = 1;
                // This sets a local, so empID keeps the logged-in user's id.
                saveEmpID = Convert.ToInt32(etAssignedEng.Tag);
                Employee assEmp = new WorkOrderManager().GetAssignedEngineer(saveEmpID);
                // For another engineer, that engineer's trimmed name is used as the user name, or
                // empty when there is no name.
                loginParameter.UserName = !string.IsNullOrEmpty(assEmp.EmployeeName) ? assEmp.EmployeeName.Trim() : string.Empty;
            }

            string deviceMac = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
            string token = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
            loginParameter.DeviceMac = deviceMac;
            // The employee sent with the request is whoever the order is saved for, not
            // necessarily the logged-in user.
            loginParameter.EmployeeID = saveEmpID;

            loginParameter.UserHostAddress = "local";
            loginParameter.LoginToken = token;


            // Acceptance is skipped only when the order is already accepted and belongs to the
            // user. Example: isAccepted 1 and Tag equal to empID go straight to AdditionalInfo(0).
            // isAccepted 0 with the user's own Tag first accepts with isOpenOrder 1. Any other
            // engineer's Tag accepts with isOpenOrder 0.
            if (isAccepted == 1 && isMatch == 0)
            {

                Activity.RunOnUiThread(() =>
                      {
                          ShowProgressBar(false);
                      });

                Activity.RunOnUiThread(() => AdditionalInfo(isMatch));

            }
            else
            {
                int isOpenOrder = 1;

                if (isMatch == 1)
                    isOpenOrder = 0;

                // The order is accepted on behalf of saveEmpID for the whole group.
                var acceptResult = await new WorkOrderManager().AcceptWorkorderAsync(saveEmpID, groupId, loginParameter, isOpenOrder);

                if (acceptResult != null)
                {

                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(false);

                    });

                    // AdditionalInfo runs with the same flag whether the message is "success", the
                    // result reports offline, or neither holds. Only a null result stops the save
                    // after the overlay is hidden.
                    if (acceptResult.Message == "success" || !acceptResult.IsOnline)
                    {
                        Activity.RunOnUiThread(() => AdditionalInfo(isMatch));
                    }
                    else
                    {
                        Activity.RunOnUiThread(() => AdditionalInfo(isMatch));
                    }
                }
                else
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(false);

                    });
                }
            }

            Console.WriteLine("\n-------------------------------UpdateAdditionalInfoSave--------------stop--------------" + DateTime.Now.ToString());
        }

        /// <summary>
        /// Copies the entry at position into the edit fields and their id Tags. position must be a
        /// valid index into OthersWorkordersSummary. Unlike BindUIFields, the location text is
        /// shown without being split at '|'.
        /// </summary>
        internal void GroupWO(int position)
        {
            if (workOrderResponse != null)
            {
                etDepartment.Text = workOrderResponse.OthersWorkordersSummary[position].Department;
                etDepartment.Tag = workOrderResponse.OthersWorkordersSummary[position].DepartmentNo;
                etLocation.Text = workOrderResponse.OthersWorkordersSummary[position].Location;
                etLocation.Tag = workOrderResponse.OthersWorkordersSummary[position].LocationNo;
                etPriority.Text = workOrderResponse.OthersWorkordersSummary[position].Priority;
                etPriority.Tag = workOrderResponse.OthersWorkordersSummary[position].PriorityNo;
                etWOType.Text = workOrderResponse.OthersWorkordersSummary[position].WoType;
                etWOType.Tag = workOrderResponse.OthersWorkordersSummary[position].WoTypeNo;
                etSpeciality.Text = workOrderResponse.OthersWorkordersSummary[position].Speciality;
                etSpeciality.Tag = workOrderResponse.OthersWorkordersSummary[position].SpecialityNo;
                etAssignedEng.Text = workOrderResponse.OthersWorkordersSummary[position].AssignEngName;
                etAssignedEng.Tag = workOrderResponse.OthersWorkordersSummary[position].AssignEngID;
            }
        }
        /// <summary>
        /// Builds the record to save from the entry at GroupPosition, which updateResult and
        /// UpdateLocation keep current. flag 0 hands the result back to the target fragment; flag 1
        /// saves the parent fragment and then offers a sync.
        /// </summary>
        private async void AdditionalInfo(int flag)
        {
            int groupPosition = AppPreferences.getInstance().getInt("GroupPosition");
            WorkOrdersSummary workOrdersSummary = new WorkOrdersSummary();
            workOrdersSummary.DepartmentNo = workOrderResponse.OthersWorkordersSummary[groupPosition].DepartmentNo;
            workOrdersSummary.SpecialityNo = workOrderResponse.OthersWorkordersSummary[groupPosition].SpecialityNo;
            workOrdersSummary.PriorityNo = workOrderResponse.OthersWorkordersSummary[groupPosition].PriorityNo;
            workOrdersSummary.LocationNo = workOrderResponse.OthersWorkordersSummary[groupPosition].LocationNo;
            workOrdersSummary.WoId = workOrderResponse.OthersWorkordersSummary[groupPosition].WoId;
            workOrdersSummary.WoTypeNo = workOrderResponse.OthersWorkordersSummary[groupPosition].WoTypeNo;
            workOrdersSummary.AssignEngName = workOrderResponse.OthersWorkordersSummary[groupPosition].AssignEngName;
            workOrdersSummary.AssignEngID = workOrderResponse.OthersWorkordersSummary[groupPosition].AssignEngID;

            // A result of exactly "success" continues; any other string is shown to the user as
            // the alert text.
            string result = new WorkOrderManager().UpdateWorkOrderAdditionalDetails(workOrdersSummary);
            if (result == "success")
            {
                if (flag == 0)
                {
                    // TargetFragment must implement both PriorityHours and IGetPMTaskVisibility,
                    // or these casts throw. PriorityHours is never set on workOrdersSummary here,
                    // so its value is either the type's default or whatever
                    // UpdateWorkOrderAdditionalDetails writes.
                    PriorityHours priorityHours = (PriorityHours)TargetFragment;
                    priorityHours.SetDueDate(workOrdersSummary.PriorityHours);
                    priorityHours.SetRoomDescription(Roomdesc);
                    IGetPMTaskVisibility IGetPMTaskVisibility = (IGetPMTaskVisibility)TargetFragment;
                    IGetPMTaskVisibility.GetWorkOrderType(workOrderResponse.OthersWorkordersSummary[groupPosition].WoTypeNo);
                    // A static flag on the parent fragment's type, set on both success paths.
                    UpdateWorkOrderFragment.isLoallyAccepted = 1;
                    try
                    {
                        // Checked again inside the UI-thread action, because the pop runs later
                        // and the fragment may have been detached by then. Any exception is
                        // swallowed, so a failed pop leaves the user on this screen.
                        if (FragmentManager != null && FragmentManager.BackStackEntryCount > 0)
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                if (FragmentManager != null && FragmentManager.BackStackEntryCount > 0)
                                {
                                    FragmentManager.PopBackStackImmediate();
                                }

                            });

                        }

                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    // Stores the assigned engineer for other code that reads the preference. The
                    // parent is saved with empty strings before the sync question is asked.
                    AppPreferences.getInstance().putInt("AssignempID", workOrderResponse.OthersWorkordersSummary[groupPosition].AssignEngID);
                    UpdateWorkOrderFragment.isLoallyAccepted = 1;
                    await updateWorkOrderFragment.UpdateWorkOrderSaveAsync(string.Empty, string.Empty, string.Empty);
                    ShowAlertMessage1("Do you want to sync work order");

                }
            }
            else
            {
                ShowAlertMessage(result);
            }

        }

        /// <summary>
        /// Opens an accept dialog with this fragment as its target. The bundle carries empId and
        /// groupId, which the five-argument onYes receives as emp and group.
        /// </summary>
        public void GetWorkOrderAlreadyAccepted(string msg, int empId, int groupId, string action)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg + "\n Do you want to accept this work order?");
            bundle.PutString(AppConstants.ACTION, action);
            bundle.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, false);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            bundle.PutInt(AppConstants.EMPLOYEE_ID, empId);
            bundle.PutInt(AppConstants.Group_ID, groupId);
            var trans = FragmentManager.BeginTransaction();
            CustomAlertAcceptDialogFragment alertDiloag = new CustomAlertAcceptDialogFragment
            {
                Arguments = bundle
            };
            alertDiloag.SetTargetFragment(this, 1);
            alertDiloag.Show(trans, "custom_dilog_fragment");
        }

        /// <summary>
        /// Requires the hosting activity to be a MainActivity; otherwise the cast throws.
        /// </summary>
        public void CallFragment(Fragment fragment, bool addToBackStack)
        {
            ((MainActivity)Activity).LoadFragmentManager(fragment, addToBackStack);
        }

        /// <summary>
        /// FIELD tells the dialog which list to show, and FRAGMENT names this screen as the caller.
        /// The "dialog_fragment" tag keeps it apart from the alert dialogs' tag.
        /// </summary>
        private void CallFragmentForListSelection()
        {
            Bundle dataBundle = new Bundle();
            dataBundle.PutString(AppConstants.FIELD, strDropDownField);
            dataBundle.PutString(AppConstants.FRAGMENT, AppConstants.UPDATE_ADDITIONAL_FRAG);
            dataBundle.PutString(AppConstants.KEY_SELECTION, strSelection);
            var trans = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment dialoFragment = new DropdownSelectionDialogFragment
            {
                Arguments = dataBundle
            };
            dialoFragment.SetTargetFragment(this, 1);
            dialoFragment.Show(trans, "dialog_fragment");//To differentiate FragmentTags in FragmentManager from another fragments
        }

        /// <summary>
        /// Updates both the edit field and the selected entry, then redraws that card. Example:
        /// DEPARTMENT with id 7 at position 2 sets etDepartment.Tag to 7, sets entry 2's
        /// DepartmentNo to 7, and refreshes card 2. Any other strField is ignored.
        /// workOrderResponse and the adapter must already exist.
        /// </summary>
        public void updateResult(string data, int id, string strField)
        {
            int groupPosition = AppPreferences.getInstance().getInt("GroupPosition");
            if (strField == AppConstants.DEPARTMENT)
            {
                etDepartment.Text = data;
                etDepartment.Tag = id;
                workOrderResponse.OthersWorkordersSummary[groupPosition].Department = data;
                workOrderResponse.OthersWorkordersSummary[groupPosition].DepartmentNo = id;
                updateAddWOListAdapter.NotifyItemChanged(groupPosition);
            }
            else if (strField == AppConstants.PRIORITY)
            {
                etPriority.Text = data;
                etPriority.Tag = id;
                workOrderResponse.OthersWorkordersSummary[groupPosition].Priority = data;
                workOrderResponse.OthersWorkordersSummary[groupPosition].PriorityNo = id;
                updateAddWOListAdapter.NotifyItemChanged(groupPosition);
            }
            else if (strField == AppConstants.LOCATION)
            {
                etLocation.Text = data;
                etLocation.Tag = id;
                workOrderResponse.OthersWorkordersSummary[groupPosition].Location = data;
                workOrderResponse.OthersWorkordersSummary[groupPosition].LocationNo = id;
                updateAddWOListAdapter.NotifyItemChanged(groupPosition);
            }
            else if (strField == AppConstants.SPECIALITY)
            {
                etSpeciality.Text = data;
                etSpeciality.Tag = id;
                workOrderResponse.OthersWorkordersSummary[groupPosition].Speciality = data;
                workOrderResponse.OthersWorkordersSummary[groupPosition].SpecialityNo = id;
                updateAddWOListAdapter.NotifyItemChanged(groupPosition);
            }
            else if (strField == AppConstants.WOTYPE)
            {
                etWOType.Text = data;
                etWOType.Tag = id;
                workOrderResponse.OthersWorkordersSummary[groupPosition].WoType = data;
                workOrderResponse.OthersWorkordersSummary[groupPosition].WoTypeNo = id;
                updateAddWOListAdapter.NotifyItemChanged(groupPosition);
            }
            else if (strField == AppConstants.ASSNG_ENG)
            {
                etAssignedEng.Text = data;
                etAssignedEng.Tag = id;
                workOrderResponse.OthersWorkordersSummary[groupPosition].AssignEngName = data;
                workOrderResponse.OthersWorkordersSummary[groupPosition].AssignEngID = id;
                updateAddWOListAdapter.NotifyItemChanged(groupPosition);
            }
        }
        /// <summary>
        /// Fields are only ever disabled here, never re-enabled. A null settings object leaves all
        /// of them editable. The employee id is read from preferences here, because empID is
        /// loaded only afterwards in OnCreateView.
        /// </summary>
        private void SettingVisilibility()
        {
            // The settings lookup is keyed by the employee id from preferences.
            var settings = new SettingManager().GetAppSettingsDetails(AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID));
           
            if (settings != null)
            {
                if (!settings.ISWe_AllowDepartmentChange)
                {
                    etDepartment.Enabled = false;
                }
                if (!settings.ISWe_AllowLocationChange)
                {
                    etLocation.Enabled = false;
                }
                if (!settings.ISWe_AllowPriorityChange)
                {
                    etPriority.Enabled = false;
                }
                if (!settings.ISWe_AllowSpecialityChange)
                {
                    etSpeciality.Enabled = false;
                }
                if (!settings.ISWe_AllowWoTypeChnage)
                {
                    etWOType.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Keys must match exactly; unknown keys are ignored. The engineer label is never relabeled
        /// here.
        /// </summary>
        private void SetDynamicLabels()
        {
            List<DynamicLabelTordatix> dynamicLabel2 = new SettingManager().GetDynamicLabels();
            if (dynamicLabel2 != null)
            {
                if (dynamicLabel2.Count > 0)
                {
                    foreach (DynamicLabelTordatix item in dynamicLabel2)
                    {

                        string str = item.DynamicLabelKey;
                        switch (str)
                        {
                            case "Department":
                                InsertDynamicLabel(item, tvDepartment, "Department");
                                break;
                            case "Location":
                                InsertDynamicLabel(item, tvLocation, "Location");
                                break;
                            case "Specialty":
                                InsertDynamicLabel(item, tvSpeciality, "Specialty");
                                break;
                            case "WO Type":
                                InsertDynamicLabel(item, tvWOType, "WO Type");
                                break;
                            case "Priority":
                                InsertDynamicLabel(item, tvPriority, "Priority");
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A null value falls back to defText, and a null item leaves the label unchanged.
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defText)
        {
            if (item != null)
            {
                label.Text = item.DynamicLabelValue != null ? item.DynamicLabelValue : defText;
            }
        }
        private void BindUIFields()
        {
            // Cleared on every bind, whether or not the order loaded.
            AppPreferences.getInstance().putInt("AssignempID", 0);

            if (workOrderResponse != null)
            {
                // The first entry becomes the selected one. OthersWorkordersSummary must therefore
                // hold at least one item, and its Location must not be null.
                AppPreferences.getInstance().putInt("GroupPosition", 0);
                etDepartment.Text = workOrderResponse.OthersWorkordersSummary[0].Department;
                etDepartment.Tag = workOrderResponse.OthersWorkordersSummary[0].DepartmentNo;
                // Only the text before the first '|' is shown, so "A|B" shows "A". The Tag still
                // holds the full location id.
                string[] subStrings = workOrderResponse.OthersWorkordersSummary[0].Location.Split('|');
                etLocation.Text = subStrings[0];
                etLocation.Tag = workOrderResponse.OthersWorkordersSummary[0].LocationNo;
                etPriority.Text = workOrderResponse.OthersWorkordersSummary[0].Priority;
                etPriority.Tag = workOrderResponse.OthersWorkordersSummary[0].PriorityNo;
                etWOType.Text = workOrderResponse.OthersWorkordersSummary[0].WoType;
                etWOType.Tag = workOrderResponse.OthersWorkordersSummary[0].WoTypeNo;
                etSpeciality.Text = workOrderResponse.OthersWorkordersSummary[0].Speciality;
                etSpeciality.Tag = workOrderResponse.OthersWorkordersSummary[0].SpecialityNo;
                etAssignedEng.Text = workOrderResponse.OthersWorkordersSummary[0].AssignEngName;
                etAssignedEng.Tag = workOrderResponse.OthersWorkordersSummary[0].AssignEngID;
            }
        }

        private void InitView(View view)
        {
            rvUpdateWOSummary = view.FindViewById<RecyclerView>(Resource.Id.rvUpdateWOSummary);
            imgbtnSaveInfo = view.FindViewById<ImageButton>(Resource.Id.imgbtnSaveInfo);
            btnCancelAdditionalInfo = view.FindViewById<ImageButton>(Resource.Id.btnCancelAdditionalInfo);
            // The title view belongs to the activity's toolbar, not to this fragment's layout.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            txtTitleToolbar.Text = "Update Additional Info";
            etDepartment = view.FindViewById<EditText>(Resource.Id.etDepartment);
            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            etLocation = view.FindViewById<EditText>(Resource.Id.etLocation);
            etPriority = view.FindViewById<EditText>(Resource.Id.etPriority);
            etSpeciality = view.FindViewById<EditText>(Resource.Id.etSpeciality);
            etWOType = view.FindViewById<EditText>(Resource.Id.etWOType);
            etAssignedEng = view.FindViewById<EditText>(Resource.Id.etAssignedEng);
            tvDepartment = view.FindViewById<TextView>(Resource.Id.tvDepartment);
            tvLocation = view.FindViewById<TextView>(Resource.Id.tvLocation);
            tvSpeciality = view.FindViewById<TextView>(Resource.Id.tvSpeciality);
            tvWOType = view.FindViewById<TextView>(Resource.Id.tvWOType);
            tvPriority = view.FindViewById<TextView>(Resource.Id.tvPriority);
            tvAssignedEngg = view.FindViewById<TextView>(Resource.Id.tvAssignedEngg);
            btnLocation = view.FindViewById<ImageView>(Resource.Id.imgLocation);
        }

        private void FnClickEvents()
        {
            imgbtnSaveInfo.Click += ImgbtnSaveInfo_Click;
            btnCancelAdditionalInfo.Click += BtnCancelAdditionalInfo_Click;
            etPriority.Click += EtPriority_Click;
            etDepartment.Click += EtDepartment_Click;
            etSpeciality.Click += EtSpeciality_Click;
            etWOType.Click += EtWOType_Click;
            etAssignedEng.Click += EtAssignedEng_Click;
            btnLocation.Click += btnLocation_Click;
            // Long presses on the two buttons go to OnLongClick, which shows a tooltip.
            imgbtnSaveInfo.SetOnLongClickListener(this);
            btnCancelAdditionalInfo.SetOnLongClickListener(this);
        }

        /// <summary>
        /// The cast of etLocation.Tag to int requires the field to already hold a boxed int id from
        /// binding or an earlier pick; a null Tag throws. The dialog cannot be dismissed by tapping
        /// outside it.
        /// </summary>
        private void btnLocation_Click(object sender, EventArgs e)
        {
            var trans = FragmentManager.BeginTransaction();
            Areas area = new SettingManager().GetSelectedArea();
            LocationDialogFragment alertDiloag = new LocationDialogFragment(area.Id, (int)etLocation.Tag, Roomdesc);
            Bundle bundle = new Bundle();
            alertDiloag.Arguments = bundle;
            alertDiloag.SetTargetFragment(this, 1);
            alertDiloag.Cancelable = false;
            alertDiloag.Show(trans, "Location_View");
        }

        /// <summary>
        /// Writes the picked location into the field and the selected entry, and keeps roomdesc for
        /// later saves. Unlike updateResult, it does not redraw the card.
        /// </summary>
        public void UpdateLocation(int id, string location_desc, string roomdesc)
        {
            etLocation.Text = location_desc;
            etLocation.Tag = id;
            int groupPosition = AppPreferences.getInstance().getInt("GroupPosition");
            workOrderResponse.OthersWorkordersSummary[groupPosition].Location = location_desc;
            workOrderResponse.OthersWorkordersSummary[groupPosition].LocationNo = id;
            Roomdesc = roomdesc;
        }

        private void EtAssignedEng_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.ASSNG_ENG;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        /// <summary>
        /// OK-only alert. Its NONE_ACTION is ignored by both onYes and onNo.
        /// </summary>
        private void ShowAlertMessage(string msg)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            var trans = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment alertDiloag = new CustomAlertDialogFragment();
            alertDiloag.Arguments = bundle;
            alertDiloag.SetTargetFragment(this, 1);
            alertDiloag.Show(trans, "custom_dilog_fragment");
        }
        /// <summary>
        /// Not cancelable, so the user must answer. The "Sync" action routes the answer to onYes or
        /// onNo.
        /// </summary>
        private void ShowAlertMessage1(string msg)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, "Sync");
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            var trans = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment alertDiloag = new CustomAlertDialogFragment();
            alertDiloag.Arguments = bundle;
            alertDiloag.SetTargetFragment(this, 1);
            alertDiloag.Cancelable = false;
            alertDiloag.Show(trans, "custom_dilog_fragment");
        }

        /// <summary>
        /// Answering yes to the sync question starts a home sync from the work order list.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
            if (action == "Sync")
            {
                ((MainActivity)Activity).HomeSync("WOList");
            }

        }

        /// <summary>
        /// Answering no opens a new work order list fragment and adds it to the back stack.
        /// </summary>
        public void onNo(string action, string subAction)
        {
            if (action == "Sync")
            {
                var workOrdersList = new WorkOrdersListFragment();
                Activity.RunOnUiThread(() =>
                {
                    ((MainActivity)Activity).LoadFragmentManager(workOrdersList, true);
                });

            }
        }

        /// <summary>
        /// Reacts only to the accept dialog opened with the UPDATE_ADDITIONAL_ACTION action.
        /// </summary>
        public void onYes(string action, string subAction, int emp, int group, bool EOC)
        {
            if (action.Trim().Equals(AppConstants.UPDATE_ADDITIONAL_ACTION))
            {
                int empId = emp;
                int groupId = group;
                bool isaccepted = true;
                acceptWOAlreadyAccepted(empId, groupId, isaccepted, action);
            }
        }

        /// <summary>
        /// Accepts synchronously. On "success" it marks the order accepted and saves with flag 0,
        /// which returns to the target fragment. Any other result does nothing visible. The result
        /// must not be null, because Trim is called on it.
        /// </summary>
        private void acceptWOAlreadyAccepted(int empId, int groupId, bool isaccepted, string action)
        {
            if (action.Trim().Equals(AppConstants.UPDATE_ADDITIONAL_ACTION))
            {
                // This uses the empId parameter carried back by the dialog.
                string result = new WorkOrderManager().AcceptWorkorder(empId, groupId, isaccepted);
                if (result.Trim().Equals("success"))
                {
                    isAccepted = 1;
                    AdditionalInfo(0);
                }
            }

        }

        /// <summary>
        /// Posts to the UI thread itself, so callers that already use RunOnUiThread only nest the
        /// call. NotTouchable blocks all touches to the window until it is cleared. Exceptions are
        /// swallowed, so a detached fragment's call is dropped.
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
                              progressBarHolder.Visibility = ViewStates.Visible;

                              Activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);

                          }
                          else
                          {
                              isShowingDialog = false;
                              progressBarHolder.Visibility = ViewStates.Gone;

                              Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                          }
                      });

            }
            catch (System.Exception)
            {

            }
        }


        /// <summary>
        /// Returning true consumes the long press for both buttons, so no click follows it.
        /// </summary>
        public bool OnLongClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btnCancelAdditionalInfo:
                    ShowToolTip(v, (int)GravityFlags.Top, "Cancel");
                    break;

                case Resource.Id.imgbtnSaveInfo:
                    ShowToolTip(v, (int)GravityFlags.Top, "Save");
                    break;
            }
            return true;
        }

        /// <summary>
        /// The tooltip is dismissed after 2000 ms unless it was dismissed earlier by a click. The
        /// cast holds only for the two image buttons registered in FnClickEvents.
        /// </summary>
        private async void ShowToolTip(View v, int top, string text)
        {
            ImageButton button = (ImageButton)v;


            Com.Tooltip.Tooltip toolTip = (Com.Tooltip.Tooltip)new Com.Tooltip.Tooltip.Builder(button)
                         .SetText(text)
                         .SetDismissOnClick(true)
                         .SetCornerRadius(8)
                         .SetGravity(top)
                         .SetCancelable(true)
                         .SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"))
                         .SetBackgroundColor(Android.Graphics.Color.ParseColor("#009D7F"))
                         .Show();

            await Task.Delay(2000);
            toolTip.Dismiss();

        }
    }
}
