/*
 * Displays KeyValData items as toggleable rows in a RecyclerView. The constructor gives the
 * RecyclerView a vertical LinearLayoutManager and keeps a reference to it, so the click handler
 * can map a tapped view back to its position. Every row uses the same layout and ItemViewHolder.
 * Binding sets the caption, the id text and a background that follows isSelect, and AddToList
 * swaps the whole list and redraws.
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

    public class MultiSelectionDisplay : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        private Context mContext;
        public JavaList<KeyValData> mSelectionList;
        public JavaList<KeyValData> mCurrentList;
        public JavaList<KeyValData> mOriginalList;

        private DropdownSelectionDialogFragment dialogFrag;
        RecyclerView recycler;

        public MultiSelectionDisplay( JavaList<KeyValData> selectionList, Context context, DropdownSelectionDialogFragment dialogFragment, string selection,
            RecyclerView recycler)
        {
            mContext = context;
            mSelectionList = selectionList;
            mCurrentList = selectionList;
            // All three fields share one list object until AddToList replaces mSelectionList.
            mOriginalList = selectionList;
            this.dialogFrag = dialogFragment;
            this.recycler = recycler;

            var layoutManager = new LinearLayoutManager(mContext);
            // The adapter installs the layout manager itself, so a caller only has to set the
            // adapter.
            recycler.SetLayoutManager(layoutManager);
        }

        public override int ItemCount
        {
            get { return mSelectionList.Count; }
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            
                // There is a single row type, so viewType is ignored.
                var view = LayoutInflater.From(mContext).
                   Inflate(Resource.Layout.filer_options_grid_row, parent, false);
                var viewh = new ItemViewHolder(view);

                return viewh;
           
        }

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
          
                // A holder of any other type is skipped instead of throwing on the cast.
                var _personHolder = holder as ItemViewHolder;
                if (_personHolder == null)
                    return;
                

                ItemViewHolder personViewHolder = (ItemViewHolder)_personHolder;
            personViewHolder.Caption.Text = (mSelectionList[holder.AdapterPosition].Value);
            // Every caption gets the same content description, whatever item it shows.
            personViewHolder.Caption.ContentDescription = "list_item";
            personViewHolder.Id.Text = (mSelectionList[holder.AdapterPosition].Id).ToString();
            if (mSelectionList[holder.AdapterPosition].isSelect == 1)
            {
                personViewHolder.ItemView.SetBackgroundColor(Android.Graphics.Color.LightSeaGreen);
                // The resource set second replaces the colour set first, so selected rows show
                // appColor.
                personViewHolder.ItemView.SetBackgroundResource(Resource.Color.appColor);
            }
            else
            {
                personViewHolder.ItemView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
            // Unsubscribing first keeps exactly one handler on a recycled row, so one tap toggles
            // once.
            personViewHolder.mainview.Click -= Mainview_Click;
            personViewHolder.mainview.Click += Mainview_Click;
        }

        void Mainview_Click(object sender, EventArgs e)
        {
            var recycler = this.recycler;
            // The position comes from the tapped view at click time, and -1 (a view no longer
            // bound) skips the toggle.
            var pos = recycler.GetChildAdapterPosition((View)sender);
            if (pos >= 0)
            {
                // Here 1 becomes 0 and any other value becomes 1.
                if (mSelectionList[pos].isSelect == 1)
                {
                    mSelectionList[pos].isSelect = 0;
                }
                else
                {
                    mSelectionList[pos].isSelect = 1;
                }
            }
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Adds to list.
        /// </summary>
        /// <param name="selectedlstkeyValPair">The selected LSTKEY value pair.</param>
        internal void AddToList(JavaList<KeyValData> selectedlstkeyValPair)
        {
            // Only mSelectionList is replaced, so mCurrentList and mOriginalList still hold the
            // constructor's list.
            this.mSelectionList = selectedlstkeyValPair;
            this.NotifyDataSetChanged();
        }

        public class ItemViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public View mainview { get; set; }
            public TextView Id { get; private set; }
            public TextView Caption { get; private set; }
            public CheckBox Checkbox { get; private set; }
            public EventHandler ClickHandler { get; set; }

            public ItemViewHolder(View itemView) : base(itemView)
            {
                mainview = itemView;
                Id = itemView.FindViewById<TextView>(Resource.Id.txt_id);
                Caption = itemView.FindViewById<TextView>(Resource.Id.txt_name);

            }
        }
    }
}
