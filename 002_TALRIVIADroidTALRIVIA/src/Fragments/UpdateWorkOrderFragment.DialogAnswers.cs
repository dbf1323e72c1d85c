/*
 * Handles the callbacks that come back from the dialogs the work-order update screen opens: yes/no
 * alerts, list-option choices, signature capture, status and description pickers, and
 * priority-based due-date changes. Each dialog opened here gets SetTargetFragment(this, 1), so its
 * answer comes back to this instance through onYes, onNo, the onEdtSelect methods or the signature
 * and status callbacks. Those callbacks branch on action strings compared with AppConstants
 * values. They share workOrderResponse, the group index stored in AppPreferences under
 * "GroupPositionUpdate", the Text/Tag pair of etStatus, and strSaveActionType, which picks the
 * kind of save that runs next. Lifecycle overrides keep the elapsed-timer text in preferences
 * across pause and start, and abort the background save thread on destroy.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Tooltip;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using WorkOrder = TALRIVIA.Models.WorkOrder;
using Java.IO;
using Java.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class UpdateWorkOrderFragment : Android.App.Fragment,global::TALRIVIA.Droid.TALRIVIA.Interfaces.SendDataFromDialogListener, global::TALRIVIA.Droid.TALRIVIA.Interfaces.SendMultipleListFromFragListener, Android.Views.View.IOnLongClickListener, global::TALRIVIA.Droid.TALRIVIA.Interfaces.ISetClosedStatus, global::TALRIVIA.Droid.TALRIVIA.Interfaces.SendAttachmentToFragListener, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IGetSignatureString, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IGetSelectedOutcomeCallback, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IYesAlertNoListener, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IMultiSelectAlertListner, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IGetPMTaskVisibility, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IGetActionDescription, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IYesAlertNoListenerAccept, global::TALRIVIA.Droid.TALRIVIA.Interfaces.IGetDailySignatureString, global::TALRIVIA.Droid.TALRIVIA.Interfaces.PriorityHours
    {
        /// <summary>
        /// strCurrentStatus is the status name that onNo puts back when a completion prompt is
        /// declined. An empty value clears the status field instead. base64signature keeps the last
        /// signature passed to GetDailySignatureData.
        /// </summary>
        string currenDateTime = string.Empty, strDropDownField = string.Empty, strSelection = string.Empty, token = string.Empty, strCurrentStatus = string.Empty, base64signature = string.Empty;
        /// <summary>
        /// Set to ACTION_SAVE or ACTION_QUICK_SAVE before a save starts. SelectedStatusCallback,
        /// onNo and GetDailySignatureData each assign it.
        /// </summary>
        string strSaveActionType = string.Empty;
         /// <summary>
         /// Assigned here only through SetRoomDescription.
         /// </summary>
         string Roomdesc= string.Empty;
        string mDeviceID = string.Empty;
        private static readonly int REQUEST_CAMERA = 10;
        private static readonly int SELECT_FILE_MULTIPLE = 1;

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor, so all inputs
        /// arrive in the Arguments bundle. onEdtSelectSecond builds a new instance this way.
        /// </summary>
        public UpdateWorkOrderFragment()
        {
        }

         /// <summary>
         /// Opens the additional-info screen for the work order at the stored group index. It
         /// passes that order's WoId and AssignEngID, the group id, the accepted flag and the
         /// equipment id. Any exception is printed and swallowed, and then no screen opens.
         /// </summary>
         private void UpdateAddinfo()
        {
            try
            {
                // This index points into OthersWorkordersSummary. A value outside the list throws,
                // and the catch below absorbs the exception.
                int grpwopos = AppPreferences.getInstance().getInt("GroupPositionUpdate");
                // Keeps the current groupId when no vmworkorderList is present.
                groupId = vmworkorderList != null ? vmworkorderList.GroupWoId : groupId;
                Bundle args = new Bundle();
                args.PutInt("WOID", workOrderResponse.OthersWorkordersSummary[grpwopos].WoId);
                args.PutInt("GROUPID", groupId);
                args.PutInt("ISACCEPTED", isAccepted);
                args.PutInt(AppCommonData.AppConstants.EQID, eqinvID);
                args.PutInt(AppCommonData.AppConstants.ASSNG_ENG, workOrderResponse.OthersWorkordersSummary[grpwopos].AssignEngID);

                // The new fragment receives this instance both through its constructor and as its
                // target fragment, so it has two ways to call back.
                UpdateAdditionalInfoFragment updateAdditional = new UpdateAdditionalInfoFragment(this);
                updateAdditional.SetTargetFragment(this, 1);
                updateAdditional.Arguments = args;
                ((MainActivity)Activity).LoadFragmentManager(updateAdditional, true);
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        internal void ShowRequestTextPopUp(string msg)
        {
            ShowAlertMessage(msg);
        }

        #region IYesAlertListener
        /// <summary>
        /// Dispatches a confirmed alert by its action string, and the first matching branch wins.
        /// pos is read only by the MULTIPLE_FAILURE_WO branch, where it indexes lstPMTask. An
        /// action that matches no branch does nothing.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
            if (action.Equals(AppConstants.NONE_ACTION))
            {
                try
                {
                    ShowProgressBar(false);
                    // "custom_dilog_fragment" is the tag OpenPopUp uses. If no fragment has that
                    // tag, the call on the null result throws, and the catch prints the error.
                    Android.App.Fragment prev = FragmentManager.FindFragmentByTag("custom_dilog_fragment");
                    prev.Dispose();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            else if (action == "islabor")
            {
                // Rebinds the UI from workOrderResponse, then resets the labour inputs. The
                // failure subcode shows an empty name and an id of 0 when the response has no
                // Subcode.
                ShowProgressBar(true);
                BindUIFields();
                etFailureSubCode.Text = workOrderResponse.Subcode != null ? workOrderResponse.Subcode.SubcodeName : string.Empty;
                etFailureSubCode.Tag = workOrderResponse.Subcode != null ? workOrderResponse.Subcode.SubcodeId : 0;
                etLaborLumpSum.Text = string.Empty; etHours.Text = string.Empty;
                ShowProgressBar(false);
                isAddlabour = false;
            }
            else if (action == AppConstants.PM_TASK_POPUP)
            {
            }
            else if (action.Equals(AppConstants.UPDATE_STATUS_COMPLETED_ACTION))
            {
                // The signature dialog is told that UPDATE_WO_FRAG opened it. Its result returns
                // here through the target fragment.
                Bundle args = new Bundle();
                args.PutString("fragment", AppConstants.UPDATE_WO_FRAG);

                Android.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                SignatureDialogFragment signatureFragment = new SignatureDialogFragment(Resource.Style.PopUpThemeSignature) { Arguments = args };
                signatureFragment.SetTargetFragment(this, 1);
                // Non-cancelable dialogs ignore back presses and outside touches, so the user has
                // to finish inside the dialog.
                signatureFragment.Cancelable = false;
                signatureFragment.Show(fragmentTransaction, "signature_dialog_fragment"); 
            }
            else if (action.Equals(AppConstants.UPDATE_STATUS_COMPLETED_ACTION))
            {
                WorkOrdersListFragment workOrdersListFragment = new WorkOrdersListFragment();
                ((MainActivity)Activity).LoadFragmentManager(workOrdersListFragment, false);
            }
            else if (action.Equals(AppConstants.UPDATE_NAV_WORKORDER))
            {
                // NONE opens the work-order list. KEY_ISUPDATE_FAILURE_WO pops straight back to
                // the previous screen. Any other subAction does nothing.
                if (subAction == AppConstants.NONE)
                {
                    WorkOrders.WorkOrdersListFragment detailFragment = new WorkOrders.WorkOrdersListFragment();
                    ((MainActivity)Activity).LoadFragmentManager(detailFragment, true);
                }
                else if (subAction == AppConstants.KEY_ISUPDATE_FAILURE_WO)
                    FragmentManager.PopBackStackImmediate();
            }
            else if (action.Equals(AppConstants.MULTIPLE_WO))
            {
                int grpwopos = AppPreferences.getInstance().getInt("GroupPositionUpdate");
                // workOrderResponse is replaced by a fresh copy of the work order at the group
                // index. The lines after this read OthersWorkordersSummary from the reloaded
                // response, still at the same index.
                workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(workOrderResponse.OthersWorkordersSummary[grpwopos].WoId, 0);

                Android.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                WorkOrders.WOListCloseControlsDialogFragment woListCloseControlsDialogFragment = new WorkOrders.WOListCloseControlsDialogFragment();
                Bundle args = new Bundle();
                args.PutString("PendingCloseControl", workOrderResponse.OthersWorkordersSummary[grpwopos].ControlNo);
                args.PutInt("PendingCloseWOId", workOrderResponse.OthersWorkordersSummary[grpwopos].WoId);

                args.PutParcelable("VMWorkOder", vmworkorderList);

                // Department, service area and location use this screen's values when they are
                // set. Otherwise they fall back to the trimmed values from the reloaded response.
                args.PutString(AppConstants.DEPARTMENT, this.dept != null ? this.dept : workOrderResponse.Department.Trim());
                args.PutString(AppConstants.SERVICE_AREA, this.serviceArea != null ? this.serviceArea : workOrderResponse.ServiceArea.Trim());
                args.PutString(AppConstants.LOCATION, this.location != null ? this.location : workOrderResponse.Location.Trim());
                args.PutString(AppConstants.ACTION_TEXT, etAction.Text.Trim());

                woListCloseControlsDialogFragment.Arguments = args;
                woListCloseControlsDialogFragment.Cancelable = false;
                woListCloseControlsDialogFragment.SetTargetFragment(this, 1); woListCloseControlsDialogFragment.Cancelable = false;
                woListCloseControlsDialogFragment.Show(fragmentTransaction, "wo_list_close_control");

            }
            else if (action.Equals(AppConstants.MULTIPLE_FAILURE_WO))
            {
                // The PM task at pos supplies the task id and name. The group index supplies the
                // control number, WoId and WoNo of the order the failure controls dialog works on.
                int grpwopos = AppPreferences.getInstance().getInt("GroupPositionUpdate");
                Android.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                WorkOrders.WOListFailureControlsDialogFragment woListFailureControlsDialogFragment = new WorkOrders.WOListFailureControlsDialogFragment();
                Bundle args = new Bundle();
                // pos must be a valid index into lstPMTask. There is no catch here, so a bad index
                // throws out of onYes.
                var ctrlId = lstPMTask[pos].Mtask_id;
                var ctrlName = lstPMTask[pos].Mttasknam;
                args.PutString("failureControlId", workOrderResponse.OthersWorkordersSummary[grpwopos].ControlNo);
                args.PutInt("failureControlWoId", workOrderResponse.OthersWorkordersSummary[grpwopos].WoId);
                args.PutString("failureControlWoNo", workOrderResponse.OthersWorkordersSummary[grpwopos].WoNo);
                args.PutInt("failureControlTaskId", ctrlId);
                args.PutString("failureControlTaskName", ctrlName);

                woListFailureControlsDialogFragment.Arguments = args;
                woListFailureControlsDialogFragment.SetTargetFragment(this, 1);
                woListFailureControlsDialogFragment.Cancelable = false;
                woListFailureControlsDialogFragment.Show(fragmentTransaction, "wo_failure_control");

            }
            else if (action.Equals(AppConstants.CHANGE_SA_ACTION))
            {
                // Confirms the service-area switch that OpenPopUp asked about, using the
                // serviceArea already held by this fragment.
                SetServiceArea(serviceArea);
            }
            else if (action == AppConstants.PERMISSION_ACTION)
            {
                // Opens the system settings page for this app so the user can grant a denied
                // permission. The "package:" URI form names which app's details to show.
                StartActivity(new Android.Content.Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                                   Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName)));
            }
            else if (action.Equals(AppConstants.DAILY_SIGNATURE_ACTION))
            {
                // Works like the completion signature path, but also passes the status currently
                // shown and isDailySignSelected true.
                Bundle args = new Bundle();
                args.PutString("fragment", AppConstants.UPDATE_WORK_ORDER);
                
                Android.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                SignatureDialogFragment signatureFragment = new SignatureDialogFragment(Resource.Style.PopUpThemeSignature);
                signatureFragment.SetTargetFragment(this, 1);
                args.PutString("statusName", etStatus.Text);
                // Reads back the status id that SelectedStatusCallback stores in Tag.
                args.PutInt("statusId", Convert.ToInt32(etStatus.Tag));
                args.PutBoolean("isDailySignSelected", true);
                signatureFragment.Arguments = args;
                signatureFragment.Cancelable = false;
                signatureFragment.Show(fragmentTransaction, "signature_dialog_fragment"); 
                 
            }
        }
        /// <summary>
        /// Handles a declined alert. NONE_ACTION is ignored completely. Declining completion puts
        /// the earlier status back. Declining MULTIPLE_WO still saves, either through a signature
        /// dialog or through a quick save. Declining the service-area change returns to the
        /// work-order list.
        /// </summary>
        public void onNo(string action, string subAction)
        {

            if (!action.Equals(AppConstants.NONE_ACTION))
            {
                if (action.Equals(AppConstants.UPDATE_STATUS_COMPLETED_ACTION))
                {
                    List<WOStatus> lstStatuses = new WorkOrderManager().GetStatuses();
                    // With no earlier status recorded, the field is cleared to an empty name with
                    // id 0.
                    if (strCurrentStatus == string.Empty)
                    {
                        etStatus.Text = string.Empty;
                        etStatus.Tag = 0;
                        return;
                    }

                    // The loop has no break. If several statuses share the name, the last one
                    // wins. If none match, the fields are left as they were.
                    foreach (WOStatus status in lstStatuses)
                    {
                        if (strCurrentStatus == status.StatusName)
                        {
                            etStatus.Text = status.StatusName;
                            etStatus.Tag = status.WOStatusId;
                        }
                    }
                }
                else if (action.Equals(AppConstants.MULTIPLE_WO))
                {
                    // When the app setting requires a signature, the signature dialog opens with
                    // the pending tempStatus and tempStatusId. The save then happens after
                    // signing.
                    if (objGetAppSetting.ISLEnableSignature)
                    {
                        Bundle args = new Bundle();
                        args.PutString("fragment", AppConstants.UPDATE_WORK_ORDER);

                        Android.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                        SignatureDialogFragment signatureFragment = new SignatureDialogFragment(Resource.Style.PopUpThemeSignature);
                        signatureFragment.SetTargetFragment(this, 1);
                        args.PutString("statusName", tempStatus);
                        args.PutInt("statusId", tempStatusId);
                        signatureFragment.Arguments = args;
                        signatureFragment.Cancelable = false;
                        signatureFragment.Show(fragmentTransaction, "signature_dialog_fragment"); 
                    }
                    else
                    {
                        strSaveActionType = AppConstants.ACTION_QUICK_SAVE;
                        // The progress bar is changed on the UI thread because SaveMethod runs on
                        // a separate thread that is started next.
                        Activity.RunOnUiThread(() =>
                        {
                            ShowProgressBar(true);
                        });

                        // The thread is kept in saveThread so OnDestroy can abort it.
                        saveThreadDelegate = new ThreadStart(SaveMethod); 
                        saveThread = new Thread(saveThreadDelegate);
                        saveThread.Start();
                    }

                }
                else if (action.Equals(AppConstants.CHANGE_SA_ACTION))
                {
                    // Declining the service-area change leaves this work order and goes back to
                    // the list.
                    WorkOrdersListFragment detailFragment = new WorkOrdersListFragment();
                    ((MainActivity)Activity).LoadFragmentManager(detailFragment, false);
                }
            }

        }

        #endregion

        //callback methods... 
        #region SendDataFromDialogListener
        public void onEdtSelectFirst(string action, int currentPosition)
        {
            // For a failure work order, this looks up the failure orders for this work order and
            // the chosen task. It builds the update request for the first one and posts it. For an
            // attachment, the first option opens the camera.
            if (action.Equals(AppConstants.FAILURE_WO_ACTION))
            {
                PmTask pmTask = lstPMTask[currentPosition];

                List<WorkOrder> lstFailureWO = new WorkOrderManager().GetFailureWOList(workOrderId, pmTask.TaskWoId);
                string strData = string.Empty;
                // The failure list is checked before building the request and calling the update,
                // so an empty or null list does nothing.
                if (lstFailureWO != null && lstFailureWO.Count > 0)
                {
                    // Only the first failure work order is updated, even when the list holds
                    // several.
                    strData = GetUpdatedRequest(pmTask, lstFailureWO[0].WorkOrderId).Request;

                string strResponse = new WorkOrderManager().UpdateFailureWorkOrder(lstFailureWO[0].WorkOrderId, strData);
                // The check is an exact, case-sensitive match on "success". Any other response
                // text shows the failure alert.
                if (strResponse.Equals("success"))
                {
                    ShowAlertMessage("Work order updated successfully.");
                }
                else
                {
                    ShowAlertMessage("Unable to update work order.");
                }
                }
            }
            else if (action.Equals(AppConstants.ATTATCHMENT_ACTION))
            {
                SelectSingleCameraImage();
            }
        }

        /// <summary>
        /// For a failure work order, the second option opens a new instance of this screen for the
        /// first failure order. It passes KEY_ISUPDATE_FAILURE_WO true and isAccepted 1. Any
        /// exception ends the call without a message. For an attachment, it opens a multi-file
        /// picker.
        /// </summary>
        public void onEdtSelectSecond(string action, int currentPosition)
        {
            if (action.Equals(AppConstants.FAILURE_WO_ACTION))
            {
                try
                {
                    PmTask pmTask = lstPMTask[currentPosition];

                    List<WorkOrder> lstFailureWO = new WorkOrderManager().GetFailureWOList(workOrderId, pmTask.TaskWoId);
                    string strData = string.Empty;
                    if (lstFailureWO != null && lstFailureWO.Count > 0)
                    {
                        Bundle args = new Bundle();
                        args.PutBoolean(AppConstants.KEY_ISUPDATE_FAILURE_WO, true);
                        args.PutInt(AppConstants.CHILD_WO_KEY, lstFailureWO[0].WorkOrderId);
                        args.PutString("Fragment", AppConstants.UPDATE_WO_FRAG);
                        args.PutInt("isAccepted", 1);

                        // The child work order id travels in CHILD_WO_KEY, and the new screen
                        // reads it from Arguments.
                        UpdateWorkOrderFragment updateWorkOrderFragment = new UpdateWorkOrderFragment() { Arguments = args };
                        ((MainActivity)Activity).LoadFragmentManager(updateWorkOrderFragment, true);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (action.Equals(AppConstants.ATTATCHMENT_ACTION))
            {
                isMultipleGallerySelected = true;
                SelectMultipleFiles();
            }
        }

        /// <summary>
        /// Required by the listener interface. A third option needs no handling here.
        /// </summary>
        public void onEdtSelectThird(string action, int currentPosition)
        {
            //Do nothing 
        }
        #endregion

        public void GetWorkOrderType(int WoType)
        {
            int incomingInspectionWOType = new WorkOrderManager().GetIncomingInspectionId();
            int scheduledWOType = new WorkOrderManager().GetScheduledId();
        }
        /// <summary>
        /// Shows the text that OnPause last saved under "TimerValueForScren".
        /// </summary>
        public override void OnStart()
        {
            System.Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "--------time OnStart-----");

            base.OnStart();
            string timer = AppPreferences.getInstance().getString("TimerValueForScren");
            this.tvElapsedTimeValue.Text = timer;
        }
        public override void OnPause()
        {
            base.OnPause();
            System.Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "--------time onpause-----");
            // The current clock time is saved first. It is replaced by the elapsed-timer text only
            // when isTimer is true. Paused at 14:05:09 with no timer running, OnStart later shows
            // "14:05:09".
            AppPreferences.getInstance().putStringAction("TimerValueForScren", DateTime.Now.ToString("HH:mm:ss"));
            if (isTimer)
            {
                AppPreferences.getInstance().putStringAction("TimerValueForScren", this.tvElapsedTimeValue.Text);

            }
        }
        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Removes the stored predefined action text when the view goes away, so GetDesription
            // cannot read it on a later screen.
            AppPreferences.getInstance().RemoveActionString(AppConstants.PREDEFINE_ACTION);
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            // Stops a save that is still running on the background thread when the fragment is
            // destroyed.
            if (saveThread != null)
            {
                saveThread.Abort();
                saveThreadDelegate = null;
            }
        }

        /// <summary>
        /// For CREATE_ACTION, this appends des on a new line to the text stored under
        /// PREDEFINE_ACTION, or to etAction's text when nothing is stored. The result goes into
        /// etAction and is saved under PREDEFINE_EQTEXT. Example: nothing stored, etAction "Leak",
        /// des "Replaced valve" gives "Leak\nReplaced valve". Other actions change nothing.
        /// </summary>
        public void GetDesription(string des,string action)
        {
            if (action == AppConstants.CREATE_ACTION)
            {
                string desPre = AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_ACTION) ?? etAction.Text;
                desPre = desPre + "\n" + des;
                etAction.Text = desPre;
                AppPreferences.getInstance().putStringAction(AppConstants.PREDEFINE_EQTEXT, desPre);

            }

        }

        /// <summary>
        /// Applies the status chosen in the picker. The next save becomes a normal save, not a
        /// close.
        /// </summary>
        public void SelectedStatusCallback(string name, int id)
        {
            etStatus.Text = name;
            // The status id is stored in Tag, where other paths read the status id.
            etStatus.Tag = id;
            strSaveActionType = AppConstants.ACTION_SAVE;
            isCloseSelected = false;
            try
            {
                ShowProgressBar(false);
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        #region IYesAlertListenerAccept
        /// <summary>
        /// Handles a confirmed accept prompt. emp is the employee id and group is the work order
        /// id. Each recognised action is passed unchanged to AcceptWOAlreadyAccepted, which does
        /// the branching.
        /// </summary>
        public void onYes(string action, string subAction, int emp, int group, bool EOC)
        {
            int empID = emp;
            int workOrderId = group;
            // Always treated as online on this path.
            bool Isonline = true;
            if (action.Trim().Equals(AppConstants.UPDATE_ADD_LABOUR_ACTION))
            {
                string _action = action;
                AcceptWOAlreadyAccepted(empID, workOrderId, Isonline, _action, EOC);
            }
            else if (action.Trim().Equals(AppConstants.UPDATE_QUICK_CLOSE_ACTION))
            {
                string _action = action;
                AcceptWOAlreadyAccepted(empID, workOrderId, Isonline, _action, EOC);
            }
            else if (action.Trim().Equals(AppConstants.UPDATE_PERFORM_PM_ACTION))
            {
                string _action = action;
                AcceptWOAlreadyAccepted(empID, workOrderId, Isonline, _action, EOC);
            }
            else if (action.Trim().Equals(AppConstants.UPDATE_WO_ACTION))
            {
                string _action = action;
                AcceptWOAlreadyAccepted(empID, workOrderId, Isonline, _action, EOC);
            }
            else if (action.Trim().Equals(AppConstants.UPDATE_TASK_FAILURE_ACTION))
            {
                string _action = action;
                AcceptWOAlreadyAccepted(empID, workOrderId, Isonline, _action, EOC);
            }
          
        }
        /// <summary>
        /// Only the add-labour branch asks the server to accept the work order. It goes on only
        /// when the trimmed response is "success". The quick-close, update and task-failure
        /// branches mark the order accepted locally and continue. Exceptions from any branch are
        /// printed and swallowed.
        /// </summary>
        private void AcceptWOAlreadyAccepted(int empID, int workOrderId, bool Isonline,string action, bool EOC)
        {
            try
            {
                if (action.Trim().Equals(AppConstants.UPDATE_ADD_LABOUR_ACTION))
                {
                    string Status = new WorkOrderManager().AcceptWorkorder(empID, workOrderId, Isonline);
                    if (Status.Trim().Equals("success"))
                    {
                        isLoallyAccepted = 1;
                        isAccepted = 1;
                        IsValidLaour();
                        // AddLabour runs only after the dynamic mandatory fields pass validation.
                        // Otherwise the user gets the mandatory-fields alert.
                        if (CheckDynamicValidated())
                        {
                            AddLabour();
                        }
                        else
                        {
                            ShowAlertMessage("Please fill all the mandatory fields.");
                        }
                    }
                }
                else if (action.Trim().Equals(AppConstants.UPDATE_QUICK_CLOSE_ACTION))
                {
                    isLoallyAccepted = 1;
                    isAccepted = 1;
                    Activity.RunOnUiThread(() =>
                    {
                        PerformQuickClose();
                    });
                }
                else if (action.Trim().Equals(AppConstants.UPDATE_WO_ACTION))
                {
                    isLoallyAccepted = 1;
                    isAccepted = 1;
                        UpdateWorkOrder();
                }
                else if (action.Trim().Equals(AppConstants.UPDATE_TASK_FAILURE_ACTION))
                {
                    // Only the local flag is set here. isAccepted stays as it was, unlike in the
                    // other branches.
                    isLoallyAccepted = 1;
                    // EOC chooses between creating one failure work order and creating several.
                    if (EOC)
                    {
                        SaveUpdatedWOAndCreateFailureWO(0);
                    }
                    else
                    {
                        MultiSaveUpdatedWOAndCreateFailureWO(0);
                    }
                }
            }
            catch (Exception e)
            {
                Constants.PrintErrorMessage(e);
            }

        }
        #endregion

        #region ToolTip

        /// <summary>
        /// Anchors a tooltip to the view cast as ImageButton, shows it, and removes it after two
        /// seconds. The await frees the UI thread during the wait. A tap can still dismiss the
        /// tooltip earlier.
        /// </summary>
        private async void ShowToolTip(View v, int top, string text)
        {
            ImageButton tooltipV = (v as ImageButton);
            Tooltip toolTip = new Tooltip.Builder(tooltipV)
                         .SetText(text)
                            .SetDismissOnClick(true)
                            .SetCornerRadius(8F)
                            .SetGravity(top)
                             .SetCancelable(true)
                            .SetTextColor(Color.ParseColor("#FFFFFF"))
                            .SetBackgroundColor(Color.ParseColor("#009D7F"))
                            .Show();
            await Task.Delay(TimeSpan.FromSeconds(2));
            toolTip.Dismiss();

        }

         

        /// <summary>
        /// The view id picks the tooltip label. Gravity value 48 is Android's TOP. Returning true
        /// consumes the long press, so no click event follows it.
        /// </summary>
        public bool OnLongClick(View v)
        {
            var id = v.Id;
            if (id == Resource.Id.list)
            {
                ShowToolTip(v, 48, "Cancel");
            }

            else if (id == Resource.Id.accept_wo)
            {
                ShowToolTip(v, 48, "Save");
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Builds the history report URL from the employee's WebReportURL. For saID 12 and
        /// controlId "C-7", it appends "?id=history&amp;corp_id=12&amp;CONTROLNO=C-7". The URL then
        /// opens in an external viewer through ActionView.
        /// </summary>
        internal void GetControlIdHistory(int saID,string controlId)
        {
            var url = new SettingManager().GetEmployeeDetails().WebReportURL 
                + "?id=history&corp_id=" + saID +   "&CONTROLNO="+controlId;
            if (url != null)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent myWebLink = new Intent(Intent.ActionView, uri);
                StartActivity(myWebLink);
            }
        }

         /// <summary>
         /// Asks the user to confirm changing the default service area. The answer returns through
         /// onYes or onNo with CHANGE_SA_ACTION. The dialog tag is the one the NONE_ACTION branch
         /// looks up.
         /// </summary>
         public  void OpenPopUp()
        {
            Bundle args = new Bundle();
            args.PutString(AppConstants.ALERT_TITLE, "If you want to view this work order, your default service area will be changed. Do you want to continue?");
            args.PutString(AppConstants.ACTION, AppConstants.CHANGE_SA_ACTION);
            args.PutBoolean(AppConstants.ISEDITTEXT_SELECTED, false);
            args.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            args.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

            Android.App.FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialogFragment = new CustomAlertDialogFragment() { Arguments = args };
            customAlertDialogFragment.SetTargetFragment(this, 1);
            customAlertDialogFragment.Cancelable = false;
            customAlertDialogFragment.Show(fragmentTransaction, "custom_dilog_fragment"); 
        }

        /// <summary>
        /// Required by the listener interface and left empty.
        /// </summary>
        public void onEdtSelectFour(string action, int currentPosition)
        {
        }

        #region IGetSignatureString
        /// <summary>
        /// Stores the signature, then starts the save. Status "CLOSED" gives a quick save and any
        /// other status gives a normal save. SaveFailed runs only when the save task faults.
        /// </summary>
        public void GetDailySignatureData(string base64sign, string status)
        {
            base64signature = base64sign;
            // The comparison is case-sensitive, so "Closed" would give ACTION_SAVE.
            strSaveActionType = status.Equals("CLOSED") ? AppConstants.ACTION_QUICK_SAVE : AppConstants.ACTION_SAVE;
            UpdateWorkOrderSaveAsync(strSaveActionType, base64signature, string.Empty).ContinueWith(SaveFailed, TaskContinuationOptions.OnlyOnFaulted);
        }
        #endregion
        public void SetRoomDescription(string roomdesc)
        {
            Roomdesc = roomdesc;
        }

        #region Interface Methods
        /// <summary>
        /// Moves the due date forward by the priority's hours, except on SCHEDULED work orders. A
        /// due date of 10:00 with priorityHours 4 shows 14:00. The base is always
        /// workOrderResponse.DueDate, which this branch leaves unchanged, so repeated calls do not
        /// add up.
        /// </summary>
        public void SetDueDate(int priorityHours)
        {
            if (workOrderResponse.DueDate != DateTime.MinValue)
            {
                if (workOrderResponse.WOType != "SCHEDULED")
                {
                    var oldDueDate = workOrderResponse.DueDate.ToString(Constants.DATE_FORMAT); 
                    duedateHr = workOrderResponse.DueDate.AddHours(priorityHours);
                    etDueDate.Text = duedateHr.ToString(Constants.DATE_FORMAT);
                    etDueTime.Text = duedateHr.ToString(Constants.TIME_FORMAT);
                    dueDate = duedateHr;
                    AppPreferences.getInstance().putString("dueDate", duedateHr.ToString(Constants.DATE_FORMAT));
                    AppPreferences.getInstance().putString("dueTime", duedateHr.ToString(Constants.TIME_FORMAT));

                }
            }
            else
            {
                // When no due date exists, the base becomes the current time, and
                // workOrderResponse.DueDate is set to it. Later calls then take the first branch
                // from that time. This branch does not save anything to preferences.
                if (workOrderResponse.WOType != "SCHEDULED")
                {
                    string date = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
                    string time = DateTime.Now.ToString(Constants.TIME_FORMAT);
                    string dateTime = date + " " + time;
                    workOrderResponse.DueDate = DateTime.Now;
                    duedateHr = workOrderResponse.DueDate.AddHours(priorityHours);
                    etDueDate.Text = duedateHr.Date.ToString(Constants.DATE_FORMAT);
                    etDueTime.Text = duedateHr.ToString(Constants.TIME_FORMAT);
                    dueDate = duedateHr;


                }
            }

        }
        #endregion
        #region ISetElapsedtimer
        /// <summary>
        /// Builds the Handler and the timer action only on the first call. Later calls find handler
        /// already set and ignore their count. Each run of the action adds one to the captured
        /// count before UpdateTimerValues, so a start value of 30 becomes 31 on the first run.
        /// </summary>
        public void callHnadlerUpdateView(int timerCountInSeconds)
        {
            if (handler == null)
            {
                // A parameterless Handler attaches to the Looper of the thread that calls this
                // method.
                handler = new Android.OS.Handler();

                actionTimer = () =>
                {
                    timerCountInSeconds = timerCountInSeconds + 1;
                    UpdateTimerValues();
                };

            }
        }
        #endregion

      }
}
