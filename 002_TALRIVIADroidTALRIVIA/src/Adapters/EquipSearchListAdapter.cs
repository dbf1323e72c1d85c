/*
 * Lists equipment search results in a RecyclerView, showing each row's control number, serial
 * number, model and type. The constructor keeps the caller's list as equipmentListOriginal and
 * builds equipments from it: a list of new VMEquipment objects with the listed properties copied
 * one by one. Binding, ItemCount and clicks all use that copy. Tapping a row sends the copied
 * item, plus the fragment string given at construction, to
 * AddEquipmentSearchFragment.GetSelectedItemFromList. Because the copies are separate objects,
 * setting properties on a selected item does not change the originals. The copy is made only in
 * the constructor, so later changes to equipmentListOriginal are not picked up by this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using static Android.Support.V7.Widget.RecyclerView;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class EquipSearchListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Public, so other code can read or replace the displayed list. ItemCount, binding and
        /// OnClick read only this list.
        /// </summary>
        public List<VMEquipment> equipments;
        /// <summary>
        /// The list passed to the constructor, kept as given and used here only as the source of
        /// the copy.
        /// </summary>
        public List<VMEquipment> equipmentListOriginal;
        private AddEquipmentSearchFragment addEquipmentSearchFragment;
        private Activity activity;
        RecyclerView recyclerViewEqList;
        /// <summary>
        /// Ends as Count - 1 after the copy, for example 4 for five items. For an empty list it
        /// keeps its default of 0.
        /// </summary>
        private int lastVisibleItem;
        string eqipment;
        string fragment;
        public EquipSearchListAdapter(
            List<VMEquipment> equipmentList,
            AddEquipmentSearchFragment addEquipmentSearchFragment,
            Activity activity,
            RecyclerView recyclerViewEqList,
            string fragment)
        {
            this.equipmentListOriginal = equipmentList;
            this.addEquipmentSearchFragment = addEquipmentSearchFragment;
            this.activity = activity;
            this.recyclerViewEqList = recyclerViewEqList;
            this.fragment = fragment;
            // HasFixedSize tells the RecyclerView that item changes do not change its own size, so
            // it can skip a full relayout on updates.
            recyclerViewEqList.HasFixedSize = true;

            // The copy must exist before the RecyclerView asks for ItemCount, which reads
            // equipments.
            LoadItemsInitially();
        }

        private void LoadItemsInitially()
        {
            equipments = new List<VMEquipment>();
            // Each original element becomes a new VMEquipment with the properties listed below
            // copied. Any property not listed keeps its default value in the copy.
            for (int i = 0; i < equipmentListOriginal.Count; i++)
            {
                if (i < equipmentListOriginal.Count)
                {
                    VMEquipment item = new VMEquipment()
                    {
                        AssignEnggId = equipmentListOriginal[i].AssignEnggId,
                        AssignEnggValue = equipmentListOriginal[i].AssignEnggValue,
                        ControlId = equipmentListOriginal[i].ControlId,
                        DepartmentId = equipmentListOriginal[i].DepartmentId,
                        DepartmentValue = equipmentListOriginal[i].DepartmentValue,
                        DeviceIncludsionValue = equipmentListOriginal[i].DeviceIncludsionValue,
                        DeviceInclusionId = equipmentListOriginal[i].DeviceInclusionId,
                        EQInvLocalId = equipmentListOriginal[i].EQInvLocalId,
                        EQTypeId = equipmentListOriginal[i].EQTypeId,
                        EQTypeValue = equipmentListOriginal[i].EQTypeValue,
                        EquipmentText = equipmentListOriginal[i].EquipmentText,
                        EstHours = equipmentListOriginal[i].EstHours,
                        GS1_UDI = equipmentListOriginal[i].GS1_UDI,
                        LocationId = equipmentListOriginal[i].LocationId,
                        LocationValue = equipmentListOriginal[i].LocationValue,
                        ManufacturerId = equipmentListOriginal[i].ManufacturerId,
                        ManufacturerValue = equipmentListOriginal[i].ManufacturerValue,
                        ModelId = equipmentListOriginal[i].ModelId,
                        ModelValue = equipmentListOriginal[i].ModelValue,
                        OwnershipValue = equipmentListOriginal[i].OwnershipValue,
                        POId = equipmentListOriginal[i].POId,
                        POValue = equipmentListOriginal[i].POValue,
                        PurchaseDate = equipmentListOriginal[i].PurchaseDate,
                        PurchaseCost = equipmentListOriginal[i].PurchaseCost,
                        EquipmentRevision = equipmentListOriginal[i].EquipmentRevision,
                        ScheduledDate = equipmentListOriginal[i].ScheduledDate,
                        ServiceStartDate = equipmentListOriginal[i].ServiceStartDate,
                        ServiceExpDate = equipmentListOriginal[i].ServiceExpDate,
                        SerialId = equipmentListOriginal[i].SerialId,
                        SupplierId = equipmentListOriginal[i].SupplierId,
                        SupplierValue = equipmentListOriginal[i].SupplierValue,
                        WarrantyDate = equipmentListOriginal[i].WarrantyDate,
                        WorkOrderNotes = equipmentListOriginal[i].WorkOrderNotes,
                        SchedBy = equipmentListOriginal[i].SchedBy,
                        ModelName = equipmentListOriginal[i].ModelName,
                        EQInvId = equipmentListOriginal[i].EQInvId
                    };
                    equipments.Add(item);
                }
                lastVisibleItem = i;
            }
        }

        public override int ItemCount
        {
            get { return equipments.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;
            if (vh == null)
            {
                return;
            }
            // ControlId and SerialId are turned into text with ToString before trimming. A null
            // value in any of the four fields shows as an empty string.
            vh.ControlNo.Text = equipments[position].ControlId != null ? equipments[position].ControlId.ToString().Trim() : string.Empty;
            vh.SerialNo.Text = equipments[position].SerialId != null ? equipments[position].SerialId.ToString().Trim() : string.Empty;
            vh.Model.Text = equipments[position].ModelValue != null ? equipments[position].ModelValue.Trim() : string.Empty;
            vh.EqType.Text = equipments[position].EQTypeValue != null ? equipments[position].EQTypeValue.Trim() : string.Empty;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Setup your layout here
            var itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.listview_equip_search, parent, false);

            var vh = new ItemViewHolder(itemView, OnClick);
            return vh;
        }
        /// <summary>
        /// Hands over the copied item at the tapped position, not the original object, together
        /// with the fragment string fixed at construction.
        /// </summary>
        void OnClick(int pos)
        {
            addEquipmentSearchFragment.GetSelectedItemFromList(equipments[pos], fragment);
        }

        /// <summary>
        /// Holds the four text fields of one row and forwards taps on the whole row to the
        /// adapter's callback.
        /// </summary>
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView ControlNo { get; private set; }
            public TextView SerialNo { get; private set; }
            public TextView EqType { get; private set; }
            public TextView Model { get; private set; }
            
            private readonly Action<int> listenerNew;

            public ItemViewHolder(View itemView, Action<int> listener) : base(itemView)
            {
                ControlNo = itemView.FindViewById<TextView>(Resource.Id.ControlNo);
                SerialNo = itemView.FindViewById<TextView>(Resource.Id.SerialNo);
                EqType = itemView.FindViewById<TextView>(Resource.Id.EqType);
                Model = itemView.FindViewById<TextView>(Resource.Id.Model);
                
                listenerNew = listener;
                itemView.Click += ItemView_Click;
            }

            private void ItemView_Click(object sender, EventArgs e)
            {
                // LayoutPosition is read at tap time, so it matches the row's current place in the
                // list.
                listenerNew(LayoutPosition);
            }
        }
    }
}
