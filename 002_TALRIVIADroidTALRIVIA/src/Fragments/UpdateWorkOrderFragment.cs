/*
 * Shows and edits one work order in a retained fragment. OnCreate stores a start time in
 * preferences, keeps the instance across recreation and publishes it through the static
 * activeInstance. OnCreateView inflates the form, reads identifiers from the arguments bundle in a
 * way that depends on which screen opened it, loads the order details and binds them into the
 * fields and a summary list. OnResume turns the stored start time into the elapsed-seconds counter
 * and refreshes the due date fields, preferring the static duedateHr when it is set. UpdateGroupWO
 * resets the form to the current time for a chosen summary row, and SetRoles calls DisableUI when
 * no role permits editing.
 */
using Android.App;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Droid;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using System;
using Android.Widget;
using System.Threading;
using System.Timers;
using Android.Gms.Vision;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using System.Collections.Generic;
using Android.Content;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Models;
using TALRIVIA.Common;
using System.Linq;
using Java.Util;
using Object = Java.Lang.Object;
using Android.Content.PM;
using Globals = TALRIVIA.Common.Constants;
using Regex = System.Text.RegularExpressions.Regex;
using Android.Graphics;
using TALRIVIA.ViewModel;
using System.Net.Http;
using Newtonsoft.Json;
using Android.Graphics.Drawables;
using Android.Runtime;
using Permission = Android.Content.PM.Permission;
using Java.Util.Regex;
using static TALRIVIA.Common.Constants;

using Task = System.Threading.Tasks.Task;
using Environment = Android.OS.Environment;
using Android.Util;
using System.Text;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    [Obsolete]
    public partial class UpdateWorkOrderFragment : Android.App.Fragment, SendDataFromDialogListener, SendMultipleListFromFragListener, View.IOnLongClickListener, IYesAlertNoListener, ISetClosedStatus, SendAttachmentToFragListener, IMultiSelectAlertListner, IGetPMTaskVisibility, IGetSignatureString, IGetActionDescription, IYesAlertNoListenerAccept, IGetSelectedOutcomeCallback, IGetDailySignatureString, PriorityHours
    {
        public bool ISLEnableSignature { get; private set; }
        TextView lblLaborStartDate_Req, lblAction_Req, lblStatusDate_Req, lblHour_Req, lblStatus_Req, lblWoCode_Req, lblWoType_Req, lblComponent_Req, lblFailure_Req, lblLabor_Req;
        List<VMMandatoryFields> lstMandatoryFields;
        AlphaAnimation inAnimation;
        TextView lblWoType, lblLaborStartDate, lblControl, lblWo, lblEQType, lblPriority, lblDepartnment, lblLocation, lblProceudre, lblComponent, lblRequest, lblAction, lblStartDate, lblWOType, lblIssueDate, lblSpeciality, lblAssgn, lblStatus;
        TextView lblStatusDate, lblDueDate, lblHour, lblLabor, lblWoCode, lblFailure;
        private EditText etLaborEng, etLaborStartDate, etLaborStartTime, etStatusDate, etStatusTime, etStartDate, etStartTime, etStatus, etAction, etFailureSubCode, etDueDate, etDueTime, etHours, etLaborLumpSum, etWoType, etWoCode, etComponent, etSpecific;
        private TextView txtTitleToolbar, tvElapsedTimeValue;
        private bool isbtnQuickSaveSelected;
        private ImageButton btnStartDate;
        private ImageButton btnStartTime;
        private ImageButton btnLaborStartDate;
        private ImageButton btnLaborStartTime;
        private ImageButton btnDueDate;
        private ImageButton btnDueTime;
        private ImageButton imgbtnCancel;
        private ImageButton imgbtnSave;
        private ImageButton btnStatusTime;
        private ImageButton btnStatusDate;
        private RelativeLayout dpcLayout, testerControlLayout, storageLocationLayout, billingcodeLayout;
        private CheckBox cbBillable, cbIsAvg;
        private FrameLayout progressBarHolder;
        TextView action;
        private bool isShowingDialog;
        AlphaAnimation outAnimation;

        private bool isMultipleGallerySelected, isMultipleCameraSelected;
        private string CurrentDate, CurrentTime;
        private string DisplayTime;
        bool isReadingPass, isOutComePass;

        JavaList<KeyValData> TesterlstUpdated;
        private EditText defaultTester;
        public bool IsEnableTaskWo = false;
        public bool IsAllTask = false;
        private RecyclerView rlUpdateWoSummary;
        private RecyclerView rvPMTaks, recyclerViewAttachments;
        private LinearLayout llGeneralDeviceInspectionView, llElapsed, llMain;
        Android.Net.Uri myUri;
        List<Areas> lstAreas;
        VMFilterCriteriaParselable vmFilterCriteriaParselable;
        /// <summary>
        /// Public static flag that outlives any one instance; the PM task JSON in the arguments is
        /// deserialized only when this is true.
        /// </summary>
        public static bool isFromPerformPM;
        public string PMTaskList;
        VMWorkOrderListParselable vmworkorderList = null;
        /// <summary>
        /// Acceptance state passed to the summary adapter; at every point where it is assigned, a
        /// static isLoallyAccepted value of 1 replaces it.
        /// </summary>
        public int isAccepted = 0;
        public int childWO = 0;
        /// <summary>
        /// Static due date that OnResume prefers over the loaded order's own due date whenever it
        /// is not DateTime.MinValue.
        /// </summary>
        public static DateTime duedateHr;
        /// <summary>
        /// Static, so it survives recreation of this fragment; only the value 1 has an effect, and
        /// it forces isAccepted to 1.
        /// </summary>
        public static int isLoallyAccepted = 0;
        private SettingManager settingsManager;

        #region Local Variables
        /// <summary>
        /// Holds the "Fragment" argument only long enough to pick a loading branch in OnCreateView,
        /// and is then cleared.
        /// </summary>
        string strFragment = string.Empty;

        int[] arrSelectedToSend = null;
        int[] arrSelectedToSendDPC = null;
        UpdatewolistAdapter updatewolistAdapter;
        DateTime startDate, dueDate, laborStartDate, statusDate;

        WorkOrderResponse workOrderResponse;
        List<WOAttachment> lstWOAttachments = null;
        List<PmTask> lstPMTask = null;
        List<PmTask> lstPMTaskCount = null;

        double EstimatedHours;

        int serviceAreaId, procId, workOrderId, childWorkOrderId, currentTaskId, currentPosition, currentPositionTask, groupId;
        int TaskWoId, TaskPosition;
        string etActionText;
        public static int taskId, selectedPositionEqId;
        public string currentStatus = null;
        public string dept = null;
        public string location = null;
        string serviceArea = null;
        private List<Outcome> lstOucomes;
        bool isCloseSelected;
        private FragmentTransaction transaction;
        DialogFragment dialogFragment;
        private VMCreateWorkOrderDetails vMCreateWorkOrderDetails;
        /// <summary>
        /// Created only when null; since the instance is retained, one timer keeps firing every
        /// 1000 ms across view recreations.
        /// </summary>
        System.Timers.Timer timerObj;
        /// <summary>
        /// Reset in OnResume to the seconds elapsed since OnCreate, then advanced by one on each
        /// run of actionTimer.
        /// </summary>
        int timerCountInSeconds;
        bool isBlink;
        bool isAddlabour;
        private Handler handler;
        ImageView btnStopTimer;
        int currentRequestCode;
        /// <summary>
        /// Built together with handler and only once, so it always increments the counter of this
        /// same instance before UpdateTimerValues runs.
        /// </summary>
        Action actionTimer;
        JavaList<KeyValData> tempDefaultList;
      

        string premium_val;

        decimal premium;

        int empID;
        bool isDiscardFailureWO, isUpdateFailureWO;
        bool isTimer;
        bool isTimerDate;
        bool isScreenOff;
        /// <summary>
        /// Points to the most recently created instance, because OnCreate assigns it
        /// unconditionally.
        /// </summary>
        public static UpdateWorkOrderFragment activeInstance;
        public bool ISEnableWoRequiredFields = false;
        #endregion
        List<RequiredSettings> lstFields;

        string close;
        private string json;
        Context mContext = Android.App.Application.Context;
        int fieldUsedID, selectedPositionControl, selectedPosition;
        string tempStatus;
        string controlNumber;
        int tempStatusId;
        int startTimeNew, startDateNew;
        int eqinvID;
        int id;
        WOAttachment woAttachment;
        string path;
        /// <summary>
        /// Static, yet reloaded for the current employee on every OnCreateView, so the last view
        /// created decides its contents.
        /// </summary>
        static VMAppSettings objGetAppSetting;
        System.Threading.ThreadStart saveThreadDelegate;
        System.Threading.Thread saveThread;
        /// <summary>
        /// When this is true on resume, the fragment pops itself off the back stack and clears the
        /// flag, so the pop happens only once.
        /// </summary>
        bool submitPressed;

        /// <summary>
        /// Runs once per retained instance, before any view exists, and records the moment the
        /// counter is measured from.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            System.Console.WriteLine("{0}----------------------------------time OnCreate------------------------------", DateTime.Now.ToString("HH:mm:ss"));
            // Stored as HH:mm:ss text under "TimerValueoncreate"; OnResume parses it back in that
            // exact format.
            AppPreferences.getInstance().putStringAction("TimerValueoncreate", DateTime.Now.ToString("HH:mm:ss"));
            // A VM policy built with no detections turned on, which replaces whatever VM policy
            // was in force before.
            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());
            // A retained instance keeps its fields (timer, handler, loaded response) across
            // configuration changes; OnCreateView relies on this in its saved-state branch.
            RetainInstance = true;
            activeInstance = this;
        }
        public override void OnResume()
        {
            base.OnResume();
            // PopBackStackImmediate runs synchronously, so the screen underneath is on top again
            // before the rest of this method updates the fields.
            if (submitPressed)
            {
                // backstack to Workorder directVM
                FragmentManager.PopBackStackImmediate();
                submitPressed = false;
            }
            // Both times are parsed with the same pattern, so only the time of day counts; for
            // example, a stored 10:15:00 and a current 10:17:30 give 150 seconds.
            string time1 = AppPreferences.getInstance().getString("TimerValueoncreate");
            string time2 = DateTime.Now.ToString("HH:mm:ss");
            DateTime dt1 = DateTime.ParseExact(time1, "HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
            DateTime dt2 = DateTime.ParseExact(time2, "HH:mm:ss", new System.Globalization.DateTimeFormatInfo());
            var result = dt2.Subtract(dt1);
            double secs = result.TotalSeconds;
            int seconds = Convert.ToInt32(secs);
            timerCountInSeconds = seconds;
            string dateFirst = AppPreferences.getInstance().getString("dueDate");
            string timeFirst = AppPreferences.getInstance().getString("dueTime");

            // The due fields are refreshed only after the order details have loaded.
            if (workOrderResponse != null && workOrderResponse.DueDate != null)
            {
                // The order has no due date. duedateHr is used if it is set; otherwise the due
                // date field chosen during loading is shown.
                if (workOrderResponse.DueDate == DateTime.MinValue)
                {
                    if (duedateHr != DateTime.MinValue)
                    {

                        dueDate = duedateHr;
                        etDueDate.Text = duedateHr.ToString((Globals.DATE_FORMAT));
                        etDueTime.Text = duedateHr.ToString((Globals.TIME_FORMAT));

                    }
                    // After the branch above, dueDate already equals duedateHr when that was set,
                    // so this line shows the same value either way.
                    etDueDate.Text = dueDate.ToString((Globals.DATE_FORMAT));
                    etDueTime.Text = dueDate.ToString((Globals.TIME_FORMAT));

                }
                else
                {
                    // The order has its own due date, but a set duedateHr still takes priority
                    // over it.
                    if (duedateHr != DateTime.MinValue)
                    {
                        dueDate = duedateHr;
                        etDueDate.Text = duedateHr.ToString((Globals.DATE_FORMAT));
                        etDueTime.Text = duedateHr.ToString((Globals.TIME_FORMAT));
                    }
                    else
                    {
                        etDueDate.Text = workOrderResponse.DueDate.ToString((Globals.DATE_FORMAT));
                        etDueTime.Text = workOrderResponse.DueDate.ToString((Globals.TIME_FORMAT));
                    }
                }
            }

        }
        /// <summary>
        /// InitView must run first, because every later step writes into the views it looks up.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View root = inflater.Inflate(Resource.Layout.update_workorder, container, false);
            SetHasOptionsMenu(false);

            InitView(root);
            // The progress bar stays visible for the whole load and is hidden again just before
            // the view is returned.
            ShowProgressBar(true);
            Globals.SetDateTimeFormat();

            SetDynamicLabels();
            SettingVisilibility();
            mDeviceID = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.DEVICE_ID);
            // The employee id has to be read before the app settings lookup below, which takes it
            // as its key.
            empID = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getInt(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.EMPLOYEE_ID);
            token = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.LOGIN_TOKEN);

            // Looked up in the host activity's layout rather than in root, so the activity must
            // contain this view.
            TextView btnReport = Activity.FindViewById<TextView>(Resource.Id.btnReport);
            btnReport.Visibility = ViewStates.Invisible;

            FnClickEvents();

            objGetAppSetting = new SettingManager().GetAppSettingsDetails(empID);

            mContext = Android.App.Application.Context;

            TesterlstUpdated = new JavaList<KeyValData>();

            // A null state means first creation, which gets a full load. Otherwise the retained
            // workOrderResponse is reused and only the summary list is wired again.
            if (savedInstanceState == null)
            {
                try
                {
                    // The handler and actionTimer are created only once, so recreating the view
                    // does not add a second counter.
                    if (handler == null)
                    {
                        handler = new Handler();

                        actionTimer = () =>
                        {
                            timerCountInSeconds++;
                            UpdateTimerValues();
                        };
                    }

                    etLaborLumpSum.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });//lower digits
                    etHours.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });//upper digits

                    Bundle bundle = Arguments;
                    if (bundle != null)
                    {
                        // The value of "Fragment" picks which bundle keys are read. A value that
                        // matches no branch leaves workOrderId at its current value.
                        strFragment = (Arguments.GetString("Fragment"));
                        if (strFragment == AppConstants.UPDATE_WORK_ORDER)
                        {
                            vmFilterCriteriaParselable = Arguments.GetParcelable("FilterCriteria") as
                                VMFilterCriteriaParselable;
                            vmworkorderList =
                                bundle.GetParcelable("VMWorkOder") as VMWorkOrderListParselable;

                            // Each id falls back to 0 when the parcel is absent.
                            serviceAreaId = vmworkorderList != null ? vmworkorderList.SAId : 0;
                            workOrderId = vmworkorderList != null ? vmworkorderList.WorkOrderId : 0;
                            isAccepted = vmworkorderList != null ? vmworkorderList.IsAccept : 0;
                            if (isLoallyAccepted == 1)
                            {
                                isAccepted = isLoallyAccepted;
                            }
                            groupId = vmworkorderList != null ? vmworkorderList.GroupWoId : 0;
                            // A control number containing "GROUP" makes the work order number
                            // serve as eqinvID. Because eqinvID is then non-zero, the details are
                            // loaded with the two-id overload.
                            if (vmworkorderList.ControlNumber != null && vmworkorderList.ControlNumber.Contains("GROUP"))
                                eqinvID = vmworkorderList.WorkorderNumber;
                            if (vmworkorderList != null)
                            {
                                // If the number's text contains '-', its first character is
                                // dropped; for example, "-45" becomes "45", while "45" stays as it
                                // is.
                                string workOderNumber = Convert.ToString(vmworkorderList.WorkorderNumber.ToString()).Contains('-') ? Convert.ToString(vmworkorderList.WorkorderNumber.ToString()).Substring(1, Convert.ToString(vmworkorderList.WorkorderNumber.ToString()).Length - 1) : Convert.ToString(vmworkorderList.WorkorderNumber.ToString());

                                // A fresh criteria object replaces the one read from the arguments
                                // a few lines above.
                                vmFilterCriteriaParselable = new VMFilterCriteriaParselable();

                                vmFilterCriteriaParselable.AssignEngineerId = vmFilterCriteriaParselable.AssignEngineerId;
                                vmFilterCriteriaParselable.PatternBy = vmFilterCriteriaParselable.PatternBy;
                                vmFilterCriteriaParselable.SearchPattern = vmFilterCriteriaParselable.SearchPattern;
                                vmFilterCriteriaParselable.ServiceAreaId = vmFilterCriteriaParselable.ServiceAreaId;
                                vmFilterCriteriaParselable.SortedBy = vmFilterCriteriaParselable.SortedBy;
                            }
                            currentStatus = vmworkorderList.Status;
                        }
                        else if (strFragment == AppConstants.UPDATE_WORK_ORDER_SA)
                        {
                            // From change SA fragment
                            vmworkorderList = bundle.GetParcelable("VMWorkOder") as VMWorkOrderListParselable;
                            // Opened from the change-service-area screen: the order's area name is
                            // compared with the current one, and a mismatch opens the popup.
                            workOrderId = vmworkorderList != null ? vmworkorderList.WorkOrderId : 0;
                            serviceArea = vmworkorderList != null ? vmworkorderList.SA : string.Empty;
                            string currentSA = AppConstants.GetCurrentServiceAreaName();
                            if (!currentSA.Equals(this.serviceArea))
                            {
                                OpenPopUp();
                            }
                        }
                        else if (strFragment == AppConstants.CHANGE_SERVICE_AREA)
                        {
                            vmFilterCriteriaParselable = Arguments.GetParcelable("FilterCriteria") as
                                VMFilterCriteriaParselable;
                            // These keys hold plain values rather than a work order parcel, so
                            // workOrderId is not assigned in this branch.
                            isAccepted = bundle.GetInt("ISACCEPTED");
                            if (isLoallyAccepted == 1)
                            {
                                isAccepted = isLoallyAccepted;
                            }
                            groupId = bundle.GetInt("groupID");
                            dept = bundle.GetString(AppConstants.DEPARTMENT);
                            location = bundle.GetString(AppConstants.LOCATION);
                            // The "serviceAreaId" key holds a string, and SetServiceArea receives
                            // that string directly.
                            serviceArea = bundle.GetString("serviceAreaId");
                            SetServiceArea(serviceArea);
                        }
                        else if (strFragment == AppConstants.CLOSE_PENDING_ORDER)
                        {
                            close = bundle.GetString("close_pending");
                        }
                        else if (strFragment == AppConstants.PMCREATEWORKORDER)
                        {
                            // Opened after performing PM: the task list arrives as JSON and is
                            // parsed only when isFromPerformPM is set.
                            PMTaskList = bundle.GetString("VMTask");
                            if (!string.IsNullOrEmpty(PMTaskList) && isFromPerformPM)
                            {
                                lstPMTask = JsonConvert.DeserializeObject<List<PmTask>>(PMTaskList);
                            }
                            vmworkorderList = bundle.GetParcelable("VMWorkOder") as VMWorkOrderListParselable;
                            isAccepted = vmworkorderList != null ? vmworkorderList.IsAccept : 0;
                            if (isLoallyAccepted == 1)
                            {
                                isAccepted = isLoallyAccepted;
                            }
                            // Here the ids come from the argument ints, not from the parcel, which
                            // only supplies the acceptance flag.
                            workOrderId = Arguments.GetInt(AppConstants.WORKORDER_ID);
                            childWorkOrderId = Arguments.GetInt(AppConstants.CHILD_WORKORDER_ID);
                            // This local shadows the field of the same name. It prefers the stored
                            // action text and falls back to the field's current text.
                            var etActionText = AppPreferences.getInstance().getStringAction(AppConstants.PRE_ACTION_VALUE) ?? etAction.Text;
                            // The child order number goes through the same leading-character strip
                            // used for work order numbers above.
                            string woNumber = Convert.ToString(childWorkOrderId.ToString()).Contains('-') ? Convert.ToString(childWorkOrderId.ToString()).Substring(1, Convert.ToString(childWorkOrderId.ToString()).Length - 1) : Convert.ToString(childWorkOrderId.ToString());

                            // With child order 512 and stored text "Replaced filter", the result
                            // is "Performed PM - Refer to WO# 512 Replaced filter".
                            if (string.IsNullOrEmpty(etActionText))
                                this.etActionText = "Performed PM - Refer to WO# " + woNumber;
                            else
                                this.etActionText = "Performed PM - Refer to WO# " + woNumber + " " + etActionText;
                            etAction.Text = this.etActionText.Trim();
                            // The untrimmed text is saved back, and UpdateGroupWO restores the
                            // action field from this same preference.
                            AppPreferences.getInstance().putString(AppConstants.PRE_ACTION_VALUE, this.etActionText);
                        }
                        else if (strFragment == AppConstants.UPDATE_WO_FRAG)
                        {
                            isAccepted = bundle.GetInt("isAccepted");
                            // In this branch the child work order key supplies workOrderId, so the
                            // child order's details are the ones loaded.
                            workOrderId = bundle.GetInt(AppConstants.CHILD_WO_KEY);
                            isUpdateFailureWO = bundle.GetBoolean(AppConstants.KEY_ISUPDATE_FAILURE_WO);
                            isDiscardFailureWO = bundle.GetBoolean(AppConstants.KEY_DESCARD_FAILURE_WO);
                        }
                        // Cleared so that later code does not see the branch choice again.
                        strFragment = string.Empty;
                    }

                    System.Console.WriteLine("{0}--------time OnCraeteView-----", DateTime.Now.ToString("HH:mm:ss"));
                    if (timerObj == null)
                    {
                        //run timer
                        timerObj = new System.Timers.Timer();
                        timerObj.Interval = (1000);
                        timerObj.Elapsed += TimerObj_Elapsed;
                        timerObj.Start();
                    }
                    // An eqinvID of 0 means no group lookup, so the details are fetched by work
                    // order id alone.
                    if (eqinvID == 0)
                    {
                        workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(workOrderId, 0);
                    }
                    else
                    {
                        workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(workOrderId, eqinvID);
                    }
                    // Index 0 of the related-orders summary is read only when the response holds
                    // at least one summary row.
                    if (workOrderResponse != null && workOrderResponse.OthersWorkordersSummary != null && workOrderResponse.OthersWorkordersSummary.Any())
                        controlNumber = workOrderResponse.OthersWorkordersSummary[0].ControlNo;
                    var listOutcomes = new WorkOrderManager().GetOutcomes();

                    if (workOrderResponse != null)
                    {
                        // The local acceptance override is applied again right before the adapter
                        // receives the flag.
                        if (isLoallyAccepted == 1)
                        {
                            isAccepted = isLoallyAccepted;
                        }
                        // The adapter gets this fragment as its first argument along with the
                        // response, the parcel, the group id and the acceptance flag.
                        updatewolistAdapter = new UpdatewolistAdapter(this, Activity, workOrderResponse, rlUpdateWoSummary, vmworkorderList, groupId, isAccepted);
                        rlUpdateWoSummary.SetLayoutManager(new LinearLayoutManager(rlUpdateWoSummary.Context));
                        rlUpdateWoSummary.SetItemAnimator(new DefaultItemAnimator());
                        rlUpdateWoSummary.SetAdapter(updatewolistAdapter);
                    }
                    lstAreas = new List<Areas>();
                    settingsManager = new SettingManager();

                    // BindUIFields is called only when details were loaded; without them the form
                    // keeps its inflated defaults.
                    if (workOrderResponse != null)
                    {
                        BindUIFields();
                    }
                    // Posted to the UI thread queue, so validation setup runs after the current
                    // pass rather than inline.
                    Activity.RunOnUiThread(() =>
                    {
                        SetDynamicValidation();
                    });
                    // Both hour fields are cleared after binding, so they always start empty
                    // whatever was bound into them.
                    etLaborLumpSum.Text = string.Empty;
                    etHours.Text = string.Empty;
                }
                catch (Exception ex)
                {
                    // Any failure during loading is only logged. The view is still returned, and
                    // the progress bar is still hidden.
                    ex.PrintErrorMessage();
                }
            }
            else
            {
                if (savedInstanceState != null)
                {
                    // Restores whether a dialog was showing when the state was saved. The key
                    // defaults to false.
                    isShowingDialog = savedInstanceState.GetBoolean("IS_SHOWING_DIALOG", false);
                    if (isShowingDialog)
                        ShowProgressBar(true);
                }

                // Relies on the retained instance still holding the response from the first load;
                // if it is null, the list stays empty.
                if (workOrderResponse != null)
                {
                    if (isLoallyAccepted == 1)
                    {
                        isAccepted = isLoallyAccepted;
                    }
                    updatewolistAdapter = new UpdatewolistAdapter(this, Activity, workOrderResponse, rlUpdateWoSummary, vmworkorderList, groupId, isAccepted);
                    rlUpdateWoSummary.SetLayoutManager(new LinearLayoutManager(rlUpdateWoSummary.Context));
                    rlUpdateWoSummary.SetItemAnimator(new DefaultItemAnimator());
                    rlUpdateWoSummary.SetAdapter(updatewolistAdapter);
                }
            }
            // Runs on every path, including after the saved-state branch turned the bar on.
            ShowProgressBar(false);
            return root;

        }

        /// <summary>
        /// Position indexes the related-order summary and must be within its range. That row's
        /// group id is stored under "GroupIID" before the form is reset.
        /// </summary>
        internal void UpdateGroupWO(int Position)
        {
            try
            {
                AppPreferences.getInstance().putInt("GroupIID", workOrderResponse.OthersWorkordersSummary[Position].GroupWOId);
                string currentdate = (DateTime.Now.ToString(Globals.DATE_FORMAT)).Trim();
                string currenttime = DateTime.Now.ToString(Globals.TIME_FORMAT);
                // The current time is formatted and then parsed back with the same format, so all
                // four dates lose any precision the format leaves out; a time format without
                // seconds drops them.
                string currentdateTime = currentdate + " " + currenttime;
                etStartDate.Text = (DateTime.Now.ToString(Globals.DATE_FORMAT));
                etStartTime.Text = (DateTime.Now.ToString(Globals.TIME_FORMAT));
                string format = Globals.DATE_FORMAT + " " + Globals.TIME_FORMAT;
                dueDate = DateTime.ParseExact(currentdateTime, format, System.Globalization.CultureInfo.CurrentCulture);
                startDate = DateTime.ParseExact(currentdateTime, format, System.Globalization.CultureInfo.CurrentCulture);
                laborStartDate = DateTime.ParseExact(currentdateTime, format, System.Globalization.CultureInfo.CurrentCulture);
                statusDate = DateTime.ParseExact(currentdateTime, format, System.Globalization.CultureInfo.CurrentCulture);
                // The work order code goes back to "NONE" each time a group row is chosen.
                etWoCode.Text = "NONE";
                // An order without a due date falls back to the current time parsed above.
                if (workOrderResponse.DueDate == DateTime.MinValue)
                {
                    etDueDate.Text = dueDate.ToString((Globals.DATE_FORMAT));
                    etDueTime.Text = dueDate.ToString((Globals.TIME_FORMAT));
                }
                else
                {
                    etDueDate.Text = workOrderResponse.DueDate.ToString((Globals.DATE_FORMAT));
                    etDueTime.Text = workOrderResponse.DueDate.ToString((Globals.TIME_FORMAT));
                }
                // The display text goes in Text and the id goes in Tag; the Tag is 0 when the
                // status or subcode is missing.
                etStatus.Text = workOrderResponse.Status != null ? workOrderResponse.Status.StatusName : string.Empty;
                etStatus.Tag = workOrderResponse.Status != null ? workOrderResponse.Status.WOStatusId : 0;
                etFailureSubCode.Text = workOrderResponse.Subcode != null ? workOrderResponse.Subcode.SubcodeName : string.Empty;
                etFailureSubCode.Tag = workOrderResponse.Subcode != null ? workOrderResponse.Subcode.SubcodeId : 0;
                // Restores the action text that the PM branch of OnCreateView saved, or clears the
                // field if none was saved.
                var savedActionText = AppPreferences.getInstance().getString(AppConstants.PRE_ACTION_VALUE);
                if (!string.IsNullOrEmpty(savedActionText))
                {
                    etAction.Text = savedActionText.Trim();
                }
                else
                {
                    etAction.Text = string.Empty;
                }
                // The chosen row's type number drives the work order type lookup, so the type
                // matches the selected group row and not the main order.
                GetWorkOrderType(workOrderResponse.OthersWorkordersSummary[Position].WoTypeNo);
            }
            catch (Exception ex)
            {
                ex.PrintErrorMessage();
            }
        }

        /// <summary>
        /// Shows the task description in a dialog that cannot be cancelled and offers only an OK
        /// button. The target fragment is set with request code 1, so the dialog reports back to
        /// this fragment.
        /// </summary>
        internal void ShomPmTaskName(string mttaskDescription)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, mttaskDescription);
            bundle.PutString((AppConstants.ACTION), AppConstants.PM_TASK_POPUP);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment customAlertDialogFragment = new CustomAlertDialogFragment();
            customAlertDialogFragment.Arguments = bundle;
            customAlertDialogFragment.Cancelable = false;
            customAlertDialogFragment.SetTargetFragment(this, 1);
            customAlertDialogFragment.Show(transaction, "custom_dilog_fragment");
        }

        /// <summary>
        /// When the roles list is null, nothing changes. Otherwise the exact, case-sensitive role
        /// name "FRMWORKORDEDIT" must appear, or the form is disabled; an empty list therefore
        /// disables it.
        /// </summary>
        private void SetRoles()
        {
            List<Roles> lstRoles = new SettingManager().GetRoles();
            if (lstRoles != null)
            {
                bool canEdit = false;
                foreach (Roles item in lstRoles)
                {
                    if (item.RoleName.Equals("FRMWORKORDEDIT"))
                    {
                        canEdit = true;
                    }
                }
                if (!canEdit)
                {
                    DisableUI();
                }
            }
        }
    }
}
