/*
 * Provides a screen for searching equipment inventory by control or serial text, and by model,
 * manufacturer, equipment type and department picked from dropdown dialogs. Each dropdown click
 * records which field is being picked and opens a single-selection dialog that targets this
 * fragment. The chosen text and id come back through updateResult and are kept in the id fields.
 * The search button checks the inputs, then queries EquipmentManager either on a thread pool
 * thread or inline, stores the rows in equipmentList and draws them through GetEqListCallback. A
 * chosen row can be copied into a parcelable and handed to the add-equipment screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Com.Tooltip;
using static Com.Tooltip.Tooltip;
using System.Threading.Tasks;
using TALRIVIA.Droid.TALRIVIA.Classes;


namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Implements the dialog-result, yes/no alert and long-click listener interfaces so the dialogs
    /// it opens and its two image buttons can call back into it.
    /// </summary>
    public class AddEquipmentSearchFragment : Fragment, SendDataFromDialogListener, IYesAlertNoListener, View.IOnLongClickListener
    {
        #region UI Elements
        private ImageButton imgBtnSearch;
        private ImageButton imgBtnClose;
        private BL.EquipmentManager equipmentManager;
        private TextView tvNoResultFound;
        private TextView txtTitleToolbar;
        private EditText etControl;
        private EditText etModel;
        private EditText etManufacturer;
        private EditText etEQType;
        private EditText etDepartment;
        #endregion
        #region Variables

        /// <summary>
        /// Ids of the dropdown selections passed to the search; 0 means no selection, and eqTypeId
        /// and venderId go back to 0 whenever the model is cleared.
        /// </summary>
        private int modelId;
        private int eqTypeId;
        private int venderId;
        private int costcenId;

        /// <summary>
        /// Field key and selection mode for the next dropdown dialog, set by the click handlers
        /// just before CallFragmentForSingleSelection reads them.
        /// </summary>
        string strDropDownField = string.Empty;
        string strSelection = string.Empty;
        string controlNoOrSerial = string.Empty;

        private EquipSearchListAdapter eqSearchAdapter;
        private RecyclerView recyclerViewEqList;
        /// <summary>
        /// Latest search results; they survive configuration changes because RetainInstance keeps
        /// this fragment instance, which lets OnCreateView redraw them without searching again.
        /// </summary>
        private List<VMEquipment> equipmentList;
        private ProgressBar pbEq;
        private RelativeLayout rlMain;

        private BottomNavigationView navigationView;
        private string strFragment;
        string eqipment;
        VMEquipParselable vmequip;
        #endregion

        public Bundle VMEquipmentParselable { get; private set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this instance, with its ids and equipmentList, alive across activity
            // re-creation instead of building a new fragment.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate the layout for this fragment
            View view = inflater.Inflate(Resource.Layout.fragment_add_equipment_search, container, false);

            FnInitView(view);
            FnClickEvents();

            GetIntentData();



            txtTitleToolbar.Text = "Search Equipment";
            // Hides the service-area label in the activity toolbar while this screen is shown.
            var textViewtest = Activity.FindViewById<TextView>(Resource.Id.tvToolbarServiceAreaName);
            textViewtest.Visibility = ViewStates.Invisible;
            // On first creation the control field is prefilled from the arguments, and the
            // model-dependent ids are reset with their fields unlocked; on re-creation the
            // retained results are redrawn instead.
            if (savedInstanceState == null)
            {
                etControl.Text = Arguments.GetString(AppConstants.CONTROL);
                UpdateModelReferencedFields(false);
            }
            else
            {
                GetEqListCallback();
            }


            return view;
        }

        private void GetIntentData()
        {
            var bundle = Arguments;
            if (bundle != null)
            {
                // strFragment names the screen that opened this one; it is handed to the list
                // adapter and read by the close button.
                strFragment = Arguments.GetString(AppConstants.FRAGMENT);
                vmequip = (VMEquipParselable)bundle.GetParcelable("VMEquipment");
                eqipment = AppConstants.RADIO_SELECTION;
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("Key", "key");
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            if (savedInstanceState != null)
            {
                var key = savedInstanceState.GetString("Key");
            }
        }

        private void FnClickEvents()
        {
            imgBtnSearch.Click += ImgBtnSearch_Click;
            imgBtnClose.Click += ImgBtnClose_Click;
            etModel.Click += EtModel_Click;
            etManufacturer.Click += EtManufacturer_Click;
            etEQType.Click += EtEQType_Click;
            etDepartment.Click += EtDepartment_Click;
            // Long presses on the two image buttons go to OnLongClick, which shows a tooltip.
            imgBtnSearch.SetOnLongClickListener(this);
            imgBtnClose.SetOnLongClickListener(this);
        }

        private void FnInitView(View view)
        {
            equipmentManager = new EquipmentManager();
            recyclerViewEqList = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewList);

            imgBtnSearch = view.FindViewById<ImageButton>(Resource.Id.imgBtnSearch);
            imgBtnClose = view.FindViewById<ImageButton>(Resource.Id.imgBtnClose);
            etControl = view.FindViewById<EditText>(Resource.Id.etControl);
            etModel = view.FindViewById<EditText>(Resource.Id.etModel);
            etManufacturer = view.FindViewById<EditText>(Resource.Id.etManufacturer);
            etEQType = view.FindViewById<EditText>(Resource.Id.etEQType);
            etDepartment = view.FindViewById<EditText>(Resource.Id.etDepartment);
            tvNoResultFound = view.FindViewById<TextView>(Resource.Id.tvNoResultFound);
            pbEq = view.FindViewById<ProgressBar>(Resource.Id.pbEq);
            rlMain = view.FindViewById<RelativeLayout>(Resource.Id.rlMain);
            navigationView = Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
        }



        private void CallFragmentForSingleSelection()
        {
            Bundle b = new Bundle();
            b.PutString(AppConstants.FIELD, strDropDownField);
            b.PutString(AppConstants.FRAGMENT, AppConstants.ADD_EQUIP_SEATCH);
            b.PutString(AppConstants.KEY_SELECTION, strSelection);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment droDD = new DropdownSelectionDialogFragment();
            droDD.Arguments = b;

            // Registers this fragment as the dialog's target with request code 1, so the dialog
            // can find the fragment to report its selection to.
            droDD.SetTargetFragment(this, 1);

            droDD.Show(ft, "dialog_fragment");
        }



        /// <summary>
        /// Copies the fields of the chosen VMEquipment into a VMEquipParselable so it can travel in
        /// a Bundle; RevisionValue becomes an empty string when EquipmentRevision is null.
        /// </summary>
        public void GetSelectedItemFromList(VMEquipment equipment, string fragment)
        {
            VMEquipParselable objEquipment = new VMEquipParselable();
            objEquipment.ControlId = equipment.ControlId;
            objEquipment.SerialId = equipment.SerialId;
            objEquipment.ModelId = equipment.ModelId;
            objEquipment.GS1_UDI = equipment.GS1_UDI;
            objEquipment.ModelValue = equipment.ModelValue;
            objEquipment.EQTypeId = equipment.EQTypeId;
            objEquipment.EQTypeValue = equipment.EQTypeValue;
            objEquipment.ManufacturerId = equipment.ManufacturerId;
            objEquipment.ManufacturerValue = equipment.ManufacturerValue;
            objEquipment.DepartmentId = equipment.DepartmentId;
            objEquipment.DepartmentValue = equipment.DepartmentValue;
            objEquipment.LocationId = equipment.LocationId;
            objEquipment.LocationValue = equipment.LocationValue;
            objEquipment.DeviceInclusionId = equipment.DeviceInclusionId;
            objEquipment.DeviceIncludsionValue = equipment.DeviceIncludsionValue;
            objEquipment.OwnershipValue = equipment.OwnershipValue;
            objEquipment.SupplierId = equipment.SupplierId;
            objEquipment.SupplierValue = equipment.SupplierValue;
            objEquipment.RevisionValue = equipment.EquipmentRevision != null ? equipment.EquipmentRevision.ToString() : string.Empty;
            objEquipment.EstHours = equipment.EstHours;
            objEquipment.WarrantyDate = equipment.WarrantyDate;
            objEquipment.ServiceStartDate = equipment.ServiceStartDate;
            objEquipment.ServiceExpDate = equipment.ServiceExpDate;
            objEquipment.PurchaseDate = equipment.PurchaseDate;
            objEquipment.PurchasePrice = equipment.PurchaseCost;
            objEquipment.POId = equipment.POId;
            objEquipment.POValue = equipment.POValue;
            objEquipment.ScheduledDate = equipment.ScheduledDate;
            objEquipment.EquipmentText = equipment.EquipmentText;
            objEquipment.WorkOrderNotes = equipment.WorkOrderNotes;
            objEquipment.AssignEnggId = equipment.AssignEnggId;
            objEquipment.AssignEnggValue = equipment.AssignEnggValue;
            objEquipment.EQInvId = equipment.EQInvId;
            objEquipment.ModelName = equipment.ModelName;
            objEquipment.PurchasePrice = equipment.PurchaseCost;
            objEquipment.SchedBy = equipment.SchedBy;

            // Only the add-equipment caller leads anywhere: the parcelable is stored under
            // "VMEquipment" and AddEquipmentFragment is loaded. For any other fragment value
            // nothing happens after the copy.
            if (fragment.Equals(AppConstants.ADD_EQUIPMENT))
            {
                Bundle b = new Bundle();
                b.PutParcelable("VMEquipment", objEquipment);
                AddEquipmentFragment addEquip = new AddEquipmentFragment();
                addEquip.Arguments = b;
                ((MainActivity)Activity).LoadFragmentManager(addEquip, false);
            }
        }

        /// <summary>
        /// Receives a dropdown result and routes it by strField: the text goes into the matching
        /// EditText and the id into the matching id field. For a model, a nonzero id locks type and
        /// manufacturer and fills them from the model, while id 0 unlocks them and resets their
        /// ids.
        /// </summary>
        public void updateResult(string data, int id, string strField)
        {
            if (strField == AppConstants.MODEL)
            {
                etModel.Text = data;
                modelId = id;
                if (id == 0)
                {
                    UpdateModelReferencedFields(false);
                }
                else
                {
                    UpdateModelReferencedFields(true);
                }
            }
            else if (strField == AppConstants.EQTYPE)
            {
                etEQType.Text = data;
                eqTypeId = id;
            }
            else if (strField == AppConstants.MANUFACTURER)
            {
                etManufacturer.Text = data;
                venderId = id;
            }
            else if (strField == AppConstants.DEPARTMENT)
            {
                etDepartment.Text = data;
                costcenId = id;
            }
        }

        /// <summary>
        /// With isEnable true, the model id drives type and manufacturer: both fields are disabled
        /// and, when EquipmentManager finds a reference for modelId, their text and ids are taken
        /// from it; if none is found the previous values stay. With false, both ids go back to 0
        /// and the fields accept input again, though their text is left as it is.
        /// </summary>
        private void UpdateModelReferencedFields(bool isEnable)
        {
            if (isEnable)
            {
                etEQType.Enabled = false;
                etManufacturer.Enabled = false;
                equipmentManager = new EquipmentManager();
                VMEQModelReference vm = equipmentManager.GetModelReferenceById(modelId);
                if (vm != null)
                {
                    etEQType.Text = vm.EQTypeName;
                    etManufacturer.Text = vm.ManufaturerName;
                    eqTypeId = vm.EQTypeId;
                    venderId = vm.ManufaturerId;
                }
            }
            else
            {
                eqTypeId = 0;
                venderId = 0;
                etEQType.Enabled = true;
                etManufacturer.Enabled = true;
            }
        }



        /// <summary>
        /// Each dropdown handler sets the field key and single-selection mode before opening the
        /// dialog, since CallFragmentForSingleSelection reads them from the fields.
        /// </summary>
        private void EtModel_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.MODEL;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }
        private void EtDepartment_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.DEPARTMENT;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }
        private void EtEQType_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.EQTYPE;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }
        private void EtManufacturer_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.MANUFACTURER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void ImgBtnClose_Click(object sender, EventArgs e)
        {
            if (strFragment.Equals(AppConstants.UPDATE_EQUIPMENT))
            {
                FragmentManager.PopBackStackImmediate();
            }
            else
            {
                FragmentManager.PopBackStackImmediate();
            }
        }



        /// <summary>
        /// Chooses one of four paths from the trimmed inputs. For example, control "AB123" searches
        /// in the background, and control "AB" with a department picked drops the control text and
        /// searches inline by ids. Control "AB" alone shows the 3-character alert, and all fields
        /// empty shows the select-a-field alert.
        /// </summary>
        private void ImgBtnSearch_Click(object sender, EventArgs e)
        {
            controlNoOrSerial = etControl.Text.Trim();

            // Perform search when user enter 3 char or more then 3
            if (etControl.Text.Trim() == string.Empty && etDepartment.Text.Trim() == string.Empty
                && etEQType.Text.Trim() == string.Empty && etManufacturer.Text.Trim() == string.Empty
                && etModel.Text.Trim() == string.Empty)
            {
                ShowAlertMessage("Please select at least one field to perform search.");
                return;
            }
            else if (etControl.Text.Trim().Length >= 3)
            {
                // The background path returns at once; GetEquipmentData draws the results and
                // handles the loader itself.
                ThreadPool.QueueUserWorkItem(o =>
                {
                    GetEquipmentData();
                });
                return;
            }
            else if (etControl.Text.Trim().Length < 3 && etModel.Text.Trim() == string.Empty && etDepartment.Text.Trim() == string.Empty && etEQType.Text.Trim() == string.Empty && etManufacturer.Text.Trim() == string.Empty)
            {
                showLengthRestrictionPopup();
                tvNoResultFound.Visibility = ViewStates.Gone;
            }
            else
            {
                if (equipmentList != null && equipmentList.Any())
                {
                    equipmentList.Clear();
                }

                // Here the control text, being under 3 characters, is dropped, and the search uses
                // only the selected ids; it runs on the calling thread.
                controlNoOrSerial = "";
                equipmentList = equipmentManager.GetEqInvSearcheResults(controlNoOrSerial, modelId, venderId, eqTypeId, costcenId);
                Activity.RunOnUiThread(() =>
                {
                    StopLoader();
                });
            }

            // Reached by the short-text and inline paths; after the short-text alert it redraws
            // whatever results are already held.
            Activity.RunOnUiThread(() =>
            {
                GetEqListCallback();
            });
        }

        private void GetEquipmentDataWithoutControl()
        {
            Activity.RunOnUiThread(() =>
            {
                StartLoader();
            });
        }

        private void showLengthRestrictionPopup()
        {
            Bundle b = new Bundle();
            b.PutString(AppConstants.ALERT_TITLE, "Please enter at least 3 characters to perform search.");
            b.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            b.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            b.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customDialog = new CustomAlertDialogFragment();
            customDialog.Arguments = b;
            customDialog.SetTargetFragment(this, 1);
            customDialog.Show(ft, "custom_yes_dilog_fragment");
        }
        private void GetEquipmentData()
        {
            // Activity is captured once because this runs on a thread pool thread and the fragment
            // may be detached meanwhile; each UI step rechecks Activity and skips fragment views
            // if it is gone.
            var activity = Activity;
            if (activity == null)
            {
                return;
            }
            activity.RunOnUiThread(() =>
            {
                if (Activity != null)
                {
                    StartLoader();
                }
            });

            // Any exception from the query leaves equipmentList null, which GetEqListCallback
            // shows as no result.
            try
            {
                equipmentList = equipmentManager.GetEqInvSearcheResults(etControl.Text.Trim(), modelId, venderId, eqTypeId, costcenId);
            }
            catch (Exception)
            {
                equipmentList = null;
            }
            activity.RunOnUiThread(() =>
            {
                if (Activity != null)
                {
                    GetEqListCallback();
                }
            });
            activity.RunOnUiThread(() =>
            {
                if (Activity != null)
                {
                    StopLoader();
                }
                else
                {
                    // If the fragment detached during the query, the captured activity's window is
                    // still made touchable again, since StartLoader blocked touches.
                    activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                }
            });
        }

        /// <summary>
        /// Shows either the list or the no-result label. A non-null list, even an empty one, gets a
        /// new adapter and layout manager on each call; a null list only toggles visibility,
        /// leaving any earlier adapter in place.
        /// </summary>
        private void GetEqListCallback()
        {
            if (equipmentList != null)
            {
                if (equipmentList.Count > 0)
                {
                    tvNoResultFound.Visibility = ViewStates.Gone;
                    recyclerViewEqList.Visibility = ViewStates.Visible;
                }
                else
                {
                    tvNoResultFound.Visibility = ViewStates.Visible;
                    recyclerViewEqList.Visibility = ViewStates.Gone;
                    if (equipmentList != null && equipmentList.Any()) { equipmentList.Clear(); }
                }

                eqSearchAdapter = new EquipSearchListAdapter(equipmentList, this, Activity, recyclerViewEqList, strFragment);
                recyclerViewEqList.SetLayoutManager(new LinearLayoutManager(recyclerViewEqList.Context));
                recyclerViewEqList.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewEqList.SetAdapter(eqSearchAdapter);
            }
            else
            {
                tvNoResultFound.Visibility = ViewStates.Visible;
                recyclerViewEqList.Visibility = ViewStates.Gone;
                if (equipmentList != null && equipmentList.Any()) { equipmentList.Clear(); }
            }
        }
        private void ShowAlertMessage(string msg)
        {
            Bundle b = new Bundle();
            b.PutString(AppConstants.ALERT_TITLE, msg);
            b.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            b.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            b.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customDialog = new CustomAlertDialogFragment();
            customDialog.Arguments = b;
            customDialog.SetTargetFragment(this, 1);
            customDialog.Show(ft, "custom_dilog_fragment");
        }
        /// <summary>
        /// Blocks all touches on the activity window while the search runs; StopLoader has to
        /// follow to clear the flag, or the window stays untouchable.
        /// </summary>
        private void StartLoader()
        {
            pbEq.Visibility = ViewStates.Visible;
            Activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
        }

        private void StopLoader()
        {
            pbEq.Visibility = ViewStates.Gone;
            Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
        }

        public void onYes(string action, string subAction, int pos)
        {

        }

        public void onNo(string action, string subAction)
        {

        }

        /// <summary>
        /// Shows a tooltip above the button and dismisses it after 2000 ms; being async void, it
        /// returns to the caller without waiting for the delay.
        /// </summary>
        async void ShowToolTip(View v, int top, string text)
        {
            var btn = (ImageButton)v;

            Tooltip toolTip = new Tooltip.Builder(btn)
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

        public bool OnLongClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.imgBtnSearch:
                    ShowToolTip(v, (int)GravityFlags.Top, "Search");
                    break;
                case Resource.Id.imgBtnClose:
                    ShowToolTip(v, (int)GravityFlags.Top, "Cancel");
                    break;
            }

            // Returning true marks the long press as handled, so no click follows it.
            return true;

        }
    }
}
