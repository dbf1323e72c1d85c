/*
 * Fills a RecyclerView with rows inflated from the pending_workorder_grid_row layout. Each row
 * shows the barcode number passed to the constructor. OnCreateViewHolder inflates a row and wraps
 * it in ItemViewHolder, which looks up the four text views once. OnBindViewHolder then writes text
 * into two of those views. The row count is fixed at 100 and the bound text never depends on the
 * row, so every row looks the same.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class BarcodePendingWOAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        private Activity activity;

        private int barcodedata;

        public BarcodePendingWOAdapter(int barcode, Android.App.Activity activity)
        {
            barcodedata = barcode;
            this.activity = activity;
            
        }

        public override int ItemCount
        {
            // The count does not depend on barcodedata or any list, so the RecyclerView always
            // asks for 100 rows.
            get { return 100; }
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var personViewHolder = holder as ItemViewHolder;
            // The position argument is overwritten with the holder's AdapterPosition, but neither
            // value is read afterwards, so all rows get identical text.
            position = personViewHolder.AdapterPosition;
            // The int is written as decimal text; for example, 40521 becomes "40521".
            personViewHolder.control_Value.Text = Convert.ToString(barcodedata);
            personViewHolder.workorder_Value.Text = "2233";
         }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot lets the RecyclerView add the row itself, while
            // parent is still used to resolve the row's layout parameters.
            var view = Android.Views.LayoutInflater.From(activity).
                Inflate(Resource.Layout.pending_workorder_grid_row, parent, false);
            var viewh = new ItemViewHolder(view, OnClick,activity);
            return viewh;
        }

        void OnClick(int pos)
        {
           
        }

        public class ItemViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            private readonly System.Action<int> listenerNew;
            private Activity activity;
            public TextView control { get; set; }
            public TextView control_Value { get; set; }

            public TextView workorder { get; set; }

            public TextView workorder_Value { get; set; }

            /// <summary>
            /// Looks up the label and value views once per created row, so rebinding a recycled row
            /// does not search its view tree again.
            /// </summary>
            public ItemViewHolder(View itemView, System.Action<int> listener,Activity activity) : base(itemView)
            {
               
                listenerNew = listener;
                this.activity = activity;
                control = itemView.FindViewById<TextView>(Resource.Id.control);
                control_Value = itemView.FindViewById<TextView>(Resource.Id.control_value);
                workorder = itemView.FindViewById<TextView>(Resource.Id.workorder);
                workorder_Value = itemView.FindViewById<TextView>(Resource.Id.workorder_value);
             }
        }
    }
}
