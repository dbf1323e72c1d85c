/*
 * Shows DeclineReason items in a spinner-style control, using one custom row layout for both the
 * closed view and the drop-down list. GetView and GetDropDownView both route to GetCustomView.
 * That method gets a LayoutInflater lazily and reuses the recycled row when Android supplies one.
 * It then writes the trimmed reason text into the row and stores the reason id as the text view's
 * tag.
 */
namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    using System;
    using System.Collections.Generic;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.Models;

    public class DeclineReasonListAdapter : ArrayAdapter<DeclineReason>
    {
        Context context;
        List<DeclineReason> lstDeclineReason;
        int resource;
        private LayoutInflater inflater;

        public DeclineReasonListAdapter(Context context, int resource, List<DeclineReason> lstDeclineReason) :
            base(context, resource, lstDeclineReason)
        {
            this.context = context;
            this.lstDeclineReason = lstDeclineReason;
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
            // The inflater is fetched from the context on first use and cached for every later
            // row.
            if (inflater == null)
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // A recycled convertView is reused as is, and only a null one triggers inflation of
            // the resource layout.
            if (convertView == null)
                convertView = inflater.Inflate(resource, parent, false);
            var viewHolder = new ViewHolder(convertView);
            // A null description shows as empty text instead of throwing; for example, "  Late
            // arrival " shows as "Late arrival".
            viewHolder.NameTxt.Text = (lstDeclineReason[position].ReasonDescription != null) ? lstDeclineReason[position].ReasonDescription.Trim() : string.Empty;
            // The reason id travels with the row as its tag, so whoever reads the selected view
            // can recover the id without indexing the list.
            viewHolder.NameTxt.Tag = lstDeclineReason[position].ReasonId;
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
