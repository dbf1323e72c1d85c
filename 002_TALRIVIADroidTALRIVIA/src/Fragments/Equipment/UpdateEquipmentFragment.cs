/*
 * Drives an Android form for editing one equipment record. OnCreateView inflates the layout,
 * applies roles, labels, incoming data and mandatory-field rules, fills the service area and
 * currency, binds values and then wires the click handlers. Dropdown-style text boxes record which
 * field and selection mode is wanted before opening a shared selection dialog. The text and note
 * fields open an action-text dialog that targets this fragment for its reply. Date pickers write a
 * formatted date into a text box and keep the full DateTime in a matching field, and the schedule
 * radio buttons decide whether a one-off schedule date may be picked. Saving checks every
 * mandatory field, then shows a loader and runs SaveMethod on a separate thread held in
 * saveThread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Models;
using TALRIVIA.BL;
using TALRIVIA.ViewModel;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Classes;
using Newtonsoft.Json;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using Android.Support.V7.Widget;
using Android.Runtime;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Android.Content;
using Com.Droidbyme.Dialoglib;
using static Com.Droidbyme.Dialoglib.DroidDialog;
using static Android.Content.ClipData;
using Android.Graphics;
using Android.Provider;
using Android.Net;
using MoreLinq;
using Newtonsoft.Json.Linq;
using Java.Util;
using System.Threading;
using Android.Content.Res;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Util;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment : Fragment, IYesAlertNoListener, View.IOnLongClickListener, SendDataFromDialogListener, IGetActionDescription, IMultiSelectAlertListner, SendAttachmentToFragListener
    {
        public Activity activity;
        VMEquipParselable vmequip;
        private Android.Net.Uri myUri;
        UpdateEquipmentAttachmentAdapter updateEquipmentAttachmentAdapter;
        /// <summary>
        /// Ids for the dropdown selections; each starts at 0 before any choice is made on this
        /// screen.
        /// </summary>
        private int eqtypeId = 0;
        private int modelId = 0;
        private int manufactureId = 0;
        private int departmentId = 0;
        private int locationId = 0;
        private int deviceIncludionId = 0;
        private int owershipId = 0;
        private int supplierId = 0;
        private int poId = 0;
        private int assignEnggId = 0;

        private TextView lblControl;
        private TextView lblAsset;
        private TextView lblCurrency;
        private TextView lblSerial;
        private TextView lblUdi;
        private TextView lblModel;
        private TextView lblManufacture;
        private TextView lblEqType;
        private TextView lblDepartment;
        private TextView lblLocation;
        private TextView lblDebiceInclusion;
        private TextView lblOwnership;
        private TextView lblSupplier;
        private TextView lblRevision;
        private TextView lblModelName;
        private TextView lblWarrently;
        private TextView lblServiceDate;
        private TextView lblStartDate;
        private TextView lblPurchase;
        private TextView lblPurchasePrice1;
        private TextView lblPO;
        private TextView lblEquipmentText;
        private TextView lblWONotes;
        private TextView lblSheduleBy;
        private TextView lblServiceArea;
        private TextView lblRdEQType;
        private TextView lblRdModel;
        private TextView lblRdDepartment;
        private TextView lblRdLocation;
        private TextView lblRdEquipment;
        private TextView lblRdFloat;
        private TextView lblRdNone;
        private TextView lblScheduleDate;
        private TextView lblAssign;
        private TextView lblCkAssign;
        private ImageButton imgBtnWarrantyDate;
        private ImageButton imgBtnServiceDate;
        private ImageButton imgBtnServiceStartDate;
        private ImageButton imgBtnPurchaseDate;
        private ImageButton imgBtnScheduleDate;
        private ImageButton btnEquipmentSave;
        private ImageButton btnEquipmentCancel;
        private ImageButton btnIncomingInspection;
        private EditText etControl;
        private EditText etAsset;
        private EditText etSerial;
        private EditText etUDI;
        private EditText etModel;
        private EditText etModelName;
        private EditText etManufacturer;
        private EditText etEQType;
        private EditText etDepartment;
        private EditText etLocation;
        private EditText etDeviceInclusion;
        private EditText etOwnership;
        private EditText etSupplier;
        private EditText etRevision;
        private EditText etWarrantyDate;
        private EditText etServiceDate;
        private EditText etServiceStartDate;
        private EditText etPurchasedate;
        private EditText etScheduleDate;
        private EditText etPO;
        private EditText etBtnSelectAttachment;
        private EditText etEquipmentText;
        private EditText etWONotes;
        private EditText etAssignedEngg;
        private EditText etPurchasePrice;
        private FragmentTransaction transaction;
        private TextView equipmentText;
        private TextView woNotes;
        private int currentRequestCode = 0;
        private bool isMultipleCameraSelected = false;
        private bool isFrontCameraSelected = false;
        private bool isFrontFileCameraSelected = false;
        private bool isBackCameraSelected = false;
        private bool isMultipleGallerySelected = false;
        private bool isBackFileCameraSelected = false;
        private DialogFragment dialogFragment;
        private ImageView TvSelectAttachment;
        private EQImage imgFrontPanel;
        private EQImage imgBackPanel;
        private TextView txtTitleToolbar;
        private bool isFront = false;
        private bool isBack = false;
        private TextView lblControl_Req;
        private TextView lblSerial_Req;
        private TextView lblModel_Req;
        private TextView lblManufacturer_Req;
        private TextView lblEqtype_Req;
        private TextView lblDepartnment_Req;
        private TextView lblLocation_Req;
        private TextView lblDeviceInc_Req;
        private TextView lblOwner_Req;
        private TextView lblSupplier_Req;
        private TextView lblRevison_Req;
        private TextView lblModelName_Req;
        private TextView lblWarrenty_Req;
        private TextView lblService_date_Req;
        private TextView lblServiceStart_date_Req;
        private TextView lblPurchase_Req;
        private TextView lblPO_Req;
        private TextView lblEQText_Req;
        private TextView lblEQNotes_Req;
        private TextView lblScduleOneDate_Req;
        private TextView lblAssignEngg_Req;
        private TextView lblUDI_Req;
        private RecyclerView recyclerViewAttachments;
        private EditText etBtnFrontImg;
        private EditText etBtnBackImg;
        private AttachmentNameAdapter attachmentAdapter;
        private AttachmentNameAdapter adapterInspectionResult;
        /// <summary>
        /// Each entry pairs a mandatory field with its text box; CheckDynamicValidated rejects the
        /// form when any entry's TextField is blank after trimming.
        /// </summary>
        private List<VMMandatoryFields> lstMandatoryFields;
        private List<EQImage> lstAttachment;
        private List<EQImage> NewlstAttachment;
        private List<EQImage> ImglstAttachment;
        private List<EQImage> listInspectionAttachment;

        //DateTimes
        private DateTime warrantyDate;
        /// <summary>
        /// Picked dates are kept in these fields beside their text boxes. The picker callbacks
        /// store the DateTime as the picker returned it, while the box shows only the formatted
        /// date part. The radio handlers reset scheduleDate to default(DateTime) when a schedule
        /// date no longer applies.
        /// </summary>
        private DateTime serviceExpDate;
        private DateTime scheduleDate;
        private DateTime serviceStartDate;
        private DateTime purchaseDate;

        //RadioButton
        private RadioButton rbEQType;
        /// <summary>
        /// These are the schedule choices handled by the Rb*_Click methods; only rbEquipment and
        /// rbFloat let ImgBtnScheduleDate_Click open a date picker.
        /// </summary>
        private RadioButton rbModel;
        private RadioButton rbDepartment;
        private RadioButton rbLocation;
        private RadioButton rbEquipment;
        private RadioButton rbFloat;
        private RadioButton rbNone;
        private RadioGroup rbMain;

        private Spinner spinnerServiceAreas;
        private List<Areas> lstAreas;
        private SettingManager settingsManager;
        private CheckBox cbAssignedEngg;
        private EquipmentManager equipmentManager;
        private BottomNavigationView navigationView;
        private RelativeLayout rlMain;
        private TextView txtFrontImgName;
        private TextView txtBackImgName;
        private ImageView imgFrontClose;
        private ImageView imgBackClose;

        //Update Inventory
        private int eqinvID = 0;
        private readonly int saID;
        public int ServiceAreaID;
        private bool isLocallyCretaed = false;
        private bool isLocallyCreated = false;
        private VMEquipment EquipmentResponse;
        private EquipmentInventory equipmentInventory;
        private Context mContext;

        private bool disableControl = false;
        private EQImage objAttachmentCamera;
        private string path;
        private EQImage objAttachment;
      
        /// <summary>
        /// Both are created per save in BtnEquipmentSave_Click and released in OnDestroy.
        /// </summary>
        public ThreadStart saveThreadDelegate;
        public Thread saveThread;

        private CheckBox cbWoCreate;
		private LinearLayout llWoCreate;
		private ScrollView scrollView;

		private ImageButton imgBtnWOIssueDate;
		private ImageButton imgBtnWOIssueTime;
        private bool isISpectionResultAttachment = false;

		//new WorkOrder
		private TextView tvActionText;
		private EditText etWoLaborInitials, etWoTotalTime, etWoIssueDate, etWoIssueTime, etWoStatus, etWoActionText;
        private EditText etBtnInspectionResult;
        private RecyclerView recyclerViewInspectionResult;
		private int woLaborInitialsId = 0;
        int woStatusId = 0;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());

            // The fragment instance survives configuration changes, so fields such as saveThread
            // and the id fields keep their values across rotation.
            RetainInstance = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The save runs on saveThread; a save still in progress is left to finish so the
            // equipment update is written whole, and only the reference is dropped here.
            if (saveThread != null)
            {
                
                saveThread = null;
            }
            // The delegate is released too, so after destroy the fragment no longer holds either
            // the thread or the delegate that points at SaveMethod.
            saveThreadDelegate = null;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_update_equipment, container, false);

            // A fresh EquipmentInventory is made each time the view is created, even though the
            // fragment instance itself is retained.
            equipmentInventory = new EquipmentInventory();

            // The application context is used instead of the host activity, so this reference is
            // not tied to one activity instance.
            mContext = Android.App.Application.Context;

            // Runs before any step that touches the view fields, starting with etModelName on the
            // next line.
            InitView(view);
            // The model name box is shown read-only on this screen.
            etModelName.Enabled = false;

            // The date format is set before any code below formats dates with
            // Constants.DATE_FORMAT, such as CheckServiceContractDate and the picker callbacks.
            Constants.SetDateTimeFormat();
            SetRoles();
            SetDynamicLabels();
            GetIntentData(); 
            SetDynamicValidation();

            SetServiceArea();
            SetCurrency();
            activity = Activity;
            txtTitleToolbar.Text = "Update Equipment";
            GetPreferenceValue();
            BindUI();
            ClickEvents();
            // Runs after BindUI, so it reads whatever control number etControl holds at that
            // point, and it may then lock the service dates.
            CheckServiceContractDate();
            // The service-area spinner is enabled as the last setup step, so this takes effect
            // over any earlier change to it in this sequence.
            SetSpinnerEnabled(spinnerServiceAreas, true);            
            return view;
        }

		private void SetCurrency()
        {
            lblCurrency.Text = Constants.GetCurrentCurrency();
        }
        /// <summary>
        /// Loads the app settings for the employee stored under EMPLOYEE_ID. Only when contract
        /// service dates are switched on and a contract is found for the control number does it
        /// copy the contract's start and end dates into the two service date boxes and lock them.
        /// With the setting off, no settings row or no contract, the fields stay editable and
        /// unchanged.
        /// </summary>
        private void CheckServiceContractDate()
        {
            int employeeId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            SettingManager settingManager = new SettingManager();
            VMAppSettings vmSettings = settingManager.GetAppSettingsDetails(employeeId);
            if (vmSettings != null && vmSettings.ISUseContractServiceDate)
            {
                string strControl = etControl.Text.Trim();
                EquipmentManager manager = new EquipmentManager();
                // The lookup key is the control number with surrounding spaces removed; for
                // example " A12 " is searched as "A12".
                Contract Contract = manager.GetServiceDate(strControl);
                if (Contract != null)
                {
                    // Only the text boxes are filled here; serviceStartDate and serviceExpDate
                    // keep whatever values they already held.
                    etServiceStartDate.Text = Contract.ContractStartDate.ToString(Constants.DATE_FORMAT);
                    etServiceDate.Text = Contract.ContractEndDate.ToString(Constants.DATE_FORMAT);

                    // Disabling both the boxes and their picker buttons stops the user from
                    // changing the contract dates by typing or by picking.
                    etServiceStartDate.Enabled = false;
                    etServiceDate.Enabled = false;

                    imgBtnServiceStartDate.Enabled = false;
                    imgBtnServiceDate.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Subscribes the handlers to the views; it is called from OnCreateView, whose views are
        /// freshly inflated, so the += subscriptions are made on new view objects each time.
        /// </summary>
        private void ClickEvents()
        {
            btnIncomingInspection.Click += BtnIncomingInspection_Click;
            btnEquipmentCancel.Click += BtnEquipmentCancel_Click;
            imgBtnWarrantyDate.Click += ImgBtnWarrantyDate_Click;
            etBtnSelectAttachment.Click += EtBtnSelectAttachment_Click;
            imgBtnServiceDate.Click += ImgBtnServiceDate_Click;
            imgBtnServiceStartDate.Click += ImgBtnServiceStartDate_Click;
            imgBtnPurchaseDate.Click += ImgBtnPurchaseDate_Click;
            imgBtnScheduleDate.Click += ImgBtnScheduleDate_Click;
            btnEquipmentSave.Click += BtnEquipmentSave_Click;
            etManufacturer.Click += EtManufacturer_Click;
            etDepartment.Click += EtDepartment_Click;
            etEQType.Click += EtEQType_Click;
            etModel.Click += EtModel_Click;
            etDeviceInclusion.Click += EtDeviceInclusion_Click;
            etSupplier.Click += EtSupplier_Click;
            etLocation.Click += EtLocation_Click;
            etOwnership.Click += EtOwnership_Click;
            etPO.Click += EtPO_Click;
            etAssignedEngg.Click += EtAssignedEngg_Click;
            rbEQType.Click += RbEQType_Click;
            rbDepartment.Click += RbDepartment_Click;
            rbEquipment.Click += RbEquipment_Click;
            rbFloat.Click += RbFloat_Click;
            rbLocation.Click += RbLocation_Click;
            rbModel.Click += RbModel_Click;
            rbNone.Click += RbNone_Click;
            cbAssignedEngg.Click += CbAssignedEngg_Click;
            equipmentText.Click += EquipmentText_Click;
            woNotes.Click += WoNotes_Click;
            imgFrontClose.Click += ImgFrontClose_Click;
            imgBackClose.Click += ImgBackClose_Click;
            etBtnFrontImg.Click += EtBtnFrontImg_Click;
            etBtnBackImg.Click += EtBtnBackImg_Click;
            txtFrontImgName.Click += TxtFrontImgName_Click;
            txtBackImgName.Click += TxtBackImgName_Click;

            // Long presses on the three action buttons go to this fragment's
            // View.IOnLongClickListener implementation.
            btnIncomingInspection.SetOnLongClickListener(this);
            btnEquipmentCancel.SetOnLongClickListener(this);
            btnEquipmentSave.SetOnLongClickListener(this);


			//new event
			etWoLaborInitials.Click += EtWOLaborInitials_Click;
			// Handlers for the work-order section: labor initials, issue date and time, status,
			// inspection result attachments and action text.
			imgBtnWOIssueDate.Click += ImgBtnWOIssueDate_Click;
			imgBtnWOIssueTime.Click += ImgBtnWOIssueTime_Click;
			etWoStatus.Click += EtWOStatus_Click ;
            etBtnInspectionResult.Click += EtBtnInspectionResult_Click;
            tvActionText.Click += WoActionText_Click;

		}

        /// <summary>
        /// Opens DefaultActionTextFragment as a dialog for equipment notes. The ACTION value
        /// EQUIPMENT_NOTES is what tells it apart from EquipmentText_Click, which uses the same
        /// dialog tag and request code 1.
        /// </summary>
        private void WoNotes_Click(object sender, EventArgs e)
		{

			FragmentTransaction transaction = FragmentManager.BeginTransaction();

			DefaultActionTextFragment fragment = new DefaultActionTextFragment();
			Bundle bundle = new Bundle();
			bundle.PutString(AppConstants.ACTION, AppConstants.EQUIPMENT_NOTES);
            bundle.PutString(AppConstants.Fragment, AppConstants.ADD_EQUIPMENT);
			fragment.Arguments = bundle;
            // Setting this fragment as the target lets the dialog hand its chosen text back here.
            fragment.SetTargetFragment(this, 1);
            fragment.Show(transaction, "wolist_search_dialog_fragment");
		}


		/// <summary>
		/// Same dialog as WoNotes_Click, but with ACTION set to EQUIPMENT_TEXT for the equipment
		/// text field.
		/// </summary>
		private void EquipmentText_Click(object sender, EventArgs e)
		{

			FragmentTransaction transaction = FragmentManager.BeginTransaction();

			DefaultActionTextFragment fragment = new DefaultActionTextFragment();
			Bundle bundle = new Bundle();
			bundle.PutString(AppConstants.ACTION, AppConstants.EQUIPMENT_TEXT);
            bundle.PutString(AppConstants.Fragment, AppConstants.ADD_EQUIPMENT);
            fragment.Arguments = bundle;
			fragment.SetTargetFragment(this, 1);
			fragment.Show(transaction, "wolist_search_dialog_fragment");
		}

		/// <summary>
		/// Leaves without saving: it marks the add-equipment item in the bottom navigation and
		/// replaces this screen with the equipment list. The cast needs the host activity to be
		/// MainActivity.
		/// </summary>
		private void BtnEquipmentCancel_Click(object sender, EventArgs e)
        {
            navigationView.Menu.FindItem(Resource.Id.menu_add_equipment).SetChecked(true);
            EquipmentsListFragment equipmentsListFragment = new EquipmentsListFragment();
            ((MainActivity)Activity).LoadFragmentManager(equipmentsListFragment, false);
        }

        //************Manage Create WO/ Incomming Inspection
        private void BtnIncomingInspection_Click(object sender, EventArgs e)
        {
            // Asks for confirmation before the combined update-and-create-work-order step; the
            // UPDATE_EQU_CRE_Wo_ACTION value lets the reply handler recognise this prompt among
            // other alerts.
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, "Do you wish to update this equipment and create a new work order ?");
            bundle.PutString(AppConstants.ACTION, AppConstants.UPDATE_EQU_CRE_Wo_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialog = new CustomAlertDialogFragment();
            customAlertDialog.Arguments = bundle;
            // Not cancelable, so the dialog cannot be dismissed by a back press or an outside tap;
            // the user must choose one of the two buttons.
            customAlertDialog.Cancelable = false;
            customAlertDialog.SetTargetFragment(this, 1);
            customAlertDialog.Show(transaction, "custom_dilog_fragment");
        }

        /// <summary>
        /// A schedule date can only be picked while the equipment or float option is selected; with
        /// any other option the tap does nothing.
        /// </summary>
        private void ImgBtnScheduleDate_Click(object sender, EventArgs e)
        {
            if (rbEquipment.Checked || rbFloat.Checked)
            {
                DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    // The box shows only the date part formatted with DATE_FORMAT, while
                    // scheduleDate keeps the full DateTime the picker passed in.
                    etScheduleDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                    scheduleDate = time;
                });
                frag.Show(FragmentManager, DatePickerFragment.TAG);
            }
        }

        private void ImgBtnPurchaseDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etPurchasedate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                purchaseDate = time;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Same pattern as the other pickers: the callback sets the text and serviceExpDate
        /// together, so the two stay in step.
        /// </summary>
        private void ImgBtnServiceDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etServiceDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                serviceExpDate = time;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        private void ImgBtnServiceStartDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etServiceStartDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                serviceStartDate = time;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        private void ImgBtnWarrantyDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etWarrantyDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                warrantyDate = time;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Sets strDropDownField and strSelection before calling CallFragmentForSingleSelection.
        /// Every dropdown handler below follows the same order, each with its own AppConstants
        /// field key and single selection.
        /// </summary>
        private void EtPO_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.PO;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtOwnership_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.OWNERSHIP;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtLocation_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.LOCATION;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtSupplier_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.SUPPLIER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtDeviceInclusion_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.DEVICE_INCLUSION;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtModel_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.MODEL;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtEQType_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.EQTYPE;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtDepartment_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.DEPARTMENT;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        private void EtManufacturer_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.MANUFACTURER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// The engineer list opens only while the assign checkbox is ticked; otherwise the tap is
        /// ignored.
        /// </summary>
        private void EtAssignedEngg_Click(object sender, EventArgs e)
        {
            if (cbAssignedEngg.Checked)
            {
                strDropDownField = AppConstants.ASSNG_ENG;
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            }
        }

        /// <summary>
        /// Options without a one-off date clear the schedule box, reset scheduleDate to
        /// default(DateTime) and hide the required marker, so no earlier date is kept after
        /// switching away from equipment or float.
        /// </summary>
        private void RbNone_Click(object sender, EventArgs e)
        {
            ClearRadioGroup(rbNone);
            etScheduleDate.Text = string.Empty;
            scheduleDate = default(DateTime);
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
        }

        private void RbModel_Click(object sender, EventArgs e)
        {

            ClearRadioGroup(rbModel);
            etScheduleDate.Text = string.Empty;
            scheduleDate = default(DateTime);
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
        }

        private void RbLocation_Click(object sender, EventArgs e)
        {
            ClearRadioGroup(rbLocation);
            etScheduleDate.Text = string.Empty;
            scheduleDate = default(DateTime);
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Equipment and float make the schedule date required. The marker is shown and the box is
        /// cleared, while scheduleDate keeps its previous value until a new date is picked.
        /// </summary>
        private void RbFloat_Click(object sender, EventArgs e)
        {
            lblScduleOneDate_Req.Visibility = ViewStates.Visible;
            ClearRadioGroup(rbFloat);
            etScheduleDate.Text = string.Empty;
        }

        private void RbEquipment_Click(object sender, EventArgs e)
        {
            lblScduleOneDate_Req.Visibility = ViewStates.Visible;
            ClearRadioGroup(rbEquipment);
            etScheduleDate.Text = string.Empty;
        }

        private void RbDepartment_Click(object sender, EventArgs e)
        {
            ClearRadioGroup(rbDepartment);
            etScheduleDate.Text = string.Empty;
            scheduleDate = default(DateTime);
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
        }

        private void RbEQType_Click(object sender, EventArgs e)
        {
            ClearRadioGroup(rbEQType);
            etScheduleDate.Text = string.Empty;
            scheduleDate = default(DateTime);
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Ticking shows the engineer's required marker. Unticking clears the chosen engineer's
        /// text, resets its Tag to 0 and hides the marker, so no engineer is kept once assignment
        /// is turned off.
        /// </summary>
        private void CbAssignedEngg_Click(object sender, EventArgs e)
        {
            if (cbAssignedEngg.Checked)
            {
                lblAssignEngg_Req.Visibility = ViewStates.Visible;
            }
            else
            {
                etAssignedEngg.Text = string.Empty;
                etAssignedEngg.Tag = 0;
                lblAssignEngg_Req.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The two checks are joined with &amp;&amp;, so IsOtherValidation runs only after every
        /// mandatory field is filled. If either check fails, no thread is started and the same
        /// single message is shown.
        /// </summary>
        private void BtnEquipmentSave_Click(object sender, EventArgs e)
        {

            if (CheckDynamicValidated() && IsOtherValidation())
            {
                // The loader is posted to the UI thread before the background save begins.
                Activity.RunOnUiThread(() =>
                {
                    StartLoader(false);
                });

                // The thread is kept in a field, which OnDestroy releases while the save runs on.
                saveThreadDelegate = new ThreadStart(SaveMethod);
                saveThread = new Thread(saveThreadDelegate);
                saveThread.Start();
            }
            else
            {
                ShowAlertMessage("Please fill all the mandatory fields.");
            }
        }

        /// <summary>
        /// Returns false at the first mandatory field whose text is empty after trimming, and true
        /// when all are filled or the list is empty. For example, a field holding three spaces
        /// trims to an empty string and fails the check. lstMandatoryFields must not be null here,
        /// because foreach over null throws.
        /// </summary>
        private bool CheckDynamicValidated()
        {
            foreach (VMMandatoryFields item in lstMandatoryFields)
            {
                if (item.TextField.Text.Trim().Equals(string.Empty))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
