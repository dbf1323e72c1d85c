/*
 * Shows pending work orders as cards, each with a checkbox, and writes each tick back into the
 * model list. The adapter and every view holder share one List<VMPendingWorkOrder>.
 * OnBindViewHolder copies a row's fields and its current isSelected into the card and stores the
 * row index in the checkbox tag. The holder's click handler reads that tag and sets isSelected on
 * the matching item, so the caller's list reflects the ticks. The same controlNo string is shown
 * on every row.
 */
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.ViewModel;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class CloseWorkOrderListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Shared by reference with every ItemViewHolder, so ticks made in the holders are visible
        /// to whoever passed the list in.
        /// </summary>
        List<VMPendingWorkOrder> closeWorkOrderList;
        Activity activity;
        WOListCloseControlsDialogFragment wOListCloseControlsDialogFragment;
        private string controlNo = string.Empty;
        public CloseWorkOrderListAdapter(List<VMPendingWorkOrder> closeWorkOrderList, Activity activity, WOListCloseControlsDialogFragment wOListCloseControlsDialogFragment, string controlNo)
        {
            this.closeWorkOrderList = closeWorkOrderList;
            this.activity = activity;
            this.wOListCloseControlsDialogFragment = wOListCloseControlsDialogFragment;
            this.controlNo = controlNo;
        }

        public override int ItemCount
        {
            get { return closeWorkOrderList.Count; }
        }

        /// <summary>
        /// Binds one row and sets the checkbox from the model's isSelected.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;

            if (vh == null)
                return;
            vh.Control.Text = controlNo;
            string workOderNumber= closeWorkOrderList[position].WONumber;
            // When the number contains a hyphen anywhere, its first character is dropped, e.g.
            // "-4512" becomes "4512"; otherwise it is shown as is.
            string workOderNumberWithoutHyphen = System.Convert.ToString(workOderNumber).Contains("-") ?
               System.Convert.ToString(workOderNumber).Substring(1, System.Convert.ToString(workOderNumber).Length - 1) :
               System.Convert.ToString(workOderNumber);

            vh.WorkOrder.Text = (workOderNumberWithoutHyphen != null ? workOderNumberWithoutHyphen.Trim() : string.Empty);
            vh.WOType.Text = (closeWorkOrderList[position].WOType != null ? closeWorkOrderList[position].WOType.Trim() : string.Empty);
            vh.Priority.Text = (closeWorkOrderList[position].Priority != null ? closeWorkOrderList[position].Priority.Trim() : string.Empty);
            vh.Status.Text = (closeWorkOrderList[position].Status != null ? closeWorkOrderList[position].Status.Trim() : string.Empty);

            // A recycled checkbox keeps its checked state, so it is reset from the model here.
            vh.chkselect.Checked = closeWorkOrderList[position].isSelected;

            // The row index is stored under the chkselect key for Chkselect_Click to read back,
            // because one holder serves different rows as it is recycled.
            vh.chkselect.SetTag(Resource.Id.chkselect, position);
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView adds the view itself; parent only
            // supplies the layout params.
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.item_cardview_close_workorderlist, parent, false);

            // Each holder gets the adapter's list so its checkbox handler can update the model
            // without going through the adapter.
            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick, this.activity, closeWorkOrderList);
            return vh;
        }

        void OnClick(int pos)
        {

        }

        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            private readonly System.Action<int> listenerNew;
            private Activity activity;
            List<VMPendingWorkOrder> vMPendingWorkOrder;
            List<int> listForSelectedItems;

            public TextView Control { get; set; }

            public TextView WorkOrder { get; set; }

            public TextView WOType { get; set; }

            public TextView Priority { get; set; }

            public TextView Status { get; set; }

            public CheckBox chkselect { get; set; }
            public ItemViewHolder(View itemView, System.Action<int> listener, Activity activity, List<VMPendingWorkOrder> closeWorkOrderList) : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                vMPendingWorkOrder = closeWorkOrderList;

                Control = itemView.FindViewById<TextView>(Resource.Id.txtControl);
                WorkOrder = itemView.FindViewById<TextView>(Resource.Id.txtWorkorder);
                WOType = itemView.FindViewById<TextView>(Resource.Id.txtWOTypeval);
                Priority = itemView.FindViewById<TextView>(Resource.Id.txtPriorityval);
                Status = itemView.FindViewById<TextView>(Resource.Id.txtStatusVal);
                chkselect = itemView.FindViewById<CheckBox>(Resource.Id.chkselect);

                // The handler is attached once per holder, in the constructor, so rebinding does
                // not add more handlers.
                chkselect.Click += Chkselect_Click;
            }

            /// <summary>
            /// Reads the row from the tag set in bind. isSelected follows the checkbox state.
            /// </summary>
            private void Chkselect_Click(object sender, System.EventArgs e)
            {
                listForSelectedItems = new List<int>();
                // The position comes from the tag rather than from the holder, so it matches the
                // last bind of this checkbox.
                var position = (int)((View)sender).GetTag(Resource.Id.chkselect);

                // The checkbox has already toggled when Click fires, so Checked holds the new
                // state.
                vMPendingWorkOrder[position].isSelected = chkselect.Checked;
            }
        }
    }
}
