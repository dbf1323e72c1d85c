/*
 * Backs a multi-select list for DropdownSelectionDialogFragment, where tapping a row flips its
 * isSelect flag and redraws the list. The constructor points mSelectionList, mCurrentList and
 * mOriginalList at the caller's list and clears the static lazyloading flag declared on
 * SingleSelectionAdapter. When isOrientationChange is true, LoadInitialItems rebuilds
 * mSelectionList as copies of at most the first 500 items. It then reapplies earlier selections
 * from tempSelected by matching Id. Binding colours selected rows, and AddToList swaps in a whole
 * new list.
 */
namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    using Android.Content;
    using Android.Runtime;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using static Android.Support.V7.Widget.RecyclerView;

    public class MultiSelectionAdapter :Android.Support.V7.Widget.RecyclerView.Adapter
    {
        readonly int VIEW_ITEM = 1;
        private Context mContext;
        public JavaList<KeyValData> mSelectionList;
        public JavaList<KeyValData> tempColorSelectionList;
        public JavaList<KeyValData> tempSelectionList;
        public JavaList<KeyValData> mCurrentList;
        public JavaList<KeyValData> mOriginalList;
        List<int> lstSelectedTesterControl = new List<int>();
       
        /// <summary>
        /// VIEW_PROG is never assigned, so it is 0, the same value as the unassigned
        /// VIEW_TYPE_LOADING; null entries therefore bind as loading rows.
        /// </summary>
        int maxDisplayCount = 500, VIEW_PROG;
        private DropdownSelectionDialogFragment dialogFrag;
        int VIEW_TYPE_ITEM = 1;

        int offset;
        private int VIEW_TYPE_LOADING;

        public MultiSelectionAdapter(JavaList<KeyValData> selectionList, Context context, DropdownSelectionDialogFragment dialogFragment, string selection,
            RecyclerView recycler,bool isOrientationChange,JavaList<KeyValData> tempSelected)
        {
            mContext = context;
            mSelectionList = selectionList;
            mCurrentList = selectionList;
            // All three fields reference one list object, so flag changes made through
            // mSelectionList are seen through the others until it is replaced.
            mOriginalList = selectionList;
            this.dialogFrag = dialogFragment;
            this.recycler = recycler;
            this.tempSelected = tempSelected;
            this.isOrientationChange = isOrientationChange;
            // This static flag is shared with SingleSelectionAdapter, so creating this adapter
            // resets it for both.
            SingleSelectionAdapter.lazyloading = false;
            // Runs last because LoadInitialItems reads isOrientationChange, tempSelected and
            // mCurrentList, which must already be set.
            LoadInitialItems();
        }
        private bool isOrientationChange;
        private JavaList<KeyValData> tempSelected;

        private void LoadInitialItems()
        {
            // Without an orientation change, the caller's list is shown as given, with its own
            // isSelect values and no 500-item cap.
            if (isOrientationChange)
            {
                mSelectionList = new JavaList<KeyValData>();
                tempColorSelectionList = new JavaList<KeyValData>();
                // The loop always runs 500 times, and indexes past the source count add nothing. A
                // 120-item list yields 120 copies and a 900-item list yields the first 500. In
                // both cases offset ends at 499.
                for (int i = 0; i < this.maxDisplayCount; i++)
                {
                    if (i < mCurrentList.Count)
                    {
                        // The copies carry only Id and Value, so isSelect starts at 0 and only the
                        // restore step below can set it.
                        KeyValData keyValData = new KeyValData()
                        {
                            Id = mCurrentList[i].Id,
                            Value = mCurrentList[i].Value
                        };
                        mSelectionList.Add(keyValData);
                    }
                    offset = i;
                }
                // Each saved item with isSelect 1 marks every copy with the same Id, while saved
                // items with 0 clear nothing. The nested loops make saved-count times copy-count
                // comparisons.
                if (tempSelected != null)
                {
                    foreach (KeyValData item in tempSelected)
                    {
                        foreach (KeyValData data in mSelectionList)
                        {
                            if (item.Id == data.Id)
                            {
                                if (item.isSelect == 1)
                                {
                                    data.isSelect = 1;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override int GetItemViewType(int position)
        {
            // Null entries act as placeholders and get type 0, and any real entry gets type 1.
            if (mSelectionList[position] == null)
            {
                return VIEW_PROG;
            }
            return VIEW_ITEM;
        }

        /// <summary>
        /// Clears the static flag that lives on SingleSelectionAdapter, not a field of this
        /// adapter.
        /// </summary>
        public void SetLoaded()
        {
            SingleSelectionAdapter.lazyloading = false;
        }

        public override int ItemCount
        {
            get { return mSelectionList.Count; }
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            // Type 1 inflates an option row, type 0 inflates a progress row, and any other type
            // returns null.
            if (viewType == VIEW_TYPE_ITEM)
            {
                var view = LayoutInflater.From(mContext).
                   Inflate(Resource.Layout.filer_options_grid_row, parent, false);
                var viewh = new ItemViewHolder(view);

                return viewh;
            }
            else if (viewType == VIEW_TYPE_LOADING)
            {
                var view = LayoutInflater.From(mContext).
                             Inflate(Resource.Layout.progress_item, parent, false);
                var viewh = new LoadingViewHolder(view);
                return viewh;
            }
            return null;
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // The type is recomputed from the data rather than read from the holder, so the as
            // casts guard against a holder of the other kind.
            int viewtype = GetItemViewType(position);
            if (viewtype == VIEW_TYPE_LOADING)
            {
                var _personHolder = holder as LoadingViewHolder;
                if (_personHolder == null)
                    return;
                LoadingViewHolder loadingviewholder = (LoadingViewHolder)holder;
            }
            else if (viewtype == VIEW_TYPE_ITEM)
            {
                var _personHolder = holder as ItemViewHolder;
                if (_personHolder == null)
                    return;


                ItemViewHolder personViewHolder = (ItemViewHolder)_personHolder;


                // Reads the item at the holder's AdapterPosition rather than at the position
                // argument.
                personViewHolder.Caption.Text = (mSelectionList[holder.AdapterPosition].Value);
                personViewHolder.Id.Text = (mSelectionList[holder.AdapterPosition].Id).ToString();
                if (mSelectionList[holder.AdapterPosition].isSelect == 1)
                {
                    if (tempSelectionList == null)
                        tempSelectionList = new JavaList<KeyValData>();

                    // Each bind of a selected row passes tempSelectionList to the dialog, creating
                    // the list empty if it does not exist yet.
                    dialogFrag.ShowColorList(tempSelectionList);
                    // SetBackgroundResource runs second and replaces the colour just set, so
                    // selected rows end up with the appColor resource.
                    personViewHolder.ItemView.SetBackgroundColor(Android.Graphics.Color.LightSeaGreen);
                    personViewHolder.ItemView.SetBackgroundResource(Resource.Color.appColor);
                }
                else
                {
                    personViewHolder.ItemView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                }
                // Removing the handler before adding it keeps one subscription per recycled view.
                // Without this, each rebind would add another handler, and a tap would toggle the
                // item several times.
                personViewHolder.mainview.Click -= Mainview_Click;
                personViewHolder.mainview.Click += Mainview_Click;

            }
        }
        private RecyclerView recycler;

        void Mainview_Click(object sender, EventArgs e)
        {
            var recycler = this.recycler;
            // The position is looked up from the tapped view at click time, so it stays right
            // after rows move; -1 (no position) skips the toggle.
            var pos = recycler.GetChildAdapterPosition((View)sender);
            if (pos >= 0)
            {
                if (tempSelectionList == null)
                    tempSelectionList = new JavaList<KeyValData>();
                // 0 becomes 1, and any other value becomes 0.
                if (mSelectionList[pos].isSelect == 0)
                {
                    mSelectionList[pos].isSelect = 1;
                }
                else
                {
                    mSelectionList[pos].isSelect = 0;
                }
            }
            // The whole list is redrawn, even when no item was toggled.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Adds to list.
        /// </summary>
        /// <param name="lstkeyValPair">The LSTKEY value pair.</param>
        internal void AddToList(JavaList<KeyValData> lstkeyValPair)
        {
            // Only mSelectionList is replaced, so mCurrentList and mOriginalList keep pointing at
            // the old list.
            this.mSelectionList = lstkeyValPair;
            this.NotifyDataSetChanged();
        }

        public class ItemViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public View mainview { get; set; }
            public TextView Id { get; private set; }
            public TextView Caption { get; private set; }
            public CheckBox Checkbox { get; private set; }
            public EventHandler ClickHandler { get; set; }

            /// <summary>
            /// The row root is kept as mainview so the adapter can attach its click handler to the
            /// whole row.
            /// </summary>
            public ItemViewHolder(View itemView) : base(itemView)
            {
                mainview = itemView;
                Id = itemView.FindViewById<TextView>(Resource.Id.txt_id);
                Caption = itemView.FindViewById<TextView>(Resource.Id.txt_name);

            }
        }

        class LoadingViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public ProgressBar progressBar { get; private set; }

            public LoadingViewHolder(View itemView) : base(itemView)
            {
                progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar);

            }
        }

        public class ProgressViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public ProgressBar progressBar;

            /// <summary>
            /// Looks up the platform's Android.Resource.Id.Progress id, not the app's progressBar
            /// id that LoadingViewHolder uses.
            /// </summary>
            public ProgressViewHolder(View v) : base(v)
            {
                progressBar = (ProgressBar)v.FindViewById(Android.Resource.Id.Progress);
            }
        }
    }
}
