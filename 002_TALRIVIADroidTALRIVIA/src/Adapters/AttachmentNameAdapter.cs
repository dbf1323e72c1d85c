/*
 * Shows a list of EQImage attachments in a RecyclerView, one row per item, each with a name and a
 * close icon. OnCreateViewHolder inflates each row and gives the holder the OnClick callback.
 * Tapping a row passes that item and its position to the hosting fragment, which is chosen by its
 * Java class simple name. During binding, each close icon is tagged with its row position.
 * Close_Click reads that tag back, deletes a stored attachment through EquipmentManager, removes
 * the item from the list and redraws every row. The list is the caller's own object, not a copy,
 * so removals here also change the caller's list.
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
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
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
    class AttachmentNameAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The caller's list, held by reference. Close_Click removes items from it directly.
        /// </summary>
        private List<EQImage> lstAttachments;
        Activity activity;
        Fragment fragment;
        RecyclerView recyclerViewAttachments;
        public AttachmentNameAdapter(List<EQImage> lstAttachments, Activity activity, Fragment fragment, RecyclerView recyclerViewAttachments)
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
            string imagepath = string.Empty;
            string fileName = lstAttachments[position].EquipmentName;
            // The name is expected to contain a dot; with no dot, splitImgPath has one element and
            // the extension is left empty. Only the text before the first dot
            // is shown, so "pump.front.jpg" shows as "pump".
            string[] splitImgPath = fileName.Split('.');
            var imgName = splitImgPath[0];
            var imgExt = splitImgPath.Length > 1 ? splitImgPath[1] : string.Empty;
            vh.AttachmentName.Text = imgName;
            // The position is stored under a resource-id key so Close_Click can find the tapped
            // row. A recycled view gets its tag overwritten on every bind.
            vh.Close.SetTag(Resource.Id.EquipSearchComponentId, position);
            // Removing the handler before adding it keeps exactly one handler on the icon when a
            // recycled holder is bound again. Without this, one tap would run Close_Click once per
            // earlier bind.
            vh.Close.Click -= Close_Click;
            vh.Close.Click += Close_Click;
           
        }

        private void Close_Click(object sender, EventArgs e)
        {
            try
            {
                // The tag holds the position from the latest bind. NotifyDataSetChanged below
                // rebinds every row so the tags match the shortened list.
                int position = (int)(sender as ImageView).GetTag(Resource.Id.EquipSearchComponentId);
                if (lstAttachments != null)
                {
                    // A positive local id marks an attachment already saved locally, so it is also
                    // deleted through EquipmentManager. Items with an id of 0 or less exist only
                    // in memory and are just dropped from the list.
                    if (lstAttachments[position].EQImageLocalId > 0)
                    {
                        new EquipmentManager().DeleteEqAttachment(lstAttachments[position]);
                    }
                    lstAttachments.Remove(lstAttachments[position]);
                }
                NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed tag cast or an out-of-range position, is logged
                // rather than thrown out of the click handler.
                Constants.PrintErrorMessage(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches the row itself.
            var itemView = LayoutInflater.From(activity).
                        Inflate(Resource.Layout.add_equipment_attachment_name, parent, false);
            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick);

            return vh;
        }
        /// <summary>
        /// Routes a row tap to the hosting fragment. AddEquipmentFragment is matched through
        /// AppConstants.ADD_EQUIP_FRAG and UpdateEquipmentFragment through a literal name. For any
        /// other fragment class the tap does nothing.
        /// </summary>
        void OnClick(int pos)
        {
            if (fragment.Class.SimpleName == AppConstants.ADD_EQUIP_FRAG)
            {
                AddEquipmentFragment addEqFragment = (AddEquipmentFragment)fragment;

                addEqFragment.GetSelectedAttachment(lstAttachments[pos], pos);
            }
            else if (fragment.Class.SimpleName == "UpdateEquipmentFragment")
            {
                UpdateEquipmentFragment updateFragment = (UpdateEquipmentFragment)fragment;
                updateFragment.GetSelectedAttachment(lstAttachments[pos], pos);
            }

        }

        /// <summary>
        /// Holds one row's name text and close icon, and forwards taps on the whole row to the
        /// adapter's callback.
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
                // LayoutPosition is read at tap time rather than captured when the holder is
                // created, so it follows the row after recycling or removals.
                listenerNew(LayoutPosition);
            }
        }
    }
}
