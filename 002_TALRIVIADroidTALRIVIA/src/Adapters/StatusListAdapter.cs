/*
 * Works like the priority adapter but for WOStatus. Each row shows the trimmed StatusName, or
 * empty text when it is null, and the view's Tag holds WOStatusId. GetView and GetDropDownView
 * both go through GetCustomView.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALRIVIA.Models;
using System;
using System.Collections.Generic;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    internal class StatusListAdapter : ArrayAdapter<WOStatus>
    {
        private List<WOStatus> lstStatus;
        private Context context;
        /// <summary>
        /// The row layout is searched for txt_priority, so the status layout needs a TextView with
        /// that id.
        /// </summary>
        int resource;
        private LayoutInflater inflater;
        public StatusListAdapter(Context context, int resource, List<WOStatus> lstStatus)
            : base(context, resource, lstStatus)
        {
            this.context = context;
            this.lstStatus = lstStatus;
            this.resource = resource;
        }
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetCustomView(position, convertView, parent);
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetCustomView(position, convertView, parent);
        }
        public View GetCustomView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder vh;
            if (inflater == null)
            {
                // Looked up once, then kept in the field for later rows.
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            }
            if (convertView == null)
            {
                convertView = inflater.Inflate(resource, parent, false);
            }
            vh = new ViewHolder(convertView);
            vh.NameTxt.Text = (lstStatus[position].StatusName != null ? lstStatus[position].StatusName.Trim() : string.Empty);
            // Lets a handler for the selected view read the status id directly.
            vh.NameTxt.Tag = lstStatus[position].WOStatusId;
            return convertView;
        }
        private class ViewHolder
        {
            public TextView NameTxt;
            public ViewHolder(View v)
            {
                NameTxt = v.FindViewById<TextView>(Resource.Id.txt_priority);
            }
        }
    }
}
