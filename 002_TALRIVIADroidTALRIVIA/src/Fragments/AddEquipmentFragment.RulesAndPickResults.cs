/*
 * Prepares the add-equipment form and turns camera and gallery results into stored images. Setup
 * methods bind the service-area spinner, show required-field markers from EquipmentManager
 * settings, apply configurable captions from SettingManager, and reset pickers to NONE.
 * OnActivityResult chooses a branch by request code and resolves the returned URI to a file path
 * with GetActualPathFromFile, which uses GetDataColumn and the authority checks. It then resizes
 * the image on a pool thread into lstAttachment, listInspectionAttachment, imgFrontPanel or
 * imgBackPanel, and posts view updates back with RunOnUiThread. The camera branches read the
 * shared myUri field, each list is capped at six images, and the path field is shared by every
 * branch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using Newtonsoft.Json;
using static TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;
using Android.Text;
using Android.Graphics.Drawables;
using Com.Bumptech.Glide;
using TALRIVIA.Droid.TALRIVIA.Activities;
using Android.Content.Res;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment : Android.App.Fragment, SendDataFromDialogListener, View.IOnLongClickListener, SendAttachmentToFragListener, IYesAlertNoListener, IMultiSelectAlertListner, IGetActionDescription
    {
        /// <summary>
        /// Fills the service-area spinner from SettingManager.GetAreas and preselects the flagged
        /// area. Because += runs on each call, every call adds one more subscription of
        /// SpinnerServiceAreas_ItemSelected. The handler is attached before SetSelection, so the
        /// programmatic selection can reach it too.
        /// </summary>
        private void SetServiceAreaDropDown()
        {
            lstAreas = new List<Areas>();
            settingsManager = new SettingManager();
            // The loop below reads Count, so GetAreas has to return a list. An empty list binds an
            // empty spinner and leaves currentIndex unchanged.
            lstAreas = settingsManager.GetAreas();

            // The flag is cleared before the adapter and handler are attached, so it is false when
            // the first selection event arrives.
            isResetServiceArea = false;
            ServiceAreaListAdapter adapter = new ServiceAreaListAdapter(Activity, Resource.Layout.spinner_item, lstAreas);

            spinnerServiceAreas.Adapter = adapter;
            spinnerServiceAreas.ItemSelected += SpinnerServiceAreas_ItemSelected;

            int counter = lstAreas.Count;
            // The loop does not break, so the last flagged area wins. For example, with areas [A
            // off, B on, C on], SetSelection(1) and then SetSelection(2) run, and currentIndex
            // ends at 2.
            for (int i = 0; i < counter; i++)
            {
                if (lstAreas[i].IsSelected)
                {
                    spinnerServiceAreas.SetSelection(i);
                    currentIndex = i;
                }
            }

        }

        /// <summary>
        /// Resets the nine picker fields to NONE with Tag 0, and the purchase price to "0". It
        /// selects the rbNone radio option and records the caller's index in Previousindex.
        /// </summary>
        private void SetNoneValue(int previous)
        {
            etModel.Text = AppConstants.NONE;
            // Each picker gets Tag 0 together with the NONE text, so any code reading a Tag sees 0
            // for every reset field.
            etModel.Tag = 0;

            etEQType.Text = AppConstants.NONE;
            etEQType.Tag = 0;

            etManufacturer.Text = AppConstants.NONE;
            etManufacturer.Tag = 0;

            etDepartment.Text = AppConstants.NONE;
            etDepartment.Tag = 0;

            etLocation.Text = AppConstants.NONE;
            etLocation.Tag = 0;

            etDeviceInclusion.Text = AppConstants.NONE;
            etDeviceInclusion.Tag = 0;

            etOwnership.Text = AppConstants.NONE;
            etOwnership.Tag = 0;

            etSupplier.Text = AppConstants.NONE;
            etSupplier.Tag = 0;

            etPO.Text = AppConstants.NONE;
            etPO.Tag = 0;

            // Purchase price gets a numeric "0" rather than NONE, and its Tag is left as it was.
            etPurchasePrice.Text = "0";

            rbNone.Checked = true;

            // Only manufacturer and equipment type are re-enabled here. The other fields keep
            // whatever Enabled state they had.
            etManufacturer.Enabled = true;
            etEQType.Enabled = true;
            // Previousindex is written last, after every field has been reset.
            Previousindex = previous;
        }

        /// <summary>
        /// Hides all 22 required-field markers. Gone removes them from layout as well as hiding
        /// them, so hidden markers take no space. SetDynamicValidation calls this first, so only
        /// the fields it switches on afterward show a marker.
        /// </summary>
        private void RemoveRequireVisibility()
        {
            lblControl_Req.Visibility = ViewStates.Gone;
            lblSerial_Req.Visibility = ViewStates.Gone;
            lblModel_Req.Visibility = ViewStates.Gone;
            lblManufacturer_Req.Visibility = ViewStates.Gone;
            lblEqtype_Req.Visibility = ViewStates.Gone;
            lblDepartnment_Req.Visibility = ViewStates.Gone;
            lblLocation_Req.Visibility = ViewStates.Gone;
            lblDeviceInc_Req.Visibility = ViewStates.Gone;
            lblOwner_Req.Visibility = ViewStates.Gone;
            lblSupplier_Req.Visibility = ViewStates.Gone;
            lblRevison_Req.Visibility = ViewStates.Gone;
            lblModelName_Req.Visibility = ViewStates.Gone;
            lblWarrenty_Req.Visibility = ViewStates.Gone;
            lblService_date_Req.Visibility = ViewStates.Gone;
            lblServiceStart_date_Req.Visibility = ViewStates.Gone;
            lblPurchase_Req.Visibility = ViewStates.Gone;
            lblPO_Req.Visibility = ViewStates.Gone;
            lblEQText_Req.Visibility = ViewStates.Gone;
            lblEQNotes_Req.Visibility = ViewStates.Gone;
            lblScduleOneDate_Req.Visibility = ViewStates.Gone;
            lblAssignEngg_Req.Visibility = ViewStates.Gone;
            lblUDI_Req.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Rebuilds lstMandatoryFields from EquipmentManager.GetEquipmentRequiredFields. Only
        /// entries with IsOn set and one of seven field names are used. Each match shows the marker
        /// of one EditText and records that field. Entries that are off or have unknown names are
        /// skipped. A null result is treated as an empty list, which leaves all markers hidden.
        /// </summary>
        private void SetDynamicValidation()
        {
            try
            {
                // first make all UI "Required" text label invisible
                RemoveRequireVisibility();


                // The list is recreated on every call, so entries from earlier calls do not build
                // up. A field name repeated in the same data is still added twice.
                lstMandatoryFields = new List<VMMandatoryFields>();

                EquipmentManager equipmentManager = new EquipmentManager();
                List<EquipmentRequired> lstMandatoryData = equipmentManager.GetEquipmentRequiredFields();
                if (lstMandatoryData == null)
                {
                    lstMandatoryData = new List<EquipmentRequired>();
                }

                foreach (var item in lstMandatoryData)
                {
                    if (item.IsOn)
                    {
                        // The switch compares exact, case-sensitive strings. For example, an entry
                        // with FieldName "po_id" and IsOn true shows lblPO_Req and adds etPO to
                        // lstMandatoryFields. The name "PO_ID" would fall to default and be
                        // ignored.
                        switch (item.FieldName)
                        {
                            case "costcen_id":
                                InsertMandatoryData(item, etDepartment, lblDepartnment_Req);
                                break;

                            case "eqinv_id":
                                InsertMandatoryData(item, etControl, lblControl_Req);
                                break;

                            case "locatio_id":
                                InsertMandatoryData(item, etLocation, lblLocation_Req);
                                break;

                            case "eqtype_id":
                                InsertMandatoryData(item, etEQType, lblEqtype_Req);
                                break;

                            case "po_id":
                                InsertMandatoryData(item, etPO, lblPO_Req);
                                break;

                            case "eqserial":
                                InsertMandatoryData(item, etSerial, lblSerial_Req);
                                break;

                            case "employe_id":
                                InsertMandatoryData(item, etAssignedEngg, lblAssignEngg_Req);
                                break;

                            default:
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // A failure midway is only logged. Markers already shown stay visible, and
                // lstMandatoryFields keeps the entries added before the exception.
                Constants.PrintErrorMessage(ex);
            }
        }

        /// <summary>
        /// Shows the marker and appends one VMMandatoryFields entry. Caption is the raw field name,
        /// not the on-screen caption. IsMandatory copies IsOn, which is always true here because
        /// the only caller passes IsOn entries. TextField holds the EditText itself, so anyone
        /// reading it later sees the text current at that moment.
        /// </summary>
        private void InsertMandatoryData(EquipmentRequired item, EditText edtControl, TextView lblControl_Req)
        {
            lblControl_Req.Visibility = ViewStates.Visible;
            VMMandatoryFields obj = new VMMandatoryFields
            {
                Caption = item.FieldName,
                IsMandatory = item.IsOn,
                TextField = edtControl
            };
            lstMandatoryFields.Add(obj);
        }

        /// <summary>
        /// Applies configurable captions from SettingManager.GetDynamicLabels to the form's labels.
        /// Keys must match exactly, and any unknown key is ignored. If the same key appears twice,
        /// the later entry wins because it is applied last. A null or empty list leaves every label
        /// with its layout text.
        /// </summary>
        private void SetDynamicLabels()
        {
            SettingManager settingsMan = new SettingManager();
            List<DynamicLabelTordatix> arrLabel = settingsMan.GetDynamicLabels();

            if (arrLabel != null && arrLabel.Count > 0)
            {
                foreach (DynamicLabelTordatix item in arrLabel)
                {
                    // Each case passes its key string as the default too. For example, key "PO #"
                    // with a null value sets lblPO to "PO #", replacing any layout text.
                    switch (item.DynamicLabelKey)
                    {
                        case "Control #":
                            InsertDynamicLabel(item, lblControl, "Control #");
                            break;
                        case "Asset #":
                            InsertDynamicLabel(item, lblAsset, "Asset #");
                            break;
                        case "Serial #":
                            InsertDynamicLabel(item, lblSerial, "Serial #");
                            break;
                        case "GS1/UDI":
                            InsertDynamicLabel(item, lblUdi, "GS1/UDI");
                            break;
                        case "Model #":
                            InsertDynamicLabel(item, lblModel, "Model #");
                            break;
                        case "Manufacturer":
                            InsertDynamicLabel(item, lblManufacture, "Manufacturer");
                            break;
                        case "Device Inclusion":
                            InsertDynamicLabel(item, lblDebiceInclusion, "Device Inclusion");
                            break;
                        case "Department":
                            InsertDynamicLabel(item, lblDepartment, "Department");
                            break;
                        case "Location":
                            InsertDynamicLabel(item, lblLocation, "Location");
                            break;
                        case "Ownership":
                            InsertDynamicLabel(item, lblOwnership, "Ownership");
                            break;
                        case "Supplier":
                            InsertDynamicLabel(item, lblSupplier, "Supplier");
                            break;
                        case "Revision":
                            InsertDynamicLabel(item, lblRevision, "Revision");
                            break;
                        case "Model Name":
                            InsertDynamicLabel(item, lblModelName, "Model Name");
                            break;
                        case "Warranty Exp Date":
                            InsertDynamicLabel(item, lblWarrently, "Warranty Exp Date");
                            break;
                        case "Service Exp Date":
                            InsertDynamicLabel(item, lblServiceDate, "Service Exp Date");
                            break;
                        case "Placed in Service Date":
                            InsertDynamicLabel(item, lblStartDate, "Placed in Service Date");
                            break;
                        case "Purchase":
                            InsertDynamicLabel(item, lblPurchase, "Purchase");
                            break;
                        case "Purchase Price":
                            InsertDynamicLabel(item, lblPurchasePrice, "Purchase Price");
                            break;
                        case "Equipment Text":
                            InsertDynamicLabel(item, lblEquipmentText, "Equipment Text");
                            break;
                        case "PO #":
                            InsertDynamicLabel(item, lblPO, "PO #");
                            break;
                        case "Work Order Notes":
                            InsertDynamicLabel(item, lblWONotes, "Work Order Notes");
                            break;
                        case "Service Area":
                            InsertDynamicLabel(item, lblServiceArea, "Service Area");
                            break;
                        case "Schedule By":
                            InsertDynamicLabel(item, lblSheduleBy, "Schedule By");
                            break;
                        case "Schedule Date":
                            InsertDynamicLabel(item, lblScheduleDate, "Schedule Date");
                            break;
                        case "Assg Eng":
                            InsertDynamicLabel(item, lblCkAssign, "Assg Eng");
                            break;
                        case "Assigned Engineer":
                            InsertDynamicLabel(item, lblAssign, "Assigned Engineer");
                            break;
                        case "Equipment":
                            InsertDynamicLabel(item, lblRdEquipment, "Equipment");
                            break;
                        case "Float":
                            InsertDynamicLabel(item, lblRdFloat, "Float");
                            break;
                        case "None":
                            InsertDynamicLabel(item, lblRdNone, "None");
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Leaves the label untouched for a null item. The ?? operator substitutes the default only
        /// for a null value, so a non-null value, even an empty one, is shown as is.
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defString)
        {
            // use the stored label text when available, else the default text
            if (item != null)
            {
                label.Text = item.DynamicLabelValue ?? defString;
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Removes every item already in the menu, so this fragment contributes no option
            // entries.
            menu.Clear();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Activity.FindViewById searches the host activity's layout, so the host must contain
            // a view with id navigation. The result is kept in bottomNavigationView.
            bottomNavigationView = (Android.Support.Design.Widget.BottomNavigationView)Activity.FindViewById(Resource.Id.navigation);
            // PerformClick runs that view's click listener each time the fragment resumes.
            bottomNavigationView.PerformClick();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only clears the flag; nothing is written into outState.
            isNotResetServiceArea = false;
        }

        /// <summary>
        /// Dispatches activity results by request code. A Canceled result does nothing. The four
        /// camera codes are tested first and read the image from myUri instead of data. Gallery
        /// codes need Result.Ok and non-null data. They then split into multi-select results, which
        /// carry ClipData, and single results, which carry data.Data. The Task.Run calls are not
        /// awaited, so this method returns before resizing ends, and exceptions thrown inside a
        /// lambda never reach the catch below.
        /// </summary>
        public async override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // Any result other than Canceled is processed, and a cancelled capture leaves all
                // lists and panel images unchanged.
                if (resultCode != Result.Canceled)
                {
                    if (requestCode == REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT)
                    {
                        // The capture target is the myUri field, so it must already point at the
                        // photo file when the result arrives.
                        path = GetActualPathFromFile(myUri);
                        // The check counts existing items. With six already stored the alert shows
                        // and nothing is added; with five, this photo becomes the sixth.
                        if (listInspectionAttachment.Count >= 6)
                        {
                            ShowAlertMessage("You have reached the limit to upload attachments.");
                            return;
                        }

                        // Resizing runs on a pool thread. The list is appended there, so the image
                        // appears in the list only after the task finishes.
                        if (!string.IsNullOrEmpty(path))
                            Task.Run(async () =>
                            {
                                // Task.Delay(0) returns a completed task, so this await continues
                                // at once on the same pool thread.
                                await Task.Delay(0);
                                EQImage storeObj = new EQImage();
                                storeObj.EquipmentName = System.IO.Path.GetFileName(path);

                                // Resizing happens on the pool thread. Only the adapter
                                // notification is posted to the UI thread.
                                storeObj.EquipmentImage = AppConstants.resizeImage(path);

                                listInspectionAttachment.Add(storeObj);
                                Activity.RunOnUiThread(() => adapterInspectionResult.NotifyDataSetChanged());
                            });
                    }
                    else if (requestCode == REQUEST_CAMERA_MULTIPLE)
                    {
                        objAttachmentCamera = new EQImage();
                        path = GetActualPathFromFile(myUri);
                        // A null list is created first so the limit check can read Count.
                        if (lstAttachment == null)
                        {
                            lstAttachment = new List<EQImage>();
                        }

                        if (lstAttachment.Count >= 6)
                        {
                            ShowAlertMessage("You have reached the limit to upload attachments.");
                            return;
                        }

                        if (!string.IsNullOrEmpty(path))
                            Task.Run(async () =>
                            {
                                await Task.Delay(0);
                                EQImage storeObj = new EQImage();
                                storeObj.EquipmentName = System.IO.Path.GetFileName(path);
                                // The resized image is appended off the UI thread.
                                // DisplayRecylerView then runs on the UI thread and builds a new
                                // adapter over the whole list.
                                storeObj.EquipmentImage = AppConstants.resizeImage(path);
                                lstAttachment.Add(storeObj);
                                Activity.RunOnUiThread(() => DisplayRecylerView());
                            });
                    }
                    else if (requestCode == REQUEST_CAMERA_SINGLE_FRONT)
                    {
                        // imgFrontPanel is replaced before the path check. If the path is empty,
                        // it stays a new EQImage without an image, and neither the name nor the
                        // close icon is shown.
                        imgFrontPanel = new EQImage();
                        path = GetActualPathFromFile(myUri);
                        if (!string.IsNullOrEmpty(path))
                            Task.Run(async () =>
                            {
                                await Task.Delay(0);
                                imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);
                                imgFrontPanel.IsFront = true;
                                // IsFront on the image and the fragment's isFront flag are both
                                // set, but only after the resized image is in place.
                                isFront = false;

                                imgFrontPanel.EquipmentName = System.IO.Path.GetFileName(path);

                                // Each UI change is a separate post, and the posts run on the UI
                                // thread in the order they were made.
                                Activity.RunOnUiThread(() => { txtFrontImgName.Text = FRONT_PANEL; });

                                Activity.RunOnUiThread(() => { txtFrontImgName.Visibility = ViewStates.Visible; });
                                Activity.RunOnUiThread(() => { imgFrontClose.Visibility = ViewStates.Visible; });
                            });
                    }
                    else if (requestCode == REQUEST_CAMERA_SINGLE_BACK)
                    {
                        // This mirrors the front-panel branch, applied to imgBackPanel, isBack and
                        // the back-panel views.
                        imgBackPanel = new EQImage();
                        path = GetActualPathFromFile(myUri);
                        if (!string.IsNullOrEmpty(path))
                            Task.Run(async () =>
                            {
                                await Task.Delay(0);
                                imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
                                imgBackPanel.IsBack = true;
                                isBack = false;

                                imgBackPanel.EquipmentName = System.IO.Path.GetFileName(path);

                                Activity.RunOnUiThread(() => { txtBackImgName.Visibility = ViewStates.Visible; });
                                Activity.RunOnUiThread(() => { imgBackClose.Visibility = ViewStates.Visible; });
                                Activity.RunOnUiThread(() => { txtBackImgName.Text = BACK_PANEL; });
                            });
                    }

                    //from gallery
                    else if (resultCode == Result.Ok && data != null)
                    {
                        // ClipData is non-null for multi-item picks. When it is null, the single
                        // URI in data.Data is used in the else branch below.
                        var clipData = data.ClipData;
                        if (clipData != null)
                        {
                            if (requestCode == SELECT_FILE_INSPECTION_RESULT)
                            {
                                // The whole batch is accepted or rejected together. For example, 4
                                // stored plus 3 picked is 7, which is over 6, so the alert shows
                                // and none are added; 4 plus 2 is exactly 6 and is allowed.
                                if ((clipData.ItemCount + listInspectionAttachment.Count) > 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                // Every selected item is resolved and resized on one pool thread.
                                // This branch posts no adapter update after adding.
                                Task.Run(async () =>
                                {
                                    await Task.Delay(0);
                                    if (clipData != null)
                                    {
                                        for (int i = 0; i < clipData.ItemCount; i++)
                                        {
                                            Android.Net.Uri uri = clipData.GetItemAt(i).Uri;
                                            var inputStream = Activity.ApplicationContext.ContentResolver.OpenInputStream(uri);
                                            // path is the fragment field, reassigned for each
                                            // item. An item whose path resolves to null or empty
                                            // is skipped without a message.
                                            path = GetActualPathFromFile(uri);

                                            if (!string.IsNullOrEmpty(path))
                                            {
                                                EQImage storeObj = new EQImage();
                                                storeObj.EquipmentImage = AppConstants.resizeImage(path);
                                                storeObj.EquipmentName = System.IO.Path.GetFileName(path);

                                                listInspectionAttachment.Add(storeObj);
                                            }
                                        }
                                    }
                                });
                            }
                            else if (requestCode == SELECT_FILE_MULTIPLE)
                            {
                                if (lstAttachment == null)
                                {
                                    lstAttachment = new List<EQImage>();
                                }

                                // This uses the same all-or-nothing count rule as the inspection
                                // branch, applied to lstAttachment.
                                if ((clipData.ItemCount + lstAttachment.Count) > 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                Task.Run(async () =>
                                {
                                    await Task.Delay(0);
                                    if (clipData != null)
                                    {
                                        for (int i = 0; i < clipData.ItemCount; i++)
                                        {
                                            Android.Net.Uri uri = clipData.GetItemAt(i).Uri;
                                            var inputStream = Activity.ApplicationContext.ContentResolver.OpenInputStream(uri);
                                            string fileName = System.IO.Path.GetFileName(uri.Path);
                                            path = GetActualPathFromFile(uri);

                                            if (!string.IsNullOrEmpty(path))
                                            {
                                                // A new EQImage is made on each iteration, so each
                                                // item added is a separate object even though the
                                                // objAttachment field is reused.
                                                objAttachment = new EQImage();
                                                objAttachment.EquipmentName = System.IO.Path.GetFileName(path);
                                                objAttachment.EquipmentImage = AppConstants.resizeImage(path);
                                                lstAttachment.Add(objAttachment);
                                            }
                                        }
                                    }
                                });
                            }
                            else if (requestCode == SELECT_FILE_SINGLE_FRONT)
                            {
                                // This branch takes data.Data, the single result URI, even though
                                // ClipData was present.
                                Android.Net.Uri uri = data.Data;
                                imgFrontPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                if (!string.IsNullOrEmpty(path))
                                    Task.Run(async () =>
                                    {
                                        await Task.Delay(0);
                                        imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);
                                        imgFrontPanel.IsFront = true;
                                        isFront = false;
                                        imgFrontPanel.EquipmentName = System.IO.Path.GetFileName(path);

                                        Activity.RunOnUiThread(() => { txtFrontImgName.Text = FRONT_PANEL; });

                                        Activity.RunOnUiThread(() => { txtFrontImgName.Visibility = ViewStates.Visible; });
                                        Activity.RunOnUiThread(() => { imgFrontClose.Visibility = ViewStates.Visible; });
                                    });
                                else
                                {
                                    // A path that cannot be resolved clears both panel images
                                    // here, not just the front one.
                                    Snackbar.Make(rlMain, SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                    imgFrontPanel = null;
                                    imgBackPanel = null;
                                }
                            }
                            else if (requestCode == SELECT_FILE_SINGLE_BACK)
                            {
                                // The URI is resolved and imgBackPanel created before the task runs.
                                Android.Net.Uri uri = data.Data;
                                imgBackPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                if (!string.IsNullOrEmpty(path))
                                Task.Run(async () =>
                                {
                                    await Task.Delay(0);
                                    imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
                                    imgBackPanel.IsBack = true;
                                    isBack = false;
                                    imgBackPanel.EquipmentName = System.IO.Path.GetFileName(path);

                                    Activity.RunOnUiThread(() => { txtBackImgName.Visibility = ViewStates.Visible; });
                                    Activity.RunOnUiThread(() => { imgBackClose.Visibility = ViewStates.Visible; });
                                    Activity.RunOnUiThread(() => { txtBackImgName.Text = BACK_PANEL; });
                                });
                                else
                                {
                                    Snackbar.Make(rlMain, SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                    // Here only the back image is cleared, and the front image
                                    // keeps its value.
                                    imgBackPanel = null;
                                }
                            }
                        }
                        else
                        {
                            Android.Net.Uri uri = data.Data;

                            if (requestCode == SELECT_FILE_INSPECTION_RESULT)
                            {
                                // Single picks use the same at-most-six rule as the camera
                                // branches: the check is against the current count before adding.
                                if (listInspectionAttachment.Count >= 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                // Unlike the ClipData branch, an unresolved single pick shows the
                                // local-storage snackbar.
                                path = GetActualPathFromFile(uri);

                                if (!string.IsNullOrEmpty(path))
                                    Task.Run(async () =>
                                    {
                                        await Task.Delay(0);
                                        EQImage storeObj = new EQImage();
                                        storeObj.EquipmentName = System.IO.Path.GetFileName(path);
                                        storeObj.EquipmentImage = AppConstants.resizeImage(path);

                                        listInspectionAttachment.Add(storeObj);

                                    });
                                else
                                {
                                    Snackbar.Make(rlMain, SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                }
                            }
                            else if (requestCode == SELECT_FILE_MULTIPLE)
                            {
                                if (lstAttachment == null)
                                {
                                    lstAttachment = new List<EQImage>();
                                }

                                if (lstAttachment.Count >= 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                // The EQImage is created on the UI thread, and the pool task fills
                                // it and appends it to lstAttachment.
                                objAttachment = new EQImage();
                                path = GetActualPathFromFile(uri);

                                if (!string.IsNullOrEmpty(path))
                                    Task.Run(async () =>
                                    {
                                        await Task.Delay(0);
                                        objAttachment.EquipmentName = System.IO.Path.GetFileName(path);
                                        objAttachment.EquipmentImage = AppConstants.resizeImage(path);
                                        lstAttachment.Add(objAttachment);
                                    });
                                else
                                {
                                    Snackbar.Make(rlMain, SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                }
                            }
                            else if (requestCode == SELECT_FILE_SINGLE_FRONT)
                            {
                                // Path resolution happens before the task, so a failed lookup
                                // is reported to the user.
                                imgFrontPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                if (!string.IsNullOrEmpty(path))
                                Task.Run(async () =>
                                {
                                    await Task.Delay(0);
                                    imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);
                                    imgFrontPanel.IsFront = true;
                                    isFront = false;
                                    imgFrontPanel.EquipmentName = System.IO.Path.GetFileName(path);
                                    Activity.RunOnUiThread(() =>
                                    {
                                        txtFrontImgName.Text = FRONT_PANEL;
                                    });
                                    Activity.RunOnUiThread(() => { txtFrontImgName.Visibility = ViewStates.Visible; });
                                    Activity.RunOnUiThread(() => { imgFrontClose.Visibility = ViewStates.Visible; });
                                });
                                else
                                {
                                    Snackbar.Make(rlMain, SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                    imgFrontPanel = null;
                                }
                            }
                            else if (requestCode == SELECT_FILE_SINGLE_BACK)
                            {
                                // A failed lookup for the back panel in this branch clears both
                                // panel images.
                                imgBackPanel = new EQImage();
                                path = GetActualPathFromFile(uri);

                                if (!string.IsNullOrEmpty(path))
                                    Task.Run(async () =>
                                    {
                                        await Task.Delay(0);
                                        imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
                                        imgBackPanel.IsBack = true;
                                        isBack = false;
                                        imgBackPanel.EquipmentName = System.IO.Path.GetFileName(path);
                                        Activity.RunOnUiThread(() =>
                                        {
                                            txtBackImgName.Visibility = ViewStates.Visible;
                                        });
                                        Activity.RunOnUiThread(() =>
                                        {
                                            imgBackClose.Visibility = ViewStates.Visible;
                                        });
                                        Activity.RunOnUiThread(() =>
                                        {
                                            txtBackImgName.Text = BACK_PANEL;
                                        });
                                    });
                                else
                                {
                                    Snackbar.Make(rlMain, SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                    imgBackPanel = null;
                                    imgFrontPanel = null;
                                }
                            }


                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // This covers only the synchronous part of the method: the URI lookups, limit
                // checks and snackbars. Work inside the started tasks is not covered.
                Constants.PrintErrorMessage(ex);
                Snackbar.Make(rlMain, SOMETHING_WENT_WRONG, Snackbar.LengthShort).Show();
            }
        }

        /// <summary>
        /// Does the same steps as the inline back-panel lambdas, for a path the caller has already
        /// resolved. imgBackPanel must already be non-null, because this method fills it and does
        /// not create it.
        /// </summary>
        private async Task Photo_single_back(string path)
        {
            await Task.Delay(0);
            imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
            imgBackPanel.IsBack = true;
            isBack = false;

            imgBackPanel.EquipmentName = System.IO.Path.GetFileName(path);

            Activity.RunOnUiThread(() => { txtBackImgName.Visibility = ViewStates.Visible; });
            Activity.RunOnUiThread(() => { imgBackClose.Visibility = ViewStates.Visible; });
            Activity.RunOnUiThread(() => { txtBackImgName.Text = BACK_PANEL; });
        }

        /// <summary>
        /// This is the front-panel counterpart of Photo_single_back and has the same precondition
        /// on imgFrontPanel.
        /// </summary>
        private async Task Photo_single_front(string path)
        {
            await Task.Delay(0);
            imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);
            imgFrontPanel.IsFront = true;
            isFront = false;
            imgFrontPanel.EquipmentName = System.IO.Path.GetFileName(path);
            Activity.RunOnUiThread(() =>
            {
                txtFrontImgName.Text = FRONT_PANEL;
            });
            Activity.RunOnUiThread(() => { txtFrontImgName.Visibility = ViewStates.Visible; });
            Activity.RunOnUiThread(() => { imgFrontClose.Visibility = ViewStates.Visible; });
        }


        /// <summary>
        /// Builds a resized EQImage and appends it to lstAttachment. When lstAttachment is null,
        /// the call only creates an empty list, and the image built in this call is not stored. The
        /// empty catch discards every exception, including resize failures.
        /// </summary>
        private async Task Photo_multiple(string path)
        {
            try
            {
                await Task.Delay(0);
                objAttachment = new EQImage();
                objAttachment.EquipmentName = System.IO.Path.GetFileName(path);
                objAttachment.EquipmentImage = AppConstants.resizeImage(path);
                if (lstAttachment != null)
                {
                    lstAttachment.Add(objAttachment);
                    return;
                }

                if (lstAttachment == null)
                {
                    lstAttachment = new List<EQImage>();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// There is no limit check here, so the caller must enforce the six-item cap.
        /// listInspectionAttachment must be non-null.
        /// </summary>
        private async Task Photo_InspectionResult(string path)
        {
            await Task.Delay(0);
            EQImage storeObj = new EQImage();
            storeObj.EquipmentName = System.IO.Path.GetFileName(path);

            storeObj.EquipmentImage = AppConstants.resizeImage(path);

            listInspectionAttachment.Add(storeObj);
        }

        /// <summary>
        /// Resolves myUri itself into a local path, leaving the path field untouched. Only null is
        /// rejected, so an empty path would still go on to resizing.
        /// </summary>
        private async Task Camera_single_back()
        {
            await Task.Delay(0);
            imgBackPanel = new EQImage();
            string path = GetActualPathFromFile(myUri);
            if (path != null)
            {
                imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
                isBack = false;
                imgBackPanel.IsBack = true;

                imgBackPanel.EquipmentName = System.IO.Path.GetFileName(path);

                Activity.RunOnUiThread(() => { txtBackImgName.Visibility = ViewStates.Visible; });
                Activity.RunOnUiThread(() => { imgBackClose.Visibility = ViewStates.Visible; });
                Activity.RunOnUiThread(() => { txtBackImgName.Text = BACK_PANEL; });
            }
        }

        /// <summary>
        /// Unlike the back-panel version, this writes the resolved path into the shared path field.
        /// </summary>
        private async Task Camera_single_front()
        {
            await Task.Delay(0);
            imgFrontPanel = new EQImage();
            path = GetActualPathFromFile(myUri);
            if (path != null)
            {
                // load FrontPanel
                imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);

                isFront = false;
                imgFrontPanel.IsFront = true;
                imgFrontPanel.EquipmentName = System.IO.Path.GetFileName(path);
                Activity.RunOnUiThread(() =>
                {
                    txtFrontImgName.Text = FRONT_PANEL;
                });
                Activity.RunOnUiThread(() => { txtFrontImgName.Visibility = ViewStates.Visible; });
                Activity.RunOnUiThread(() => { imgFrontClose.Visibility = ViewStates.Visible; });
            }
        }

        /// <summary>
        /// Rebuilds the attachment grid with two columns and a new adapter over lstAttachment on
        /// every call. For a null or empty list it does nothing, so whatever adapter was set before
        /// stays.
        /// </summary>
        private void DisplayRecylerView()
        {
            if (lstAttachment != null && lstAttachment.Count > 0)
            {
                GridLayoutManager mLayoutManager = new GridLayoutManager(recyclerViewAttachments.Context, 2);
                recyclerViewAttachments.SetLayoutManager(mLayoutManager);
                attachmentAdapter = new AttachmentNameAdapter(lstAttachment, Activity, this, recyclerViewAttachments);
                recyclerViewAttachments.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewAttachments.SetAdapter(attachmentAdapter);
            }
        }

        /// <summary>
        /// This is the same rebuild for the inspection grid. It also stores
        /// adapterInspectionResult, which the inspection camera branch notifies after adding a
        /// photo.
        /// </summary>
        private void DisplayRecylerView2()
        {
            if (listInspectionAttachment != null && listInspectionAttachment.Count > 0)
            {
                GridLayoutManager mLayoutManager = new GridLayoutManager(recyclerViewInspectionResult.Context, 2);
                recyclerViewInspectionResult.SetLayoutManager(mLayoutManager);

                adapterInspectionResult = new AttachmentNameAdapter(listInspectionAttachment, Activity, this, recyclerViewInspectionResult);
                recyclerViewInspectionResult.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewInspectionResult.SetAdapter(adapterInspectionResult);


            }
        }


        /// <summary>
        /// Turns a picker or camera URI into a file path, or null. Document URIs are resolved by
        /// authority. Remaining content URIs are looked up through their _data column, and file
        /// URIs return their own path. Any exception posts StopLoader to the UI thread, because
        /// this method is also called from pool threads, then is logged and yields null.
        /// </summary>
        private string GetActualPathFromFile(Android.Net.Uri uri)
        {
            string path;
            try
            {
                // DocumentsContract needs API 19, so document handling is attempted only on KitKat
                // or newer.
                bool isKitKat = Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat;

                if (isKitKat && DocumentsContract.IsDocumentUri(Activity, uri))
                {
                    if (IsExternalStorageDocument(uri))
                    {
                        string docId = DocumentsContract.GetDocumentId(uri);
                        char[] chars = { ':' };
                        // A document id has the form type:rest. For example, "primary:DCIM/a.jpg"
                        // returns ExternalStorageDirectory + "/DCIM/a.jpg". An id with no colon
                        // makes split[1] throw, and the catch returns null. A non-primary volume
                        // falls through to the content-scheme lookup below.
                        String[] split = docId.Split(chars);
                        String type = split[0];
                        if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                        {
                            path = Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                            return path;
                        }
                    }

                    else if (IsDownloadsDocument(uri))
                    {

                        string id = DocumentsContract.GetDocumentId(uri);
                        // A "raw:" prefixed id is the path itself. Otherwise the id must parse as a
                        // long; a non-numeric id throws and ends with a null path through the catch.
                        if (id != null && id.StartsWith("raw:", System.StringComparison.Ordinal))
                        {
                            return id.Substring(4);
                        }
                        Android.Net.Uri contentUri = ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://downloads/public_downloads"), long.Parse(id));

                        path = GetDataColumn(Activity, contentUri, null, null);
                        return path;
                    }

                    else if (IsMediaDocument(uri))
                    {
                        string docId = DocumentsContract.GetDocumentId(uri);
                        char[] chars = { ':' };
                        String[] split = docId.Split(chars);
                        // For example, "image:17" queries the external images table with _id=17. A
                        // type other than image, video or audio leaves contentUri null.
                        String type = split[0];

                        Android.Net.Uri contentUri = null;
                        if ("image".Equals(type))
                        {
                            contentUri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
                        }
                        else if ("video".Equals(type))
                        {
                            contentUri = Android.Provider.MediaStore.Video.Media.ExternalContentUri;
                        }
                        else if ("audio".Equals(type))
                        {
                            contentUri = Android.Provider.MediaStore.Audio.Media.ExternalContentUri;
                        }

                        String selection = "_id=?";
                        String[] selectionArgs = new string[]
                        {
                        split[1]
                        };
                        path = GetDataColumn(Activity, contentUri, selection, selectionArgs);
                        return path;
                    }
                }
                if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
                {
                    // When IsGooglePhotosUri accepts the URI, its last path segment is returned as
                    // is, with no query.
                    if (IsGooglePhotosUri(uri))
                    {
                        path = uri.LastPathSegment;
                        return path;
                    }

                    path = GetDataColumn(Activity, uri, null, null);
                    return path;
                }
                else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
                {
                    path = uri.Path;
                    return path;
                }

                // Any other scheme yields null, which the gallery branches report with the
                // local-storage snackbar.
                return null;
            }
            catch (Exception ex)
            {
                Activity.RunOnUiThread(() =>
                 {
                     StopLoader();
                 });

                Constants.PrintErrorMessage(ex);

                return null;
            }
        }

        /// <summary>
        /// Get the value of the data column for this Uri. This is useful for
        /// MediaStore Uris, and other file-based ContentProviders.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="uri">The Uri to query.</param>
        /// <param name="selection">(Optional) Filter used in the query.</param>
        /// <param name="selectionArgs">(Optional) Selection arguments used in the query.</param>
        /// <returns>The value of the _data column, which is typically a file path.</returns>
        public static string GetDataColumn(Context context, Android.Net.Uri uri, string selection, string[] selectionArgs)
        {
            ICursor cursor = null;
            const string column = "_data";
            string[] projection =
            {
                column
            };

            try
            {
                // Only the _data column is requested, with no sort order.
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
                // Only the first row is read. A null or empty cursor returns null.
                if (cursor != null && cursor.MoveToFirst())
                {
                    // GetColumnIndexOrThrow throws if the provider has no _data column. The
                    // exception goes to the caller; the finally block still closes the cursor
                    // first.
                    int index = cursor.GetColumnIndexOrThrow(column);
                    return cursor.GetString(index);
                }
            }
            finally
            {
                // The finally block runs on every exit, including the return inside try, so the
                // cursor is always closed once it was opened.
                if (cursor != null)
                    cursor.Close();
            }
            return null;
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is ExternalStorageProvider.
         */
        public static bool IsExternalStorageDocument(Android.Net.Uri uri)
        {
            // Equals on the literal returns false for a null Authority, so URIs without an
            // authority fall through to the scheme checks.
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is DownloadsProvider.
         */
        public static bool IsDownloadsDocument(Android.Net.Uri uri)
        {
            // The comparison is exact and case-sensitive, the same as the other authority checks.
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is MediaProvider.
         */
        public static bool IsMediaDocument(Android.Net.Uri uri)
        {
            // A match here sends the URI to the media branch, which splits its document id into
            // type and row id.
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }
    }
}
