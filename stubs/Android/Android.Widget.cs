// Stands in for Mono.Android's Android.Widget namespace: the widgets with their state and events
// (text views and edit texts with watchers and input filters, buttons, check boxes, radio groups,
// images, progress bars, layouts, scroll views, search views, pickers), adapter views that bind
// every item of their adapter (ListView, ExpandableListView, Spinner, AutoCompleteTextView), the
// array and base adapters, and toasts (recorded for the Device).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Widgets keep their state in plain properties and raise their events synchronously from the
    /// setters. Setting an AdapterView's Adapter builds one view per item at once through
    /// AdapterBinding and adds each to the view as a child. A spinner then picks a position and
    /// reports it to ItemSelected through a post to the UI queue, so the event fires only after the
    /// current UI work.
    /// </summary>
    public enum ToastLength { Short = 0, Long = 1 }
    public enum LayoutRules { AlignParentBottom = 12, CenterInParent = 13 }

    public class Toast : Java.Lang.Object
    {
        public Toast(Context context) { }
        public string Text { get; set; }
        public ToastLength Duration { get; set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public void Show() => AndroidSystem.Record(AndroidSystem.Toasts, Text);
    }

    /// <summary>The text a TextView hands to watchers and filters.</summary>
    internal sealed class Editable : Java.Lang.Object, Android.Text.IEditable
    {
        readonly string text;
        public Editable(string text) { this.text = text ?? ""; }
        public override string ToString() => text;
    }

    public class TextView : View
    {
        string text = "";
        readonly List<Android.Text.ITextWatcher> watchers = new List<Android.Text.ITextWatcher>();
        Android.Text.IInputFilter[] filters = new Android.Text.IInputFilter[0];

        public TextView(Context context) : base(context) { }
        /// <summary>
        /// The attribute set is ignored, and layout XML attributes arrive later through ApplyXml;
        /// Android reads them from attrs in the constructor.
        /// </summary>
        public TextView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Text
        {
            get => text;
            set
            {
                var old = text;
                var now = value ?? "";
                foreach (var w in watchers.ToList())
                    w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, now.Length);
                text = now;
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(now, 0, old.Length, now.Length));
                foreach (var w in watchers.ToList())
                    w.OnTextChanged(new Java.Lang.String(now), 0, old.Length, now.Length);
                foreach (var w in watchers.ToList())
                    w.AfterTextChanged(new Editable(now));
            }
        }

        public string Hint { get; set; }
        public string Error { get; set; }
        public Android.Graphics.Color CurrentTextColor { get; private set; }
        public float TextSize { get; private set; }
        public Android.Graphics.Typeface Typeface { get; private set; }
        public Android.Text.InputTypes InputType { get; set; }
        public Android.Graphics.PaintFlags PaintFlags { get; set; }

        public void SetTextColor(Android.Graphics.Color color) => CurrentTextColor = color;
        /// <summary>
        /// The unit is ignored and TextSize keeps the raw number, whereas Android converts it and
        /// reports TextSize in pixels.
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) => TextSize = size;
        /// <summary>
        /// The style argument is dropped, while Android can derive a bold or italic face from it.
        /// </summary>
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) => Typeface = tf;
        public void AddTextChangedListener(Android.Text.ITextWatcher watcher) => watchers.Add(watcher);
        /// <summary>
        /// Null becomes an empty filter list here, whereas Android throws IllegalArgumentException
        /// for null.
        /// </summary>
        public void SetFilters(Android.Text.IInputFilter[] filters) => this.filters = filters ?? new Android.Text.IInputFilter[0];

        /// <summary>Types one character at the end, through the input filters, as a keyboard does.</summary>
        public void TypeChar(char c)
        {
            Java.Lang.ICharSequence source = new Java.Lang.String(c.ToString());
            foreach (var f in filters)
            {
                var filtered = f.FilterFormatted(source, 0, source.ToString().Length, new Editable(text), text.Length, text.Length);
                if (filtered != null)
                    source = filtered;
            }
            if (source.ToString().Length > 0)
                Text = text + source;
        }

        /// <summary>Presses the keyboard's action key; an unhandled action moves on as Android does.</summary>
        public bool OnEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            var e = new EditorActionEventArgs(action, true);
            EditorAction?.Invoke(this, e);
            return EditorAction != null && e.Handled;
        }

        protected internal override void ApplyXml(XElement e)
        {
            base.ApplyXml(e);
            var t = AppResources.Attr(e, "text");
            if (t != null)
                text = AppResources.ResolveText(t);
            Hint = AppResources.ResolveText(AppResources.Attr(e, "hint"));
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(Android.Views.InputMethods.ImeAction actionId, bool handled) { ActionId = actionId; Handled = handled; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public bool Handled { get; set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }


    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                if (value && Parent is RadioGroup group && this is RadioButton)
                    group.OnChildChecked(this);
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        protected internal override void ApplyXml(XElement e)
        {
            base.ApplyXml(e);
            isChecked = AppResources.Attr(e, "checked") == "true";
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }



    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        /// <summary>
        /// An id that finds no RadioButton ends in an exception here, while Android's check does
        /// not throw, and check(-1) clears the group.
        /// </summary>
        public void Check(int id) => (FindViewById(id) as RadioButton).Checked = true;

        internal void OnChildChecked(CompoundButton button)
        {
            foreach (var r in Children.OfType<RadioButton>().Where(r => r != button))
                r.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly List<LayoutRules> rules = new List<LayoutRules>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public void AddRule(LayoutRules verb) => rules.Add(verb);
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }




    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// Nothing scrolls and the result is always true, while Android's fullScroll moves the view
        /// and reports whether it did.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }


    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public int ImageResource { get; private set; }
        public Android.Graphics.Bitmap ImageBitmap { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
        public void SetImageBitmap(Android.Graphics.Bitmap bm) => ImageBitmap = bm;
        public void SetAdjustViewBounds(bool adjustViewBounds) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public int Max { get; set; } = 100;
        /// <summary>
        /// Progress is stored as given, not clamped to 0..Max as Android does.
        /// </summary>
        public int Progress { get; set; }
        public int SecondaryProgress { get; set; }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public int Hour { get; set; }
        public int Minute { get; set; }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DateTime DateTime { get; private set; } = DateTime.Today;
        /// <summary>
        /// MinDate and MaxDate are only stored, while Android keeps the shown date within them.
        /// </summary>
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        public void UpdateDate(int year, int month, int dayOfMonth) => DateTime = new DateTime(year, month + 1, dayOfMonth);
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public string Query { get; private set; } = "";
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public void SetIconifiedByDefault(bool iconified) { }

        public void SetQuery(string query, bool submit)
        {
            // The submit flag is ignored, so nothing is submitted, unlike Android, which submits
            // the query when it is true.
            Query = query ?? "";
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(true, Query));
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }

    }

    // ---- adapters ----

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected internal readonly List<object> items = new List<object>();
        readonly Context context;
        readonly int resource, textViewResourceId;
        int dropDownResource;

        public ArrayAdapter(Context context, int resource, int textViewResourceId) { this.context = context; this.resource = resource; this.textViewResourceId = textViewResourceId; dropDownResource = resource; }
        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects) : this(context, resource, textViewResourceId) { foreach (var o in objects) items.Add(o); }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) => new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId));

        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Box(items[position]);
        public override long GetItemId(int position) => position;
        public int GetPosition(Java.Lang.Object item) => items.FindIndex(i => Equals(Java.Lang.Object.Box(i), item));
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;

        public override View GetView(int position, View convertView, ViewGroup parent) => Bind(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Bind(position, convertView, parent, dropDownResource);

        View Bind(int position, View convertView, ViewGroup parent, int layout)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            // With no text view id, the first TextView anywhere in the item is used, while Android
            // requires the inflated root itself to be a TextView and throws IllegalStateException
            // otherwise.
            var text = textViewResourceId != 0 ? view.FindViewById<TextView>(textViewResourceId) : view as TextView ?? view.All().OfType<TextView>().FirstOrDefault();
            if (text == null)
                throw new Java.Lang.Exception("ArrayAdapter requires the resource ID to be a TextView");
            // A null item gives empty text here, while Android calls toString on the item and
            // fails on null.
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, (IList)objects.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, objects) { }
    }

    /// <summary>Binds every item of an adapter as a child view when the adapter is set.</summary>
    internal sealed class AdapterBinding
    {
        readonly View owner;
        readonly List<View> views = new List<View>();
        IAdapter adapter;
        public AdapterBinding(View owner) { this.owner = owner; }
        public IReadOnlyList<View> Views => views;
        public event Action Bound;

        public IAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                Bind();
            }
        }

        /// <summary>
        /// Every position is inflated up front and convertView is always null. A rebind happens
        /// only when Adapter is set, whereas Android creates views lazily for visible rows and
        /// refreshes them on data-set change notifications.
        /// </summary>
        void Bind()
        {
            var group = owner as ViewGroup;
            group?.RemoveAllViews();
            views.Clear();
            if (adapter == null)
                return;
            for (int i = 0; i < adapter.Count; i++)
            {
                var v = adapter.GetView(i, null, group);
                views.Add(v);
                if (group != null && v != null && v.Parent == null)
                    group.AddView(v);
            }
            Bound?.Invoke();
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        internal readonly AdapterBinding binding;
        int selected = -1, reported = -1;

        protected AdapterView(Context context) : base(context)
        {
            binding = new AdapterBinding(this);
            binding.Bound += () => { if (this is AbsSpinner) SelectionChanged(SelectedItemPosition < 0 || SelectedItemPosition >= Count ? (Count > 0 ? 0 : -1) : SelectedItemPosition); };
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int Count => binding.Adapter?.Count ?? 0;
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && selected < Count ? binding.Adapter.GetItem(selected) : null;
        public View SelectedView => binding.Views.ElementAtOrDefault(selected);
        public Java.Lang.Object GetItemAtPosition(int position) => binding.Adapter?.GetItem(position);

        /// <summary>The bound item views, one per adapter position.</summary>
        public IReadOnlyList<View> Items => binding.Views;

        public virtual void SetSelection(int position) => SelectionChanged(position);

        /// <summary>Forgets the selection and what was reported, as a spinner does when it is given a new adapter.</summary>
        internal void ResetSelection() { selected = -1; reported = -1; }

        /// <summary>A new selection is reported to ItemSelected after the current work, once per change, as Android does on layout.</summary>
        void SelectionChanged(int position)
        {
            selected = position;
            AndroidSystem.Post(() =>
            {
                if (selected == reported)
                    return;
                reported = selected;
                if (selected >= 0 && selected < Count)
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, SelectedView, selected, binding.Adapter.GetItemId(selected)));
            });
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }

    }

    public abstract class AdapterView<T> : AdapterView where T : IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        public virtual T Adapter { get => (T)binding.Adapter; set => binding.Adapter = value; }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }


    /// <summary>
    /// This accepts any list adapter, whereas Android's ExpandableListView throws when it is given
    /// a plain ListAdapter instead of an ExpandableListAdapter.
    /// </summary>
    public class ExpandableListView : ListView
    {
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public ExpandableListView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }
        public ExpandableListView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context) { }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(Android.App.Application.Context) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }

        /// <summary>As on Android, a new adapter selects its first item and reports it, even at the position selected before.</summary>
        public override ISpinnerAdapter Adapter { get => base.Adapter; set { ResetSelection(); base.Adapter = value; } }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        protected internal override void ApplyXml(XElement e)
        {
            base.ApplyXml(e);
            var entries = AppResources.Attr(e, "entries");
            if (entries != null)
                Adapter = new ArrayAdapter(Context, Android.Resource.Layout.SimpleSpinnerItem, AppResources.GetStringArray(AppResources.ResolveResource("Array", entries)));
        }
    }
}
