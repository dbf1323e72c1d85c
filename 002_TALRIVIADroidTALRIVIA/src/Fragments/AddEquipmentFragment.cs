/*
 * Builds the add-equipment screen: it inflates the form, sets up labels, validation, currency and
 * the service-area list, and then fills the fields from the fragment's arguments. An ADD_EQUIPMENT
 * argument brings a scanned barcode that becomes the locked control id. The scan-fragment path
 * restores a whole parcelled equipment record and then applies a fresh UDI or serial scan,
 * accepting a serial only after EquipmentManager validates it. Any other argument value copies the
 * parcelled record without the per-date flags. Lookup fields keep their display text in Text and
 * their id in Tag, and a progress dialog tagged dialog_progress is shown and dismissed around long
 * work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Text;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;

using Android.Support.V7.Widget;
using Android.Support.Design.Widget;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Provider;

using Refractored.Fab;

using TALRIVIA.Droid.TALRIVIA.Classes;
using System.Net.Http;
using TALRIVIA.BL;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment : Fragment, Interfaces.SendDataFromDialogListener, View.IOnLongClickListener, Interfaces.SendAttachmentToFragListener, Interfaces.IYesAlertNoListener, Interfaces.IMultiSelectAlertListner, Interfaces.IGetActionDescription
    {
        #region Controls

        //UI Controls
        TextView lblControl, lblAsset, lblSerial, lblCurrency, lblUdi, lblModel, lblManufacture, lblEqType, lblDepartment, lblLocation, lblDebiceInclusion, lblOwnership, lblSupplier, lblRevision,
                 lblModelName, lblWarrently, lblServiceDate, lblStartDate, lblPurchase, lblPurchasePrice, lblPO, lblEquipmentText, lblWONotes, lblSheduleBy, lblServiceArea, lblRdEQType, lblRdModel, lblRdDepartment,
                 lblRdLocation, lblRdEquipment, lblRdFloat, lblRdNone, lblScheduleDate, lblAssign, lblCkAssign;

        ImageButton imgBtnSearch, imgBtnWarrantyDate, imgBtnServiceDate, imgBtnServiceStartDate, imgBtnPurchaseDate, imgBtnScheduleDate, btnEquipmentSave, btnEquipmentCancel,
                    btnIncomingInspection, btnReset, btnEqSaveCopy;
        //EditText Controls

        EditText etControl, etAsset, etSerial, etUDI, etModel, etModelName, etManufacturer, etEQType, etDepartment, etLocation,
                 etDeviceInclusion, etOwnership, etSupplier, etRevision, etWarrantyDate, etServiceDate, etServiceStartDate, etPurchasedate, etScheduleDate,
                 etPO, etBtnSelectAttachment, etEquipmentText, etWONotes, etAssignedEngg, etPurchasePrice;
        //Other Controls 
        ImageView TvSelectAttachment;
        /// <summary>
        /// Set true on every argument path in OnCreateView that fills the form from a barcode or a
        /// parcelled record; stays false when the fragment opens with no arguments.
        /// </summary>
        bool isComingrFromSearch = false;

        //fragment managers
        FragmentTransaction transaction;


        //Common layout toolbar controls
        TextView txtTitleToolbar;

        //Required fields asterisk controls

        TextView equipmentText, woNotes, lblControl_Req, lblSerial_Req, lblModel_Req, lblManufacturer_Req, lblEqtype_Req, lblDepartnment_Req, lblLocation_Req, lblDeviceInc_Req, lblOwner_Req,
                 lblSupplier_Req, lblRevison_Req, lblModelName_Req, lblWarrenty_Req, lblService_date_Req, lblServiceStart_date_Req, lblPurchase_Req, lblPO_Req, lblEQText_Req, lblEQNotes_Req,
                 lblScduleOneDate_Req, lblAssignEngg_Req, lblUDI_Req;

        //RecyclerView Controlls
        RecyclerView recyclerViewAttachments;
        //Custom ArrayAdapter
        EditText etBtnFrontImg, etBtnBackImg;
        /// <summary>
        /// Created only when lstAttachment has entries, so it stays null while there are no
        /// attachments to show.
        /// </summary>
        Adapters.AttachmentNameAdapter attachmentAdapter;
        Adapters.AttachmentNameAdapter adapterInspectionResult;

        #endregion

        #region Objects

        List<VMMandatoryFields> lstMandatoryFields;
        /// <summary>
        /// Taken from the parcel on the scan path; the attachment grid in OnCreateView is built
        /// only when this list is non-null and non-empty.
        /// </summary>
        List<Models.EQImage> lstAttachment;
        List<Models.EQImage> listInspectionAttachment;
        //Integers
        int currentIndex;
        /// <summary>
        /// Restored from the SERVICE_AREA entry of the saved instance state when the view is
        /// re-created.
        /// </summary>
        int Previousindex;
        int isPageLaoded;
        private int eqtypeId;
        private int modelId;
        private int manufactureId;
        private int departmentId;
        private int locationId;
        private int deviceIncludionId;
        private int owershipId;
        private int supplierId;
        private int poId;
        int assignEnggId;
        int woLaborInitialsId;
        int woStatusId;
        bool isMultipleCameraSelected, isFrontCameraSelected, isFrontFileCameraSelected, isBackCameraSelected, isMultipleGallerySelected, isBackFileCameraSelected;
        //DateTime 
        private DateTime warrantyDate = new DateTime();
        private DateTime serviceExpDate = new DateTime();
        private DateTime scheduleDate = new DateTime();
        private DateTime serviceStartDate = new DateTime();
        private DateTime purchaseDate = new DateTime();

        RadioButton rbEQType, rbModel, rbDepartment, rbLocation, rbEquipment, rbFloat, rbNone;
        RadioGroup rbMain;

        //String
        private string Equipment, Float;
        /// <summary>
        /// Static, so it is shared by every instance of this fragment: once a barcode opening sets
        /// it, later instances also lock the control id box on the scan and restore paths until
        /// something resets it.
        /// </summary>
        public static bool IsFromBarcode = false;
        ImageButton btnSerialScan, btnUDIScan;
        CheckBox cbAssignedEngg;

        //Objects
        DialogFragment dialogFragment;
        EquipmentManager equipmentManager;
        /// <summary>
        /// Parcelled equipment record read from the arguments; null when the fragment was opened
        /// without a VMEquipment parcel.
        /// </summary>
        VMEquipParselable vmequip;
        Models.EquipmentInventory equipmentNew;
        BottomNavigationView navigationView;

        /// <summary>
        /// Front and back panel images; OnCreateView shows their name labels and close buttons only
        /// when an image string is set.
        /// </summary>
        Models.EQImage imgFrontPanel, imgBackPanel;

        TextView txtFrontImgName, txtBackImgName;
        ImageView imgFrontClose, imgBackClose;
        /// <summary>
        /// Kind of barcode that was scanned; compared after trimming with the UDI and serial scan
        /// constants.
        /// </summary>
        string scanKind;
        Spinner spinnerServiceAreas;
        List<Models.Areas> lstAreas;
        SettingManager settingsManager;

        RelativeLayout rlMain;
       
        #endregion

        BottomNavigationView bottomNavigationView;
        bool isFront;
        bool isBack;
        int currentRequestCode = 0;
        /// <summary>
        /// Static, so one bitmap and one path are shared by every instance of the fragment.
        /// </summary>
        public static Bitmap bmpScale;
        public static string imagePath;
        public int ServiceAreaId;
        public string ControlId;
        Context mContext;
        Android.Net.Uri myUri;

        public int CurrentsaID;
        public int ChangeSaID;

        RelativeLayout _rootLayout;
        Models.EQImage objAttachment;
        Models.EQImage objAttachmentCamera;

        Models.EQImage objInspectionResultCamera;

        string path;

        /// <summary>
        /// Per-date flags: true when the matching date box holds text (SetDateVisibility) or, on
        /// the scan path, when the parcel says so; on that path a date is written to its box only
        /// if its flag is true.
        /// </summary>
        bool isWarranty, isServiceExp, isServiceDate, isPurchase, isSchedule;

        /// <summary>
        /// OnDestroy aborts this thread if one was created and then drops the delegate.
        /// </summary>
        public ThreadStart saveThreadDelegate;
        public Thread saveThread;

        CheckBox cbWoCreate;
        LinearLayout llWoCreate;
        ScrollView scrollView;
        ImageButton imgBtnWOIssueDate, imgBtnWOIssueTime;

        bool isISpectionResultAttachment;
        #region WorkOrder controls

        TextView tvActionText;
        EditText etWoLaborInitials,
                 etWoTotalTime,
                 etWoIssueDate,
                 etWoIssueTime,
                 etWoStatus,
                 etWoActionText,
                 etBtnInspectionResult;
        RecyclerView recyclerViewInspectionResult;

        #endregion

        /// <summary>
        /// Turns on the options menu, installs a VM policy and retains the instance before any view
        /// is built.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetHasOptionsMenu(true);
            // A builder with nothing enabled yields a VM policy with no checks or penalties,
            // replacing whatever VM policy was set before.
            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());
            // Keeps this object across configuration changes, so fields such as lstAttachment, the
            // panel images and the date flags survive while the view is rebuilt.
            RetainInstance = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The null check covers a fragment closed before any save thread was started.
            if (saveThread != null)
            {
                saveThread.Abort();
            }
            saveThreadDelegate = null;
        }

        /// <summary>
        /// Inflates and initialises the form, then either fills it from the arguments on a first
        /// creation or restores the service-area index on re-creation; the attachment grid and
        /// panel labels are set up afterwards from whatever state the fields then hold.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.fragment_add_equipment, container, false);
            //Variables initialization
            FnInitView(rootView);
            // Runs right after view setup, before the branches below write any date, so each flag
            // reflects the boxes as they stand then; the scan branch later overwrites the flags
            // from the parcel.
            SetDateVisibility();
            // Disabled so the model name is shown rather than typed; the branches below fill it
            // from the parcel.
            etModelName.Enabled = false;
            mContext = Android.App.Application.Context;
            txtTitleToolbar.Text = AppCommonData.AppConstants.ADD_EQUIPMENT;

            //Hamburger
            TextView txtProceduresBadgeText = Activity.FindViewById<TextView>(Resource.Id.txtNotificationCount);

            txtProceduresBadgeText.Visibility = ViewStates.Invisible;

            SetDynamicLabels();
            SetDynamicValidation();
            // Called before the argument branches, which format every date with
            // Common.Constants.DATE_FORMAT.
            Common.Constants.SetDateTimeFormat();
            FnClickEvents();

            SetCurrency();
            SetServiceAreaDropDown();

            // A null bundle means a first creation, so the form is filled from the arguments;
            // otherwise only the previous service-area index and the control id lock are restored.
            if (savedInstanceState == null)
            {
                SetNoneValue(0);

                Bundle arguments = Arguments;
                if (arguments != null)
                {
                    // The Fragment key picks how the arguments are read: ADD_EQUIPMENT,
                    // ADD_EQUIPMENT_SCAN_FRAGMENT, or any other value for a plain parcelled
                    // record.
                    strFragment = Arguments.GetString("Fragment");

                    if (strFragment == AppCommonData.AppConstants.ADD_EQUIPMENT)
                    {
                        // The barcode becomes the control id and the box is locked so the scanned
                        // id cannot be edited; a missing key yields an empty string, not null.
                        strBarcode = Arguments.GetString(AppCommonData.AppConstants.KEY_BARCODE, string.Empty);
                        IsFromBarcode = true;

                        etControl.Text = strBarcode;
                        etControl.Enabled = false;
                        isComingrFromSearch = true;
                    }
                    else if (strFragment == AppCommonData.AppConstants.ADD_EQUIPMENT_SCAN_FRAGMENT)
                    {
                        // The cast gives null when no VMEquipment parcel is present, and then only
                        // the barcode handling further down this branch runs.
                        vmequip = (VMEquipParselable)Arguments.GetParcelable("VMEquipment");
                        if (vmequip != null)
                        {
                            isComingrFromSearch = true;

                            etControl.Text = vmequip.ControlId;
                            // Locks the control id only if an earlier barcode opening set the
                            // static flag and a control id actually arrived in the parcel.
                            if (IsFromBarcode && !string.IsNullOrEmpty(etControl.Text))
                            {
                                etControl.Enabled = false;
                            }
                            etSerial.Text = vmequip.SerialId;
                            etAsset.Text = vmequip.AssetId;
                            etUDI.Text = vmequip.GS1_UDI;
                            etModel.Text = vmequip.ModelValue == null ? string.Empty : vmequip.ModelValue;
                            etModel.Tag = vmequip.ModelId;
                            // A model id of 0 passes false to UpdateModelReferencedFields and any
                            // other id passes true; Convert.ToInt32 reads the id back from the Tag
                            // it was just stored in.
                            if (Convert.ToInt32(etModel.Tag) == 0)
                            {
                                UpdateModelReferencedFields(false);
                            }
                            else
                            {
                                UpdateModelReferencedFields(true);
                            }
                            // Each lookup field keeps its display text in Text and its id in Tag;
                            // a null value text becomes an empty box.
                            etEQType.Text = vmequip.EQTypeValue == null ? string.Empty : vmequip.EQTypeValue;
                            etEQType.Tag = vmequip.EQTypeId;
                            etDepartment.Text = vmequip.DepartmentValue == null ? string.Empty : vmequip.DepartmentValue;
                            etDepartment.Tag = vmequip.DepartmentId;
                            etManufacturer.Text = vmequip.ManufacturerValue == null ? string.Empty : vmequip.ManufacturerValue;
                            etManufacturer.Tag = vmequip.ManufacturerId;
                            etLocation.Text = vmequip.LocationValue == null ? string.Empty : vmequip.LocationValue;
                            etLocation.Tag = vmequip.LocationId;
                            etDeviceInclusion.Text = vmequip.DeviceIncludsionValue == null ? string.Empty : vmequip.DeviceIncludsionValue;
                            etDeviceInclusion.Tag = vmequip.DeviceInclusionId;
                            etOwnership.Text = vmequip.OwnershipValue == null ? string.Empty : vmequip.OwnershipValue;
                            etSupplier.Text = vmequip.SupplierValue == null ? string.Empty : vmequip.SupplierValue;
                            etSupplier.Tag = vmequip.SupplierId;
                            etRevision.Text = vmequip.RevisionValue != null ? vmequip.RevisionValue : string.Empty;
                            etModel.Text = vmequip.ModelValue != null ? vmequip.ModelValue : string.Empty;
                            etModel.Tag = vmequip.ModelId;
                            etWONotes.Text = vmequip.WorkOrderNotes ?? string.Empty;
                            etEquipmentText.Text = vmequip.EquipmentText ?? string.Empty;
                            etAssignedEngg.Text = vmequip.AssignEnggValue ?? string.Empty;
                            etAssignedEngg.Tag = vmequip.AssignEnggId;
                            etModelName.Text = vmequip.ModelName ?? string.Empty;
                            etPO.Text = vmequip.POValue;
                            etPO.Tag = vmequip.POId;
                            // UDI, ownership and purchase price are trimmed here, replacing the
                            // untrimmed values set above; a null value becomes an empty string.
                            etUDI.Text = vmequip.GS1_UDI != null ? vmequip.GS1_UDI.Trim() : string.Empty;
                            etOwnership.Text = vmequip.OwnershipValue != null ? vmequip.OwnershipValue.Trim() : string.Empty;
                            etPurchasePrice.Text = vmequip.PurchasePrice != null ? vmequip.PurchasePrice.Trim() : string.Empty;
                            SetRadioButtonSelected(vmequip.SchedBy);
                            // Attachments and panel images come from the parcel only on this path;
                            // they drive the attachment grid and panel labels after the branches.
                            lstAttachment = vmequip.EQAttachment;
                            imgFrontPanel = vmequip.imgFrontPanel;
                            imgBackPanel = vmequip.imgBackPanel;

                            // The parcel's own flags decide which dates are shown, replacing the
                            // values SetDateVisibility computed earlier.
                            isWarranty = vmequip.isWarranty;
                            isPurchase = vmequip.isPurchase;
                            isServiceDate = vmequip.isServiceDate;
                            isSchedule = vmequip.isSchedule;
                            isServiceExp = vmequip.isServiceExp;

                            var strWarrantyDate = vmequip.WarrantyDate;
                            // A date reaches its box only when its flag is true and it is not
                            // DateTime.MinValue; for example a flagged warranty date equal to
                            // MinValue leaves the box empty.
                            if (isWarranty)
                                etWarrantyDate.Text = vmequip.WarrantyDate != DateTime.MinValue ? vmequip.WarrantyDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;

                            var strPurchasedate = vmequip.PurchaseDate;
                            if (isPurchase)
                                etPurchasedate.Text = vmequip.PurchaseDate != DateTime.MinValue ? vmequip.PurchaseDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;

                            var strServiceStartDate = vmequip.ServiceStartDate;
                            if (isServiceDate)
                                etServiceStartDate.Text = vmequip.ServiceStartDate != DateTime.MinValue ? vmequip.ServiceStartDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;

                            var strScheduledDate = vmequip.ScheduledDate;
                            if (isSchedule)
                                etScheduleDate.Text = vmequip.ScheduledDate != DateTime.MinValue ? vmequip.ScheduledDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;

                            var strServiceEXPDate = vmequip.ServiceExpDate;
                            if (isServiceExp)
                                etServiceDate.Text = vmequip.ServiceExpDate != DateTime.MinValue ? vmequip.ServiceExpDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;

                            // The assign-engineer box is ticked and its asterisk shown only when
                            // the text is neither NONE nor blank after trimming; otherwise both
                            // keep their current state.
                            if (etAssignedEngg.Text != "NONE" && etAssignedEngg.Text.Trim() != string.Empty)
                            {
                                cbAssignedEngg.Checked = true;
                                lblAssignEngg_Req.Visibility = ViewStates.Visible;
                            }
                        }
                        // Read whether or not a parcel was supplied, so a new scan result is
                        // applied on top of any record restored above.
                        strBarcode = Arguments.GetString(AppCommonData.AppConstants.KEY_BARCODE, string.Empty);
                        scanKind = Arguments.GetString(AppCommonData.AppConstants.BARCODE_UDI_SERAIL, string.Empty);

                        ControlId = Arguments.GetString(AppCommonData.AppConstants.CONTROL_ID, string.Empty);

                        // A UDI scan is copied straight into the UDI box without validation.
                        if (scanKind.Trim().Equals(AppCommonData.AppConstants.UDISCAN))
                        {
                            etUDI.Text = strBarcode;
                        }
                        else if (scanKind.Trim().Equals(AppCommonData.AppConstants.SERIALSCAN) && !string.IsNullOrWhiteSpace(strBarcode))
                        {
                            // A serial scan is applied only when it is non-blank and
                            // GetValidationStatus returns an empty message for this control id and
                            // serial; any other message is shown as an alert and the serial box
                            // keeps its earlier value.
                            EquipmentManager equipmentManager = new EquipmentManager();
                            string message = equipmentManager.GetValidationStatus(ControlId, strBarcode);

                            if (message == string.Empty)
                            {
                                etSerial.Text = strBarcode;
                            }
                            else
                            {
                                ShowAlertMessage(message);
                            }
                        }
                    }
                    else
                    {
                        // Fallback for any other Fragment value: the same parcel is copied, but
                        // each date is shown whenever it is not MinValue, with no per-date flags,
                        // and attachments and panel images are not taken from it.
                        vmequip = (VMEquipParselable)arguments.GetParcelable("VMEquipment");
                        if (vmequip != null)
                        {
                            etModel.Text = vmequip.ModelValue != null ? vmequip.ModelValue : string.Empty;
                            isComingrFromSearch = true;
                            etModel.Tag = vmequip.ModelId;
                            if (Convert.ToInt32(etModel.Tag) == 0)
                            {
                                UpdateModelReferencedFields(false);
                            }
                            else
                            {
                                UpdateModelReferencedFields(true);
                            }
                            etEQType.Text = vmequip.EQTypeValue == null ? string.Empty : vmequip.EQTypeValue;
                            etEQType.Tag = vmequip.EQTypeId;
                            etDepartment.Text = vmequip.DepartmentValue == null ? string.Empty : vmequip.DepartmentValue;
                            etDepartment.Tag = vmequip.DepartmentId;
                            etManufacturer.Text = vmequip.ManufacturerValue == null ? string.Empty : vmequip.ManufacturerValue;
                            etManufacturer.Tag = vmequip.ManufacturerId;
                            etLocation.Text = vmequip.LocationValue == null ? string.Empty : vmequip.LocationValue;
                            etLocation.Tag = vmequip.LocationId;
                            etDeviceInclusion.Text = vmequip.DeviceIncludsionValue == null ? string.Empty : vmequip.DeviceIncludsionValue;
                            etDeviceInclusion.Tag = vmequip.DeviceInclusionId;
                            etOwnership.Text = vmequip.OwnershipValue == null ? string.Empty : vmequip.OwnershipValue;
                            etSupplier.Text = vmequip.SupplierValue == null ? string.Empty : vmequip.SupplierValue;
                            etSupplier.Tag = vmequip.SupplierId;
                            etRevision.Text = vmequip.RevisionValue != null ? vmequip.RevisionValue : string.Empty;
                            etWONotes.Text = vmequip.WorkOrderNotes ?? string.Empty;
                            etEquipmentText.Text = vmequip.EquipmentText ?? string.Empty;
                            etAssignedEngg.Text = vmequip.AssignEnggValue ?? string.Empty;
                            etAssignedEngg.Tag = vmequip.AssignEnggId;
                            etModelName.Text = vmequip.ModelName ?? string.Empty;
                            etPO.Text = vmequip.POValue;
                            etPO.Tag = vmequip.POId;
                            etUDI.Text = vmequip.GS1_UDI != null ? vmequip.GS1_UDI.Trim() : string.Empty;
                            etOwnership.Text = vmequip.OwnershipValue != null ? vmequip.OwnershipValue.Trim() : string.Empty;
                            etPurchasePrice.Text = vmequip.PurchasePrice != null ? vmequip.PurchasePrice.Trim() : string.Empty;
                            SetRadioButtonSelected(vmequip.SchedBy);
                            var strWarrantyDate = vmequip.WarrantyDate;
                            etWarrantyDate.Text = vmequip.WarrantyDate != DateTime.MinValue ? vmequip.WarrantyDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;
                            var strPurchasedate = vmequip.PurchaseDate;
                            etPurchasedate.Text = vmequip.PurchaseDate != DateTime.MinValue ? vmequip.PurchaseDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;
                            var strServiceStartDate = vmequip.ServiceStartDate;
                            etServiceStartDate.Text = vmequip.ServiceStartDate != DateTime.MinValue ? vmequip.ServiceStartDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;
                            var strScheduledDate = vmequip.ScheduledDate;
                            etScheduleDate.Text = vmequip.ScheduledDate != DateTime.MinValue ? vmequip.ScheduledDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;
                            var strServiceEXPDate = vmequip.ServiceExpDate;
                            etServiceDate.Text = vmequip.ServiceExpDate != DateTime.MinValue ? vmequip.ServiceExpDate.ToString(Common.Constants.DATE_FORMAT) : string.Empty;

                            // On this path any text other than exactly NONE, an empty one
                            // included, ticks the assign-engineer box and shows its asterisk.
                            if (etAssignedEngg.Text != "NONE")
                            {
                                cbAssignedEngg.Checked = true;
                                lblAssignEngg_Req.Visibility = ViewStates.Visible;
                            }
                        }
                    }
                }
            }
            else
            {
                // Restores the saved service-area position; GetInt returns 0 when the key is
                // missing.
                Previousindex = (int)savedInstanceState.GetInt(AppCommonData.AppConstants.SERVICE_AREA);
                // The static barcode flag outlives view re-creation, so the control id stays
                // locked after the screen is rebuilt.
                if (IsFromBarcode)
                {
                    etControl.Enabled = false;
                }
            }
            // Built only for a non-empty list, so with no attachments the RecyclerView gets no
            // adapter or layout manager here.
            if (lstAttachment != null && lstAttachment.Count > 0)
            {
                // Two columns per row; the adapter receives the list, the activity, this fragment
                // and the RecyclerView itself.
                recyclerViewAttachments.SetLayoutManager(new GridLayoutManager(recyclerViewAttachments.Context, 2));
                attachmentAdapter = new Adapters.AttachmentNameAdapter(lstAttachment, Activity, this, recyclerViewAttachments);
                recyclerViewAttachments.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewAttachments.SetAdapter(attachmentAdapter);
            }

            // The label ends up showing the FRONT_PANEL constant rather than the image name,
            // because that assignment comes last.
            if (imgFrontPanel != null && imgFrontPanel.EquipmentImage != null)
            {
                txtFrontImgName.Text = imgFrontPanel.EquipmentImage;
                txtFrontImgName.Visibility = ViewStates.Visible;
                imgFrontClose.Visibility = ViewStates.Visible;
                txtFrontImgName.Text = AppCommonData.AppConstants.FRONT_PANEL;
            }

            // The back panel label and close button appear only when an image string is present;
            // otherwise they keep the visibility they already had.
            if (imgBackPanel != null && imgBackPanel.EquipmentImage != null)
            {
                txtBackImgName.Visibility = ViewStates.Visible;
                imgBackClose.Visibility = ViewStates.Visible;
                txtBackImgName.Text = AppCommonData.AppConstants.BACK_PANEL;
            }

            return rootView;
        }

        void SetDateVisibility()
        {
            // Each flag is true exactly when its date box holds any text; a box holding only a
            // space still counts as set, because only null or empty text gives false.
            isWarranty = string.IsNullOrEmpty(etWarrantyDate.Text) ? false : true;
            isServiceExp = string.IsNullOrEmpty(etServiceDate.Text) ? false : true;
            isServiceDate = string.IsNullOrEmpty(etServiceStartDate.Text) ? false : true;
            isPurchase = string.IsNullOrEmpty(etPurchasedate.Text) ? false : true;
            isSchedule = string.IsNullOrEmpty(etScheduleDate.Text) ? false : true;
        }

        void SetCurrency()
        {
            lblCurrency.Text = Common.Constants.GetCurrentCurrency();
        }

        /// <summary>
        /// When the employee's settings ask for contract service dates, copies the start and end
        /// dates of the contract found for the trimmed control id into the service boxes and locks
        /// both boxes and their picker buttons. Nothing changes when the settings are missing, the
        /// option is off or no contract is found, and nothing here enables the fields again.
        /// </summary>
        void CheckServiceContractDate()
        {
            // Settings are looked up per employee, by the id stored in app preferences.
            int id = AppPreferences.getInstance().getInt(AppCommonData.AppConstants.EMPLOYEE_ID);
            var objSetting = new SettingManager().GetAppSettingsDetails(id);
            if (objSetting != null && objSetting.ISUseContractServiceDate == true)
            {
                var strControl = etControl.Text.Trim();
                var objContract = new EquipmentManager().GetServiceDate(strControl);
                if (objContract != null)
                {
                    // Both contract dates use DATE_FORMAT, the same format as the dates filled
                    // from the arguments.
                    etServiceStartDate.Text = objContract.ContractStartDate.ToString(Common.Constants.DATE_FORMAT);
                    etServiceDate.Text = objContract.ContractEndDate.ToString(Common.Constants.DATE_FORMAT);
                    etServiceStartDate.Enabled = false;
                    etServiceDate.Enabled = false;
                    imgBtnServiceStartDate.Enabled = false;
                    imgBtnServiceDate.Enabled = false;
                }
            }
        }


        #region Dialog circle progress
        /// <summary>
        /// Shows a new ProgressDialogFragment and keeps it in dialogFragment, replacing any earlier
        /// reference; when isfromAttachment is true the dialog gets SHOW_LOADER_ACTION set to true
        /// in its arguments.
        /// </summary>
        void StartLoader(bool isfromAttachment)
        {
            transaction = FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment();
            // Not cancelable, so a back press or an outside tap cannot close it; it stays until
            // dismissed in code such as StopLoader.
            dialogFragment.Cancelable = false;
            if (isfromAttachment)
            {
                Bundle objbundle = new Bundle();
                objbundle.PutBoolean(AppCommonData.AppConstants.SHOW_LOADER_ACTION, true);
                dialogFragment.Arguments = objbundle;
            }
            // StopLoader searches for this tag when the dialogFragment reference is null.
            dialogFragment.Show(transaction, "dialog_progress");
        }

        /// <summary>
        /// Dismisses the dialog held in dialogFragment, or else the one found by the
        /// dialog_progress tag; if no tagged dialog exists, calling Dismiss on the null result
        /// throws and the catch below swallows it, as it does any other dismissal failure.
        /// </summary>
        void StopLoader()
        {
            try
            {
                if (dialogFragment != null)

                    dialogFragment.Dismiss();
                else
                {
                    ProgressDialogFragment df = (ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
                    df.Dismiss();

                }

            }
            catch (Exception)//for catching the exception on backbutton click from dashboard
            {

            }
        }
        #endregion
    }
}
