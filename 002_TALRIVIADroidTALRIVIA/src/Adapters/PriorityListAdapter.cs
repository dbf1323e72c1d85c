/*
 * Feeds WOPriority items into a spinner-style list, showing each priority's trimmed name and
 * keeping its WOPriorityId in the text view's Tag. The closed view and the drop-down rows both
 * come from GetCustomView, so they look the same.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALRIVIA.Models;
using System;
using System.Collections.Generic;
using Android.App;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class PriorityListAdapter : ArrayAdapter<WOPriority>
    {
        private List<WOPriority> lstPriority;
        private Context context;
        /// <summary>
        /// This layout id is inflated for every row and must contain a TextView with id
        /// txt_priority.
        /// </summary>
        int resource;
        private LayoutInflater inflater;
        public PriorityListAdapter(Context context, int resource, List<WOPriority> lstPriority)
            : base(context, resource, lstPriority)
        {
            this.context = context;
            this.lstPriority = lstPriority;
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
            // The inflater is fetched from the context on first use and reused afterwards.
            if (inflater == null)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            }
            // A recycled convertView is reused as is; only new rows are inflated.
            if (convertView == null)
            {
                convertView = inflater.Inflate(resource, parent, false);
            }
            // A new holder is built on every call, so the txt_priority lookup runs each time.
            vh = new ViewHolder(convertView);
            vh.NameTxt.Text = (lstPriority[position].PriorityName != null ? lstPriority[position].PriorityName.Trim() : string.Empty);
            // The priority id rides on the view, so code reading the selected view can get the id
            // without going back to the list.
            vh.NameTxt.Tag = lstPriority[position].WOPriorityId;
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
