// Stands in for the Android support libraries (Xamarin.Android.Support v4, v7 and design):
// ContextCompat / ActivityCompat (permissions granted), FileProvider, NotificationCompat,
// RecyclerView (binding every item of its adapter), its layout managers and decorations, CardView,
// Toolbar, BottomNavigationView (items from its app:menu, one checked at a time, selected by
// tapping) and Snackbar (recorded like a toast).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>Every permission is granted on this device.</summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    /// <summary>Hands out file:// uris, which every part of this device can open by path.</summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.FromFile(file);
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }

    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification.Builder builder;
            public Builder(Context context, string channelId) { builder = new Notification.Builder(context, channelId); }
            public Builder SetContentTitle(string title) { builder.SetContentTitle(title); return this; }
            /// <summary>
            /// The ongoing flag is dropped in this stub, while the support library marks the
            /// notification as ongoing so the user cannot swipe it away.
            /// </summary>
            public Builder SetOngoing(bool ongoing) => this;
            public Builder SetCategory(string category) { builder.SetCategory(category); return this; }
            public Notification Build() => builder.Build();
        }
    }
}

namespace Android.Support.V7.App
{
    /// <summary>The toolbar set as action bar shows the options menu, which every activity here has.</summary>
    public class AppCompatActivity : Activity
    {
        /// <summary>
        /// The toolbar is not installed as the action bar here, whereas AppCompat makes it the
        /// activity's action bar.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }
    }
}

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ViewHolder> holders = new List<ViewHolder>();

        public RecyclerView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public bool HasFixedSize { get; set; }
        LayoutManager layoutManager;
        public IReadOnlyList<ViewHolder> Holders => holders;

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.attached.Remove(this);
            this.adapter?.OnDetachedFromRecyclerView(this);
            this.adapter = adapter;
            adapter?.attached.Add(this);
            Bind();
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            layoutManager = layout;
            if (layout != null)
                layout.recyclerView = this;
        }

        public void SetItemAnimator(ItemAnimator animator) { }
        public void AddItemDecoration(ItemDecoration decor) { }
        public void SetItemViewCacheSize(int size) { }
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void SmoothScrollToPosition(int position) { }
        public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);

        /// <summary>Scrolls the list: every item is laid out already, so only the scroll listeners hear of it.</summary>
        public void ScrollBy(int x, int y)
        {
            foreach (var l in scrollListeners.ToList())
                l.OnScrolled(this, x, y);
        }

        /// <summary>Creates and binds a holder for every position of the adapter.</summary>
        internal void Bind()
        {
            RemoveAllViews();
            holders.Clear();
            if (adapter == null)
                return;
            // Unlike Android, which creates holders only for visible rows and recycles them while
            // scrolling, this loop makes a new holder for each position.
            for (int p = 0; p < adapter.ItemCount; p++)
            {
                int type = adapter.GetItemViewType(p);
                var holder = adapter.OnCreateViewHolder(this, type);
                holder.Position = p;
                holders.Add(holder);
                adapter.OnBindViewHolder(holder, p);
                (holder.ItemView.Parent as ViewGroup)?.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> attached = new List<RecyclerView>();
            protected Adapter() { }
            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) => 0;
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            void Rebind() { foreach (var r in attached.ToList()) r.Bind(); }
            public void NotifyDataSetChanged() => Rebind();
            /// <summary>
            /// Each change notice rebinds the whole list here; Android's RecyclerView rebinds only
            /// the items named by the position or range.
            /// </summary>
            public void NotifyItemChanged(int position) => Rebind();
            public void NotifyItemInserted(int position) => Rebind();
            public void NotifyItemRemoved(int position) => Rebind();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Rebind();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            public View ItemView { get; }
            public int Position { get; internal set; }
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView recyclerView;
            public int ItemCount => recyclerView?.adapter?.ItemCount ?? 0;
        }

        public abstract class ItemAnimator : Java.Lang.Object { }
        public abstract class ItemDecoration : Java.Lang.Object { }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    /// <summary>Lays out every item, so all of them count as visible.</summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// This gives 0 whenever the adapter has items, while Android gives the first position
        /// actually on screen after scrolling.
        /// </summary>
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : -1;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// The span count is ignored, so items are not placed in columns as Android's grid layout
        /// would place them.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }

    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator { }

    public class DefaultItemAnimator : SimpleItemAnimator
    {
        public DefaultItemAnimator() { }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1;
        public DividerItemDecoration(Context context, int orientation) { }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>A bar of menu items (from app:menu); tapping an item's view selects it.</summary>
    public class BottomNavigationView : FrameLayout
    {
        readonly Android.Views.Menu menu = new Android.Views.Menu { SingleChoice = true };
        readonly Android.Support.Design.Internal.BottomNavigationMenuView menuView;

        public BottomNavigationView(Context context) : base(context)
        {
            menuView = new Android.Support.Design.Internal.BottomNavigationMenuView(context, this);
            AddView(menuView);
        }

        public BottomNavigationView(Context context, Android.Util.IAttributeSet attrs) : this(context) { }

        public IMenu Menu => menu;
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, menu);
            if (menu.Items.Count > 0 && !menu.Items.Any(i => i.IsChecked))
                menu.Items[0].SetChecked(true);
            menuView.UpdateMenuView();
        }

        internal void Select(IMenuItem item)
        {
            var e = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, e);
            if (e.Handled)
            {
                foreach (var i in menu.Items)
                    i.SetChecked(i == item);
                menuView.UpdateMenuView();
            }
        }

        protected internal override void ApplyXml(XElement e)
        {
            base.ApplyXml(e);
            var menuRes = AppResources.Attr(e, "menu");
            if (menuRes != null)
                InflateMenu(AppResources.ResolveResource("Menu", menuRes));
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }

    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public int Duration { get; set; }
        public abstract void Show();
    }

    /// <summary>Shown snackbars are recorded with the toasts.</summary>
    public sealed class Snackbar : BaseTransientBottomBar
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        string text, action;

        public static Snackbar Make(View view, string text, int duration) => new Snackbar { text = text, Duration = duration };
        public Snackbar SetAction(string text, Action<View> listener) { action = text; return this; }
        /// <summary>
        /// The action's listener is never called and nothing is shown on screen; the support
        /// library displays a bar whose action button invokes the listener when tapped.
        /// </summary>
        public override void Show() => AndroidSystem.Record(AndroidSystem.Toasts, text + (action == null ? "" : " [" + action + "]"));
    }
}

namespace Android.Support.Design.Internal
{
    public class BottomNavigationMenuView : ViewGroup
    {
        readonly Android.Support.Design.Widget.BottomNavigationView bar;

        internal BottomNavigationMenuView(Context context, Android.Support.Design.Widget.BottomNavigationView bar) : base(context) { this.bar = bar; }

        /// <summary>Makes one item view per menu item, with the item's id.</summary>
        public void UpdateMenuView()
        {
            RemoveAllViews();
            for (int i = 0; i < bar.Menu.Size(); i++)
            {
                var item = bar.Menu.GetItem(i);
                if (!item.IsVisible)
                    continue;
                var view = new BottomNavigationItemView(Context, item);
                view.Click += (s, e) => bar.Select(item);
                AddView(view);
            }
        }
    }

    public class BottomNavigationItemView : FrameLayout
    {
        internal BottomNavigationItemView(Context context, IMenuItem item) : base(context)
        {
            ItemData = item;
            Id = item.ItemId;
            Clickable = true;
            ContentDescription = item.TitleFormatted;
        }

        public IMenuItem ItemData { get; }
        public void SetChecked(bool @checked) => ItemData.SetChecked(@checked);
        public void SetShiftingMode(bool enabled) { }
    }
}
