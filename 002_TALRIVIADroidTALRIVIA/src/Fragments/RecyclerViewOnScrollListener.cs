/*
 * Raises LoadMoreEvent when a RecyclerView is scrolled to its last item. It then sets the shared
 * SingleSelectionAdapter.lazyloading flag so further scrolls do not raise the event again while
 * the flag stays true.
 */
using System;
using Android.Support.V7.Widget;
using TALRIVIA.Droid.TALRIVIA.Adapters;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    class RecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        public delegate void LoadMoreEventHandler(object sender, EventArgs e);
        public bool lazyloading=false;
        LinearLayoutManager LayoutManager;
        public event LoadMoreEventHandler LoadMoreEvent;
        public RecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
        {
            LayoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            int visibleItemCount = recyclerView.ChildCount;
            int totalItemCount = recyclerView.GetAdapter().ItemCount;
            int firstVisibleItem = LayoutManager.FindFirstVisibleItemPosition();
            if (!SingleSelectionAdapter.lazyloading)
            {
                // Fires once the visible rows reach the end. For example, 5 visible children
                // starting at position 15 of 20 items gives 20 >= 20.
                if ((visibleItemCount + firstVisibleItem) >= totalItemCount)
                {
                    LoadMoreEvent(this, null);
                    SingleSelectionAdapter.lazyloading = true;
                }
            }
        }

    }
}
