/*
 * Collects the work order form's field values (text and the ids kept in each field's Tag) into a
 * `WorkOrderRequest` and hands it to `WorkOrderManager` to save. It also runs what follows a save:
 * a confirmation alert, a return to the work order list, or opening a failure work order.
 * Accepting runs in sequence: `AcceptWorkOrder` may call the accept API on a background thread,
 * then `UpdateWorkOrder` starts a thread running `SaveMethod`, which starts
 * `UpdateWorkOrderSaveAsync` without awaiting it and routes any fault to `SaveFailed`.
 * `strSaveActionType` must be set before that thread starts, because `SaveMethod` reads it. The
 * shared preference "GroupPositionUpdate" picks the grouped work order row and is reset to 0 after
 * a save. Every alert is a dialog that targets this fragment with request code 1, and its action
 * string tells the callback which case it is answering.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Net;
using Java.IO;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Views.InputMethods;
using TextAlignment = Android.Views.TextAlignment;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class UpdateWorkOrderFragment : Android.App.Fragment,
   SendDataFromDialogListener, 
   SendMultipleListFromFragListener, View.IOnLongClickListener, 
   ISetClosedStatus, SendAttachmentToFragListener,
   IGetSignatureString, IGetSelectedOutcomeCallback,
   IYesAlertNoListener,IMultiSelectAlertListner,IGetPMTaskVisibility, IGetActionDescription, IYesAlertNoListenerAccept, IGetDailySignatureString, PriorityHours
    {
        #region Click Event
        #region Add Labor


        /// <summary>
        /// Builds the labour history entry for adding labour. Unlike `GetLabourHistory`, it has no
        /// LABORLUMPSUM key, and an empty work order code becomes "NONE" instead of a space. It
        /// also refreshes the `CurrentDate`, `CurrentTime` and `currenDateTime` fields as a side
        /// effect.
        /// </summary>
        private Dictionary<string, string> GetLabourHistoryForAddLabour(WorkOrderResponse workOrderResponse)
        {
            // `DateTime.MinValue` means the response has no due date, so the fragment's own
            // `dueDate` field supplies the date and time instead.
            if (workOrderResponse.DueDate == DateTime.MinValue)
            {
                CurrentDate = dueDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT);
                CurrentTime = dueDate.ToString(global::TALRIVIA.Common.Constants.TIME_FORMAT);
            }
            else
            {
                CurrentDate = workOrderResponse.DueDate.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT);
                CurrentTime = workOrderResponse.DueDate.ToString(global::TALRIVIA.Common.Constants.TIME_FORMAT);
            }
            // Kept in a field as well as used below as the fallback value for DUEDATETIME.
            currenDateTime = CurrentDate + " " + CurrentTime;
            string displayTime = etDueDate.Text + " " + etDueTime.Text;
            Dictionary<string, string> Labour = new Dictionary<string, string>
            {
                { "WOCODE", !string.IsNullOrEmpty(etWoCode.Text)? etWoCode.Text:"NONE"},
                { "STATUS", !string.IsNullOrEmpty(etStatus.Text)? etStatus.Text:" "},
                { "FAILURESUBCODE", !string.IsNullOrEmpty(etFailureSubCode.Text)? etFailureSubCode.Text:" " },
                { "DUEDATETIME", !string.IsNullOrEmpty(displayTime)?displayTime:currenDateTime}
            };
            return Labour;
        }

        /// <summary>
        /// Same OK-only dialog as `ShowAlertMessage`, except the action is "islabor", so the dialog
        /// callback can tell a labour-added confirmation apart from other alerts.
        /// </summary>
        private void ShowAlertMessage1(string msg)
        {
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, msg);
            args.PutString(AppConstants.ACTION, "islabor");
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            var transaction = base.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment dialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
            };
            // Targeting this fragment sends the button press back through its listener interfaces.
            // Making the dialog non-cancelable forces an explicit OK, so back or an outside tap
            // cannot skip the callback.
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            // All alerts in this file are shown under the same tag.
            dialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        /// <summary>
        /// Plain informational alert: `NONE_ACTION` tells the callback to do nothing beyond closing
        /// it.
        /// </summary>
        private void ShowAlertMessage(string msg)
        {
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, msg);
            args.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            var transaction = base.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment dialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
            };
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        public void UpdateAttachment(VMAttachment attachment, int pos, string panel)
        {
        }

        /// <summary>
        /// The camera app writes the photo into a temporary .jpg in the app's external pictures
        /// folder. `CreateTempFile` gives each capture a fresh name, and `myUri` keeps its location
        /// so the `REQUEST_CAMERA` result handler can find the file.
        /// </summary>
        private void SelectSingleCameraImage()
        {
            Intent imageIntent = new Intent(MediaStore.ActionImageCapture);
            Java.IO.File storageDir = Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures);

            Java.IO.File image = Java.IO.File.CreateTempFile("Attachment", ".jpg", storageDir);
            myUri = Android.Net.Uri.FromFile(image);
            imageIntent.PutExtra(MediaStore.ExtraOutput, myUri);
            StartActivityForResult(imageIntent, REQUEST_CAMERA);

        }

        private void SelectMultipleFiles()
        {
            Intent intent = new Intent();
            intent.SetType("*/*");
            intent.SetAction(Intent.ActionGetContent);
            intent.PutExtra(Intent.ExtraAllowMultiple, true);
            StartActivityForResult(Intent.CreateChooser(intent, "Choose a file"), SELECT_FILE_MULTIPLE);
        }
        #endregion

        #region Update Work Order
        /// <summary>
        /// Returns false at the first of seven fields whose text is exactly empty. A value of only
        /// spaces counts as filled, because the check compares with `string.Empty` and does not
        /// trim.
        /// </summary>
        private bool IsValidForm()
        {
            if (etStartDate.Text == string.Empty)
            {
                return false;
            }
            if (etStartTime.Text == string.Empty)
            {
                return false;
            }
            if (etWoCode.Text == string.Empty)
            {
                return false;
            }
            if (etWoType.Text == string.Empty)
            {
                return false;
            }
            if (etStatus.Text == string.Empty)
            {
                return false;
            }

            if (etFailureSubCode.Text == string.Empty)
            {
                return false;
            }
            if (etAction.Text == string.Empty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Navigation goes through the host activity, so the cast throws `InvalidCastException` if
        /// this fragment is hosted by anything other than `MainActivity`.
        /// </summary>
        public void CallFragment(Android.App.Fragment fragment, bool addToBackStack)
        {
            ((MainActivity)Activity).LoadFragmentManager(fragment, addToBackStack);
        }



        /// <summary>
        /// Shows both OK and Cancel, with `UPDATE_STATUS_COMPLETED_ACTION`, so the callback knows
        /// the answer is about completing the work order.
        /// </summary>
        private void ShowStatusCompleteAlertMessage(string msg)
        {
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, msg);
            args.PutString(AppConstants.ACTION, AppConstants.UPDATE_STATUS_COMPLETED_ACTION);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

            var transaction = base.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment dialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
            };
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        //changes for WO rquired field
        private void SaveMethod()
        {
            // When required fields are enabled, validation runs again on the save thread. On
            // failure the progress bar is hidden and the alert shown, both on the UI thread.
            if (ISEnableWoRequiredFields)
            {
                if (CheckDynamicValidated())
                {
                    // The save task is not awaited. Only a faulted task reaches `SaveFailed`; the
                    // success follow-ups happen inside `UpdateWorkOrderSaveAsync` itself.
                    UpdateWorkOrderSaveAsync(strSaveActionType, string.Empty, string.Empty).ContinueWith(SaveFailed, TaskContinuationOptions.OnlyOnFaulted);
                }
                else
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(false);
                        ShowAlertMessage("Please fill all the mandatory fields.");
                    });
                }
            }
            else
            {
                // Without required-field checking, the save starts directly with the same fault
                // handling.
                UpdateWorkOrderSaveAsync(strSaveActionType, string.Empty, string.Empty).ContinueWith(SaveFailed, TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        /// <summary>
        /// A save that its caller does not await ends here when it throws: the progress bar is
        /// hidden and the user is told that the save did not go through.
        /// </summary>
        internal void SaveFailed(Task save)
        {
            // UI work below is posted to the UI thread because this continuation does not run on
            // it.
            save.Exception.PrintErrorMessage();
            Activity.RunOnUiThread(() =>
            {
                ShowProgressBar(false);
                ShowAlertMessage(AppConstants.SOMETHING_WENT_WRONG);
            });
        }

        /// <summary>
        /// Turns the form into a `WorkOrderRequest` and saves it through `UpdateWorkOrderDetails`,
        /// then branches on `savetype` and `isFromMultipleClose`. It shows a labour-added alert or
        /// a success dialog, or, for `ACTION_UPDATE_FAILURE`, opens `CreateWorkOrderFragment`
        /// prefilled for a failure work order. Any exception faults the returned task.
        /// </summary>
        public async Task UpdateWorkOrderSaveAsync(string savetype, string base64Sign, string isFromMultipleClose)
        {
            // This preference must hold a valid index into `OthersWorkordersSummary`, because it
            // selects the equipment and control number used below. It is reset to 0 at the end of
            // the method.
            int Grposition = AppPreferences.getInstance().getInt("GroupPositionUpdate");
            // `GetLabourHistory` also updates `DisplayTime` as a side effect; `Constants.GetLine`
            // then turns the dictionary into the single `LabourString`.
            Dictionary<string, string> Labour = GetLabourHistory();
            AppPreferences.getInstance().RemoveActionString(AppConstants.PRE_ACTION_VALUE);
            CultureInfo culture = new CultureInfo("en-US");
            var workOrderRequest = new WorkOrderRequest()
            {
                LabourString = Constants.GetLine(Labour),
                StartDate = startDate,
                ControlNo = workOrderResponse.OthersWorkordersSummary[Grposition].EquId,
                Attachment = lstWOAttachments
            };
            if (etLaborLumpSum.Text != null && etLaborLumpSum.Text != string.Empty)
            {
                workOrderRequest.LabourLumpSum = Convert.ToDouble(etLaborLumpSum.Text);
            }
            // `GroupWOID` is assigned from this value here and again further down.
            id = AppPreferences.getInstance().getInt("GroupIID");
            workOrderRequest.GroupWOID = id;
            // Each picker field keeps the id of its chosen entry in `Tag`, and the display text in
            // `Text`.
            workOrderRequest.WoCodeId = Convert.ToInt32(etWoCode.Tag);
            workOrderRequest.WoTypeNo = Convert.ToInt32(etWoType.Tag);
            workOrderRequest.SignatureString = base64Sign;
            int apiEmpID = AppPreferences.getInstance().getInt("AssignempID");
            System.Console.WriteLine("AssignEnggID--{0}", apiEmpID);
            // A nonzero "AssignempID" preference makes that employee both initials and assigned
            // engineer; otherwise the fragment's `empID` fills both. `apiEmpID` also decides below
            // whether the success dialog is shown.
            if (apiEmpID != 0)
            {
                workOrderRequest.IntialsId = apiEmpID;
                workOrderRequest.AssgnEngNo = apiEmpID;
            }
            else
            {
                workOrderRequest.IntialsId = empID;
                workOrderRequest.AssgnEngNo = empID;
            }


            string customdate = Constants.DATE_FORMAT + " " + Constants.TIME_FORMAT;
            // The due date comes from the `dueDate` field, not from the due date and time text
            // boxes.
            workOrderRequest.DueDate = dueDate;

            // `StatusDate` is copied here and then overwritten below with the fragment's
            // `statusDate`, so the request carries the latter.
            workOrderRequest.IssueDate = workOrderResponse.IssueDate;
            workOrderRequest.StatusDate = workOrderResponse.StatusDate;
            workOrderRequest.SubCodeNo = Convert.ToInt32(etFailureSubCode.Tag);
            // Appends to any earlier comment with newlines. For example, an earlier "Pump checked"
            // and the typed text " Replaced seal " give "Pump checked\n" + the default action text
            // + "\nReplaced seal". With no earlier comment, the leading part is dropped.
            workOrderRequest.ActionComment = workOrderResponse.ActionComment != null ? workOrderResponse.ActionComment + "\n" + AppConstants.GetActionTextDefault() + "\n" + etAction.Text.Trim() : AppConstants.GetActionTextDefault() + "\n" + etAction.Text.Trim();
            workOrderRequest.SignatureTimestamp = DateTime.Now;
            workOrderRequest.StatusDate = statusDate;
            workOrderRequest.LaborStatDate = laborStartDate;
            workOrderRequest.LaborEng = !string.IsNullOrEmpty(etLaborEng.Text) ? etLaborEng.Text : "";
            workOrderRequest.Hours = string.IsNullOrWhiteSpace(etHours.Text) ? Constants.ConvertSecondsToDecimal(timerCountInSeconds) : Convert.ToDouble(etHours.Text);
            // When the screen was opened from a list item, that item's id wins; otherwise the
            // `workOrderId` field is used.
            if (vmworkorderList != null)
            {
                workOrderRequest.WoNo = vmworkorderList.WorkOrderId;
            }
            else
            {
                workOrderRequest.WoNo = workOrderId;
            }
            // A quick save forces the close status from `WorkOrderManager.GetCloseStatus`,
            // ignoring the status field. Other save types send the selected status id.
            if (savetype == AppConstants.ACTION_QUICK_SAVE)
            {
                workOrderRequest.StatusId = new WorkOrderManager().GetCloseStatus();
            }
            else
            {
                workOrderRequest.StatusId = Convert.ToInt32(etStatus.Tag);//Specify the Selected status Id
            }

            Areas selectedArea = new SettingManager().GetSelectedArea();
            workOrderRequest.GroupWOList = workOrderResponse.OthersWorkordersSummary;
            workOrderRequest.GroupWOID = id;
            WorkOrderManager workOrderManager = new WorkOrderManager();
            string RoomdescNotes = !string.IsNullOrEmpty(Roomdesc) ? "\nRoom: " + Roomdesc : string.Empty;
            // The note sent with the update is the default action text, the untrimmed action text,
            // and "\nRoom: " plus `Roomdesc` when a room description is set (for example "\nRoom:
            // 12B").
            workOrderManager.UpdateWorkOrderDetails(workOrderRequest, AppConstants.GetActionTextDefault() + "\n" + etAction.Text + RoomdescNotes);


            ShowProgressBar(false);
            // Outcomes: (1) not a failure save and not a pending-order close gives the labour
            // alert if `isAddlabour`, or the success dialog if no assigned engineer was used,
            // otherwise nothing. (2) A quick save with `CLOSE_PENDING_ORDER` gives the success
            // dialog. (3) `ACTION_UPDATE_FAILURE` creates a failure work order.
            if (savetype != AppConstants.ACTION_UPDATE_FAILURE && isFromMultipleClose != AppConstants.CLOSE_PENDING_ORDER)
            {
                if (isAddlabour == true)
                {
                    Activity.RunOnUiThread(() => ShowAlertMessage1("Labor added successfully."));
                }
                else if (apiEmpID == 0)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        UpdateSuccessAndNavToWOList();
                    });
                    

                }
            }

            else if (savetype == AppConstants.ACTION_QUICK_SAVE && isFromMultipleClose == AppConstants.CLOSE_PENDING_ORDER)
            {
                Activity.RunOnUiThread(() =>
                {
                    UpdateSuccessAndNavToWOList();
                });

            }
            else if (savetype == AppConstants.ACTION_UPDATE_FAILURE)
            {
                // The failure work order is created for the selected group row's equipment and
                // work order, tied to the current PM task's work order id. A null result ends this
                // branch without navigating.
                TaskWoId = lstPMTask[currentPositionTask].TaskWoId;
                vMCreateWorkOrderDetails = await new WorkOrderManager().CreateFailureWO(workOrderResponse.OthersWorkordersSummary[Grposition].EquipmentId, workOrderResponse.OthersWorkordersSummary[Grposition].WoId, empID, token, TaskWoId);
                if (vMCreateWorkOrderDetails != null)
                {
                    // Every picker value except failure subcode, status, due date, equipment,
                    // department and location is reset to 0 or "NONE", so the create screen opens
                    // with only values carried over from this work order.
                    vMCreateWorkOrderDetails.MTaskId = currentTaskId;
                    vMCreateWorkOrderDetails.LabourLumSum = "0";
                    vMCreateWorkOrderDetails.WOCodeId = 0;
                    vMCreateWorkOrderDetails.WOCode = "NONE";
                    vMCreateWorkOrderDetails.WOTypeId = 0;
                    vMCreateWorkOrderDetails.WOType = "NONE";
                    vMCreateWorkOrderDetails.ComponentId = 0;
                    vMCreateWorkOrderDetails.Component = "NONE";
                    vMCreateWorkOrderDetails.POId = 0;
                    vMCreateWorkOrderDetails.PO = "NONE";
                    vMCreateWorkOrderDetails.PartId = 0;
                    vMCreateWorkOrderDetails.Part = "NONE";
                    vMCreateWorkOrderDetails.PartLumSum = "0";
                    vMCreateWorkOrderDetails.SubCodeId = Convert.ToInt32(etFailureSubCode.Tag);
                    vMCreateWorkOrderDetails.SubCode = etFailureSubCode.Text.Trim();
                    vMCreateWorkOrderDetails.StorageLocationId = 0;
                    vMCreateWorkOrderDetails.StorageLocation = "NONE";
                    vMCreateWorkOrderDetails.Quantity = "0";
                    vMCreateWorkOrderDetails.BillingCodeId = 0;
                    vMCreateWorkOrderDetails.BillingCode = "NONE";
                    vMCreateWorkOrderDetails.IsAverage = false;
                    vMCreateWorkOrderDetails.IsBilling = false;
                    vMCreateWorkOrderDetails.StatusId = workOrderRequest.StatusId;
                    vMCreateWorkOrderDetails.EstimatedHours = workOrderRequest.EstHours.ToString();
                    vMCreateWorkOrderDetails.Status = etStatus.Text;
                    vMCreateWorkOrderDetails.Requester = "NONE";
                    vMCreateWorkOrderDetails.RequesterId = 0;
                    vMCreateWorkOrderDetails.SpecialityId = 0;
                    vMCreateWorkOrderDetails.Action = string.Empty;
                    vMCreateWorkOrderDetails.DueDate = workOrderRequest.DueDate;
                    // Department and location are copied from locally stored equipment data when
                    // it is found; otherwise they keep whatever `CreateFailureWO` returned.
                    var vmEquipmentes = new EquipmentManager().GetEquipmentData(workOrderResponse.OthersWorkordersSummary[Grposition].EquipmentId);
                    if (vmEquipmentes != null)
                    {
                        vMCreateWorkOrderDetails.Department = vmEquipmentes.DepartmentValue;
                        vMCreateWorkOrderDetails.DepartmentId = vmEquipmentes.DepartmentId;
                        vMCreateWorkOrderDetails.Location = vmEquipmentes.LocationValue;
                        vMCreateWorkOrderDetails.LocationId = vmEquipmentes.LocationId;
                    }
                    vMCreateWorkOrderDetails.Procedure = "NONE";
                    vMCreateWorkOrderDetails.ProcedureId = 0;
                    vMCreateWorkOrderDetails.EquipmentId = workOrderResponse.OthersWorkordersSummary[Grposition].EquipmentId;

                    // The request text summarises the current PM task. For example, task "Belt",
                    // Min 1, Max 5, reading 7 and outcome "Fail" give "Task Name: Belt Min: 1 Max:
                    // 5 Value: 7 Result: Fail".
                    if (lstPMTask != null && lstPMTask.Count != 0)
                    {
                        var item = lstPMTask[currentPositionTask];
                        string task = string.Empty;
                        task += "Task Name: " + item.Mttasknam + " Min: " + item.Min.ToString() + " Max: " + item.Max.ToString() + " Value: " + item.Reading + " Result: " + item.OutcomeDescription;
                        vMCreateWorkOrderDetails.Request = task;
                    }
                    vMCreateWorkOrderDetails.Priority = "NONE";
                    vMCreateWorkOrderDetails.PriorityId = 0;
                    vMCreateWorkOrderDetails.ControlNumber = workOrderResponse.OthersWorkordersSummary[Grposition].ControlNo;
                    vMCreateWorkOrderDetails.Attachments = workOrderRequest.Attachment;
                    // The details travel to `CreateWorkOrderFragment` as JSON in the arguments,
                    // with `UPDATE_WO_FRAG` as the source and the discard-failure flag set. The
                    // fragment is added to the back stack, so back returns here.
                    json = JsonConvert.SerializeObject(vMCreateWorkOrderDetails);
                    Bundle args = new Bundle();
                    args.PutString("CreateWODetails", json);
                    args.PutString(AppConstants.FRAGMENT, AppConstants.UPDATE_WO_FRAG);
                    args.PutInt("isAccepted", isAccepted);
                    args.PutBoolean(AppConstants.KEY_DESCARD_FAILURE_WO, true);
                    CreateWorkOrderFragment createWorkOrderFragment = new CreateWorkOrderFragment
                    {
                        Arguments = args
                    };
                    ((MainActivity)Activity).LoadFragmentManager(createWorkOrderFragment, true);
                }

            }
            // Reached only when no exception was thrown. It resets the group row index and
            // `duedateHr` so the next save starts from defaults.
            AppPreferences.getInstance().putInt("GroupPositionUpdate", 0);

            duedateHr = DateTime.MinValue;
        }

        /// <summary>
        /// Hides the progress bar when the fragment leaves its activity, so the spinner is not left
        /// showing. Any exception from hiding it is logged and does not interrupt the detach.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();
            try
            {
                ShowProgressBar(false);
            }
            catch (Exception ex)
            {
                ex.PrintErrorMessage();
            }
        }
        #endregion

        #region Labour History
        /// <summary>
        /// Builds the labour history saved with each update. Field text is trimmed, and blank
        /// values become a single space. `SetDueDisplayTime` must run first, because DUEDATETIME
        /// reads the `DisplayTime` it sets.
        /// </summary>
        private Dictionary<string, string> GetLabourHistory()
        {
            bool hasTime = SetDueDisplayTime();

            Dictionary<string, string> Labour = new Dictionary<string, string>
            {
                { "WOCODE", string.IsNullOrEmpty(etWoCode.Text.Trim())? " " : etWoCode.Text.Trim() },
                { "STATUS", string.IsNullOrEmpty(etStatus.Text.Trim())? " " : etStatus.Text.Trim() },
                { "FAILURESUBCODE", string.IsNullOrEmpty(etFailureSubCode.Text.Trim())? " " : etFailureSubCode.Text.Trim() },
                { "LABORLUMPSUM", string.IsNullOrEmpty(etLaborLumpSum.Text.Trim())? " " : etLaborLumpSum.Text.Trim() },
                { "DUEDATETIME",DisplayTime}
            };
            return Labour;
        }

        /// <summary>
        /// Fills `DisplayTime` from the due date and time boxes. With both set it is "date time".
        /// With only the date, the current time is used. With only the time, today's date is used.
        /// With both empty, `dueDate`'s date formatted at midnight is used, because `.Date` drops
        /// the time part.
        /// </summary>
        private bool SetDueDisplayTime()
        {
            string today = System.DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
            string nowTime = System.DateTime.Now.ToString(Constants.TIME_FORMAT).Trim();

            string dueDateWithNowTime = etDueDate.Text + " " + nowTime;
            string todayWithDueTime = today + " " + etDueTime.Text;
            string dueDateAndTime = etDueDate.Text + " " + etDueTime.Text;

            if (!string.IsNullOrEmpty(etDueDate.Text) && !string.IsNullOrEmpty(etDueTime.Text))
            {
                DisplayTime = dueDateAndTime;
                return true;
            }
            else if (string.IsNullOrEmpty(etDueDate.Text) && string.IsNullOrEmpty(etDueTime.Text))
            {
                DisplayTime = dueDate.Date.ToString(Constants.DATE_FORMAT) + " " + dueDate.Date.ToString(Constants.TIME_FORMAT);
                return true;
            }
            else if (!string.IsNullOrEmpty(etDueDate.Text))
            {
                DisplayTime = dueDateWithNowTime;
                return true;
            }
            else if (!string.IsNullOrEmpty(etDueTime.Text))
            {
                DisplayTime = todayWithDueTime;
                return true;
            }
            else
            {
                dueDate = DateTime.ParseExact(DisplayTime,Constants.DATE_FORMAT+" "+Constants.TIME_FORMAT,null);
                return false;
            }
        }
        #endregion

        #region Accept
        /// <summary>
        /// An already-accepted work order (`isAccepted` == 1) goes straight to saving on the
        /// calling thread. Otherwise the accept API runs on a new background thread with the
        /// progress bar shown. Only exceptions raised before that thread starts are caught here.
        /// </summary>
        private void AcceptWorkOrder()
        {
            try
            {
                if (isAccepted == 1)
                {
                    UpdateWorkOrder();
                }
                else
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(true);
                    });
                    saveThreadDelegate = new ThreadStart(SavewithAcceptAsync);
                    saveThread = new Thread(saveThreadDelegate);
                    saveThread.Start();
                }
            }
            catch (Exception ex)
            {
                ex.PrintErrorMessage();
            }
        }

        /// <summary>
        /// Builds login parameters from stored preferences and the employee profile, then calls the
        /// accept API. On "success", or when the response says the app is offline, it continues to
        /// `UpdateWorkOrder`. Any other reply hides the progress bar and asks the user whether to
        /// accept, using the reply's `Data` as the message. A null reply does nothing.
        /// </summary>
        private async void SavewithAcceptAsync()
        {
            string ActionType = AppConstants.UPDATE_WO_ACTION;
            // `groupId` is taken from the list item when one exists; otherwise it keeps the value
            // it already had.
            groupId = vmworkorderList != null ? vmworkorderList.GroupWoId : groupId;
            int EmpID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            string DeviceToken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
            string DeviceID = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
            EmployeeInfo employeeInfo = new ProfileManager().GetEmployeeInfo(EmpID);
            LoginParameter loginParameter = new LoginParameter()
            {
                UserName = employeeInfo.UserName,
                DeviceMac = DeviceID,
                EmployeeID = EmpID,
                UserHostAddress = "local",
                LoginToken = DeviceToken
            };
            VMAcceptWorkOrder vmAcceptWorkOrder = await new WorkOrderManager().AcceptWorkorderAsync(EmpID, groupId, loginParameter);
            if (vmAcceptWorkOrder != null)
            {
                // An offline reply counts as accepted, so the save still goes ahead.
                if (vmAcceptWorkOrder.Message == "success" || vmAcceptWorkOrder.IsOnline == false)
                {
                    UpdateWorkOrder();
                }
                else
                {
                    Activity.RunOnUiThread(() => ShowProgressBar(false));
                    GetWorkOrderAlreadyAccepted(vmAcceptWorkOrder.Data.ToString().Trim(), ActionType, EmpID, groupId, false);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets `strSaveActionType` before starting the save thread, because `SaveMethod` reads it
        /// there. With required fields enabled, the validation display is posted to the UI thread
        /// while `CheckDynamicValidated` runs on the calling thread. The progress bar is skipped
        /// while `isShowingDialog` is true.
        /// </summary>
        private void UpdateWorkOrder()
        {

            strSaveActionType = AppConstants.ACTION_QUICK_SAVE;
            if (ISEnableWoRequiredFields)

            {
                base.Activity.RunOnUiThread(() =>
                {
                    SetDynamicValidation();
                });

                if (CheckDynamicValidated())
                {

                    strSaveActionType = AppConstants.ACTION_SAVE;
                    if (!isShowingDialog)
                    {
                        base.Activity.RunOnUiThread(() =>
                        {
                            ShowProgressBar(true);
                        });
                    }
                    saveThreadDelegate = new ThreadStart(SaveMethod);
                    saveThread = new Thread(saveThreadDelegate);
                    saveThread.Start();
                }
                else
                {
                    ShowAlertMessage("Please fill all the mandatory fields.");
                }
            }
            else
            {
                //changes for WO rquired field
                strSaveActionType = AppConstants.ACTION_SAVE;
                Activity.RunOnUiThread(() =>
                {
                    ShowProgressBar(true);
                });
                saveThreadDelegate = new ThreadStart(SaveMethod);
                saveThread = new Thread(saveThreadDelegate);
                saveThread.Start();
            }
        }
        #region Check WO Accepted or Not

        /// <summary>
        /// Asks whether to accept the work order. The action, employee id, group id and EOC flag
        /// travel in the dialog arguments, so the answer returned to this fragment has everything
        /// it needs to accept.
        /// </summary>
        public void GetWorkOrderAlreadyAccepted(string msg, string action, int empID, int groupID, bool EOC)
        {
            Bundle args = new Bundle();
            args.PutString(AppCommonData.AppConstants.ALERT_TITLE, msg + "\n Do you want to accept this work order?");
            args.PutString(AppCommonData.AppConstants.ACTION, action);
            args.PutBoolean(AppCommonData.AppConstants.ISEDITTEXT_SELECTED, false);
            args.PutBoolean(AppCommonData.AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppCommonData.AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
            args.PutBoolean(AppCommonData.AppConstants.EOC, EOC);
            args.PutInt(AppCommonData.AppConstants.EMPLOYEE_ID, empID);
            args.PutInt(AppCommonData.AppConstants.Group_ID, groupID);

            var transaction = base.FragmentManager.BeginTransaction();
            CustomAlertAcceptDialogFragment dialogFragment = new CustomAlertAcceptDialogFragment
            {
                Arguments = args,
            };
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(transaction, "custom_dilog_fragment");

        }
        #endregion

        /// <summary>
        /// Shows the final success dialog, whose `UPDATE_NAV_WORKORDER` action leads back to the
        /// work order list. `SUB_ACTION` marks whether this was a failure work order update. It
        /// must run on the UI thread, which is why the save path posts it there, and it sets
        /// `submitPressed` once the dialog is shown.
        /// </summary>
        public void UpdateSuccessAndNavToWOList()
        {
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, "Work order updated successfully.");
            args.PutString(AppConstants.ACTION, AppConstants.UPDATE_NAV_WORKORDER);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            if(isUpdateFailureWO)
            {
                args.PutString(AppConstants.SUB_ACTION, AppConstants.KEY_ISUPDATE_FAILURE_WO);
            }
            else
            {
                args.PutString(AppConstants.SUB_ACTION, AppConstants.NONE);
            }

            var transaction = base.FragmentManager.BeginTransaction();
            CustomAlertDialogFragment dialogFragment = new CustomAlertDialogFragment
            {
                Arguments = args,
            };
            dialogFragment.SetTargetFragment(this, 1);
            dialogFragment.Cancelable = false;
            dialogFragment.Show(transaction, "custom_dilog_fragment");
            submitPressed = true;
        }

        #region Signature Methods
        /// <summary>
        /// Reads the whole file into memory and returns it as Base64, which is about 4/3 the byte
        /// count: 3 bytes become 4 characters, so a 300 KB file gives about 400 KB of text. A
        /// missing file throws from `ReadAllBytes`.
        /// </summary>
        private static string GetBase64UsingPath(string path)
        {
            byte[] byteArray = System.IO.File.ReadAllBytes(path);
            string base64 = Convert.ToBase64String(byteArray);
            return base64;
        }
        #endregion
        #endregion
    }
}
