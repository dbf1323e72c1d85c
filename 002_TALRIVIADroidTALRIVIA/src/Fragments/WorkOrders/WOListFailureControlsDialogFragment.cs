/*
 * Shows a full-screen dialog listing the failure work orders of one parent work order and task.
 * OnCreateView fixes the order of steps: the views are bound first, then the fragment arguments
 * are read, the cancel button is wired, and the list is loaded. Both ShowPopUp and the header text
 * depend on the bound views and on the argument values. OnCreateDialog builds a dialog without a
 * title, and OnStart stretches its window to fill the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.ViewModel;
using Java.Lang;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class WOListFailureControlsDialogFragment : DialogFragment
    {
        Dialog dialog;

        RecyclerView mRecyclerViewWOFailureList;

        ImageButton btnCancel;

        TextView tvParentId;
        TextView tvTask;
        TextView tvControl;
        public int TaskId { get; private set; }

        FailureWorkOrderListAdapter adapterFailureWOList;

        List<VMFailureWO> FailureList;

        /// <summary>
        /// Holds the "failureControlId" argument and is shown as-is in the control header; it stays
        /// empty when there are no arguments.
        /// </summary>
        public string controlIds = string.Empty;

        public string TaskName;
        public int controlId;
        public int ParentWOId;
        public string ParentWONo;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.wolistfailurecontrolsdialogfragment, container, false);

            InitView(view);
            GetIntentValue();
            FnClickEvents();
            ShowPopUp();
  
            // ParentWONo must be set through the "failureControlWoNo" argument, because calling
            // ToString on a null string throws. When the number contains a dash, the first
            // character is dropped, so "-45" is shown as "45".
            tvParentId.Text = Convert.ToString(ParentWONo.ToString()).Contains('-') ? Convert.ToString(ParentWONo.ToString()).Substring(1, Convert.ToString(ParentWONo.ToString()).Length - 1) : Convert.ToString(ParentWONo.ToString());
            tvTask.Text = TaskName;
            tvControl.Text = controlIds;

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Dialog is null when the fragment is not shown as a dialog, which is why the resize
            // step is guarded.
            dialog = Dialog;
            if (dialog != null)
            {
                // MatchParent for both sides makes the dialog cover the whole window instead of
                // the default wrapped size.
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.MatchParent;
                dialog.Window.SetLayout(width, height);
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var contentView = new RelativeLayout(Activity);

            var param = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            param.AddRule(LayoutRules.AlignParentBottom);
            contentView.LayoutParameters = param;

            dialog = base.OnCreateDialog(savedInstanceState);
            // Android requires window features to be requested before content is set, so this call
            // has to come before SetContentView.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            dialog.SetContentView(contentView);
            return dialog;
        }

        void FnClickEvents()
        {
            btnCancel.Click += BtnCancel_Click;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        void GetIntentValue()
        {
            Bundle values = Arguments;

            // If no arguments were passed, the ids stay 0 and the strings keep their defaults.
            // GetString returns null for a missing key.
            if (values != null)
            {
                controlIds = Arguments.GetString("failureControlId");
                ParentWOId = Arguments.GetInt("failureControlWoId");
                TaskId = Arguments.GetInt("failureControlTaskId");
                TaskName = Arguments.GetString("failureControlTaskName");
                ParentWONo = Arguments.GetString("failureControlWoNo");
            }
        }

        void InitView(View view)
        {
            mRecyclerViewWOFailureList = view.FindViewById<RecyclerView>(Resource.Id.wofailurecontrols_recyclerView);
          
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.wofailurecontrols_btncancle);

            tvParentId = view.FindViewById<TextView>(Resource.Id.wofailurecontrols_tvParentId);
            tvTask = view.FindViewById<TextView>(Resource.Id.wofailurecontrols_tv_Task);
            tvControl = view.FindViewById<TextView>(Resource.Id.wofailurecontrols_tv_Control);
        }

        void ShowPopUp()
        {
            // Queries the failure work orders by the parent work order id and the task id read
            // from the arguments.
            FailureList = new WorkOrderManager().GetFailureWOData(ParentWOId, TaskId);

            // The adapter receives this fragment and controlId together with the list. A vertical
            // LinearLayoutManager is required, because a RecyclerView lays out nothing without
            // one.
            adapterFailureWOList = new FailureWorkOrderListAdapter(FailureList, Activity, this, controlId);
            mRecyclerViewWOFailureList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOFailureList.Context));
            mRecyclerViewWOFailureList.SetItemAnimator(new DefaultItemAnimator());
            mRecyclerViewWOFailureList.SetAdapter(adapterFailureWOList);
        }

    }
}
