/*
 * Shows a full-screen dialog without a title for one work order, chosen by the WOID argument,
 * listing its labour hours and showing its action comment. OnCreateView binds the views, reads the
 * arguments, hooks the clicks, and then ShowPopUp loads the hours and the comment through
 * WorkOrderManager. The comment is kept in data, so tapping it opens the full text in a
 * CustomAlertDialogFragment that targets this fragment. That alert answers through onYes, where
 * NONE_ACTION closes this dialog and CLOSE_POPUP leaves it open. Cancel writes false to the
 * LabourActionFlag preference before dismissing.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Models;
using System.Collections.Generic;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Common;
using AlertDialog = Android.App.AlertDialog;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Adapters;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class HourActionTextFragment : DialogFragment, IYesAlertNoListener
    {
        private Dialog dialog;
        private RecyclerView recyclerViewHourList;
        private int empID;
        private int WoId;
        private Activity activity;
        private List<VMUserActivity> listForHourAction;
        HourActionListAdapter defaultHourListAdapter;
        private ImageButton btnCancel;
        private TextView completeaction, tv_completed_action;
        string action = string.Empty;
        string fragment = string.Empty;
        /// <summary>
        /// The action comment loaded by ShowPopUp and reused by Completeaction_Click; it stays
        /// empty until ShowPopUp runs.
        /// </summary>
        string data = string.Empty;
        String strCurrentStatus = string.Empty;
        String base64signature = string.Empty;
        String serviceAreasName = string.Empty;
        String controlId = string.Empty;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.hour_action_text_dialog_layout, container, false);
            activity = Activity;
            InitView(view);
            Constants.SetDateTimeFormat();


            GetEmpInfoValue();
            getIntentValue();
            FnClickEvents();
            ShowPopUp();

            return view;
        }
        /// <summary>
        /// -1 equals MatchParent for both dimensions, so the dialog window is stretched to the full
        /// screen once it exists.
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
        private void GetEmpInfoValue()
        {
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
        }

        private void getIntentValue()
        {
            Bundle arguments = Arguments;
            if (arguments != null)
            {
                action = arguments.GetString(AppConstants.ACTION);
                fragment = arguments.GetString(AppConstants.Fragment);
                // WoId stays 0 when the key is missing, and both WorkOrderManager lookups then use
                // 0.
                WoId = arguments.GetInt(AppConstants.WOID);
            }
        }

        private void ShowPopUp()
        {
            // The hours list only decides the list visibility and adapter; the comment lookup
            // below runs in both branches.
            listForHourAction = new WorkOrderManager().GetLabourHrsList(WoId);
            if (listForHourAction != null && listForHourAction.Count != 0)
            {
                recyclerViewHourList.Visibility = ViewStates.Visible;


                
                data = (new WorkOrderManager()).GetWorkOrderDetails(WoId, 0).ActionComment;        
                
                // Null or whitespace-only comments count as absent: the second label shows "No
                // result found." in red instead.
                if (!string.IsNullOrWhiteSpace(data))
                {
                    completeaction.Text = data.Trim();
                }
                else
                {
                    tv_completed_action.Text = "No result found.";
                    tv_completed_action.SetTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                }


                // The adapter gets this fragment together with the action and fragment tag from
                // the arguments.
                defaultHourListAdapter = new HourActionListAdapter(listForHourAction, Activity, this, action, fragment);
                recyclerViewHourList.SetLayoutManager(new LinearLayoutManager(recyclerViewHourList.Context));
                recyclerViewHourList.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewHourList.SetAdapter(defaultHourListAdapter);
            }
            else
            {
                
                // Gone removes the list from the layout, so the comment labels take its place.
                recyclerViewHourList.Visibility = ViewStates.Gone;


                data = (new WorkOrderManager()).GetWorkOrderDetails(WoId, 0).ActionComment;



                if (!string.IsNullOrWhiteSpace(data))
                {
                    completeaction.Text = data.Trim();
                }
                else
                {
                    tv_completed_action.Text = "No result found.";
                    tv_completed_action.SetTextColor(Android.Graphics.Color.ParseColor("#FF0000"));
                }
            }



        }

        private void InitView(View view)
        {
            recyclerViewHourList = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewHourList);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancelHourList);
            completeaction = view.FindViewById<TextView>(Resource.Id.tv_complete_action);
            tv_completed_action = view.FindViewById<TextView>(Resource.Id.tv_completed_action);
        }

        private void FnClickEvents()
        {
            btnCancel.Click += BtnCancel_Click;
            completeaction.Click += Completeaction_Click;
        }

        /// <summary>
        /// The tap does nothing without a comment, so the alert never opens empty.
        /// </summary>
        private void Completeaction_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(data))
            {
                ShowRequestTextPopUp(data.Trim());
            }
        }
        /// <summary>
        /// Only OK is enabled and Cancelable is false, so OK is the only way to close the alert;
        /// request code 1 and this target route its answer to onYes with CLOSE_POPUP.
        /// </summary>
        public void ShowRequestTextPopUp(string msg)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.ALERT_TITLE, msg);
            bundle.PutString(AppConstants.ACTION, AppConstants.CLOSE_POPUP);
            bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);
            var transaction = FragmentManager.BeginTransaction();
            var CustomAlert = new CustomAlertDialogFragment();
            CustomAlert.Arguments = bundle;
            CustomAlert.SetTargetFragment(this, 1);
            CustomAlert.Cancelable = false;
            CustomAlert.Show(transaction, "custom_dilog_fragment");
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {

            // Only this cancel path writes the flag; dismissal through onYes leaves it unchanged.
            AppPreferences.getInstance().PutBoolean("LabourActionFlag", false) ;
            Dismiss();
        }

        /// <summary>
        /// pos is ignored. CLOSE_POPUP, the action sent by ShowRequestTextPopUp, keeps this dialog
        /// open, and any action other than NONE_ACTION does nothing.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
            if (action.Equals(AppConstants.NONE_ACTION))
            {
                Dismiss();
            }
            else if (action.Equals(AppConstants.CLOSE_POPUP))
            {
            }
        }

        public void onNo(string action, string subAction)
        {
        }
    }
}
