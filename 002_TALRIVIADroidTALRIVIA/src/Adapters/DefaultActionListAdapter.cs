/*
 * Shows each DEFText item as a row holding its trimmed TextName, and turns a tap on that title
 * into a call to DefaultActionTextFragment.SetDescription. During binding, the row's list position
 * is stored as a tag on the title view. The click handler reads that tag back, so it can find the
 * item without a reference to the holder. The fragment string given to the constructor is passed
 * unchanged with every description.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using TALRIVIA.Models;
using Android.App;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using Android.Net;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class DefaultActionListAdapter : RecyclerView.Adapter
    {
        Activity activity;
        List<DEFText> listForDefaultAction;
        DefaultActionTextFragment defaultActionTextFragment;
        string action;
        string fragment;
        public DefaultActionListAdapter(List<DEFText> listForDefaultAction, Activity activity, DefaultActionTextFragment defaultActionTextFragment, string action, string fragment)
        {
            this.listForDefaultAction = listForDefaultAction;
            this.activity = activity;
            this.defaultActionTextFragment = defaultActionTextFragment;
            this.action = action;
            this.fragment = fragment;
        }
        public override int ItemCount
        {
            get
            {
                return listForDefaultAction.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is ItemViewHolder item))
            {
                return;
            }

            // TextName must not be null, because Trim is called on it directly.
            item.Title.Text = listForDefaultAction[position].TextName.Trim();

            // The tag key is the title view's own id, and Title_Click reads the same key. The
            // position is rewritten on every bind, so a recycled view always points at the item it
            // currently shows.
            item.Title.SetTag(Resource.Id.tv_Title, position);
            // Removing before adding leaves exactly one handler on a recycled view. Without it,
            // each rebind would add another subscription and one tap would call SetDescription
            // several times.
            item.Title.Click -= Title_Click;
            item.Title.Click += Title_Click;
        }
        private void Title_Click(object sender, EventArgs e)
        {
            int pos = (int)((TextView)sender).GetTag(Resource.Id.tv_Title);
            // A null Paragraph is sent as an empty string, so SetDescription never receives null
            // from this adapter.
            var astr = listForDefaultAction[pos].Paragraph != null ? listForDefaultAction[pos].Paragraph.Trim() : string.Empty;
            defaultActionTextFragment.SetDescription(astr, fragment);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.row_string_view, parent, false);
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
            public TextView Title { get; set; }


            public ItemViewHolder(View itemView, Action<int> listener, Activity activity) : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                Title = itemView.FindViewById<TextView>(Resource.Id.tv_Title);
            }
        }
    }
}
