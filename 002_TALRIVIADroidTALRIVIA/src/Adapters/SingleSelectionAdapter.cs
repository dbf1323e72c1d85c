/*
 * Backs a single-choice list for DropdownSelectionDialogFragment. The constructor copies at most
 * the first 500 source items into a fresh mSelectionList, and tapping a row passes that copy to
 * the dialog through GetSelectedListItem. AddItem appends a null placeholder that binds as a
 * progress row, and removeItem drops the last entry again. setLoaded clears the static lazyloading
 * flag. AddToList and AddSearchList replace the shown list outright.
 */
namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    using Android.App;
    using Android.Runtime;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments;
    using System;
    using static Android.Support.V7.Widget.RecyclerView;
    
    public class SingleSelectionAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        private Activity mContext;

        public JavaList<KeyValData> mSelectionList;
        public JavaList<KeyValData> CurrentSearchSelectionList = new JavaList<KeyValData> ();
        public JavaList<KeyValData> mCurrentList;
        public JavaList<KeyValData> mOrginalList;
        private DropdownSelectionDialogFragment dialogFrag;
        public RecyclerView recyclerView;
        /// <summary>
        /// Never assigned, so it is 0, the same as VIEW_PROG; null placeholders therefore match the
        /// loading row type.
        /// </summary>
        private int VIEW_TYPE_LOADING;
        int VIEW_TYPE_ITEM = 1;
        DropdownSelectionDialogFragment dropdownSelectionDialogFragment;
        string strSelection;
        
        int offset;
        int maxDisplayCount = 500;
        int VIEW_PROG;
        /// <summary>
        /// Static, so one flag is shared by all instances and also cleared by
        /// MultiSelectionAdapter.
        /// </summary>
        public static bool lazyloading;
        int VIEW_ITEM = 1;
        public SingleSelectionAdapter(JavaList<KeyValData> lstDropdown, global::Android.App.Activity activity, DropdownSelectionDialogFragment dropdownSelectionDialogFragment, string strSelection,
            RecyclerView recyclerView)
        {
            this.mCurrentList = lstDropdown;
            // Both fields hold the caller's list, while mSelectionList below is a separate list of
            // copies.
            this.mOrginalList = lstDropdown;
            this.dialogFrag = dropdownSelectionDialogFragment;
            this.mContext = activity;
            this.dropdownSelectionDialogFragment = dropdownSelectionDialogFragment;
            this.strSelection = strSelection;
            this.recyclerView = recyclerView;
            

            mSelectionList = new JavaList<KeyValData>();
            LoadInitialItems();
        }
        private void LoadInitialItems()
        {
            // The loop always runs 500 times and copies only indexes that exist. A 30-item source
            // gives 30 rows and a 2000-item source gives 500. offset ends at 499 either way.
            for (int i = 0; i < this.maxDisplayCount; i++)
            {
                if (i < this.mCurrentList.Count)
                {
                    // Copies hold only Id and Value, so edits to them never reach the source list.
                    var keyValData = new KeyValData();
                    keyValData.Id = mCurrentList[i].Id;
                    keyValData.Value = mCurrentList[i].Value;
                    this.mSelectionList.Add(keyValData);
                }
                offset = i;
            }
            
        }

        public override int GetItemViewType(int position)
        {
            // A null entry is the placeholder added by AddItem and gets type 0; real items get
            // type 1.
            if (mSelectionList[position] == null)
            {
                return VIEW_PROG;
            }
            return VIEW_ITEM;
        }

        public override int ItemCount
        {
            get { return mSelectionList.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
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
               
                var personViewHolder = (ItemViewHolder)_personHolder;
                // Text comes from the copy at position, showing Value as the caption and Id as
                // text.
                personViewHolder.Caption.Text = (mSelectionList[position].Value);
                personViewHolder.Id.Text = (mSelectionList[position].Id).ToString();

            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == VIEW_TYPE_ITEM)
            {
                var view = LayoutInflater.From(mContext).
                    Inflate(Resource.Layout.filer_options_grid_row, parent, false);
                // The holder gets OnClick so it can report a tap by position without knowing the
                // list.
                var viewh = new ItemViewHolder(view, OnClick);
                return viewh;
            }
            else if (viewType == VIEW_TYPE_LOADING)
            {
                var view = LayoutInflater.From(mContext).
                             Inflate(Resource.Layout.progress_item, parent, false);
                var viewh = new LoadingViewHolder(view);
                return viewh;
            }
            // Any other type returns null.
            return null;
        }

        public void setLoaded()
        {
            lazyloading = false;
        }

        void OnClick(int pos)
        {
            // The dialog receives the displayed copy, which carries Id and Value but not the
            // source object.
            dialogFrag.GetSelectedListItem(mSelectionList[pos]);
        }

        /// <summary>
        /// Adds to list.
        /// </summary>
        /// <param name="lstkeyValPair">The LSTKEY value pair.</param>
        internal void AddToList(JavaList<KeyValData> lstkeyValPair)
        {
            this.mSelectionList = lstkeyValPair;
            this.NotifyDataSetChanged();
        }

        internal void removeItem(int position)
        {
            // The position argument is ignored, and the last entry is removed to match AddItem,
            // which always appends. The list must hold at least one entry.
            int lastIndex = mSelectionList.Size() - 1;
            mSelectionList.RemoveAt(lastIndex);
            NotifyItemRemoved (lastIndex);
            // After the removal, rows from the new last index are rebound; for example, 501
            // entries become 500, and the range starts at 499.
            NotifyItemRangeChanged(mSelectionList.Size() - 1, ItemCount);
        }

        internal void AddItem(int position)
        {
            // The null entry becomes a progress row; for example, 500 rows become 501, with index
            // 500 reported as inserted.
            this.mSelectionList.Add(null);
            NotifyItemInserted (mSelectionList.Size()-1);
        }
        internal void AddSearchList (JavaList<KeyValData> searchkeyValPair)
        {
            // Clear empties the list object currently held, which may be a list the caller passed
            // to AddToList, before the reference is swapped.
            mSelectionList.Clear();
            NotifyDataSetChanged();
            this.mSelectionList = searchkeyValPair;
            this.NotifyDataSetChanged();
        }


        public class ItemViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            private readonly System.Action<int> listenerNew;
            public TextView Id { get; private set; }
            public TextView Caption { get; private set; }


            public ItemViewHolder(View itemView, System.Action<int> listener) : base(itemView)
            {
                Id = itemView.FindViewById<TextView>(Resource.Id.txt_id);
                Caption = itemView.FindViewById<TextView>(Resource.Id.txt_name);
               
                listenerNew = listener;
                itemView.Click += ItemView_Click;
            }

            void ItemView_Click(object sender, EventArgs e)
            {
                // LayoutPosition is the position as currently drawn, so the tap maps to the row
                // the user saw.
                listenerNew(this.LayoutPosition);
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

            public ProgressViewHolder(View v) : base(v)
            {
                // Uses the platform's Progress id, not the app's progressBar id.
                progressBar = (ProgressBar)v.FindViewById(Android.Resource.Id.Progress);
            }
        }
    }
}
