/*
 * Backs part of a work-order editing screen: it shows alert and labour-history dialogs, applies
 * server-defined field labels and settings-driven visibility, and marks required fields. It also
 * keeps the elapsed-time display, accepts camera and gallery attachments, handles permission
 * results, saves PM-task failure work orders on a background thread, and takes picker results into
 * the form. Status data moves in one direction: updateResult writes the status text and id tag,
 * CheckStaus reads that tag to choose a required-field set, and SetDynamicValidation turns the set
 * into lstMandatoryFields before the save paths call CheckDynamicValidated. The timer state
 * (timerCountInSeconds, startDateNew, startTimeNew, isTimer, isTimerDate) is shared between
 * TimerObj_Elapsed, the posted actionTimer and UpdateTimerValues.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;

using static TALRIVIA.Common.Constants;

using Color = Android.Graphics.Color;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
	public partial class UpdateWorkOrderFragment : Fragment, SendDataFromDialogListener, SendMultipleListFromFragListener,
		View.IOnLongClickListener, ISetClosedStatus, SendAttachmentToFragListener,
		IGetSignatureString, IGetSelectedOutcomeCallback, IYesAlertNoListener, IMultiSelectAlertListner,
		IGetPMTaskVisibility, IGetActionDescription, IYesAlertNoListenerAccept, IGetDailySignatureString,
		PriorityHours
	{
        /// <summary>
        /// Shows a non-cancelable alert with only an OK button, telling the user that the work
        /// order has no labor history. The fragment registers itself as the target with request
        /// code 1, so the dialog reports its result back here.
        /// </summary>
        internal void ShowNotFound()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, "No labor history found for this work order.");
            bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            var fragment = this;
            CustomAlertDialogFragment editNameDialog = new CustomAlertDialogFragment {Arguments = bundle};
            editNameDialog.SetTargetFragment(fragment, 1);
            editNameDialog.Cancelable = false;
            var transaction = FragmentManager.BeginTransaction();
            editNameDialog.Show(transaction, "custom_dilog_fragment");
        }

        /// <summary>
        /// Switches off editing for the start date and time, hours, lump sum, WO code, status,
        /// failure subcode and action fields. The date and time picker buttons, etWoType and
        /// etComponent keep their current state.
        /// </summary>
        private void DisableUI()
        {
            etStartDate.Enabled = false;
            etStartTime.Enabled = false;
            etHours.Enabled = false;
            etLaborLumpSum.Enabled = false;
            etWoCode.Enabled = false;
            etStatus.Enabled = false;
            etFailureSubCode.Enabled = false;
            etAction.Enabled = false;
        }

        /// <summary>
        /// Fetches the configured labels and writes each one to the matching TextView, chosen by
        /// DynamicLabelKey. A key with no case is ignored. If a key appears twice, the later item
        /// wins because it is written last. When the list is null or empty, every label keeps its
        /// layout text.
        /// </summary>
        private void SetDynamicLabels()
        {
            SettingManager settingManager = new SettingManager();
            List<DynamicLabelTordatix> dynamicLabelAresses = settingManager.GetDynamicLabels();
            if (dynamicLabelAresses != null && dynamicLabelAresses.Count > 0)
            {
                foreach (var item in dynamicLabelAresses)
                {
                    switch (item.DynamicLabelKey)
                    {

                        case ("WO"):
                            InsertDynamicLabel(item, lblWo, "WO");
                            break;
                        case ("Control #"):
                            InsertDynamicLabel(item, lblControl, "Control #");
                            break;
                        case ("EQ Type"):
                            // The fallback text for this key is "Work Order Type", not the key
                            // itself.
                            InsertDynamicLabel(item, lblEQType, "Work Order Type");
                            break;
                        case ("Department"):
                            InsertDynamicLabel(item, lblDepartnment, "Department");
                            break;
                        case ("Location"):
                            InsertDynamicLabel(item, lblLocation, "Location");
                            break;
                        case ("Priority"):
                            InsertDynamicLabel(item, lblPriority, "Priority");
                            break;
                        case ("WO Type"):
                            InsertDynamicLabel(item, lblWOType, "WO Type");
                            break;
                        case ("Issue Date"):
                            InsertDynamicLabel(item, lblIssueDate, "Issue Date");
                            break;
                        case ("Assg Eng"):
                            InsertDynamicLabel(item, lblAssgn, "Assg Eng");
                            break;
                        case ("Specialty"):
                            InsertDynamicLabel(item, lblSpeciality, "Specialty");
                            break;
                        case ("Failure/Subcode"):
                            InsertDynamicLabel(item, lblFailure, "Failure/Subcode");
                            break;
                        case ("Status"):
                            InsertDynamicLabel(item, lblStatus, "Status");
                            break;
                        case ("Status Date"):
                            InsertDynamicLabel(item, lblStatusDate, "Status Date");
                            break;
                        case ("Due Date"):
                            InsertDynamicLabel(item, lblDueDate, "Due Date");
                            break;
                        case ("Procedure"):
                            InsertDynamicLabel(item, lblProceudre, "Procedure");
                            break;
                        case ("Request"):
                            InsertDynamicLabel(item, lblRequest, "Request");
                            break;
                        case ("Action"):
                            InsertDynamicLabel(item, lblAction, "Action");
                            break;
                        case ("Hours"):
                            InsertDynamicLabel(item, lblHour, "Hours");
                            break;
                        case ("Start Date/Time"):
                            InsertDynamicLabel(item, lblStartDate, "Start Date/Time");
                            break;
                        case ("Labor Lump Sum"):
                            InsertDynamicLabel(item, lblLabor, "Labor Lump Sum");
                            break;
                        case ("WO Code"):
                            InsertDynamicLabel(item, lblWoCode, "WO Code");
                            break;
                        case ("Component"):
                            InsertDynamicLabel(item, lblComponent, "Component");
                            break;
                        case ("Default"):
                            InsertDynamicLabel(item, defaultTester, "Default");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A null label is skipped. Only a null DynamicLabelValue falls back to defString, because
        /// ?? passes an empty string through unchanged. For example, a value of "" blanks the
        /// label.
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defString)
        {
            if (label != null)
            {
                label.Text = item.DynamicLabelValue ?? defString;
            }
        }

        /// <summary>
        /// Loads the app settings for empID and applies them to the layout. Each feature flag that
        /// is false hides its section. This method never makes a section visible again, so a
        /// section hidden earlier stays hidden. When the settings are null, nothing changes. The
        /// objGetAppSetting here is a local variable. It does not assign the field of the same name
        /// that CheckStaus and updateResult read.
        /// </summary>
        private void SettingVisilibility()
        {
            SettingManager userManager = new global::TALRIVIA.BL.SettingManager();
            VMAppSettings objGetAppSetting = userManager.GetAppSettingsDetails(empID);
            if (objGetAppSetting != null)
            {
                if (!objGetAppSetting.ISLEnableDpc)
                {
                    dpcLayout.Visibility = ViewStates.Gone;
                }
                if (!objGetAppSetting.ISLTester)
                {
                    testerControlLayout.Visibility = ViewStates.Gone;
                }
                if (!objGetAppSetting.ISLShowPartLocation)
                {
                    storageLocationLayout.Visibility = ViewStates.Gone;
                }
                if (!objGetAppSetting.ISEnableBilling)
                {
                    billingcodeLayout.Visibility = ViewStates.Gone;
                }
                if (!objGetAppSetting.ISLEnableSignature)
                {
                    // The signature flag can only be cleared here. If it is already false it stays
                    // false, and it is never set back to true.
                    ISLEnableSignature = false;
                }
                // The total-hour-count flag controls the start date and time buttons, their text
                // fields and the hours field together. It disables all five or enables all five.
                if (!objGetAppSetting.ISEnableTotalHrCount)
                {
                    btnStartDate.Enabled = false;
                    btnStartTime.Enabled = false;
                    etStartDate.Enabled = false;
                    etStartTime.Enabled = false;
                    etHours.Enabled = false;
                }
                else
                {
                    if (objGetAppSetting.ISEnableTotalHrCount == true)
                    {
                        btnStartDate.Enabled = true;
                        btnStartTime.Enabled = true;
                        etStartDate.Enabled = true;
                        etStartTime.Enabled = true;
                        etHours.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses which required-field set applies: set 2 when the status tag equals the
        /// close-status key, and set 1 otherwise. For example, with a close key of 5, a tag of 5
        /// loads set 2 and a tag of 3 loads set 1. When the setting is off or missing, lstFields
        /// and ISEnableWoRequiredFields keep their earlier values.
        /// </summary>
        public void CheckStaus()
        {
            if (objGetAppSetting != null && objGetAppSetting.ISEnableWoRequiredFields)
            {
                
                ISEnableWoRequiredFields = true;
                lstFields = new List<RequiredSettings>();
                WorkOrderManager woManager = new WorkOrderManager();
                int key = woManager.GetCloseStatus();
                if (Convert.ToInt32(etStatus.Tag) == key)
                {
                    fieldUsedID = 2;
                }
                else if (Convert.ToInt32(etStatus.Tag) != key)
                {
                    fieldUsedID = 1;
                }
                // The result replaces lstFields. SetDynamicValidation treats a null result as an
                // empty list.
                lstFields = woManager.GetRequiredFields(fieldUsedID);

            }
        }

        /// <summary>
        /// Opens the labour action dialog for workOrderId and passes the source fragment name so
        /// the dialog knows where it was opened from. The LabourActionFlag preference is set to
        /// true after Show is called.
        /// </summary>
        internal void ShowLabourActionPopUP()
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            var dialogFragment = new HourActionTextFragment();
            Bundle mbundle = new Bundle();
            mbundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            mbundle.PutString(AppConstants.Fragment, AppConstants.UPDATE_WO_FRAG);
            mbundle.PutInt(AppConstants.WOID, workOrderId);
            dialogFragment.Arguments = mbundle;
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(transaction, "wolist_search_dialog_fragment");
            AppPreferences.getInstance().PutBoolean("LabourActionFlag", true);
        }
        /// <summary>
        /// The order matters. CheckStaus first refreshes lstFields for the current status, then all
        /// markers are hidden, and only then is the mandatory list rebuilt. Because
        /// lstMandatoryFields is recreated on every call, repeated calls do not pile up entries.
        /// Only fields with IsOn set are marked. For example, an enabled "atext" entry shows
        /// lblAction_Req and adds etAction to the list.
        /// </summary>
        private void SetDynamicValidation()
        {
            CheckStaus();
            RemoveRequireVisibility();
            lstMandatoryFields = new List<VMMandatoryFields>();
            if (lstFields == null)
            {
                lstFields = new List<RequiredSettings>();
            }
            foreach (var item in lstFields)
            {
                if (item.IsOn)
                {
                    switch (item.FieldName)
                    {

                        case ("wostat_id"):
                            InsertMandatoryData(item, etStatus, lblStatus_Req);
                            break;
                        case ("subcode_id"):
                            InsertMandatoryData(item, etFailureSubCode, lblFailure_Req);
                            break;
                        case ("atext"):
                            InsertMandatoryData(item, etAction, lblAction_Req);
                            break;
                        case ("dca_id"):
                            InsertMandatoryData(item, etComponent, lblComponent_Req);
                            break;
                        case ("wocodes_id"):
                            InsertMandatoryData(item, etWoCode, lblWoCode_Req);
                            break;
                        case ("wotype_id"):
                            InsertMandatoryData(item, etWoType, lblWoType_Req);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every required marker handled here, including the status-date, hour and labor
        /// markers. SetDynamicValidation never shows those three again.
        /// </summary>
        private void RemoveRequireVisibility()
        {
            lblAction_Req.Visibility = ViewStates.Gone;
            lblStatusDate_Req.Visibility = ViewStates.Gone;
            lblHour_Req.Visibility = ViewStates.Gone;
            lblStatus_Req.Visibility = ViewStates.Gone;
            lblLabor_Req.Visibility = ViewStates.Gone;
            lblWoCode_Req.Visibility = ViewStates.Gone;
            lblWoType_Req.Visibility = ViewStates.Gone;
            lblFailure_Req.Visibility = ViewStates.Gone;
        }


        /// <summary>
        /// The list entry is added through RunOnUiThread. If this already runs on the UI thread,
        /// the action runs at once, so the entry exists when the method returns. From any other
        /// thread the action is queued. The marker is made visible on whichever thread calls this
        /// method.
        /// </summary>
        private void InsertMandatoryData(RequiredSettings item, EditText edtControl, TextView lblControl_Req)
        {
            Activity.RunOnUiThread(() =>
            {
                InsertMandatory(item, edtControl, lblControl_Req);
            });

            lblControl_Req.Visibility = ViewStates.Visible;
        }


        /// <summary>
        /// Caption holds the settings FieldName (for example "atext"), not the on-screen label. The
        /// EditText reference is stored so that later validation can read the field's current text.
        /// </summary>
        public void InsertMandatory(RequiredSettings item, EditText edtControl, TextView lblControl_Req)
        {
            lblControl_Req.Visibility = ViewStates.Visible;
            VMMandatoryFields vMMandatoryFields = new VMMandatoryFields
            {
                Caption = item.FieldName,
                IsMandatory = item.IsOn,
                TextField = edtControl
            };

            lstMandatoryFields.Add(vMMandatoryFields);
        }

        /// <summary>
        /// Adds the offset of the entered start date and time to timerCountInSeconds, then
        /// refreshes the display. Each flag is cleared after use, so an offset is added only once
        /// per setting of its flag.
        /// </summary>
        private void UpdateTimerValues()
        {

            DateTime date;
            string endTime;
            // Only the time of day is compared. With a start of 09:00:00 and a current time of
            // 09:30:15, 1815 seconds are added along with startDateNew. A start of 23:00 read at
            // 01:00 gives -79200.
            if (isTimer)
            {
                 date = Convert.ToDateTime(etStartTime.Text);
                DateTime dateTime2 = DateTime.Now;
                endTime = dateTime2.ToString("HH:mm:ss");
                string startTime = date.ToString("HH:mm:ss");
                DateTime dateTime = DateTime.ParseExact(startTime, "HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
                DateTime otherTime = DateTime.ParseExact(endTime, "HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
                TimeSpan timeSpan = otherTime.Subtract(dateTime);
                double TotalSeconds = timeSpan.TotalSeconds;
                int actualSeconds = Convert.ToInt32(TotalSeconds);
                timerCountInSeconds += actualSeconds + startDateNew;
                startTimeNew = actualSeconds;
            }
            // Both dates are converted to Constants.DATE_FORMAT strings before they are
            // subtracted, so the difference only has that format's precision. startTimeNew is
            // added only when the time branch did not run in this call, because that branch
            // already added startDateNew.
            if (isTimerDate)
            {
                DateTime dateTime2 = DateTime.Now;
                string EndDate = dateTime2.ToString(Constants.DATE_FORMAT);
                DateTime dateTimeEnd = Convert.ToDateTime(EndDate);
                DateTime dateTimeStart = Convert.ToDateTime(etStartDate.Text);
                string StartDate = dateTimeStart.ToString(Constants.DATE_FORMAT);
                TimeSpan timeSpan = dateTimeEnd.Subtract(Convert.ToDateTime(StartDate));
                double dateTotalSeconds = timeSpan.TotalSeconds;
                int actualSeconds = Convert.ToInt32(dateTotalSeconds);
                timerCountInSeconds += actualSeconds + (isTimer ? 0 : startTimeNew);
                startDateNew = actualSeconds;
            }
            isTimer = false;
            isTimerDate = false;
            // The formatted value is also saved under TimerValueForScren so that other code can
            // read the last displayed time.
            tvElapsedTimeValue.Text = Constants.GetTimeFormatFromSeconds(timerCountInSeconds);
            AppPreferences.getInstance().putStringAction("TimerValueForScren", tvElapsedTimeValue.Text);
            // The text switches between red and black on each call, which gives a blink when this
            // runs once per tick.
            if (isBlink)
            {
                tvElapsedTimeValue.SetTextColor(Color.Red);
                isBlink = false;
            }
            else
            {
                tvElapsedTimeValue.SetTextColor(Color.Black);
                isBlink = true;
            }
        }
       
        /// <summary>
        /// System.Timers.Timer raises this event on a thread-pool thread. Posting actionTimer
        /// through handler moves the work onto the handler's looper, one second later.
        /// </summary>
        private void TimerObj_Elapsed(object sender, ElapsedEventArgs e)
        {
            handler.PostDelayed(actionTimer, 1000);
        }

        /// <summary>
        /// Both PM layouts leave the elapsed-time row visible. They differ only in whether the
        /// general device inspection view is shown.
        /// </summary>
        private void HidePMListUI()
        {
            llGeneralDeviceInspectionView.Visibility = ViewStates.Gone;
            llElapsed.Visibility = ViewStates.Visible;
        }

        private void ShowPMListUI()
        {
            llGeneralDeviceInspectionView.Visibility = ViewStates.Visible;
            llElapsed.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Validates the form and, if it passes, saves the PM task at position on a new thread with
        /// the failure-update action. The method sets both currentTaskId and taskId from lstPMTask.
        /// Unlike SaveUpdatedWOAndCreateFailureWO, it does not check the failure count and does not
        /// set TaskWoId. A position outside lstPMTask throws.
        /// </summary>
        internal void MultiSaveUpdatedWOAndCreateFailureWO(int position)
        {
            currentPositionTask = position;
            Activity.RunOnUiThread(() =>
            {
                SetDynamicValidation();

            });
            if (CheckDynamicValidated() == true)
            {
                vMCreateWorkOrderDetails = new VMCreateWorkOrderDetails();
                currentTaskId = lstPMTask[position].Mtask_id;
                taskId = currentTaskId;
                strSaveActionType = AppConstants.ACTION_UPDATE_FAILURE;
                Activity.RunOnUiThread(() =>
                {
                    ShowProgressBar(true);
                });
                // SaveMethod runs on its own thread so the UI thread stays free while the progress
                // bar is showing.
                saveThreadDelegate = new global::System.Threading.ThreadStart(SaveMethod);
                saveThread = new global::System.Threading.Thread(saveThreadDelegate);
                saveThread.Start();
            }
        }

        private void SpinnerItemSelectionChangedEvent(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner) sender;
            int tagPos = Convert.ToInt32(spinner.Tag);
            string oldValue = lstOucomes[tagPos].Description;
            string selectedItem = spinner.GetItemAtPosition(e.Position).ToString();
            
        }

        /// <summary>
        /// Saves the dialog and submit flags into the bundle so they survive the fragment being
        /// recreated. The base call comes last.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("IS_SHOWING_DIALOG", isShowingDialog);

            outState.PutBoolean("SUBMIT_PRESSED", submitPressed);

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// A non-zero resultCode means the user did not cancel, because Result.Canceled is 0. The
        /// camera branch reads the file from myUri, which was set when the camera was opened. Each
        /// upload path limits the list to six attachments. Work started with Task.Run is not
        /// awaited, so exceptions inside those tasks do not reach the catch block here.
        /// </summary>
        public override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {

                if (resultCode != 0)
                {
                    if (requestCode == REQUEST_CAMERA)
                    {
                        woAttachment = new WOAttachment();
                        path = GetActualPathFromFile(myUri);
                        if (lstWOAttachments == null)
                        {
                            lstWOAttachments = new List<WOAttachment>();
                        }
                        // The camera adds one image, so six existing attachments already fill the
                        // limit.
                        if (lstWOAttachments.Count >= 6)
                        {
                            ShowAlertMessage("You have reached the limit to upload attachments.");
                            return;
                        }
                        if (path != null && path != string.Empty)
                        {
                            Task.Run(() => Camera_multiple(path));
                        }
                    }
                    else if (resultCode == Result.Ok && data != null)
                    {
                        var clipData = data.ClipData;
                        if (clipData != null)
                        {
                            if (requestCode == SELECT_FILE_MULTIPLE)
                            {

                                if (lstWOAttachments == null)
                                {
                                    lstWOAttachments = new List<WOAttachment>();
                                }
                                // A multi-pick is rejected as a whole when it would go over six.
                                // For example, 4 existing plus 3 picked is 7, so nothing is added.
                                if (clipData.ItemCount + lstWOAttachments.Count > 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }

                                Task.Run(() => Photo_multiple(clipData));
                            }
                            else
                            {
                                if (lstWOAttachments == null)
                                {
                                    lstWOAttachments = new List<WOAttachment>();
                                }
                                if (lstWOAttachments.Count > 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                Task.Run(() => PickPhoto_multiple(data));
                            }
                        }
                        else
                        {
                            // When ClipData is absent, only SELECT_FILE_MULTIPLE requests use the
                            // single Data uri.
                            var uri = data.Data;


                            if (requestCode == SELECT_FILE_MULTIPLE)
                            {
                                if (lstWOAttachments == null)
                                {
                                    lstWOAttachments = new List<WOAttachment>();
                                }
                                if (lstWOAttachments.Count >= 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                 Task.Run(() => SelectAndUpload(uri));
                            }

                        }
                    }
                }


            }
            catch (Exception ex)
            {

                // On any exception, the attachment display is refreshed on the UI thread and the
                // error is logged.
                Activity.RunOnUiThread(() =>
                {
                    DisplayRecylerView();
                });
                Constants.PrintErrorMessage(ex);
            }
        }
        /// <summary>
        /// Task.Delay(0) completes at once, so the rest of the method runs on the thread-pool
        /// thread that Task.Run supplied. The shared woAttachment field is replaced with a new
        /// attachment holding the file name and a resized copy of the image.
        /// </summary>
        private async Task Camera_multiple(string path)
        {
            await  Task.Delay(0);
            woAttachment = new WOAttachment();
            woAttachment.AttachmentName = System.IO.Path.GetFileName(path);
            woAttachment.AttachmentImage = AppConstants.resizeImage(path);

            if (lstWOAttachments != null)
            {
                lstWOAttachments.Add(woAttachment);
            }
            else if (lstWOAttachments == null)
            {
                lstWOAttachments = new List<WOAttachment>();

            }
        }
        /// <summary>
        /// Builds an attachment from path the same way Camera_multiple does: the file name plus a
        /// resized image, stored in the shared woAttachment field.
        /// </summary>
        private async Task Photo_multiple(string path)
        {
            await Task.Delay(0);
            woAttachment = new WOAttachment();
            woAttachment.AttachmentName = System.IO.Path.GetFileName(path);
            woAttachment.AttachmentImage = AppConstants.resizeImage(path);

            if (lstWOAttachments != null)
            {
                lstWOAttachments.Add(woAttachment);
            }
            else if (lstWOAttachments == null)
            {
                lstWOAttachments = new List<WOAttachment>();

            }
        }




        private void DisplayRecylerView()
        {
        }

        /// <summary>
        /// For write and camera requests, the chooser appears only when exactly two results come
        /// back and the first one is granted. Otherwise nothing is shown. "Photos" needs only the
        /// first grant. "Camera" also needs the second, and without it the permission alert is
        /// shown. Any other request code shows the permission alert and is passed to the base
        /// class.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppConstants.WRITE_FILE_REQUEST || requestCode == AppConstants.CAMERA_REQUEST)
            {
                if (grantResults.Length == 2)
                {
                    if (grantResults[0] == Permission.Granted)
                    {
                        var items = new string[] { "Camera", "Photos" };
                        using (var builder = new global::Android.App.AlertDialog.Builder(Activity))
                        {
                            builder.SetTitle(AppConstants.ATTACHMENT_UPLOAD);
                            builder.SetItems(items, (d, args) =>
                            {
                                if (args.Which == 0 && grantResults[1] == Permission.Granted)
                                {
                                    isMultipleCameraSelected = true;
                                    SelectSingleCameraImage();
                                }
                                else if (args.Which == 0)
                                {
                                    AlertOpenPermissionSupported();
                                }
                                else if (args.Which == 1)
                                {
                                     isMultipleGallerySelected = true;
                                    SelectMultipleFiles();
                                }
                            });
                            builder.Show();
                        }

                    }
                }
            }
            else
            {
                AlertOpenPermissionSupported();
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Shows a non-cancelable OK/Cancel alert tagged with PERMISSION_ACTION, so the dialog's
        /// response can be told apart from other alerts.
        /// </summary>
        private void AlertOpenPermissionSupported()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, AppConstants.PERMISSION);
            bundle.PutString(AppConstants.ACTION, AppConstants.PERMISSION_ACTION);
            bundle.PutString(AppConstants.SUB_ACTION, AppConstants.NONE_ACTION);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            var fragment = this;
            CustomAlertDialogFragment editNameDialog = new CustomAlertDialogFragment { Arguments = bundle };
            editNameDialog.SetTargetFragment(fragment, 1);
            var transaction = FragmentManager.BeginTransaction();
            editNameDialog.Cancelable = false;
            editNameDialog.Show(transaction, "custom_dilog_fragment");
        }

        /// <summary>
        /// Reads the PM task's failure count from lstPMTaskCount when that list exists, and from
        /// lstPMTask otherwise. A count of 1 asks the user what to do. A count of 0 validates the
        /// form and saves. Any other count does nothing.
        /// </summary>
        internal void SaveUpdatedWOAndCreateFailureWO(int position)
        {
            int failureWOCount = 0;

            currentPositionTask = position;
            if (lstPMTaskCount != null)
            {
                failureWOCount = lstPMTaskCount[position].FailureWOCount;
            }
            else
            {
                failureWOCount = lstPMTask[position].FailureWOCount;

            }
            if (failureWOCount == 1)
            {
                // The dialog carries the position under CURRENT_POSITION so the chosen option can
                // be applied to the right task when the dialog reports back.
                Bundle bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, "Do you want to view existing failure work order or update readings and continue?");
                bundle.PutString(AppConstants.ACTION, AppConstants.FAILURE_WO_ACTION);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, false);
                bundle.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, true);
                bundle.PutInt(AppConstants.CURRENT_POSITION, currentPositionTask);

                bundle.PutString(AppConstants.OPTION_ONE, "Update and continue");
                bundle.PutString(AppConstants.OPTION_TWO, "View failure work order");
                bundle.PutString(AppConstants.OPTION_THREE, "Cancel");
                bundle.PutBoolean(AppConstants.OPTION_THREE_SELECTED, true);
                var fragment = this;
                CustomAlertDialogFragmentForMultiSelect editNameDialog = new CustomAlertDialogFragmentForMultiSelect { Arguments = bundle };
                editNameDialog.SetTargetFragment(fragment, 1);
                editNameDialog.Cancelable = false;
                var transaction = FragmentManager.BeginTransaction();
                editNameDialog.Show(transaction, "alert_dialog_fragment");
            }
            else if (failureWOCount == 0 && failureWOCount < 1)
            {

                Activity.RunOnUiThread(() =>
                {
                    SetDynamicValidation();
                });
                if (CheckDynamicValidated() == true)
                {
                    // This path also records TaskWoId for the task before starting SaveMethod on a
                    // new thread.
                    vMCreateWorkOrderDetails = new VMCreateWorkOrderDetails();
                    currentTaskId = lstPMTask[position].Mtask_id;
                    TaskWoId = lstPMTask[position].TaskWoId;
                    strSaveActionType = AppConstants.ACTION_UPDATE_FAILURE;
                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(true);
                    });
                    saveThreadDelegate = new global::System.Threading.ThreadStart(SaveMethod);
                    saveThread = new global::System.Threading.Thread(saveThreadDelegate);
                    saveThread.Start();
                }
            }
        }

        /// <summary>
        /// Returns the stored work-order data for ChildWorkOrderId. The task argument does not
        /// affect the result.
        /// </summary>
        private VMCreateWorkOrderDetails GetUpdatedRequest(PmTask task, int ChildWorkOrderId)
        {
            string GetNotes = string.Empty;
            WorkOrderManager workOrderManager = new WorkOrderManager();
            var summary = workOrderManager.GetWorkOrderData(ChildWorkOrderId);
           
            return summary;
        }

        public void SelectedOutcomeCallback(int position, Outcome outcome)
        {
            
        }

        internal void GetSelectedAttachment(WOAttachment wOAttachment, int pos)
        {
        }

        /// <summary>
        /// Applies a value chosen in a picker to the field named by strField, storing the display
        /// text and the id tag. A status of exactly "CLOSED" (case-sensitive) sets isCloseSelected.
        /// When required fields are enabled, the markers are rebuilt because CheckStaus reads the
        /// new tag.
        /// </summary>
        public void updateResult(string data, int id, string strField)
        {
            if (strField == AppConstants.STATUS)
            {
                etStatus.Text = data;
                etStatus.Tag = id;
                if (objGetAppSetting.ISEnableWoRequiredFields == true)
                {
                    if (data == "CLOSED")
                    {
                        isCloseSelected = true;
                        Activity.RunOnUiThread(() =>
                        {
                            SetDynamicValidation();
                        });
                    }
                    else if (data != "CLOSED")
                    {
                        isCloseSelected = false;
                        Activity.RunOnUiThread(() =>
                        {
                            SetDynamicValidation();
                        });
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
            else if (strField == AppConstants.FAILURE)
            {
                etFailureSubCode.Text = data;
                etFailureSubCode.Tag = id;
            }
            else if (strField == AppConstants.WO_CODE)
            {
                etWoCode.Text = data;
                etWoCode.Tag = id;
            }
            else if (strField == AppConstants.WOTYPE)
            {
                etWoType.Text = data;
                etWoType.Tag = id;
            }
            else if (strField == AppConstants.CONTROL)
            {
                selectedPositionEqId = 0;
                selectedPositionEqId = id;
                // The control choice updates the summary row at currentPosition. The same id is
                // written to both EquId and EquipmentId, the equipment type is then looked up for
                // it, and the adapter is told to redraw.
                workOrderResponse.OthersWorkordersSummary[currentPosition].ControlNo = data;
                workOrderResponse.OthersWorkordersSummary[currentPosition].EquId = id;

                workOrderResponse.OthersWorkordersSummary[currentPosition].EquipmentId = id;
                EquipmentType equipmentType = new WorkOrderManager().GetEquipementType(id);
                workOrderResponse.OthersWorkordersSummary[currentPosition].EQTypeId = equipmentType.EquipmentTypeId;
                workOrderResponse.OthersWorkordersSummary[currentPosition].EQType = equipmentType.Description;

                updatewolistAdapter.NotifyDataSetChanged();
            }
        }

        public void updateResultForMultipleSelection(JavaList<KeyValData> lstUpdated, string strField)
        {
            tempDefaultList = new JavaList<KeyValData>();
        }
    }
}
