/*
 * Handles taps on the add-equipment form and binds its views. FnInitView looks up every widget,
 * sets work-order defaults and wires the inspection-attachment grid, and it must run before any
 * handler here because they all use those view fields. Date and time buttons open picker dialogs
 * whose callbacks write formatted text back into the matching field, and some also store the
 * DateTime and raise a flag. Each dropdown handler first calls CheckServiceContractDate, then sets
 * the shared strDropDownField and strSelection fields that CallFragmentForSingleSelection reads.
 * The schedule-by radio buttons each reset the group through ClearRadioGroup and either clear the
 * schedule date or mark it as required.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Activities;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;


namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment : Fragment, SendDataFromDialogListener, View.IOnLongClickListener, SendAttachmentToFragListener, IYesAlertNoListener, IMultiSelectAlertListner, IGetActionDescription
    {
        /// <summary>
        /// Opens a date picker for the purchase date. The callback runs only once the user picks a
        /// date.
        /// </summary>
        void ImgBtnPurchaseDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                // Only the date part is shown, formatted with Constants.DATE_FORMAT. The full
                // DateTime from the picker is kept in purchaseDate, and isPurchase records that a
                // date was actually chosen, so it can be told apart from a field that was never
                // set.
                etPurchasedate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                purchaseDate = time;
                isPurchase = true;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens a date picker for the work-order issue date.
        /// </summary>
        void ImgBtnWOIssueDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                // Only the text box is updated. No DateTime field or flag is stored, so later code
                // has to read the issue date back from etWoIssueDate.Text.
                etWoIssueDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens a time picker for the work-order issue time.
        /// </summary>
        void ImgBtnWOIssueTime_Click(object sender, EventArgs e)
        {
            TimePickerDialogFragment frag = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
            {
                // The time is formatted with Constants.dateTimeFormatNew. FnInitView fills the
                // same box with Constants.TIME_FORMAT, so the initial text and a picked time go
                // through different format constants.
                etWoIssueTime.Text = time.ToString(Constants.dateTimeFormatNew);
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }


        /// <summary>
        /// Opens a date picker for the service expiry date. It stores the value in serviceExpDate
        /// and sets isServiceExp, following the same pattern as the purchase date.
        /// </summary>
        void ImgBtnServiceDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etServiceDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                serviceExpDate = time;
                isServiceExp = true;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens a date picker for the service start date. It stores the value in serviceStartDate
        /// and sets isServiceDate so the start date is known to be set.
        /// </summary>
        void ImgBtnServiceStartDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etServiceStartDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                serviceStartDate = time;
                isServiceDate = true;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens a date picker for the warranty date. It stores the value in warrantyDate and sets
        /// isWarranty.
        /// </summary>
        void ImgBtnWarrantyDate_Click(object sender, EventArgs e)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
            {
                etWarrantyDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                warrantyDate = time;
                isWarranty = true;
            });
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens the equipment search screen. It passes the current control text and which of the
        /// two radio buttons is selected.
        /// </summary>
        void ImgBtnSearch_Click(object sender, EventArgs e)
        {
            // Equipment is a field, not a local. If neither rbEquipment nor rbFloat is checked,
            // the value left over from an earlier call, or the field's initial value, is sent
            // unchanged.
            if (rbEquipment.Checked)
            {
                Equipment = "Equipment";
            }
            else if (rbFloat.Checked)
            {
                Equipment = "Float";
            }
            Bundle bundle = new Bundle();
            // Both branches of this conditional yield the control text, or an empty string when
            // the text is empty. The search screen always receives a string for
            // AppConstants.CONTROL.
            bundle.PutString(AppConstants.CONTROL, etControl.Text != string.Empty ? etControl.Text : string.Empty);
            bundle.PutString(AppConstants.RADIO_SELECTION, Equipment);
            AddEquipmentSearchFragment addEquipmentSearchFragment = new AddEquipmentSearchFragment();
            addEquipmentSearchFragment.Arguments = bundle;

            // Adds a marker naming this screen as the caller. This happens on the same Bundle
            // object that was assigned to Arguments on the line above.
            bundle.PutString(AppConstants.FRAGMENT, AppConstants.ADD_EQUIPMENT);

            ((MainActivity)Activity).LoadFragmentManager(addEquipmentSearchFragment, true);
        }

        /// <summary>
        /// Opens the single-selection list for the PO field. This handler sets the pattern the
        /// other dropdown handlers repeat: run CheckServiceContractDate first, then set
        /// strDropDownField to the field key and strSelection to SINGLE, then call
        /// CallFragmentForSingleSelection. The order matters because CallFragmentForSingleSelection
        /// reads those two shared fields, so setting them after the call would open the list for
        /// whichever field was tapped last.
        /// </summary>
        void EtPO_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.PO;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern as the PO handler, keyed to AppConstants.OWNERSHIP.
        /// </summary>
        void EtOwnership_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.OWNERSHIP;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.LOCATION.
        /// </summary>
        void EtLocation_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.LOCATION;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.SUPPLIER.
        /// </summary>
        void EtSupplier_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.SUPPLIER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.DEVICE_INCLUSION.
        /// </summary>
        void EtDeviceInclusion_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.DEVICE_INCLUSION;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.MODEL.
        /// </summary>
        void EtModel_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.MODEL;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.EQTYPE.
        /// </summary>
        void EtEQType_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.EQTYPE;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.DEPARTMENT.
        /// </summary>
        void EtDepartment_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.DEPARTMENT;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern for the work-order status box, keyed to AppConstants.STATUS.
        /// </summary>
        void EtWOStatus_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.STATUS;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern for the work-order labor-initials box. It uses the
        /// AppConstants.REQUESTER key rather than a labor-initials key.
        /// </summary>
        void EtWOLaborInitials_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.REQUESTER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// Same dropdown pattern, keyed to AppConstants.MANUFACTURER.
        /// </summary>
        void EtManufacturer_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            strDropDownField = AppConstants.MANUFACTURER;
            strSelection = AppConstants.SINGLE;
            CallFragmentForSingleSelection();
        }

        /// <summary>
        /// CheckServiceContractDate always runs, but the engineer list opens only while
        /// cbAssignedEngg is checked. With the box unchecked, a tap on the field has no further
        /// effect.
        /// </summary>
        void EtAssignedEngg_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            if (cbAssignedEngg.Checked)
            {
                strDropDownField = AppConstants.ASSNG_ENG;
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            }
        }

        /// <summary>
        /// This is one of the schedule-by radio handlers. Since each radio button has its own click
        /// handler, ClearRadioGroup is given the tapped button, presumably so it stays the only one
        /// checked.
        /// </summary>
        void RbNone_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            ClearRadioGroup(rbNone);
            etScheduleDate.Text = string.Empty;
            // new DateTime() is DateTime.MinValue (midnight, 1 January 0001). It serves as the "no
            // schedule date" value once the text is cleared.
            scheduleDate = new DateTime();
            // Under None, Model, Location, Department and EQ Type, the schedule date is cleared
            // and its required marker is hidden.
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
            
        }

        /// <summary>
        /// Scheduling by model clears the schedule date and hides its required marker, the same as
        /// None.
        /// </summary>
        void RbModel_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            ClearRadioGroup(rbModel);
            etScheduleDate.Text = string.Empty;
            scheduleDate = new DateTime();
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// Scheduling by location clears the schedule date and hides its required marker.
        /// </summary>
        void RbLocation_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            ClearRadioGroup(rbLocation);
            etScheduleDate.Text = string.Empty;
            scheduleDate = new DateTime();
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// Float and Equipment are the two choices that show the schedule-date required marker.
        /// Unlike the other radio handlers, they leave any date already entered in place.
        /// </summary>
        void RbFloat_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            lblScduleOneDate_Req.Visibility = ViewStates.Visible;
            ClearRadioGroup(rbFloat);

        }

        /// <summary>
        /// Scheduling by equipment shows the schedule-date required marker and keeps the existing
        /// date, the same as Float.
        /// </summary>
        void RbEquipment_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            lblScduleOneDate_Req.Visibility = ViewStates.Visible;
            ClearRadioGroup(rbEquipment);
        }

        /// <summary>
        /// Scheduling by department clears the schedule date and hides its required marker.
        /// </summary>
        void RbDepartment_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            ClearRadioGroup(rbDepartment);
            etScheduleDate.Text = string.Empty;
            scheduleDate = new DateTime();
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// Scheduling by EQ type clears the schedule date and hides its required marker.
        /// </summary>
        void RbEQType_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            ClearRadioGroup(rbEQType);
            etScheduleDate.Text = string.Empty;
            scheduleDate = new DateTime();
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// Toggles whether an engineer is assigned. Checking the box only shows the required
        /// marker, and the engineer is chosen later through EtAssignedEngg_Click.
        /// </summary>
        void CbAssignedEngg_Click(object sender, EventArgs e)
        {
            CheckServiceContractDate();
            if (cbAssignedEngg.Checked)
            {
                lblAssignEngg_Req.Visibility = ViewStates.Visible;
            }
            else
            {
                // Unchecking clears both the shown name and the Tag, which holds the selected id.
                // Setting the Tag to 0 marks that no engineer is selected, so a stale id cannot
                // stay attached to an empty field.
                etAssignedEngg.Text = string.Empty;
                etAssignedEngg.Tag = 0;
                lblAssignEngg_Req.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Binds every widget field from the inflated layout, then sets default values and wires
        /// listeners. It has to run before any click handler in this class, since they all
        /// dereference these fields.
        /// </summary>
        void FnInitView(View view)
        {
            lblCurrency = view.FindViewById<TextView>(Resource.Id.lblCurrency);
            spinnerServiceAreas = view.FindViewById<Spinner>(Resource.Id.spinnerServiceAreas);

            imgBtnSearch = view.FindViewById<ImageButton>(Resource.Id.imgBtnSearch);
            imgBtnWarrantyDate = view.FindViewById<ImageButton>(Resource.Id.imgBtnWarrantyDate);
            imgBtnServiceDate = view.FindViewById<ImageButton>(Resource.Id.imgBtnServiceDate);
            imgBtnServiceStartDate = view.FindViewById<ImageButton>(Resource.Id.imgBtnServiceStartDate);
            imgBtnPurchaseDate = view.FindViewById<ImageButton>(Resource.Id.imgBtnPurchaseDate);
            imgBtnScheduleDate = view.FindViewById<ImageButton>(Resource.Id.imgBtnScheduleDate);
            btnEquipmentSave = view.FindViewById<ImageButton>(Resource.Id.btnEquipmentSave);
            btnEquipmentCancel = view.FindViewById<ImageButton>(Resource.Id.btnEquipmentCancel);
            btnIncomingInspection = view.FindViewById<ImageButton>(Resource.Id.btnIncomingInspection);
            btnEqSaveCopy = view.FindViewById<ImageButton>(Resource.Id.btnEqSaveCopy);
            btnReset = view.FindViewById<ImageButton>(Resource.Id.btnReset);
            etWarrantyDate = view.FindViewById<EditText>(Resource.Id.etWarrantyDate);
            etServiceDate = view.FindViewById<EditText>(Resource.Id.etServiceDate);
            etServiceStartDate = view.FindViewById<EditText>(Resource.Id.etServiceStartDate);
            etPurchasedate = view.FindViewById<EditText>(Resource.Id.etPurchasedate);
            etScheduleDate = view.FindViewById<EditText>(Resource.Id.etScheduleDate);
            etBtnSelectAttachment = view.FindViewById<EditText>(Resource.Id.etBtnSelectAttachment);
            etControl = view.FindViewById<EditText>(Resource.Id.etControl);
            etSerial = view.FindViewById<EditText>(Resource.Id.etSerial);
            etAsset = view.FindViewById<EditText>(Resource.Id.assetNo);
            etUDI = view.FindViewById<EditText>(Resource.Id.etUDI);
            etModel = view.FindViewById<EditText>(Resource.Id.etModel);
            etModelName = view.FindViewById<EditText>(Resource.Id.etModelName);
            etManufacturer = view.FindViewById<EditText>(Resource.Id.etManufacturer);
            etEQType = view.FindViewById<EditText>(Resource.Id.etEQType);
            etDepartment = view.FindViewById<EditText>(Resource.Id.etDepartment);
            etLocation = view.FindViewById<EditText>(Resource.Id.etLocation);
            etDeviceInclusion = view.FindViewById<EditText>(Resource.Id.etDeviceInclusion);
            etOwnership = view.FindViewById<EditText>(Resource.Id.etOwnership);
            etSupplier = view.FindViewById<EditText>(Resource.Id.etSupplier);
            etRevision = view.FindViewById<EditText>(Resource.Id.etRevision);
            etPO = view.FindViewById<EditText>(Resource.Id.etPO);
            equipmentText = view.FindViewById<TextView>(Resource.Id.lblEquipmentText);
            woNotes = view.FindViewById<TextView>(Resource.Id.lblWONotes);
            etEquipmentText = view.FindViewById<EditText>(Resource.Id.etEquipmentText);
            etWONotes = view.FindViewById<EditText>(Resource.Id.etWONotes);
            etAssignedEngg = view.FindViewById<EditText>(Resource.Id.etAssignedEngg);
            etPurchasePrice = view.FindViewById<EditText>(Resource.Id.etPurchasePrice);
            rbEQType = view.FindViewById<RadioButton>(Resource.Id.rdEQType);
            rbModel = view.FindViewById<RadioButton>(Resource.Id.rdModel);
            rbDepartment = view.FindViewById<RadioButton>(Resource.Id.rdDepartment);
            rbLocation = view.FindViewById<RadioButton>(Resource.Id.rdLocation);
            rbEquipment = view.FindViewById<RadioButton>(Resource.Id.rdEquipment);
            rbFloat = view.FindViewById<RadioButton>(Resource.Id.rdFloat);
            rbNone = view.FindViewById<RadioButton>(Resource.Id.rdNone);
            rbMain = view.FindViewById<RadioGroup>(Resource.Id.radioLetGroup);
            cbAssignedEngg = view.FindViewById<CheckBox>(Resource.Id.cbAssignedEngg);
            recyclerViewAttachments = view.FindViewById<RecyclerView>(Resource.Id.rvImageAttachementList);
            // The toolbar title and bottom navigation belong to the hosting activity's layout, not
            // the fragment's, so they are looked up through Activity instead of view.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            navigationView = Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            etBtnBackImg = view.FindViewById<EditText>(Resource.Id.etBtnBackImgAttach);
            etBtnFrontImg = view.FindViewById<EditText>(Resource.Id.etBtnFrontImgAttach);
            txtFrontImgName = view.FindViewById<TextView>(Resource.Id.txtFrontImgName);
            txtBackImgName = view.FindViewById<TextView>(Resource.Id.txtBackImgName);
            imgFrontClose = view.FindViewById<ImageView>(Resource.Id.imgFrontClose);
            imgBackClose = view.FindViewById<ImageView>(Resource.Id.imgBackClose);
            TvSelectAttachment = view.FindViewById<ImageView>(Resource.Id.imgBackClose);
            lblControl_Req = view.FindViewById<TextView>(Resource.Id.lblControl_Req);
            lblSerial_Req = view.FindViewById<TextView>(Resource.Id.lblSerial_Req);
            lblUDI_Req = view.FindViewById<TextView>(Resource.Id.lblUDI_Req);
            lblModel_Req = view.FindViewById<TextView>(Resource.Id.lblModel_Req);
            lblManufacturer_Req = view.FindViewById<TextView>(Resource.Id.lblManufacturer_Req);
            lblEqtype_Req = view.FindViewById<TextView>(Resource.Id.lblEqtype_Req);
            lblDepartnment_Req = view.FindViewById<TextView>(Resource.Id.lblDepartnment_Req);
            lblLocation_Req = view.FindViewById<TextView>(Resource.Id.lblLocation_Req);
            lblDeviceInc_Req = view.FindViewById<TextView>(Resource.Id.lblDeviceInc_Req);
            lblOwner_Req = view.FindViewById<TextView>(Resource.Id.lblOwner_Req);
            lblSupplier_Req = view.FindViewById<TextView>(Resource.Id.lblSupplier_Req);
            lblRevison_Req = view.FindViewById<TextView>(Resource.Id.lblRevison_Req);
            lblModelName_Req = view.FindViewById<TextView>(Resource.Id.lblModelName_Req);
            lblWarrenty_Req = view.FindViewById<TextView>(Resource.Id.lblWarrenty_Req);
            lblService_date_Req = view.FindViewById<TextView>(Resource.Id.lblService_date_Req);
            lblServiceStart_date_Req = view.FindViewById<TextView>(Resource.Id.lblServiceStart_date_Req);
            lblPurchase_Req = view.FindViewById<TextView>(Resource.Id.lblPurchase_Req);
            lblPO_Req = view.FindViewById<TextView>(Resource.Id.lblPO_Req);
            lblEQText_Req = view.FindViewById<TextView>(Resource.Id.lblEQText_Req);
            lblEQNotes_Req = view.FindViewById<TextView>(Resource.Id.lblEQNotes_Req);
            lblScduleOneDate_Req = view.FindViewById<TextView>(Resource.Id.lblScduleOneDate_Req);
            lblAssignEngg_Req = view.FindViewById<TextView>(Resource.Id.lblAssignEngg_Req);
            lblControl = view.FindViewById<TextView>(Resource.Id.lblControl);
            lblAsset = view.FindViewById<TextView>(Resource.Id.lblAsset);
            lblSerial = view.FindViewById<TextView>(Resource.Id.lblSerial);
            lblUdi = view.FindViewById<TextView>(Resource.Id.lblUdi);
            lblModel = view.FindViewById<TextView>(Resource.Id.lblModel);
            lblManufacture = view.FindViewById<TextView>(Resource.Id.lblManufacture);
            lblEqType = view.FindViewById<TextView>(Resource.Id.lblEqType);
            lblDepartment = view.FindViewById<TextView>(Resource.Id.lblDepartment);
            lblLocation = view.FindViewById<TextView>(Resource.Id.lblLocation);
            lblDebiceInclusion = view.FindViewById<TextView>(Resource.Id.lblDebiceInclusion);
            lblOwnership = view.FindViewById<TextView>(Resource.Id.lblOwnership);
            lblSupplier = view.FindViewById<TextView>(Resource.Id.lblSupplier);
            lblRevision = view.FindViewById<TextView>(Resource.Id.lblRevision);
            lblModelName = view.FindViewById<TextView>(Resource.Id.lblModelName);
            lblWarrently = view.FindViewById<TextView>(Resource.Id.lblWarrently);
            lblServiceDate = view.FindViewById<TextView>(Resource.Id.lblServiceDate);
            lblStartDate = view.FindViewById<TextView>(Resource.Id.lblStartDate);
            lblPurchase = view.FindViewById<TextView>(Resource.Id.lblPurchase);
            lblPurchasePrice = view.FindViewById<TextView>(Resource.Id.lblPurchasePrice);
            lblPO = view.FindViewById<TextView>(Resource.Id.lblPO);
            lblEquipmentText = view.FindViewById<TextView>(Resource.Id.lblEquipmentText);
            lblWONotes = view.FindViewById<TextView>(Resource.Id.lblWONotes);
            lblSheduleBy = view.FindViewById<TextView>(Resource.Id.lblSheduleBy);
            lblRdEQType = view.FindViewById<TextView>(Resource.Id.rdEQType);
            lblRdModel = view.FindViewById<TextView>(Resource.Id.rdModel);
            lblRdDepartment = view.FindViewById<TextView>(Resource.Id.rdDepartment);
            lblRdLocation = view.FindViewById<TextView>(Resource.Id.rdLocation);
            lblRdEquipment = view.FindViewById<TextView>(Resource.Id.rdEquipment);
            lblRdFloat = view.FindViewById<TextView>(Resource.Id.rdFloat);
            lblRdNone = view.FindViewById<TextView>(Resource.Id.rdNone);
            lblScheduleDate = view.FindViewById<TextView>(Resource.Id.lblScheduleDate);
            lblCkAssign = view.FindViewById<TextView>(Resource.Id.lblCkAssign);
            lblAssign = view.FindViewById<TextView>(Resource.Id.lblAssign);
            lblServiceArea = view.FindViewById<TextView>(Resource.Id.lblServiceArea);
            // _rootLayout and rlMain are both bound to the same Resource.Id.rlMain view.
            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rlMain);
            btnSerialScan = view.FindViewById<ImageButton>(Resource.Id.btnSerialScan);
            btnUDIScan = view.FindViewById<ImageButton>(Resource.Id.btnUDIScan);
            rlMain = view.FindViewById<RelativeLayout>(Resource.Id.rlMain);
            // Attaches a DecimalFilter with arguments 5 and 3 to the purchase-price box, so typed
            // input passes through that filter as it is entered.
            etPurchasePrice.SetFilters(new IInputFilter[] {
                new DecimalFilter(5, 3)
            });

            // The front and back image close icons start hidden.
            imgFrontClose.Visibility = ViewStates.Gone;
            imgBackClose.Visibility = ViewStates.Gone;
            lblControl_Req.Visibility = ViewStates.Gone;
            scrollView = view.FindViewById<ScrollView>(Resource.Id.ScrollView2);

            cbWoCreate = view.FindViewById<CheckBox>(Resource.Id.cbWoCreate);
            llWoCreate = view.FindViewById<LinearLayout>(Resource.Id.llWoCreate);
            etWoLaborInitials = view.FindViewById<EditText>(Resource.Id.etWoLaborInitials);
            etWoTotalTime = view.FindViewById<EditText>(Resource.Id.etWoTotalTime);
            etWoIssueDate = view.FindViewById<EditText>(Resource.Id.etWoIssueDate);
            etWoIssueTime = view.FindViewById<EditText>(Resource.Id.etWoIssueTime);
            etWoStatus = view.FindViewById<EditText>(Resource.Id.etWoStatus);
            etWoActionText = view.FindViewById<EditText>(Resource.Id.etWoActionText);
            etBtnInspectionResult = view.FindViewById<EditText>(Resource.Id.etBtnInspResultAttach);
            recyclerViewInspectionResult = view.FindViewById<RecyclerView>(Resource.Id.rvInspectionAttachement);
            tvActionText = view.FindViewById<TextView>(Resource.Id.tvActionText);
            imgBtnWOIssueDate = view.FindViewById<ImageButton>(Resource.Id.imgBtnWOIssueDate);
            imgBtnWOIssueTime = view.FindViewById<ImageButton>(Resource.Id.imgBtnWOIssueTime);

            // The work-order issue date and time default to the current moment. Trim removes any
            // padding the format strings produce.
            etWoIssueDate.Text = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
            etWoIssueTime.Text = DateTime.Now.ToString(Constants.TIME_FORMAT).Trim();
            // The status box starts as "OPEN" with Tag 1. Other dropdown fields keep their
            // selected id in Tag, so the text and the id are set together here.
            etWoStatus.Text = "OPEN";
            etWoStatus.Tag = 1;
            // The logged-in employee id is read from app preferences. WorkOrderManager then
            // resolves it to the engineer whose name and id prefill the labor-initials box, with
            // the name shown as text and the id stored in Tag.
            int iLoggedEmployeeID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            WorkOrderManager workOrderManager = new WorkOrderManager();
            Employee assignedEngineer = workOrderManager.GetAssignedEngineer(iLoggedEmployeeID);
            etWoLaborInitials.Text = assignedEngineer.EmployeeName;
            etWoLaborInitials.Tag = assignedEngineer.EmployeeId;

            // The work-order section is bound conditionally. Its toggle is wired only when the
            // checkbox exists in the inflated layout.
            if (cbWoCreate != null)
            {
                cbWoCreate.Click += delegate
                {
                    // Checking the box reveals the work-order section, and unchecking hides it
                    // again.
                    if (cbWoCreate.Checked)
                    {
                        llWoCreate.Visibility = ViewStates.Visible;
                        // The scroll waits 100 ms after the section is made visible, which gives
                        // the layout a pass to measure it so FullScroll(Down) can reach its new
                        // bottom. TaskScheduler.FromCurrentSynchronizationContext runs the
                        // continuation on the UI thread's context, as view calls require.
                        System.Threading.Tasks.Task.Delay(100).ContinueWith(t =>
                        {
                            scrollView.FullScroll(FocusSearchDirection.Down);
                        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                    {
                        llWoCreate.Visibility = ViewStates.Gone;
                    }
                };
            }

            // The inspection-result grid starts with an empty list, laid out in two columns. The
            // adapter is built over listInspectionAttachment and is also given this fragment and
            // the RecyclerView.
            listInspectionAttachment = new List<EQImage>();
            recyclerViewInspectionResult.SetLayoutManager(new GridLayoutManager(Context, 2));
            adapterInspectionResult = new AttachmentNameAdapter(listInspectionAttachment, Activity, this, recyclerViewInspectionResult);
            recyclerViewInspectionResult.SetItemAnimator(new DefaultItemAnimator());
            recyclerViewInspectionResult.SetAdapter(adapterInspectionResult);
        }
    }
}
