/*
 * Shows EQImage attachments in a RecyclerView for the equipment update screen, one row per item
 * with its trimmed name and a close icon. Binding stores each row's position in the close icon's
 * plain Tag. Close_Click reads that tag, removes the item from the caller's list and redraws every
 * row; it does not call any storage manager. Tapping a row passes the item and its position to
 * UpdateEquipmentFragment, but only when the hosting fragment's Java class has that simple name.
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
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Droid.TALRIVIA.Fragments.Equipment;
using TALRIVIA.Models;
using Java.IO;
using Java.Util;
using static Android.Support.V7.Widget.RecyclerView;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using FileOutputStream = Java.IO.FileOutputStream;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    class UpdateEquipmentAttachmentAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The caller's list, held by reference, so Close_Click's removals also change it for the
        /// caller.
        /// </summary>
        private List<EQImage> lstAttachments;
        Activity activity;
        Fragment fragment;
        RecyclerView recyclerViewAttachments;
        public UpdateEquipmentAttachmentAdapter(List<EQImage> lstAttachments, Activity activity, Fragment fragment, RecyclerView recyclerViewAttachments)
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
            string fileName = lstAttachments[position].EquipmentName;
            // The name is expected to contain a dot; with no dot, splitImgPath has one element and
            // the extension is left empty.
            string[] splitImgPath = fileName.Split('.');
            var imgName = splitImgPath[0];
            var imgExt = splitImgPath.Length > 1 ? splitImgPath[1] : string.Empty;
            // Only the text before the first dot is shown, trimmed. For example, "valve.front.png"
            // shows as "valve".
            vh.AttachmentName.Text = imgName.Trim();
            // The position goes into the view's general Tag rather than a keyed tag, and every
            // bind of a recycled view overwrites it.
            vh.Close.Tag = position;
            // Removing the handler before adding it keeps a single handler on the icon across
            // rebinds, so one tap removes exactly one item.
            vh.Close.Click -= Close_Click;
            vh.Close.Click += Close_Click;

        }

        private void Close_Click(object sender, EventArgs e)
        {
            // The Tag comes back as a Java object and is cast to int. It holds the position from
            // the latest bind.
            int position = (int)(sender as ImageView).Tag;

            lstAttachments.Remove(lstAttachments[position]);
            // Rebinding every row updates each close icon's tag to match the shortened list.
            NotifyDataSetChanged();

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(activity).
                        Inflate(Resource.Layout.add_equipment_attachment_name, parent, false);
            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick);

            return vh;
        }
        /// <summary>
        /// Any hosting fragment other than UpdateEquipmentFragment ignores the tap.
        /// </summary>
        void OnClick(int pos)
        {
            if (fragment.Class.SimpleName == "UpdateEquipmentFragment")
            {
                UpdateEquipmentFragment updateFragment = (UpdateEquipmentFragment)fragment;

                updateFragment.GetSelectedAttachment(lstAttachments[pos], pos);
            }

        }

        /// <summary>
        /// Holds one row's name text and close icon, and forwards taps on the whole row with its
        /// current LayoutPosition.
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
