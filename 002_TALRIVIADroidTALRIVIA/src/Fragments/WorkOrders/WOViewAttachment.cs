/*
 * Shows a full-screen dialog that lists the attachments of one work order. The order id comes from
 * the fragment arguments, the list comes from WorkOrderManager, and a ViewWOAttachmentAdapter
 * binds it to the RecyclerView. The back button dismisses the dialog. OnCreateDialog runs before
 * OnCreateView, so the dialog field is already set when it is passed to the adapter.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Models;
using System.Collections.Generic;


namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class WOViewAttachment : Android.App.DialogFragment
    {
        int workOrderId;
        Dialog dialog;
        List<WOAttachment> attachmentList;

        private RecyclerView mRecyclerViewWOList;
        private ImageButton btnCancel;
        public ViewWOAttachmentAdapter viewWOAttachment;


        public override void OnCreate(Bundle savedInstanceState)
        {


            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container,


       Bundle savedInstanceState)
        {

            var view = inflater.Inflate(Resource.Layout.view_attachment_fragment, container, false);
            InitView(view);
            // Views must be found before handlers are attached, and the id must be read before the
            // list is loaded. Reordering these calls leaves btnCancel or workOrderId unset when
            // they are used.
            FnClickEvents();
            GetIntentValue();
            ShowPopUP();
            return view;


        }


        public override void OnStart()
        {
            base.OnStart();

            dialog = Dialog;

            if (dialog != null)
            {
                // Stretches the window to fill the screen each time the dialog starts, once its
                // window exists.
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.MatchParent;
                dialog.Window.SetLayout(width, height);
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {


            RelativeLayout dialogView = new RelativeLayout(Activity);
            RelativeLayout.LayoutParams dialogParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,
                                                                    RelativeLayout.LayoutParams.MatchParent);
            dialogParams.AddRule(LayoutRules.AlignParentBottom);
            dialogView.LayoutParameters = dialogParams;
            dialog = base.OnCreateDialog(savedInstanceState);
            // RequestFeature must come before SetContentView, or Android throws.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(dialogView);
            return dialog;
        }









        private void FnClickEvents()
        {
            btnCancel.Click += BtnCancel_Click;
        }

        /// <summary>
        /// Dismiss closes the dialog and removes this fragment.
        /// </summary>
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }

        private void InitView(Android.Views.View view)
        {
            mRecyclerViewWOList = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.recyclerViewAttach);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnBackPress);


        }

        private void ShowPopUP()
        {
            WorkOrderManager workOrderManager = new WorkOrderManager();
            attachmentList = workOrderManager.GetAttachmentList(workOrderId);


            // With a null list no adapter is set, and the list shows nothing.
            if (attachmentList != null)
            {

                viewWOAttachment = new ViewWOAttachmentAdapter(attachmentList, Activity, dialog);
                mRecyclerViewWOList.SetLayoutManager(new LinearLayoutManager(mRecyclerViewWOList.Context));
                mRecyclerViewWOList.SetItemAnimator(new DefaultItemAnimator());
                mRecyclerViewWOList.SetAdapter(viewWOAttachment);

            }
        }
        private void GetIntentValue()
        {

            Bundle bundle = this.Arguments;

            // With no arguments, or without the key, workOrderId stays 0.
            if (bundle != null)
            {
                workOrderId = bundle.GetInt("WorkOrderId", 0);
            }
        }
    }
}
