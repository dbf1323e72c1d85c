/*
 * Closes one work order together with other pending work orders picked from a list, optionally
 * after capturing a signature. OnCreateView reads the employee id and arguments and fills the
 * department, location and service-area labels. It then loads the signature and required-field
 * settings before the candidate list, because the list query depends on the required-fields
 * setting. Saving runs on a new thread, started either by the save button or by GetSignatureData
 * after SignatureDialogFragment returns. That thread gathers the selected ids plus this order's
 * id, marks them CLOSED through WorkOrderManager, triggers a quick save on
 * UpdateWorkOrderFragment.activeInstance when one is set, and dismisses the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Models;
using System.Collections.Generic;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using Android.Runtime;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class WOListCloseControlsDialogFragment : DialogFragment, IGetSignatureString, IYesAlertNoListener, ISetClosedStatus
    {
        private Dialog dialog;
        private List<VMPendingWorkOrder> closeWorkOrderList;
        private RecyclerView mRecyclerViewWOCloseList;
        private int woId, saID, empID;
        private SettingManager settingManager;
        private Activity activity;
        private TextView tvDepartment;
        private TextView tvLocation;
        private TextView tvServiceArea;
        private VMWorkOrderListParselable vmworkorderList;
        private string dept, location, action;
        private List<int> listForSelectedItems;
        private CloseWorkOrderListAdapter adapterCloseWOList;
        private ImageButton btnSaveCloseWO, btnCancel;
        private string strCurrentStatus = string.Empty;
        private string base64signature = string.Empty;
        private string serviceAreasName = string.Empty;
        private string controlId = string.Empty;
        /// <summary>
        /// Both flags start false and are only ever set to true by SettingVisilibility.
        /// </summary>
        public bool ISEnableWoRequiredFields;
        public bool ISLEnableSignature;

        /// <summary>
        /// Replaced on each save, so a second save press starts a new thread while the earlier one
        /// may still run.
        /// </summary>
        public ThreadStart saveThreadDelegate;
        public Thread saveThread;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// The save thread is released when the fragment is destroyed but left to run to completion,
        /// so every selected work order is updated.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (saveThread != null)
            {
                saveThread = null;
                saveThreadDelegate = null;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.close_control_dialog_layout, container, false);
            closeWorkOrderList = new List<VMPendingWorkOrder>();
            activity = Activity;
            InitView(view);
            GetEmpInfoValue();
            GetIntentValue();
            // SetDefaultValue needs dept, location and the parcel from GetIntentValue, and
            // SettingVisilibility must run before ShowPopUp, which passes ISEnableWoRequiredFields
            // to the list query.
            SetDefaultValue();
            SettingVisilibility();
            FnClickEvents();
            ShowPopUp();

            return view;
        }

        /// <summary>
        /// -1 stands for MatchParent, so the dialog window fills the screen.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            dialog = Dialog;
            if (dialog != null)
            {
                var width = -1;
                var height = -1;
                dialog.Window.SetLayout(width, height);
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            RelativeLayout root = new RelativeLayout(Activity);
            RelativeLayout.LayoutParams layout = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            layout.AddRule(LayoutRules.AlignParentBottom);
            root.LayoutParameters = layout;
            dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(root);

            return dialog;
        }

        private void FnClickEvents()
        {
            btnCancel.Click += BtnCancel_Click;
            btnSaveCloseWO.Click += BtnSaveCloseWO_Click;
        }

        private void BtnSaveCloseWO_Click(object sender, EventArgs e)
        {
            // With signatures enabled, saving waits for SignatureDialogFragment; its target is
            // this fragment, which implements IGetSignatureString, and GetSignatureData then
            // starts the save thread.
            if (ISLEnableSignature)
            {
                Bundle bundle = new Bundle();
                bundle.PutString("fragment", AppConstants.UPDATE_WORK_ORDER);
                var transaction = FragmentManager.BeginTransaction();
                var customAlert = new SignatureDialogFragment(Resource.Style.down_up_anim);
                customAlert.SetTargetFragment(this, 1);
                customAlert.Arguments = bundle;
                customAlert.Show(transaction, "signature_dialog_fragment");
            }
            else
            {
                // Without signatures, an empty signature string is sent and the save starts at
                // once.
                base64signature = string.Empty;
                strCurrentStatus = "CLOSED";
                saveThreadDelegate = new ThreadStart(SaveMethod);
                saveThread = new Thread(saveThreadDelegate);

                // The thread reads closeWorkOrderList and the isSelected flags at the time it
                // runs, not at the time of the click.
                saveThread.Start();
            }

        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void SettingVisilibility()
        {
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            VMAppSettings vmAppsetting = new SettingManager().GetAppSettingsDetails(empID);
            if (vmAppsetting != null)
            {
                if (vmAppsetting.ISEnableWoRequiredFields)
                {
                    ISEnableWoRequiredFields = true;
                }

                if (vmAppsetting.ISLEnableSignature)
                {
                    ISLEnableSignature = true;
                }
            }
        }

        /// <summary>
        /// The service area comes from the SERVICE_AREA argument unless the parcel is present and
        /// its SAId matches an area, in which case the area's name wins. If several match, the last
        /// one wins. For example, SAId 3 and an area with Id 3 shows that area's name.
        /// </summary>
        private void SetDefaultValue()
        {
            if (vmworkorderList != null)
            {
                saID = (vmworkorderList != null) ? vmworkorderList.SAId : 0;
                settingManager = new SettingManager();
                List<Areas> serviceList = settingManager.GetAreas();

                foreach (var area in serviceList)
                {
                    if (saID == area.Id)
                    {
                        serviceAreasName = area.AreaName;
                    }
                }
            }

            if (vmworkorderList != null)
            {
                // Parcel values take priority; ?? falls back to the DEPARTMENT and LOCATION
                // arguments only when the parcel field is null.
                tvDepartment.Text = vmworkorderList.Department??dept;
                tvLocation.Text = vmworkorderList.Location??location;
            }
            else if (vmworkorderList == null)
            {
                tvDepartment.Text = dept;
                tvLocation.Text = location;
            }

                tvServiceArea.Text = serviceAreasName;
        }

        private void GetEmpInfoValue()
        {
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
        }

        /// <summary>
        /// Missing keys leave woId at 0 and the strings null; ACTION_TEXT becomes the action passed
        /// to UpdateWorkOrderDetails.
        /// </summary>
        private void GetIntentValue()
        {
            Bundle arguments = Arguments;
            if (arguments != null)
            {
                controlId=base.Arguments.GetString("PendingCloseControl");
                vmworkorderList = (VMWorkOrderListParselable)arguments.GetParcelable("VMWorkOder");
                dept = Arguments.GetString(AppConstants.DEPARTMENT);
                location = Arguments.GetString(AppConstants.LOCATION);
                woId = Arguments.GetInt("PendingCloseWOId");
                serviceAreasName = Arguments.GetString(AppConstants.SERVICE_AREA);
                action = Arguments.GetString(AppConstants.ACTION_TEXT);
            }
        }

        private void ShowPopUp()
        {
            // The adapter gets controlId and this fragment, and its rows carry the isSelected
            // flags read when saving.
            closeWorkOrderList = new WorkOrderManager().GetMultipleWOCloseList(woId,ISEnableWoRequiredFields,empID);
            adapterCloseWOList = new CloseWorkOrderListAdapter(closeWorkOrderList, Activity, this,controlId);
            mRecyclerViewWOCloseList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOCloseList.Context));
            mRecyclerViewWOCloseList.SetItemAnimator(new DefaultItemAnimator());
            mRecyclerViewWOCloseList.SetAdapter(adapterCloseWOList);
        }

        private void InitView(View view)
        {
            mRecyclerViewWOCloseList = view.FindViewById<RecyclerView>(Resource.Id.mRecyclerViewWOCloseList);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancelCloseWO);            
            btnSaveCloseWO = view.FindViewById<ImageButton>(Resource.Id.btnSaveWO);
            tvDepartment = view.FindViewById<TextView>(Resource.Id.tvDepartmentValue);
            tvLocation = view.FindViewById<TextView>(Resource.Id.tvLocationValue);
            tvServiceArea = view.FindViewById<TextView>(Resource.Id.tvServiceAreaValue);
        }

        /// <summary>
        /// Runs on saveThread and reads the base64signature field, so the field must be set before
        /// the thread starts.
        /// </summary>
        private void SaveMethod()
        {
            UpdatePendingWorkOrderSave(base64signature);
        }

        /// <summary>
        /// Example: rows 10 (selected), 11 (not selected) and 12 (selected) with woId 5 give
        /// PendingWOList [10, 12, 5]; the current order is always appended last.
        /// </summary>
        private void UpdatePendingWorkOrderSave(string base64signature)
        {
            listForSelectedItems = new List<int>();
            WorkOrderRequest workOrderRequest = new WorkOrderRequest();
            for (int i = 0; i < closeWorkOrderList.Count; i++)
            {
                if (closeWorkOrderList[i].isSelected)
                {
                    listForSelectedItems.Add( closeWorkOrderList[i].WorkOrderId);
                }
            }
            listForSelectedItems.Add(woId);
            workOrderRequest.PendingWOList = listForSelectedItems;
            workOrderRequest.SignatureString = base64signature;

            // StatusId is taken from the status named exactly "CLOSED"; if several match, the last
            // one wins, and if none matches, the request keeps its default StatusId.
            List<WOStatus> workOrderStatuses = new WorkOrderManager().GetStatuses();
            foreach (WOStatus status in workOrderStatuses)
            {
                if (status.StatusName == "CLOSED")
                {
                    workOrderRequest.StatusId = status.WOStatusId;
                }
            }
            WorkOrderManager workOrderManager = new WorkOrderManager();
            workOrderManager.UpdateWorkOrderDetails(workOrderRequest,action);
            if (UpdateWorkOrderFragment.activeInstance!=null)
            {
                // The continuation runs SaveFailed only if the quick save faults. The static
                // reference is then cleared, so later saves skip this step until it is set again.
                UpdateWorkOrderFragment.activeInstance.UpdateWorkOrderSaveAsync(AppConstants.ACTION_QUICK_SAVE, base64signature, AppConstants.CLOSE_PENDING_ORDER).ContinueWith(UpdateWorkOrderFragment.activeInstance.SaveFailed, TaskContinuationOptions.OnlyOnFaulted);
                UpdateWorkOrderFragment.activeInstance = null;
            }
             Dismiss();
         }

        /// <summary>
        /// Same as the save button's unsigned path, except that it carries the captured signature.
        /// </summary>
        public void GetSignatureData(string base64sign)
        {
            base64signature = base64sign;
            strCurrentStatus = "CLOSED";
            saveThreadDelegate = new ThreadStart(SaveMethod);
            saveThread = new Thread(saveThreadDelegate);

            saveThread.Start();
        }

        /// <summary>
        /// Replaces the current screen with a new WorkOrdersListFragment, so the hosting activity
        /// must be a MainActivity.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
            WorkOrdersListFragment fragment = new WorkOrdersListFragment();
            ((MainActivity)activity).LoadFragmentManager(fragment, false);
        }

        public void onNo(string action, string subAction)
        {
        }

        public void SelectedStatusCallback(string name, int id)
        {
        }
    }
}
