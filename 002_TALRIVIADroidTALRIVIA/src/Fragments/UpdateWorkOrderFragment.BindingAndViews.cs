/*
 * Drives the Update Work Order screen: it looks up the views, attaches click handlers, fills the
 * form from the loaded workOrderResponse, and opens dialog fragments (dropdown selection, time
 * pickers, signature capture, alerts, action text) with this fragment set as their target. Fields
 * shared across these methods include the parsed dates (dueDate, startDate, laborStartDate,
 * statusDate), timerCountInSeconds, and the preference keys "GroupIID" and "GroupPositionUpdate".
 * The daily signature flow first accepts the work order through WorkOrderManager when it is not
 * yet accepted, then asks for a signature or a confirmation. Labour entries are built from the
 * form and the timer and sent through WorkOrderManager. FnClickEvents and BindUIFields read view
 * fields that InitView assigns, so InitView has to run first.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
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
using Java.Lang;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using StringBuilder = System.Text.StringBuilder;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class UpdateWorkOrderFragment
        : Fragment, SendDataFromDialogListener, SendMultipleListFromFragListener,
        View.IOnLongClickListener, ISetClosedStatus, SendAttachmentToFragListener, IGetSignatureString, IGetSelectedOutcomeCallback, IYesAlertNoListener,IMultiSelectAlertListner, IGetPMTaskVisibility,IGetActionDescription, IYesAlertNoListenerAccept,IGetDailySignatureString, PriorityHours
    {
         
        /// <summary>
        /// Receives the base64 signature from the signature dialog and starts the save. The
        /// returned task is not awaited, so this method returns before the save finishes. Any
        /// status chosen on the form is replaced by "CLOSED" before saving.
        /// </summary>
        public void GetSignatureData(string base64sign)
        {
            // A save that is being retried after ACTION_UPDATE_FAILURE is turned back into a
            // normal action type. It becomes a quick save when the status field reads "CLOSED" and
            // a full save otherwise.
            if (strSaveActionType.Equals(AppConstants.ACTION_UPDATE_FAILURE))
            {
                strSaveActionType = etStatus.Text.Equals("CLOSED") ? AppConstants.ACTION_QUICK_SAVE : AppConstants.ACTION_SAVE;
            }
            base64signature = base64sign;
            strCurrentStatus = "CLOSED";
            // SaveFailed is attached with OnlyOnFaulted, so it runs only when the save task
            // throws. A successful save is not followed by any code here.
            UpdateWorkOrderSaveAsync(strSaveActionType, base64signature,string.Empty).ContinueWith(SaveFailed, TaskContinuationOptions.OnlyOnFaulted);
        }
        /// <summary>
        /// Fills the form from workOrderResponse. Everything is inside one try block, so the first
        /// exception stops the binding. It is printed, and every field not yet set keeps its
        /// previous value.
        /// </summary>
        private void BindUIFields()
        {
            try
            {
                // Reading OthersWorkordersSummary[0] throws when the summary list is empty. That
                // lands in the catch below, and none of the fields get filled.
                AppPreferences.getInstance().putInt("GroupIID", workOrderResponse.OthersWorkordersSummary[0].GroupWOId);
                // The current time is formatted to text and then parsed back with the same two
                // formats. This drops any part of the time that DATE_FORMAT and TIME_FORMAT do not
                // show, and gives the four date fields below the same starting value.
                string currentDate = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
                string currentTime = DateTime.Now.ToString(Constants.TIME_FORMAT);
                string StrCurrentDateTime = currentDate + " " + currentTime;

                etStartDate.Text = DateTime.Now.ToString(Constants.DATE_FORMAT);
                etStartTime.Text = DateTime.Now.ToString(Constants.TIME_FORMAT);

                string dateStringFormat = Constants.DATE_FORMAT + " " + Constants.TIME_FORMAT;

                dueDate = DateTime.ParseExact(StrCurrentDateTime, dateStringFormat, CultureInfo.CurrentCulture);

                startDate = DateTime.ParseExact(StrCurrentDateTime, dateStringFormat, CultureInfo.CurrentCulture);

                laborStartDate = DateTime.ParseExact(StrCurrentDateTime, dateStringFormat, CultureInfo.CurrentCulture);

                statusDate = DateTime.ParseExact(StrCurrentDateTime, dateStringFormat, CultureInfo.CurrentCulture);
                // The due date is picked in order. When the response has no due date (MinValue),
                // the current time is used. Otherwise duedateHr is used when it is set, and the
                // response's own due date is the last choice. duedateHr is only consulted when the
                // response already has a due date.
                if (workOrderResponse.DueDate == DateTime.MinValue)
                {
                    etDueDate.Text = dueDate.ToString(Constants.DATE_FORMAT);
                    etDueTime.Text = dueDate.ToString(Constants.TIME_FORMAT);
                }
                else if(duedateHr != DateTime.MinValue)
                {
                    dueDate = duedateHr;
                    etDueDate.Text = duedateHr.ToString(Constants.DATE_FORMAT);
                    etDueTime.Text = duedateHr.ToString(Constants.TIME_FORMAT);
                    Log.Debug("*************duedate********", duedateHr.ToString(Constants.DATE_FORMAT));
                }
                else
                {
                    dueDate = workOrderResponse.DueDate;
                    etDueDate.Text = workOrderResponse.DueDate.ToString(Constants.DATE_FORMAT);
                    etDueTime.Text = workOrderResponse.DueDate.ToString(Constants.TIME_FORMAT);
                }
                // Each lookup field shows the name as text and keeps the id in Tag. When the
                // response object is null, the text is empty and the Tag is 0.
                etStatus.Text = workOrderResponse.Status != null ? workOrderResponse.Status.StatusName : string.Empty;
                etStatus.Tag = workOrderResponse.Status != null ? workOrderResponse.Status.WOStatusId : 0;
                etFailureSubCode.Text = workOrderResponse.Subcode != null ? workOrderResponse.Subcode.SubcodeName : string.Empty;
                etFailureSubCode.Tag = workOrderResponse.Subcode != null ? workOrderResponse.Subcode.SubcodeId : 0;

                etWoType.Text = workOrderResponse.WOType != null ? workOrderResponse.WOType : string.Empty;
                // For the work order type, the null check is on the WOType name string, and
                // WOTypeId is stored in the Tag only when that name is present.
                etWoType.Tag = workOrderResponse.WOType != null ? workOrderResponse.WOTypeId : 0;

                etWoCode.Text = workOrderResponse.WoCode != null ? workOrderResponse.WoCode.WOCodesName : string.Empty;
                etWoCode.Tag = workOrderResponse.WoCode != null ? workOrderResponse.WoCode.WOCodesId : 0;

                etLaborEng.Text = workOrderResponse.LaborEng != null ? workOrderResponse.LaborEng : string.Empty;

                // Labour start and status date texts are taken from the response. The backing
                // fields laborStartDate and statusDate keep the current time parsed above, and the
                // time pickers combine with those backing fields.
                etLaborStartDate.Text = workOrderResponse.LaborStartDate.ToString(Constants.DATE_FORMAT);
                etLaborStartTime.Text = workOrderResponse.LaborStartDate.ToString(Constants.TIME_FORMAT);

                etStatusDate.Text = workOrderResponse.StatusDate.ToString(Constants.DATE_FORMAT);
                etStatusTime.Text = workOrderResponse.StatusDate.ToString(Constants.TIME_FORMAT);

               
                // The action text comes from the stored preference PRE_ACTION_VALUE, trimmed. It
                // is blank when the preference is null or empty.
                string actionValue = AppPreferences.getInstance().getString(AppConstants.PRE_ACTION_VALUE);

                if (!string.IsNullOrEmpty(actionValue))
                {
                    etAction.Text = actionValue.Trim();
                }
                else
                {
                    etAction.Text = string.Empty;
                }
                // The work order type lookup uses the type number of the first summary entry, just
                // like the group id stored at the top of this method.
                GetWorkOrderType(workOrderResponse.OthersWorkordersSummary[0].WoTypeNo);



            }
            catch (System.Exception exception)
            {
                Constants.PrintErrorMessage(exception);
               
            }
        }
        /// <summary>
        /// Called for a list row to pick a control number. It records the row position, switches
        /// the dropdown to single selection of the CONTROL field and opens it. It then stores that
        /// row's group id and its position in preferences. AddLabour later reads
        /// "GroupPositionUpdate" to find the work order for this row.
        /// </summary>
        internal void GetControlNoForListItem(int position, WorkOrderResponse workOrderResponse)
        {
            currentPosition = position;
            strDropDownField = AppConstants.CONTROL;
            strSelection = AppConstants.SINGLE;
            CallFragmentForListSelection();
            AppPreferences.getInstance().putInt("GroupIID", workOrderResponse.OthersWorkordersSummary[this.currentPosition].GroupWOId);
            AppPreferences.getInstance().putInt("GroupPositionUpdate", this.currentPosition);
            
        }
        /// <summary>
        /// Opens the dropdown dialog for the field and selection mode held in strDropDownField and
        /// strSelection, so callers set those two fields first. SetTargetFragment with request code
        /// 1 lets the dialog deliver the chosen item back to this fragment.
        /// </summary>
        private void CallFragmentForListSelection()
        {
           Bundle args = new Bundle();
            args.PutString(AppConstants.FIELD, strDropDownField);
            args.PutString(AppConstants.FRAGMENT, AppConstants.UPDATE_WORK_ORDER);
            args.PutString(AppConstants.KEY_SELECTION, strSelection);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment dropdownSelectionDialogFragment = new DropdownSelectionDialogFragment
            {
                Arguments = args
            };
            dropdownSelectionDialogFragment.SetTargetFragment(this, 1);
            dropdownSelectionDialogFragment.Show(transaction, "dialog_fragment");
        }
        /// <summary>
        /// Same dialog as single selection, but no FIELD key is passed and the fragment key is
        /// CREATE_WO_DETAILS rather than UPDATE_WORK_ORDER. Both variants use the tag
        /// "dialog_fragment".
        /// </summary>
        private void CallFragmentForListMultiSelection()
        {
         
            Bundle args = new Bundle();
            args.PutString(AppConstants.FRAGMENT, AppConstants.CREATE_WO_DETAILS);
            args.PutString(AppConstants.KEY_SELECTION, strSelection);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment dropdownSelectionDialogFragment = new DropdownSelectionDialogFragment
            {
                Arguments = args
            };
            dropdownSelectionDialogFragment.SetTargetFragment(this, 1);
            dropdownSelectionDialogFragment.Show(transaction, "dialog_fragment");
        }
        /// <summary>
        /// Resolves every view used by this fragment from the inflated layout. The toolbar title is
        /// looked up on the hosting Activity, because the toolbar is not part of this fragment's
        /// view.
        /// </summary>
        private void InitView(View view)
        {
            rlUpdateWoSummary = view.FindViewById<RecyclerView>(Resource.Id.rvUpdateWoSummary);
            imgbtnSave = view.FindViewById<ImageButton>(Resource.Id.imgbtnSave);
            imgbtnCancel = view.FindViewById<ImageButton>(Resource.Id.imgbtnCancel);

            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            txtTitleToolbar.Text = "Update Work Order";

            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            etStartDate = view.FindViewById<EditText>(Resource.Id.etStartDate);
            etStartTime = view.FindViewById<EditText>(Resource.Id.etStartTime);
            etDueDate = view.FindViewById<EditText>(Resource.Id.etDueDate);

            etDueTime = view.FindViewById<EditText>(Resource.Id.etDueTime);

            etLaborStartDate = view.FindViewById<EditText>(Resource.Id.etLaborStartDate);
            etLaborStartTime = view.FindViewById<EditText>(Resource.Id.etLaborStartTime);
            etStatusDate = view.FindViewById<EditText>(Resource.Id.etStatusDate);
            etStatusTime = view.FindViewById<EditText>(Resource.Id.etStatusTime);
            etHours = view.FindViewById<EditText>(Resource.Id.etHours);
            btnStopTimer = view.FindViewById<ImageView>(Resource.Id.btnStopTimer);
            etLaborLumpSum = view.FindViewById<EditText>(Resource.Id.etLaborLumpSum);

            etWoCode = view.FindViewById<EditText>(Resource.Id.etWoCode);
            etWoType = view.FindViewById<EditText>(Resource.Id.etWoType);
            etLaborEng = view.FindViewById<EditText>(Resource.Id.etLaborEng);
            etStatus = view.FindViewById<EditText>(Resource.Id.etStatus);

            etFailureSubCode = view.FindViewById<EditText>(Resource.Id.etFailureSubCode);

            etAction = view.FindViewById<EditText>(Resource.Id.etAction);

            btnStartDate = view.FindViewById<ImageButton>(Resource.Id.btnStartDate);
            btnStartTime = view.FindViewById<ImageButton>(Resource.Id.btnStartTime);

            btnDueDate = view.FindViewById<ImageButton>(Resource.Id.btnDueDate);
            btnDueTime = view.FindViewById<ImageButton>(Resource.Id.btnDueTime);
            btnLaborStartDate = view.FindViewById<ImageButton>(Resource.Id.btnLaborStartDate);
            btnLaborStartTime = view.FindViewById<ImageButton>(Resource.Id.btnLaborStartTime);

            btnStatusTime = view.FindViewById<ImageButton>(Resource.Id.btnStatusTime);
            btnStatusDate = view.FindViewById<ImageButton>(Resource.Id.btnStatusDate);
            llMain = view.FindViewById<LinearLayout>(Resource.Id.llMain);

            tvElapsedTimeValue = view.FindViewById<TextView>(Resource.Id.tvElapsedTimeValue);
            lblControl = view.FindViewById<TextView>(Resource.Id.lblControl);
            lblDepartnment = view.FindViewById<TextView>(Resource.Id.lblDepartnment);
            lblLocation = view.FindViewById<TextView>(Resource.Id.lblLocation);
            lblPriority = view.FindViewById<TextView>(Resource.Id.lblPriority);
            lblWOType = view.FindViewById<TextView>(Resource.Id.lblWOType);
            lblIssueDate = view.FindViewById<TextView>(Resource.Id.lblIssueDate);
            lblAssgn = view.FindViewById<TextView>(Resource.Id.lblAssgn);
            lblSpeciality = view.FindViewById<TextView>(Resource.Id.lblSpeciality);
            lblStatus = view.FindViewById<TextView>(Resource.Id.lblStatus);
            lblStatusDate = view.FindViewById<TextView>(Resource.Id.lblStatusDate);
            lblDueDate = view.FindViewById<TextView>(Resource.Id.lblDueDate);
            lblLaborStartDate = view.FindViewById<TextView>(Resource.Id.lblLaborStartDate);
            lblStatusDate = view.FindViewById<TextView>(Resource.Id.lblStatusDate);
            lblProceudre = view.FindViewById<TextView>(Resource.Id.lblProceudre);
            lblRequest = view.FindViewById<TextView>(Resource.Id.lblRequest);
            lblAction = view.FindViewById<TextView>(Resource.Id.lblAction);
            lblHour = view.FindViewById<TextView>(Resource.Id.lblHour);
            lblStartDate = view.FindViewById<TextView>(Resource.Id.lblStartDate);
            lblLabor = view.FindViewById<TextView>(Resource.Id.lblLabor);
            lblWoCode = view.FindViewById<TextView>(Resource.Id.lblWoCode);
            lblWoType = view.FindViewById<TextView>(Resource.Id.lblWoType);
            lblFailure = view.FindViewById<TextView>(Resource.Id.lblFailure);
    
            lblAction_Req = view.FindViewById<TextView>(Resource.Id.lblAction_Req);
            lblStatusDate_Req = view.FindViewById<TextView>(Resource.Id.lblStatusDate_Req);
            lblLaborStartDate_Req = view.FindViewById<TextView>(Resource.Id.lblLaborStartDate_Req);
            lblHour_Req = view.FindViewById<TextView>(Resource.Id.lblHour_Req);
            lblStatus_Req = view.FindViewById<TextView>(Resource.Id.lblStatus_Req);
            lblLabor_Req = view.FindViewById<TextView>(Resource.Id.lblLabor_Req);
            lblWoCode_Req = view.FindViewById<TextView>(Resource.Id.lblWoCode_Req);
            lblWoType_Req = view.FindViewById<TextView>(Resource.Id.lblWoType_Req);
            lblFailure_Req = view.FindViewById<TextView>(Resource.Id.lblFailure_Req);

            // action is bound to the same resource id as lblAction, so tapping the action label
            // opens the action text dialog wired in FnClickEvents.
            action = view.FindViewById<TextView>(Resource.Id.lblAction);
            dpcLayout = view.FindViewById<RelativeLayout>(Resource.Id.dpcLayout);
            testerControlLayout = view.FindViewById<RelativeLayout>(Resource.Id.testerControlLayout);
            storageLocationLayout = view.FindViewById<RelativeLayout>(Resource.Id.storageLocationLayout);
            billingcodeLayout = view.FindViewById<RelativeLayout>(Resource.Id.billingcodeLayout);
            // These five buttons get their handlers here instead of in FnClickEvents. Quick close
            // runs QuickClosewithAcceptAsync on a new background thread, not on the UI thread.
            view.FindViewById<ImageButton>(Resource.Id.imgbtnAddLabour).Click += ImgbtnAddLabour_Click;
            view.FindViewById<ImageButton>(Resource.Id.btnQuickClose).Click += (s, e) => new System.Threading.Thread(QuickClosewithAcceptAsync).Start();
            view.FindViewById<ImageButton>(Resource.Id.imgbtnDailySignature).Click += ImgbtnDailySignature_Click;
            view.FindViewById<ImageButton>(Resource.Id.imgbtnUpdateAddinfo).Click += (s, e) => UpdateAddinfo();
            view.FindViewById<EditText>(Resource.Id.etBtnSelectAttachment).Click += BtnSelectAttachment_Click;
        }

        /// <summary>
        /// Attaches the handlers for the fields found in InitView. Because events are joined with
        /// +=, calling this twice on the same views would run each handler twice per tap. Long
        /// presses on save and cancel go to this fragment's own IOnLongClickListener
        /// implementation.
        /// </summary>
        private void FnClickEvents()
        {
            imgbtnSave.Click += ImgbtnSave_Click;
            imgbtnCancel.Click += ImgbtnCancel_Click;
            
            action.Click += Action_Click;
            btnStartDate.Click += BtnStartDate_Click;
            btnDueDate.Click += BtnDueDate_Click;
            btnStartTime.Click += BtnStartTime_Click;
            btnDueTime.Click += BtnDueTime_Click;
            btnLaborStartDate.Click += BtnLaborStartDate_Click;
            btnLaborStartTime.Click += BtnLaborStartTime_Click;
            btnStatusDate.Click += BtnStatusDate_Click;
            btnStatusTime.Click += BtnStatusTime_Click;
            etStatus.Click += EtStatus_Click;
            etFailureSubCode.Click += EtFailureSubCode_Click;
            etWoCode.Click += EtWoCode_Click;
            etWoType.Click += EtWoType_Click;           
            btnStopTimer.Click += BtnStopTimer_Click;
            lblHour.Click += LblHour_Click;
            imgbtnSave.SetOnLongClickListener(this);
            imgbtnCancel.SetOnLongClickListener(this);
        }

        /// <summary>
        /// An already accepted work order (isAccepted == 1) goes straight to the signature step.
        /// Otherwise a progress bar is shown and the accept call runs on a background thread kept
        /// in saveThread. The try block here only covers starting that thread.
        /// </summary>
        private void ImgbtnDailySignature_Click(object sender, EventArgs e)
        {
            try
            {
                if (isAccepted == 1)
                {
                    UpdateDailyWorkOrder();
                }
                else
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(true);
                    });
                    saveThreadDelegate = UpdateDailyWorkOrderAsync;
                    saveThread = new System.Threading.Thread(saveThreadDelegate);
                    saveThread.Start();
                }
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);

            }
        }

        /// <summary>
        /// Accepts the work order on the server before the daily signature. It runs as async void
        /// on a plain thread, so code after the await may run off the UI thread; that is why the
        /// progress bar calls go through RunOnUiThread. Exceptions raised here do not reach the
        /// caller's try block.
        /// </summary>
        private async void UpdateDailyWorkOrderAsync()
        {
            // The group id comes from vmworkorderList when one is loaded; otherwise the value
            // already in groupId is used.
            groupId = vmworkorderList != null ? vmworkorderList.GroupWoId : groupId;
            var userLoginInfo = new ProfileManager().GetEmployeeInfo(empID);
            string logintoken = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
            var loginParameter = new LoginParameter
            {
                UserName = userLoginInfo.UserName,
                DeviceMac = mDeviceID,
                EmployeeID = empID,
                UserHostAddress = "local",
                LoginToken = logintoken
            };
            // The login parameters come from the stored employee profile, the device id and the
            // stored login token.
            VMAcceptWorkOrder vMAcceptWorkOrder = await new WorkOrderManager().AcceptWorkorderAsync(empID, groupId, loginParameter);
            Activity.RunOnUiThread(() =>
            {
                ShowProgressBar(false);
            });
            if (vMAcceptWorkOrder != null)
            {
                // The signature step continues when the server answers "success" or when the
                // result is marked as not online, so an accept made while offline is treated as
                // successful. When the result is null, nothing happens beyond hiding the progress
                // bar.
                if (vMAcceptWorkOrder.Message == "success" || !vMAcceptWorkOrder.IsOnline)
                {
                    UpdateDailyWorkOrder();
                }
                else
                {
                    Activity.RunOnUiThread(() =>
                    {
                        ShowProgressBar(false);
                    });
                    ShowAlertMessage("Something went wrong please try again");
                 }
            }
        }

        /// <summary>
        /// Chooses between capturing a new signature and confirming an existing one. Only when the
        /// signature text is blank and no timestamp is set does the non-cancelable signature dialog
        /// open. Either a stored signature or a set timestamp leads to the confirmation alert
        /// instead. Both dialogs report back to this fragment as target.
        /// </summary>
        private void UpdateDailyWorkOrder()
        {
            if (string.IsNullOrWhiteSpace(workOrderResponse.Signature) && workOrderResponse.SignatureTimestamp == DateTime.MinValue)
            {
                Bundle args = new Bundle();
                args.PutString("fragment", AppConstants.UPDATE_WO_FRAG);
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                SignatureDialogFragment signatureDialogFragment = new SignatureDialogFragment(Resource.Style.dialog_theam)
                {
                    Arguments = args
                };
                signatureDialogFragment.SetTargetFragment(this, 1);
                signatureDialogFragment.Cancelable = false;
                signatureDialogFragment.Show(transaction, "signature_dialog_fragment");
            }
            else
            {
                // The alert title is built from the existing signature timestamp.
                // DAILY_SIGNATURE_ACTION tells the yes/no callback which action the answer belongs
                // to.
                string alertTitle = Constants.GetSignaturePopUp(workOrderResponse.SignatureTimestamp);
                Bundle fargs = new Bundle();
                fargs.PutString(AppConstants.ALERT_TITLE, alertTitle);
                fargs.PutString(AppConstants.ACTION, AppConstants.DAILY_SIGNATURE_ACTION);
                fargs.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                fargs.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
                FragmentTransaction ftransaction = FragmentManager.BeginTransaction();
                CustomAlertDialogFragment customAlertDialogFragment = new CustomAlertDialogFragment
                {
                    Arguments = fargs
                };
                customAlertDialogFragment.SetTargetFragment(this, 1);
                customAlertDialogFragment.Cancelable = false;
                customAlertDialogFragment.Show(ftransaction, "custom_dilog_fragment");
            }
        }

        /// <summary>
        /// Keeps the date part of dueDate and replaces only its time of day. For example, if
        /// dueDate holds 09:15 on some day and 14:30:00 is picked, it becomes 14:30 on that same
        /// day. The field text shows the picked time only.
        /// </summary>
        private void BtnDueTime_Click(object sender, EventArgs e)
        {
            var timePicker = TimePickerDialogFragment.NewInstance(time =>
            {
                var span = new TimeSpan(time.Hour, time.Minute, time.Second);
                dueDate= dueDate.Date + span;
                etDueTime.Text = time.ToString(Constants.TIME_FORMAT);
            });
            timePicker.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Same date-keeping rule as the due time picker, applied to laborStartDate and its time
        /// field.
        /// </summary>
        private void BtnLaborStartTime_Click(object sender, EventArgs e)
        {
            var timePicker = TimePickerDialogFragment.NewInstance(time =>
            {
                var span = new TimeSpan(time.Hour, time.Minute, time.Second);
                laborStartDate = laborStartDate.Date + span;
                etLaborStartTime.Text = time.ToString(Constants.TIME_FORMAT);
            });
            timePicker.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Same date-keeping rule, applied to statusDate and its time field.
        /// </summary>
        private void BtnStatusTime_Click(object sender, EventArgs e)
        {
            var timePicker = TimePickerDialogFragment.NewInstance(time =>
            {
                var span = new TimeSpan(time.Hour, time.Minute, time.Second);
                statusDate = statusDate.Date + span;
                etStatusTime.Text = time.ToString(Constants.TIME_FORMAT);
            });
            timePicker.Show(FragmentManager, DatePickerFragment.TAG);
        }
        /// <summary>
        /// Opens the same action text dialog, with the same arguments and tag, as tapping the
        /// action label does.
        /// </summary>
        private void LblHour_Click(object sender, EventArgs e)
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DefaultActionTextFragment defaultActionTextFragment = new DefaultActionTextFragment();
            Bundle args = new Bundle();
            args.PutString(AppConstants.ACTION, AppConstants.CREATE_ACTION);
            args.PutString(AppConstants.Fragment, AppConstants.UPDATE_WO_FRAG);
            defaultActionTextFragment.Arguments = args;
            defaultActionTextFragment.SetTargetFragment(this, 1);
            defaultActionTextFragment.Cancelable = false;
            defaultActionTextFragment.Show(transaction, "wolist_search_dialog_fragment");
        }

        private void BtnStopTimer_Click(object sender, EventArgs e)
        {
            var countInHr = Constants.ConvertSecondsToDecimal(timerCountInSeconds);
            try
            {
                etHours.Text = System.Math.Round(countInHr, 3).ToString();
            }
            catch (System.Exception ex)
            {
                Constants.PrintErrorMessage(ex);

            }

        }
        private void Action_Click(object sender, EventArgs e)
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DefaultActionTextFragment defaultActionTextFragment = new DefaultActionTextFragment();
            Bundle args = new Bundle();
            args.PutString(AppConstants.ACTION, AppConstants.CREATE_ACTION);
            args.PutString(AppConstants.Fragment, AppConstants.UPDATE_WO_FRAG);
            defaultActionTextFragment.Arguments = args;
            defaultActionTextFragment.SetTargetFragment(this, 1);
            defaultActionTextFragment.Cancelable = false;
            defaultActionTextFragment.Show(transaction, "wolist_search_dialog_fragment");
        }
        void CbAllOutcome_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds lstMandatoryFields from the required-field settings returned for key 1,
        /// treating a null result as no settings. Only settings that are switched on are
        /// considered, and only "totaltime" and "wocodes_id" are matched; every other field name is
        /// ignored.
        /// </summary>
        private void IsValidLaour()
        {
            lstMandatoryFields = new List<VMMandatoryFields>();
            var mList =  new WorkOrderManager().GetRequiredFields(1);
            if (mList == null)
            {
                mList = new List<RequiredSettings>();
            }
            foreach (var item in mList)
            {
                if (item.IsOn)
                {
                    switch (item.FieldName)
                    {
                        case "totaltime":
                            // The hours field and its required marker are passed to
                            // InsertMandatoryData for the total time rule.
                            InsertMandatoryData(item, etHours, lblHour_Req);
                            break;
                        case "wocodes_id":
                            // The wocodes_id rule checks the work order code field and marks
                            // its required label.
                            InsertMandatoryData(item, etWoCode, lblWoCode_Req);
                            break;
                            
                    }
                }
            }
        }

        /// <summary>
        /// Builds a labour entry from the form, the timer and workOrderResponse, and sends it
        /// through WorkOrderManager. Any exception, such as non-numeric text in the hours or lump
        /// sum fields, hides the progress bar and is printed, and the form is left as typed.
        /// </summary>
        private void AddLabour()
        {
            try
            {
                // The row position comes from the preference that GetControlNoForListItem writes.
                // It is used only when vmworkorderList is null.
                int workOrderPosition = AppPreferences.getInstance().getInt("GroupPositionUpdate");
                VMAddMoreLabour addMoreLabour = new VMAddMoreLabour();
                Dictionary<string, string> dct = GetLabourHistoryForAddLabour(workOrderResponse);
                // A blank lump sum is stored as a single space in the history line. Dictionary.Add
                // throws if the history returned by GetLabourHistoryForAddLabour already contains
                // LABORLUMPSUM.
                dct.Add("LABORLUMPSUM", string.IsNullOrEmpty(etLaborLumpSum.Text.Trim()) ? " " : etLaborLumpSum.Text.Trim());
                addMoreLabour.LabourHistory = Constants.GetLine(dct);
                // Typed hours take precedence and are converted back to seconds; when the hours
                // field is blank, the raw timer seconds are sent.
                addMoreLabour.TotalTime = string.IsNullOrWhiteSpace(etHours.Text) ? timerCountInSeconds : Constants.ConvertDecimalToSeconds(Convert.ToDouble(etHours.Text));
                // The default action header is always sent, and the user's text is appended on a
                // new line when there is any.
                addMoreLabour.ActionText = string.IsNullOrEmpty(etAction.Text) ? AppConstants.GetActionTextDefault() : AppConstants.GetActionTextDefault() + "\n" + etAction.Text;
                addMoreLabour.WorkOrderId = vmworkorderList != null ? vmworkorderList.WorkOrderId : workOrderResponse.OthersWorkordersSummary[workOrderPosition].WoId;
                addMoreLabour.EmployeeId = empID;
                addMoreLabour.StartDate = startDate;
                addMoreLabour.LaborAmount = !string.IsNullOrEmpty(etLaborLumpSum.Text) ? Convert.ToDouble(etLaborLumpSum.Text) : 0;
                addMoreLabour.ServiceAreaId = serviceAreaId;
                addMoreLabour.ComponentId = workOrderResponse.Component != null ? workOrderResponse.Component.ComponentId : 0;
                addMoreLabour.POId = workOrderResponse.PONo != null ? workOrderResponse.PONo.POId : 0;
                addMoreLabour.WOCodesId = workOrderResponse.WoCode != null ? workOrderResponse.WoCode.WOCodesId : 0;


                // The timer is reset before the server call, so its count is cleared even when
                // adding the labour fails.
                timerCountInSeconds = 0;

                workOrderResponse.ActionComment = new WorkOrderManager().AddMoreLabour(addMoreLabour);
                // The result is kept in ActionComment. Only a non-null result other than "failed"
                // counts as success; otherwise no message is shown and the fields keep their
                // values.
                if (workOrderResponse.ActionComment != null && workOrderResponse.ActionComment != "failed")
                {
                    ShowProgressBar(false);
                    ShowAlertMessage("Labor added successfully.");
                    // After a successful add, the start date and time are reset to now, and the
                    // lump sum and hours are cleared for the next entry.
                    startDate = DateTime.Now;
                    etStartDate.Text = DateTime.Today.ToString(Constants.DATE_FORMAT);
                    etStartTime.Text = DateTime.Now.ToString(Constants.TIME_FORMAT);
                    etLaborLumpSum.Text = string.Empty;
                    etHours.Text = string.Empty;
                }
            }
            catch (System.Exception e)
            {
                ShowProgressBar(false);
                Constants.PrintErrorMessage(e);
            }
        
        }
       
    }
}
