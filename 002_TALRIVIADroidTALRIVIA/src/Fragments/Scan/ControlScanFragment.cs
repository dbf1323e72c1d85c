/*
 * Lets the user pick a control for a location and create a work order for it, then opens
 * CreateWorkOrderFragment with the new work order number. OnCreateView reads the employee id and
 * login token from AppPreferences, then the fragment arguments (a location from the location scan
 * or a scanned barcode), wires the click handlers and applies any location stored in preferences.
 * The control comes either from the dropdown dialog, which calls back into updateResult, or from a
 * barcode lookup in GetControlDetails. Both set etSelectControl and control_id, which the work
 * order creation methods then read. The back button asks for confirmation only after a dropdown
 * selection has marked the form as changed.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.Activities;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.LocationScan;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Scan

{
    /// <summary>
    /// Acts as the target of the dropdown dialog, the back-press callback from MainActivity and the
    /// custom alert dialog, so those components call back into this instance.
    /// </summary>
    [Obsolete]
    public class ControlScanFragment : Fragment, SendDataFromDialogListener,
        FragmentBackPressedListener, IYesAlertNoListener
    {
        /// <summary>
        /// Fields filled by InitView; the location detail views show the parts of a pipe-separated
        /// location string.
        /// </summary>
        TextView txtTitleToolbar, tvLocation, tvCampus, tvBuilding,
            tvWing, tvRoom, tvFloor, tvSpace;
        private ImageButton btnbarcode, btnCreateWO, btnCancel;
        BottomNavigationView bottomBar;
        EditText etSelectControl;
        /// <summary>
        /// controlno holds the first pipe segment of the last control picked or looked up;
        /// receivedLocation is the full pipe-separated location string that is forwarded unchanged
        /// to the work order screen.
        /// </summary>
        private string strSelection = string.Empty, strDropDownField = string.Empty,
            controlno, fragment = string.Empty, receivedLocation = string.Empty, loginToken = string.Empty;
        /// <summary>
        /// No code in this class reassigns wo_type_id or mproc_id, so every work order created here
        /// uses type id 2 and procedure id 0, together with the matching labels in wotype and
        /// procedure.
        /// </summary>
        private int control_id, location_id,empID, wo_type_id = 2, mproc_id;
        /// <summary>
        /// Set only by updateResult; backPressed reads it to decide whether to ask before leaving.
        /// </summary>
        private bool isFormChanged;
        ProgressDialogFragment dialogFragment;
        string barcode_value, wotype = "ROUTINE", procedure = "NONE";
        private JavaList<KeyValData> lstkeyValPair;
        Activity activity;
        FragmentBackPressedListener backPressedListener;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your fragment here
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            //add layout here
            View view = inflater.Inflate(Resource.Layout.fragment_control_scanner, container, false);
            // The toolbar title lives in the host activity's layout, not in this fragment's view,
            // so it is looked up through Activity.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            activity = Activity;
            txtTitleToolbar.Text = "Control Scan";
            InitView(view);
            GetEmpInfoValue();
            // Must run after InitView, because the location branch writes straight into the detail
            // TextViews.
            GetIntentData();
            Clickevnts();
            // This runs after GetIntentData, so a location stored in preferences replaces the one
            // passed in the arguments. A null preference string keeps the argument value, and a
            // stored id of 0 keeps the argument id.
            receivedLocation = AppPreferences.getInstance().getString("scan_location") ?? receivedLocation;
            var storedLocationId = AppPreferences.getInstance().getInt("scan_location_id");
            location_id = storedLocationId != 0 ? storedLocationId : location_id;
            if (location_id != 0)
            {
                // The numeric location id travels on the view's Tag, next to the display text.
                tvLocation.Tag = location_id;
            }
            if (receivedLocation != null)
            {

                tvLocation.Text = receivedLocation;
                // The string is expected to have at least seven '|' separated parts: part 0 is the
                // whole location, and parts 1 to 6 are campus, building, wing, floor, room and
                // space. Fewer parts throw IndexOutOfRangeException.
                string[] words = receivedLocation.Split('|');
                string loc = words[0];
                tvCampus.Text = words[1];
                tvBuilding.Text = words[2];
                tvWing.Text = words[3];
                tvFloor.Text = words[4];
                tvRoom.Text = words[5];
                tvSpace.Text = words[6];
            }
            return view;
        }

        private void InitView(View view)
        {
            btnbarcode = view.FindViewById<ImageButton>(Resource.Id.iv_barcode);
            btnCreateWO = view.FindViewById<ImageButton>(Resource.Id.btn_CreateWorkOrder);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btn_cancel);
            etSelectControl = view.FindViewById<EditText>(Resource.Id.et_SelectControl);
            tvLocation = view.FindViewById<TextView>(Resource.Id.tv_location);
            tvCampus = view.FindViewById<TextView>(Resource.Id.tv_campus);
            tvBuilding = view.FindViewById<TextView>(Resource.Id.tv_building);
            tvWing = view.FindViewById<TextView>(Resource.Id.tv_wing);
            tvFloor = view.FindViewById<TextView>(Resource.Id.tv_floor);
            tvRoom = view.FindViewById<TextView>(Resource.Id.tv_room);
            tvSpace = view.FindViewById<TextView>(Resource.Id.tv_space);
        }

        //View Listners
        private void Clickevnts()
        {
            // Tapping the control field opens a single-selection dropdown for the CONTROL field
            // instead of allowing free typing; the result comes back through updateResult.
            etSelectControl.Click += (s, arg) =>
            {
                strDropDownField = AppConstants.CONTROL;
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            };
            btnbarcode.Click += (s, arg) =>
            {
                // The scanner activity is told the scan is for CONTROL_SCAN, so its result can be
                // routed back here as a BARCODE argument, which GetIntentData handles.
                Intent intent = new Intent(Android.App.Application.Context, typeof(BarcodeScanActivity));
                intent.PutExtra("Fragment", AppConstants.CONTROL_SCAN);
                this.StartActivity(intent);
            };
            btnCreateWO.Click += (s, arg) =>
            {
                createWOAsync();
            };
            ((MainActivity)Activity).CallMethod(this);
            btnCancel.Click += BtnCancel_Click;
        }

        private void GetIntentData()
        {
            Bundle mBundle = Arguments;
            // Arguments is null when the fragment is opened without a bundle; in that case only
            // the preference-stored location is used.
            if(mBundle != null)
            {
                fragment = Arguments.GetString("Fragment", string.Empty);
                if (fragment == AppConstants.LOCATION_SCAN)
                {
                    receivedLocation = Arguments.GetString(AppConstants.LOCATION);
                    // The same seven-part location layout applies here as in OnCreateView.
                    location_id = Arguments.GetInt(AppConstants.LOCATION_NO);

                    tvLocation.Text = receivedLocation;
                    string[] words = receivedLocation.Split('|');
                    string loc = words[0];
                    tvCampus.Text = words[1];
                    tvBuilding.Text = words[2];
                    tvWing.Text = words[3];
                    tvFloor.Text = words[4];
                    tvRoom.Text = words[5];
                    tvSpace.Text = words[6];
                }
                else if (fragment == AppConstants.BARCODE)
                {
                    barcode_value = Arguments.GetString(AppConstants.BARCODE);
                    if (barcode_value != null)
                    {
                        // The lookup runs synchronously while the view is being created.
                        GetControlDetails(barcode_value);
                    }
                }
            }
           
        }
        private void GetEmpInfoValue()
        {
            // empID is used both for the settings lookup and as the creator of the work order.
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            loginToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
        }
        private void StartLoader()
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment();
            // The loader cannot be dismissed by the user; only StopLoader closes it, and the
            // "dialog_progress" tag lets StopLoader find it again if the field is null.
            dialogFragment.Cancelable = false;
            var bundle = new Bundle();
            bundle.PutString("CrateWO", "truee");
            dialogFragment.Arguments = bundle;
            dialogFragment.Show(ft, "dialog_progress");
        }
        private void StopLoader()
        {
            // Any exception while dismissing, for example when no dialog with that tag exists, is
            // swallowed so that closing the loader never crashes the screen.
            try
            {
                if (dialogFragment != null)
                {
                    dialogFragment.Dismiss();
                }
                else
                {
                    var dialogFragment = (ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
                    dialogFragment.Dismiss();
                }

            }
            catch (System.Exception ex)
            {

            }
        }
        public async Task createWOAsync()
        {
            // There are three paths. When settings exist and required fields are enabled, the form
            // is validated and SaveWorkOrderAsync runs, with a loader and a failure alert. When
            // settings exist without that flag, the form is validated and the work order is
            // created here directly. When there are no settings, the work order is created without
            // validation.
            var settings_details=new SettingManager().GetAppSettingsDetails(empID);

            if (settings_details != null)
            {
                if (settings_details.ISEnableWoRequiredFields)
                {
                    if (IsValidate())
                    {
                        SaveWorkOrderAsync();
                    }
                }
                else
                {
                    if (IsValidate())
                    {
                        var workOrderManager = new WorkOrderManager();

                        // Passes the cached loginToken; SaveWorkOrderAsync instead reads the token
                        // again from preferences and sends the device id.
                        var createReply = await workOrderManager.CreatWorkOrder(control_id, wo_type_id, mproc_id, empID, loginToken, 0, 0, "test");
                        var wo_no = Convert.ToInt32(createReply);
                        // A reply that converts to 0 means no work order was created; on this path
                        // the screen stays as it is and no alert is shown.
                        if (wo_no != 0)
                        {
                            var bundle = new Bundle();
                            string strType = wotype, str_proc = procedure;
                            // "Fragment" tells CreateWorkOrderFragment that the request came from
                            // the control scan; the type and procedure ids are sent together with
                            // their labels.
                            bundle.PutString("Fragment", AppConstants.CONTROL_SCAN);
                            bundle.PutInt(AppConstants.CONTROL_ID, control_id);
                            bundle.PutString(AppConstants.CONTROL, etSelectControl.Text);
                            bundle.PutString(AppConstants.LOCATION, receivedLocation);
                            bundle.PutInt(AppConstants.LOCATION_NO, location_id);
                            bundle.PutInt(AppConstants.WO_NO, wo_no);
                            bundle.PutInt(AppConstants.WOTYPE_ID, wo_type_id);
                            bundle.PutString(AppConstants.WOTYPE, strType);
                            bundle.PutInt(AppConstants.PROC_ID, mproc_id);
                            bundle.PutString(AppConstants.PROC, str_proc);

                            var fragment = new CreateWorkOrderFragment() { Arguments = bundle };
                            ((MainActivity)Activity).LoadFragmentManager(fragment, false);
                        }
                    }
                }
            }
            else
            {
                var workOrderManager = new WorkOrderManager();

                // Same call and bundle as the validated branch, but it runs even when no control
                // has been selected, so control_id may still be 0.
                var createReply = await workOrderManager.CreatWorkOrder(control_id, wo_type_id, mproc_id, empID, loginToken, 0, 0, "test");
                var wo_no = Convert.ToInt32(createReply);
                if (wo_no != 0)
                {
                    var bundle = new Bundle();
                    string strType = wotype, str_proc = procedure;
                    bundle.PutString("Fragment", AppConstants.CONTROL_SCAN);
                    bundle.PutInt(AppConstants.CONTROL_ID, control_id);
                    bundle.PutString(AppConstants.CONTROL, etSelectControl.Text);
                    bundle.PutString(AppConstants.LOCATION, receivedLocation);
                    bundle.PutInt(AppConstants.LOCATION_NO, location_id);
                    bundle.PutInt(AppConstants.WO_NO, wo_no);
                    bundle.PutInt(AppConstants.WOTYPE_ID, wo_type_id);
                    bundle.PutString(AppConstants.WOTYPE, strType);
                    bundle.PutInt(AppConstants.PROC_ID, mproc_id);
                    bundle.PutString(AppConstants.PROC, str_proc);

                    var fragment = new CreateWorkOrderFragment() { Arguments = bundle };
                    ((MainActivity)Activity).LoadFragmentManager(fragment, false);
                }
            }
        }

        public async Task SaveWorkOrderAsync()
        {
            // The loader is shown on the UI thread before the network call and is closed on both
            // the success and failure branches.
            this.Activity.RunOnUiThread(() =>
            {
                StartLoader();
            });
            //create work order 
            var workOrderManager = new WorkOrderManager();
            var device_id = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
            var token = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
            // Zero from the conversion, or a failed call, is treated as failure and reported with an alert.
            int wo_no;
            try
            {
                var createReply = await workOrderManager.CreatWorkOrder(control_id, wo_type_id, mproc_id, empID, token,0, 0,device_id);
                wo_no = Convert.ToInt32(createReply);
            }
            catch (System.Exception)
            {
                wo_no = 0;
            }
            if (wo_no != 0)
            {
                // The work order screen gets the control, location, new work order number, type
                // and procedure, all from this fragment's fields.
                var bundle = new Bundle();
                string strType = wotype, str_proc = procedure;
                bundle.PutString("Fragment", AppConstants.CONTROL_SCAN);
                bundle.PutInt(AppConstants.CONTROL_ID, control_id);
                bundle.PutString(AppConstants.CONTROL, etSelectControl.Text);
                bundle.PutString(AppConstants.LOCATION, receivedLocation);
                bundle.PutInt(AppConstants.LOCATION_NO, location_id);
                bundle.PutInt(AppConstants.WO_NO, wo_no);
                bundle.PutInt(AppConstants.WOTYPE_ID, wo_type_id);
                bundle.PutString(AppConstants.WOTYPE, strType);
                bundle.PutInt(AppConstants.PROC_ID, mproc_id);
                bundle.PutString(AppConstants.PROC, str_proc);
                var fragment = new CreateWorkOrderFragment() { Arguments = bundle };
                ((MainActivity)Activity).LoadFragmentManager(fragment, false);

                this.Activity.RunOnUiThread(() =>
                {
                    StopLoader();
                });
            }
            else
            {
                // Shown with AppConstants.NONE as the action; the alert's callbacks land in onYes
                // and onNo, which do nothing here.
                ShowAlertMessage("failed", AppConstants.NONE);
                this.Activity.RunOnUiThread(() =>
                {
                    StopLoader();
                });
            }
        }
        private bool IsValidate()
        {

            // Only the control field is required; an empty location does not block creation.
            if (etSelectControl.Text == string.Empty)
            {
                ShowAlertMessage(AppConstants.FILL_ALL_MANDATORY_FIELDS, AppConstants.NONE_ACTION);
                return false;
            }
            return true;
        }
        private void ShowAlertMessage(string msg, string action)
        {
            var bundle1 = new Bundle();
            bundle1.PutString(AppConstants.ALERT_TITLE, msg);
            bundle1.PutString(AppConstants.ACTION, action);
            // Only the OK button is shown.
            bundle1.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle1.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction fts = FragmentManager.BeginTransaction();
            var dialog = new CustomAlertDialogFragment { Arguments = bundle1, Cancelable = false };
            // Making this fragment the target lets the dialog call back into it through
            // IYesAlertNoListener.
            dialog.SetTargetFragment(this, 1);
            dialog.Show(fts, "custom_yes_dilog_fragment");
        }
        public void updateResult(string data, int id, string strField)
        {
            // Results for any field other than CONTROL are ignored.
            if (strField == AppConstants.CONTROL)
            {
                isFormChanged = true;
                // Only the first pipe segment is shown; for example, data "C-100|Pump" with id 42
                // shows "C-100" and sets control_id to 42.
                string[] words = data.Split('|');
                controlno = words[0];
                etSelectControl.Text = controlno;
                control_id = id;
            }
        }
        private void CallFragmentForSingleSelection()
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.FIELD, strDropDownField);
            // Tells the dropdown which screen asked and whether one or several items may be
            // picked; the picked item comes back through updateResult.
            bundle.PutString(AppConstants.FRAGMENT, AppConstants.CONTROL_SCANNER);
            bundle.PutString(AppConstants.KEY_SELECTION, strSelection);
            FragmentTransaction fts = FragmentManager.BeginTransaction();

            var dialog = new DropdownSelectionDialogFragment { Arguments = bundle };
            dialog.SetTargetFragment(this, 1);
            dialog.Show(fts, "dialog_fragment");
        }
        private void GetControlDetails(string received_value)
        {
            var workOrderManager = new WorkOrderManager();
            lstkeyValPair = new JavaList<KeyValData>();
            // The response is assumed to be non-null, and each item's ControlNumber is assumed to
            // be non-null.
            var response = workOrderManager.GetControlNoDetails(1, received_value);
           
            // Each item is checked on its own: every item that does not match shows a toast, and
            // every item that matches overwrites the field and id, so the last match wins. Setting
            // a control this way does not mark the form as changed.
            foreach (var item in response)
            {
                string[] ControlNumber = item.ControlNumber.Split('|');
                controlno = ControlNumber[0].Trim();

                // Both sides are trimmed, so " C-100 " scanned matches "C-100 | Pump" from the
                // service.
                if (controlno.Equals(received_value.Trim()))
                {
                    etSelectControl.Text = controlno;
                    control_id = item.EquipmentId;
                }
                else
                {
                    Toast.MakeText(activity, "Scan control number doesn't match!", ToastLength.Short).Show();
                }
            }
        }
        public void backPressed()
        {
            ((MainActivity)Activity).ClearBackPressedListener();
            // After the user confirms with OK, IsConfirmBack(true) is set before OnBackPressed so
            // that MainActivity lets the back press through. CANCEL simply closes the dialog.
            if (isFormChanged)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
                AlertDialog alertDialog = alert.Create();
                alertDialog.SetTitle(AppConstants.TALRIVIA);
                alertDialog.SetMessage("Are you sure you want to exit before save changes?");
                alertDialog.SetButton("OK", (c, ev) =>
                {
                    ((MainActivity)Activity).IsConfirmBack(true);
                    Activity.OnBackPressed();
                });

                alertDialog.SetButton2("CANCEL", (c, ev) => { });
                alertDialog.Show();

            }
            else
            {
                ((MainActivity)Activity).IsConfirmBack(true);
                Activity.OnBackPressed();
            }
        }
        public void CallMethod(FragmentBackPressedListener fragment)
        {
            // Stores the listener passed in; ClearBackPressedListener resets it to null.
            backPressedListener = fragment;
        }
        public void ClearBackPressedListener()
        {
            backPressedListener = null;
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancelling opens a new LocationScanFragment in place of this screen, without saving
            // anything.
            LocationScanFragment loc = new LocationScanFragment();
            ((MainActivity)Activity).LoadFragmentManager(loc, true);
        }
        /// <summary>
        /// The alerts shown by this fragment only inform the user, so it does nothing when the user
        /// answers yes or no.
        /// </summary>
        public void onYes(string action, string subAction,int pos)
        {
        }
        public void onNo(string action, string subAction)
        {
        }
    }
}
