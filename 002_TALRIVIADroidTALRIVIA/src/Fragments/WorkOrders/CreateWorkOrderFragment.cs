/*
 * Drives a screen that creates a work order for one piece of equipment, or updates a failure work
 * order passed in as JSON. OnCreateView binds the views, puts "NONE" and the current date and time
 * into the fields, and reads the starting values from the arguments, or from AppPreferences
 * through fetchDetails when there are no arguments. It then fills the equipment and work order
 * details. Pickers and dialogs report back through the listener methods (updateResult,
 * UpdateLocation, onYes, onNo, GetSignatureData), which set both the visible text and a matching
 * id field. Saving checks the required fields when the settings enable them, then builds a
 * WorkOrderRequest in FnCreateOrderSave on a background thread and posts UI work back with
 * RunOnUiThread. storeDetails, fetchDetails and clearDetails keep a copy of the form in
 * preferences while the barcode scanner activity is open.
 */
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System;
using TALRIVIA.BL;
using TALRIVIA.Models;
using Android.Graphics;
using System.IO;
using System.Data;
using System.Collections.Generic;
using TALRIVIA.ViewModel;
using System.Linq;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Common;
using Android.Provider;
using System.Globalization;
using System.Drawing.Imaging;
using System.Threading;
using Net = Android.Net;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;
using Newtonsoft.Json;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Fragments.Scan;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class CreateWorkOrderFragment : Fragment, FragmentBackPressedListener, SendDataFromDialogListener, IYesAlertNoListener, SendDataFromDialogLocation, IMultiSelectAlertListner, IGetSignatureString, ISetClosedStatus

    {

        /// <summary>
        /// Records which field a scan is for and the scanned text in static fields, so the values
        /// outlive this instance. OnCreateView compares fragment_field with FIELD_ASSET_SCAN and
        /// FIELD_SERIAL_SCAN to fill the matching update box. OnDetach calls this with two empty
        /// strings so the next screen sees no scan.
        /// </summary>
        public static void barcodeValue(string fieldName, string barcode) {
            fragment_field = fieldName;
            barcode_value = barcode;
        }

        /// <summary>
        /// Each picker click handler sets strDropDownField to the field key and strSelection to
        /// SINGLE just before CallFragmentForListSelection, which puts both into the dialog's
        /// bundle; updateResult later gets the same field key back and uses it to route the picked
        /// value.
        /// </summary>
        private string strDropDownField = string.Empty;
        private string strSelection = string.Empty;
        private string strControl = string.Empty;
        private string strWOType = string.Empty;
        private string strProc = string.Empty;
        private string strImagePath = string.Empty;
        private string CurrentDateTime = string.Empty;
        private string strCurrentStatus = string.Empty;
        /// <summary>
        /// Read by SaveMethod on the save thread and passed to FnCreateOrderSave; ACTION_QUICK_SAVE
        /// makes that method replace the chosen status id with the close status id before sending.
        /// </summary>
        private string strSaveActionType = string.Empty;
        /// <summary>
        /// Set in GetIntentData, first from the "Fragment" argument and then overwritten by the
        /// AppConstants.FRAGMENT argument, so only the second value counts; FnCreateOrderSave
        /// compares it with UPDATE_WO_FRAG to choose between updating a failure work order and
        /// creating one.
        /// </summary>
        private string fragment = string.Empty;
        /// <summary>
        /// Static, so a value written by barcodeValue before this fragment is recreated is still
        /// there when OnCreateView runs again.
        /// </summary>
        public static string fragment_field = string.Empty;
        public static string barcode_value = string.Empty;

        #region All bindings

        TextView txtWoNo, txtLOS, txtHospitalName, txtServiceAreaName, txtTitleToolbar, txtControlNo, txtEquipmentType, txtAssetNo, txtSerialNo, txtModel, txtOwnershipValue, txtCustodianValue, txtManufacturerValue, txtLastInspectionDateValue;

        TextView lblLaborStartDate_Req, lblRequester_Req, lblDepartnment_Req, lblLocation_Req, lblOldLocation_Req, lblPriority_Req, lblWOType_Req, lblEstHours_Req, lblIssueDate_Req, lblAssgn_Req, lblSpeciality_Req, lblStatus_Req,
                 lblStatusDate_Req, lblDueDate_Req, lblProceudre_Req, lblRequest_Req, lblAction_Req, lblInitial_Req, lblHour_Req, lblPreminum_Req, lblStartDate_Req, lblLabor_Req, lblWoCode_Req, lblComponent_Req,
                 lblPo_Req, lblPart_Req, lblQunatity_Req, lblPartLum_Req, lblStorageLoc_Req, lblBilling_Req, lblTesterControl_Req, lblFailure_Req, lblDPC_Req, lblDownTime_Req, lblCategory_Req, lblSpecific_Req;

        TextView lblWo, lblControl, lblEQType, lblRequester, lblDepartnment, lblLocation, lblOldLocation, lblPriority, lblWOType, lblEstHours, lblIssueDate, lblAssgn, lblSpeciality, lblStatus, lblStatusDate, lblDueDate, lblLaborStartDate,
                 lblProceudre, lblRequest, lblAction, lblInitial, lblHour, lblPreminum, lblStartDate, lblLabor, lblWoCode, lblComponent, lblPo, lblPart, lblQunatity, lblPartLum, lblStorageLoc, lblBilling, lblTesterControl, lblFailure,
                 lblDPC, lblDownTime, lblAvg, lblBillable;

        /// <summary>
        /// Picker fields are EditText views but are used through TextView casts and Click handlers;
        /// their text is what CheckDynamicValidated and storeDetails read, while the ids sent on
        /// save live in the int fields below.
        /// </summary>
        EditText txtLaborEng, txtRequester, txtDepartment, txtPriority, txtLocation, txtOldLocation, txtWOType, txtAssngEng, txtSpeciality, txtFailureCode,
        txtStatus, txtInitials, txtPart, txtWOCode, txtComponent, txtPO, txtDownTime, txtDPCCode, txtBillingCode, txtStorageLocation, txtProc;

        EditText btnSelectAttachment, etQuantity, txtCategory, txtSpecific;

        /// <summary>
        /// Boxes for new equipment values; model, type and manufacturer keep the picked id in their
        /// Tag, which FnCreateOrderSave casts to int.
        /// </summary>
        EditText etUpdateModel, etUpdateEqtype, etUpdateManufacturer, etUpdateAsset, etUpdateSerial;

        RelativeLayout DueDateLayout, LaborStartDateLayout;

        LinearLayout UpdatedAssetNoLayout, UpdatedSerialNoLayout;

        ImageButton btnOldLocation, btnbarcodeAsset, btnbarcodeSerial, btnDailySignature, btnIssueDate, btnIssueTime, btnStatusDate, btnStatusTime, btnDueDate, btnDueTime, btnLaborStartDate, btnLaborStartTime,
                btnStartDate, btnStartTime, btnSave, btnCancel, btnQuickClose, btnLocationclick;

        EditText etIssueDate, etIssueTime, etRequest, etAction,etHours, etLabourLum, etDueDate, etStartDate, etStartTime, etLaborStartDate, etLaborStartTime, etStatusDate, etStatusTime, etDueTime;

        RadioButton radio_do_not_update, radio_update;

        CheckBox checkOldLocation, checkAsset, checkSerial, checkModel, checkManufacturer, checkEqtype;

        #endregion

        #region Other variables declarations

        /// <summary>
        /// Each id mirrors the text of one picker field. updateResult, GetIntentData, fetchDetails
        /// and the failure work order branch of OnCreateView set them, and FnCreateOrderSave sends
        /// the ids, not the visible text. A value of 0 means nothing was set.
        /// </summary>
        int work_order_no = 0, control_id = 0, requester_id = 0, dept_costcenId = 0, locationId = 0, oldLocationId = 0,
                woprior_id = 0, assng_eng_emp_id = 0, speciality_id = 0, failure_subcode_id = 0, wo_status_id = 0,
                 initials_emp_id = 0, po_id = 0, part_id = 0, wotype_id = 0, component_id = 0, proc_id = 0, wo_code_id, storage_location_id = 0,
                billing_code_id = 0, userId = 0, down_code_id = 0, shceduleFrequecyId = 0, categoryId = 0,SpecificId=0,
                tempStatusId;

        private string controlNo = string.Empty, location = string.Empty, oldlocation = string.Empty;

        int fieldUsedID = 0, empID = 0;

        /// <summary>
        /// Required field settings loaded by CheckStaus from GetRequiredFields;
        /// SetDynamicValidation turns the enabled ones into lstMandatoryFields entries. It becomes
        /// an empty list when settings exist but required fields are switched off.
        /// </summary>
        List<RequiredSettings> lstFields;

        string wotype, tempStatus = string.Empty, procedure = string.Empty;

        private DialogFragment dialogFragment;
        private FragmentTransaction transaction;

        public bool btnOldLocationSelected = false;

        /// <summary>
        /// isFormChanged is set by pickers and text watchers and makes backPressed ask before
        /// leaving. isCloseSelected is set in BtnSave_Click and set or cleared in updateResult when
        /// a status is picked. isShowingDialog follows ShowProgressBar.
        /// </summary>
        bool isAvg, isFormChanged = false, isFailureWO = false, isCloseSelected = false, ISEnableWoRequiredFields = false, isShowingDialog = false;

        private Bundle bundle;

        /// <summary>
        /// These DateTime values, not the text boxes, go into the request. Time pickers keep the
        /// date part and replace the time of day; date pickers replace the whole value with what
        /// the picker returns.
        /// </summary>
        System.DateTime statusdate, issuedate, duedate, laborstartdate, startdate;

        /// <summary>
        /// Signature passed from the signature dialog to QuickSaveWorkOrder and on to
        /// FnCreateOrderSave through SaveMethod; empty when the save runs without a signature.
        /// </summary>
        private string base64sign = string.Empty;

        /// <summary>
        /// Roomdesc holds the room from the location dialog; it is passed back into the dialog when
        /// reopened and added to the action comment as a "Room:" line. DisplayTime is built by
        /// SetDueDisplayTime for the labour string.
        /// </summary>
        string path = "", Roomdesc = "", DisplayTime = "";
        string eqOldLocationRoomdesc = "";
        VMAppSettings objGetAppSetting = null;
        /// <summary>
        /// Rebuilt by SetDynamicValidation and read by CheckDynamicValidated; each entry links one
        /// required setting to the box whose text must not be empty or "NONE".
        /// </summary>
        List<VMMandatoryFields> lstMandatoryFields;

        AlphaAnimation inAnimation;
        AlphaAnimation outAnimation;

        /// <summary>
        /// Overlay shown and hidden by ShowProgressBar while a save runs.
        /// </summary>
        FrameLayout progressBarHolder;

        /// <summary>
        /// Filled from JSON in GetIntentData only when the screen is opened from the update work
        /// order fragment. When it is not null, OnCreateView fills the form from it instead of from
        /// the equipment data, and FnCreateOrderSave uses its ChildWorkOrderId to look up the
        /// employee work order.
        /// </summary>
        VMCreateWorkOrderDetails vmCreateWO = null;

        /// <summary>
        /// SaveWorkOrder and QuickSaveWorkOrder create a new saveThread running SaveMethod on each
        /// save; OnDestroy aborts whichever thread object is set.
        /// </summary>
        public ThreadStart saveThreadDelegate;
        public ThreadStart deleteThreadDelegate;
        public Thread saveThread;
        public Thread deleteThread;

        WorkOrderManager orderManager;

        /// <summary>
        /// Flags for changes to the equipment record, set by CheckBoxClick or a scan, saved and
        /// restored through preferences, and sent as they are in the request. isUpdateFailureWO
        /// comes from the arguments and makes BtnCancel_Click return to the control scan without
        /// asking.
        /// </summary>
        bool isEQLocationUpdate = false, isUpdatedAssetNo = false, isUpdatedSerialNo = false, isUpdatedEQType = false, isUpdatedModel = false, isUpdatedManufacturer = false,isUpdateFailureWO=false;

        #endregion

        /// <summary>
        /// Cached in OnCreateView so ShowProgressBar can post to the UI thread while the save
        /// thread is running.
        /// </summary>
        Activity activity;

        /// <summary>
        /// Sets a StrictMode VM policy built with no detections, replacing any VM policy the
        /// process had. RetainInstance keeps this fragment object and all its fields when the
        /// activity is recreated, so the ids and dates survive rotation even though the views are
        /// rebuilt.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();

            StrictMode.SetVmPolicy(builder.Build());

            RetainInstance = true;

        }

        /// <summary>
        /// Removes the preference copy of the form and resets the static scan fields, so a later
        /// instance with no arguments finds neither old form values nor an old scan.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();

            clearDetails();
            barcodeValue("", "");

        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt(AppConstants.CONTROL_ID, control_id);
            outState = bundle;
            if (outState != null)
            {
                base.OnSaveInstanceState(outState);
            }
        }

        /// <summary>
        /// Aborts a save or delete thread that was created and drops its delegate; a save still
        /// running at this point does not reach its result handling.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (saveThread != null)
            {
                saveThread.Abort();
                saveThreadDelegate = null;
            }
            if (deleteThread != null)
            {
                deleteThread.Abort();
                deleteThreadDelegate = null;
            }
        }
        /// <summary>
        /// Removes the predefined action and request strings from preferences each time the view is
        /// torn down.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            AppPreferences.getInstance().RemoveActionString(AppConstants.PREDEFINE_ACTION);
            AppPreferences.getInstance().RemoveActionString(AppConstants.PREDEFINE_REQUEST);
        }

        /// <summary>
        /// Keeps the restored state in bundle, which OnSaveInstanceState reads; this runs after
        /// OnCreateView, where GetIntentData set bundle to the arguments.
        /// </summary>
        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            bundle = savedInstanceState;
            base.OnViewStateRestored(savedInstanceState);
        }


        #region OVERIDE METHODS
        /// <summary>
        /// Builds the screen in a fixed order: InitView must come first because every later step
        /// touches views, and SetNoneValue must come before GetIntentData so that arguments or
        /// stored preferences overwrite the defaults. ClickEvents runs before the values are
        /// filled, so the text watchers also fire for text set by code.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.CreateWorkOrders, container, false);

            // The title view lives in the activity's toolbar, not in this fragment's layout.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            txtTitleToolbar.Text = AppConstants.TITLE_CREATE_NEW_WORK_ORDER;

            activity = Activity;

            // Runs before any date or time below is formatted with Constants.DATE_FORMAT or
            // TIME_FORMAT.
            Constants.SetDateTimeFormat();

            if (savedInstanceState != null)
            {
                Console.WriteLine("recalled create wo");
            }
            else
            {
                Console.WriteLine("recalled create wo");
            }

            InitView(view);

            // Fills picker fields with "NONE" and the date and time boxes with the current moment;
            // every later step overwrites only what it knows.
            SetNoneValue();
            ClickEvents();
            GetEmpInfoValue();
            SettingVisilibility();
            SetDynamicLabels();

            // Fills the ids, names and the fragment key from the arguments, or restores the whole
            // form from preferences when there are no arguments.
            GetIntentData();

            WorkOrderManager OM = new WorkOrderManager();

            // Drops the first character when the number text contains '-'. For example, -1234
            // becomes "-1234", Substring(1, 4) gives "1234"; a number without '-' is shown
            // unchanged.
            string newWONo = Convert.ToString(work_order_no).Contains('-') ? Convert.ToString(work_order_no).Substring(1, Convert.ToString(work_order_no).Length - 1) : Convert.ToString(work_order_no);

            txtWoNo.Text = newWONo;
            txtControlNo.Text = controlNo;
            ((TextView)txtWOType).Text = wotype;
            ((TextView)txtProc).Text = procedure;

            // Shows the stored description for locationId when the lookup finds one, otherwise the
            // location text that came with the arguments or preferences.
            Location loc = OM.GetLocations(locationId);
            ((TextView)txtLocation).Text = loc?.LocationDescription ?? location;

            // A scan result from the barcode activity: when the static field key is the asset key,
            // the scanned text goes into the asset update box and the asset checkbox, layout and
            // flag are switched on. The serial check below does the same for the serial number.
            if (fragment_field == AppConstants.FIELD_ASSET_SCAN) {
                ((TextView)etUpdateAsset).Text = barcode_value;
                checkAsset.Checked = true;
                UpdatedAssetNoLayout.Visibility = ViewStates.Visible;
                isUpdatedAssetNo = true;
            }
            
            if(fragment_field==AppConstants.FIELD_SERIAL_SCAN)
            {
                ((TextView)etUpdateSerial).Text = barcode_value;
                checkSerial.Checked = true;
                UpdatedSerialNoLayout.Visibility = ViewStates.Visible;
                isUpdatedSerialNo = true;
            }

            // When an equipment location update was restored, the old-location box and id take the
            // current location, with the checkbox kept in step with the flag.
            if (isEQLocationUpdate)
            {
                checkOldLocation.Checked = isEQLocationUpdate;
                ((TextView)txtOldLocation).Text = ((TextView)txtLocation).Text;
                oldLocationId = locationId;
                if (locationId != oldLocationId)
                    ((EditText)txtOldLocation).SetBackgroundColor(Color.Red);
                else
                    ((EditText)txtOldLocation).SetBackgroundColor(Color.White);
            }

            // The flags may come from fetchDetails or a scan; these blocks make the checkboxes and
            // update views match them, since CheckBoxClick only runs on a tap.
            if (isUpdatedAssetNo)
            {
                checkAsset.Checked = isUpdatedAssetNo;
                UpdatedAssetNoLayout.Visibility = ViewStates.Visible;
            }
            if (isUpdatedSerialNo)
            {
                checkSerial.Checked = isUpdatedSerialNo;
                UpdatedSerialNoLayout.Visibility = ViewStates.Visible;
            }
            if (isUpdatedEQType)
            {
                checkEqtype.Checked = isUpdatedEQType;
                etUpdateEqtype.Visibility = ViewStates.Visible;
            }
            if (isUpdatedModel)
            {
                checkModel.Checked = isUpdatedModel;
                etUpdateModel.Visibility = ViewStates.Visible;
            }
            if (isUpdatedManufacturer)
            {
                checkManufacturer.Checked = isUpdatedManufacturer;
                etUpdateManufacturer.Visibility = ViewStates.Visible;
            }
            // The mechanic label belongs to the activity layout and is hidden while this screen is
            // shown.
            TextView lblMechanic = Activity.FindViewById<TextView>(Resource.Id.txtMechanic);
            lblMechanic.Visibility = ViewStates.Invisible;

            // When the state bundle says a progress overlay was showing, the overlay is shown
            // again.
            if (savedInstanceState != null)
            {
                isShowingDialog = savedInstanceState.GetBoolean("IS_SHOWING_DIALOG", false);
                if (isShowingDialog)
                    ShowProgressBar(true);
            }

            // With arguments, issuedate becomes the current moment, replacing the value
            // SetNoneValue built from the formatted date and time text; the issue date boxes keep
            // their text.
            if (Arguments != null)
                issuedate = DateTime.Now;
            userId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            objGetAppSetting = new SettingManager().GetAppSettingsDetails(userId);

            // When GetAssigEng returns any employee, the first one becomes the assigned engineer
            // and the field is disabled so it cannot be picked.
            List<Employee> lstAssngEngg = new WorkOrderManager().GetAssigEng(userId);

            if (lstAssngEngg != null && lstAssngEngg.Count > 0)
            {
                txtAssngEng.Enabled = false;
                ((TextView)txtAssngEng).Text = lstAssngEngg[0].EmployeeName;
                assng_eng_emp_id = lstAssngEngg[0].EmployeeId;
            }

            objGetAppSetting = new SettingManager().GetAppSettingsDetails(userId);
            // Required-field checking stays off when no settings are found for the user.
            if (objGetAppSetting != null)
                ISEnableWoRequiredFields = objGetAppSetting.ISEnableWoRequiredFields;

            Areas area = new SettingManager().GetSelectedArea();

            txtServiceAreaName.Text = area.AreaName;

            // Failure work order path: the form is filled from vmCreateWO, procedure and specialty
            // are reset to "NONE" and 0, and the work order type and procedure fields are
            // disabled. Any exception here is logged and leaves the form partly filled.
            if (vmCreateWO != null)
            {
                try
                {
                    // Makes ShowPoupuAndNavigateToWOList show a toast instead of the success
                    // dialog after a save.
                    isFailureWO = true;
                    ((TextView)etAction).Text = vmCreateWO.Action;
                    // An assigned engineer id of 0 means none, and the one from GetAssigEng above
                    // is kept.
                    if (vmCreateWO.AssignedEnggId != 0)
                    {
                        txtAssngEng.Enabled = false;
                        ((TextView)txtAssngEng).Text = vmCreateWO.AssignedEngg;
                        assng_eng_emp_id = vmCreateWO.AssignedEnggId;
                    }

                    EquipmentType eqtype = new WorkOrderManager().GetEquipementType(vmCreateWO.EquipmentId);

                    txtEquipmentType.Text = eqtype.Description;

                    txtControlNo.Text = vmCreateWO.ControlNumber;
                    ((TextView)txtDepartment).Text = vmCreateWO.Department;
                    dept_costcenId = vmCreateWO.DepartmentId;

                    var dueDate = vmCreateWO.DueDate;

                    // DateTime.MinValue means the model has no due date, so the default shown by
                    // SetNoneValue stays. Otherwise the model date is shown; a model value whose
                    // long time text is "00:00:00" takes the date from the model and the time of
                    // day from the current duedate. For example, the 5th at 00:00:00 with a
                    // default of 14:30 gives the 5th at 14:30.
                    if (vmCreateWO.DueDate == DateTime.MinValue)
                    {
                        ((TextView)etDueDate).Text = duedate.ToString(Constants.DATE_FORMAT);
                    }
                    else
                    {
                        ((TextView)etDueDate).Text = vmCreateWO.DueDate.ToString(Constants.DATE_FORMAT);
                        duedate = vmCreateWO.DueDate.ToLongTimeString().Equals("00:00:00") ? vmCreateWO.DueDate.Date + duedate.TimeOfDay : vmCreateWO.DueDate;
                    }

                    string dueTime = vmCreateWO.DueDate.ToLongTimeString();

                    // A missing due date also renders as "00:00:00", so in both that case and the
                    // midnight case the time box shows the time held in duedate.
                    if (dueTime.Equals("00:00:00"))
                    {
                        ((TextView)etDueTime).Text = duedate.ToString(Constants.TIME_FORMAT);
                    }
                    else
                    {
                        ((TextView)etDueTime).Text = vmCreateWO.DueDate.ToString(Constants.TIME_FORMAT);
                    }

                    ((TextView)etHours).Text = vmCreateWO.Hours;

                    isAvg = vmCreateWO.IsAverage;

                    var issueDate = vmCreateWO.IssueDate;

                    // Same rule as the due date: a missing issue date keeps the default, and a
                    // midnight value takes its time of day from the current issuedate.
                    if (vmCreateWO.IssueDate == DateTime.MinValue)
                    {
                        ((TextView)etIssueDate).Text = issuedate.ToString(Constants.DATE_FORMAT);
                    }
                    else
                    {
                        ((TextView)etIssueDate).Text = vmCreateWO.IssueDate.ToString(Constants.DATE_FORMAT);
                        issuedate = vmCreateWO.IssueDate.ToLongTimeString().Equals("00:00:00") ? vmCreateWO.IssueDate.Date + issuedate.TimeOfDay : vmCreateWO.IssueDate;
                    }

                    string issueTime = vmCreateWO.IssueDate.ToLongTimeString();

                    if (issueTime.Equals("00:00:00"))
                    {
                        ((TextView)etIssueTime).Text = issuedate.ToString(Constants.TIME_FORMAT);
                    }
                    else
                    {
                        ((TextView)etIssueTime).Text = vmCreateWO.IssueDate.ToString(Constants.TIME_FORMAT);
                    }
                    ((TextView)etLabourLum).Text = vmCreateWO.LabourLumSum;
                    ((TextView)txtLocation).Text = vmCreateWO.Location;
                    locationId = vmCreateWO.LocationId;
                    ((TextView)txtPriority).Text = vmCreateWO.Priority;
                    woprior_id = vmCreateWO.PriorityId;
                    proc_id = 0;
                    ((TextView)txtProc).Text = "NONE";
                    ((TextView)etRequest).Text = String.Empty;
                    ((TextView)etRequest).Text = vmCreateWO.Request;
                    speciality_id = 0;
                    ((TextView)txtSpeciality).Text = "NONE";

                    wo_status_id = vmCreateWO.StatusId;
                    ((TextView)txtStatus).Text = vmCreateWO.Status;
                    isAvg = vmCreateWO.IsAverage;

                    var statusDate = vmCreateWO.StatusDate;

                    // A missing status date shows the issue date and time in the status boxes
                    // while statusdate keeps its default; a midnight status date takes its time of
                    // day from issuedate, not from statusdate.
                    if (vmCreateWO.StatusDate == DateTime.MinValue)
                    {
                        ((TextView)etStatusDate).Text = issuedate.ToString(Constants.DATE_FORMAT);
                    }
                    else
                    {
                        ((TextView)etStatusDate).Text = vmCreateWO.StatusDate.ToString(Constants.DATE_FORMAT);
                        statusdate = vmCreateWO.StatusDate.ToLongTimeString().Equals("00:00:00") ? vmCreateWO.StatusDate.Date + issuedate.TimeOfDay : vmCreateWO.StatusDate;
                    }

                    string statusTime = vmCreateWO.StatusDate.ToLongTimeString();

                    if (statusTime.Equals("00:00:00"))
                    {
                        ((TextView)etStatusTime).Text = issuedate.ToString(Constants.TIME_FORMAT);
                    }
                    else
                    {
                        ((TextView)etStatusTime).Text = vmCreateWO.StatusDate.ToString(Constants.TIME_FORMAT);
                    }

                    ((TextView)etStartDate).Text = startdate.ToString(Constants.DATE_FORMAT);
                    ((TextView)etStartTime).Text = startdate.ToString(Constants.TIME_FORMAT);
                    ((TextView)txtFailureCode).Text = vmCreateWO.SubCode;
                    failure_subcode_id = vmCreateWO.SubCodeId;
                    categoryId = vmCreateWO.CategoryId;
                    ((TextView)txtWOCode).Text = vmCreateWO.WOCode;
                    wo_code_id = vmCreateWO.WOCodeId;
                    ((TextView)txtWOType).Text = vmCreateWO.WOType;
                    wotype_id = vmCreateWO.WOTypeId;
                    control_id = vmCreateWO.EquipmentId;
                    txtControlNo.Text = vmCreateWO.ControlNumber;

                    // The child work order id replaces work_order_no, so the save sends the child
                    // id; it is shown with the same leading '-' rule as above.
                    var chileWoId = vmCreateWO.ChildWorkOrderId;

                    string newFRWONo = Convert.ToString(chileWoId).Contains('-') ? Convert.ToString(chileWoId).Substring(1, Convert.ToString(chileWoId).Length - 1) : Convert.ToString(chileWoId);

                    txtWoNo.Text = newFRWONo;

                    work_order_no = vmCreateWO.ChildWorkOrderId;

                    txtWOType.Enabled = false;
                    txtProc.Enabled = false;

                }
                catch (System.Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }

            }

            else
            {

                // New work order path: the equipment type comes from control_id. When a type is
                // found, a matching equipment record found by control number replaces locationId
                // with the equipment's location.
                OM = new WorkOrderManager();
                EquipmentType equipType = OM.GetEquipementType(control_id);

                if (equipType != null)
                {

                    ((TextView)txtEquipmentType).Text = equipType.Description;
                    VMEquipment equipmentDetails = new EquipmentManager().GetEquipmentByControlno(strControl);
                    
                    if (equipmentDetails != null)
                    {
                        locationId = equipmentDetails.LocationId;                     
                    }
                }

                EquipmentManager em = new EquipmentManager();

                // Fills the read-only equipment details. The old-location box takes the
                // equipment's location unless an equipment location update was restored, and it
                // turns red when the chosen location differs from the equipment's.
                VMEquipment equipDetail = em.GetEquipmentData(control_id);

                if (equipDetail != null)
                {
                    if(!isEQLocationUpdate)
                    {
                        ((TextView)txtOldLocation).Text = equipDetail.LocationValue;
                        ((TextView)txtOldLocation).Tag = equipDetail.LocationId;
                        oldLocationId = equipDetail.LocationId;
                    }
                    ((TextView)txtDepartment).Text = equipDetail.DepartmentValue;
                    ((TextView)txtDepartment).Tag = equipDetail.DepartmentId;
                    dept_costcenId = equipDetail.DepartmentId;
                    txtAssetNo.Text = equipDetail.AssetId;
                    txtSerialNo.Text = equipDetail.SerialId;
                    txtOwnershipValue.Text = equipDetail.OwnershipValue;
                    txtManufacturerValue.Text = equipDetail.ManufacturerValue;
                    txtCustodianValue.Text = equipDetail.CustodianValue;
                    txtLastInspectionDateValue.Text = equipDetail.LastInspectionDateValue;
                    txtModel.Text = equipDetail.ModelValue;

                    if (locationId != oldLocationId)
                        ((EditText)txtOldLocation).SetBackgroundColor(Color.Red);

                }
            }

            
            return view;
        }

        /// <summary>
        /// Wires every picker, date and time button, text watcher, checkbox and save control to its
        /// handler. It runs once per created view, on freshly found views, so handlers are not
        /// stacked on the same view.
        /// </summary>
        private void ClickEvents()
        {
            
            ((TextView)txtDepartment).Click += EtDepartment_Click;
            ((TextView)txtWOType).Click += TxtWOType_Click;
            ((TextView)txtPriority).Click += TxtPriority_Click;
            ((TextView)txtAssngEng).Click += TxtAssngEng_Click;
            ((TextView)txtSpeciality).Click += TxtSpeciality_Click;
            ((TextView)txtFailureCode).Click += TxtFailureCode_Click;
            ((TextView)txtStatus).Click += TxtStatus_Click;
            btnLocationclick.Click += BtnLocationClick_Click;
            ((TextView)txtWOCode).Click += TxtWOCode_Click;
            ((TextView)txtProc).Click += TxtProc_Click;
            btnDueDate.Click += BtnDueDate_Click;
            btnDueTime.Click += BtnDueTime_Click;
            btnIssueDate.Click += BtnIssueDate_Click;
            btnIssueTime.Click += BtnIssueTime_Click;
            btnStatusDate.Click += BtnStatusDate_Click;
            btnStatusTime.Click += BtnStatusTime_Click;
            btnLaborStartDate.Click += BtnLaborStartDate_Click;
            btnLaborStartTime.Click += BtnLaborStartTime_Click;
            btnStartDate.Click += BtnStartDate_Click;
            btnStartTime.Click += BtnStartTime_Click;
            // These watchers only set isFormChanged; text set by code after this point, as in
            // fetchDetails or the failure work order branch, sets the flag too.
            etLabourLum.TextChanged += EtLabourLum_TextChanged;
            etHours.TextChanged += EtHours_TextChanged;
            etRequest.TextChanged += EtRequest_TextChanged;
            etAction.TextChanged += EtAction_TextChanged;
            // All six checkboxes share one handler, which re-reads every box on each tap.
            checkAsset.Click += CheckBoxClick;
            checkSerial.Click += CheckBoxClick;
            checkModel.Click += CheckBoxClick;
            checkEqtype.Click += CheckBoxClick;
            checkManufacturer.Click += CheckBoxClick;
            checkOldLocation.Click += CheckBoxClick;
            btnSave.Click += BtnSave_Click;
            btnCancel.Click += BtnCancel_Click;
            btnbarcodeAsset.Click += BtnBarcodeAsset_Click;
            btnbarcodeSerial.Click += BtnBarcodeSerial_Click;
            etUpdateModel.Click += EtModel_Click;
            etUpdateManufacturer.Click += EtManufacturer_Click;
            etUpdateEqtype.Click += EtEQType_Click;

            ((MainActivity)Activity).CallMethod(this);

        }

        #endregion

        /// <summary>
        /// Finds every view the fragment uses in the inflated layout; the fields it does not assign
        /// stay null.
        /// </summary>
        public void InitView(View view)
        {
            txtControlNo = view.FindViewById<TextView>(Resource.Id.txtControlValue);
            txtLocation = view.FindViewById<EditText>(Resource.Id.etLocation);
            txtOldLocation = view.FindViewById<EditText>(Resource.Id.etOldLocation);
            txtDepartment = view.FindViewById<EditText>(Resource.Id.etDepartment);
            txtWOType = view.FindViewById<EditText>(Resource.Id.etWOType);
            btnLocationclick = view.FindViewById<ImageButton>(Resource.Id.btnLocation);

            txtFailureCode = view.FindViewById<EditText>(Resource.Id.etFailureCode);
            txtStatus = view.FindViewById<EditText>(Resource.Id.etStatus);
            txtPriority = view.FindViewById<EditText>(Resource.Id.etPriority);
            txtAssngEng = view.FindViewById<EditText>(Resource.Id.etAsginEng);
            txtSpeciality = view.FindViewById<EditText>(Resource.Id.etSpeciality);
            txtProc = view.FindViewById<EditText>(Resource.Id.etProcedure);

            txtWOCode = view.FindViewById<EditText>(Resource.Id.etWOCode);

            txtEquipmentType = view.FindViewById<TextView>(Resource.Id.txtEQTypeValue);
            txtAssetNo = view.FindViewById<TextView>(Resource.Id.txtAssetNoValue);
            txtSerialNo = view.FindViewById<TextView>(Resource.Id.txtSerialNo);
            txtModel = view.FindViewById<TextView>(Resource.Id.txtModelValue);
            txtOwnershipValue = view.FindViewById<TextView>(Resource.Id.txtOwnershipValue);
            txtCustodianValue = view.FindViewById<TextView>(Resource.Id.txtCustodianValue);
            txtManufacturerValue = view.FindViewById<TextView>(Resource.Id.txtManufacturerValue);
            txtLastInspectionDateValue = view.FindViewById<TextView>(Resource.Id.txtLastinspectionValue);

            txtLaborEng = view.FindViewById<EditText>(Resource.Id.etLaborEngg);

            txtServiceAreaName = view.FindViewById<TextView>(Resource.Id.txtServiceAreaValue);
            txtHospitalName = view.FindViewById<TextView>(Resource.Id.txtHospitalValue);
            txtLOS = view.FindViewById<TextView>(Resource.Id.txtLosValue);

            txtWoNo = view.FindViewById<TextView>(Resource.Id.txtWorkOrderNoValue);

            lblDepartnment_Req = view.FindViewById<TextView>(Resource.Id.lblDepartnment_Req);
            lblLocation_Req = view.FindViewById<TextView>(Resource.Id.lblLocation_Req);
            lblOldLocation_Req = view.FindViewById<TextView>(Resource.Id.lblOldLocation_Req);
            lblPriority_Req = view.FindViewById<TextView>(Resource.Id.lblPriority_Req);
            lblWOType_Req = view.FindViewById<TextView>(Resource.Id.lblWOType_Req);
            lblIssueDate_Req = view.FindViewById<TextView>(Resource.Id.lblIssueDate_Req);
            lblAssgn_Req = view.FindViewById<TextView>(Resource.Id.lblAssgn_Req);
            lblSpeciality_Req = view.FindViewById<TextView>(Resource.Id.lblSpeciality_Req);
            lblStatus_Req = view.FindViewById<TextView>(Resource.Id.lblStatus_Req);
            lblDueDate_Req = view.FindViewById<TextView>(Resource.Id.lblDueDate_Req);
            lblProceudre_Req = view.FindViewById<TextView>(Resource.Id.lblProceudre_Req);
            lblRequest_Req = view.FindViewById<TextView>(Resource.Id.lblRequest_Req);
            lblAction_Req = view.FindViewById<TextView>(Resource.Id.lblAction_Req);
            lblHour_Req = view.FindViewById<TextView>(Resource.Id.lblHour_Req);
            lblStartDate_Req = view.FindViewById<TextView>(Resource.Id.lblStartDate_Req);
            lblLabor_Req = view.FindViewById<TextView>(Resource.Id.lblLabor_Req);
            lblWoCode_Req = view.FindViewById<TextView>(Resource.Id.lblWoCode_Req);
            lblFailure_Req = view.FindViewById<TextView>(Resource.Id.lblFailure_Req);

            lblProceudre = view.FindViewById<TextView>(Resource.Id.lblProcedure);
            lblWoCode = view.FindViewById<TextView>(Resource.Id.lblWoCode);
            lblStartDate = view.FindViewById<TextView>(Resource.Id.lblStartDate);

            lblControl = view.FindViewById<TextView>(Resource.Id.lblControl);
            lblDepartnment = view.FindViewById<TextView>(Resource.Id.lblDepartnment);
            lblLocation = view.FindViewById<TextView>(Resource.Id.lblLocation);
            lblOldLocation = view.FindViewById<TextView>(Resource.Id.lblOldLocation);
            lblPriority = view.FindViewById<TextView>(Resource.Id.lblPriority);
            lblWOType = view.FindViewById<TextView>(Resource.Id.lblWOType);
            lblIssueDate = view.FindViewById<TextView>(Resource.Id.lblIssue_Date);
            lblAssgn = view.FindViewById<TextView>(Resource.Id.lblAssgn);
            lblSpeciality = view.FindViewById<TextView>(Resource.Id.lblSpeciality);
            lblStatus = view.FindViewById<TextView>(Resource.Id.lblStatus);
            lblStatusDate = view.FindViewById<TextView>(Resource.Id.lblStatusDate);
            lblProceudre = view.FindViewById<TextView>(Resource.Id.lblProcedure);
            lblRequest = view.FindViewById<TextView>(Resource.Id.lblRequest);
            lblAction = view.FindViewById<TextView>(Resource.Id.lblAction);
            lblHour = view.FindViewById<TextView>(Resource.Id.lblHour);
            lblStartDate = view.FindViewById<TextView>(Resource.Id.lblStartDate);
            lblLabor = view.FindViewById<TextView>(Resource.Id.lblLabor);
            lblWoCode = view.FindViewById<TextView>(Resource.Id.lblWoCode);
            lblFailure = view.FindViewById<TextView>(Resource.Id.lblFailure);

            lblDueDate = view.FindViewById<TextView>(Resource.Id.lblDueDate);
            lblLaborStartDate = view.FindViewById<TextView>(Resource.Id.lblLaborStartDate);

            lblRequest = view.FindViewById<TextView>(Resource.Id.lblRequest);
            lblAction = view.FindViewById<TextView>(Resource.Id.lblAction);
            lblIssueDate = view.FindViewById<TextView>(Resource.Id.lblIssue_Date);

            lblIssueDate_Req = view.FindViewById<TextView>(Resource.Id.lblIssueDate_Req);
            lblDepartnment_Req = view.FindViewById<TextView>(Resource.Id.lblDepartnment_Req);
            lblPriority_Req = view.FindViewById<TextView>(Resource.Id.lblPriority_Req);
            lblWOType_Req = view.FindViewById<TextView>(Resource.Id.lblWOType_Req);
            lblIssueDate_Req = view.FindViewById<TextView>(Resource.Id.lblIssueDate_Req);
            lblAssgn_Req = view.FindViewById<TextView>(Resource.Id.lblAssgn_Req);
            lblSpeciality_Req = view.FindViewById<TextView>(Resource.Id.lblSpeciality_Req);
            lblStatus_Req = view.FindViewById<TextView>(Resource.Id.lblStatus_Req);
            lblDueDate_Req = view.FindViewById<TextView>(Resource.Id.lblDueDate_Req);
            lblLaborStartDate_Req = view.FindViewById<TextView>(Resource.Id.lblLaborStartDate_Req);
            lblProceudre_Req = view.FindViewById<TextView>(Resource.Id.lblProceudre_Req);
            lblRequest_Req = view.FindViewById<TextView>(Resource.Id.lblRequest_Req);
            lblAction_Req = view.FindViewById<TextView>(Resource.Id.lblAction_Req);
            lblHour_Req = view.FindViewById<TextView>(Resource.Id.lblHour_Req);
            lblStartDate_Req = view.FindViewById<TextView>(Resource.Id.lblStartDate_Req);
            lblWoCode_Req = view.FindViewById<TextView>(Resource.Id.lblWoCode_Req);
            lblFailure_Req = view.FindViewById<TextView>(Resource.Id.lblFailure_Req);
            lblWoCode_Req = view.FindViewById<TextView>(Resource.Id.lblWoCode_Req);

            lblStatusDate_Req = view.FindViewById<TextView>(Resource.Id.lblStatusDate_Req);
            lblStartDate_Req = view.FindViewById<TextView>(Resource.Id.lblStartDate_Req);

            lblRequest_Req = view.FindViewById<TextView>(Resource.Id.lblRequest_Req);
            lblAction_Req = view.FindViewById<TextView>(Resource.Id.lblAction_Req);

            etStatusDate = view.FindViewById<EditText>(Resource.Id.etStatusDate);
            etStatusTime = view.FindViewById<EditText>(Resource.Id.etStatusTime);
            etDueDate = view.FindViewById<EditText>(Resource.Id.etDueDate);
            etLaborStartDate = view.FindViewById<EditText>(Resource.Id.etLaborStartDate);
            etStartTime = view.FindViewById<EditText>(Resource.Id.etStartTime);
            etDueTime = view.FindViewById<EditText>(Resource.Id.etDueTime);
            etIssueDate = view.FindViewById<EditText>(Resource.Id.etIssueDate);
            etIssueTime = view.FindViewById<EditText>(Resource.Id.etIssueTime);
            etLaborStartTime = view.FindViewById<EditText>(Resource.Id.etLaborStartTime);
            etLabourLum = view.FindViewById<EditText>(Resource.Id.etLabourLum);
            etHours = view.FindViewById<EditText>(Resource.Id.etHours);
            etStartDate = view.FindViewById<EditText>(Resource.Id.etStartDate);
            etRequest = view.FindViewById<EditText>(Resource.Id.etRequest);
            etAction = view.FindViewById<EditText>(Resource.Id.etAction);

            btnDueDate = view.FindViewById<ImageButton>(Resource.Id.btnDueDate);
            btnLaborStartDate = view.FindViewById<ImageButton>(Resource.Id.btnLabourStartDate);
            btnLaborStartTime = view.FindViewById<ImageButton>(Resource.Id.btnLabourStartTime);
            btnStartDate = view.FindViewById<ImageButton>(Resource.Id.btnStartDate);
            btnStartTime = view.FindViewById<ImageButton>(Resource.Id.btnStartTime);
            btnDueTime = view.FindViewById<ImageButton>(Resource.Id.btnDueTime);
            btnIssueDate = view.FindViewById<ImageButton>(Resource.Id.btnIssueDate);
            btnIssueTime = view.FindViewById<ImageButton>(Resource.Id.btnIssueTime);
            btnStatusDate = view.FindViewById<ImageButton>(Resource.Id.btnStatusDate);
            btnStatusTime = view.FindViewById<ImageButton>(Resource.Id.btnStatusTime);
            btnbarcodeAsset = view.FindViewById<ImageButton>(Resource.Id.btnbarcodeAssetNo);
            btnbarcodeSerial = view.FindViewById<ImageButton>(Resource.Id.btnbarcodeSerialNo);

            DueDateLayout = view.FindViewById<RelativeLayout>(Resource.Id.DueDateLayout);
            LaborStartDateLayout = view.FindViewById<RelativeLayout>(Resource.Id.LaborStartDateLayout);

            UpdatedAssetNoLayout = view.FindViewById<LinearLayout>(Resource.Id.UpdatedAssetNoLayout);
            UpdatedSerialNoLayout = view.FindViewById<LinearLayout>(Resource.Id.UpdatedSerialNoLayout);
            etUpdateModel = view.FindViewById<EditText>(Resource.Id.etUpdateModel);
            etUpdateEqtype = view.FindViewById<EditText>(Resource.Id.etUpdateEqtype);
            etUpdateManufacturer = view.FindViewById<EditText>(Resource.Id.etUpdateManufacturer);
            etUpdateAsset = view.FindViewById<EditText>(Resource.Id.etUpdateAsset);
            etUpdateSerial = view.FindViewById<EditText>(Resource.Id.etUpdateSerial);
            checkAsset = view.FindViewById<CheckBox>(Resource.Id.checkAsset);
            checkSerial = view.FindViewById<CheckBox>(Resource.Id.checkSerial);
            checkModel = view.FindViewById<CheckBox>(Resource.Id.checkModel);
            checkEqtype = view.FindViewById<CheckBox>(Resource.Id.checkEqtype);
            checkManufacturer = view.FindViewById<CheckBox>(Resource.Id.checkManufacturer);
            checkOldLocation = view.FindViewById<CheckBox>(Resource.Id.checkOldlocation);

            btnSave = view.FindViewById<ImageButton>(Resource.Id.btnSave);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancel);
            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);

            etHours.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });
            etLabourLum.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });

        }

        #region ALERT DIALOG

        /// <summary>
        /// Shows an OK-only alert whose action string is passed in the bundle; the target fragment
        /// lets the dialog call back into this one, and onYes does nothing for VALIDATION.
        /// </summary>
        private void ShowAlertMessage(string msg, string action)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, action);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialog = new CustomAlertDialogFragment();
            customAlertDialog.Arguments = bundle;
            customAlertDialog.SetTargetFragment(this, 1);
            customAlertDialog.Show(transaction, "custom_dilog_fragment");
        }

        #endregion

        /// <summary>
        /// Hides the due date row when the user's settings turn ISLShowDueDate off; with no
        /// settings found the row stays visible.
        /// </summary>
        private void SettingVisilibility() {
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            objGetAppSetting = new SettingManager().GetAppSettingsDetails(empID);
            if(objGetAppSetting !=null && !objGetAppSetting.ISLShowDueDate)
            {
                DueDateLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Takes the result of the location dialog: the text and id change, and the room text is
        /// added to the end of the action box with no separator. For example, action "Checked" and
        /// room "12B" give "Checked12B"; each call adds the room again.
        /// </summary>
        public void UpdateLocation(int id, string desc, string roomdesc)
        {
            ((TextView)txtLocation).Text = desc;
            Roomdesc = roomdesc;
            locationId = id;
            etAction.Text += roomdesc;
        }

        /// <summary>
        /// "NONE" marks a picker with no choice; CheckDynamicValidated treats it like an empty box,
        /// so a required picker left at "NONE" fails validation.
        /// </summary>
        private void SetNoneValue()
        {
            ((TextView)txtDepartment).Text = "NONE";
            ((TextView)txtLocation).Text = "NONE";
            ((TextView)txtPriority).Text = "NONE";
            ((TextView)txtWOType).Text = "NONE";
            ((TextView)txtAssngEng).Text = "NONE";
            ((TextView)txtSpeciality).Text = "NONE";
            ((TextView)txtFailureCode).Text = "NONE";
            ((TextView)txtStatus).Text = "NONE";
            ((TextView)txtWOCode).Text = "NONE";
            ((TextView)txtWOType).Text = "NONE";

            var dateVlaue = DateTime.Now.ToString(Constants.DATE_FORMAT);
            var timeVlaue = DateTime.Now.ToString(Constants.TIME_FORMAT);

            ((TextView)etStatusDate).Text = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
            ((TextView)etStatusTime).Text = DateTime.Now.ToString(Constants.TIME_FORMAT);
            ((TextView)etIssueDate).Text = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
            ((TextView)etIssueTime).Text = DateTime.Now.ToString(Constants.TIME_FORMAT);

            // All three dates are built from the same date and time strings, so they start equal.
            duedate = AppConstants.GetDateFromString(dateVlaue, timeVlaue);
            statusdate = AppConstants.GetDateFromString(dateVlaue, timeVlaue);
            issuedate = AppConstants.GetDateFromString(dateVlaue, timeVlaue);
        }

        #region CLICK EVENTS
        /// <summary>
        /// Each picker handler sets the field key and SINGLE selection, then opens the dropdown
        /// dialog; the choice comes back to updateResult with the same key.
        /// </summary>
        private void EtDepartment_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.DEPARTMENT;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

        private void TxtWOType_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.WOTYPE;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

        private void TxtStatus_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.STATUS;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

        private void TxtFailureCode_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.FAILURE;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

     
        private void TxtAssngEng_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.ASSNG_ENG;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

        private void TxtPriority_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.PRIORITY;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

       
        /// <summary>
        /// Opens the location dialog for the selected area with the current location id and room
        /// text, and it cannot be dismissed by tapping outside; UpdateLocation takes the picked id,
        /// description and room.
        /// </summary>
        private void BtnLocationClick_Click(object sender, EventArgs e)
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();

            Areas selArea = new SettingManager().GetSelectedArea();

            LocationDialogFragment locationDialogFragment = new LocationDialogFragment(selArea.Id,locationId,Roomdesc);

            Bundle bundle = new Bundle();
            locationDialogFragment.Arguments = bundle;
            locationDialogFragment.SetTargetFragment(this, 1);
            locationDialogFragment.Cancelable = false;
            locationDialogFragment.Show(transaction, "Location_View");

        }


        private void TxtSpeciality_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.SPECIALITY;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

        private void TxtWOCode_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.WO_CODE;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }


        private void TxtProc_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.PROC;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }

        /// <summary>
        /// Keeps the date part of duedate and puts in the picked time. For example, the 5th at
        /// 08:00 with 15:45 picked becomes the 5th at 15:45, and the time box shows 15:45.
        /// </summary>
        private void BtnDueTime_Click(object sender, EventArgs e)
        {

            TimePickerDialogFragment ntFragment = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
            {

                TimeSpan timeSpan = new TimeSpan(time.Hour, time.Minute, time.Second);
                duedate = duedate.Date + timeSpan;

                ((TextView)etDueTime).Text = time.ToString(Constants.TIME_FORMAT);
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);

        }

        /// <summary>
        /// Replaces the whole duedate with the picker's value and updates only the date box, so the
        /// time box can show a time that differs from the one held in duedate.
        /// </summary>
        private void BtnDueDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment ntFragment = DatePickerFragment.NewInstance(delegate (DateTime time)
           {
               ((TextView)etDueDate).Text = time.Date.ToString(Constants.DATE_FORMAT);
               duedate = time;
               isFormChanged = true;
           });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Same rule as the due time: the issue date is kept and only the time of day changes.
        /// </summary>
        private void BtnIssueTime_Click(object sender, EventArgs e)
        {

            TimePickerDialogFragment ntFragment = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
            {

                TimeSpan timeSpan = new TimeSpan(time.Hour, time.Minute, time.Second);
                issuedate = issuedate.Date + timeSpan;

                ((TextView)etIssueTime).Text = time.ToString(Constants.TIME_FORMAT);
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);

        }

        /// <summary>
        /// Same rule as the due date: the whole issuedate is replaced and only the date box
        /// changes.
        /// </summary>
        private void BtnIssueDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment ntFragment = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                ((TextView)etIssueDate).Text = time.Date.ToString(Constants.DATE_FORMAT);
                issuedate = time;
                isFormChanged = true;

            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Keeps the date part of statusdate and puts in the picked time.
        /// </summary>
        private void BtnStatusTime_Click(object sender, EventArgs e)
        {

            TimePickerDialogFragment ntFragment = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
            {

                TimeSpan timeSpan = new TimeSpan(time.Hour, time.Minute, time.Second);
                statusdate = statusdate.Date + timeSpan;

                ((TextView)etStatusTime).Text = time.ToString(Constants.TIME_FORMAT);
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);

        }

        /// <summary>
        /// Replaces the whole statusdate with the picker's value.
        /// </summary>
        private void BtnStatusDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment ntFragment = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                ((TextView)etStatusDate).Text = time.Date.ToString(Constants.DATE_FORMAT);
                statusdate = time;
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }
        /// <summary>
        /// Keeps the date part of laborstartdate and puts in the picked time; laborstartdate is
        /// sent in the request as LaborStatDate.
        /// </summary>
        private void BtnLaborStartTime_Click(object sender, EventArgs e)
        {
            TimePickerDialogFragment ntFragment = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
            {
                TimeSpan timeSpan = new TimeSpan(time.Hour, time.Minute, time.Second);
                laborstartdate = laborstartdate.Date + timeSpan;

                ((TextView)etLaborStartTime).Text = time.ToString(Constants.TIME_FORMAT);
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }
        /// <summary>
        /// Replaces the whole laborstartdate with the picker's value.
        /// </summary>
        private void BtnLaborStartDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment ntFragment = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                ((TextView)etLaborStartDate).Text = time.Date.ToString(Constants.DATE_FORMAT);
                laborstartdate = time;
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }
        /// <summary>
        /// Keeps the date part of startdate and puts in the picked time.
        /// </summary>
        private void BtnStartTime_Click(object sender, EventArgs e)
        {

            TimePickerDialogFragment ntFragment = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
            {

                TimeSpan timeSpan = new TimeSpan(time.Hour, time.Minute, time.Second);
                startdate = startdate.Date + timeSpan;

                ((TextView)etStartTime).Text = time.ToString(Constants.TIME_FORMAT);
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Replaces the whole startdate with the picker's value.
        /// </summary>
        private void BtnStartDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment ntFragment = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                ((TextView)etStartDate).Text = time.Date.ToString(Constants.DATE_FORMAT);
                startdate = time;
                isFormChanged = true;
            });
            ntFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }

        #endregion

        #region EDIT TEXT LISTNERS

        /// <summary>
        /// Any edit to the labour lump sum counts as a change for backPressed.
        /// </summary>
        private void EtLabourLum_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            isFormChanged = true;
        }

        private void EtHours_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            isFormChanged = true;
        }

        private void EtRequest_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            isFormChanged = true;
        }

        private void EtAction_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            isFormChanged = true;
        }

        

        #endregion
        private void TxtControlValue_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.CONTROL;
            strSelection = AppConstants.SINGLE;

            CallFragmentForListSelection();
        }


        /// <summary>
        /// Opens the picker for the new model; updateResult stores the chosen text in the box and
        /// the id in its Tag.
        /// </summary>
        private void EtModel_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.MODEL;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        /// <summary>
        /// Opens the picker for the new manufacturer; the id is kept in the box's Tag.
        /// </summary>
        private void EtManufacturer_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.MANUFACTURER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        /// <summary>
        /// Opens the picker for the new equipment type; the id is kept in the box's Tag.
        /// </summary>
        private void EtEQType_Click(object sender, EventArgs e)
        {
            strDropDownField = AppConstants.EQTYPE;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        /// <summary>
        /// Brings every update view and flag in line with its checkbox. Unchecking a box hides its
        /// view, clears its flag and resets its text to "NONE", so a value typed earlier is lost.
        /// </summary>
        private void CheckBoxClick(object sender, EventArgs e)
        {
            if (checkAsset.Checked)
            {
                UpdatedAssetNoLayout.Visibility = ViewStates.Visible;
                isUpdatedAssetNo = true;
            }
            else
            {
                UpdatedAssetNoLayout.Visibility = ViewStates.Gone;
                isUpdatedAssetNo = false;
                etUpdateAsset.Text = "NONE";
            }
            if (checkSerial.Checked)
            {
                UpdatedSerialNoLayout.Visibility = ViewStates.Visible;
                isUpdatedSerialNo = true;
            }
            else
            {
                UpdatedSerialNoLayout.Visibility = ViewStates.Gone;
                isUpdatedSerialNo = false;
                etUpdateSerial.Text = "NONE";
            }
            if (checkModel.Checked)
            {
                etUpdateModel.Visibility = ViewStates.Visible;
                isUpdatedModel = true;
            }
            else
            {
                etUpdateModel.Visibility = ViewStates.Gone;
                isUpdatedModel = false;
                etUpdateModel.Text = "NONE";
            }
            if (checkManufacturer.Checked)
            {
                etUpdateManufacturer.Visibility = ViewStates.Visible;
                isUpdatedManufacturer = true;
            }
            else
            {
                etUpdateManufacturer.Visibility = ViewStates.Gone;
                isUpdatedManufacturer = false;
                etUpdateManufacturer.Text = "NONE";
            }
            if (checkEqtype.Checked)
            {
                etUpdateEqtype.Visibility = ViewStates.Visible;
                isUpdatedEQType = true;
            }
            else
            {
                etUpdateEqtype.Visibility = ViewStates.Gone;
                isUpdatedEQType = false;
                etUpdateEqtype.Text = "NONE";
            }
            // Checked: the equipment's location is to be changed to the current location, so the
            // old-location box and id take the current location.
            if (checkOldLocation.Checked)
            {
                isEQLocationUpdate = true;
                ((TextView)txtOldLocation).Text = ((TextView)txtLocation).Text;
                oldLocationId = locationId;
                if (locationId != oldLocationId)
                    ((EditText)txtOldLocation).SetBackgroundColor(Color.Red);
                else
                    ((EditText)txtOldLocation).SetBackgroundColor(Color.White);
            }
            else
            {
                // Unchecked: the old-location box and id are reloaded from the equipment record,
                // and the box turns red when the chosen location differs, white otherwise.
                isEQLocationUpdate = false;
                EquipmentManager em = new EquipmentManager();

                VMEquipment equipDetail = em.GetEquipmentData(control_id);

                if (equipDetail != null)
                {
                    ((TextView)txtOldLocation).Text = equipDetail.LocationValue;
                    ((TextView)txtOldLocation).Tag = equipDetail.LocationId;
                    oldLocationId = equipDetail.LocationId;

                    if (locationId != oldLocationId)
                        ((EditText)txtOldLocation).SetBackgroundColor(Color.Red);
                    else
                        ((EditText)txtOldLocation).SetBackgroundColor(Color.White);

                }
            }
        }

        /// <summary>
        /// Without a CLOSED status, this saves straight away. With CLOSED and signatures enabled,
        /// it sets tempStatus and tempStatusId and opens the signature dialog. Saving then
        /// continues through GetSignatureData. With CLOSED and signatures off, it starts a quick
        /// save. Nothing is saved here when the app settings are null.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The status text must be exactly "CLOSED" after trimming; once isCloseSelected is
                // true this method never clears it, only updateResult does.
                if (((TextView)txtStatus).Text.Trim().Equals("CLOSED"))
                {
                    isCloseSelected = true;
                }
                if (isCloseSelected)
                {
                    // With no app settings found, a CLOSED save does nothing at all.
                    if (objGetAppSetting != null)
                    {
                        if (objGetAppSetting.ISLEnableSignature)
                        {
                            if (ISEnableWoRequiredFields)
                            {
                                // Required fields are recomputed before checking here, as in the
                                // branch with signatures off.
                                SetDynamicValidation();

                                if (CheckDynamicValidated())
                                {
                                    tempStatus = "CLOSED";
                                    tempStatusId = new WorkOrderManager().GetCloseStatus();
                                    // Opens the signature dialog; the save continues in
                                    // GetSignatureData after the user signs.
                                    onYes(AppConstants.WO_STATUS_COMPLETED_ACTION, string.Empty, 0);
                                }
                                else
                                {
                                    ShowAlertMessage("Please fill all the mandatory fields.", AppConstants.VALIDATION);
                                }
                            }
                            else
                            {
                                tempStatus = "CLOSED";
                                tempStatusId = new WorkOrderManager().GetCloseStatus();
                                onYes(AppConstants.WO_STATUS_COMPLETED_ACTION, string.Empty, 0);
                            }
                        }
                        else
                        {
                            if (ISEnableWoRequiredFields)
                            {
                                SetDynamicValidation();

                                if (CheckDynamicValidated())
                                {
                                    // Quick save with an empty signature; FnCreateOrderSave then
                                    // forces the close status id.
                                    strSaveActionType = AppConstants.ACTION_QUICK_SAVE;
                                    QuickSaveWorkOrder(string.Empty);
                                }
                                else
                                {
                                    ShowAlertMessage("Please fill all the mandatory fields.", AppConstants.VALIDATION);
                                }
                            }
                            else
                            {
                                // No validation here; QuickSaveWorkOrder sets the quick save
                                // action itself.
                                QuickSaveWorkOrder(string.Empty);
                            }
                            
                        }
                    }
                }
                else
                {
                    // A status other than CLOSED goes through the normal save with the chosen
                    // status id.
                    strSaveActionType = AppConstants.ACTION_SAVE;
                    
                    SaveWorkOrder();
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Sets the action type and signature before starting the thread, because SaveMethod reads
        /// both fields on that thread. The overlay blocks touches until FnCreateOrderSave hides it.
        /// </summary>
        private void QuickSaveWorkOrder(string base64Sign)
        {
            strSaveActionType = AppConstants.ACTION_QUICK_SAVE;
            this.base64sign = base64Sign;
            ShowProgressBar(true);
            saveThreadDelegate = new ThreadStart(SaveMethod);
            saveThread = new Thread(saveThreadDelegate);
            saveThread.Start();
        }

        /// <summary>
        /// Failure work orders (the argument flag or the "IsFailure" preference) go straight back
        /// to a new ControlScanFragment. Otherwise a Yes/Cancel discard prompt opens and
        /// clearDetails runs at once, before the user answers, so the preference copy is gone even
        /// if the user cancels.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            bool isFailure = AppPreferences.getInstance().GetBoolean("IsFailure");

            if (isUpdateFailureWO | isFailure)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                ControlScanFragment hf = new ControlScanFragment();
                ft.Replace(Resource.Id.fragmentContainer, hf);
                ft.Commit();
            }
            else
            {
                Bundle bundle1 = new Bundle();
                bundle1.PutString(AppConstants.ALERT_TITLE, "Do you want to discard the work order?");
                bundle1.PutString(AppConstants.ACTION, AppConstants.DISCARD_WO_ACTION);
                bundle1.PutBoolean(AppConstants.OPTION_THREE_SELECTED, false);
                bundle1.PutString(AppConstants.OPTION_ONE, "Yes");
                bundle1.PutString(AppConstants.OPTION_TWO, "Cancel");

                FragmentTransaction transaction1 = FragmentManager.BeginTransaction();
                CustomAlertDialogFragmentForMultiSelect customAlertDialog1 = new CustomAlertDialogFragmentForMultiSelect();
                customAlertDialog1.Arguments = bundle1;
                customAlertDialog1.Cancelable = false;
                customAlertDialog1.SetTargetFragment(this, 1);
                customAlertDialog1.Show(transaction1, "custom_dilog_for_multiselect");

                clearDetails();
            }
        }

        /// <summary>
        /// Saves the form to preferences before leaving for the scanner, tells the scanner activity
        /// which field the scan is for, and marks the request as coming from CREATE_WORK_ORDER.
        /// </summary>
        private void BtnBarcodeAsset_Click(object sender, EventArgs e)
        {
            storeDetails();

            Intent intent = new Intent(Android.App.Application.Context, typeof(global::TALRIVIA.Droid.TALRIVIA.Activities.BarcodeScanActivity));

            intent.PutExtra("Fragment", AppConstants.CREATE_WORK_ORDER);
            global::TALRIVIA.Droid.TALRIVIA.Activities.BarcodeScanActivity.barcodeValue(AppConstants.FIELD_ASSET_SCAN, "");
            StartActivity(intent);
        }

        /// <summary>
        /// Same as the asset scan, for the serial number field.
        /// </summary>
        private void BtnBarcodeSerial_Click(object sender, EventArgs e)
        {
            storeDetails();

            Intent intent = new Intent(Android.App.Application.Context, typeof(global::TALRIVIA.Droid.TALRIVIA.Activities.BarcodeScanActivity));

            intent.PutExtra("Fragment", AppConstants.CREATE_WORK_ORDER);
            global::TALRIVIA.Droid.TALRIVIA.Activities.BarcodeScanActivity.barcodeValue(AppConstants.FIELD_SERIAL_SCAN, "");
            StartActivity(intent);
        }

        /// <summary>
        /// With required fields enabled, the save thread starts only when every mandatory box has a
        /// value; otherwise it starts without checks.
        /// </summary>
        private void SaveWorkOrder()
        {
            if (ISEnableWoRequiredFields)
            {
                SetDynamicValidation();

                if (CheckDynamicValidated())
                {
                    ShowProgressBar(true);
                    saveThreadDelegate = new ThreadStart(SaveMethod);
                    saveThread = new Thread(saveThreadDelegate);
                    saveThread.Start();
                }
                else
                {
                    ShowAlertMessage("Please fill all the mandatory fields.", AppConstants.VALIDATION);
                }
            }
            else
            {
                ShowProgressBar(true);
                saveThreadDelegate = new ThreadStart(SaveMethod);
                saveThread = new Thread(saveThreadDelegate);
                saveThread.Start();
            }
        }

        /// <summary>
        /// Fails on the first mandatory box whose trimmed text is empty or "NONE"; an empty list
        /// passes. lstMandatoryFields must exist, so SetDynamicValidation has to run first, as it
        /// does at every call here.
        /// </summary>
        private bool CheckDynamicValidated()
        {
            var data = lstMandatoryFields.Where(x => ((TextView)x.TextField).Text.Trim().Equals(string.Empty) || ((TextView)x.TextField).Text.Trim().Equals("NONE")).FirstOrDefault();

            if (data != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The success dialog carries NONE_ACTION, so its OK reaches onYes, which loads the work
        /// order list. A failure work order shows a toast instead.
        /// </summary>
        private void ShowPoupuAndNavigateToWOList()
        {
            if (!isFailureWO)
            {
                ShowMessage("Work order created successfully.");
                FnClearFields();
            }
            else
            {
                Toast.MakeText(activity, "Navigate to update wo screen", ToastLength.Short).Show();
            }
        }
        private void FnClearFields()
        {
        }

        /// <summary>
        /// An OK-only dialog that cannot be dismissed by tapping outside; its NONE_ACTION makes
        /// onYes open the work order list.
        /// </summary>
        private void ShowMessage(string msg)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialog = new CustomAlertDialogFragment();
            customAlertDialog.Arguments = bundle;
            customAlertDialog.Cancelable = false;
            customAlertDialog.SetTargetFragment(this, 1);
            customAlertDialog.Show(transaction, "custom_dilog_fragment");
        }
        /// <summary>
        /// Sends the field key, the CREATE_WO_DETAILS source, the selection mode and the specialty
        /// Tag as CAT_KEY; Convert.ToInt32 turns a null Tag into 0.
        /// </summary>
        private void CallFragmentForListSelection()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.FIELD, strDropDownField);
            bundle.PutString(AppConstants.FRAGMENT, AppConstants.CREATE_WO_DETAILS);
            bundle.PutString(AppConstants.KEY_SELECTION, strSelection);
            bundle.PutInt(AppConstants.CAT_KEY, Convert.ToInt32(((TextView)txtSpeciality).Tag));

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment dropdownSelectionDialog = new DropdownSelectionDialogFragment();
            dropdownSelectionDialog.Arguments = bundle;
            dropdownSelectionDialog.SetTargetFragment(this, 1);
            dropdownSelectionDialog.Show(transaction, "dialog_fragment");
        }

        /// <summary>
        /// CheckStaus reloads lstFields for the current status and hides all required markers. Each
        /// enabled setting with a known field name then shows its marker and adds its box to
        /// lstMandatoryFields; unknown names are ignored. For example, an enabled "rtext" makes the
        /// request box required.
        /// </summary>
        private void SetDynamicValidation()
        {
            CheckStaus();
            lstMandatoryFields = new List<VMMandatoryFields>();

            // When settings were missing, CheckStaus leaves lstFields as it was, which may be null
            // on the first run; an empty list then gives no required fields.
            if (lstFields == null)
            {
                lstFields = new List<RequiredSettings>();
            }

            foreach (RequiredSettings item in lstFields)
            {
                if (item.IsOn)
                {
                    switch (item.FieldName)
                    {
                        case "wotype_id":
                            InsertMandatoryData(item, txtWOType, lblWOType_Req);
                            break;
                        case "duedate":
                            InsertMandatoryData(item, etDueDate, lblDueDate_Req);
                            break;
                        case "wostat_id":
                            InsertMandatoryData(item, txtStatus, lblStatus_Req);
                            break;
                        case "costcen_id":
                            InsertMandatoryData(item, txtDepartment, lblDepartnment_Req);
                            break;
                        case "locatio_id":
                            InsertMandatoryData(item, txtLocation, lblLocation_Req);
                            break;
                        case "rtext":
                            InsertMandatoryData(item, etRequest, lblRequest_Req);
                            break;
                        case "woprior_id":
                            InsertMandatoryData(item, txtPriority, lblPriority_Req);
                            break;
                        case "subcode_id":
                            InsertMandatoryData(item, txtFailureCode, lblFailure_Req);
                            break;
                        case "atext":
                            InsertMandatoryData(item, etAction, lblAction_Req);
                            break;
                        case "wocodes_id":
                            InsertMandatoryData(item, txtWOCode, lblWoCode_Req);
                            break;
                        case "mproc_id":
                            InsertMandatoryData(item, txtProc, lblProceudre_Req);
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// SetDueDisplayTime runs first so DUEDATETIME holds the current due text. An empty value
        /// becomes a single space, and the dictionary is turned into the labour string by
        /// Constants.GetLine.
        /// </summary>
        private Dictionary<string, string> GetLabourHistory()
        {

            SetDueDisplayTime();

            Dictionary<string, string> values = new Dictionary<string, string>
                {
                    { "LABORLUMPSUM", string.IsNullOrEmpty(((TextView)etLabourLum).Text.Trim()) ? " " : ((TextView)etLabourLum).Text.Trim() },
                    { "WOCODE",string.IsNullOrEmpty(((TextView)txtWOCode).Text.Trim())?" ": ((TextView)txtWOCode).Text.Trim()},
                    { "STATUS",string.IsNullOrEmpty(((TextView)txtStatus).Text.Trim())?" ": ((TextView)txtStatus).Text.Trim()},
                    { "FAILURESUBCODE",string.IsNullOrEmpty(((TextView)txtFailureCode).Text.Trim())?" ": ((TextView)txtFailureCode).Text.Trim()},
                    { "DUEDATETIME",DisplayTime},
                };


            return values;

        }

        /// <summary>
        /// Builds DisplayTime from the due boxes. Both filled gives "date time" from the boxes;
        /// both empty gives duedate's date and time; date only adds the current time; time only
        /// puts today's date first. For example, date text D, an empty time box and a current time
        /// of 14:20 give "D 14:20".
        /// </summary>
        private bool SetDueDisplayTime()
        {

            string standardDate = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
            string standardTime = DateTime.Now.ToString(Constants.TIME_FORMAT).Trim();
            string DatewithDisplayTime = ((TextView)etDueDate).Text + " " + standardTime;
            string DatewithTime = standardDate + " " + ((TextView)etDueTime).Text;
            string FirstTime = ((TextView)etDueDate).Text + " " + ((TextView)etDueTime).Text;
            if (!(string.IsNullOrEmpty(((TextView)etDueDate).Text) || string.IsNullOrEmpty(((TextView)etDueTime).Text)))
            {
                DisplayTime = FirstTime;
                return true;

            }
            else if (string.IsNullOrEmpty(((TextView)etDueDate).Text) && string.IsNullOrEmpty(((TextView)etDueTime).Text))
            {
                DisplayTime = duedate.Date.ToString(Constants.DATE_FORMAT) + " " + duedate.ToString(Constants.TIME_FORMAT);
                return true; ;

            }
            else if (!string.IsNullOrEmpty(((TextView)etDueDate).Text))
            {
                DisplayTime = DatewithDisplayTime;
                return true; ;


            }
            else if (!string.IsNullOrEmpty(((TextView)etDueTime).Text))
            {
                DisplayTime = DatewithTime;
                return true;

            }
            else
            {
                duedate = DateTime.ParseExact(DisplayTime, Constants.DATE_FORMAT + " " + Constants.TIME_FORMAT, null);

                return false;

            }
        }

        /// <summary>
        /// Runs on the save thread through SaveMethod, or directly from GetDailySignatureData. It
        /// builds the request from the id fields, dates and box text, sends it, and shows the
        /// result on the UI thread. Any exception hides the overlay and shows no message.
        /// </summary>
        private void FnCreateOrderSave(string saveType, string signBase64)
        {
            try
            {

                Dictionary<string, string> labourDetail = GetLabourHistory();

                CultureInfo provider = new CultureInfo("en-US");

                WorkOrderRequest workOrderRequest = new WorkOrderRequest
                {
                    LabourString = Constants.GetLine(labourDetail),
                    WoNo = work_order_no,
                    ControlNo = control_id,
                    DepartmentNo = dept_costcenId,
                    LocationNo = locationId,
                    PriorityNo = woprior_id,
                    WoTypeNo = wotype_id,
                    IssueDate=issuedate,
                    AssgnEngNo=assng_eng_emp_id,
                    SpecialityNo=speciality_id,
                    SubCodeNo=failure_subcode_id
                };

                // A quick save always sends the close status id, whatever status was picked, and
                // also stores it in wo_status_id.
                if (saveType == AppConstants.ACTION_QUICK_SAVE)
                {
                    wo_status_id = new WorkOrderManager().GetCloseStatus();
                }

                workOrderRequest.StatusId = wo_status_id;
                workOrderRequest.StatusDate = statusdate;
                workOrderRequest.DueDate = duedate;
                workOrderRequest.ProcedureId = proc_id;
                workOrderRequest.SignatureTimestamp = DateTime.Now;
                workOrderRequest.Hours = ((TextView)etHours).Text != string.Empty ? Convert.ToDouble(((TextView)etHours).Text) : 0;
                workOrderRequest.StartDate = startdate;
                workOrderRequest.LabourLumpSum = ((TextView)etLabourLum).Text != string.Empty ? Convert.ToDouble(((TextView)etLabourLum).Text) : 0;
                workOrderRequest.WoCodeId = wo_code_id;
                workOrderRequest.ComponentId = component_id;
                workOrderRequest.RequestComment = ((TextView)etRequest).Text;
                // The action comment always starts with the default action text; the typed action
                // follows on its own line, and a room adds a last line. For example, "Replaced
                // fuse" with room "12B" gives the default text, "\nReplaced fuse" and "\nRoom:
                // 12B".
                string room_desc = !string.IsNullOrEmpty(Roomdesc) ? "\nRoom: " + Roomdesc : string.Empty;
                workOrderRequest.ActionComment = string.IsNullOrEmpty(((TextView)etAction).Text) ? AppConstants.GetActionTextDefault() + room_desc : AppConstants.GetActionTextDefault() + "\n" + ((TextView)etAction).Text + room_desc;
                workOrderRequest.isAvg = isAvg;
                workOrderRequest.SignatureString = signBase64;

                workOrderRequest.isUpdatedAssetNo = isUpdatedAssetNo;
                workOrderRequest.isUpdatedSerialNo = isUpdatedSerialNo;
                workOrderRequest.isUpdatedModel = isUpdatedModel;
                workOrderRequest.isUpdatedEQType = isUpdatedEQType;
                workOrderRequest.isUpdatedManufacturer = isUpdatedManufacturer;
                workOrderRequest.UpdatedAssetNo = ((TextView)etUpdateAsset).Text;
                workOrderRequest.UpdatedSerialNo = ((TextView)etUpdateSerial).Text;
                workOrderRequest.UpdatedModel = ((TextView)etUpdateModel).Text;
                workOrderRequest.UpdatedEQType = ((TextView)etUpdateEqtype).Text;
                workOrderRequest.UpdatedManufacturer = ((TextView)etUpdateManufacturer).Text;
                // The (int) casts expect an int in each Tag; updateResult stores the picked id
                // there.
                workOrderRequest.UpdatedModelId = (int)etUpdateModel.Tag;
                workOrderRequest.UpdatedEQTypeId = (int)etUpdateEqtype.Tag;
                workOrderRequest.UpdatedManufacturerId = (int)etUpdateManufacturer.Tag;

                workOrderRequest.LaborEng = ((TextView)txtLaborEng).Text;
                workOrderRequest.LaborStatDate = laborstartdate;

                // The new equipment location is sent only when the old-location box was checked;
                // it takes the old-location text and id, which CheckBoxClick set to the current
                // location.
                if (isEQLocationUpdate)
                {
                    workOrderRequest.isUpdatedEQLocation = isEQLocationUpdate;
                    workOrderRequest.UpdatedEQLocationName = ((TextView)txtOldLocation).Text;
                    workOrderRequest.UpdatedEQLocationNo = oldLocationId;
                }

                WorkOrderManager OM = new WorkOrderManager();

                string status = string.Empty;

                // From the update work order screen: an existing employee work order for the child
                // id is updated as a failure work order, otherwise a new one is created.
                // vmCreateWO is set in GetIntentData whenever fragment has this value.
                if(fragment == AppConstants.UPDATE_WO_FRAG)
                {
                    var employeeWo = OM.GetEmployeeWO(vmCreateWO.ChildWorkOrderId);

                    if (employeeWo != null)
                    {
                        status = OM.UpdateFailureWO(workOrderRequest);
                    }
                    else
                    {
                        status = OM.CreateWorkOrder(workOrderRequest, shceduleFrequecyId);

                    }

                }
                else
                {

                    
                    status = OM.CreateWorkOrder(workOrderRequest, shceduleFrequecyId);
                    
                }

                // ShowProgressBar posts to the UI thread itself, so it can be called from the save
                // thread.
                ShowProgressBar(false);
                // On success the update screen is left by popping the back stack, or the success
                // dialog is shown, and the preference copy is cleared. Any other status shows an
                // error dialog and keeps the form.
                if (status == AppConstants.SUCCESS)
                {
                    if (fragment == AppConstants.UPDATE_WO_FRAG)
                    {
                        Activity.RunOnUiThread(new System.Action(() =>
                        {
                            base.FragmentManager.PopBackStackImmediate();
                        }));
                    }
                    else
                    {
                        Activity.RunOnUiThread(new System.Action(() =>
                        {
                            ShowPoupuAndNavigateToWOList();
                        }));
                    }
                    clearDetails();
                }
                else
                {
                    Activity.RunOnUiThread(new System.Action(() =>
                    {
                        ShowMessage("Unable to create work order.");
                    }));
                }
            }
            catch (System.Exception ex)
            {
                ShowProgressBar(false);
            }
        }

        /// <summary>
        /// Hides every required marker; SetDynamicValidation shows again the ones for the current
        /// required set.
        /// </summary>
        private void RemoveRequireVisibility()
        {
            lblWOType_Req.Visibility = ViewStates.Gone;
            lblDepartnment_Req.Visibility = ViewStates.Gone;
            lblLocation_Req.Visibility = ViewStates.Gone;
            lblPriority_Req.Visibility = ViewStates.Gone;
            lblIssueDate_Req.Visibility = ViewStates.Gone;
            lblAssgn_Req.Visibility = ViewStates.Gone;
            lblSpeciality_Req.Visibility = ViewStates.Gone;
            lblStatus_Req.Visibility = ViewStates.Gone;
            lblStatusDate_Req.Visibility = ViewStates.Gone;
            lblDueDate_Req.Visibility = ViewStates.Gone;
            lblProceudre_Req.Visibility = ViewStates.Gone;
            lblRequest_Req.Visibility = ViewStates.Gone;
            lblAction_Req.Visibility = ViewStates.Gone;
            lblHour_Req.Visibility = ViewStates.Gone;
            lblStartDate_Req.Visibility = ViewStates.Gone;
            lblLabor_Req.Visibility = ViewStates.Gone;
            lblWoCode_Req.Visibility = ViewStates.Gone;
            lblLaborStartDate_Req.Visibility = ViewStates.Gone;
            lblFailure_Req.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Shows the marker for one required field and adds the box, with the setting's name, to
        /// the list that CheckDynamicValidated scans.
        /// </summary>
        private void InsertMandatoryData(RequiredSettings item, EditText edtControl, TextView lblControl_Req)
        {
            lblControl_Req.Visibility = ViewStates.Visible;
            VMMandatoryFields vmMandatoryObj = new VMMandatoryFields
            {
                Caption = item.FieldName,
                IsMandatory = item.IsOn,
                TextField = edtControl
            };
            lstMandatoryFields.Add(vmMandatoryObj);
        }

        /// <summary>
        /// A label with no value in the settings gets the default text.
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defString)
        {
            label.Text = item.DynamicLabelValue != null ? item.DynamicLabelValue : defString;
        }

        /// <summary>
        /// Posts to the UI thread. Showing fades the overlay in over 100 ms and makes the window
        /// ignore touches; hiding fades it out and takes the flag off. isShowingDialog follows the
        /// state.
        /// </summary>
        public void ShowProgressBar(bool show)
        {
            try
            {
                activity.RunOnUiThread(new System.Action(() =>
                {
                    if (show)
                    {
                        isShowingDialog = true;
                        this.inAnimation = new AlphaAnimation(0f, 1f);
                        inAnimation.Duration = 100;
                        progressBarHolder.Animation = inAnimation;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        activity.Window.SetFlags(WindowManagerFlags.NotTouchable,
                            WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        this.outAnimation = new AlphaAnimation(1f, 0f);
                        outAnimation.Duration = 100;
                        progressBarHolder.Animation = outAnimation;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }

                }));
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Reads the starting values from one of three kinds of arguments: a control scan, an
        /// incoming inspection, or the update work order screen. With no arguments, the form is
        /// restored from preferences instead.
        /// </summary>
        private void GetIntentData()
        {
            bundle = Arguments;

            if (bundle != null)
            {
                fragment = Arguments.GetString("Fragment", string.Empty);
                // From a control scan: control, location, work order number, type and procedure
                // come from the arguments, and storeDetails copies the form into preferences.
                if (fragment == AppConstants.CONTROL_SCAN)
                {
                    controlNo = Arguments.GetString(AppConstants.CONTROL);
                    control_id = Arguments.GetInt(AppConstants.CONTROL_ID);
                    location = Arguments.GetString(AppConstants.LOCATION);
                    locationId = Arguments.GetInt(AppConstants.LOCATION_NO);

                    work_order_no = Arguments.GetInt(AppConstants.WO_NO, 0);
                    wotype_id = Arguments.GetInt(AppConstants.WOTYPE_ID);
                    wotype = Arguments.GetString(AppConstants.WOTYPE);
                    proc_id = Arguments.GetInt(AppConstants.PROC_ID);
                    procedure = Arguments.GetString(AppConstants.PROC);

                    storeDetails();
                }
                // The equipment screens send the control number of the saved equipment; the
                // incoming-inspection work order is created for it here, as the control scan does.
                if (Arguments.GetString(AppConstants.KEY_INCOM_INSP) == AppConstants.KEY_INCOM_INSP)
                {
                    VMEquipment equipment = new EquipmentManager().GetEquipmentByControlno(Arguments.GetString(AppConstants.KEY_BARCODE));
                    controlNo = equipment.ControlId;
                    control_id = equipment.EQInvId;
                    location = equipment.LocationValue;
                    locationId = equipment.LocationId;
                    wotype_id = new WorkOrderManager().GetIncomingInspectionId();
                    wotype = new WorkOrderManager().GetWoTypes(wotype_id).TypeName;
                    procedure = "NONE";
                    // Creates the work order on a worker task, and .Result blocks this UI thread
                    // until it returns; proc_id is whatever value it holds at this point, 0 unless
                    // set above.
                    work_order_no = System.Threading.Tasks.Task.Run(() => new WorkOrderManager().CreatWorkOrder(control_id, wotype_id, proc_id, AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID),
                        AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN), 0, 0, AppPreferences.getInstance().getString(AppConstants.DEVICE_ID))).Result;
                    storeDetails();
                }
                // Overwrites the fragment key read above; GetString returns null when the argument
                // is missing.
                fragment = Arguments.GetString(AppConstants.FRAGMENT);
                if (fragment == AppConstants.UPDATE_WO_FRAG)
                {
                    // Failure work order details arrive as JSON and are deserialized into
                    // vmCreateWO, which OnCreateView then uses to fill the form.
                    var data = Arguments.GetString(AppConstants.KEY_CREATEFAILUREWO_DETAILS);
                    isUpdateFailureWO = Arguments.GetBoolean(AppConstants.KEY_ISUPDATE_FAILURE_WO);
                    vmCreateWO = JsonConvert.DeserializeObject<VMCreateWorkOrderDetails>(data);
                }

            }
            else
            {
                fetchDetails();
            }
        }

        /// <summary>
        /// Writes every form value and id to preferences under "c#_" keys so fetchDetails can
        /// rebuild the form. "c#_wotype" and "c#_wotype_id" are written twice, and the second
        /// write, with the WO type box text, wins. Dates are written with DateTime.ToString and
        /// read back with Convert.ToDateTime, both using the current culture.
        /// </summary>
        public void storeDetails()
        {
            AppPreferences.getInstance().putString("c#_control_no", controlNo);
            AppPreferences.getInstance().putInt("c#_control_id", control_id);
            AppPreferences.getInstance().putString("c#_location", location);
            AppPreferences.getInstance().putInt("c#_location_id",locationId);
            AppPreferences.getInstance().putInt("c#_wono", work_order_no);
            AppPreferences.getInstance().putInt("c#_wotype_id", wotype_id);
            AppPreferences.getInstance().putString("c#_wotype", wotype);
            AppPreferences.getInstance().putInt("c#_proc_id", proc_id);
            AppPreferences.getInstance().putString("c#_proc", procedure);

            AppPreferences.getInstance().PutBoolean("c#_is_updated_asset", isUpdatedAssetNo);
            AppPreferences.getInstance().PutBoolean("c#_is_updated_serial", isUpdatedSerialNo);
            AppPreferences.getInstance().PutBoolean("c#_is_updated_eqtype", isUpdatedEQType);
            AppPreferences.getInstance().PutBoolean("c#_is_updated_model", isUpdatedModel);
            AppPreferences.getInstance().PutBoolean("c#_is_updated_manufacturer", isUpdatedManufacturer);

            AppPreferences.getInstance().putString("c#_updated_asset", ((TextView)etUpdateAsset).Text);
            AppPreferences.getInstance().putString("c#_updated_serial", ((TextView)etUpdateSerial).Text);
            AppPreferences.getInstance().putString("c#_updated_eqtype", ((TextView)etUpdateEqtype).Text);
            AppPreferences.getInstance().putString("c#_updated_model", ((TextView)etUpdateModel).Text);
            AppPreferences.getInstance().putString("c#_updated_manufacturer", ((TextView)etUpdateManufacturer).Text);

            AppPreferences.getInstance().PutBoolean("c#_is_update_eqlocation", isEQLocationUpdate);
            AppPreferences.getInstance().putString("c#_eqlocation", ((TextView)txtOldLocation).Text);
            AppPreferences.getInstance().putInt("c#_eqlocation_id", oldLocationId);
            AppPreferences.getInstance().putString("c#_disply_location", ((TextView)txtLocation).Text);
            AppPreferences.getInstance().putInt("c#_disply_location_id", locationId);

            AppPreferences.getInstance().putString("c#_priority",((TextView)txtPriority).Text);
            AppPreferences.getInstance().putInt("c#_priority_id", woprior_id);

            AppPreferences.getInstance().putString("c#_department", ((TextView)txtDepartment).Text);
            AppPreferences.getInstance().putInt("c#_department_id", dept_costcenId);

            AppPreferences.getInstance().putString("c#_wotype", ((TextView)txtWOType).Text);
            AppPreferences.getInstance().putInt("c#_wotype_id", wotype_id);

            AppPreferences.getInstance().putString("c#_issuedate", issuedate.ToString());

            AppPreferences.getInstance().putString("c#_Speciality", ((TextView)txtSpeciality).Text);
            AppPreferences.getInstance().putInt("c#_Speciality_id", speciality_id);

            AppPreferences.getInstance().putString("c#_failure_subcode", ((TextView)txtFailureCode).Text);
            AppPreferences.getInstance().putInt("c#_failure_subcode_id", failure_subcode_id);

            AppPreferences.getInstance().putString("c#_status", ((TextView)txtStatus).Text);
            AppPreferences.getInstance().putInt("c#_status_id", wo_status_id);

            AppPreferences.getInstance().putString("c#_status_date",statusdate.ToString());
            AppPreferences.getInstance().putString("c#_duedate",duedate.ToString());

            AppPreferences.getInstance().putString("c#_procedure",((TextView)txtProc).Text);
            AppPreferences.getInstance().putInt("c#_procedure_id", proc_id);
           
            AppPreferences.getInstance().putString("c#_request", ((TextView)etRequest).Text);
            AppPreferences.getInstance().putString("c#_action",((TextView)etAction).Text);
            
            AppPreferences.getInstance().putString("c#_startdate", startdate.ToString());
            AppPreferences.getInstance().putString("c#_labor_lumsum", ((TextView)etLabourLum).Text);

            
            AppPreferences.getInstance().putString("c#_wocode",((TextView)txtWOCode).Text);
            AppPreferences.getInstance().putInt("c#_wocode_id", wo_code_id);

            

            AppPreferences.getInstance().putString("c#_labor_eng", ((TextView)txtLaborEng).Text);
            AppPreferences.getInstance().putString("c#_labor_startdate", laborstartdate.ToString());

            
        }

        /// <summary>
        /// Restores what storeDetails wrote, into both the fields and the boxes, so it must run
        /// after InitView. Each date box is filled from the restored DateTime.
        /// </summary>
        public void fetchDetails()
        {
            controlNo = AppPreferences.getInstance().getString("c#_control_no");
            control_id = AppPreferences.getInstance().getInt("c#_control_id");
            location = AppPreferences.getInstance().getString("c#_location");
            locationId = AppPreferences.getInstance().getInt("c#_location_id");
            work_order_no = AppPreferences.getInstance().getInt("c#_wono");
            wotype_id = AppPreferences.getInstance().getInt("c#_wotype_id");
            wotype = AppPreferences.getInstance().getString("c#_wotype");
            proc_id = AppPreferences.getInstance().getInt("c#_proc_id");
            procedure = AppPreferences.getInstance().getString("c#_proc");
            isUpdatedAssetNo = AppPreferences.getInstance().GetBoolean("c#_is_updated_asset");
            isUpdatedSerialNo = AppPreferences.getInstance().GetBoolean("c#_is_updated_serial");
            isUpdatedEQType = AppPreferences.getInstance().GetBoolean("c#_is_updated_eqtype");
            isUpdatedModel = AppPreferences.getInstance().GetBoolean("c#_is_updated_model");
            isUpdatedManufacturer = AppPreferences.getInstance().GetBoolean("c#_is_updated_manufacturer");
            ((TextView)etUpdateAsset).Text = AppPreferences.getInstance().getString("c#_updated_asset");
            ((TextView)etUpdateSerial).Text = AppPreferences.getInstance().getString("c#_updated_serial");
            ((TextView)etUpdateEqtype).Text = AppPreferences.getInstance().getString("c#_updated_eqtype");
            ((TextView)etUpdateModel).Text = AppPreferences.getInstance().getString("c#_updated_model");
            ((TextView)etUpdateManufacturer).Text = AppPreferences.getInstance().getString("c#_updated_manufacturer");

            isEQLocationUpdate = AppPreferences.getInstance().GetBoolean("c#_is_update_eqlocation");
            ((TextView)txtOldLocation).Text = AppPreferences.getInstance().getString("c#_eqlocation");
            oldLocationId = AppPreferences.getInstance().getInt("c#_eqlocation_id");
            ((TextView)txtLocation).Text = AppPreferences.getInstance().getString("c#_disply_location");
            locationId = AppPreferences.getInstance().getInt("c#_disply_location_id");

            ((TextView)txtPriority).Text = AppPreferences.getInstance().getString("c#_priority");
            woprior_id = AppPreferences.getInstance().getInt("c#_priority_id");

            ((TextView)txtDepartment).Text = AppPreferences.getInstance().getString("c#_department");
            dept_costcenId = AppPreferences.getInstance().getInt("c#_department_id");

            ((TextView)txtWOType).Text = AppPreferences.getInstance().getString("c#_wotype");
            wotype_id = AppPreferences.getInstance().getInt("c#_wotype_id");

            issuedate= Convert.ToDateTime(AppPreferences.getInstance().getString("c#_issuedate"));

            ((TextView)etIssueDate).Text = issuedate.Date.ToString(Constants.DATE_FORMAT);
            ((TextView)etIssueTime).Text = issuedate.ToString(Constants.TIME_FORMAT);

            ((TextView)txtSpeciality).Text = AppPreferences.getInstance().getString("c#_Speciality");
            speciality_id = AppPreferences.getInstance().getInt("c#_Speciality_id");

            ((TextView)txtFailureCode).Text = AppPreferences.getInstance().getString("c#_failure_subcode");
            failure_subcode_id = AppPreferences.getInstance().getInt("c#_failure_subcode_id");

            ((TextView)txtStatus).Text = AppPreferences.getInstance().getString("c#_status");
            wo_status_id = AppPreferences.getInstance().getInt("c#_status_id");

            statusdate = Convert.ToDateTime(AppPreferences.getInstance().getString("c#_status_date"));

            ((TextView)etStatusDate).Text = statusdate.Date.ToString(Constants.DATE_FORMAT);
            ((TextView)etStatusTime).Text = statusdate.ToString(Constants.TIME_FORMAT);

            duedate = Convert.ToDateTime(AppPreferences.getInstance().getString("c#_duedate"));

            ((TextView)etDueDate).Text = duedate.Date.ToString(Constants.DATE_FORMAT);
            ((TextView)etDueTime).Text = duedate.ToString(Constants.TIME_FORMAT);

            ((TextView)txtProc).Text = AppPreferences.getInstance().getString("c#_procedure");
            proc_id = AppPreferences.getInstance().getInt("c#_procedure_id");

            ((TextView)etRequest).Text = AppPreferences.getInstance().getString("c#_request");

            ((TextView)etAction).Text = AppPreferences.getInstance().getString("c#_action");

            startdate = Convert.ToDateTime(AppPreferences.getInstance().getString("c#_startdate"));

            ((TextView)etStartDate).Text = startdate.Date.ToString(Constants.DATE_FORMAT);
            ((TextView)etStartTime).Text = startdate.ToString(Constants.TIME_FORMAT);

            ((TextView)etLabourLum).Text = AppPreferences.getInstance().getString("c#_labor_lumsum");

            ((TextView)txtWOCode).Text = AppPreferences.getInstance().getString("c#_wocode");
            wo_code_id = AppPreferences.getInstance().getInt("c#_wocode_id");

            ((TextView)txtLaborEng).Text = AppPreferences.getInstance().getString("c#_labor_eng");
            laborstartdate = Convert.ToDateTime(AppPreferences.getInstance().getString("c#_labor_startdate"));

            ((TextView)etLaborStartDate).Text = laborstartdate.Date.ToString(Constants.DATE_FORMAT);
            ((TextView)etLaborStartTime).Text = laborstartdate.ToString(Constants.TIME_FORMAT);
        }

        /// <summary>
        /// Removes the same "c#_" keys that storeDetails writes; it is called on detach, on a
        /// successful save and when the discard prompt opens.
        /// </summary>
        public void clearDetails()
        {
            AppPreferences.getInstance().RemoveActionString("c#_control_no");
            AppPreferences.getInstance().RemoveInt("c#_control_id");
            AppPreferences.getInstance().RemoveActionString("c#_location");
            AppPreferences.getInstance().RemoveInt("c#_location_id");
            AppPreferences.getInstance().RemoveInt("c#_wono");
            AppPreferences.getInstance().RemoveInt("c#_wotype_id");
            AppPreferences.getInstance().RemoveActionString("c#_wotype");
            AppPreferences.getInstance().RemoveInt("c#_proc_id");
            AppPreferences.getInstance().RemoveActionString("c#_proc");

            AppPreferences.getInstance().RemoveActionString("c#_is_updated_asset");
            AppPreferences.getInstance().RemoveActionString("c#_is_updated_serial");
            AppPreferences.getInstance().RemoveActionString("c#_is_updated_eqtype");
            AppPreferences.getInstance().RemoveActionString("c#_is_updated_model");
            AppPreferences.getInstance().RemoveActionString("c#_is_updated_manufacturer");

            AppPreferences.getInstance().RemoveActionString("c#_updated_asset");
            AppPreferences.getInstance().RemoveActionString("c#_updated_serial");
            AppPreferences.getInstance().RemoveActionString("c#_updated_eqtype");
            AppPreferences.getInstance().RemoveActionString("c#_updated_model");
            AppPreferences.getInstance().RemoveActionString("c#_updated_manufacturer");

            AppPreferences.getInstance().RemoveActionString("c#_is_update_eqlocation");
            AppPreferences.getInstance().RemoveActionString("c#_eqlocation");
            AppPreferences.getInstance().RemoveActionString("c#_eqlocation_id");
            AppPreferences.getInstance().RemoveActionString("c#_disply_location");
            AppPreferences.getInstance().RemoveActionString("c#_disply_location_id");

            AppPreferences.getInstance().RemoveActionString("c#_priority");
            AppPreferences.getInstance().RemoveActionString("c#_priority_id");

            AppPreferences.getInstance().RemoveActionString("c#_department");
            AppPreferences.getInstance().RemoveActionString("c#_department_id");

            AppPreferences.getInstance().RemoveActionString("c#_wotype");
            AppPreferences.getInstance().RemoveActionString("c#_wotype_id");

            AppPreferences.getInstance().RemoveActionString("c#_issuedate");

            AppPreferences.getInstance().RemoveActionString("c#_Speciality");
            AppPreferences.getInstance().RemoveActionString("c#_Speciality_id");

            AppPreferences.getInstance().RemoveActionString("c#_failure_subcode");
            AppPreferences.getInstance().RemoveActionString("c#_failure_subcode_id");

            AppPreferences.getInstance().RemoveActionString("c#_status");
            AppPreferences.getInstance().RemoveActionString("c#_status_id");

            AppPreferences.getInstance().RemoveActionString("c#_status_date");
            AppPreferences.getInstance().RemoveActionString("c#_duedate");

            AppPreferences.getInstance().RemoveActionString("c#_procedure");
            AppPreferences.getInstance().RemoveActionString("c#_procedure_id");

            AppPreferences.getInstance().RemoveActionString("c#_request");
            AppPreferences.getInstance().RemoveActionString("c#_action");

            AppPreferences.getInstance().RemoveActionString("c#_startdate");
            AppPreferences.getInstance().RemoveActionString("c#_labor_lumsum");


            AppPreferences.getInstance().RemoveActionString("c#_wocode");
            AppPreferences.getInstance().RemoveActionString("c#_wocode_id");



            AppPreferences.getInstance().RemoveActionString("c#_labor_eng");
            AppPreferences.getInstance().RemoveActionString("c#_labor_startdate");

        }

        /// <summary>
        /// Replaces label texts with the names configured in the settings, matched by key; unknown
        /// keys are skipped. Any exception is logged, and labels after that point keep their layout
        /// text.
        /// </summary>
        private void SetDynamicLabels()
        {
            try
            {
                List<DynamicLabelTordatix> lstLabels = new SettingManager().GetDynamicLabels();

                if (lstLabels != null && lstLabels.Count > 0)
                {
                    foreach (DynamicLabelTordatix item in lstLabels)
                    {
                        switch (item.DynamicLabelKey)
                        {
                            case "WO":
                                InsertDynamicLabel(item, lblWo, "WO");
                                break;
                            case "Control #":
                                InsertDynamicLabel(item, lblControl, "Control #");
                                break;
                            case "EQ Type":
                                InsertDynamicLabel(item, lblEQType, "Work Order Type");
                                break;
                            case "Requester":
                                InsertDynamicLabel(item, lblRequester, "Requester");
                                break;
                            case "Department":
                                InsertDynamicLabel(item, lblDepartnment, "Department");
                                break;
                            case "Location":
                                InsertDynamicLabel(item, lblLocation, "Location");
                                break;
                            case "Priority":
                                InsertDynamicLabel(item, lblPriority, "Priority");
                                break;
                            case "WO Type":
                                InsertDynamicLabel(item, lblWOType, "WO Type");
                                break;
                            case "Est. Hours":
                                InsertDynamicLabel(item, lblEstHours, "Est. Hours");
                                break;
                            case "Issue Date":
                                InsertDynamicLabel(item, lblIssueDate, "Issue Date");
                                break;
                            case "Assg Eng":
                                InsertDynamicLabel(item, lblAssgn, "Assg Eng");
                                break;
                            case "Specialty":
                                InsertDynamicLabel(item, lblSpeciality, "Specialty");
                                break;
                            case "Failure/Subcode":
                                InsertDynamicLabel(item, lblFailure, "Failure/Subcode");
                                break;
                            case "Status":
                                InsertDynamicLabel(item, lblStatus, "Status");
                                break;
                            case "Status Date":
                                InsertDynamicLabel(item, lblStatusDate, "Status Date");
                                break;
                            case "Due Date":
                                InsertDynamicLabel(item, lblDueDate, "Due Date");
                                break;
                            case "Procedure":
                                InsertDynamicLabel(item, lblProceudre, "Procedure");
                                break;
                            case "Request":
                                InsertDynamicLabel(item, lblRequest, "Request");
                                break;
                            case "Action":
                                InsertDynamicLabel(item, lblAction, "Action");
                                break;
                            case "Initials":
                                InsertDynamicLabel(item, lblInitial, "Initials");
                                break;
                            case "Hours":
                                InsertDynamicLabel(item, lblHour, "Hours");
                                break;
                            case "Premium":
                                InsertDynamicLabel(item, lblPreminum, "Premium");
                                break;
                            case "Start Date/Time":
                                InsertDynamicLabel(item, lblStartDate, "Start Date/Time");
                                break;
                            case "Labor Start Date/Time":
                                InsertDynamicLabel(item, lblLaborStartDate, "Labor Start Date/Time");
                                break;
                            case "Labor Lump Sum":
                                InsertDynamicLabel(item, lblLabor, "Labor Lump Sum");
                                break;
                            case "WO Code":
                                InsertDynamicLabel(item, lblWoCode, "WO Code");
                                break;
                            case "Component":
                                InsertDynamicLabel(item, lblComponent, "Component");
                                break;
                            case "PO #":
                                InsertDynamicLabel(item, lblPo, "PO #");
                                break;
                            case "Part #":
                                InsertDynamicLabel(item, lblPart, "Part #");
                                break;
                            case "Quantity":
                                InsertDynamicLabel(item, lblQunatity, "Quantity");
                                break;
                            case "Part Lump Sum":
                                InsertDynamicLabel(item, lblPartLum, "Part Lump Sum");
                                break;
                            case "Storage Location":
                                InsertDynamicLabel(item, lblStorageLoc, "Storage Location");
                                break;
                            case "Tester Control":
                                InsertDynamicLabel(item, lblTesterControl, "Tester Control");
                                break;
                            case "Downtime":
                                InsertDynamicLabel(item, lblDownTime, "Downtime");
                                break;
                            case "Billing Code":
                                InsertDynamicLabel(item, lblBilling, "Billing Code");
                                break;
                            case "Billable":
                                InsertDynamicLabel(item, lblBillable, "Billable");
                                break;
                            case "Avg":
                                InsertDynamicLabel(item, lblAvg, "Avg");
                                break;
                            default:
                                break;
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        /// <summary>
        /// Only reads the employee id; SettingVisilibility and CheckStaus use empID to load
        /// settings.
        /// </summary>
        private void GetEmpInfoValue()
        {
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
        }

        /// <summary>
        /// With unsaved changes, a dialog asks first; OK pops the back stack down to and including
        /// the entry named after HomeFragment's class, then loads the work order list. With no
        /// changes it does the same at once.
        /// </summary>
        public void backPressed()
        {
            WorkOrdersListFragment wolistFrag = new WorkOrdersListFragment();
            HomeFragment homefragment = new HomeFragment();

                if (isFormChanged)
                {
                    global::Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity);
                    global::Android.App.AlertDialog alert = builder.Create();
                    alert.SetTitle(AppConstants.TALRIVIA);
                    alert.SetMessage(AppConstants.SURE_WANT_TO_BACK);
                    alert.SetButton("OK", (c, ev) =>
                    {
                        FragmentManager.PopBackStack(homefragment.Class.Name, PopBackStackFlags.Inclusive);
                        ((MainActivity)Activity).LoadFragmentManager(wolistFrag, false);

                    });
                    alert.SetButton2("CANCEL", (c, ev) => { });
                    alert.Show();
                }
                else
                {
                    FragmentManager.PopBackStack(homefragment.Class.Name, PopBackStackFlags.Inclusive);
                    ((MainActivity)Activity).LoadFragmentManager(wolistFrag, false);
                }
        }

        /// <summary>
        /// Thread entry point; it reads strSaveActionType and base64sign, which the caller sets
        /// before starting the thread.
        /// </summary>
        private void SaveMethod()
        {

            FnCreateOrderSave(strSaveActionType,base64sign);
        }
        /// <summary>
        /// Shows a progress dialog that cannot be dismissed, tagged "dialog_progress".
        /// </summary>
        private void StartLoader()
        {
            transaction = FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment();
            dialogFragment.Cancelable = false;
            Bundle bundle = new Bundle();
            bundle.PutBoolean(AppConstants.SHOW_LOADER_ACTION, true);
            dialogFragment.Arguments = bundle;
            dialogFragment.Show(transaction, "dialog_progress");

        }

        /// <summary>
        /// Dismisses the dialog from StartLoader, or finds it by tag when the field is null; any
        /// exception is ignored.
        /// </summary>
        private void StopLoader()
        {
            try
            {
                if (dialogFragment != null)
                {
                    dialogFragment.Dismiss();
                }
                else
                {
                    ProgressDialogFragment dialog = (ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
                    dialog.Dismiss();
                }

            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Takes the signature from the signature dialog and starts a quick save with it.
        /// strCurrentStatus becomes "CLOSED", which onNo uses to put the status back.
        /// </summary>
        public void GetSignatureData(string base64signature)
        {
            this.base64sign = base64signature;
            strCurrentStatus = "CLOSED";
            QuickSaveWorkOrder(this.base64sign);
        }

        /// <summary>
        /// Cancel on the signature dialog: nothing is saved and the form stays as it is.
        /// </summary>
        public void SelectedStatusCallback(string name, int id)
        {
        }

        /// <summary>
        /// Routes a picked value by field key. Model, equipment type and manufacturer keep the id
        /// in the box's Tag; the other fields put it in their id field. Every call marks the form
        /// as changed.
        /// </summary>
        public void updateResult(string data, int id, string strField)
        {
            isFormChanged = true;
            if (strField == AppConstants.MODEL)
            {
                ((TextView)etUpdateModel).Text = data;
                etUpdateModel.Tag = id;
            }
            else if (strField == AppConstants.EQTYPE)
            {
                ((TextView)etUpdateEqtype).Text = data;
                etUpdateEqtype.Tag = id;
            }
            else if (strField == AppConstants.MANUFACTURER)
            {
                ((TextView)etUpdateManufacturer).Text = data;
                etUpdateManufacturer.Tag = id;
            }
            else if (strField == AppConstants.DEPARTMENT)
            {
                ((TextView)txtDepartment).Text = data;
                dept_costcenId = id;
            }
            else if (strField == AppConstants.WOTYPE)
            {
                ((TextView)txtWOType).Text = data;
                wotype_id = id;
                txtWOType.Enabled=strWOType.Equals("SCHEDULED") ? false : true;
                txtProc.Enabled=strWOType.Equals("SCHEDULED") ? false : true;
                // This assignment runs last, so the procedure field is disabled exactly when the
                // chosen type's text is SCHEDULED.
                txtProc.Enabled = ((TextView)txtWOType).Text.Trim().Equals("SCHEDULED") ? false : true;
                
            }
            else if (strField == AppConstants.LOCATION)
            {
                ((TextView)txtLocation).Text = data;
                locationId = id;
            }
            else if (strField == AppConstants.PRIORITY)
            {
                // Unless the work order type is SCHEDULED, picking a priority resets the due date
                // to now plus the hours that Constants.GetPriorityCloseHours returns for that priority id.
                // For example, 24 hours picked at 10:00 on the 3rd gives 10:00 on the 4th.
                if (!((TextView)txtWOType).Text.Trim().Equals("SCHEDULED"))
                {
                    ((TextView)txtPriority).Text = data;
                    woprior_id = id;
                    int hrs = Constants.GetPriorityCloseHours(id);
                    DateTime currentDate = DateTime.Now;
                    DateTime dueDate = currentDate.AddHours(hrs);
                    ((TextView)etDueDate).Text = dueDate.Date.ToString(Constants.DATE_FORMAT);
                    ((TextView)etDueTime).Text = dueDate.ToString(Constants.TIME_FORMAT);
                    duedate = dueDate;
                }
                else
                {
                    ((TextView)txtPriority).Text = data;
                    woprior_id = id;
                }
            }
            else if (strField == AppConstants.ASSNG_ENG)
            {
                assng_eng_emp_id = id;
                ((TextView)txtAssngEng).Text = data;
            }
            else if (strField == AppConstants.SPECIALITY)
            {
                ((TextView)txtSpeciality).Text = data;
                speciality_id = id;
            }
            else if (strField == AppConstants.FAILURE)
            {
                ((TextView)txtFailureCode).Text = data;
                failure_subcode_id = id;
            }
            else if (strField == AppConstants.STATUS)
            {
                ((TextView)txtStatus).Text = data;
                wo_status_id = id;

                ((TextView)txtStatus).Tag = id;

                // A fresh settings lookup decides whether required fields are recomputed; picking
                // CLOSED makes SetDynamicValidation use the closing set of required fields.
                SettingManager sm = new SettingManager();
                VMAppSettings objGetAppSetting = sm.GetAppSettingsDetails(empID);

                if (objGetAppSetting != null)
                {
                    if (objGetAppSetting.ISEnableWoRequiredFields)
                    {
                        if (data == "CLOSED")
                        {
                            isCloseSelected = true;
                            SetDynamicValidation();
                        }
                        else if (data != "CLOSED")
                        {
                            isCloseSelected = false;
                            SetDynamicValidation();
                        }
                    }
                    else
                    {
                        if (data == "CLOSED")
                        {
                            isCloseSelected = true;
                        }
                        else if (data != "CLOSED")
                        {
                            isCloseSelected = false;
                        }
                    }

                }

            }
            else if (strField == AppConstants.PROC)
            {
                ((TextView)txtProc).Text = data;
                proc_id = id;
            }
            else if (strField == AppConstants.WO_CODE)
            {
                ((TextView)txtWOCode).Text = data;
                wo_code_id = id;
            }
            else if (strField == AppConstants.CONTROL)
            {
                // The picked text has '|'-separated parts, and only the first, the control number,
                // is shown.
                string[] arrFieldValues = data.Split('|');
                string eqControl = arrFieldValues[0];
                txtControlNo.Text = eqControl;
                control_id = id;
                var equipType = orderManager.GetEquipementType(control_id);

                ((TextView)txtEquipmentType).Text = equipType.Description;
            }
        }

        /// <summary>
        /// Handles the OK or Yes answer of the dialogs by their action string. NONE_ACTION opens
        /// the work order list, WO_STATUS_COMPLETED_ACTION opens a signature dialog that cannot be
        /// dismissed, and PERMISSION_ACTION opens this app's system settings page through a
        /// "package:" URI.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
            if (action == AppConstants.NONE_ACTION)
            {
                WorkOrdersListFragment wolistFrag = new WorkOrdersListFragment();

                ((MainActivity)Activity).LoadFragmentManager(wolistFrag, false);
            }
            else
            if (action == "ValidationCheckForQuantity")
            {
                // Releases the alert found under the shared "custom_dilog_fragment" tag.
                var currFrg = FragmentManager.FindFragmentByTag("custom_dilog_fragment");
                currFrg.Dispose();
            }
            else if (action == AppConstants.PM_TASK_POPUP)
            {
            }
            else if (action == AppConstants.WO_STATUS_COMPLETED_ACTION)
            {
                Bundle bundle = new Bundle();
                bundle.PutString("fragment", AppConstants.CREATE_WORK_ORDER_DETAIL);
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                // The signature dialog gets the CREATE_WORK_ORDER_DETAIL source in its bundle and
                // calls back into this fragment as its target.
                SignatureDialogFragment signatureDialogFragment = new SignatureDialogFragment(Resource.Style.FragmentDialogTheme);
                signatureDialogFragment.Arguments = bundle;
                signatureDialogFragment.SetTargetFragment(this, 1);
                signatureDialogFragment.Cancelable = false;
                signatureDialogFragment.Show(transaction, "signature_dialog_fragment");

            }
            else if (action == AppConstants.VALIDATION)
            {
            }
            else
            if (action == AppConstants.PERMISSION_ACTION)
            {
                var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName));

                StartActivity(intent);
            }

        }

        /// <summary>
        /// Yes on the discard prompt leaves the form for the work order list, as backPressed does;
        /// Cancel keeps the form.
        /// </summary>
        public void onEdtSelectFirst(string action, int currentPosition)
        {
            if (action == AppConstants.DISCARD_WO_ACTION)
            {
                FragmentManager.PopBackStack(new HomeFragment().Class.Name, PopBackStackFlags.Inclusive);
                ((MainActivity)Activity).LoadFragmentManager(new WorkOrdersListFragment(), false);
            }
        }

        public void onEdtSelectSecond(string action, int currentPosition)
        {
        }

        public void onEdtSelectThird(string action, int currentPosition)
        {
        }

        public void onEdtSelectFour(string action, int currentPosition)
        {
        }

        /// <summary>
        /// When the completed-status prompt is declined, the status goes back to strCurrentStatus.
        /// An empty value clears the text and sets the id to 0; otherwise the last status whose
        /// name matches gives the text and id.
        /// </summary>
        public void onNo(string action, string subAction)
        {
            if (action == AppConstants.WO_STATUS_COMPLETED_ACTION)
            {
                List<WOStatus> lstStatuses = new WorkOrderManager().GetStatuses();

                if (strCurrentStatus == string.Empty)
                {
                    ((TextView)txtStatus).Text = string.Empty;
                    wo_status_id = 0;

                }
                else
                {
                    foreach (WOStatus statusItem in lstStatuses)
                    {
                        if (strCurrentStatus == statusItem.StatusName)
                        {
                            ((TextView)txtStatus).Text = statusItem.StatusName;
                            wo_status_id = statusItem.WOStatusId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs app settings; without them nothing changes. It hides all markers and resets
        /// lstFields, then, when required fields are on, loads set 2 when the status Tag equals the
        /// close status id and set 1 otherwise. A null Tag converts to 0, so it gives set 1 unless
        /// the close status id is 0.
        /// </summary>
        public void CheckStaus()
        {
            SettingManager sm = new SettingManager();

            VMAppSettings objGetAppSetting = sm.GetAppSettingsDetails(empID);

            if (objGetAppSetting != null)
            {
                RemoveRequireVisibility();

                lstFields = new List<RequiredSettings>();

                if (objGetAppSetting.ISEnableWoRequiredFields)
                {
                    ISEnableWoRequiredFields = true;
                    var closeStatId = new WorkOrderManager().GetCloseStatus();

                    if (Convert.ToInt32(((TextView)txtStatus).Tag) == closeStatId)
                    {
                        fieldUsedID = 2;
                    }
                    else if (Convert.ToInt32(((TextView)txtStatus).Tag) != closeStatId)
                    {
                        fieldUsedID = 1;
                    }

                    lstFields = new WorkOrderManager().GetRequiredFields(fieldUsedID);
                }
            }
        }

        /// <summary>
        /// Saves directly on the calling thread, not on saveThread; the status "CLOSED" picks a
        /// quick save, and any other status a normal save.
        /// </summary>
        public void GetDailySignatureData(string base64signstring, string status)
        {
            this.base64sign = base64signstring;
            strSaveActionType = status.Equals("CLOSED") ? AppConstants.ACTION_QUICK_SAVE : AppConstants.ACTION_SAVE;
            FnCreateOrderSave(strSaveActionType, base64sign);
        }
    }
}
