/*
 * Lists equipment records, one row per VMEquipmentListing, showing control, asset, serial,
 * manufacturer, type and service-area text. A tap anywhere on a row reaches the adapter's OnClick
 * through the holder's listener, carrying the holder's layout position. From there it either opens
 * UpdateEquipmentFragment through MainActivity or asks EquipmentsListFragment to confirm a
 * service-area change first. Rows for locally created records show a delete button and an offline
 * icon. The delete button carries its row position as a tag, and its click passes the record's
 * EqinvID and that position to the fragment's DeleteEquipment.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Android.App;
using TALRIVIA.ViewModel;
using TALRIVIA.Droid.TALRIVIA.Fragments.Equipment;
using Android.OS;
using Android.Net;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    internal class EquipmentsListAdapter : RecyclerView.Adapter
    {
        List<VMEquipmentListing> equipmentList;
        Activity activity;
        RecyclerView mRecyclerViewEquipmentList;
        EquipmentsListFragment equipmentsListFragment;
        public EquipmentsListAdapter(List<VMEquipmentListing> equipmentList, EquipmentsListFragment equipmentsListFragment, Activity activity, RecyclerView mRecyclerViewEquipmentList)
        {
            this.equipmentList = equipmentList;
            this.activity = activity;
            this.equipmentsListFragment = equipmentsListFragment;
            this.mRecyclerViewEquipmentList = mRecyclerViewEquipmentList;
        }
        public override int ItemCount
        {
            get
            {
                return equipmentList.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is ItemViewHolder item))
            {
                return;
            }
            if (equipmentList != null)
            {

                item.ControlNo.Text = equipmentList[position].ControlNo != null ? equipmentList[position].ControlNo.Trim() : string.Empty;
                // Unlike the other fields, a missing asset number is shown as the text "NONE"
                // instead of being left blank.
                item.Asset.Text = equipmentList[position].AssetNo != null ? equipmentList[position].AssetNo.Trim() : "NONE";
                item.Serial.Text = equipmentList[position].SerialNo != null ? equipmentList[position].SerialNo.Trim() : string.Empty;
                item.Manufacturer.Text = equipmentList[position].Manufacturer != null ? equipmentList[position].Manufacturer.Trim() : string.Empty;
                item.EqType.Text = equipmentList[position].EqType != null ? equipmentList[position].EqType.Trim() : string.Empty;
                item.ServiceArea.Text = equipmentList[position].ServiceAreaName != null ? equipmentList[position].ServiceAreaName.Trim() : string.Empty;
                // The delete button and the offline icon both depend only on IsLocallyCreated, so
                // they appear and disappear together. Gone, unlike Invisible, also frees their
                // space in the row.
                item.BtnDelete.Visibility = equipmentList[position].IsLocallyCreated ? ViewStates.Visible : ViewStates.Gone;
                item.offline.Visibility = equipmentList[position].IsLocallyCreated ? ViewStates.Visible : ViewStates.Gone;
                // BtnDelete_Click uses the position stored here under the button's own id to find
                // the record, so it is rewritten on every bind of a recycled holder.
                item.BtnDelete.SetTag(Resource.Id.eqDelete, position);

            }
            // Unsubscribing first keeps one handler per button however often the holder is
            // rebound, so a single tap calls DeleteEquipment only once.
            item.BtnDelete.Click -= BtnDelete_Click;
            item.BtnDelete.Click += BtnDelete_Click;
        }
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // The sender is the delete button, whose tag holds the position from the last bind.
            // That value indexes equipmentList directly, so it must still match the list's current
            // order.
            int pos = (int)((View)sender).GetTag(Resource.Id.eqDelete);
            int eqinvId = this.equipmentList[pos].EqinvID;
            ((EquipmentsListFragment)this.equipmentsListFragment).DeleteEquipment(eqinvId, pos);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.row_equipment, parent, false);
            ItemViewHolder itemViewHolder = new ItemViewHolder(itemView, OnClick, activity, equipmentsListFragment);
            return itemViewHolder;
        }

        /// <summary>
        /// Called with the holder's LayoutPosition. An item in the current service area opens
        /// directly; any other area goes through the fragment's service-area change popup. A null
        /// ServiceAreaName is passed on as empty.
        /// </summary>
        void OnClick(int pos)
        {
            var serviceArea = AppCommonData.AppConstants.GetCurrentServiceAreaName();
            var itemServiceArea = equipmentList[pos].ServiceAreaName ?? string.Empty;
            // This is an exact, case-sensitive match in which only the item's name is trimmed. An
            // item area " North " matches a current area "North", but "north" does not and goes to
            // the popup. Either branch receives the untrimmed name.
            if (serviceArea.Equals(itemServiceArea.Trim()))
            {
                GetSelectedItemFromList(equipmentList[pos].EqinvID, itemServiceArea, equipmentList[pos].IsLocallyCreated);
            }
            else
                equipmentsListFragment.ChangeSericeAreaPopUP(equipmentList[pos].EqinvID, itemServiceArea, equipmentList[pos].IsLocallyCreated);
        }
        /// <summary>
        /// Passes the record's id, service area and local-creation flag in a Bundle under the keys
        /// "Fragment", "ServiceArea", "EqinvID" and "IsLocallyCreated", which the receiving
        /// fragment must read with the same keys. The activity must be a MainActivity, or the cast
        /// throws InvalidCastException. The true argument goes straight to LoadFragmentManager.
        /// </summary>
        void GetSelectedItemFromList(int eqnivID, string serviceArea, bool IsLocallyCreated)
        {
            UpdateEquipmentFragment selecteWOFragment = new UpdateEquipmentFragment();
            Bundle bundle = new Bundle();
            bundle.PutString("Fragment", AppCommonData.AppConstants.UPDATE_EQUIPMENT);
            bundle.PutString("ServiceArea", serviceArea);
            bundle.PutInt("EqinvID", eqnivID);
            bundle.PutBoolean("IsLocallyCreated", IsLocallyCreated);
            selecteWOFragment.Arguments = bundle;
            ((MainActivity)this.activity).LoadFragmentManager(selecteWOFragment, true);
        }
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            readonly Action<int> listenerNew;
            private Activity activity;
            EquipmentsListFragment eq;
            public TextView ControlNo { get; set; }

            public TextView Asset { get; set; }

            public TextView Serial { get; set; }

            public TextView Manufacturer { get; set; }

            public TextView EqType { get; set; }

            public TextView ServiceArea { get; set; }

            public Button BtnDelete { get; set; }

            public ImageView offline { get; set; }
            /// <summary>
            /// The listener is the adapter's OnClick, so the holder reports only a position and
            /// leaves every decision about what to open to the adapter.
            /// </summary>
            public ItemViewHolder(View itemView, Action<int> listener, Activity activity, EquipmentsListFragment equipmentsListFragment) : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                ControlNo = itemView.FindViewById<TextView>(Resource.Id.tv_controlno);
                Asset = itemView.FindViewById<TextView>(Resource.Id.tv_asset);
                Serial = itemView.FindViewById<TextView>(Resource.Id.tv_Serial);
                Manufacturer = itemView.FindViewById<TextView>(Resource.Id.tv_manufacturer);
                EqType = itemView.FindViewById<TextView>(Resource.Id.tv_equipmentType);
                ServiceArea = itemView.FindViewById<TextView>(Resource.Id.tv_serviceArea);
                BtnDelete = itemView.FindViewById<Button>(Resource.Id.eqDelete);
                offline = itemView.FindViewById<ImageView>(Resource.Id.imgSyncOffline);
                // The whole row view takes the tap, not a single child. LayoutPosition is read at
                // click time, so the value reflects where the row sits in the layout at that
                // moment.
                itemView.Click += ItemView_Click;
                listenerNew = listener;

                eq = equipmentsListFragment;

            }
            void ItemView_Click(object sender, EventArgs e)
            {
                listenerNew(base.LayoutPosition);
            }

        }
    }
}
