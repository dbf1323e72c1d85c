/*
 * Supplies Department rows to an ArrayAdapter-backed list or spinner, using the same layout for
 * both the closed view and the drop-down. GetView and GetDropDownView both defer to GetCustomView.
 * That method inflates the layout only when no recycled view is offered, then writes the trimmed
 * department name. It also stores the department id in the TextView's Tag, so callers can read the
 * id back from a selected view.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALRIVIA.Models;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class DepartmentListAdapter : ArrayAdapter<Department>
    {
        List<Department> lstDepartmet;
        Context context;
        int resource;
        LayoutInflater inflater;

        public DepartmentListAdapter(Context context, int resource, List<Department> lstDepartment) : base(context, resource, lstDepartment)
        {
            this.context = context;
            lstDepartmet = lstDepartment;
            this.resource = resource;
        }

        public override View GetDropDownView(int position, View convertView,
                                  ViewGroup parent)
        {
            return GetCustomView(position, convertView, parent);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetCustomView(position, convertView, parent);
        }
        public View GetCustomView(int position, View convertView, ViewGroup parent)
        {
            // The inflater is fetched on the first call and reused for later rows.
            if (inflater == null)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            }

            if (convertView == null)
            {
                convertView = inflater.Inflate(resource, parent, false);
            }

            // A new holder is built on every call. It only looks up the TextView and is not kept
            // on the view.
            ViewHolder holder = new ViewHolder(convertView);

            // A null name shows as an empty string. The id in Tag lets callers map the shown text
            // back to a DepartmentId.
            holder.NameTxt.Text = lstDepartmet[position].DepartmentName != null ? lstDepartmet[position].DepartmentName.Trim() : string.Empty;
            holder.NameTxt.Tag = lstDepartmet[position].DepartmentId;
            return convertView;
        }
        class ViewHolder
        {
            public TextView NameTxt;
            public ViewHolder(View v)
            {
                NameTxt = v.FindViewById<TextView>(Resource.Id.TxtItemTitle);
            }
        }
    }
}
