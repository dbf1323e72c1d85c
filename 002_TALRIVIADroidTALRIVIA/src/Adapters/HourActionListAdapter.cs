/*
 * Shows a user's labour activity records as cards, one per VMUserActivity. Each card shows the
 * start date and time, total labour hours rounded to three decimals, and the action text. The
 * remaining details come from LabourString, which Constants.GetDict turns into named values copied
 * into the card's text views. When LabourString is null, the detail label rows are hidden instead.
 * Each holder reads the app settings for the current employee when it is created, and that hides
 * the DPC, storage location, billing code and tester fields whose features are turned off.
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
    internal class HourActionListAdapter : RecyclerView.Adapter
    {
        Activity activity;
        /// <summary>
        /// One card is shown per record in this list, and ItemCount is read from it.
        /// </summary>
        List<VMUserActivity> listForHourAction;
        HourActionTextFragment hourActionTextFragment;
        string action;
        string fragment;
        string startDate;
        string starttime;
        public HourActionListAdapter(List<VMUserActivity> listForHourAction, Activity activity, HourActionTextFragment hourActionTextFragment, string action, string fragment)
        {
            this.listForHourAction = listForHourAction;
            this.activity = activity;
            this.hourActionTextFragment = hourActionTextFragment;
            this.action = action;
            this.fragment = fragment;

        }
        public override int ItemCount
        {
            get
            {
                return listForHourAction.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            if (!(holder is ItemViewHolder item))
            {
                return;
            }
            // The card stays visible while the list holds records and is set to Gone when the list
            // is empty.
            if (listForHourAction != null && listForHourAction.Count > 0)
                item.mainLayout.Visibility = ViewStates.Visible;
            else
                item.mainLayout.Visibility = ViewStates.Gone;
            // A StartDateTime equal to DateTime.MinValue counts as unset, so no date or time is
            // formatted for it.
            if (listForHourAction[position].StartDateTime != DateTime.MinValue)
            {
                // Time and date use separate format constants. The Date view shows them as the
                // date, a single space, then the time.
                starttime = listForHourAction[position].StartDateTime.ToString(global::TALRIVIA.Common.Constants.TIME_FORMAT);
                startDate = listForHourAction[position].StartDateTime.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT);
            }

            item.Date.Text = startDate + " " + starttime;
            // Total labour hours are rounded to three decimals before display, so 2.34567 shows as
            // 2.346.
            item.Lab_Hour.Text = Math.Round(listForHourAction[position].TotalLabourHrs, 3).ToString();
            // A null ActionText is shown as "NONE".
            item.Action.Text = listForHourAction[position].ActionText != null ? listForHourAction[position].ActionText.ToString() : "NONE";
            if (listForHourAction[position].LabourString != null)
            {
                // Every key read below must be present in the parsed result, because the
                // Dictionary indexer throws KeyNotFoundException for a missing key. A null or
                // empty result leaves the detail views as they are.
                Dictionary<string, string> keyValuePairs = global::TALRIVIA.Common.Constants.GetDict(listForHourAction[position].LabourString);
                if (keyValuePairs != null && keyValuePairs.Count > 0)
                {
                    // These values are copied verbatim, so an empty value shows as blank text
                    // rather than "NONE".
                    item.Premium.Text = keyValuePairs["PREMIUM"];
                    item.Labour_LumSum.Text = keyValuePairs["LABORLUMPSUM"];
                    item.WOCode.Text = keyValuePairs["WOCODE"];
                    item.Compoment.Text = keyValuePairs["COMPONENT"];
                    item.PO.Text = keyValuePairs["PO"];
                    item.Part.Text = keyValuePairs["PART"];
                    item.Quantity.Text = keyValuePairs["QUANTITY"];
                    item.PartLumSum.Text = keyValuePairs["PARTLUMPSUM"];
                    item.Status.Text = keyValuePairs["STATUS"];
                    item.FailureSub.Text = keyValuePairs["FAILURESUBCODE"];
                    item.StorageLocation.Text = keyValuePairs["STOAGRELOC"];
                    // These six optional codes show "NONE" when the value is empty or only
                    // whitespace; for example, " " becomes "NONE".
                    item.Category.Text = string.IsNullOrWhiteSpace(keyValuePairs["CATEGORY"]) ? "NONE" : keyValuePairs["CATEGORY"];
                    item.Specific.Text = string.IsNullOrWhiteSpace(keyValuePairs["SPECIFIC"]) ? "NONE" : keyValuePairs["SPECIFIC"];
                    item.Downtime.Text = string.IsNullOrWhiteSpace(keyValuePairs["DOWNTIME"]) ? "NONE" : keyValuePairs["DOWNTIME"];
                    item.BillingCode.Text = string.IsNullOrWhiteSpace(keyValuePairs["BILLINGCODE"]) ? "NONE" : keyValuePairs["BILLINGCODE"];
                    item.TetserControl.Text = string.IsNullOrWhiteSpace(keyValuePairs["TESTERCONTROL"]) ? "NONE" : keyValuePairs["TESTERCONTROL"];
                    item.DPC.Text = string.IsNullOrWhiteSpace(keyValuePairs["DPC"]) ? "NONE" : keyValuePairs["DPC"];
                    // BILLING and AVG are copied unchanged into CK_Billing and CK_Avg.
                    item.CK_Billing.Text = keyValuePairs["BILLING"];
                    item.CK_Avg.Text = keyValuePairs["AVG"];
                    string duedatetime = keyValuePairs["DUEDATETIME"];
                    // The due date is shown only when it is non-empty and does not contain
                    // "1/1/0001", the month/day/year text of DateTime.MinValue's date. Otherwise
                    // the DueDate view keeps whatever text it already had.
                    if (!string.IsNullOrEmpty(duedatetime) && !duedatetime.Contains("1/1/0001"))
                    {
                        item.DueDate.Text = keyValuePairs["DUEDATETIME"];
                    }
                }
            }
            else
            {
                // With no LabourString there are no detail values to show. Every detail label is
                // hidden, including the action row, the two LinearLayout rows for AVG and
                // BILLABLE, and the four single-TextView labels that SettingVisilibility also
                // handles.
                item.lbl_AVG.Visibility = ViewStates.Gone;
                item.lbl_BILLABLE.Visibility = ViewStates.Gone;
                item.lbl_DPC.Visibility = ViewStates.Gone;
                item.lbl_Storage.Visibility = ViewStates.Gone;
                item.lbl_BillingCodes.Visibility = ViewStates.Gone;
                item.lbl_Tester.Visibility = ViewStates.Gone;
                item.lbl_Action.Visibility = ViewStates.Gone;
                item.lbl_Sepcific.Visibility = ViewStates.Gone;
                item.lbl_Category.Visibility = ViewStates.Gone;
                item.lbl_StorageLocation.Visibility = ViewStates.Gone;
                item.lbl_FailureSubcode.Visibility = ViewStates.Gone;
                item.lbl_status.Visibility = ViewStates.Gone;
                item.lbl_partlumsum.Visibility = ViewStates.Gone;
                item.lbl_Quantity.Visibility = ViewStates.Gone;
                item.lbl_Part.Visibility = ViewStates.Gone;
                item.lbl_PO.Visibility = ViewStates.Gone;
                item.lbl_Component.Visibility = ViewStates.Gone;
                item.lbl_WOCode.Visibility = ViewStates.Gone;
                item.lbl_DueDate.Visibility = ViewStates.Gone;
                item.lbl_DownTime.Visibility = ViewStates.Gone;
                item.lbl_LumSum.Visibility = ViewStates.Gone;
                item.lbl_Premium.Visibility = ViewStates.Gone;

            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each card is inflated from row_hoursaction_detail, and attachToRoot is false because
            // the RecyclerView attaches the row itself.
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.row_hoursaction_detail, parent, false);
            ItemViewHolder itemViewHolder = new ItemViewHolder(itemView, OnClick, activity);
            return itemViewHolder;
        }

        void OnClick(int pos)
        {

        }
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            readonly Action<int> listenerNew;
            private Activity activity;
            public TextView Date { get; set; }

            public TextView Lab_Hour { get; set; }

            public TextView Action { get; set; }

            public TextView Premium { get; set; }

            public TextView Labour_LumSum { get; set; }

            public TextView WOCode { get; set; }

            public TextView Compoment { get; set; }

            public TextView PO { get; set; }

            public TextView Part { get; set; }

            public TextView Quantity { get; set; }

            public TextView PartLumSum { get; set; }

            public TextView Status { get; set; }

            public TextView FailureSub { get; set; }

            public TextView StorageLocation { get; set; }

            public TextView Category { get; set; }

            public TextView Specific { get; set; }

            public TextView Downtime { get; set; }

            public TextView BillingCode { get; set; }

            public TextView TetserControl { get; set; }

            public TextView DPC { get; set; }

            public TextView CK_Billing { get; set; }
            public TextView CK_Avg { get; set; }

            /// <summary>
            /// These four labels are single TextViews, each paired with the value view that
            /// SettingVisilibility hides along with it. The labels below them are whole
            /// LinearLayout rows.
            /// </summary>
            public TextView lbl_DPC { get; set; }
            public TextView lbl_Storage { get; set; }
            public TextView lbl_BillingCodes { get; set; }
            public TextView lbl_Tester { get; set; }

            public LinearLayout lbl_AVG { get; set; }
            public LinearLayout lbl_BILLABLE { get; set; }
            public LinearLayout lbl_DownTime { get; set; }
            public LinearLayout lbl_Action { get; set; }
            public LinearLayout lbl_DueDate { get; set; }
            public LinearLayout lbl_Sepcific { get; set; }
            public LinearLayout lbl_StorageLocation { get; set; }
            public LinearLayout lbl_FailureSubcode { get; set; }
            public LinearLayout lbl_Category { get; set; }
            public LinearLayout lbl_status { get; set; }
            public LinearLayout lbl_partlumsum { get; set; }
            public LinearLayout lbl_Quantity { get; set; }
            public LinearLayout lbl_Part { get; set; }
            public LinearLayout lbl_PO { get; set; }
            public LinearLayout lbl_Component { get; set; }
            public LinearLayout lbl_WOCode { get; set; }
            public LinearLayout lbl_LumSum { get; set; }
            public LinearLayout lbl_Premium { get; set; }

            public TextView DueDate { get; set; }

            /// <summary>
            /// This CardView is the whole card, and OnBindViewHolder switches its visibility
            /// according to the list's count.
            /// </summary>
            public Android.Support.V7.Widget.CardView mainLayout { get; set; }
            public ItemViewHolder(View itemView, Action<int> listener, Activity activity) : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                Date = itemView.FindViewById<TextView>(Resource.Id.tv_Date);
                Lab_Hour = itemView.FindViewById<TextView>(Resource.Id.tv_Laber_Hour);
                Action = itemView.FindViewById<TextView>(Resource.Id.tv_action);
                Premium = itemView.FindViewById<TextView>(Resource.Id.tv_Premium);
                Labour_LumSum = itemView.FindViewById<TextView>(Resource.Id.tv_labor_lumsum);
                WOCode = itemView.FindViewById<TextView>(Resource.Id.tv_WOCode);
                Compoment = itemView.FindViewById<TextView>(Resource.Id.tv_Compoment);
                PO = itemView.FindViewById<TextView>(Resource.Id.tv_PO);
                Part = itemView.FindViewById<TextView>(Resource.Id.tv_Part);
                Quantity = itemView.FindViewById<TextView>(Resource.Id.tv_Quantity);
                PartLumSum = itemView.FindViewById<TextView>(Resource.Id.tv_PartLumSum);
                Status = itemView.FindViewById<TextView>(Resource.Id.tv_Status);
                FailureSub = itemView.FindViewById<TextView>(Resource.Id.tv_FailureSub);
                Category = itemView.FindViewById<TextView>(Resource.Id.tv_Category);
                StorageLocation = itemView.FindViewById<TextView>(Resource.Id.tv_StorageLoc);
                Specific = itemView.FindViewById<TextView>(Resource.Id.tv_Specific);
                Downtime = itemView.FindViewById<TextView>(Resource.Id.tv_Downtime);
                DPC = itemView.FindViewById<TextView>(Resource.Id.tv_DPC);
                BillingCode = itemView.FindViewById<TextView>(Resource.Id.tv_BillingCode);
                TetserControl = itemView.FindViewById<TextView>(Resource.Id.tv_Tester);
                CK_Billing = itemView.FindViewById<TextView>(Resource.Id.tv_ck_Billing);
                CK_Avg = itemView.FindViewById<TextView>(Resource.Id.tv_ck_avg);
                DueDate = itemView.FindViewById<TextView>(Resource.Id.tv_DueDate);

                mainLayout = itemView.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardView1);
                lbl_AVG = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_avg_layout);
                lbl_BILLABLE = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_billable_layout);
                lbl_DPC = itemView.FindViewById<TextView>(Resource.Id.tv_lbl_DPC);
                lbl_Storage = itemView.FindViewById<TextView>(Resource.Id.tv_lbl_StorageLoc);
                lbl_BillingCodes = itemView.FindViewById<TextView>(Resource.Id.tv_lbl_BillingCode);
                lbl_Tester = itemView.FindViewById<TextView>(Resource.Id.tv_lbl_Tester);
                lbl_DownTime = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_downtime_layout);
                lbl_Action = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_action_layout);
                lbl_DueDate = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_duedate_layout);
                lbl_Sepcific = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_sepcific_layout);
                lbl_Category = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_category_layout);
                lbl_StorageLocation = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_storageloc_layout);
                lbl_FailureSubcode = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_failuresub_layout);
                lbl_status = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_status_layout);
                lbl_partlumsum = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_partlumsum_layout);
                lbl_Quantity = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_Quantity_layout);
                lbl_Part = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_Part_layout);
                lbl_PO = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_PO_layout);
                lbl_Component = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_component_layout);
                lbl_WOCode = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_WOCode_layout);
                lbl_LumSum = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_labour_lumsum_layout);
                lbl_Premium = itemView.FindViewById<LinearLayout>(Resource.Id.lbl_premium_layout);
                // This runs once per holder, so the settings-based hiding is fixed when the holder
                // is created and kept through every rebind. A settings change only affects holders
                // created afterwards.
                SettingVisilibility();
                Constants.SetDateTimeFormat();
            }

            /// <summary>
            /// Hides four value and label pairs whose feature flags are off: DPC when ISLEnableDpc
            /// is false, storage location when ISLShowPartLocation is false, billing code when
            /// ISEnableBilling is false, and tester control when ISLTester is false. If no settings
            /// are returned for the user, all four pairs keep their layout visibility. This method
            /// never makes a view visible.
            /// </summary>
            private void SettingVisilibility()
            {
                // The user id is the employee id saved in AppPreferences under
                // AppConstants.EMPLOYEE_ID, and it selects whose settings apply.
                int userID = Classes.AppPreferences.getInstance().getInt(AppCommonData.AppConstants.EMPLOYEE_ID);
                // A new SettingManager is created and queried for every holder the adapter
                // creates, so settings are read once per card view, not once per list.
                var appSettings = new BL.SettingManager().GetAppSettingsDetails(userID);
                if (appSettings != null)
                {
                    if (!appSettings.ISLEnableDpc)
                    {

                        DPC.Visibility = ViewStates.Gone;
                        lbl_DPC.Visibility = ViewStates.Gone;
                    }
                    if (!appSettings.ISLShowPartLocation)
                    {

                        StorageLocation.Visibility = ViewStates.Gone;
                        lbl_Storage.Visibility = ViewStates.Gone;
                    }
                    if (!appSettings.ISEnableBilling)
                    {

                        BillingCode.Visibility = ViewStates.Gone;
                        lbl_BillingCodes.Visibility = ViewStates.Gone;
                    }
                    if (!appSettings.ISLTester)
                    {

                        TetserControl.Visibility = ViewStates.Gone;
                        lbl_Tester.Visibility = ViewStates.Gone;
                    }
                }
            }
        }
    }
}
