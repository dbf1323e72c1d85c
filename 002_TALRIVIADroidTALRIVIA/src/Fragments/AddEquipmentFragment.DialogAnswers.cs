/*
 * Handles the answers that dialogs, pickers and the service-area spinner return to the equipment
 * form, and writes them into the form's widgets and the partial class's shared fields. A drop-down
 * answer fills the matching box, its Tag and an id field; an attachment edit updates a panel image
 * or a list entry; predefined text is appended to a box and stored in preferences. A yes answer
 * navigates away, clears the record-specific fields for a copy, starts the save on a background
 * thread, or opens the app's system settings. The picture dialogs start a camera or gallery flow,
 * and a long press on a toolbar button shows its name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.Equipment;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Models;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment
    {
        const string TAG = "AddEquipmentFragment";

        /// <summary>
        /// Local aliases of the shared request codes; Android returns the request code with the
        /// activity result, so it identifies which picker (front, back, multiple or inspection
        /// result) produced an image.
        /// </summary>
        const int REQUEST_CAMERA_SINGLE_FRONT = AppConstants.REQUEST_CAMERA_SINGLE_FRONT;
        const int REQUEST_CAMERA_SINGLE_BACK = AppConstants.REQUEST_CAMERA_SINGLE_BACK;
        const int REQUEST_CAMERA_MULTIPLE = AppConstants.REQUEST_CAMERA_MULTIPLE;
        const int REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT = AppConstants.REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT;
        const int SELECT_FILE_SINGLE_FRONT = AppConstants.SELECT_FILE_SINGLE_FRONT;
        const int SELECT_FILE_SINGLE_BACK = AppConstants.SELECT_FILE_SINGLE_BACK;
        const int SELECT_FILE_MULTIPLE = AppConstants.SELECT_FILE_MULTIPLE;
        const int SELECT_FILE_INSPECTION_RESULT = AppConstants.SELECT_FILE_INSPECTION_RESULT;

        string strBarcode = string.Empty;
        string strFragment = string.Empty;
        string strDropDownField = string.Empty;
        string strSelection = string.Empty;

        /// <summary>
        /// False until the service-area spinner has made its first (programmatic) selection; a
        /// later selection is the user's, and the lookups chosen for the previous area no longer
        /// apply.
        /// </summary>
        bool isResetServiceArea;
        bool isNotResetServiceArea;

        void SpinnerServiceAreas_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Only one area carries IsSelected: every flag is cleared before the chosen one is
            // set.
            foreach (var item in lstAreas)
            {
                item.IsSelected = false;
            }
            // e.Position is used directly as an index into lstAreas, so the spinner's adapter must
            // list the areas in the same order as lstAreas.
            lstAreas[e.Position].IsSelected = true;
            settingsManager.SetAreaSelected(lstAreas[e.Position]);
            // Example: the first selection lands on position 2 while isResetServiceArea is still
            // false, so nothing is reset; a later pick of position 0 differs from 2 and calls
            // SetNoneValue(0). Picking position 2 again resets nothing.
            if (isResetServiceArea && currentIndex != e.Position)
            {
                SetNoneValue(0);
            }
            // Updated after the comparison, so the next selection is compared with this one.
            currentIndex = e.Position;
            isResetServiceArea = true;
        }

        /// <summary>
        /// Empties the typed fields, the dates and the attachments; SetNoneValue puts the lookups
        /// back afterwards.
        /// </summary>
        void ResetForm()
        {
            // A control number that came from a barcode scan is kept.
            if (!IsFromBarcode)
            {
                etControl.Text = string.Empty;
            }
            etAsset.Text = string.Empty;
            etSerial.Text = string.Empty;
            etUDI.Text = string.Empty;
            etModelName.Text = string.Empty;
            etRevision.Text = string.Empty;
            etWarrantyDate.Text = string.Empty;
            etServiceDate.Text = string.Empty;
            etServiceStartDate.Text = string.Empty;
            etPurchasedate.Text = string.Empty;
            etScheduleDate.Text = string.Empty;
            etPurchasePrice.Text = string.Empty;
            etEquipmentText.Text = string.Empty;
            etWONotes.Text = string.Empty;
            etWoActionText.Text = string.Empty;
            // Unticking the assigned-engineer and create-work-order boxes belongs here too, since
            // SetNoneValue handles only the lookups.
            cbAssignedEngg.Checked = false;
            cbWoCreate.Checked = false;
            ClearAttachments();
        }

        void ClearAttachments()
        {
            // A new list is assigned rather than the old one cleared, so the adapter built around
            // lstAttachment is recreated with it below.
            lstAttachment = new List<EQImage>();
            // The inspection list is cleared in place, so its existing adapter only needs
            // notifying; the null-conditional call allows for that adapter not existing yet.
            listInspectionAttachment.Clear();
            // After this, a "Front" or "Back" answer to UpdateAttachment needs a panel image to be
            // set again first, because that method writes into these objects.
            imgFrontPanel = null;
            imgBackPanel = null;
            txtFrontImgName.Visibility = ViewStates.Gone;
            imgFrontClose.Visibility = ViewStates.Gone;
            txtBackImgName.Visibility = ViewStates.Gone;
            imgBackClose.Visibility = ViewStates.Gone;
            attachmentAdapter = new Adapters.AttachmentNameAdapter(lstAttachment, Activity, this, recyclerViewAttachments);
            recyclerViewAttachments.SetAdapter(attachmentAdapter);
            adapterInspectionResult?.NotifyDataSetChanged();
        }

        void ShowAlertMessage(string msg)
        {
            // Marshalled onto the UI thread so it can be called from the background save thread;
            // the dialog cannot be dismissed by tapping outside, offers only OK, and reports back
            // to this fragment as its target.
            Activity.RunOnUiThread(() =>
            {
                Bundle bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, msg);
                bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                var fragTransaction = FragmentManager.BeginTransaction();
                var customDialog = new CustomAlertDialogFragment();
                customDialog.Arguments = bundle;
                customDialog.Cancelable = false;
                customDialog.SetTargetFragment(this, 1);
                customDialog.Show(fragTransaction, "custom_dilog_fragment");
            });
        }

        #region Dialog answers

        /// <summary>
        /// Receives the item picked in the drop-down for the field named strField.
        /// </summary>
        public void updateResult(string data, int id, string strField)
        {
            // Strings are compared one after another; a field name that matches no branch is
            // ignored. Each branch keeps the box text, its Tag and the id field in step, so the
            // three always describe the same choice.
            if (strField == AppConstants.MODEL)
            {
                etModel.Text = data;
                etModel.Tag = id;
                modelId = id;
                // An id of 0 passes false and any other id passes true.
                UpdateModelReferencedFields(id != 0);
            }
            else if (strField == AppConstants.EQTYPE)
            {
                etEQType.Text = data;
                etEQType.Tag = id;
                eqtypeId = id;
            }
            else if (strField == AppConstants.OWNERSHIP)
            {
                etOwnership.Text = data;
                etOwnership.Tag = id;
                owershipId = id;
            }
            else if (strField == AppConstants.MANUFACTURER)
            {
                etManufacturer.Text = data;
                etManufacturer.Tag = id;
                manufactureId = id;
            }
            else if (strField == AppConstants.DEPARTMENT)
            {
                etDepartment.Text = data;
                etDepartment.Tag = id;
                departmentId = id;
            }
            else if (strField == AppConstants.SUPPLIER)
            {
                etSupplier.Text = data;
                etSupplier.Tag = id;
                supplierId = id;
            }
            else if (strField == AppConstants.PO)
            {
                etPO.Text = data;
                etPO.Tag = id;
                poId = id;
            }
            else if (strField == AppConstants.LOCATION)
            {
                etLocation.Text = data;
                etLocation.Tag = id;
                locationId = id;
            }
            else if (strField == AppConstants.DEVICE_INCLUSION)
            {
                etDeviceInclusion.Text = data;
                etDeviceInclusion.Tag = id;
                deviceIncludionId = id;
            }
            else if (strField == AppConstants.ASSNG_ENG)
            {
                etAssignedEngg.Text = data;
                etAssignedEngg.Tag = id;
                assignEnggId = id;
            }
            else if (strField == AppConstants.REQUESTER)
            {
                // The requester answer is written to the labor-initials box and woLaborInitialsId.
                etWoLaborInitials.Text = data;
                etWoLaborInitials.Tag = id;
                woLaborInitialsId = id;
            }
            else if (strField == AppConstants.STATUS)
            {
                etWoStatus.Text = data;
                etWoStatus.Tag = id;
                woStatusId = id;
            }
        }

        /// <summary>
        /// The edited name and description of an attachment: "Front" and "Back" are the panel
        /// images, anything else is the attachment at pos.
        /// </summary>
        public void UpdateAttachment(VMAttachment attachment, int pos, string panel)
        {
            // The panel names are compared literally and case-sensitively; any other value is
            // treated as a list entry, so pos must be a valid index into lstAttachment.
            if (panel == "Front")
            {
                imgFrontPanel.EquipmentDescription = attachment.Description;
                imgFrontPanel.EquipmentName = attachment.Name;
                imgFrontPanel.EquipmentImage = attachment.AttachmentString;
                imgFrontPanel.EQImageLocalId = attachment.EqinvLocalId;
                // Only the panel's name label is refreshed here; no adapter is involved for the
                // front and back images.
                txtFrontImgName.Text = attachment.Name;
            }
            else if (panel == "Back")
            {
                imgBackPanel.EquipmentDescription = attachment.Description;
                imgBackPanel.EquipmentName = attachment.Name;
                imgBackPanel.EquipmentImage = attachment.AttachmentString;
                imgBackPanel.EQImageLocalId = attachment.EqinvLocalId;
                txtBackImgName.Text = attachment.Name;
            }
            else
            {
                lstAttachment[pos].EquipmentDescription = attachment.Description;
                lstAttachment[pos].EquipmentName = attachment.Name;
                lstAttachment[pos].EquipmentImage = attachment.AttachmentString;
                lstAttachment[pos].EQImageLocalId = attachment.EqinvLocalId;
                // Only the changed row is redrawn, not the whole list.
                attachmentAdapter.NotifyItemChanged(pos);
            }
        }

        /// <summary>
        /// Appends the chosen predefined text to its box on a new line.
        /// </summary>
        public void GetDesription(string des, string action)
        {
            // An action that matches none of the three boxes leaves target null, and nothing is
            // changed or stored.
            EditText target = null;
            string key = null;
            if (action == AppConstants.EQUIPMENT_TEXT)
            {
                target = etEquipmentText;
                key = AppConstants.PREDEFINE_EQTEXT;
            }
            else if (action == AppConstants.EQUIPMENT_NOTES)
            {
                target = etWONotes;
                key = AppConstants.PREDEFINE_EQNOTES;
            }
            else if (action == AppConstants.WO_ACTION_TEXT)
            {
                target = etWoActionText;
                key = AppConstants.PREDEFINE_WO_ACTION_TEXT;
            }
            if (target != null)
            {
                // Example: an empty or whitespace-only box given "A" becomes "A"; a box holding
                // "A" given "B" becomes "A\nB".
                target.Text = string.IsNullOrWhiteSpace(target.Text) ? des : target.Text + "\n" + des;
                // The whole box text, not just the added line, is saved under the key for that
                // box.
                AppPreferences.getInstance().putStringAction(key, target.Text);
            }
        }

        public void onYes(string action, string subAction, int pos)
        {
            if (action == AppConstants.SAVE_EQU_ACTION)
            {
                if (subAction == AppConstants.KEY_SAVE)
                {
                    // The drawer item is checked before the fragment is swapped so the menu
                    // matches the screen shown.
                    navigationView.Menu.FindItem(Resource.Id.menu_add_equipment).SetChecked(true);
                    ((MainActivity)Activity).LoadFragmentManager(new EquipmentsListFragment(), false);
                }
                else if (subAction == AppConstants.KEY_INCOM_INSP)
                {
                    navigationView.Menu.FindItem(Resource.Id.menu_work_orders).SetChecked(true);
                    // The just-saved record is looked up by its control number to pass its local
                    // id to the work-order screen; if none is found, 0 is passed.
                    var equipment = new EquipmentManager().GetEquipmentByControlno(etControl.Text);
                    Bundle bundle = new Bundle();
                    bundle.PutString(AppConstants.KEY_BARCODE, etControl.Text);
                    bundle.PutString(AppConstants.KEY_INCOM_INSP, AppConstants.KEY_INCOM_INSP);
                    bundle.PutInt("equipID", equipment != null ? equipment.EQInvLocalId : 0);
                    ((MainActivity)Activity).LoadFragmentManager(new CreateWorkOrderFragment { Arguments = bundle }, false);
                }
                else if (subAction == AppConstants.KEY_SAVECOPY)
                {
                    // The saved values stay for the next record; what identifies the saved one
                    // and its pictures is cleared.
                    if (!IsFromBarcode)
                    {
                        // Control number, serial, asset and UDI are cleared along with the
                        // pictures; a barcode-supplied control number is kept.
                        etControl.Text = string.Empty;
                    }
                    etSerial.Text = string.Empty;
                    etAsset.Text = string.Empty;
                    etUDI.Text = string.Empty;
                    ClearAttachments();
                }
            }
            else if (action == AppConstants.SAVE_EQU_CRE_Wo_ACTION)
            {
                // The loader is shown on the UI thread, then SaveEquipment runs on a new thread
                // with KEY_INCOM_INSP; the thread is kept in saveThread.
                Activity.RunOnUiThread(() => { StartLoader(false); });
                saveThreadDelegate = new ThreadStart(() => SaveEquipment(AppConstants.KEY_INCOM_INSP));
                saveThread = new Thread(saveThreadDelegate);
                saveThread.Start();
            }
            else if (action == AppConstants.PERMISSION_ACTION)
            {
                // Opens the system details page for this app's own package, where the user can
                // change its permissions.
                StartActivity(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                    Android.Net.Uri.Parse("package:" + Application.Context.PackageName)));
            }
        }

        /// <summary>
        /// A "no" answer needs no action for any dialog this form shows.
        /// </summary>
        public void onNo(string action, string subAction)
        {
        }

        /// <summary>
        /// First option of the picture dialogs: the camera.
        /// </summary>
        public void onEdtSelectFirst(string action, int currentPosition)
        {
            // Each branch sets the flag for its target before starting the capture, so the flag is
            // already set by the time the camera returns.
            if (action == AppConstants.ATTATCHMENT_ACTION)
            {
                isMultipleCameraSelected = true;
                SelectMultipleCamera();
            }
            else if (action == AppConstants.ATTATCHMENT_INSPECTION_RESULT)
            {
                isMultipleCameraSelected = true;
                SelectMultipleCameraInspectionResult();
            }
            else if (action == AppConstants.FRONT_ATTATCHMENT_ACTION)
            {
                isFrontCameraSelected = true;
                SelectSingleFrontImage();
            }
            else if (action == AppConstants.BACK_ATTATCHMENT_ACTION)
            {
                isBackCameraSelected = true;
                SelectSingleBackImage();
            }
        }

        /// <summary>
        /// Second option of the picture dialogs: the gallery.
        /// </summary>
        public void onEdtSelectSecond(string action, int currentPosition)
        {
            // Multiple attachments and inspection results use their own file pickers; only the
            // single panel images are picked through the chooser built below.
            if (action == AppConstants.ATTATCHMENT_ACTION)
            {
                isMultipleGallerySelected = true;
                SelectMultipleFiles();
            }
            else if (action == AppConstants.ATTATCHMENT_INSPECTION_RESULT)
            {
                isMultipleGallerySelected = true;
                SelectMultipleFilesInspectionResult();
            }
            else if (action == AppConstants.FRONT_ATTATCHMENT_ACTION || action == AppConstants.BACK_ATTATCHMENT_ACTION)
            {
                // Both flags are written so exactly one is true; for the front panel,
                // isFrontFileCameraSelected is true, isBackFileCameraSelected is false and the
                // request code is SELECT_FILE_SINGLE_FRONT.
                bool isFrontPanel = action == AppConstants.FRONT_ATTATCHMENT_ACTION;
                isFrontFileCameraSelected = isFrontPanel;
                isBackFileCameraSelected = !isFrontPanel;
                Intent intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionGetContent);
                StartActivityForResult(Intent.CreateChooser(intent, "Select File"), isFrontPanel ? SELECT_FILE_SINGLE_FRONT : SELECT_FILE_SINGLE_BACK);
            }
        }

        /// <summary>
        /// The picture dialogs' third and fourth options have no effect on this form.
        /// </summary>
        public void onEdtSelectThird(string action, int currentPosition)
        {
        }

        public void onEdtSelectFour(string action, int currentPosition)
        {
        }

        /// <summary>
        /// A long press on a toolbar button names what it does.
        /// </summary>
        public bool OnLongClick(View v)
        {
            // A view that matches no button shows no toast.
            string text = null;
            if (v == btnReset)
            {
                text = "Reset";
            }
            else if (v == btnIncomingInspection)
            {
                text = "Incoming Inspection";
            }
            else if (v == btnEquipmentCancel)
            {
                text = "Cancel";
            }
            else if (v == btnEquipmentSave)
            {
                text = "Save";
            }
            else if (v == btnEqSaveCopy)
            {
                text = "Copy & Save";
            }
            if (text != null)
            {
                Toast.MakeText(Activity, text, ToastLength.Short).Show();
            }
            // Returning true tells Android the long press is consumed, even for a view with no
            // name.
            return true;
        }

        #endregion
    }
}
