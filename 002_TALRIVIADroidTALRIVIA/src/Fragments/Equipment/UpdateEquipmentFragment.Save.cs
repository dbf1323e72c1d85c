/*
 * Saves edits to an equipment inventory record from this fragment's form, and sets which form
 * fields can be edited. UpdateEquipment copies each view's text or Tag into equipmentInventory,
 * attaches panel images, saves through EquipmentManager and stops the progress loader on the UI
 * thread. After a successful save it either opens the work-order screen through Navigate or shows
 * a success alert. GetPreferenceValue fills the form from a parcelled equipment view model and
 * stored preferences. GetIntentData reads the launch arguments and, depending on sync state, calls
 * DisableControl and then turns department, location and save back on. The attachment button
 * checks storage and camera permissions before offering a camera-or-photos choice, and asks for
 * the permissions otherwise.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.OS;
using TALRIVIA.BL;
using TALRIVIA.Common;
using Android.Util;
using TALRIVIA.Models;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using static Android.Views.View;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Android.Support.V4.Content;
using Android.Support.Design.Widget;
using Android.Runtime;
using Java.Util;
using Android.Graphics;
using Newtonsoft.Json;
using System.Net.Http;
using TALRIVIA.DL;
using Android.Views.InputMethods;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment : Fragment, IYesAlertNoListener, IOnLongClickListener, SendDataFromDialogListener, IGetActionDescription, IMultiSelectAlertListner, SendAttachmentToFragListener
    {
        /// <summary>
        /// Closes the progress dialog, preferring the dialogFragment field and otherwise looking
        /// one up by the "dialog_progress" tag.
        /// </summary>
        private void StopLoader()
        {
            // Any exception while dismissing is swallowed, including when no fragment carries that
            // tag, so callers in both the success and error paths can always call this.
            try
            {
                if (dialogFragment != null)
                {
                    dialogFragment.Dismiss();
                }
                else
                {
                    var prev = (ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
                    prev.Dismiss();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies every form field into equipmentInventory, saves it with the collected images,
        /// then either goes on to the incoming-inspection work order or shows a success alert,
        /// depending on action. Any exception, including a failed number or date parse, is
        /// logged. In that case the loader is stopped, an error message is shown and nothing is saved.
        /// </summary>
        void UpdateEquipment(string action)
        {
            try
            {
                // Text fields are trimmed before storing, so "  ABC " is saved as "ABC".
                equipmentInventory.ControlNumber = etControl.Text.Trim();
                equipmentInventory.EquipmentSerial = etSerial.Text.Trim();
                equipmentInventory.AssetNumber = etAsset.Text.Trim();
                equipmentInventory.Gs1Udi = etUDI.Text.Trim();

                equipmentInventory.ModelName = etModelName.Text.Trim();
                // Each lookup field uses the picker's Tag when it converts to a non-zero id and
                // otherwise falls back to the matching stored field. For example, Tag 5 gives 5,
                // while Tag 0 with modelId 12 gives 12. Convert.ToInt32 on a null Tag gives 0, so
                // it also falls back.
                equipmentInventory.EquipmentModelId = Convert.ToInt32(etModel.Tag) != 0 ? Convert.ToInt32(etModel.Tag) : modelId;
                equipmentInventory.VenderManufacturerId = Convert.ToInt32(etManufacturer.Tag) != 0 ? Convert.ToInt32(etManufacturer.Tag) : manufactureId;
                equipmentInventory.EquipmentTypeId = Convert.ToInt32(etEQType.Tag) != 0 ? Convert.ToInt32(etEQType.Tag) : eqtypeId;
                equipmentInventory.DepartmentId = Convert.ToInt32(etDepartment.Tag) != 0 ? Convert.ToInt32(etDepartment.Tag) : departmentId;
                equipmentInventory.LocationId = Convert.ToInt32(etLocation.Tag) != 0 ? Convert.ToInt32(etLocation.Tag) : locationId;
                equipmentInventory.EquipmentDeviceInvId = Convert.ToInt32(etDeviceInclusion.Tag) != 0 ? Convert.ToInt32(etDeviceInclusion.Tag) : deviceIncludionId;
                equipmentInventory.OwnershipID = Convert.ToInt32(etOwnership.Tag) != 0 ? Convert.ToInt32(etOwnership.Tag) : owershipId;
                // Ownership text is stored as typed, untrimmed, with blank text becoming an empty
                // string.
                equipmentInventory.Ownership = !string.IsNullOrWhiteSpace(etOwnership.Text) ? etOwnership.Text : string.Empty;
                // Supplier has no stored fallback, so a zero Tag is saved as 0.
                equipmentInventory.VendorSupplierId = Convert.ToInt32(etSupplier.Tag) != 0 ? Convert.ToInt32(etSupplier.Tag) : 0;
                equipmentInventory.EquipmentRevision = etRevision.Text.Trim();

                equipmentInventory.EquipmentPurchaseCost = etPurchasePrice.Text != string.Empty ? Convert.ToDouble(etPurchasePrice.Text.Trim()) : 0;

                // PO and assigned engineer take their Tag directly, with no fallback to a stored
                // id.
                equipmentInventory.POId = Convert.ToInt32(etPO.Tag);

                equipmentInventory.WONotes = etWONotes.Text.Trim();
                equipmentInventory.EquipmentText = etEquipmentText.Text.Trim();

                equipmentInventory.ServiceAreaId = saID;
                equipmentInventory.EmployeeId = Convert.ToInt32(etAssignedEngg.Tag);
                // ScheduleBy holds the label of the first checked schedule radio button, or an
                // empty string when none is checked.
                equipmentInventory.ScheduleBy = this.GetRadioButtonSelectedTitle();

                // A blank date field is saved as DateTime.MinValue. Non-blank text is parsed with
                // GetOnlyDateFromString.
                equipmentInventory.EquipmentWarrantyDate = string.IsNullOrWhiteSpace(etWarrantyDate.Text) ? DateTime.MinValue : etWarrantyDate.Text.Trim().GetOnlyDateFromString();
                equipmentInventory.EquipmentServiceDate = string.IsNullOrWhiteSpace(etServiceDate.Text) ? DateTime.MinValue : etServiceDate.Text.Trim().GetOnlyDateFromString();
                equipmentInventory.EquipmentSchedule = string.IsNullOrWhiteSpace(etServiceStartDate.Text) ? DateTime.MinValue : etServiceStartDate.Text.Trim().GetOnlyDateFromString();
                equipmentInventory.EquipmentPurchaseDate = string.IsNullOrWhiteSpace(etPurchasedate.Text) ? DateTime.MinValue : etPurchasedate.Text.Trim().GetOnlyDateFromString();
                equipmentInventory.StartDate = string.IsNullOrWhiteSpace(etScheduleDate.Text) ? DateTime.MinValue : etScheduleDate.Text.Trim().GetOnlyDateFromString();

                // These work-order fields are copied whether or not cbWoCreate is checked. Only
                // the inspection attachments below depend on the checkbox.
                equipmentInventory.isInspectionWOCreated = cbWoCreate.Checked;
                equipmentInventory.LaborInitials = string.IsNullOrWhiteSpace(etWoLaborInitials.Text) ? string.Empty : etWoLaborInitials.Text;
                equipmentInventory.LaborInitialsId = Convert.ToInt32(etWoLaborInitials.Tag) != 0 ? Convert.ToInt32(etWoLaborInitials.Tag) : woLaborInitialsId;
                // A blank total-time field is stored as 0.
                equipmentInventory.WOTotalTime = string.IsNullOrWhiteSpace(etWoTotalTime.Text) ? 0 : Convert.ToDouble(etWoTotalTime.Text.Trim());
                // The issue timestamp is built from the separate date and time fields.
                equipmentInventory.IssueDate = AppConstants.GetDateFromString(etWoIssueDate.Text, etWoIssueTime.Text);
                equipmentInventory.WOStatusId = Convert.ToInt32(etWoStatus.Tag) != 0 ? Convert.ToInt32(etWoStatus.Tag) : woStatusId;
                equipmentInventory.WOStatus = string.IsNullOrWhiteSpace(etWoStatus.Text) ? string.Empty : etWoStatus.Text;
                equipmentInventory.WoActionText = string.IsNullOrWhiteSpace(etWoActionText.Text) ? string.Empty : etWoActionText.Text;

                // Panel images are appended to ImglstAttachment once, so a save repeated after a
                // failure does not send them again.
                if (imgFrontPanel != null)
                {
                    // The list is created lazily because ImglstAttachment may still be null when
                    // no other image was collected.
                    if (ImglstAttachment == null)
                        ImglstAttachment = new List<EQImage>();
                    if (!ImglstAttachment.Contains(imgFrontPanel))
                        ImglstAttachment.Add(imgFrontPanel);
                }
                if (imgBackPanel != null)
                {
                    if (ImglstAttachment == null)
                        ImglstAttachment = new List<EQImage>();
                    if (!ImglstAttachment.Contains(imgBackPanel))
                        ImglstAttachment.Add(imgBackPanel);
                }
                // Inspection attachments are marked IsInspection and appended to lstAttachment
                // only when the inspection work-order box is checked.
                if (cbWoCreate.Checked && listInspectionAttachment.Count > 0)
                {
                    foreach (var item in listInspectionAttachment)
                    {
                        item.IsInspection = true;
                        lstAttachment.Add(item);
                    }
                }

                // The save call blocks until it returns a success flag, so this method is expected
                // to run off the UI thread; that is why the UI work below is wrapped in
                // RunOnUiThread.
                equipmentManager = new EquipmentManager();
                bool result = equipmentManager.UpdateEquipment(equipmentInventory, ImglstAttachment);
                // The loader is stopped as soon as the save returns, before the result is checked,
                // so it closes on both success and failure.
                Activity.RunOnUiThread(() =>
                {
                    StopLoader();
                });

                // When the result is false, nothing follows the loader closing: no alert and no
                // navigation.
                if (result.Equals(true))
                {
                    // The action decides the follow-up. KEY_INCOM_INSP opens the work-order
                    // screen, KEY_SAVE shows the success alert, and any other action ends here.
                    if (action.Equals(AppConstants.KEY_INCOM_INSP))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            this.Navigate();
                        });
                    }
                    else if (action.Equals(AppConstants.KEY_SAVE))
                    {
                        // ACTION and SUB_ACTION travel with the alert, so the code handling its
                        // buttons can tell which flow raised it.
                        var bundle = new Bundle();
                        bundle.PutString(AppConstants.ALERT_TITLE, "Equipment updated successfully.");
                        bundle.PutString(AppConstants.ACTION, AppConstants.UPDATE_EQU_ACTION);
                        bundle.PutString(AppConstants.SUB_ACTION, action);
                        bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                        bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

                        var trans = FragmentManager.BeginTransaction();
                        // This local dialogFragment shadows the field, so StopLoader never
                        // dismisses this alert. Cancelable false means the user must press its
                        // button to close it.
                        var dialogFragment = new CustomAlertDialogFragment
                        {
                            Arguments = bundle,
                            Cancelable = false
                        };
                        // Setting this fragment as the target lets the dialog deliver its button
                        // result back here.
                        dialogFragment.SetTargetFragment(this, 1);
                        dialogFragment.Show(trans, "custom_dilog_fragment");
                    }

                }
            }
            catch (Exception ex)
            {
                // Parse errors, save errors and UI errors all end up here.
                ex.PrintErrorMessage();
                // Activity may be null if the fragment has been detached by the time the save
                // fails, so the UI update is skipped in that case.
                Activity?.RunOnUiThread(() =>
                {
                    StopLoader();
                    Toast.MakeText(Activity, "Unable to update equipment.", ToastLength.Short).Show();
                });
            }
        }

        /// <summary>
        /// Runs on the UI thread when called from UpdateEquipment. It marks Work Orders in the
        /// navigation menu, then hands the control number and inventory id to a new
        /// CreateWorkOrderFragment.
        /// </summary>
        void Navigate()
        {
            navigationView.Menu.FindItem(Resource.Id.menu_work_orders).SetChecked(true);

            int eqInvId = 0;
            // The saved record is looked up again by control number to get its inventory id. If
            // none is found, the id 0 is passed on.
            VMEquipment obj = new EquipmentManager().GetEquipmentByControlno(etControl.Text);
            if (obj != null)
            {
                eqInvId = Convert.ToInt32(obj.EQInvId);
            }
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.KEY_BARCODE, etControl.Text);
            // The key is stored as its own value, which acts as a flag for the receiving fragment.
            bundle.PutString(AppConstants.KEY_INCOM_INSP, AppConstants.KEY_INCOM_INSP);
            bundle.PutInt("equipID", eqInvId);
            var fragment = new CreateWorkOrderFragment { Arguments = bundle };
            ((MainActivity)Activity).LoadFragmentManager(fragment, false);
        }

        /// <summary>
        /// Checks the radio buttons in a fixed order and returns the first checked one's label, or
        /// an empty string if none is checked. GetPreferenceValue restores the choice through
        /// SetRadioButtonSelected.
        /// </summary>
        string GetRadioButtonSelectedTitle()
        {
            if (rbEQType.Checked)
                return rbEQType.Text;
            else if (rbDepartment.Checked)
                return rbDepartment.Text;
            else if (rbEquipment.Checked)
                return rbEquipment.Text;
            else if (rbFloat.Checked)
                return rbFloat.Text;
            else if (rbLocation.Checked)
                return rbLocation.Text;
            else if (rbModel.Checked)
                return rbModel.Text;
            else if (rbNone.Checked)
                return rbNone.Text;
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads the launch arguments and locks most of the form for records that may not be edited
        /// freely.
        /// </summary>
        void GetIntentData()
        {
            var data = Arguments;
            if (data != null)
            {
                strFragment = Arguments.GetString("Fragment");
                // Opened from the update flow, this branch reads the id, service area and
                // local-creation flag from Arguments but uses IsSync as it already stands.
                if (strFragment == AppConstants.UPDATE_EQUIPMENT)
                {
                    eqinvID = Arguments.GetInt("EqinvID");
                    saArea = Arguments.GetString("ServiceArea");
                    isLocallyCreated = Arguments.GetBoolean("IsLocallyCreated");
                    // Synced records, and unsynced records not created locally, get most controls
                    // disabled. Only unsynced, locally created records stay fully editable.
                    if (IsSync.Equals(AppConstants.BARCODE_ISSYNCH))
                    {
                        // DisableControl turns off save and sets department and location from
                        // disableControl, so the re-enabling lines must come after it.
                        DisableControl();
                        etDepartment.Enabled = true;
                        etLocation.Enabled = true;
                        btnEquipmentSave.Enabled = true;
                    }
                    else if (IsSync.Equals(AppConstants.BARCODE_ISSYNCH) == false && isLocallyCreated == false)
                    {
                        DisableControl();
                        etDepartment.Enabled = true;
                        etLocation.Enabled = true;
                        btnEquipmentSave.Enabled = true;
                    }
                }
                else if (strFragment == AppConstants.EQUIPMENT_LIST_FRAGMENT)
                {
                    // Opened from the equipment list, this branch reads the sync state from
                    // Arguments and derives the service area name from its id.
                    eqinvID = Arguments.GetInt(AppConstants.EQID, 0);
                    ServiceAreaID = Arguments.GetInt(AppConstants.SERVICE_AREA, 0);
                    saArea = AppConstants.GetServiceAreaName(ServiceAreaID);
                    IsSync = Arguments.GetString(AppConstants.BARCODE_SYNCH_RESULT);
                    isLocallyCretaed = Arguments.GetBoolean(AppConstants.ISLOCALLYCREATED);
                    if (IsSync.Equals(AppConstants.BARCODE_ISSYNCH))
                    {
                        DisableControl();
                        etDepartment.Enabled = true;
                        etLocation.Enabled = true;
                        btnEquipmentSave.Enabled = true;
                    }
                    else if (IsSync.Equals(AppConstants.BARCODE_IS_NOT_SYNCH) && isLocallyCretaed == false)
                    {
                        DisableControl();
                        etDepartment.Enabled = true;
                        etLocation.Enabled = true;
                        btnEquipmentSave.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turns off editing for identifiers, lookups, dates, notes, date-picker buttons, schedule
        /// radios, image buttons and save.
        /// </summary>
        void DisableControl()
        {
            etControl.Enabled = false;
            etSerial.Enabled = false;
            etAsset.Enabled = false;
            etUDI.Enabled = false;
            etModel.Enabled = false;
            etEQType.Enabled = false;
            etModelName.Enabled = false;
            etManufacturer.Enabled = false;
            etEQType.Enabled = false;
            // Department and location follow the disableControl field instead of being forced off.
            // Callers here enable them again afterwards anyway.
            etDepartment.Enabled = disableControl;
            etLocation.Enabled = disableControl;
            etDeviceInclusion.Enabled = false;
            etOwnership.Enabled = false;
            etSupplier.Enabled = false;
            etRevision.Enabled = false;
            etWarrantyDate.Enabled = false;
            etServiceDate.Enabled = false;
            etServiceStartDate.Enabled = false;
            etPurchasedate.Enabled = false;
            etScheduleDate.Enabled = false;
            etPO.Enabled = false;
            etBtnSelectAttachment.Enabled = false;
            etEquipmentText.Enabled = false;
            etWONotes.Enabled = false;
            etAssignedEngg.Enabled = false;
            etPurchasePrice.Enabled = false;

            imgBtnWarrantyDate.Enabled = false;
            imgBtnServiceDate.Enabled = false;
            imgBtnServiceStartDate.Enabled = false;
            imgBtnPurchaseDate.Enabled = false;
            imgBtnScheduleDate.Enabled = false;

            etManufacturer.Enabled = false;
            equipmentText.Enabled = false;
            woNotes.Enabled = false;

            rbDepartment.Enabled = false;
            rbEQType.Enabled = false;
            rbEquipment.Enabled = false;
            rbFloat.Enabled = false;
            rbLocation.Enabled = false;
            rbModel.Enabled = false;
            rbNone.Enabled = false;

            cbAssignedEngg.Enabled = false;

            btnEquipmentSave.Enabled = false;
            etBtnFrontImg.Enabled = false;
            etBtnBackImg.Enabled = false;
            etBtnSelectAttachment.Enabled = false;
        }

        /// <summary>
        /// Offers a camera-or-photos choice only when both the storage and camera permissions are
        /// already granted.
        /// </summary>
        private void EtBtnSelectAttachment_Click(object sender, EventArgs e)
        {
            if (ContextCompat.CheckSelfPermission(Activity, "android.permission.WRITE_EXTERNAL_STORAGE") == Permission.Granted && ContextCompat.CheckSelfPermission(Activity, "android.permission.CAMERA") == Permission.Granted)
            {
                var bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.ATTACHMENT_UPLOAD);
                bundle.PutString(AppConstants.ACTION, AppConstants.ATTATCHMENT_ACTION);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, false);
                bundle.PutString(AppConstants.OPTION_ONE, AppConstants.CAMERA);
                bundle.PutString(AppConstants.OPTION_TWO, AppConstants.PHOTOS);

                var trans = FragmentManager.BeginTransaction();
                // A multi-select dialog is used, targeted back at this fragment so the chosen
                // option returns here.
                var dialogFragment = new CustomAlertDialogFragmentForMultiSelect
                {
                    Arguments = bundle
                };
                dialogFragment.SetTargetFragment(this, 1);
                dialogFragment.Show(trans, "custom_dilog_for_multiselect");
            }
            else
            {
                string[] requiredPermissions = new string[] { "android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.CAMERA" };
                // Duration -2 is Snackbar.LengthIndefinite, so the message stays until the user
                // acts on it.
                Snackbar.Make(rlMain, "File storage access is required to select files.", -2)
                        .SetAction("OK", (a) =>
                        {
                            // Records which multi-select source was requested, based on the
                            // earlier selection flags, before the permission request. If neither
                            // flag is set, currentRequestCode is left unchanged.
                            if (isMultipleGallerySelected == true)
                                currentRequestCode = SELECT_FILE_MULTIPLE;
                            else if (isMultipleCameraSelected == true)
                                currentRequestCode = REQUEST_CAMERA_MULTIPLE;
                            // Android delivers the user's answer to this fragment's
                            // permission-result callback under WRITE_FILE_REQUEST.
                            RequestPermissions(requiredPermissions, AppConstants.WRITE_FILE_REQUEST);
                        }).Show();
            }
        }

        /// <summary>
        /// Fills the form from the "VMEquipment" parcelable and stored preferences. Nothing changes
        /// when there are no arguments or no parcelable.
        /// </summary>
        void GetPreferenceValue()
        {
            var data = Arguments;
            if (data != null)
            {
                strFragment = Arguments.GetString("Fragment");
                vmequip = (VMEquipParselable)data.GetParcelable("VMEquipment");
                if (vmequip != null)
                {
                    etModel.Text = vmequip.ModelValue;
                    etModel.Tag = vmequip.ModelId;

                    // A model id of 0 means no model was chosen, so the fields that depend on the
                    // model are updated with false; any other id uses true.
                    if (Convert.ToInt32(etModel.Tag) == 0)
                    {
                        UpdateModelReferencedFields(false);
                    }
                    else
                    {
                        UpdateModelReferencedFields(true);
                    }

                    // Control number, serial and asset come from app preferences, not from the
                    // parcel, and are then locked against edits. The asset uses the serial getter
                    // with the asset key.
                    etControl.Text = AppPreferences.getInstance().getUpdateEquipmentId(AppConstants.UPDATE_EQ_ID);
                    etSerial.Text = AppPreferences.getInstance().getUpdateEqSerailId(AppConstants.UPDATE_SERIAL_ID);
                    etAsset.Text = AppPreferences.getInstance().getUpdateEqSerailId(AppConstants.UPDATE_ASSET_ID);

                    etSerial.Enabled = false;
                    etControl.Enabled = false;
                    etAsset.Enabled = false;

                    etEQType.Text = vmequip.EQTypeValue;
                    etEQType.Tag = vmequip.EQTypeId;
                    etDepartment.Text = vmequip.DepartmentValue;
                    etDepartment.Tag = vmequip.DepartmentId;
                    etManufacturer.Text = vmequip.ManufacturerValue;
                    etManufacturer.Tag = vmequip.ManufacturerId;
                    etLocation.Text = vmequip.LocationValue;
                    etLocation.Tag = vmequip.LocationId;

                    etDeviceInclusion.Text = vmequip.DeviceIncludsionValue;
                    etDeviceInclusion.Tag = vmequip.DeviceInclusionId;
                    // Ownership gets only its text here. Its Tag is left as it was, so
                    // UpdateEquipment may fall back to the stored ownership id.
                    etOwnership.Text = vmequip.OwnershipValue;
                    etSupplier.Text = vmequip.SupplierValue;
                    etSupplier.Tag = vmequip.SupplierId;

                    etRevision.Text = vmequip.RevisionValue;

                    // Dates are written in Constants.DATE_FORMAT. UpdateEquipment later reads
                    // these fields back with GetOnlyDateFromString.
                    etWarrantyDate.Text = vmequip.WarrantyDate.ToString(Constants.DATE_FORMAT);
                    etServiceDate.Text = vmequip.ServiceExpDate.ToString(Constants.DATE_FORMAT);
                    etScheduleDate.Text = vmequip.ScheduledDate.ToString(Constants.DATE_FORMAT);
                    etServiceStartDate.Text = vmequip.SercviceDate.ToString(Constants.DATE_FORMAT);

                    etWONotes.Text = vmequip.WorkOrderNotes;
                    etEquipmentText.Text = vmequip.EquipmentText;

                    etAssignedEngg.Text = vmequip.AssignEnggValue;
                    etAssignedEngg.Tag = vmequip.AssignEnggId;

                    etModelName.Text = vmequip.ModelName;
                    etPO.Text = vmequip.POValue;
                    etPO.Tag = vmequip.POId;

                    // Restores the schedule radio choice that GetRadioButtonSelectedTitle reads
                    // when saving.
                    SetRadioButtonSelected(vmequip.SchedBy);
                }
            }
        }
    }
}
