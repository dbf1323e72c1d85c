/*
 * Fills a list for WOListFailureControlsDialogFragment with failure work orders, one row per
 * VMFailureWO. Each row shows the child work order number and the issue date. The row layout comes
 * from row_failure_WOList, and binding only formats the record's text into the holder's two views.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Android.App;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using Android.Net;
using TALRIVIA.Common;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class FailureWorkOrderListAdapter : RecyclerView.Adapter
    {
        Activity activity;
        List<VMFailureWO> failureList;
        WOListFailureControlsDialogFragment wOListFailureControlsDialogFragment;
        int controlId;
        public FailureWorkOrderListAdapter(List<VMFailureWO> failureList, Activity activity, WOListFailureControlsDialogFragment wOListFailureControlsDialogFragment, int controlId)
        {
            this.failureList = failureList;
            this.activity = activity;
            this.wOListFailureControlsDialogFragment = wOListFailureControlsDialogFragment;
            this.controlId = controlId;
        }
        public override int ItemCount
        {
            get
            {
                return failureList.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is ItemViewHolder item))
            {
                return;
            }
          

            // The number is converted to text and trimmed before the hyphen check below.
            var wo = failureList[position].ChildWorkOrderNumber.ToString().Trim();
            // If the text contains a hyphen anywhere, its first character is dropped; for a
            // leading minus sign, "-1042" becomes "1042". Text without a hyphen is shown as it is.
            var wo1 = (Convert.ToString(wo).Contains("-")) ? Convert.ToString(wo).Substring(1, Convert.ToString(wo).Length - 1) : Convert.ToString(wo);
            item.ChildWO.Text = wo1 != null ? wo1.ToString().Trim() : string.Empty;
            // The date pattern comes from Constants.DATE_FORMAT, the constant
            // HourActionListAdapter also uses for its start dates, so both lists format dates the
            // same way.
            item.IssueDate.Text = failureList[position].IssueDate.ToString(Constants.DATE_FORMAT);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Rows are inflated with attachToRoot false, because the RecyclerView attaches each
            // row view itself once the holder is returned.
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.row_failure_WOList, parent, false);
            ItemViewHolder itemViewHolder = new ItemViewHolder(itemView, OnClick, activity);
            return itemViewHolder;
        }

        void OnClick(int pos)
        {

        }
        /// <summary>
        /// Looks up the child work order and issue date views once, when the holder is created, so
        /// binding only sets their text.
        /// </summary>
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            readonly System.Action<int> listenerNew;
            private Activity activity;
            public TextView ChildWO { get; set; }

            public TextView IssueDate { get; set; }

            public ItemViewHolder(View itemView, System.Action<int> listener, Activity activity) : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                ChildWO = itemView.FindViewById<TextView>(Resource.Id.tv_childwo);
                IssueDate = itemView.FindViewById<TextView>(Resource.Id.tv_issuedate);
            }
        }
    }
}
