// Stands in for Mono.Android's Android.Views and Android.Views.InputMethods namespaces: the view
// tree (View, ViewGroup) with its state and events, layout and menu inflation, menus, windows and
// the input method manager.
//
// Inflation contract with the app (see Android.Runtime.AppResources in Resources.cs):
// LayoutInflater.Inflate(id, ...) and Activity.SetContentView(id) look up the name of the id in the
// app's TALRIVIA.Droid.Resource.Layout class and read Resources/layout/<name>.xml beside the app
// assembly. Each element becomes a view: Android widget names (TextView, LinearLayout, ...),
// fully-qualified support-library names (android.support.v7.widget.RecyclerView, ...) and app class
// names (TALRIVIA.Droid.TALRIVIA.CustomControls.NonScrollingListview) are created by reflection with
// their (Context, IAttributeSet) or (Context) constructor; an unknown element becomes a FrameLayout
// (with children) or a View. android:id="@+id/x" gives the view the value of Resource.Id.x;
// android:text, hint, visibility, checked, enabled, tag and contentDescription are applied
// (@string/x resolved from Resources/values). <include layout="@layout/x"/> and <merge> work;
// app:menu="@menu/x" fills a BottomNavigationView, android:entries="@array/x" a Spinner.
// Menus come from Resources/menu/<name>.xml (<item android:id=... android:title=...>); strings and
// string arrays (Resources.GetStringArray(Resource.Array.x)) come from the <string> and
// <string-array> elements of Resources/values/*.xml. A name that the app's
// Resource class lacks still gets an id of its own, so the view can be inflated (but the code
// cannot refer to it). FindViewById searches the tree: a view missing from the layout is null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { Top = 48 }

    public enum FocusSearchDirection { Down = 130 }
    public enum MeasureSpecMode { AtMost = int.MinValue }
    public enum TextAlignment { }
    public enum SurfaceOrientation { Rotation0 = 0, Rotation180 = 2 }
    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum WindowManagerFlags { NotTouchable = 16 }

    [Flags]
    public enum SoftInput { StateHidden = 2, AdjustResize = 16 }

    public interface IViewParent : IJavaObject { }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        Dictionary<int, Java.Lang.Object> keyedTags;
        IOnLongClickListener longClickListener;
        ViewStates visibility;

        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public int Id { get; set; } = NoId;
        public IViewParent Parent { get; internal set; }
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public ViewStates Visibility { get => visibility; set { visibility = value; if (value != ViewStates.Visible && IsFocused) ClearFocus(); } }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool Selected { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Android.Views.Animations.Animation Animation { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        /// <summary>
        /// A new Binder on each read, even for a view in no window, where Android returns its
        /// window's single token, or null when the view is detached.
        /// </summary>
        public IBinder WindowToken => new Android.OS.Binder();
        public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }
        public bool HasOnClickListeners => Click != null;

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Java.Lang.Object GetTag(int key) => keyedTags != null && keyedTags.TryGetValue(key, out var v) ? v : null;
        public void SetTag(int key, Java.Lang.Object tag) => (keyedTags ?? (keyedTags = new Dictionary<int, Java.Lang.Object>()))[key] = tag;
        public void SetOnLongClickListener(IOnLongClickListener l) { longClickListener = l; LongClickable = true; }
        public bool Post(Action action) { AndroidSystem.Post(action); return true; }

        public virtual bool PerformClick()
        {
            bool handled = HasOnClickListeners;
            Click?.Invoke(this, EventArgs.Empty);
            return handled;
        }

        public bool PerformLongClick() => longClickListener != null && longClickListener.OnLongClick(this);

        // focus: one focused view per window root
        static readonly Dictionary<View, View> focused = new Dictionary<View, View>();
        public bool IsFocused { get { lock (focused) return focused.TryGetValue(RootView, out var f) && f == this; } }
        public View FindFocus() { lock (focused) return focused.TryGetValue(RootView, out var f) ? f : null; }
        /// <summary>
        /// Always takes focus and returns true, with no check that the view is focusable, enabled
        /// or shown, where Android refuses such a view and returns false.
        /// </summary>
        public bool RequestFocus()
        {
            if (IsFocused)
                return true;
            View old;
            lock (focused)
            {
                focused.TryGetValue(RootView, out old);
                focused[RootView] = this;
            }
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }
        public void ClearFocus()
        {
            bool was;
            lock (focused)
            {
                was = focused.TryGetValue(RootView, out var f) && f == this;
                if (was)
                    focused.Remove(RootView);
            }
            if (was)
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        public virtual View FindViewById(int id) => id == Id && id != NoId ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>This view and every view below it, depth first.</summary>
        public IEnumerable<View> All()
        {
            yield return this;
            if (this is ViewGroup g)
                foreach (var c in g.Children.ToList())
                    foreach (var v in c.All())
                        yield return v;
        }

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new Android.Graphics.Drawables.ColorDrawable(color);
        /// <summary>
        /// Empty body, so the background stays as it was, unlike Android, which sets the resource's
        /// drawable and removes the background for 0.
        /// </summary>
        public void SetBackgroundResource(int resid) { }
        public void SetWillNotCacheDrawing(bool willNotCacheDrawing) { }
        /// <summary>
        /// Takes the size bits whatever the mode, so an unspecified spec yields its size field,
        /// where Android's default measuring gives the suggested minimum size.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }

        /// <summary>Applies the attributes of the element this view was inflated from.</summary>
        protected internal virtual void ApplyXml(XElement e)
        {
            var id = AppResources.Attr(e, "id");
            if (id != null)
                Id = AppResources.ResolveId(id);
            switch (AppResources.Attr(e, "visibility"))
            {
                case "gone": Visibility = ViewStates.Gone; break;
                case "invisible": Visibility = ViewStates.Invisible; break;
            }
            if (AppResources.Attr(e, "enabled") == "false")
                Enabled = false;
            if (AppResources.Attr(e, "clickable") == "true")
                Clickable = true;
            var tag = AppResources.Attr(e, "tag");
            if (tag != null)
                Tag = AppResources.ResolveText(tag);
            var description = AppResources.Attr(e, "contentDescription");
            if (description != null)
                ContentDescription = AppResources.ResolveText(description);
        }

        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3fffffff) | ((int)mode & unchecked((int)0xc0000000));
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();
        protected ViewGroup(Context context) : base(context) { }

        public IReadOnlyList<View> Children => children;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.Parent = this;
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
        }

        public virtual void RemoveView(View child)
        {
            if (children.Remove(child))
                child.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var c in children)
                c.Parent = null;
            children.Clear();
        }

        public override View FindViewById(int id)
        {
            if (id == NoId)
                return null;
            if (id == Id)
                return this;
            foreach (var c in children)
            {
                var v = c.FindViewById(id);
                if (v != null)
                    return v;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>Creates views from the app's layout files (see the contract at the top of this file).</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static Dictionary<string, Type> viewTypes;

        protected LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var framework = AppResources.FrameworkLayout(Context, resource);
            if (framework != null)
                return Attach(framework, root, attachToRoot);
            var xml = AppResources.Layout(resource);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new Java.Lang.Exception("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var child in xml.Elements())
                    Create(child, root);
                return root;
            }
            var view = Create(xml, null);
            return Attach(view, root, attachToRoot);
        }

        static View Attach(View view, ViewGroup root, bool attachToRoot)
        {
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>Creates the view of an element and its children, adding it to parent if given.</summary>
        View Create(XElement e, ViewGroup parent)
        {
            var name = e.Name.LocalName;
            if (name == "include")
            {
                var included = AppResources.Layout(AppResources.ResolveResource("Layout", AppResources.Attr(e, "layout")));
                if (included.Name.LocalName == "merge")
                {
                    foreach (var child in included.Elements())
                        Create(child, parent);
                    return parent;
                }
                var v = Create(included, parent);
                var id = AppResources.Attr(e, "id");
                if (id != null)
                    v.Id = AppResources.ResolveId(id);
                var visibility = AppResources.Attr(e, "visibility");
                if (visibility != null)
                    v.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                return v;
            }
            if (name == "view")
                name = AppResources.Attr(e, "class") ?? "View";
            var type = ViewType(name);
            View view;
            // An unresolved name never fails here, where Android throws InflateException for a
            // class it cannot load.
            if (type == null)
                view = e.HasElements ? new Android.Widget.FrameLayout(Context) : new View(Context);
            else
            {
                var ctor2 = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(Android.Util.IAttributeSet) }, null);
                view = ctor2 != null
                    ? (View)ctor2.Invoke(new object[] { Context, null })
                    : (View)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { Context }, null);
            }
            view.ApplyXml(e);
            if (view is ViewGroup group)
                foreach (var child in e.Elements())
                    if (child.Name.LocalName != "requestFocus")
                        Create(child, group);
            parent?.AddView(view);
            return view;
        }

        static Type ViewType(string name)
        {
            // Names match case-insensitively, and a dotted name also falls back to its simple name
            // in any namespace, so a misspelt case or an unknown package still finds a type,
            // unlike Android, which loads the exact class name.
            lock (typeof(LayoutInflater))
            {
                if (viewTypes == null)
                {
                    viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                    foreach (var a in new[] { typeof(View).Assembly, AndroidSystem.App }.Where(a => a != null))
                        foreach (var t in a.GetTypes().Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
                        {
                            viewTypes[t.FullName.Replace('+', '.')] = t;
                            if (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit")
                                viewTypes[t.Name] = t;
                        }
                    foreach (var t in viewTypes.Values.ToList())
                        if (!viewTypes.ContainsKey(t.Name))
                            viewTypes[t.Name] = t;
                }
                if (viewTypes.TryGetValue(name, out var type))
                    return type;
                var simple = name.Substring(name.LastIndexOf('.') + 1);
                return viewTypes.TryGetValue(simple, out type) ? type : null;
            }
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        bool IsChecked { get; }
        bool IsVisible { get; }
        string TitleFormatted { get; }
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        public readonly List<MenuItem> Items = new List<MenuItem>();
        /// <summary>Set by a BottomNavigationView: its items are one single-choice group.</summary>
        internal bool SingleChoice;
        /// <summary>
        /// Group and order are ignored: items keep insertion order, where Android sorts a menu by
        /// each item's order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title) { Owner = this };
            Items.Add(item);
            return item;
        }
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => Items.Count;
        public void Clear() => Items.Clear();
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; TitleFormatted = title; }
        public int ItemId { get; }
        public bool IsChecked { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public string TitleFormatted { get; }
        internal Menu Owner;
        public IMenuItem SetChecked(bool @checked)
        {
            if (@checked && Owner != null && Owner.SingleChoice)
                Owner.Items.ForEach(i => i.IsChecked = false);
            IsChecked = @checked;
            return this;
        }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public override string ToString() => TitleFormatted;
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }

        /// <summary>
        /// Reads only id, title, checked and visible from each item, and item elements at any depth
        /// land in one flat menu, unlike Android, which builds submenus and reads icons, enabled
        /// state and other attributes.
        /// </summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in AppResources.Menu(menuRes).Descendants().Where(x => x.Name.LocalName == "item"))
            {
                var id = AppResources.Attr(item, "id");
                var added = menu.Add(0, id == null ? 0 : AppResources.ResolveId(id), 0, AppResources.ResolveText(AppResources.Attr(item, "title") ?? ""));
                if (AppResources.Attr(item, "checked") == "true")
                    added.SetChecked(true);
                if (AppResources.Attr(item, "visible") == "false")
                    added.SetVisible(false);
            }
        }
    }

    /// <summary>The window of an activity or dialog: flags, features and layout size.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window() { }
        public WindowManagerFlags Flags { get; private set; }
        public bool NoTitle { get; private set; }
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        /// <summary>
        /// Returns true for every feature, at any time, where Android reports whether the feature
        /// is on and throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) { NoTitle |= featureId == WindowFeatures.NoTitle; return true; }
        /// <summary>
        /// Empty body, like SetLayout below: the window's background and size never change here,
        /// unlike Android.
        /// </summary>
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }
        public void SetLayout(int width, int height) { }
    }

    public interface ISurfaceHolder : IJavaObject { }

    /// <summary>The camera preview's surface; nothing is drawn on this device.</summary>
    public class SurfaceView : View
    {
        public SurfaceView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public ISurfaceHolder Holder { get; } = new SurfaceHolder();
        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder { }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// Always the natural orientation, whatever the device does, unlike Android, where this
        /// follows the screen's rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Done = 6 }

    [Flags]
    public enum HideSoftInputFlags { }

    /// <summary>There is no soft keyboard on this device: showing and hiding it answer without effect.</summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
