/*
 * Shows the work orders of a WorkOrderResponse as expandable cards on the update screen and passes
 * taps to the owning UpdateWorkOrderFragment. Each bind fills a card from
 * OthersWorkordersSummary[position], stores the position in view tags and re-attaches the click
 * handlers. A control number that reads "NONE" asks the fragment for a control number, and a tap
 * on the work order number opens the labour action popup. A tap on the card selects it, calls
 * UpdateGroupWO and saves the position under "GroupPositionUpdate". Which card is expanded follows
 * the shared selectedPosition and isInitiallyLoaded fields.
 */
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Models;
using Java.Lang;
using static Android.Views.View;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class UpdatewolistAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Receives every action this adapter forwards: the labour action popup, the control number
        /// lookup and the group update.
        /// </summary>
        public UpdateWorkOrderFragment updateWorkOrderFragment;
        private Activity activity;
        public VMWorkOrderListParselable vmworkorderList;
        public VMAddPartListParselable VMWorkOrderListParselable;
        private WorkOrderResponse workOrderResponse;
        private RecyclerView rlUpdateWoSummary;
        /// <summary>
        /// Row whose summary section binds expanded. It is public, so code holding the adapter can
        /// change it before a rebind.
        /// </summary>
        public int selectedPosition;
        public int groupId;
        public int isAccepted;
        public int LabourActionCount;
        /// <summary>
        /// Starts true. The first tap sets it to false, and from then on a bind also re-expands the
        /// selected row.
        /// </summary>
        public bool isInitiallyLoaded;
        bool isFromListing;
        bool LabourActionFlag;

        public Context mContext { private set; get; }

        public UpdatewolistAdapter(UpdateWorkOrderFragment updateWorkOrderFragment, Activity activity, WorkOrderResponse workOrderResponse, RecyclerView rlUpdateWoSummary, VMWorkOrderListParselable vmworkorderList, int groupId, int isAccepted)
        {
            this.updateWorkOrderFragment = updateWorkOrderFragment;
            this.activity = activity;
            this.workOrderResponse = workOrderResponse;
            this.rlUpdateWoSummary = rlUpdateWoSummary;
            this.vmworkorderList = vmworkorderList;
            this.groupId = groupId;
            this.isAccepted = isAccepted;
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
            string serviceAreaName = workOrderResponse.ServiceArea;
            int serviceAreaId = AppConstants.GetServiceAreaID(serviceAreaName);
            
            // Every row shows the same service area, taken from the response rather than from the
            // row.
            vh.serviceArea.Text = workOrderResponse.ServiceArea;

            // Locally created orders are labelled with TEMP_WO, all others with WO.
            vh.WoNoLabes.Text = (workOrderResponse.OthersWorkordersSummary[position].IsLocallyCreated ? AppConstants.TEMP_WO : AppConstants.WO);
            string woNo = workOrderResponse.OthersWorkordersSummary[position].WoNo;
            string woNoWithoutHyphen = string.Empty;
            // A number with a hyphen anywhere loses its first character, e.g. "-4512" becomes
            // "4512"; null or empty numbers stay empty.
            if (!string.IsNullOrEmpty(woNo))
            {
                woNoWithoutHyphen = System.Convert.ToString(woNo).Contains("-") ?
                    System.Convert.ToString(woNo).Substring(1, System.Convert.ToString(woNo).Length - 1) :
                    System.Convert.ToString(woNo);
            }
            vh.WoNo.Text = woNoWithoutHyphen.Trim();
            vh.ControlNo.Text = (workOrderResponse.OthersWorkordersSummary[position].ControlNo != null ? workOrderResponse.OthersWorkordersSummary[position].ControlNo.Trim() : string.Empty);
            vh.EqType.Text = (workOrderResponse.OthersWorkordersSummary[position].EQType != null ? workOrderResponse.OthersWorkordersSummary[position].EQType.Trim() : string.Empty);
            // Formatted with Constants.DATE_FORMAT. Every holder calls Constants.SetDateTimeFormat
            // when it is created, before its first bind.
            vh.IssueDate.Text = ( workOrderResponse.OthersWorkordersSummary[position].IssueDate.ToString(Constants.DATE_FORMAT).Trim());
            vh.Department.Text = (workOrderResponse.OthersWorkordersSummary[position].Department != null ? workOrderResponse.OthersWorkordersSummary[position].Department.Trim() : string.Empty);
            vh.Location.Text = (workOrderResponse.OthersWorkordersSummary[position].Location != null ? workOrderResponse.OthersWorkordersSummary[position].Location.Trim() : string.Empty);
            vh.Procedure.Text = (workOrderResponse.OthersWorkordersSummary[position].Procedure != null ? workOrderResponse.OthersWorkordersSummary[position].Procedure.Trim() : string.Empty);
            vh.RequestText.Text = (workOrderResponse.OthersWorkordersSummary[position].Request != null ? workOrderResponse.OthersWorkordersSummary[position].Request.Trim() : string.Empty);
            vh.Asset.Text = (workOrderResponse.OthersWorkordersSummary[position].AssetNo != null ? workOrderResponse.OthersWorkordersSummary[position].AssetNo.Trim() : string.Empty);
            // The request text carries its row position under the txtRequest key.
            vh.RequestText.SetTag(Resource.Id.txtRequest, position);
            vh.Serial.Text = (workOrderResponse.OthersWorkordersSummary[position].SerialId != null ? workOrderResponse.OthersWorkordersSummary[position].SerialId.Trim() : string.Empty);
            vh.Custodian.Text = (workOrderResponse.OthersWorkordersSummary[position].Custodian != null ? workOrderResponse.OthersWorkordersSummary[position].Custodian.Trim() : string.Empty);
            vh.Manufacturer.Text = (workOrderResponse.OthersWorkordersSummary[position].Manufacturer != null ? workOrderResponse.OthersWorkordersSummary[position].Manufacturer.Trim() : string.Empty);
            vh.Model.Text = (workOrderResponse.OthersWorkordersSummary[position].Model != null ? workOrderResponse.OthersWorkordersSummary[position].Model.Trim() : string.Empty);
            vh.Ownership.Text = (workOrderResponse.OthersWorkordersSummary[position].OwnershipDescription != null ? workOrderResponse.OthersWorkordersSummary[position].OwnershipDescription.Trim() : string.Empty);
            //for hard codded values 

            vh.Los.Text = "Biomade";
            vh.Hospital.Text = "Xyz";

            // Removing the handler before adding it keeps one handler per view however often the
            // view is rebound; WoNo gets the same treatment next.
            vh.RequestText.Click -= RequestText_Click;
            vh.RequestText.Click += RequestText_Click;
            vh.WoNo.Click -= LabourAction_Click;
            vh.WoNo.Click += LabourAction_Click;
            // Reset on every bind, so LabourAction_Click shows the popup unless something sets the
            // flag to true between this bind and the tap.
            AppPreferences.getInstance().PutBoolean("LabourActionFlag", false);
            // The position is kept in the view's tag; removing the handler before adding it keeps
            // exactly one ControlNo handler however often the view is rebound.
            vh.ControlNo.SetTag(Resource.Id.txtControlNo, position);
            vh.ControlNo.Click -= ControlNo_Click;
            vh.ControlNo.Click += ControlNo_Click;
            // The asset view carries its row position under the txtAssetName key.
            vh.Asset.SetTag(Resource.Id.txtAssetName, position);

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
            // On first load, selectedPosition is 0 and isInitiallyLoaded is true. Because the
            // holder constructor makes every section visible, row 0 stays expanded and every other
            // row is collapsed. After a tap on row 2, the flag is false, so row 2 is expanded if
            // it is gone and every other row is collapsed.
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

        private void LabourAction_Click(object sender, System.EventArgs e)
        {
            // Reads the flag that every bind resets to false; the fragment is asked to show the
            // popup only while it reads false.
            var LabourActionFlag = AppPreferences.getInstance().GetBoolean("LabourActionFlag");
            if (!LabourActionFlag)
            {
                updateWorkOrderFragment.ShowLabourActionPopUP();
            }

        }

        private void ControlNo_Click(object sender, System.EventArgs e)
        {
            var controlNo = (TextView)sender;
            // Only a control number showing exactly "NONE" (case-sensitive) starts the lookup; any
            // other value is ignored.
            if (controlNo.Text.Equals("NONE"))
            {
                // The row index comes from the tag set in OnBindViewHolder, and the whole response
                // is passed along with it.
                updateWorkOrderFragment.GetControlNoForListItem((int)controlNo.GetTag(Resource.Id.txtControlNo), workOrderResponse);
            }
        }

        private void RequestText_Click(object sender, System.EventArgs e)
        {

        }

        private void ImgPartRequest_Click1(object sender, System.EventArgs e)
        {

        }

        private void ImgPartRequest_Click(object sender, System.EventArgs e)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.item_cardview_update_wo, parent, false);

            // OnClick becomes the holder's listenerNew, so a card tap updates the adapter's
            // selection first.
            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick, updateWorkOrderFragment);
            return vh;
        }

        void OnClick(int obj)
        {
            // Records the tapped row and ends the initial-load state. NotifyDataSetChanged then
            // rebinds, and OnBindViewHolder expands this row and collapses the rest.
            this.selectedPosition = obj;
            this.isInitiallyLoaded = false;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Hides the given image when the current employee's app settings turn off part request
        /// editing. The image is left unchanged when no settings are found or when editing is
        /// allowed.
        /// </summary>
        void SettingVisilibility(ImageView ivSetting)
        {

            // The employee id is read from AppPreferences under AppConstants.EMPLOYEE_ID.
            var employeeId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

            var appSettingManager = new BL.SettingManager();
            var appSetting = appSettingManager.GetAppSettingsDetails(employeeId);

            if (appSetting != null)
            {
                if (!appSetting.ISLEnablePartRequestEdit)
                {
                    ivSetting.Visibility = ViewStates.Gone;
                }
            }

        }

        public class ItemViewHolder : RecyclerView.ViewHolder
        {

            /// <summary>
            /// Fragment that receives UpdateGroupWO on each card tap.
            /// </summary>
            private UpdateWorkOrderFragment updatefragment;
            private readonly System.Action<int> listenerNew;
            public TextView WoNo { get; private set; }
            public TextView WoNoLabes { get; private set; }
            public TextView ControlNo { get; private set; }
            public TextView EqType { get; private set; }
            public TextView IssueDate { get; private set; }
            public TextView Department { get; private set; }
            public TextView Location { get; private set; }
            public TextView Procedure { get; private set; }
            public TextView RequestText { get; private set; }
            public TextView Control { get; private set; }
            public TextView Asset { get; private set; }
            public LinearLayout LinearWorkOrderSummaryPart { get; private set; }
            public TextView Custodian { get; private set; }
            public TextView Ownership { get; private set; }
            public TextView Los { get; private set; }
            public TextView Hospital { get; private set; }
            public TextView Serial { get; private set; }
            public TextView Manufacturer { get; private set; }
            public TextView serviceArea { get; private set; }
            public TextView Model { get; private set; }


            public ItemViewHolder(View itemView, System.Action<int> listener, UpdateWorkOrderFragment updateWorkOrderFragment) : base(itemView)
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
                Asset = itemView.FindViewById<TextView>(Resource.Id.txtAssetName);
                WoNoLabes = itemView.FindViewById<TextView>(Resource.Id.txtWoNoLabel);
                Serial = itemView.FindViewById<TextView>(Resource.Id.txtSerialNo);
                Custodian = itemView.FindViewById<TextView>(Resource.Id.txtCustodian);
                Los = itemView.FindViewById<TextView>(Resource.Id.txtLos);
                Manufacturer = itemView.FindViewById<TextView>(Resource.Id.txtManufacturer);
                Ownership = itemView.FindViewById<TextView>(Resource.Id.txtOwnership);
                Hospital = itemView.FindViewById<TextView>(Resource.Id.txtHospital);
                serviceArea = itemView.FindViewById<TextView>(Resource.Id.txtServiceArea);
                Model = itemView.FindViewById<TextView>(Resource.Id.txtModel);
                // Every new card starts expanded; OnBindViewHolder then collapses any row that is
                // not the selected one.
                LinearWorkOrderSummaryPart.Visibility = ViewStates.Visible;
                // Wired once here. The handler reads LayoutPosition at tap time, so a recycled
                // holder reports the row it currently shows.
                itemView.Click += ItemView_Click;
                listenerNew = listener;
                updatefragment = updateWorkOrderFragment;
                Constants.SetDateTimeFormat();
            }

            private void ItemView_Click(object sender, System.EventArgs e)
            {
                // The adapter's selection is updated before the fragment is told, so the rebind
                // requested by OnClick already treats this row as selected.
                listenerNew(base.LayoutPosition);
                updatefragment.UpdateGroupWO(base.LayoutPosition);
                AppPreferences appPreferences = AppPreferences.getInstance();
                // Saved under "GroupPositionUpdate", a different key from the "GroupPosition" key
                // that UpdateAdditionalListAdapter uses.
                appPreferences.putInt("GroupPositionUpdate", base.LayoutPosition);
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
