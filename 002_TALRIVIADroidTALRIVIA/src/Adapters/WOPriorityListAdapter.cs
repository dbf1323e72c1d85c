/*
 * Lists work-order priorities as editable rows: each row shows a priority's name, a color swatch
 * and three numeric fields for escalation (EstimateTime), response and completion (CloseTime)
 * times. Every view holder gets its own three TextWatchers. All of them hold the same priority
 * list and write typed values straight back into it, so the list itself is the edited result.
 * Because holders are recycled, binding first tells each watcher the row's current position and
 * only then sets the field text. A row click stores its position in selectedPosition.
 */
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Models;
using Java.Lang;
using System;
using System.Collections.Generic;
using V7Widget = Android.Support.V7.Widget;
using WidgetText = Android.Text;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    public class WOPriorityListAdapter : V7Widget.RecyclerView.Adapter
    {
        #region FIELDS
        /// <summary>
        /// Shared by reference with every watcher, so edits land in the caller's objects without
        /// any separate save step.
        /// </summary>
        private List<WOPriority> lstPriority;
        private Activity activity;
        private SettingsFragment settingsFragment;
        private V7Widget.RecyclerView rlWOPriorities;
        private int selectedPosition = 0;
        private List<Campus> lstcampus;
        private LocationDialogFragment locationDialogFragment;

        #endregion

        #region GETTERS / SETTERS

        public override int ItemCount
        {
            get
            {
                return lstPriority.Count;
            }
        }

        #endregion

        #region CONSTRUCTOR
        public WOPriorityListAdapter(List<WOPriority> lstPriority, Activity activity, SettingsFragment settingsFragment, V7Widget.RecyclerView rlWOPriorities)
        {
            this.lstPriority = lstPriority;
            this.activity = activity;
            this.settingsFragment = settingsFragment;
            this.rlWOPriorities = rlWOPriorities;
        }

        public WOPriorityListAdapter(List<Campus> lstcampus, Activity activity, LocationDialogFragment locationDialogFragment, V7Widget.RecyclerView rlWOPriorities)
        {
            this.lstcampus = lstcampus;
            this.activity = activity;
            this.locationDialogFragment = locationDialogFragment;
            this.rlWOPriorities = rlWOPriorities;
        }


        #endregion

        #region METHODS

        public override void OnBindViewHolder(V7Widget.RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;

            if (vh == null)
                return;
            vh.PriorityName.Text = lstPriority[position].PriorityName == null ? string.Empty : lstPriority[position].PriorityName.Trim();
            // Positions are updated before any Text is set, because assigning Text fires
            // OnTextChanged. Otherwise a recycled holder's watchers would still point at the row
            // they showed before and would write this item's values into that other item. With the
            // position current, the write-back stores the same value it was read from: 2.5 becomes
            // "2.5" and parses back to 2.5.
            vh.textChnageListener.updatePosition(vh.AdapterPosition);
            vh.ResponseTextChangeListener.updatePosition(vh.AdapterPosition);
            vh.CompletionTextChangeListener.updatePosition(vh.AdapterPosition);
            vh.EscalationTime.Text = lstPriority[vh.AdapterPosition].EstimateTime.ToString().Trim();
            vh.ResponseTime.Text = lstPriority[position].ResponseTime.ToString().Trim();
            vh.CompletionTime.Text = lstPriority[position].CloseTime.ToString().Trim();
            vh.EscalationTime.Tag = position;
            vh.ResponseTime.Tag = position;
            vh.CompletionTime.Tag = position;

            // A null or empty code falls to the white default. Any other code is trimmed and
            // upper-cased before parsing, so " #ff8800 " becomes "#FF8800".
            var colorCode = lstPriority[position].ColorCode;
            if (!string.IsNullOrEmpty(colorCode))
            {
                try
                {
                    vh.ColorIndicator.SetBackgroundColor(Color.ParseColor(colorCode.Trim().ToUpper()));
                }
                catch (System.Exception ex)
                {
                    // Color.ParseColor throws on a code it cannot read. The error is logged and
                    // the swatch falls back to white, so one bad code does not stop the row from
                    // binding.
                    Constants.PrintErrorMessage(ex);
                    vh.ColorIndicator.SetBackgroundColor(Color.ParseColor("#FFFFFF"));//Default
                }
            }
            else
            {
                vh.ColorIndicator.SetBackgroundColor(Color.ParseColor("#FFFFFF"));//Default                                                                
            }
        }

        public override V7Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(activity).Inflate(Resource.Layout.row_priority_settings, parent, false);
            // Each holder gets new watcher instances, all sharing lstPriority. They are attached
            // once in the holder constructor, so rebinding a recycled row changes only their
            // position and never stacks another listener on the same field.
            var vh = new ItemViewHolder(itemView, OnClickItem, new TextWatcherImplementor(lstPriority), new ResponseTimeTextWatcher(lstPriority), new CompletionTimeTextWatcher(lstPriority));
            // Applied once per holder, the same DecimalFilter(5, 3) restricts input in all three
            // time fields. Text it lets through is still written back only if it parses as a
            // decimal.
            vh.ResponseTime.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });
            vh.EscalationTime.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });
            vh.CompletionTime.SetFilters(new IInputFilter[] { new DecimalFilter(5, 3) });
            return vh;
        }

        /// <summary>
        /// Receives LayoutPosition from ItemView_Click.
        /// </summary>
        private void OnClickItem(int position)
        {
            selectedPosition = position;
        }

        /// <summary>
        /// Writes the escalation field into EstimateTime of the item at position. It derives from
        /// Java.Lang.Object so it can be handed to Android's AddTextChangedListener as a Java
        /// ITextWatcher.
        /// </summary>
        public class TextWatcherImplementor : Java.Lang.Object, ITextWatcher, INoCopySpan
        {
            List<WOPriority> lstPriority;
            private int position;
            /// <summary>
            /// Called on each bind before text is set. Until the first call, position stays 0, so
            /// any earlier event would write to the first item.
            /// </summary>
            public void updatePosition(int position)
            {
                this.position = position;
            }
            public TextWatcherImplementor(List<WOPriority> lstPriority)
            {
                this.lstPriority = lstPriority;
            }
            public void AfterTextChanged(IEditable s)
            {
            }

            public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
            {
            }

            public void OnTextChanged(ICharSequence s, int start, int before, int count)
            {
                // Empty text is skipped, so clearing the field keeps the last value rather than
                // setting zero. Text that cannot be parsed in the current culture, such as a lone
                // ".", is skipped as well.
                if (s != null && s.ToString() != string.Empty && decimal.TryParse(s.ToString(), out decimal value))
                {
                    lstPriority[position].EstimateTime = value;
                }
            }
        }

        /// <summary>
        /// Same pattern for the response field, writing ResponseTime. Empty or unparseable text is
        /// skipped and leaves the previous value in place.
        /// </summary>
        public class ResponseTimeTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
        {
            List<WOPriority> lstPriority;
            private int position;
            public void updatePosition(int position)
            {
                this.position = position;
            }
            public ResponseTimeTextWatcher(List<WOPriority> lstPriority)
            {
                this.lstPriority = lstPriority;
            }
            public void AfterTextChanged(IEditable s)
            {
            }

            public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
            {
            }

            public void OnTextChanged(ICharSequence s, int start, int before, int count)
            {
                if (s != null && s.ToString() != string.Empty && decimal.TryParse(s.ToString(), out decimal value))
                {
                    lstPriority[position].ResponseTime = value;
                }
            }
        }

        /// <summary>
        /// Same pattern for the completion field, which writes CloseTime.
        /// </summary>
        public class CompletionTimeTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
        {
            List<WOPriority> lstPriority;
            private int position;
            public void updatePosition(int position)
            {
                this.position = position;
            }
            public CompletionTimeTextWatcher(List<WOPriority> lstPriority)
            {
                this.lstPriority = lstPriority;
            }
            public void AfterTextChanged(IEditable s)
            {
            }

            public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
            {
            }

            public void OnTextChanged(ICharSequence s, int start, int before, int count)
            {
                if (s != null && s.ToString() != string.Empty && decimal.TryParse(s.ToString(), out decimal value))
                {
                    lstPriority[position].CloseTime = value;
                }
            }
        }
        #endregion

        #region CLASSES

        public class ItemViewHolder : V7Widget.RecyclerView.ViewHolder
        {
            public TextWatcherImplementor textChnageListener;
            public ResponseTimeTextWatcher ResponseTextChangeListener;
            public CompletionTimeTextWatcher CompletionTextChangeListener;
            private readonly Action<int> listenerClick;

            public EditText EscalationTime { get; private set; }
            public EditText CompletionTime { get; private set; }
            public EditText ResponseTime { get; private set; }
            public TextView PriorityName { get; private set; }
            public RelativeLayout ColorIndicator { get; private set; }

            /// <summary>
            /// Called only from OnCreateViewHolder. The watchers passed in are attached here
            /// exactly once for the holder's whole life, and the adapter later only moves their
            /// position.
            /// </summary>
            public ItemViewHolder(View itemView, Action<int> listener, TextWatcherImplementor textWatcherImplementor, ResponseTimeTextWatcher responseTextChangeListener, CompletionTimeTextWatcher completionTextChangeListener)
                : base(itemView)
            {
                EscalationTime = itemView.FindViewById<EditText>(Resource.Id.priority_escalate_time);
                CompletionTime = itemView.FindViewById<EditText>(Resource.Id.priority_complete_time);
                ResponseTime = itemView.FindViewById<EditText>(Resource.Id.priority_response_time);
                PriorityName = itemView.FindViewById<TextView>(Resource.Id.priority_name);
                ColorIndicator = itemView.FindViewById<RelativeLayout>(Resource.Id.color_indicator);
                this.listenerClick = listener;
                this.textChnageListener = textWatcherImplementor;
                this.ResponseTextChangeListener = responseTextChangeListener;
                this.CompletionTextChangeListener = completionTextChangeListener;
                EscalationTime.AddTextChangedListener(textChnageListener);
                ResponseTime.AddTextChangedListener(ResponseTextChangeListener);
                CompletionTime.AddTextChangedListener(CompletionTextChangeListener);
                itemView.Click += ItemView_Click;
            }

            /// <summary>
            /// Reports LayoutPosition, the row's position as currently laid out, to the adapter's
            /// click callback.
            /// </summary>
            void ItemView_Click(object sender, EventArgs e)
            {
                listenerClick(LayoutPosition);
            }
        }
        #endregion
    }
}
