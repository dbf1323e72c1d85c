// Stands in for the Android support libraries (Xamarin.Android.Support v4, v7 and design):
// ContextCompat / ActivityCompat (permissions granted), FileProvider, NotificationCompat,
// RecyclerView (binding every item of its adapter), its layout managers and decorations, CardView,
// Toolbar, BottomNavigationView (items from its app:menu, selected by tapping) and Snackbar
// (recorded like a toast).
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
        public static Android.Graphics.Color GetColor(Context context, int id) => context.Resources.GetColor(id);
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
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
    }

    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification.Builder builder;
            public Builder(Context context) { builder = new Notification.Builder(context); }
            public Builder(Context context, string channelId) { builder = new Notification.Builder(context, channelId); }
            public Builder SetContentTitle(string title) { builder.SetContentTitle(title); return this; }
            public Builder SetContentText(string text) { builder.SetContentText(text); return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetOngoing(bool ongoing) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetCategory(string category) { builder.SetCategory(category); return this; }
            public Builder SetContentIntent(PendingIntent intent) { builder.SetContentIntent(intent); return this; }
            public Notification Build() => builder.Build();
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly Android.Support.V7.Widget.Toolbar toolbar;
        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar) { this.toolbar = toolbar; }
        public string Title { get => toolbar?.Title; set { if (toolbar != null) toolbar.Title = value; } }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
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

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public bool HasFixedSize { get; set; }
        public LayoutManager GetLayoutManager() => layoutManager;
        LayoutManager layoutManager;
        public IReadOnlyList<ViewHolder> Holders => holders;

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.attached.Remove(this);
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

        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
        public void SetItemAnimator(ItemAnimator animator) { }
        public void AddItemDecoration(ItemDecoration decor) { }
        public void SetItemViewCacheSize(int size) { }
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);
        public void ClearOnScrollListeners() => scrollListeners.Clear();
        public void SmoothScrollToPosition(int position) { }
        public void ScrollToPosition(int position) { }
        public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);
        public ViewHolder FindViewHolderForAdapterPosition(int position) => holders.ElementAtOrDefault(position);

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
            for (int p = 0; p < adapter.ItemCount; p++)
            {
                int type = adapter.GetItemViewType(p);
                var holder = adapter.OnCreateViewHolder(this, type);
                holder.ItemViewType = type;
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
            public virtual long GetItemId(int position) => -1;
            public bool HasStableIds { get; set; }
            void Rebind() { foreach (var r in attached.ToList()) r.Bind(); }
            public void NotifyDataSetChanged() => Rebind();
            public void NotifyItemChanged(int position) => Rebind();
            public void NotifyItemInserted(int position) => Rebind();
            public void NotifyItemRemoved(int position) => Rebind();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Rebind();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Rebind();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Rebind();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            public View ItemView { get; }
            public int ItemViewType { get; internal set; }
            public int Position { get; internal set; }
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public bool IsRecyclable { get; private set; } = true;
            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView recyclerView;
            public int ChildCount => recyclerView?.ChildCount ?? 0;
            public int ItemCount => recyclerView?.adapter?.ItemCount ?? 0;
        }

        public abstract class ItemAnimator : Java.Lang.Object { }
        public abstract class ItemDecoration : Java.Lang.Object { }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }
    }

    /// <summary>Lays out every item, so all of them count as visible.</summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        public int Orientation { get; set; } = Vertical;
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : -1;
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
        public void ScrollToPositionWithOffset(int position, int offset) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
    }

    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator { }

    public class DefaultItemAnimator : SimpleItemAnimator
    {
        public DefaultItemAnimator() { }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public DividerItemDecoration(Context context, int orientation) { }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public void SetCardBackgroundColor(Android.Graphics.Color color) => SetBackgroundColor(color);
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public string Title { get; set; }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>A bar of menu items (from app:menu); tapping an item's view selects it.</summary>
    public class BottomNavigationView : FrameLayout
    {
        readonly Android.Views.Menu menu = new Android.Views.Menu();
        readonly Android.Support.Design.Internal.BottomNavigationMenuView menuView;

        public BottomNavigationView(Context context) : base(context)
        {
            menuView = new Android.Support.Design.Internal.BottomNavigationMenuView(context, this);
            AddView(menuView);
        }

        public BottomNavigationView(Context context, Android.Util.IAttributeSet attrs) : this(context) { }

        public IMenu Menu => menu;
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public int SelectedItemId
        {
            get => menu.Items.FirstOrDefault(i => i.IsChecked)?.ItemId ?? 0;
            set { var item = menu.FindItem(value); if (item != null) Select(item); }
        }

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
        public void Dismiss() { }
    }

    /// <summary>Shown snackbars are recorded with the toasts.</summary>
    public sealed class Snackbar : BaseTransientBottomBar
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;
        string text, action;
        Action<View> onAction;
        View view;

        public static Snackbar Make(View view, string text, int duration) => new Snackbar { view = view, text = text, Duration = duration };
        public static Snackbar Make(View view, int resId, int duration) => Make(view, view.Context.GetString(resId), duration);
        public Snackbar SetAction(string text, Action<View> listener) { action = text; onAction = listener; return this; }
        public override void Show() => AndroidSystem.Record(AndroidSystem.Toasts, text + (action == null ? "" : " [" + action + "]"));

        /// <summary>Presses the snackbar's action button.</summary>
        public void PerformAction() => onAction?.Invoke(view);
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
