/*
 * Lists the other work orders of a WorkOrderResponse as expandable cards and tells the owning
 * fragment which card was tapped. Each bind fills a card from OthersWorkordersSummary[position],
 * then sets the summary section's visibility from two shared fields, selectedPosition and
 * isInitiallyLoaded. A tap reaches the holder's ItemView_Click. It calls the adapter's OnClick to
 * mark that row selected and request a rebind, saves the row under "GroupPosition" in
 * AppPreferences, calls the fragment's GroupWO and toggles the section.
 */
using System;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Models;
using Java.Lang;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class UpdateAdditionalListAdapter : RecyclerView.Adapter
    {
        UpdateAdditionalInfoFragment updateAdditionalFragment;
        Activity activity;
        WorkOrderResponse workOrderResponse;
        RecyclerView rvUpdateWOSummary;
        /// <summary>
        /// Row whose summary section binds expanded. It starts at 0.
        /// </summary>
        private int selectedPosition;
        int userId;
        /// <summary>
        /// True until the first tap. While it is true, a bind only collapses rows other than the
        /// selected one and never expands the selected one.
        /// </summary>
        private bool isInitiallyLoaded;
        public UpdateAdditionalListAdapter(UpdateAdditionalInfoFragment updateAdditionalFragment, Activity activity, WorkOrderResponse workOrderResponse, RecyclerView rlUpdateWoSummary, int uId)
        {
            this.updateAdditionalFragment = updateAdditionalFragment;
            this.activity = activity;
            this.workOrderResponse = workOrderResponse;
            this.rvUpdateWOSummary = rlUpdateWoSummary;
            this.userId = uId;
            this.isInitiallyLoaded = true;
        }

        public override int ItemCount
        {
            // The row count follows OthersWorkordersSummary, so the response must hold a non-null
            // list.
            get { return workOrderResponse.OthersWorkordersSummary.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;

            if (vh == null)
                return;

            // Locally created orders are labelled with TEMP_WO, all others with WO.
            vh.WoNoLabel.Text = (workOrderResponse.OthersWorkordersSummary[position].IsLocallyCreated ? global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.TEMP_WO : global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.WO);
            string woNo = workOrderResponse.OthersWorkordersSummary[position].WoNo;
            string woNoWithoutHyphen = string.Empty;
            // Null or empty numbers show as empty text. Otherwise a number with a hyphen anywhere
            // loses its first character, e.g. "-4512" becomes "4512".
            if (!string.IsNullOrEmpty(woNo))
            {
                woNoWithoutHyphen = System.Convert.ToString(woNo).Contains("-") ?
                    System.Convert.ToString(woNo).Substring(1, System.Convert.ToString(woNo).Length - 1) :
                    System.Convert.ToString(woNo);
            }
            vh.WoNo.Text = woNoWithoutHyphen.Trim();
            vh.ControlNo.Text = (workOrderResponse.OthersWorkordersSummary[position].ControlNo != null ? workOrderResponse.OthersWorkordersSummary[position].ControlNo.Trim() : string.Empty);
            vh.EqType.Text = (workOrderResponse.OthersWorkordersSummary[position].EQType != null ? workOrderResponse.OthersWorkordersSummary[position].EQType.Trim() : string.Empty);
            // A null IssueDate shows "Invalid Date"; otherwise the date is formatted with
            // Constants.DATE_FORMAT.
            vh.IssueDate.Text = (workOrderResponse.OthersWorkordersSummary[position].IssueDate == null ? "Invalid Date" : workOrderResponse.OthersWorkordersSummary[position].IssueDate.ToString(Constants.DATE_FORMAT).Trim());
            vh.Department.Text = (workOrderResponse.OthersWorkordersSummary[position].Department != null ? workOrderResponse.OthersWorkordersSummary[position].Department.Trim() : string.Empty);
            vh.Location.Text = (workOrderResponse.OthersWorkordersSummary[position].Location != null ? workOrderResponse.OthersWorkordersSummary[position].Location.Trim() : string.Empty);
            vh.Procedure.Text = (workOrderResponse.OthersWorkordersSummary[position].Procedure != null ? workOrderResponse.OthersWorkordersSummary[position].Procedure.Trim() : string.Empty);
            vh.RequestText.Text = (workOrderResponse.OthersWorkordersSummary[position].Request != null ? workOrderResponse.OthersWorkordersSummary[position].Request.Trim() : string.Empty);

            if (!vh.ItemView.HasOnClickListeners)
            {
                vh.ItemView.Click += (a, c) =>
                {
                    this.selectedPosition = position;
                    this.isInitiallyLoaded = false;

                    if (vh.LinearWorkOrderSummaryPart.Visibility == ViewStates.Gone)
                    {
                        vh.LinearWorkOrderSummaryPart.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        vh.LinearWorkOrderSummaryPart.Visibility = ViewStates.Gone;
                    }
                    NotifyDataSetChanged();
                };

            }
            // Worked case: after a tap on row 3, selectedPosition is 3 and isInitiallyLoaded is
            // false, so row 3 is made visible and every other row is hidden if shown. On first
            // load, selectedPosition is 0 and the flag is true, so rows other than 0 are collapsed
            // and row 0 keeps the visibility it was inflated with.
            if (position != selectedPosition)
            {
                if (vh.LinearWorkOrderSummaryPart.Visibility == ViewStates.Visible)
                {
                    vh.LinearWorkOrderSummaryPart.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                if (!isInitiallyLoaded)
                {
                    if (vh.LinearWorkOrderSummaryPart.Visibility == ViewStates.Gone)
                    {
                        vh.LinearWorkOrderSummaryPart.Visibility = ViewStates.Visible;
                    }
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.item_cardview_update_wo, parent, false);

            // OnClick records the tapped card as the selected one and rebinds the list.
            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick, updateAdditionalFragment);
            return vh;
        }

        void OnClick(int obj)
        {
            // Reached through the holder's listenerNew. The rebind that NotifyDataSetChanged
            // triggers applies the new selection to every visible card.
            this.selectedPosition = obj;
            this.isInitiallyLoaded = false;
            NotifyDataSetChanged();
        }

        public class ItemViewHolder : RecyclerView.ViewHolder
        {

            UpdateAdditionalInfoFragment Updatefragment;
            /// <summary>
            /// The adapter's OnClick, which is called first on every tap.
            /// </summary>
            private readonly System.Action<int> listenerNew;
            public TextView WoNoLabel { get; private set; }
            public TextView WoNo { get; private set; }

            public TextView ControlNo { get; private set; }

            public TextView EqType { get; private set; }

            public TextView IssueDate { get; private set; }

            public TextView Department { get; private set; }
            public TextView Location { get; private set; }

            public TextView Procedure { get; private set; }

            public TextView RequestText { get; private set; }

            public LinearLayout LinearWorkOrderSummaryPart { get; private set; }

            public ImageView DownArrow { get; private set; }

          
            public ItemViewHolder(View itemView, System.Action<int> listener, UpdateAdditionalInfoFragment updateAdditionalInfoFragment) : base(itemView)
            {
                WoNo = itemView.FindViewById<TextView>(Resource.Id.txtWoNo);
                ControlNo = itemView.FindViewById<TextView>(Resource.Id.txtControlNo);
                EqType = itemView.FindViewById<TextView>(Resource.Id.txtEqType);
                IssueDate = itemView.FindViewById<TextView>(Resource.Id.txtIssueDate);
                Department = itemView.FindViewById<TextView>(Resource.Id.txtDepartmentum);
                Location = itemView.FindViewById<TextView>(Resource.Id.txtLocation);
                Procedure = itemView.FindViewById<TextView>(Resource.Id.txtProcedure);
                RequestText = itemView.FindViewById<TextView>(Resource.Id.txtRequest);
                LinearWorkOrderSummaryPart = itemView.FindViewById<LinearLayout>(Resource.Id.linearWorkOrderSummaryPart);
                WoNoLabel = itemView.FindViewById<TextView>(Resource.Id.txtWoNoLabel);
                // Wired once per holder. The handler reads LayoutPosition at tap time, so it gets
                // the row the holder currently shows even after recycling.
                itemView.Click += ItemView_Click;
                this.listenerNew = listener;
                this.Updatefragment = updateAdditionalInfoFragment;
                // Runs at every holder creation, which comes before any bind of that holder
                // formats IssueDate.
                Constants.SetDateTimeFormat();
            }

            private void ItemView_Click(object sender, System.EventArgs e)
            {
                // Updating the adapter's selection first means the rebind it requests already
                // treats the tapped row as selected.
                listenerNew(base.LayoutPosition);
                AppPreferences appPreferences = AppPreferences.getInstance();
                // Saved under the key "GroupPosition"; the value is an index into
                // OthersWorkordersSummary.
                appPreferences.putInt("GroupPosition", base.LayoutPosition);
                Updatefragment.GroupWO(base.LayoutPosition);

                // The section is toggled at once; the rebind that follows then applies the
                // selectedPosition rule in OnBindViewHolder.
                if (LinearWorkOrderSummaryPart.Visibility == ViewStates.Gone)
                {
                    LinearWorkOrderSummaryPart.Visibility = ViewStates.Visible;
                }
                else
                {
                    LinearWorkOrderSummaryPart.Visibility = ViewStates.Gone;
                }
            }
        }




    }
}
