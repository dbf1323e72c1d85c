/*
 * Shows Areas items in a spinner-style control, with one custom row layout for both the closed
 * view and the drop-down list. GetView and GetDropDownView both delegate to GetCustomView. That
 * method caches a LayoutInflater, reuses a recycled row when one is given, and fills the row's
 * text view with the trimmed area name. The area id is stored as that view's tag.
 */
namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    using System;
    using System.Collections.Generic;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.Models;

    public class ServiceAreaListAdapter : ArrayAdapter<Areas>
    {
        private List<Areas> lstAreas;
        private Context context;
        private int resource;
        LayoutInflater inflater;

        public ServiceAreaListAdapter(Context context, int resource, List<Areas> lstAreas) :
            base(context, resource, lstAreas)
        {
            this.context = context;
            this.lstAreas = lstAreas;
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
            // The inflater is requested from the context once and reused for every later row.
            if (inflater == null)
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Only a null convertView is inflated; a recycled one is refilled in place.
            if (convertView == null)
                convertView = inflater.Inflate(resource, parent, false);
            var viewHolder = new ViewHolder(convertView);
            // A null name shows as empty text; for example, " North Zone " shows as "North Zone".
            viewHolder.NameTxt.Text = (lstAreas[position].AreaName != null) ? lstAreas[position].AreaName.Trim() : string.Empty;
            // The area id rides on the view as its tag, so a selected view can yield its id
            // without a list lookup.
            viewHolder.NameTxt.Tag = lstAreas[position].Id;
            return convertView;
        }

        private class ViewHolder
        {
            public TextView NameTxt;

            public ViewHolder(View v)
            {
                this.NameTxt = v.FindViewById<TextView>(Resource.Id.txtDropdownView);
            }
        }
    }
}
