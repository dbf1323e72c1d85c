// Stands in for Mono.Android's Android.Content namespace: Context (system services, storage
// folders under the device folder, activities, services and broadcasts), Intent, IntentFilter,
// BroadcastReceiver, shared preferences (saved to files in the device folder), clip data and the
// dialog-interface types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WindowService = "window";

        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => Application.Package;
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;
        public virtual Java.IO.File GetDatabasePath(string name) => new Java.IO.File(Path.Combine(AndroidSystem.DevicePath("data", "databases"), name));
        public virtual Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(type == null ? AndroidSystem.DevicePath("sdcard", "Android", "data", PackageName, "files") : AndroidSystem.DevicePath("sdcard", "Android", "data", PackageName, "files", type));

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
                return LayoutInflater.From(this);
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                {
                    switch (name)
                    {
                        case AlarmService: service = new AlarmManager(); break;
                        case ConnectivityService: service = new Android.Net.ConnectivityManager(); break;
                        case TelephonyService: service = new Android.Telephony.TelephonyManager(); break;
                        case InputMethodService: service = new Android.Views.InputMethods.InputMethodManager(); break;
                        case NotificationService: service = new NotificationManager(); break;
                        case WindowService: service = new WindowManager(); break;
                    }
                    services[name] = service;
                }
                return service;
            }
        }

        /// <summary>Every permission is granted on this device.</summary>
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => Android.Content.PM.Permission.Granted;

        public virtual void StartActivity(Intent intent) => ActivityStack.Start(intent, null, null, -1);

        public virtual ComponentName StartService(Intent service)
        {
            AndroidSystem.Post(() => ServiceManager.Start(service));
            return service.Component;
        }

        /// <summary>
        /// Android requires the service to call StartForeground soon after this, or the app is
        /// stopped; this stub only starts the service, as StartService does.
        /// </summary>
        public virtual ComponentName StartForegroundService(Intent service) => StartService(service);

        public virtual bool StopService(Intent service)
        {
            bool running;
            lock (AndroidSystem.Services)
                running = service.ComponentType != null && AndroidSystem.Services.ContainsKey(service.ComponentType);
            AndroidSystem.Post(() => ServiceManager.Stop(service.ComponentType));
            return running;
        }

        /// <summary>
        /// Android returns the current sticky broadcast that matches the filter, if there is one;
        /// this stub always returns null.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (AndroidSystem.Receivers)
                AndroidSystem.Receivers.Add(Tuple.Create(receiver, filter, this));
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (AndroidSystem.Receivers)
            {
                if (AndroidSystem.Receivers.RemoveAll(r => r.Item1 == receiver) == 0)
                    throw new Java.Lang.Exception("Receiver not registered: " + receiver);
            }
        }

        /// <summary>Delivers the intent, on the UI thread, to its receiver class or to each registered receiver whose filter matches.</summary>
        public virtual void SendBroadcast(Intent intent)
        {
            AndroidSystem.Post(() =>
            {
                if (intent.ComponentType != null)
                {
                    var receiver = (BroadcastReceiver)Activator.CreateInstance(intent.ComponentType, true);
                    AndroidSystem.Run(() => receiver.OnReceive(Application.Context, intent));
                    return;
                }
                List<Tuple<BroadcastReceiver, IntentFilter, Context>> targets;
                lock (AndroidSystem.Receivers)
                    targets = AndroidSystem.Receivers.Where(r => r.Item2.HasAction(intent.Action)).ToList();
                foreach (var t in targets)
                    AndroidSystem.Run(() => t.Item1.OnReceive(t.Item3, intent));
            });
        }
    }

    public class ContextWrapper : Context { }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000, GrantReadUriPermission = 1, NewTask = 0x10000000, ClearTask = 0x8000 }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type) { ClassName = type.FullName; }
        public string ClassName { get; }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
        public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Bundle extras = new Bundle();
        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Type = other.Type; ComponentType = other.ComponentType;
            Flags = other.Flags; ClipData = other.ClipData; extras.PutAll(other.extras); categories.AddRange(other.categories);
        }

        public Type ComponentType { get; set; }
        public ComponentName Component => ComponentType == null ? null : new ComponentName(ComponentType);
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ClipData ClipData { get; set; }
        public string Package { get; set; }
        public Bundle Extras => extras.Size() == 0 ? null : extras;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras.map[ExtraIntent] = target;
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public Intent SetClass(Context context, Type type) { ComponentType = type; return this; }

        public Intent PutExtra(string name, string value) { extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { extras.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, bool value) { extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { extras.PutParcelable(name, value); return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) { extras.PutParcelableArrayList(name, value); return this; }

        public string GetStringExtra(string name) => extras.GetString(name);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.GetBoolean(name, defaultValue);
        public Java.Lang.Object GetParcelableExtra(string name) => extras.GetParcelable(name);

        public int DescribeContents() => 0;
        /// <summary>
        /// This stub writes nothing to the parcel, while Android writes the intent's action, data,
        /// flags and extras.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }

        public override string ToString() => "Intent { " + string.Join(" ", new[] {
            Action == null ? null : "act=" + Action, Data == null ? null : "dat=" + Data, Type == null ? null : "typ=" + Type,
            ComponentType == null ? null : "cmp=" + ComponentType.Name,
            extras.Size() == 0 ? null : "extras=" + string.Join(",", extras.map.Select(kv => kv.Key + "=" + (kv.Value is Array a ? string.Join(";", a.Cast<object>()) : kv.Value)))
        }.Where(s => s != null)) + " }";
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) => actions.Add(action);
        public bool HasAction(string action) => actions.Contains(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class ClipData : Java.Lang.Object
    {
        readonly List<Item> items = new List<Item>();
        public ClipData(Item item) { items.Add(item); }
        public void AddItem(Item item) => items.Add(item);
        public int ItemCount => items.Count;
        public Item GetItemAt(int index) => items[index];

        public class Item : Java.Lang.Object
        {
            public Item(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
        }
    }

    /// <summary>Opens content by its file path (file:// uris and plain paths under the device folder).</summary>
    public abstract class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new FileContentResolver();
        class FileContentResolver : ContentResolver { }
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Path);
        /// <summary>
        /// This stub always returns null, while Android returns the provider's cursor for the
        /// query.
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
    }

    public class ContentUris
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => Android.Net.Uri.Parse(contentUri + "/" + id);
    }

    public interface IDialogInterface : IJavaObject { }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences : IJavaObject
    {
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }

    /// <summary>Preferences kept per name and saved to shared_prefs/&lt;name&gt;.xml in the device folder.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string file;

        internal static SharedPreferences Get(string name)
        {
            lock (open)
            {
                var file = Path.Combine(AndroidSystem.DevicePath("shared_prefs"), name + ".xml");
                if (!open.TryGetValue(file, out var prefs))
                    open[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        /// <summary>Forgets the loaded preferences so that they are read again from their files (a restart).</summary>
        internal static void Reload() { lock (open) open.Clear(); }

        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file))
                return;
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                var name = (string)e.Attribute("name");
                var v = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "boolean": values[name] = bool.Parse(v); break;
                    case "int": values[name] = int.Parse(v); break;
                    // Android also stores long, float and string-set values; this stub reads any
                    // element other than boolean and int back as a string.
                    default: values[name] = e.Value; break;
                }
            }
        }

        /// <summary>
        /// A stored value of another type gives the default here, while Android throws a
        /// ClassCastException.
        /// </summary>
        T Get<T>(string key, T defValue) { lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : defValue; }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Save()
        {
            XElement root;
            lock (values)
                root = new XElement("map", values.Select(kv => kv.Value is string s
                    ? new XElement("string", new XAttribute("name", kv.Key), s)
                    : new XElement(kv.Value is bool ? "boolean" : "int",
                        new XAttribute("name", kv.Key), new XAttribute("value", Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).ToLowerInvariant()))));
            lock (this)
                new XDocument(root).Save(file);
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly List<string> removed = new List<string>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { removed.Add(key); return this; }
            public bool Commit()
            {
                lock (prefs.values)
                {
                    if (clear)
                        prefs.values.Clear();
                    foreach (var key in removed)
                        prefs.values.Remove(key);
                    foreach (var kv in changes)
                    {
                        if (kv.Value == null)
                            prefs.values.Remove(kv.Key);
                        else
                            prefs.values[kv.Key] = kv.Value;
                    }
                }
                prefs.Save();
                // A failed write throws from Save here, while Android's Commit returns false.
                return true;
            }
        }
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public class PreferenceManager
    {
        /// <summary>The app's default preferences, named &lt;package&gt;_preferences as on Android.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Get(context.PackageName + "_preferences");
    }
}
