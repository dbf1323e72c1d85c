/*
 * Lets the user pick or scan a location before going on to a control scan. OnCreateView wires the
 * buttons and reads the fragment arguments for a returned barcode. It then restores the last
 * location text and id from AppPreferences. Tapping the field opens a single-selection dropdown
 * dialog, and its choice comes back through updateResult; the barcode button starts
 * BarcodeScanActivity tagged with LOCATION_SCAN. The go button checks that the field is not empty,
 * saves the location text and id back to AppPreferences, and loads ControlScanFragment with both
 * values in its arguments.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Activities;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.Scan;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.LocationScan
{
    /// <summary>
    /// Marked obsolete, so the compiler warns wherever this type is used.
    /// </summary>
    [Obsolete]
    public class LocationScanFragment : Fragment, SendDataFromDialogListener, FragmentBackPressedListener, IYesAlertNoListener
    {
        private TextView txtTitleToolbar;
        private ImageButton btnbarcode, btnGoToControlScan, btnCancel;
        private EditText etSelectLocation;
        /// <summary>
        /// strDropDownField and strSelection are set just before CallFragmentForSingleSelection,
        /// which copies them into the dialog's arguments.
        /// </summary>
        private string strDropDownField = string.Empty;
        /// <summary>
        /// receivedLocation and locationId are the pair the go button saves and passes on. They
        /// come from AppPreferences or from updateResult, while the field may show a barcode
        /// instead.
        /// </summary>
        private string receivedLocation = string.Empty;
        private string strSelection = string.Empty;

        private FragmentBackPressedListener backPressedListener;

        /// <summary>
        /// When true, backPressed asks for confirmation before leaving.
        /// </summary>
        private bool isFormChanged;
        private int locationId;
        /// <summary>
        /// Holds the "Fragment" argument; only the BARCODE value is acted on.
        /// </summary>
        private string fragment;
        /// <summary>
        /// Stays null unless the arguments say BARCODE, which lets the ?? in OnCreateView fall back
        /// to the stored location.
        /// </summary>
        private string barcode_value;
        private string location_descr, campus_descr, building_descr, wing_descr, floor_descr, room_descr, space_descr;

        /// <summary>
        /// The keyboard is hidden here and again in OnResume, so it is down each time the screen is
        /// shown.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ((MainActivity)this.Activity).HideSoftKeyboard();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.location_scan, container, false);

            // The title sits in the host activity's toolbar, so it is looked up on Activity, not
            // in the inflated view.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            txtTitleToolbar.Text = "Location Scan";

            // InitView must run first, because Clickevnts and GetIntentData both use the views it
            // finds.
            InitView(view);
            Clickevnts();
            GetIntentData();
            // The saved location is read after GetIntentData; the field shows a scanned barcode
            // when one came back, else the stored location.
            receivedLocation = AppPreferences.getInstance().getString("scan_location");
            locationId = AppPreferences.getInstance().getInt("scan_location_id");
            etSelectLocation.Text = barcode_value ?? receivedLocation;
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            ((MainActivity)this.Activity).HideSoftKeyboard();
        }
        private void InitView(View view)
        {
            btnbarcode = view.FindViewById<ImageButton>(Resource.Id.btnbarcode);
            btnGoToControlScan = view.FindViewById<ImageButton>(Resource.Id.btnGoToControlScan);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancel);
            etSelectLocation = view.FindViewById<EditText>(Resource.Id.etSelectLocation);
        }
        private void GetIntentData()
        {
            // Without an arguments bundle nothing is read, and barcode_value stays null.
            Bundle arguments = Arguments;
            if (arguments != null)
            {
                fragment = Arguments.GetString("Fragment", string.Empty);
                if(fragment==AppConstants.BARCODE)
                {
                    // GetString is called with no default here, so a missing BARCODE entry leaves
                    // barcode_value null.
                    barcode_value = Arguments.GetString(AppConstants.BARCODE);
                    // OnCreateView writes the same value again at its end when barcode_value is
                    // set.
                    etSelectLocation.Text = barcode_value;
                }
            }
        }
        private void Clickevnts()
        {
            btnbarcode.Click += (a, c) =>
            {
                // The extra names the screen that asked for the scan. StartActivity expects no
                // result back, so OnActivityResult plays no part.
                Intent barcodeActivity = new Intent(Application.Context, typeof(BarcodeScanActivity));
                barcodeActivity.PutExtra("Fragment", AppConstants.LOCATION_SCAN);
                StartActivity(barcodeActivity);
            };
            etSelectLocation.Click += (a, c) =>
            {
                // Requests the LOCATION field in single mode; updateResult matches on the same
                // LOCATION key.
                strDropDownField = AppConstants.LOCATION;
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            };
            btnCancel.Click += BtnCancel_Click;
            btnGoToControlScan.Click += (a, c) =>
            {
                // Nothing is saved and nothing changes screen when the field is empty; IsValidate
                // shows the alert itself.
                if(IsValidate())
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString("Fragment", AppConstants.LOCATION_SCAN);
                    bundle.PutInt(AppConstants.LOCATION_NO, locationId);
                    bundle.PutString(AppConstants.LOCATION, receivedLocation);
                    // These saved values are what OnCreateView reads back, so the screen opens
                    // with the last chosen location filled in.
                    AppPreferences.getInstance().putString("scan_location", receivedLocation);
                    AppPreferences.getInstance().putInt("scan_location_id", locationId);


                    ControlScanFragment controlScanFragment = new ControlScanFragment
                    {
                        Arguments = bundle
                    };
                    (Activity as MainActivity).LoadFragmentManager(controlScanFragment, false);
                }
            };
        }

        /// <summary>
        /// Only forwards to the base; no request code is handled here.
        /// </summary>
        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private bool IsValidate()
        {
            // Only the empty string counts as missing, so text made of spaces passes.
            if (etSelectLocation.Text!=string.Empty)
            {
                return true;
            }
            else
            {
                ShowAlertMessage(AppConstants.FILL_ALL_MANDATORY_FIELDS, AppConstants.NONE_ACTION);
                return false;
            }
        }
        private void ShowAlertMessage(string msg, string action)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, action);
            // Only OK is shown, and with Cancelable false the dialog closes only through its
            // button.
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialog = new CustomAlertDialogFragment
            {
                Arguments = bundle,
                Cancelable = false
            };
            // This fragment is the alert's target; its onYes and onNo below do nothing.
            customAlertDialog.SetTargetFragment(this, 1);
            customAlertDialog.Show(transaction, "custom_yes_dilog_fragment");
        }

        /// <summary>
        /// When dialog return back, it updates the text for the field from dialog and update corresponding id.
        /// </summary>
        /// <param name="data">Text for the field from dialog</param>
        /// <param name="id">ID corresponding for the text returned from dialog</param>
        /// <param name="strField">Field which needs to be update.</param>
        public void updateResult(string data, int id, string strField)
        {
            // Any other field name is ignored.
            if (strField == AppConstants.LOCATION)
            {
                // The field text, the location text and the id change together, so the go button
                // passes a matching pair.
                etSelectLocation.Text = data;
                receivedLocation = data;
                locationId = id;
            }
        }

        /// <summary>
        /// Calls fragment for selecting single entry among the list.
        /// </summary>
        private void CallFragmentForSingleSelection()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.FIELD, strDropDownField);
            // Unlike LocationDialogFragment's request, this one sends LOCATION_SCANNER as the
            // caller and no corp or level ids.
            bundle.PutString(AppConstants.FRAGMENT, AppConstants.LOCATION_SCANNER);
            bundle.PutString(AppConstants.KEY_SELECTION, strSelection);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment prevDialogFragment = new DropdownSelectionDialogFragment
            {
                Arguments = bundle,
            };
            prevDialogFragment.SetTargetFragment(this, 1);
            prevDialogFragment.Show(transaction, "dialog_fragment");
        }

        /// <summary>
        /// Sets the back pressed listener.
        /// </summary>
        /// <param name="fragment">Fragment</param>
        public void CallMethod(FragmentBackPressedListener fragment)
        {
            // Stores the listener; ClearBackPressedListener sets it back to null.
            backPressedListener = fragment;
        }

        /// <summary>
        /// Clears back pressed listener.
        /// </summary>
        public void ClearBackPressedListener()
        {
            backPressedListener = null;
        }

        /// <summary>
        /// This method initiates when phone back is pressed and a dialog appears to save confirmation.
        /// </summary>
        public void backPressed()
        {
            ((MainActivity)Activity).ClearBackPressedListener();
            // With changes, OK confirms and calls OnBackPressed again, while CANCEL stays on the
            // screen even though the activity's listener was already cleared above.
            if (isFormChanged)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
                AlertDialog dialog = alert.Create();
                dialog.SetTitle(AppConstants.TALRIVIA);
                dialog.SetMessage("Are you sure you want to exit before save changes?");
                dialog.SetButton("OK", (c, ev) =>
                {
                    ((MainActivity)Activity).IsConfirmBack(true);
                    // IsConfirmBack(true) is set before OnBackPressed, the same order the else
                    // branch keeps.
                    Activity.OnBackPressed();
                });
                dialog.SetButton2("CANCEL", (c, ev) =>
                {

                });
                dialog.Show();
            }
            else
            {
                ((MainActivity)Activity).IsConfirmBack(true);
                Activity.OnBackPressed();
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Replaces whatever is in workOrders_container with a new work order list; the
            // transaction is not added to the back stack.
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            WorkOrdersListFragment WorkOrdersFragment = new WorkOrdersListFragment();
            int containerResourceId = Resource.Id.workOrders_container;
            transaction.Replace(containerResourceId, WorkOrdersFragment);
            transaction.Commit();
        }
        /// <summary>
        /// Empty, because the alert shown here only offers OK.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
        }
        public void onNo(string action, string subAction)
        {
        }
    }
}
