/*
 * Wires the add-equipment screen's controls to their handlers and carries the screen through
 * barcode scanning, free-text dialogs, validation and saving of a new equipment record.
 * SaveEquipment reads each view's Text and Tag into an EquipmentInventory, falling back to fields
 * such as modelId when a Tag is 0. It then checks the record with EquipmentManager and saves it
 * together with lstAttachment, after appending the front and back panel images and any inspection
 * attachments. Every dialog opened here sets this fragment as its target with request code 1, so
 * its result comes back through the listener interfaces the class implements.
 * UpdateModelReferencedFields and ClearRadioGroup keep the model-dependent fields and the
 * scheduling radio buttons consistent with the current selection.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using System;
using System.Collections.Generic;
using Android.Text;
using Android.Support.V4.Content;
using TALRIVIA.Droid.TALRIVIA.Classes;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Android.Provider;
using Java.IO;
using Environment = Android.OS.Environment;
using File = System.IO.File;
using Uri = Android.Net.Uri;
using TALRIVIA.Droid.TALRIVIA.Activities;
using TALRIVIA.Droid.TALRIVIA.Fragments.Equipment;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Android.Preferences;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using Android.Support.V7.Widget;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment : Fragment, SendDataFromDialogListener, View.IOnLongClickListener, SendAttachmentToFragListener, IYesAlertNoListener, IMultiSelectAlertListner, IGetActionDescription
    {

        /// <summary>
        /// Subscribes each handler with +=, so calling this method a second time would attach every
        /// handler again and each click would run its handler twice.
        /// </summary>
        private void FnClickEvents()
        {
            imgBtnSearch.Click += ImgBtnSearch_Click;
            imgBtnWarrantyDate.Click += ImgBtnWarrantyDate_Click;
            imgBtnServiceDate.Click += ImgBtnServiceDate_Click;
            imgBtnServiceStartDate.Click += ImgBtnServiceStartDate_Click;
            imgBtnPurchaseDate.Click += ImgBtnPurchaseDate_Click;
            imgBtnScheduleDate.Click += ImgBtnScheduleDate_Click;
            etBtnSelectAttachment.Click += EtBtnSelectAttachment_Click;
            btnEquipmentSave.Click += BtnEquipmentSave_Click;
            btnEquipmentCancel.Click += BtnEquipmentCancel_Click;
            btnEqSaveCopy.Click += BtnEqSaveCopy_Click;
            btnIncomingInspection.Click += BtnIncomingInspection_Click;
            btnReset.Click += BtnReset_Click;
            lblEquipmentText.Click += EquipmentText_Click;
            lblWONotes.Click += WoNotes_Click;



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
            etBtnFrontImg.Click += EtBtnFrontImg_Click;
            etBtnBackImg.Click += EtBtnBackImg_Click;
            imgFrontClose.Click += ImgFrontClose_Click;
            imgBackClose.Click += ImgBackClose_Click;
            txtFrontImgName.Click += TxtFrontImgName_Click;
            txtBackImgName.Click += TxtBackImgName_Click;
            etControl.FocusChange += EtControl_FocusChange;
            btnSerialScan.Click += BtnSerialScan_Click;
            btnUDIScan.Click += BtnUDIScan_Click;


            // These five buttons report long clicks to this fragment's own
            // View.IOnLongClickListener implementation, not to a lambda.
            btnReset.SetOnLongClickListener(this);
            btnIncomingInspection.SetOnLongClickListener(this);
            btnEquipmentCancel.SetOnLongClickListener(this);
            btnEquipmentSave.SetOnLongClickListener(this);
            btnEqSaveCopy.SetOnLongClickListener(this);

            etWoLaborInitials.Click += EtWOLaborInitials_Click;
            imgBtnWOIssueDate.Click += ImgBtnWOIssueDate_Click;
            imgBtnWOIssueTime.Click += ImgBtnWOIssueTime_Click;
            etWoStatus.Click += EtWOStatus_Click;
            etBtnInspectionResult.Click += EtBtnInspectionResult_Click;
            tvActionText.Click += WoActionText_Click;
        }

        /// <summary>
        /// Unlike the serial scan, the UDI scan has no precondition and always opens the scanner.
        /// </summary>
        private void BtnUDIScan_Click(object sender, EventArgs e)
        {
            string FromBtn = AppConstants.UDISCAN;
            GoToBarCode(FromBtn);
        }

        /// <summary>
        /// The serial scan needs a control number that is not blank after trimming; otherwise the
        /// user only sees an alert and the scanner is not opened.
        /// </summary>
        private void BtnSerialScan_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(etControl.Text.Trim()))
            {
                string FromBtn = AppConstants.SERIALSCAN;
                GoToBarCode(FromBtn);
            }
            else
            {
                ShowAlertMessage("Please fill the control # field.");
            }
           
        }

        /// <summary>
        /// Serial Number scanning
        /// </summary>
        /// <param name="value"> check data is fron serial or UDI button</param>
        private void GoToBarCode(string value)
        {
            // Captures the whole current form, including attachments, panel images and the date
            // flags, in one object. Convert.ToInt32 on a null Tag yields 0, so a dropdown that was
            // never chosen is sent as id 0.
            VMEquipParselable vMEquipParselable = new VMEquipParselable
            {
                ControlId = etControl.Text,
                SerialId = etSerial.Text,
                AssetId = etAsset.Text,
                GS1_UDI = etUDI.Text,
                ModelId = Convert.ToInt32(etModel.Tag),
                ModelValue = etModel.Text,
                EQTypeId = Convert.ToInt32(etEQType.Tag),
                EQTypeValue = etEQType.Text,
                ModelName = etModelName.Text,
                ManufacturerId = Convert.ToInt32(etManufacturer.Tag),
                ManufacturerValue = etManufacturer.Text,
                DepartmentId = Convert.ToInt32(etDepartment.Tag),
                DepartmentValue = etDepartment.Text,
                LocationId = Convert.ToInt32(etLocation.Tag),
                LocationValue = etLocation.Text,
                DeviceInclusionId = Convert.ToInt32(etDeviceInclusion.Tag),
                DeviceIncludsionValue = etDeviceInclusion.Text,
                OwnershipValue = etOwnership.Text,
                SupplierId = Convert.ToInt32(etSupplier.Tag),
                SupplierValue = etSupplier.Text,
                RevisionValue = etRevision.Text,
                WarrantyDate = AppConstants.GetOnlyDateFromString(etWarrantyDate.Text),
                ServiceStartDate = AppConstants.GetOnlyDateFromString(etServiceStartDate.Text),
                ServiceExpDate = AppConstants.GetOnlyDateFromString(etServiceDate.Text),
                PurchaseDate = AppConstants.GetOnlyDateFromString(etPurchasedate.Text),
                PurchasePrice = etPurchasePrice.Text,
                POId = Convert.ToInt32(etPO.Tag),
                POValue = etPO.Text,
                ScheduledDate = AppConstants.GetOnlyDateFromString(etScheduleDate.Text),
                EquipmentText = etEquipmentText.Text,
                WorkOrderNotes = etWONotes.Text,
                AssignEnggId = Convert.ToInt32(etAssignedEngg.Tag),
                AssignEnggValue = etAssignedEngg.Text,
                SchedBy = GetRadioButtonSelectedTitle(),
                EQAttachment = lstAttachment,
                imgFrontPanel = imgFrontPanel,
                imgBackPanel = imgBackPanel,
                isWarranty = isWarranty,
                isServiceExp = isServiceExp,
                isServiceDate = isServiceDate,
                isPurchase = isPurchase,
                isSchedule = isSchedule
            };

            // The intent tells the scanner which fragment launched it, which button started the
            // scan (the UDI or serial constant passed in) and the trimmed control number.
            Intent nextScreen = new Intent(Application.Context, typeof(BarcodeScanActivity));
            nextScreen.PutExtra("Fragment", AppConstants.ADD_EQUIPMENT_SCAN_FRAGMENT);
            nextScreen.PutExtra(AppConstants.BARCODE_UDI_SERAIL, value);
            nextScreen.PutExtra(AppConstants.CONTROL_ID, etControl.Text.Trim());


            // The form snapshot is handed to BarcodeScanActivity through a static call before
            // StartActivity, so it is already stored when the activity launches.
            BarcodeScanActivity.GetPerFormPmList(vMEquipParselable);
            StartActivity(nextScreen);
        }

        /// <summary>
        /// Android raises FocusChange both when the field gains focus and when it loses it, and
        /// HasFocus is not checked, so the service contract date check runs on both.
        /// </summary>
        private void EtControl_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            CheckServiceContractDate();
        }

        /// <summary>
        /// Opens the shared text dialog in equipment-notes mode; the handlers below differ only in
        /// the ACTION value. Cancelable is false, so the user must leave through the dialog's own
        /// controls, and the text returns to this target fragment.
        /// </summary>
        private void WoNotes_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();

            DefaultActionTextFragment dialogFragment = new DefaultActionTextFragment();
            Bundle args = new Bundle();
            args.PutString(AppConstants.ACTION, AppConstants.EQUIPMENT_NOTES);
            args.PutString(AppConstants.Fragment, AppConstants.ADD_EQUIPMENT);

            dialogFragment.Arguments = args;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(ft, "wolist_search_dialog_fragment");

        }
        /// <summary>
        /// Same dialog as the notes handler, opened in equipment-text mode under the same fragment
        /// tag.
        /// </summary>
        private void EquipmentText_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();

            DefaultActionTextFragment dialogFragment = new DefaultActionTextFragment();
            Bundle args = new Bundle();
            args.PutString(AppConstants.ACTION, AppConstants.EQUIPMENT_TEXT);
            args.PutString(AppConstants.Fragment, AppConstants.ADD_EQUIPMENT);
            dialogFragment.Arguments = args;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(ft, "wolist_search_dialog_fragment");

        }
        /// <summary>
        /// Same dialog again, opened in work-order action-text mode.
        /// </summary>
        private void WoActionText_Click(object sender, EventArgs e)
        {
            FragmentTransaction ft = FragmentManager.BeginTransaction();

            DefaultActionTextFragment dialogFragment = new DefaultActionTextFragment();
            Bundle args = new Bundle();
            args.PutString(AppConstants.ACTION, AppConstants.WO_ACTION_TEXT);
            args.PutString(AppConstants.Fragment, AppConstants.ADD_EQUIPMENT);
            dialogFragment.Arguments = args;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(ft, "wolist_search_dialog_fragment");
        }

        #region Equipment Save, cancel reset etc button

        /// <summary>
        /// The action argument is not used to build the record; it is only passed to the success
        /// dialog as SUB_ACTION, so the dialog's result can tell which save path started the save.
        /// </summary>
        private void SaveEquipment(String action)
        {
            // Because of short-circuit evaluation, IsOtherValidation runs only when every
            // mandatory field is filled. Both failures lead to the same generic message.
            if (CheckDynamicValidated() && IsOtherValidation())
            {
                equipmentNew = new EquipmentInventory
                {
                    Gs1Udi = etUDI.Text.Trim(),
                    ControlNumber = etControl.Text.Trim(),
                    EquipmentSerial = etSerial.Text.Trim(),
                    AssetNumber = etAsset.Text.Trim(),
                    EquipmentModelId = Convert.ToInt32(etModel.Tag) != 0 ? Convert.ToInt32(etModel.Tag) : modelId,
                    ModelName = etModelName.Text.Trim(),
                    VenderManufacturerId = Convert.ToInt32(etManufacturer.Tag) != 0 ? Convert.ToInt32(etManufacturer.Tag) : manufactureId,
                    EquipmentTypeId = Convert.ToInt32(etEQType.Tag) != 0 ? Convert.ToInt32(etEQType.Tag) : eqtypeId,
                    DepartmentId = Convert.ToInt32(etDepartment.Tag) != 0 ? Convert.ToInt32(etDepartment.Tag) : departmentId,
                    LocationId = Convert.ToInt32(etLocation.Tag) != 0 ? Convert.ToInt32(etLocation.Tag) : locationId,
                    EquipmentDeviceInvId = Convert.ToInt32(etDeviceInclusion.Tag) != 0 ? Convert.ToInt32(etDeviceInclusion.Tag) : deviceIncludionId,
                    OwnershipID = Convert.ToInt32(etOwnership.Tag) != 0 ? Convert.ToInt32(etOwnership.Tag) : owershipId,
                    Ownership = string.IsNullOrWhiteSpace(etOwnership.Text) ? string.Empty : etOwnership.Text,
                    VendorSupplierId = Convert.ToInt32(etSupplier.Tag) != 0 ? Convert.ToInt32(etSupplier.Tag) : supplierId,
                    EmployeeId = Convert.ToInt32(etAssignedEngg.Tag) != 0 ? Convert.ToInt32(etAssignedEngg.Tag) : assignEnggId,
                    POId = Convert.ToInt32(etPO.Tag) != 0 ? Convert.ToInt32(etPO.Tag) : poId,
                    ScheduleBy = GetRadioButtonSelectedTitle(),
                    WONotes = etWONotes.Text.Trim(),
                    EquipmentRevision = etRevision.Text.Trim(),
                    EquipmentText = etEquipmentText.Text.Trim(),
                    EquipmentPurchaseCost = etPurchasePrice.Text != null && etPurchasePrice.Text != string.Empty ? Convert.ToDouble(etPurchasePrice.Text) : 0,
                    EquipmentWarrantyDate = string.IsNullOrWhiteSpace(etWarrantyDate.Text) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(etWarrantyDate.Text),
                    EquipmentServiceDate = string.IsNullOrWhiteSpace(etServiceDate.Text) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(etServiceDate.Text),
                    EquipmentSchedule = string.IsNullOrWhiteSpace(etServiceStartDate.Text) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(etServiceStartDate.Text),
                    EquipmentPurchaseDate = string.IsNullOrWhiteSpace(etPurchasedate.Text) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(etPurchasedate.Text),
                    StartDate = string.IsNullOrWhiteSpace(etScheduleDate.Text) ? DateTime.MinValue : AppConstants.GetOnlyDateFromString(etScheduleDate.Text),
                    isInspectionWOCreated = cbWoCreate.Checked,
                    LaborInitials = string.IsNullOrWhiteSpace(etWoLaborInitials.Text) ? string.Empty : etWoLaborInitials.Text,
                    LaborInitialsId = Convert.ToInt32(etWoLaborInitials.Tag) != 0 ? Convert.ToInt32(etWoLaborInitials.Tag) : woLaborInitialsId,
                    WOTotalTime = string.IsNullOrWhiteSpace(etWoTotalTime.Text) ? 0 : Convert.ToDouble(etWoTotalTime.Text.Trim()),
                    IssueDate = AppConstants.GetDateFromString(etWoIssueDate.Text, etWoIssueTime.Text),
                    WOStatusId = Convert.ToInt32(etWoStatus.Tag) != 0 ? Convert.ToInt32(etWoStatus.Tag) : woStatusId,
                    WOStatus = string.IsNullOrWhiteSpace(etWoStatus.Text) ? string.Empty : etWoStatus.Text,
                    WoActionText = string.IsNullOrWhiteSpace(etWoActionText.Text) ? string.Empty : etWoActionText.Text

                };

                // GetValidationStatus checks the control number and serial. An empty string means
                // the record may be saved; any other text is shown to the user as the reason and
                // nothing is saved.
                equipmentManager = new EquipmentManager();
                string strValidation = equipmentManager.GetValidationStatus(equipmentNew.ControlNumber, equipmentNew.EquipmentSerial);

                if (strValidation == string.Empty)
                {
                    // The front and back panel images are added to the same list as the ordinary
                    // attachments, so they are saved through one AddNewEquipment call. If the save
                    // fails, the items added here are removed from the list again.
                    int attachmentCountBeforeSave = lstAttachment == null ? 0 : lstAttachment.Count;
                    // lstAttachment may be null at this point, so it is created lazily at each of
                    // the three places that add to it.
                    if (imgFrontPanel != null)
                    {
                        if (lstAttachment == null)
                        {
                            lstAttachment = new List<EQImage>();
                        }
                        lstAttachment.Add(imgFrontPanel);
                    }
                    if (imgBackPanel != null)
                    {
                        if (lstAttachment == null)
                        {
                            lstAttachment = new List<EQImage>();

                        }
                        lstAttachment.Add(imgBackPanel);
                    }
                    // Inspection attachments join only when the work-order checkbox is set.
                    // IsInspection is set on the objects in listInspectionAttachment themselves,
                    // so the flag stays set even if the save fails.
                    if (cbWoCreate.Checked && listInspectionAttachment.Count > 0)
                    {
                        foreach (var item in listInspectionAttachment)
                        {
                            if (lstAttachment == null)
                            {
                                lstAttachment = new List<EQImage>();

                            }
                            item.IsInspection = true;
                            lstAttachment.Add(item);
                        }
                    }
                    // The record and the combined attachment list go to AddNewEquipment in one
                    // call, which reports success as a bool.
                    bool IsEqRecordSaved = equipmentManager.AddNewEquipment(equipmentNew, lstAttachment);
                    if (IsEqRecordSaved.Equals(true))
                    {
                        // StopLoader is posted to the UI thread, then a non-cancelable OK-only
                        // dialog reports success with SAVE_EQU_ACTION. On success, the appended
                        // panel and inspection items stay in lstAttachment.
                        Activity.RunOnUiThread(() =>
                        {
                            StopLoader();
                        });
                        Bundle args = new Bundle();
                        args.PutString(AppConstants.ALERT_TITLE, "Equipment saved successfully.");
                        args.PutString(AppConstants.ACTION, AppConstants.SAVE_EQU_ACTION);
                        args.PutString(AppConstants.SUB_ACTION, action);
                        args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                        args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
                        FragmentTransaction ft = FragmentManager.BeginTransaction();
                        CustomAlertDialogFragment dialogFragment = new CustomAlertDialogFragment();
                        dialogFragment.Arguments = args;
                        dialogFragment.Cancelable = false;
                        dialogFragment.SetTargetFragment(this, 1);
                        dialogFragment.Show(ft, "custom_dilog_fragment");



                    }
                    else
                    {
                        // Rolls back only what was appended. For example, 3 attachments before the
                        // save plus front, back and 2 inspection items makes 7, and RemoveRange(3,
                        // 4) restores the original 3. If the list was created during this save,
                        // the count was 0, so it is emptied but not set back to null.
                        if (lstAttachment != null)
                        {
                            lstAttachment.RemoveRange(attachmentCountBeforeSave, lstAttachment.Count - attachmentCountBeforeSave);
                        }
                        Activity.RunOnUiThread(() =>
                        {
                            StopLoader();
                        });

                    }
                }
                else
                {
                    // The record failed the manager's control/serial check; the loader is stopped
                    // and the returned message is shown.
                    Activity.RunOnUiThread(() =>
                    {
                        StopLoader();
                    });
                    ShowAlertMessage(strValidation);
                }



            }
            else
            {
                // Either the mandatory-field check or the extra validation failed.
                Activity.RunOnUiThread(() =>
                {
                    StopLoader();
                });
                ShowAlertMessage("Please fill all the mandatory fields.");
            }
        }

        /// <summary>
        /// Adds rules that depend on other controls: the Equipment and Float scheduling options
        /// require a schedule date, and a checked assign-engineer box requires an engineer.
        /// IsNullOrEmpty does not trim, so whitespace-only text passes here, unlike in
        /// CheckDynamicValidated.
        /// </summary>
        private bool IsOtherValidation()
        {

            if (rbEquipment.Checked || rbFloat.Checked)
            {
                if (string.IsNullOrEmpty(etScheduleDate.Text))
                {
                    return false;
                }
            }
            if (cbAssignedEngg.Checked)
            {
                if (string.IsNullOrEmpty(etAssignedEngg.Text))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// get all the mandatory fields and check for validation
        /// </summary>
        /// <returns>if value false or null the Edit text</returns>
        private bool CheckDynamicValidated()
        {
            // Stops at the first mandatory field whose text is empty after trimming. An empty
            // lstMandatoryFields list passes.
            foreach (VMMandatoryFields mf in lstMandatoryFields)
            {
                if (mf.TextField.Text.Trim().Equals(string.Empty))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        /* get selected attachment  
         * and send it to EditAttachmentFragment */

        public void GetSelectedAttachment(EQImage attachment, int position)
        {

            // Copies the EQImage into a parcelable VMAttachment so it can travel in the dialog's
            // Bundle.
            VMAttachment attach = new VMAttachment
            {
                EQAttachmentId = Convert.ToInt32(attachment.EquipmentImageId),
                AttachmentString = attachment.EquipmentImage,
                Description = attachment.EquipmentDescription,
                EqinvLocalId = attachment.EQImageLocalId,
                IsBack = attachment.IsBack,
                IsFront = attachment.IsFront,
                IsSync = attachment.IsSync
            };
            string combineNames = attachment.EquipmentName;
            // Splits the stored file name at its last '.', for example "photo.jpg" becomes the name
            // "photo" and the extension "jpg"; a name with no dot gets an empty extension.
            int dotIndex = combineNames.LastIndexOf('.');
            attach.Name = dotIndex >= 0 ? combineNames.Substring(0, dotIndex) : combineNames;
            attach.Ext = dotIndex >= 0 ? combineNames.Substring(dotIndex + 1) : string.Empty;


            // The list position goes along with the attachment under "pos", so the edit dialog's
            // result can be matched to its item in the list.
            Bundle args = new Bundle();
            args.PutParcelable(AppConstants.KEY_VMATTACHMENT, attach);
            args.PutInt("pos", position);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            EditAttachmentFragment dialogFragment = new EditAttachmentFragment
            {
                Cancelable = false,
                Arguments = args
            };
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Show(ft, "dialog_Attachment");
        }

        /// <summary>
        /// Relies on strDropDownField and strSelection being set by the caller before this is
        /// invoked; the dropdown dialog returns its choice to this fragment as target with request
        /// code 1.
        /// </summary>
        private void CallFragmentForSingleSelection()
        {
            Bundle args = new Bundle();
            args.PutString(AppConstants.FIELD, strDropDownField);
            args.PutString(AppConstants.FRAGMENT, AppConstants.ADD_EQUIPMENT);
            args.PutString(AppConstants.KEY_SELECTION, strSelection);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment dialogFragment = new DropdownSelectionDialogFragment();
            dialogFragment.Arguments = args;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Show(ft, "dialog_fragment");
        }

        /// <summary>
        /// With isEnable true, a model is selected. Type, manufacturer and model name are locked
        /// and filled from the model reference looked up by etModel.Tag. eqtypeId and manufactureId
        /// are also updated, so SaveEquipment's Tag-or-field fallback agrees with what is shown. If
        /// the lookup returns null, the fields are locked but keep their previous values.
        /// </summary>
        private void UpdateModelReferencedFields(bool isEnable)
        {
            if (isEnable)
            {

                etEQType.Enabled = false;
                etManufacturer.Enabled = false;
                etModelName.Enabled = false;
                equipmentManager = new EquipmentManager();
                VMEQModelReference vMEQModel = equipmentManager.GetModelReferenceById(Convert.ToInt32(etModel.Tag));
                if (vMEQModel != null)
                {
                    etEQType.Text = vMEQModel.EQTypeName;
                    etManufacturer.Text = vMEQModel.ManufaturerName;
                    etEQType.Tag = vMEQModel.EQTypeId;
                    eqtypeId = vMEQModel.EQTypeId;
                    etManufacturer.Tag = vMEQModel.ManufaturerId;
                    manufactureId = vMEQModel.ManufaturerId;
                    etModelName.Text = vMEQModel.EqModelName;
                }
            }
            else
            {
                // Resets the model-derived values to NONE with id 0. Only type and manufacturer
                // are re-enabled in this branch.
                etEQType.Tag = 0;
                eqtypeId = 0;
                etEQType.Text = AppConstants.NONE;
                etManufacturer.Text = AppConstants.NONE;
                etManufacturer.Tag = 0;
                manufactureId = 0;
                etModelName.Text = string.Empty;
                etEQType.Enabled = true;
                etManufacturer.Enabled = true;
            }
        }

        /// <summary>
        /// Unchecks every scheduling radio button except rbSelected, so the seven buttons act as
        /// one exclusive group. The comparison is by reference, rbSelected itself is left as it is,
        /// and passing null unchecks all seven.
        /// </summary>
        public void ClearRadioGroup(RadioButton rbSelected)
        {
            if (rbEQType.Checked)
            {
                if (rbEQType != rbSelected)
                    rbEQType.Checked = false;
            }
            if (rbDepartment.Checked)
            {
                if (rbDepartment != rbSelected)
                    rbDepartment.Checked = false;
            }
            if (rbEquipment.Checked)
            {
                if (rbEquipment != rbSelected)
                    rbEquipment.Checked = false;
            }
            if (rbFloat.Checked)
            {
                if (rbFloat != rbSelected)
                    rbFloat.Checked = false;
            }
            if (rbLocation.Checked)
            {
                if (rbLocation != rbSelected)
                    rbLocation.Checked = false;
            }
            if (rbModel.Checked)
            {
                if (rbModel != rbSelected)
                    rbModel.Checked = false;
            }
            if (rbNone.Checked)
            {
                if (rbNone != rbSelected)
                    rbNone.Checked = false;
            }
        }
    }

}
