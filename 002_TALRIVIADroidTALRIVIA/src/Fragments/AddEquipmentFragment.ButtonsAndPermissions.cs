/*
 * Handles the button clicks of an equipment entry form: saving or save-and-copy on a background
 * thread after a 16-character check on the control number field, reset, cancel, jumping to a new
 * work order, and choosing a schedule basis with radio buttons. Attachment buttons first check
 * storage and camera permissions. If both are granted, a picker dialog opens with this fragment as
 * its target. If not, a Snackbar requests them under WRITE_FILE_REQUEST, and
 * OnRequestPermissionsResult then offers Camera or Photos. The flows share state through myUri,
 * currentRequestCode, the selection flags, and imgFrontPanel and imgBackPanel, which hold at most
 * one image each.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Android;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.Equipment;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Java.Lang;
using Java.Lang.Reflect;
using TargetInvocationException = Java.Lang.Reflect.InvocationTargetException;
using Environment = Android.OS.Environment;
using Exception = System.Exception;
using File = Java.IO.File;
using Files = Android.OS.FileUtils;
using Fragment = Android.App.Fragment;
using Uri = Android.Net.Uri;
using Thread = System.Threading.Thread;
using ThreadStart = System.Threading.ThreadStart;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment : Fragment, SendDataFromDialogListener, View.IOnLongClickListener, SendAttachmentToFragListener, IYesAlertNoListener, IMultiSelectAlertListner, IGetActionDescription
    {

        /// <summary>
        /// Returns true only when the Uri's authority exactly matches the Google Photos provider
        /// string, compared case-sensitively. The call is made on the literal, so a null Authority
        /// gives false, but a null uri throws.
        /// </summary>
        public static bool IsGooglePhotosUri(Uri uri)
        {
            return "com.google.android.apps.photos.content"
                .Equals(uri.Authority);
        }

        /// <summary>
        /// Marks the add-equipment menu item checked and swaps in the equipment list. Nothing typed
        /// into the form is saved on this path.
        /// </summary>
        private void BtnEquipmentCancel_Click(object sender, EventArgs e)
        {
            navigationView.Menu.FindItem(Resource.Id.menu_add_equipment).SetChecked(true);
            var equList = new EquipmentsListFragment();
            (Activity as MainActivity).LoadFragmentManager(equList, false);
        }

        /// <summary>
        /// The 16-character limit on etControl is checked on the UI thread before any work starts.
        /// For example, a 17-character control number only shows the alert: no loader appears and
        /// no thread is started.
        /// </summary>
        private void BtnEquipmentSave_Click(object sender, EventArgs e)
        {
            if (etControl.Text.Length <= 16)
            {
                // Click handlers already run on the UI thread, so RunOnUiThread runs StartLoader
                // at once, before the save thread starts.
                Activity.RunOnUiThread(() => { StartLoader(false); });

                // Each click builds a new thread and overwrites saveThread with it, so the field
                // holds only the most recent save.
                saveThreadDelegate = new ThreadStart(SavingEquipment);
                saveThread = new Thread(saveThreadDelegate);
                saveThread.Start();
            }
            else
            {
                ShowAlertMessage("xnumber should not be more than 16 characters");
            }
        }

        /// <summary>
        /// Runs on the background thread started by BtnEquipmentSave_Click. It repeats the length
        /// check, then calls SaveEquipment in KEY_SAVE mode. KEY_SAVECOPY is the other mode, used
        /// by the copy button.
        /// </summary>
        private void SavingEquipment()
        {
            if (etControl.Text.Length <= 16)
            {
                    SaveEquipment(AppConstants.KEY_SAVE);
            }
            else
            {
                ShowAlertMessage("xnumber should not be more than 16 characters");
            }
        }

        /// <summary>
        /// Clears the form first and then applies SetNoneValue(0), so the None default is set after
        /// the reset rather than being wiped by it.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            ResetForm();
            SetNoneValue(0);
        }

        /// <summary>
        /// If the control number already belongs to stored equipment, this opens a new work order
        /// for it directly. Otherwise it asks to save the equipment first through a confirmation
        /// dialog.
        /// </summary>
        private void BtnIncomingInspection_Click(object sender, EventArgs e)
        {
            var Equipment = new EquipmentManager().GetEquipmentByControlno(etControl.Text);

            if (Equipment != null)
            {
                navigationView.Menu.FindItem(Resource.Id.menu_work_orders).SetChecked(true);
                Bundle bundle = new Bundle();
                bundle.PutString(AppConstants.KEY_BARCODE, etControl.Text);
                // The key is also used as the value, so only the presence of KEY_INCOM_INSP
                // matters to the receiving fragment.
                bundle.PutString(AppConstants.KEY_INCOM_INSP, AppConstants.KEY_INCOM_INSP);
                // Stored with PutInt after an explicit cast, so the id must be read back as an
                // int.
                bundle.PutInt("equipID", ((int)Equipment.EQInvLocalId));
                CreateWorkOrderFragment fragment = new CreateWorkOrderFragment
                {
                    Arguments = bundle
                };
                (Activity as MainActivity).LoadFragmentManager(fragment, false);
            }
            else
            {

                // For equipment not yet stored, the mandatory fields are checked before the
                // control number length. A form with missing fields therefore gets the
                // mandatory-fields alert even if the number is too long.
                if (CheckDynamicValidated())
                {
                    if (etControl.Text.Length <= 16)
                    {
                        var transaction = FragmentManager.BeginTransaction();
                        var bundle = new Bundle();
                        bundle.PutString(AppConstants.ALERT_TITLE, "Do you want to save this equipment and create a new work order ?");
                        bundle.PutString(AppConstants.ACTION, AppConstants.SAVE_EQU_CRE_Wo_ACTION);
                        bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                        bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
                        var customAlertdialogFragment = new CustomAlertDialogFragment
                        {
                            Arguments = bundle
                        };
                        // The dialog reports the user's answer back to this fragment as its
                        // target, tagged with SAVE_EQU_CRE_Wo_ACTION. Making it non-cancelable
                        // forces an OK or Cancel choice.
                        customAlertdialogFragment.SetTargetFragment(this, 1);
                        customAlertdialogFragment.Cancelable = false;
                        customAlertdialogFragment.Show(transaction, "custom_dilog_fragment");
                    }
                    else
                    {
                        ShowAlertMessage("xnumber should not be more than 16 characters");
                    }
                }
                else
                {
                    ShowAlertMessage("Please fill all the mandatory fields.");
                }
            }
        }

        /// <summary>
        /// Same guard, loader and thread handling as BtnEquipmentSave_Click, but the thread runs
        /// SavingCpyingEquipment.
        /// </summary>
        private void BtnEqSaveCopy_Click(object sender, EventArgs e)
        {
            if (etControl.Text.Length <= 16)
            {
                Activity.RunOnUiThread(() => { StartLoader(false); });

                saveThreadDelegate = new ThreadStart(SavingCpyingEquipment);
                saveThread = new Thread(saveThreadDelegate);
                saveThread.Start();
            }
            else
            {
                ShowAlertMessage("xnumber should not be more than 16 characters");
            }
        }

        /// <summary>
        /// Runs on the background thread and saves in KEY_SAVECOPY mode. The length check was done
        /// by the click handler before the thread started.
        /// </summary>
        private void SavingCpyingEquipment()
        {
                SaveEquipment(AppConstants.KEY_SAVECOPY);
        }

        /// <summary>
        /// Maps a schedule-basis constant to its radio button. Every branch calls ClearRadioGroup
        /// before checking its button. The required marker on the schedule date is shown only for
        /// FLOAT and EQUIPMENT, which are the same two cases in which ImgBtnScheduleDate_Click
        /// opens the date picker. An unknown value leaves the buttons and the marker unchanged.
        /// </summary>
        private void SetRadioButtonSelected(string rbSelected)
        {
            if (rbSelected == AppConstants.NONE)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Gone;
                ClearRadioGroup(rbEquipment);
                rbNone.Checked = true;
            }
            else if (rbSelected == AppConstants.MODEL)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Gone;
                ClearRadioGroup(rbEquipment);
                rbModel.Checked = true;
            }
            else if (rbSelected == AppConstants.EQTYPE)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Gone;
                ClearRadioGroup(rbEquipment);
                rbEQType.Checked = true;
            }
            else if (rbSelected == AppConstants.LOCATION)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Gone;
                ClearRadioGroup(rbEquipment);
                rbLocation.Checked = true;
            }
            else if (rbSelected == AppConstants.FLOAT)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Visible;
                ClearRadioGroup(rbEquipment);
                rbFloat.Checked = true;
            }
            else if (rbSelected == AppConstants.DEPARTMENT)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Gone;
                ClearRadioGroup(rbEquipment);
                rbDepartment.Checked = true;
            }
            else if (rbSelected == AppConstants.EQUIPMENT)
            {
                lblScduleOneDate_Req.Visibility = ViewStates.Visible;
                ClearRadioGroup(rbEquipment);
                rbEquipment.Checked = true;
            }
        }

        /// <summary>
        /// Returns the label text of the first checked button, testing them in this fixed order. It
        /// returns an empty string when none is checked. The result is display text, not one of the
        /// AppConstants values that SetRadioButtonSelected takes.
        /// </summary>
        private string GetRadioButtonSelectedTitle()
        {
            if (rbEQType.Checked)
                return rbEQType.Text;
            if (rbDepartment.Checked)
                return rbDepartment.Text;
            if (rbEquipment.Checked)
                return rbEquipment.Text;
            if (rbFloat.Checked)
                return rbFloat.Text;
            if (rbLocation.Checked)
                return rbLocation.Text;
            if (rbModel.Checked)
                return rbModel.Text;
            if (rbNone.Checked)
                return rbNone.Text;
            return string.Empty;
        }

        /// <summary>
        /// WRITE_FILE_REQUEST and CAMERA_REQUEST are handled the same way, and every other request
        /// code goes to the base class. The click handlers request permissions as
        /// {WriteExternalStorage, Camera}, so grantResults[0] is storage and grantResults[1] is
        /// camera.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == AppConstants.WRITE_FILE_REQUEST || requestCode == AppConstants.CAMERA_REQUEST)
            {
                Log.Info(TAG, "Received response for Read File permission request.");
                // The attachment chooser opens only when exactly two results come back and the
                // first, storage, is granted. The camera result at index 1 is checked when Camera
                // is picked.
                // An empty result array, which Android can deliver when the request is
                // interrupted, goes to the settings prompt.
                if (grantResults.Length == 2 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    // The order matters: index 0 is Camera and index 1 is Photos, matching the
                    // args.Which checks below.
                    var itemArray = new[]
                    {
                            "Camera",
                            "Photos"
                        };

                    // The click lambda captures grantResults, so the camera grant is read when the
                    // user taps an item. Photos needs only the storage grant that was already
                    // checked.
                    using (Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(Activity))
                    {
                        dialog.SetTitle(AppConstants.ATTACHMENT_UPLOAD);
                        dialog.SetItems(itemArray, (d, args) =>
                        {
                            // Camera is launched only if the camera permission at index 1 was
                            // granted. A denied camera grant instead offers to open the settings.
                            if (args.Which == 0 && grantResults[1] == Android.Content.PM.Permission.Granted) //Camera
                            {
                                isMultipleCameraSelected = true;
                                SelectMultipleCamera();
                            }
                            else if (args.Which == 0)
                            {
                                AlertOpenPermissionSupported("Permission was not granted,Open setting to allow Camera access.");
                            }
                            else if (args.Which == 1) //Photos
                            {
                                isMultipleGallerySelected = true;
                                SelectMultipleFiles();
                            }
                        });
                        dialog.Show();
                    }
                }
                else
                {
                    AlertOpenPermissionSupported("Permission was not granted,Open setting to allow File storage access.");

                    Log.Info(TAG, "File permission was NOT granted.");
                }
            }
            else
            {
                // Request codes this fragment does not handle are passed through so other
                // permission flows still receive their results.
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Shows a non-cancelable permission dialog with PERMISSION_ACTION and NONE_ACTION as the
        /// sub-action. This fragment is the dialog's target, so the user's choice comes back here
        /// under request code 1.
        /// </summary>
        private void AlertOpenPermissionSupported(string alert)
        {
            var bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.PERMISSION);
            bundle.PutString(AppConstants.ACTION, AppConstants.PERMISSION_ACTION);
            bundle.PutString(AppConstants.SUB_ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            var transaction = FragmentManager.BeginTransaction();
            var customAlertdialogFragment = new CustomAlertDialogFragment
            {
                Arguments = bundle,
                Cancelable = false
            };
            customAlertdialogFragment.SetTargetFragment(this, 1);
            customAlertdialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        /// <summary>
        /// Opens the general attachment picker only when both storage and camera are already
        /// granted. Otherwise the Snackbar's OK button requests both permissions, and the answer
        /// arrives in OnRequestPermissionsResult.
        /// </summary>
        private void EtBtnSelectAttachment_Click(object sender, EventArgs e)
        {
            if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted
                && ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
            {
                var bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.ATTACHMENT_UPLOAD);
                bundle.PutString(AppConstants.ACTION, AppConstants.ATTATCHMENT_ACTION);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, false);
                bundle.PutString(AppConstants.OPTION_ONE, AppConstants.CAMERA);
                bundle.PutString(AppConstants.OPTION_TWO, AppConstants.PHOTOS);
                var transaction = FragmentManager.BeginTransaction();
                var customAlertdialogFragment = new CustomAlertDialogFragmentForMultiSelect
                {
                    Arguments = bundle
                };
                customAlertdialogFragment.SetTargetFragment(this, 1);
                customAlertdialogFragment.Show(transaction, "custom_dilog_for_multiselect");
            }
            else
            {
                string[] requiredPermissions = {
                    Android.Manifest.Permission.WriteExternalStorage,
                    Android.Manifest.Permission.Camera,
                };
                // The Snackbar is indefinite, so it stays until the user taps OK or it is
                // dismissed. Permissions are requested only from the OK action.
                Snackbar.Make(rlMain, "File storage access is required to select files.", Snackbar.LengthIndefinite).SetAction("OK", a =>
                {
                    // currentRequestCode is chosen from the flags left by an earlier pick: gallery
                    // wins over camera. If neither flag is set, the previous code is kept.
                    if (isMultipleGallerySelected)
                    {
                         currentRequestCode = SELECT_FILE_MULTIPLE;
                    }
                    else if (isMultipleCameraSelected)
                    {
                        currentRequestCode = REQUEST_CAMERA_MULTIPLE;
                    }
                    RequestPermissions(requiredPermissions, AppConstants.WRITE_FILE_REQUEST);
                }).Show();
            }
        }

        /// <summary>
        /// Same flow as EtBtnSelectAttachment_Click, but the dialog action is
        /// ATTATCHMENT_INSPECTION_RESULT and the camera path records
        /// REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT, so the results can be told apart from general
        /// attachments.
        /// </summary>
        private void EtBtnInspectionResult_Click(object sender, EventArgs e)
        {
            if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted
                && ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
            {
                var bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.ATTACHMENT_UPLOAD);
                bundle.PutString(AppConstants.ACTION, AppConstants.ATTATCHMENT_INSPECTION_RESULT);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, false);
                bundle.PutString(AppConstants.OPTION_ONE, AppConstants.CAMERA);
                bundle.PutString(AppConstants.OPTION_TWO, AppConstants.PHOTOS);
                var transaction = FragmentManager.BeginTransaction();
                var customAlertdialogFragment = new CustomAlertDialogFragmentForMultiSelect
                {
                    Arguments = bundle
                };
                customAlertdialogFragment.SetTargetFragment(this, 1);
                customAlertdialogFragment.Show(transaction, "custom_dilog_for_multiselect");
            }
            else
            {
                string[] requiredPermissions = {
                    Android.Manifest.Permission.WriteExternalStorage,
                    Android.Manifest.Permission.Camera,
                };
                Snackbar.Make(rlMain, "File storage access is required to select files.", Snackbar.LengthIndefinite).SetAction("OK", a =>
                {
                    if (isMultipleGallerySelected)
                    {
                        currentRequestCode = SELECT_FILE_MULTIPLE;
                    }
                    else if (isMultipleCameraSelected)
                    {
                        currentRequestCode = REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT;
                    }
                    RequestPermissions(requiredPermissions, AppConstants.WRITE_FILE_REQUEST);
                }).Show();
            }
        }

        /// <summary>
        /// Opens a system chooser for content of any MIME type and allows multiple items to be
        /// picked. The result comes back under SELECT_FILE_MULTIPLE. The gallery flag is set again
        /// here so it holds even when this method is reached without going through the dialog.
        /// </summary>
        private void SelectMultipleFiles()
        {
            isMultipleGallerySelected = true;
            Intent galleryIntent = new Intent();
            galleryIntent.SetType("*/*");
            galleryIntent.SetAction(Intent.ActionGetContent);
            galleryIntent.PutExtra(Intent.ExtraAllowMultiple, true);
            StartActivityForResult(Intent.CreateChooser(galleryIntent, "Select File"), SELECT_FILE_MULTIPLE);
        }

        /// <summary>
        /// Identical to SelectMultipleFiles except for the result code,
        /// SELECT_FILE_INSPECTION_RESULT, which keeps inspection-result files separate.
        /// </summary>
        private void SelectMultipleFilesInspectionResult()
        {
            isMultipleGallerySelected = true;
            Intent galleryIntent = new Intent();
            galleryIntent.SetType("*/*");
            galleryIntent.SetAction(Intent.ActionGetContent);
            galleryIntent.PutExtra(Intent.ExtraAllowMultiple, true);
            StartActivityForResult(Intent.CreateChooser(galleryIntent, "Select File"), SELECT_FILE_INSPECTION_RESULT);
        }

        /// <summary>
        /// Creates an empty jpg in the app's external Pictures folder and passes its Uri to the
        /// camera app as the output target. The Uri is kept in myUri because the captured image is
        /// written to that file, not returned in the result intent.
        /// </summary>
        private void SelectMultipleCamera()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            var mediaStorageDir = Application.Context.GetExternalFilesDir(Environment.DirectoryPictures);
            // "Attachment_" + 1 concatenates to the prefix "Attachment_1". CreateTempFile then
            // adds generated digits before ".jpg", so repeated captures get distinct file names.
            var mediaFile = File.CreateTempFile("Attachment_" + 1, ".jpg", mediaStorageDir);
            myUri = Uri.FromFile(mediaFile);
            // "output" is the extra key the capture intent reads for the destination Uri, the same
            // string as MediaStore.ExtraOutput.
            intent.PutExtra("output", myUri);
            // //start camera, wait for picture to be taken
            StartActivityForResult(intent, REQUEST_CAMERA_MULTIPLE);
        }

        /// <summary>
        /// Same capture setup as SelectMultipleCamera, but returns under
        /// REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT. Starting any capture overwrites myUri, so
        /// only the latest capture's file is tracked.
        /// </summary>
        private void SelectMultipleCameraInspectionResult()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            var mediaStorageDir = Application.Context.GetExternalFilesDir(Environment.DirectoryPictures);
            var mediaFile = File.CreateTempFile("Attachment_" + 1, ".jpg", mediaStorageDir);
            myUri = Uri.FromFile(mediaFile);
            intent.PutExtra("output", myUri);
            // //start camera, wait for picture to be taken
            StartActivityForResult(intent, REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT);
        }

        /// <summary>
        /// isFront is set before any check, so a later result can be assigned to the front panel.
        /// The front panel holds a single image: a new one can be picked only after
        /// ImgFrontClose_Click sets imgFrontPanel back to null.
        /// </summary>
        private void EtBtnFrontImg_Click(object sender, EventArgs e)
        {
            isFront = true;
            if (imgFrontPanel == null)
            {
                if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted
                && ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
                {
                    var bundle = new Bundle();
                    bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.ATTACHMENT_UPLOAD);
                    bundle.PutString(AppConstants.ACTION, AppConstants.FRONT_ATTATCHMENT_ACTION);
                    bundle.PutString(AppConstants.OPTION_ONE, AppConstants.CAMERA);
                    bundle.PutString(AppConstants.OPTION_TWO, AppConstants.PHOTOS);
                    var transaction = FragmentManager.BeginTransaction();
                    var customAlertdialogFragment = new CustomAlertDialogFragmentForMultiSelect
                    {
                        Arguments = bundle
                    };
                    customAlertdialogFragment.SetTargetFragment(this, 1);
                    customAlertdialogFragment.Show(transaction, "custom_dilog_for_multiselect");
                }
                else
                {
                    string[] requiredPermissions = {
                    Android.Manifest.Permission.WriteExternalStorage,
                    Android.Manifest.Permission.Camera,
                };
                    Snackbar.Make(rlMain, "File storage access is required to select image.", Snackbar.LengthIndefinite).SetAction("OK", a =>
                    {
                        // Records which front-image path to resume after the permission grant:
                        // camera if isFrontCameraSelected is set, otherwise file if
                        // isFrontFileCameraSelected is set. If neither is set, currentRequestCode
                        // is unchanged.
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
        /// Front-panel capture. It creates a temp jpg and sets myUri as SelectMultipleCamera does,
        /// and returns under REQUEST_CAMERA_SINGLE_FRONT.
        /// </summary>
        private void SelectSingleFrontImage()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            var mediaStorageDir = Application.Context.GetExternalFilesDir(Environment.DirectoryPictures);
            var mediaFile = File.CreateTempFile("Attachment_" + 1, ".jpg", mediaStorageDir);
            myUri = Uri.FromFile(mediaFile);
            intent.PutExtra("output", myUri);
            // //start camera, wait for picture to be taken
            StartActivityForResult(intent, REQUEST_CAMERA_SINGLE_FRONT);
        }
        /// <summary>
        /// Back-panel capture. It works the same way and returns under REQUEST_CAMERA_SINGLE_BACK.
        /// </summary>
        private void SelectSingleBackImage()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            var mediaStorageDir = Application.Context.GetExternalFilesDir(Environment.DirectoryPictures);
            var mediaFile = File.CreateTempFile("Attachment_" + 1, ".jpg", mediaStorageDir);
            myUri = Uri.FromFile(mediaFile);
            intent.PutExtra("output", myUri);
            // //start camera, wait for picture to be taken
            StartActivityForResult(intent, REQUEST_CAMERA_SINGLE_BACK);
        }

        /// <summary>
        /// Mirror of EtBtnFrontImg_Click for the back panel. It sets isBack, opens the picker with
        /// BACK_ATTATCHMENT_ACTION, or records REQUEST_CAMERA_SINGLE_BACK or
        /// SELECT_FILE_SINGLE_BACK before requesting permissions.
        /// </summary>
        private void EtBtnBackImg_Click(object sender, EventArgs e)
        {
            isBack = true;
            if (imgBackPanel == null)
            {
                if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted
                && ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
                {
                    var bundle = new Bundle();
                    bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.ATTACHMENT_UPLOAD);
                    bundle.PutString(AppConstants.ACTION, AppConstants.BACK_ATTATCHMENT_ACTION);
                    bundle.PutString(AppConstants.OPTION_ONE, AppConstants.CAMERA);
                    bundle.PutString(AppConstants.OPTION_TWO, AppConstants.PHOTOS);
                    var transaction = FragmentManager.BeginTransaction();
                    var customAlertdialogFragment = new CustomAlertDialogFragmentForMultiSelect
                    {
                        Arguments = bundle
                    };
                    customAlertdialogFragment.SetTargetFragment(this, 1);
                    customAlertdialogFragment.Show(transaction, "custom_dilog_for_multiselect");
                }
                else
                {
                    string[] requiredPermissions = {
                    Android.Manifest.Permission.WriteExternalStorage,
                    Android.Manifest.Permission.Camera,
                };
                    Snackbar.Make(rlMain, "File storage access is required to select image.", Snackbar.LengthIndefinite).SetAction("OK", a =>
                    {
                        if (isBackCameraSelected)
                        {
                            currentRequestCode = REQUEST_CAMERA_SINGLE_BACK;
                        }
                        else if (isBackFileCameraSelected)
                        {
                            currentRequestCode = SELECT_FILE_SINGLE_BACK;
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
        /// Removes the back image. A positive EQImageLocalId means the image is already stored, so
        /// its record is deleted through EquipmentManager. An id of 0 or less means it was never
        /// saved and is only dropped from the form.
        /// </summary>
        private void ImgBackClose_Click(object sender, EventArgs e)
        {
            if (imgBackPanel != null)
            {
                if (imgBackPanel.EQImageLocalId > 0)
                {
                    EquipmentManager dbManager = new EquipmentManager();
                    dbManager.DeleteEqAttachment(imgBackPanel);
                }

                txtBackImgName.Text = string.Empty;
                txtBackImgName.Visibility = ViewStates.Gone;
                imgBackClose.Visibility = ViewStates.Gone;

                imgBackPanel = new global::TALRIVIA.Models.EQImage();
                // Leaving imgBackPanel null is what lets EtBtnBackImg_Click accept a new image
                // instead of showing the single-image alert.
                imgBackPanel = null;
            }
        }

        /// <summary>
        /// Front-panel counterpart of ImgBackClose_Click. It deletes a stored record only when
        /// EQImageLocalId is positive, then hides the name and close icon and nulls imgFrontPanel.
        /// </summary>
        private void ImgFrontClose_Click(object sender, EventArgs e)
        {
            if (imgFrontPanel != null)
            {
                if (imgFrontPanel.EQImageLocalId > 0)
                {
                    EquipmentManager dbManager = new EquipmentManager();
                    dbManager.DeleteEqAttachment(imgFrontPanel);
                }

                txtFrontImgName.Text = string.Empty;
                txtFrontImgName.Visibility = ViewStates.Gone;
                imgFrontClose.Visibility = ViewStates.Gone;

                imgFrontPanel = new global::TALRIVIA.Models.EQImage();
                imgFrontPanel = null;
            }
        }

        /// <summary>
        /// Opens the edit dialog for the back image and requires imgBackPanel to be non-null. If
        /// EquipmentImageId is null, Convert.ToInt32 yields 0. The "panel" argument and this
        /// fragment as target let the dialog's result be matched to the back panel.
        /// </summary>
        private void TxtBackImgName_Click(object sender, EventArgs e)
        {
            var objVMAttachment = new VMAttachment
            {
                EQAttachmentId = Convert.ToInt32(imgBackPanel.EquipmentImageId),
                AttachmentString = imgBackPanel.EquipmentImage,
                Description = imgBackPanel.EquipmentDescription,
                EqinvLocalId = imgBackPanel.EQImageLocalId,
                Name = AppConstants.BACK_PANEL
            };

            var dialogEquipmentAttachment = new EditAttachmentFragment();
            var args = new Bundle();
            args.PutParcelable(AppConstants.KEY_VMATTACHMENT, objVMAttachment);
            args.PutString("panel", "Back");
            dialogEquipmentAttachment.Arguments = args;
            var transaction = FragmentManager.BeginTransaction();
            dialogEquipmentAttachment.Cancelable = false;
            dialogEquipmentAttachment.SetTargetFragment(this, 1);
            dialogEquipmentAttachment.Show(transaction, "dialog_Attachment");
        }

        /// <summary>
        /// Front-panel counterpart of TxtBackImgName_Click. It passes the image as a parcelable
        /// VMAttachment named FRONT_PANEL, with "Front" as the panel argument.
        /// </summary>
        private void TxtFrontImgName_Click(object sender, EventArgs e)
        {
            var objVMAttachment = new VMAttachment
            {
                EQAttachmentId = Convert.ToInt32(imgFrontPanel.EquipmentImageId),
                AttachmentString = imgFrontPanel.EquipmentImage,
                Description = imgFrontPanel.EquipmentDescription,
                EqinvLocalId = imgFrontPanel.EQImageLocalId,
                Name = AppConstants.FRONT_PANEL
            };

            var dialogEquipmentAttachment = new EditAttachmentFragment();
            var args = new Bundle();
            args.PutParcelable(AppConstants.KEY_VMATTACHMENT, objVMAttachment);
            args.PutString("panel", "Front");
            dialogEquipmentAttachment.Arguments = args;

            var transaction = FragmentManager.BeginTransaction();
            dialogEquipmentAttachment.Cancelable = false;
            dialogEquipmentAttachment.SetTargetFragment(this, 1);
            dialogEquipmentAttachment.Show(transaction, "dialog_Attachment");
        }

        /// <summary>
        /// The picker opens only when Equipment or Float is the schedule basis; for other choices
        /// the click does nothing. The callback shows only the date part in Constants.DATE_FORMAT,
        /// keeps the full DateTime in scheduleDate, and sets isSchedule to mark that a date was
        /// chosen.
        /// </summary>
        private void ImgBtnScheduleDate_Click(object sender, EventArgs e)
        {
            if (rbEquipment.Checked || rbFloat.Checked)
            {
                DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    etScheduleDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                    scheduleDate = time;
                    isSchedule = true;
                });

                frag.Show(FragmentManager, DatePickerFragment.TAG);
            }
        }
    }
}
