/*
 * Shows work-order attachments as RecyclerView rows, each with the full trimmed name and a close
 * icon, reusing the equipment attachment row layout. Binding tags each close icon with its
 * position under a resource-id key. Close_Click reads that tag and deletes attachments with a
 * positive local id through WorkOrderManager. It then removes the item from the caller's list and
 * redraws every row, logging any exception. Row taps reach an empty OnClick.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Models;
using Java.IO;
using Java.Util;
using static Android.Support.V7.Widget.RecyclerView;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using FileOutputStream = Java.IO.FileOutputStream;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    class WOAttachmentAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The caller's list, held by reference, so removals here also change the caller's list.
        /// </summary>
        private List<WOAttachment> lstAttachments;
        Activity activity;
        Fragment fragment;
        RecyclerView recyclerViewAttachments;
        public WOAttachmentAdapter(List<WOAttachment> lstAttachments, Activity activity, Fragment fragment, RecyclerView recyclerViewAttachments)
        {
            this.lstAttachments = lstAttachments;
            this.activity = activity;
            this.fragment = fragment;
            this.recyclerViewAttachments = recyclerViewAttachments;
        }

        public override int ItemCount
        {
            get { return lstAttachments.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;
            if (vh == null)
            {
                return;
            }
            // The whole name, extension included, is shown. A null name shows as an empty string.
            vh.AttachmentName.Text = lstAttachments[position].AttachmentName != null ? lstAttachments[position].AttachmentName.Trim() : string.Empty;
            vh.Close.SetTag(Resource.Id.EquipSearchComponentId, position);
            // Removing the handler before adding it keeps a single handler on a recycled icon, so
            // one tap removes one item.
            vh.Close.Click -= Close_Click;
            vh.Close.Click += Close_Click;

        }

        private void Close_Click(object sender, EventArgs e)
        {
            try
            {
                int position = (int)(sender as ImageView).GetTag(Resource.Id.EquipSearchComponentId);
                // A positive local id means the attachment was saved locally and must also be
                // deleted through WorkOrderManager. Items with an id of 0 or less exist only in
                // memory and are just removed from the list.
                if (lstAttachments[position].WOAttachmentLocalId > 0)
                {
                    new WorkOrderManager().DeleteWOAttachment(lstAttachments[position]);
                }
                lstAttachments.Remove(lstAttachments[position]);
                // Rebinding every row updates the close icons' position tags to match the
                // shortened list.
                NotifyDataSetChanged();
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a failed cast or an out-of-range position, is logged
                // instead of escaping the click handler.
                Constants.PrintErrorMessage(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(activity).
                        Inflate(Resource.Layout.add_equipment_attachment_name, parent, false);
            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick);

            return vh;
        }
        /// <summary>
        /// Row taps have no effect. The holder calls this with the tapped row's LayoutPosition.
        /// </summary>
        void OnClick(int pos)
        {
        }

        /// <summary>
        /// Holds one row's name text and close icon, and forwards taps on the whole row to the
        /// adapter's empty callback.
        /// </summary>
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView AttachmentName { get; private set; }
            public ImageView Close { get; private set; }

            private readonly Action<int> listenerNew;
            public ItemViewHolder(View itemView, Action<int> listener) : base(itemView)
            {
                AttachmentName = itemView.FindViewById<TextView>(Resource.Id.AttachName);
                Close = itemView.FindViewById<ImageView>(Resource.Id.imgClose);
                itemView.Click += ItemView_Click;
                listenerNew = listener;

            }
            private void ItemView_Click(object sender, EventArgs e)
            {
                listenerNew(LayoutPosition);
            }
        }
    }
}
