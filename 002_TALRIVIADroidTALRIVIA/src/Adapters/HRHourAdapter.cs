/*
 * Fills a RecyclerView with one row per VMHoursConfiguration, showing the day's date and weekday,
 * its shift hours and its documented hours. OnCreateViewHolder inflates row_hr_hours, and
 * ItemViewHolder looks up the four TextViews once per row view. OnBindViewHolder then writes each
 * item's values into those views. It also colors the documented-hours text by comparing it with
 * the shift hours. The list is read by index on every bind, so it has to stay in step with
 * ItemCount.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.ViewModel;
using Java.Lang;
using System;
using System.Collections.Generic;
using V7Widget = Android.Support.V7.Widget;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class HRHourAdapter : V7Widget.RecyclerView.Adapter
    {
        #region FIELDS

        private Activity activity;

        private HRHoursDialogFragment hRHoursDialogFragment;

        /// <summary>
        /// Held by reference, not copied. ItemCount reads its Count on each call, so items the
        /// caller adds or removes show up only after the adapter is notified of the change.
        /// </summary>
        private List<VMHoursConfiguration> VMHoursConfiguration;

        #endregion

        #region CONSTRUCTOR

        public HRHourAdapter(List<VMHoursConfiguration> VMHoursConfiguration, Activity activity, HRHoursDialogFragment hRHoursDialogFragment)
        {
            this.VMHoursConfiguration = VMHoursConfiguration;
            this.activity = activity;
            this.hRHoursDialogFragment = hRHoursDialogFragment;
        }

        #endregion

        #region GETTERS / SETTERS

        public override int ItemCount
        {
            get
            {
                return VMHoursConfiguration.Count;
            }
        }

        #endregion

        #region METHODS

        public override void OnBindViewHolder(V7Widget.RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;
            if (vh == null) return;
            // Joins the day formatted with the shared month format, a dash and the day-of-month
            // number. For the 5th of a month, the text ends in " - 5".
            vh.date.Text = VMHoursConfiguration[position].Day.ToString(Constants.MMMM_DATE_FORMAT) + " - " + VMHoursConfiguration[position].Day.Day;
            vh.day.Text = VMHoursConfiguration[position].Day.DayOfWeek.ToString().Trim();
            vh.shift_hr.Text = VMHoursConfiguration[position].ShiftHours.ToString().Trim();

            vh.documented_hr.Text = VMHoursConfiguration[position].DocumentedHours.ToString().Trim();
            if (Convert.ToDouble(vh.documented_hr.Text) >= Convert.ToDouble(vh.shift_hr.Text))
            {
                vh.documented_hr.SetTextColor(Color.ParseColor("#008000"));
            }
            else if (Convert.ToDouble(vh.documented_hr.Text) < Convert.ToDouble(vh.shift_hr.Text))
            {
                vh.documented_hr.SetTextColor(Color.ParseColor("#ff0000"));
            }
            else
            {
                if (Convert.ToDouble(vh.documented_hr.Text.Trim()) == 0)
                {
                    vh.documented_hr.SetTextColor(Color.ParseColor("#000000"));
                }
                else
                {
                    vh.documented_hr.SetTextColor(Color.ParseColor("#000000"));
                }

            }
        }

        public override V7Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row to its parent itself.
            // The parent is still passed so the row's layout parameters are resolved against it.
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.row_hr_hours, parent, false);

            var vh = new ItemViewHolder(itemView, OnClick, activity);

            return vh;


        }
        private void OnClick(int pos)
        {
        }

        #endregion

        #region CLASSES

        public class ItemViewHolder : V7Widget.RecyclerView.ViewHolder
        {
            #region FIELDS

            private readonly Action<int> listenerNew;

            Activity activity;

            #endregion

            #region GETTERS / SETTERS

            public TextView date
            {
                get; set;
            }
            public TextView day
            {
                get; set;
            }
            public TextView shift_hr
            {
                get; set;
            }
            public TextView documented_hr
            {
                get; set;
            }
            #endregion

            #region CONSTRUCTOR

            public ItemViewHolder(View itemView, Action<int> listener, Activity activity)
               : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                // Looked up once per holder, so binding a recycled row only sets text and color.
                date = itemView.FindViewById<TextView>(Resource.Id.tv_date);
                day = itemView.FindViewById<TextView>(Resource.Id.tv_day);
                shift_hr = itemView.FindViewById<TextView>(Resource.Id.tv_shift_hrs);
                documented_hr = itemView.FindViewById<TextView>(Resource.Id.tv_doc_hr);
            }
            #endregion
        }
        #endregion

    }
}
