/*
 * Runs the click, long-click and permission flows for updating an equipment record. The
 * inspection-result and front-panel buttons first check storage and camera access. If both are
 * held, they open a Camera/Photos choice dialog aimed back at this fragment; if not, a Snackbar's
 * OK action records a request code and asks for both permissions. OnRequestPermissionsResult then
 * offers its own Camera/Photos list or falls back to a permission alert. Other handlers open the
 * action-text picker and the attachment editor as dialogs, and long presses show a two-second
 * tooltip. Fields such as currentRequestCode, isFront and the selection flags are shared across
 * the class.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Graphics;
using Java.Util;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Java.Interop;
using Android;
using Android.Content.PM;
using Android.Support.Design.Widget;
using Newtonsoft.Json;
using Java.Lang;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Java.Lang.Reflect;
using Android.Support.V4.App;
using Fragment = Android.App.Fragment;
using FragmentManager = Android.App.FragmentManager;
using DialogFragment = Android.App.DialogFragment;
using FragmentTransaction = Android.App.FragmentTransaction;

using AlertDialog = Android.App.AlertDialog;
using static Android.Telephony.TelephonyManager;
using Environment = Android.OS.Environment;
using Com.Tooltip;
using TALRIVIA.Droid.TALRIVIA.Classes;
using Refractored.Fab;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment : Fragment, IYesAlertNoListener, View.IOnLongClickListener, SendDataFromDialogListener, IGetActionDescription, IMultiSelectAlertListner, SendAttachmentToFragListener
    {
        string strFragment = string.Empty;
        string strDropDownField = string.Empty;
        string strSelection = string.Empty;
        string dateInStringFormat = string.Empty;
        
        /// <summary>
        /// Request codes for camera launches: 10 for multiple, 20 for single front and 30 for
        /// single back captures. The file-selection codes are taken from AppConstants instead of
        /// being fixed here.
        /// </summary>
        private static readonly int REQUEST_CAMERA_MULTIPLE = 10;
        private static readonly int REQUEST_CAMERA_SINGLE_FRONT = 20;
        private static readonly int REQUEST_CAMERA_SINGLE_BACK = 30;
        private static readonly int SELECT_FILE_MULTIPLE = AppConstants.SELECT_FILE_MULTIPLE;
        private static readonly int SELECT_FILE_SINGLE_FRONT = AppConstants.SELECT_FILE_SINGLE_FRONT;
        private static readonly int SELECT_FILE_SINGLE_BACK = AppConstants.SELECT_FILE_SINGLE_BACK;
        /// <summary>
        /// The inspection-result camera code is 10000, so its results stay apart from the plain
        /// multiple-camera code 10.
        /// </summary>
        private static readonly int REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT = 10000;
        private static readonly int SELECT_FILE_INSPECTION_RESULT = AppConstants.SELECT_FILE_INSPECTION_RESULT;
        public string saArea = string.Empty;
        public string IsSync = string.Empty;

        /// <summary>
        /// Both storage and camera must already be granted before the choice dialog opens; if
        /// either is missing, the permission path below runs instead.
        /// </summary>
        private void EtBtnInspectionResult_Click(object sender, EventArgs e)
        {
            if(ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.WriteExternalStorage) == Permission.Granted && ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.Camera) == Permission.Granted)
            {
                Bundle bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.ATTACHMENT_UPLOAD);
                // The ACTION value tells the shared multi-select dialog which attachment flow it
                // is serving. The other keys set its title, its two option labels and an
                // unselected OK state.
                bundle.PutString(AppConstants.ACTION, AppConstants.ATTATCHMENT_INSPECTION_RESULT);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, false);
                bundle.PutString(AppConstants.OPTION_ONE, AppConstants.CAMERA);
                bundle.PutString(AppConstants.OPTION_TWO, AppConstants.PHOTOS);

                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                CustomAlertDialogFragmentForMultiSelect alertDialog = new CustomAlertDialogFragmentForMultiSelect();
                
                alertDialog.Arguments = bundle;
                // Makes this fragment the dialog's target. Every dialog opened in these handlers
                // uses request code 1.
                alertDialog.SetTargetFragment(this, 1);
                alertDialog.Show(transaction, "custom_dilog_for_multiselect");
            }
            else
            {
                string[] requiredPermissions = {Manifest.Permission.WriteExternalStorage, Manifest.Permission.Camera};
                // The indefinite Snackbar stays until dismissed, and its lambda runs only when the
                // user taps OK. The user must therefore confirm before the system prompt appears.
                Snackbar.Make(rlMain, "File storage access is required to select files.", Snackbar.LengthIndefinite).SetAction("OK", a =>
                {
                    // currentRequestCode is picked from flags left by an earlier selection. If
                    // neither flag is true, it keeps whatever value it already had.
                    if (isMultipleGallerySelected)
                    {
                        currentRequestCode = SELECT_FILE_MULTIPLE;
                    }
                    else if (isMultipleCameraSelected)
                    {
                        currentRequestCode = REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT;
                    }

                    // Both permissions are requested together under WRITE_FILE_REQUEST, so the
                    // outcome always arrives in OnRequestPermissionsResult with two entries in
                    // request order: storage first, camera second.
                    RequestPermissions(requiredPermissions, AppConstants.WRITE_FILE_REQUEST);
                }).Show();
            }
        }

        private void WoActionText_Click(object sender, EventArgs e)
        {
            FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            DefaultActionTextFragment actionText = new DefaultActionTextFragment();
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ACTION, AppConstants.WO_ACTION_TEXT);
            bundle.PutString(AppConstants.Fragment, AppConstants.ADD_EQUIPMENT);
            actionText.Arguments = bundle;
            actionText.SetTargetFragment(this, 1);
            actionText.Cancelable = false;
            actionText.Show(fragmentTransaction, "wolist_search_dialog_fragment");
        }
       
        /// <summary>
        /// WRITE_FILE_REQUEST and CAMERA_REQUEST are handled the same way. After a grant, the list
        /// always leads to the multiple-camera or multiple-file selection, whichever button asked.
        /// Every other request code goes to the base implementation.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppConstants.WRITE_FILE_REQUEST || requestCode == AppConstants.CAMERA_REQUEST)
            {
                // Needs exactly two results and checks the first (storage); the camera result
                // at index 1 is checked when Camera is picked. An empty array, such as from a cancelled
                // prompt, falls through to the permission alert.
                if (grantResults.Length == 2 && grantResults[0] == Permission.Granted)
                {
                    // The order matters: args.Which is 0 for Camera and 1 for Photos in the
                    // handler below.
                    string[] items = { "Camera", "Photos" };
                    using (var alert = new Android.App.AlertDialog.Builder(Activity))
                    {
                        alert.SetTitle(AppConstants.ATTACHMENT_UPLOAD);

                        alert.SetItems(items, (d, args) =>
                        {
                            // The lambda captures grantResults, so the camera decision uses the
                            // answer given at prompt time. For example, storage granted with
                            // camera denied makes Photos work, while Camera opens the permission
                            // alert.
                            if (args.Which == 0 && grantResults[1] == Permission.Granted)
                            {
                                // The flag is set before selection starts, so a later Snackbar OK
                                // action sees it and records
                                // REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT.
                                isMultipleCameraSelected = true;
                                SelectMultipleCamera();
                            }
                            else if (args.Which == 0)
                            {
                                AlertOpenPermissionSupported();
                            }
                            else if (args.Which == 1)
                            {
                                // Photos needs only the storage grant already checked above. This
                                // path sets the gallery flag that the Snackbar lambda maps to
                                // SELECT_FILE_MULTIPLE.
                                isMultipleGallerySelected = true;
                                SelectMultipleFiles();
                            }
                        });

                        alert.Show();
                    }
                }
                else
                {
                    // Reached when fewer or more than two results come back, or when storage was
                    // denied.
                    AlertOpenPermissionSupported();
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Shows the permission alert with both OK and Cancel buttons, and NONE_ACTION as its
        /// sub-action. Setting Cancelable to false means back presses and outside taps cannot close
        /// it, so the user must answer through a button.
        /// </summary>
        private void AlertOpenPermissionSupported()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.PERMISSION);
            bundle.PutString(AppConstants.ACTION, AppConstants.PERMISSION_ACTION);
            bundle.PutString(AppConstants.SUB_ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment alertDialog = new CustomAlertDialogFragment();
            alertDialog.Arguments = bundle;
            alertDialog.Cancelable = false;
            alertDialog.SetTargetFragment(this, 1);

            alertDialog.Show(transaction, "custom_dilog_fragment");
        }

        private void EtBtnFrontImg_Click(object sender, EventArgs e)
        {
            // isFront is set first, even when the only result is the single-image message below.
            isFront = true;
            // The front panel holds at most one image. Once imgFrontPanel exists, the button shows
            // a message instead of offering a new upload.
            if (imgFrontPanel == null)
            {

                if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.WriteExternalStorage) == Permission.Granted && ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.Camera) == Permission.Granted)
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString(AppConstants.ALERT_TITLE, "Please Select the option to upload attachment.");
                    // FRONT_ATTATCHMENT_ACTION marks the dialog's answer as a front-panel choice.
                    // Unlike the inspection-result dialog, no IS_OK_BUTTON_SELECTED value is put
                    // here.
                    bundle.PutString(AppConstants.ACTION, AppConstants.FRONT_ATTATCHMENT_ACTION);
                    bundle.PutString(AppConstants.OPTION_ONE, "Camera");
                    bundle.PutString(AppConstants.OPTION_TWO, "Photos");

                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    CustomAlertDialogFragmentForMultiSelect alertDialog = new CustomAlertDialogFragmentForMultiSelect();

                    alertDialog.Arguments = bundle;
                    alertDialog.SetTargetFragment(this, 1);
                    alertDialog.Show(transaction, "custom_dilog_for_multiselect");
                }
                else
                {
                    string[] requiredPermissions = { Manifest.Permission.WriteExternalStorage, Manifest.Permission.Camera };
                    Snackbar.Make(rlMain, "File storage access is required to select image.", Snackbar.LengthIndefinite).SetAction("OK", a =>
                    {
                        // Uses the same pattern as the inspection button, with single-front codes:
                        // 20 for the camera or SELECT_FILE_SINGLE_FRONT for a file. The
                        // permissions are still requested under WRITE_FILE_REQUEST.
                        if (isFrontCameraSelected)
                        {
                            currentRequestCode = REQUEST_CAMERA_SINGLE_FRONT;
                        }
                        else if (isFrontFileCameraSelected)
                        {
                            currentRequestCode = SELECT_FILE_SINGLE_FRONT;
                        }

                        RequestPermissions(requiredPermissions, AppConstants.WRITE_FILE_REQUEST);
                    }).Show();
                }
            }
            else
            {
                ShowAlertMessage("You could only select single image for this category.");
            }
        }

        /// <summary>
        /// This will launch the panel edit fragment.
        /// Pass image details to the fragment.
        /// </summary>
        private void TxtFrontImgName_Click(object sender, EventArgs e)
        {
            // Precondition: imgFrontPanel is non-null, because its id, image string, description
            // and local id are copied into the attachment passed to the editor.
            VMAttachment attachment = new VMAttachment();
            attachment.EQAttachmentId = Convert.ToInt32(imgFrontPanel.EquipmentImageId);
            attachment.AttachmentString = imgFrontPanel.EquipmentImage;
            attachment.Description = imgFrontPanel.EquipmentDescription;
            attachment.EqinvLocalId = imgFrontPanel.EQImageLocalId;
            // The FRONT_PANEL name and the "panel" value "Front" below both identify which panel
            // the editor is changing.
            attachment.Name = AppConstants.FRONT_PANEL;

            Bundle bd = new Bundle();
            // The editor receives the attachment as a Parcelable under KEY_VMATTACHMENT and is
            // shown as a dialog with this fragment as its target.
            bd.PutParcelable(AppConstants.KEY_VMATTACHMENT ,attachment);
            bd.PutString("panel", "Front");
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            EditAttachmentFragment editAttachmentFragment = new EditAttachmentFragment();
            editAttachmentFragment.Arguments = bd;
            editAttachmentFragment.SetTargetFragment(this, 1);
            editAttachmentFragment.Show(transaction, "dialog_Attachment");
        }
        
        public void onEdtSelectFour(string action, int currentPosition)
        {
        }

        /// <summary>
        /// Because the method is async void, callers continue at once. The tooltip is shown, the
        /// method waits 2000 ms and then dismisses it, unless a tap has already closed it through
        /// SetDismissOnClick. The view must be an ImageButton, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private async void ShowToolTip(View v, int top, string text)
        {
            var button = (ImageButton)v;
            var toolTip = new Tooltip.Builder(button)
                .SetText(text)
                .SetDismissOnClick(true)
                .SetCornerRadius(8)
                .SetGravity(top)
                .SetCancelable(true)
                .SetTextColor(Color.ParseColor("#FFFFFF"))
                .SetBackgroundColor(Color.ParseColor("#009D7F"))
                .Show();

            await Task.Delay(2000);
         
            toolTip.Dismiss();
        }

        /// <summary>
        /// Returns true for every view, which consumes the long press so no ordinary click follows
        /// it. Views not listed in the switch show no tooltip.
        /// </summary>
        public bool OnLongClick(View v)
        {
            var id = v.Id;

            switch (id)
            {
                // Each case places a short label above its button. For example, the save-equipment
                // FAB shows "Copy & Save", while the separate save image button shows "Save".
                case (Resource.Id.fabBtnInspectionResult):
                    ShowToolTip(v, (int)GravityFlags.Top, "Incoming Inspection"); break;
                case (Resource.Id.fabBtnSaveEquipment):
                    ShowToolTip(v, (int)GravityFlags.Top, "Copy & Save");
                    break;
                case (Resource.Id.fabBtnCancelEquipment):
                    ShowToolTip(v, (int)GravityFlags.Top, "Cancel");
                    break;
                case (Resource.Id.ivSaveEquipment):
                    ShowToolTip(v, (int)GravityFlags.Top, "Save");
                    break;
                case (Resource.Id.ivResetBtnUpdateEquip):
                    ShowToolTip(v, (int)GravityFlags.Top, "Reset");
                    break;
            }

            return true;
        }
    }
}
