// Stands in for Mono.Android's Android.App namespace: activities and their stack (lifecycle,
// results, permissions, options menus), the application context, fragments with their manager,
// transactions and back stack, dialogs, alert dialogs, dialog fragments, date and time pickers,
// services, notifications, pending intents and alarms. Everything runs on the UI thread of
// Android.Host.AndroidSystem.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }
    public enum AlarmType { ElapsedRealtimeWakeup = 2 }
    public enum NotificationImportance { High = 4 }
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824 }
    [Flags] public enum PopBackStackFlags { Inclusive = 1 }
    public enum StartCommandResult { Sticky = 1, NotSticky = 2 }
    [Flags] public enum StartCommandFlags { }
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Label { get; set; }
    }

    /// <summary>The application: its context and its package name (from Properties/AndroidManifest.xml beside the app).</summary>
    public class Application : ContextWrapper
    {
        static Application context;
        static string package;
        public Application() { }
        public static Context Context => context ?? (context = new Application());

        internal static string Package
        {
            get
            {
                if (package == null)
                {
                    var manifest = AndroidSystem.App == null ? null : Path.Combine(AndroidSystem.AppDir, "Properties", "AndroidManifest.xml");
                    package = manifest != null && File.Exists(manifest) ? (string)XDocument.Load(manifest).Root.Attribute("package") : null;
                    package = package ?? "com.talrivia.droid";
                }
                return package;
            }
        }
    }

    public class ActivityManager : Java.Lang.Object { }

    public class Activity : ContextWrapper
    {
        internal int state;                  // 0 destroyed / new, 1 creating, 2 created, 3 started, 4 resumed
        internal Activity caller;
        internal Fragment callerFragment;
        internal int requestCode = -1;
        internal Menu optionsMenu;
        FragmentManager fragmentManager;
        LinearLayout content;

        public Activity() { }

        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; private set; }
        public FragmentManager FragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public View CurrentFocus => content?.FindFocus();

        /// <summary>The root of the activity's views (its content frame).</summary>
        public ViewGroup ContentView => content ?? (content = new LinearLayout(this) { Id = Android.Resource.Id.Content });

        public virtual void SetContentView(int layoutResID)
        {
            ContentView.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, ContentView, true);
        }

        public View FindViewById(int id) => content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void RunOnUiThread(Action action) => AndroidSystem.RunOnUi(action);

        protected virtual void OnCreate(Bundle savedInstanceState) => state = 1;
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed()
        {
            if (!FragmentManager.PopBackStackImmediate())
                Finish();
        }

        public virtual void Finish() => ActivityStack.Finish(this);

        public override void StartActivity(Intent intent) => ActivityStack.Start(intent, this, null, -1);

        /// <summary>Every permission is granted: the result comes back on the UI thread.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            AndroidSystem.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Android.Content.PM.Permission.Granted).ToArray()));
        }

        internal void InvalidateOptionsMenu() => optionsMenu = null;

        /// <summary>The options menu, built when first needed after it was invalidated.</summary>
        public IMenu OptionsMenu
        {
            get
            {
                if (optionsMenu == null)
                {
                    optionsMenu = new Menu();
                    OnCreateOptionsMenu(optionsMenu);
                    foreach (var f in FragmentManager.Active.Where(f => f.HasOptionsMenu && f.state >= 2))
                        f.OnCreateOptionsMenu(optionsMenu, MenuInflater);
                }
                return optionsMenu;
            }
        }

        /// <summary>Selects an options menu item: the activity first, then its fragments.</summary>
        public bool SelectOptionsItem(IMenuItem item)
        {
            if (OnOptionsItemSelected(item))
                return true;
            return FragmentManager.Active.Where(f => f.HasOptionsMenu && f.state >= 2).Any(f => f.OnOptionsItemSelected(item));
        }

        internal void Deliver(int code, Result result, Intent data, Fragment fragment)
        {
            if (fragment != null)
                fragment.OnActivityResult(code, result, data);
            else
                OnActivityResult(code, result, data);
        }

        /// <summary>
        /// OnCreate always gets null here and OnSaveInstanceState is never called, so a
        /// savedInstanceState check always sees a first creation. Android passes the saved bundle
        /// when it recreates an activity.
        /// </summary>
        internal void Create() { state = 1; OnCreate(null); state = 2; FragmentManager.MoveAll(); }
        internal void Start() { OnStart(); state = 3; FragmentManager.MoveAll(); }
        internal void Resume() { OnResume(); state = 4; FragmentManager.MoveAll(); optionsMenu = null; }
        internal void Pause() { state = 3; FragmentManager.MoveAll(); OnPause(); }
        internal void Stop() { state = 2; FragmentManager.MoveAll(); OnStop(); }
        internal void Destroy()
        {
            state = 0;
            IsDestroyed = true;
            FragmentManager.MoveAll();
            OnDestroy();
            lock (AndroidSystem.Dialogs)
                AndroidSystem.Dialogs.RemoveAll(d => d.Context == this);
        }
    }

    /// <summary>Starts and finishes activities on the UI thread, and answers intents that leave the app.</summary>
    internal static class ActivityStack
    {
        internal static void Start(Intent intent, Activity caller, Fragment fragment, int requestCode)
        {
            AndroidSystem.Post(() =>
            {
                if (intent.ComponentType != null && typeof(Activity).IsAssignableFrom(intent.ComponentType))
                    Launch(intent, caller, fragment, requestCode);
                else
                    Outside(intent, caller, fragment, requestCode);
            });
        }

        static void Launch(Intent intent, Activity caller, Fragment fragment, int requestCode)
        {
            var stack = AndroidSystem.Activities;
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                foreach (var a in stack.ToList())
                    Finish(a, false);
            else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var existing = stack.LastOrDefault(a => a.GetType() == intent.ComponentType);
                if (existing != null)
                    foreach (var a in stack.Skip(stack.IndexOf(existing)).ToList())
                        Finish(a, false);
            }
            var previous = AndroidSystem.Top;
            previous?.Pause();
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            activity.caller = caller;
            activity.callerFragment = fragment;
            activity.requestCode = requestCode;
            stack.Add(activity);
            activity.Create();
            if (activity.IsFinishing && !stack.Contains(activity))
                return;
            activity.Start();
            activity.Resume();
            previous?.Stop();
        }

        /// <summary>
        /// An intent for another app is recorded. The camera writes a small picture to the file the
        /// app named (EXTRA_OUTPUT) and answers Ok; a file chooser (GET_CONTENT) waits for the
        /// Device's answer (AndroidSystem.Pick); any other app answers Canceled.
        /// </summary>
        static void Outside(Intent intent, Activity caller, Fragment fragment, int requestCode)
        {
            lock (AndroidSystem.OutsideIntents)
                AndroidSystem.OutsideIntents.Add(intent);
            // An intent for another app without a request code is only recorded here, and the
            // caller is not paused or stopped. On Android, starting the home screen, for instance,
            // sends this app to the background.
            if (requestCode < 0 || caller == null)
                return;
            var target = intent.Action == Intent.ActionChooser ? intent.GetParcelableExtra(Intent.ExtraIntent) as Intent : intent;
            if (target?.Action == Intent.ActionGetContent)
            {
                AndroidSystem.PendingPick = (pickResult, data) => caller.Deliver(requestCode, pickResult, data, fragment);
                return;
            }
            var result = Result.Canceled;
            if (intent.Action == Android.Provider.MediaStore.ActionImageCapture && intent.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) is Android.Net.Uri output)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(output.Path));
                File.WriteAllBytes(output.Path, Camera.Picture);
                result = Result.Ok;
            }
            caller.Deliver(requestCode, result, null, fragment);
        }

        internal static void Finish(Activity activity) => AndroidSystem.Post(() => Finish(activity, true));

        static void Finish(Activity activity, bool resumeNext)
        {
            var stack = AndroidSystem.Activities;
            if (!stack.Contains(activity))
                return;
            activity.IsFinishing = true;
            bool wasTop = stack.Last() == activity;
            if (activity.state >= 4)
                activity.Pause();
            stack.Remove(activity);
            var next = stack.LastOrDefault();
            if (wasTop && resumeNext && next != null)
            {
                if (next.state < 3)
                    next.Start();
                // The caller always receives Canceled here, since no result can be set. Android
                // delivers the result the finished activity set, and Canceled only when none was
                // set.
                if (activity.requestCode >= 0 && activity.caller == next)
                    next.Deliver(activity.requestCode, Result.Canceled, null, activity.callerFragment);
                next.Resume();
            }
            else if (activity.requestCode >= 0 && activity.caller != null && stack.Contains(activity.caller))
                activity.caller.Deliver(activity.requestCode, Result.Canceled, null, activity.callerFragment);
            if (activity.state >= 3)
                activity.Stop();
            activity.Destroy();
        }
    }

    internal static class AppReset
    {
        /// <summary>Ends the app as a restart does: every activity destroyed, dialogs gone, services stopped, receivers dropped, preferences read again.</summary>
        internal static void Reset()
        {
            foreach (var a in AndroidSystem.Activities.AsEnumerable().Reverse().ToList())
            {
                a.IsFinishing = true;
                AndroidSystem.Activities.Remove(a);
                if (a.state >= 4)
                    a.Pause();
                if (a.state >= 3)
                    a.Stop();
                a.Destroy();
            }
            lock (AndroidSystem.Dialogs)
                AndroidSystem.Dialogs.Clear();
            AndroidSystem.PendingPick = null;
            List<Type> services;
            lock (AndroidSystem.Services)
                services = AndroidSystem.Services.Keys.ToList();
            foreach (var s in services)
                ServiceManager.Stop(s);
            lock (AndroidSystem.Receivers)
                AndroidSystem.Receivers.Clear();
            SharedPreferences.Reload();
        }
    }

    /// <summary>The picture the camera answers with: a 1x1 JPEG.</summary>
    internal static class Camera
    {
        internal static readonly byte[] Picture = Convert.FromBase64String(
            "/9j/4AAQSkZJRgABAQEASABIAAD/2wBDAP//////////////////////////////////////////////////////////////////////////////////////wgALCAABAAEBAREA/8QAFBABAAAAAAAAAAAAAAAAAAAAAP/aAAgBAQABPxA=");
    }

    public class Fragment : Java.Lang.Object
    {
        internal int state;                  // 0 initial, 1 created, 2 view created, 3 started, 4 resumed
        internal int containerId;
        public Fragment() { }

        public Activity Activity { get; internal set; }
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; internal set; }
        public Bundle Arguments { get; set; }
        public Fragment TargetFragment { get; private set; }
        public bool RetainInstance { get; set; }
        public string Tag { get; internal set; }
        public View View { get; internal set; }
        public bool IsAdded => state > 0 && Activity != null;
        public bool HasOptionsMenu { get; private set; }

        /// <summary>
        /// requestCode is dropped here; Android keeps it as TargetRequestCode.
        /// </summary>
        public void SetTargetFragment(Fragment fragment, int requestCode) => TargetFragment = fragment;
        public void SetHasOptionsMenu(bool hasMenu) { HasOptionsMenu = hasMenu; Activity?.InvalidateOptionsMenu(); }
        public void StartActivity(Intent intent) => ActivityStack.Start(intent, Activity, null, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => ActivityStack.Start(intent, Activity, this, requestCode);

        /// <summary>Every permission is granted: the result comes back on the UI thread.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            AndroidSystem.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Android.Content.PM.Permission.Granted).ToArray()));
        }

        public virtual void OnAttach(Context context) { if (context is Activity a) OnAttach(a); }
        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>The inflater handed to OnCreateView; a dialog fragment makes its dialog here first.</summary>
        internal virtual LayoutInflater ViewInflater() => LayoutInflater.From(Activity);

        /// <summary>Brings the fragment up or down its lifecycle to the given state.</summary>
        internal void MoveTo(int target)
        {
            if (state < 1 && target >= 1)
            {
                OnAttach((Context)Activity);
                OnCreate(null);
                state = 1;
            }
            if (state < 2 && target >= 2)
            {
                var container = containerId == 0 ? null : Activity.ContentView.FindViewById(containerId) as ViewGroup;
                if (containerId != 0 && container == null)
                    throw new Java.Lang.Exception("No view found for id 0x" + containerId.ToString("x") + " (" + AppResources.Name("Id", containerId) + ") for fragment " + GetType().Name);
                View = OnCreateView(ViewInflater(), container, null);
                if (View != null && container != null)
                    container.AddView(View);
                if (View != null)
                    OnViewCreated(View, null);
                OnActivityCreated(null);
                OnViewStateRestored(null);
                state = 2;
            }
            if (state < 3 && target >= 3)
            {
                OnStart();
                state = 3;
            }
            if (state < 4 && target >= 4)
            {
                OnResume();
                state = 4;
            }
            if (state > 3 && target < 4)
            {
                state = 3;
                OnPause();
            }
            if (state > 2 && target < 3)
            {
                state = 2;
                OnStop();
            }
            if (state > 1 && target < 2)
            {
                state = 1;
                OnDestroyView();
                (View?.Parent as ViewGroup)?.RemoveView(View);
                View = null;
            }
            if (state > 0 && target < 1)
            {
                state = 0;
                OnDestroy();
                OnDetach();
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity host;
        internal readonly List<Fragment> Active = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();

        internal FragmentManager(Activity host) { this.host = host; }

        /// <summary>The state fragments follow: their host's.</summary>
        int HostState => host.state == 1 ? 2 : host.state;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public int BackStackEntryCount => backStack.Count;
        public IList<Fragment> Fragments => Active.ToList();
        public Fragment FindFragmentByTag(string tag) => Active.LastOrDefault(f => f.Tag == tag) ?? backStack.SelectMany(t => t.Removed).LastOrDefault(f => f.Tag == tag);

        public void PopBackStack() => AndroidSystem.Post(() => PopBackStackImmediate());
        public void PopBackStack(string name, PopBackStackFlags flags) => AndroidSystem.Post(() => PopBackStackImmediate(name, flags));

        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0)
                return false;
            Pop(backStack.Last());
            return true;
        }

        public bool PopBackStackImmediate(string name, PopBackStackFlags flags)
        {
            // With a null name, this pops only the top entry when Inclusive is set and nothing
            // when it is not. Android pops the whole stack with Inclusive and the top entry
            // without it.
            int index = name == null ? backStack.Count - 1 : backStack.FindLastIndex(t => t.Name == name);
            if (index < 0)
                return false;
            if ((flags & PopBackStackFlags.Inclusive) == 0)
                index++;
            if (index >= backStack.Count)
                return false;
            while (backStack.Count > index)
                Pop(backStack.Last());
            return true;
        }

        void Pop(FragmentTransaction t)
        {
            backStack.Remove(t);
            foreach (var op in t.Done.AsEnumerable().Reverse())
            {
                if (op.Item1 == "add")
                    Remove(op.Item2, false);
                else if (op.Item1 == "remove")
                    Add(op.Item2, op.Item2.containerId, op.Item2.Tag);
            }
            host.InvalidateOptionsMenu();
        }

        internal void Execute(FragmentTransaction t)
        {
            foreach (var op in t.Ops)
            {
                var f = op.Item2;
                if (op.Item1 == "replace")
                    foreach (var old in Active.Where(a => a.containerId == op.Item3 && a != f).ToList())
                    {
                        Remove(old, t.AddedToBackStack);
                        t.Done.Add(Tuple.Create("remove", old));
                    }
                Add(f, op.Item3, op.Item4);
                t.Done.Add(Tuple.Create("add", f));
            }
            if (t.AddedToBackStack)
            {
                backStack.Add(t);
            }
            host.InvalidateOptionsMenu();
        }

        void Add(Fragment f, int containerId, string tag)
        {
            if (Active.Contains(f))
                return;
            f.containerId = containerId;
            f.Tag = tag ?? f.Tag;
            f.Activity = host;
            f.FragmentManager = this;
            Active.Add(f);
            f.MoveTo(HostState);
        }

        internal void Remove(Fragment f, bool keep)
        {
            if (!Active.Remove(f))
                return;
            f.MoveTo(keep ? 1 : 0);
        }

        /// <summary>Brings every fragment to the host's state.</summary>
        internal void MoveAll()
        {
            int s = HostState;
            foreach (var f in (s >= 2 ? Active.ToList() : Active.AsEnumerable().Reverse().ToList()))
                if (Active.Contains(f))
                    f.MoveTo(s);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        internal readonly List<Tuple<string, Fragment, int, string>> Ops = new List<Tuple<string, Fragment, int, string>>();
        internal readonly List<Tuple<string, Fragment>> Done = new List<Tuple<string, Fragment>>();
        internal bool AddedToBackStack;
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal string Name;
        internal IEnumerable<Fragment> Removed => Done.Where(d => d.Item1 == "remove").Select(d => d.Item2);

        FragmentTransaction Op(string op, Fragment f, int containerId = 0, string tag = null)
        {
            // As on Android, an added fragment knows its manager before the transaction runs, so a
            // Dismiss right after Show removes it.
            f.FragmentManager = manager;
            Ops.Add(Tuple.Create(op, f, containerId, tag));
            return this;
        }
        public FragmentTransaction Add(Fragment fragment, string tag) => Op("add", fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op("replace", fragment, containerViewId);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op("replace", fragment, containerViewId, tag);
        public FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; Name = name; return this; }

        /// <summary>Runs the transaction on the UI thread, after the current work, as Android does.</summary>
        public int Commit()
        {
            if (committed)
                throw new Java.Lang.Exception("commit already called");
            committed = true;
            AndroidSystem.Post(() => manager.Execute(this));
            // Every back-stack commit returns 0 here; Android returns the new entry's own
            // identifier.
            return AddedToBackStack ? 0 : -1;
        }
    }

    /// <summary>A window shown on top of the activity; AndroidSystem.Dialogs holds the shown ones in order.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal DialogFragment owner;
        FrameLayout content;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }

        /// <summary>The root of the dialog's views.</summary>
        public virtual ViewGroup ContentView => content ?? (content = new FrameLayout(Context) { Id = Android.Resource.Id.Content });

        public void SetContentView(View view)
        {
            (view.Parent as ViewGroup)?.RemoveView(view);
            ContentView.RemoveAllViews();
            ContentView.AddView(view);
        }

        public virtual void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored here; on Android it decides whether a touch outside the dialog cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        /// <summary>
        /// Ignored here; on Android the message is sent when the dialog is dismissed.
        /// </summary>
        public void SetDismissMessage(Message msg) { }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            lock (AndroidSystem.Dialogs)
            {
                AndroidSystem.Dialogs.Remove(this);
                AndroidSystem.Dialogs.Add(this);
            }
        }

        public void Hide()
        {
            IsShowing = false;
            lock (AndroidSystem.Dialogs)
                AndroidSystem.Dialogs.Remove(this);
        }

        public virtual void Dismiss()
        {
            bool was;
            lock (AndroidSystem.Dialogs)
                was = AndroidSystem.Dialogs.Remove(this);
            if (!was && !IsShowing)
                return;
            IsShowing = false;
            owner?.OnDismiss(this);
        }

        public void Cancel()
        {
            owner?.OnCancel(this);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        LinearLayout frame;
        View customView;

        protected internal AlertDialog(Context context) : base(context) { }

        public string Message { get; private set; }

        /// <summary>The list of items set with SetItems, if any.</summary>
        public ListView ListView { get; private set; }

        /// <summary>The dialog's views: its custom view, its item list and its buttons.</summary>
        public override ViewGroup ContentView
        {
            get
            {
                if (frame == null)
                    frame = new LinearLayout(Context) { Id = Android.Resource.Id.Content };
                frame.RemoveAllViews();
                if (customView != null)
                {
                    (customView.Parent as ViewGroup)?.RemoveView(customView);
                    frame.AddView(customView);
                }
                if (ListView != null)
                {
                    (ListView.Parent as ViewGroup)?.RemoveView(ListView);
                    frame.AddView(ListView);
                }
                foreach (var b in buttons.OrderBy(b => b.Key))
                {
                    (b.Value.Parent as ViewGroup)?.RemoveView(b.Value);
                    frame.AddView(b.Value);
                }
                return frame;
            }
        }

        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => customView = view;
        public Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text, Id = 0x01020019 - 1 - whichButton };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            buttons[whichButton] = button;
        }

        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)whichButton, text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);

        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            ListView = new ListView(Context);
            ListView.Adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SelectDialogItem, items);
            ListView.ItemClick += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(e.Position));
                Dismiss();
            };
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();
            public Builder(Context context) { this.context = context; }
            Builder Step(Action<AlertDialog> step) { steps.Add(step); return this; }
            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(DialogButtonType.Positive, text, handler));
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetItems(items, handler));

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                foreach (var step in steps)
                    step(dialog);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class DialogFragment : Fragment, IDialogInterface
    {
        bool dismissed;

        public DialogFragment() { }
        public Dialog Dialog { get; private set; }
        public bool ShowsDialog { get; set; } = true;
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnDismiss(IDialogInterface dialog) { if (!dismissed) Remove(); }
        public virtual void OnCancel(IDialogInterface dialog) { }

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            return transaction.Add(this, tag).Commit();
        }

        public void Dismiss()
        {
            if (dismissed)
                return;
            dismissed = true;
            Dialog?.Dismiss();
            Remove();
        }

        void Remove()
        {
            dismissed = true;
            var manager = FragmentManager;
            if (manager != null)
                AndroidSystem.Post(() => manager.Remove(this, false));
        }

        internal override LayoutInflater ViewInflater()
        {
            if (ShowsDialog && Dialog == null)
            {
                Dialog = OnCreateDialog(null);
                Dialog.owner = this;
                Dialog.SetCancelable(Cancelable);
            }
            return base.ViewInflater();
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            if (ShowsDialog && Dialog != null && View != null)
                Dialog.SetContentView(View);
        }

        public override void OnStart()
        {
            if (Dialog != null)
            {
                Dialog.SetCancelable(Cancelable && Dialog.Cancelable);
                Dialog.Show();
            }
        }

        public override void OnStop() => Dialog?.Hide();

        public override void OnDestroyView()
        {
            if (Dialog != null)
            {
                dismissed = true;
                Dialog.Dismiss();
                Dialog = null;
            }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetView(DatePicker);
            if (callBack != null)
                DateSet += callBack;
            SetButton(DialogButtonType.Positive, "OK", (s, e) => DateSet?.Invoke(this, new DateSetEventArgs(DatePicker.DateTime)));
            SetButton(DialogButtonType.Negative, "Cancel", null);
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth)
            : this(context, (EventHandler<DateSetEventArgs>)null, year, monthOfYear, dayOfMonth)
        {
            DateSet += (s, e) => listener?.OnDateSet(DatePicker, e.Year, e.MonthOfYear, e.DayOfMonth);
        }

        public DatePicker DatePicker { get; }
        public event EventHandler<DateSetEventArgs> DateSet;
        public void UpdateDate(DateTime date) => DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);

        public interface IOnDateSetListener : IJavaObject { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
            public int Year => Date.Year;
            public int MonthOfYear => Date.Month - 1;
            public int DayOfMonth => Date.Day;
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly TimePicker picker;

        /// <summary>
        /// is24HourView is ignored here; on Android it chooses the 12- or 24-hour display.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            SetView(picker);
            if (callBack != null)
                TimeSet += callBack;
            SetButton(DialogButtonType.Positive, "OK", (s, e) => TimeSet?.Invoke(this, new TimeSetEventArgs(picker.Hour, picker.Minute)));
            SetButton(DialogButtonType.Negative, "Cancel", null);
        }

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : this(context, (EventHandler<TimeSetEventArgs>)null, hourOfDay, minute, is24HourView)
        {
            TimeSet += (s, e) => listener?.OnTimeSet(picker, e.HourOfDay, e.Minute);
        }

        public event EventHandler<TimeSetEventArgs> TimeSet;
        public void UpdateTime(int hourOfDay, int minuteOfHour) { picker.Hour = hourOfDay; picker.Minute = minuteOfHour; }

        public interface IOnTimeSetListener : IJavaObject { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    public abstract class Service : ContextWrapper
    {
        protected Service() { }
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
        /// <summary>
        /// Only posts the notification here; Android also makes the service a foreground service.
        /// </summary>
        public void StartForeground(int id, Notification notification) => NotificationManager.Post(id, notification);
        /// <summary>
        /// Does nothing here; Android takes away the foreground state and, when the argument is
        /// true, removes the notification.
        /// </summary>
        public void StopForeground(bool removeNotification) { }
        public void StopSelf() => AndroidSystem.Post(() => ServiceManager.Stop(GetType()));
    }

    /// <summary>Creates services on their first start, hands them each start command, and destroys them when stopped.</summary>
    internal static class ServiceManager
    {
        static int startId;

        internal static void Start(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null || !typeof(Service).IsAssignableFrom(type))
                return;
            Service service;
            bool created = false;
            lock (AndroidSystem.Services)
            {
                if (!AndroidSystem.Services.TryGetValue(type, out service))
                {
                    service = (Service)Activator.CreateInstance(type, true);
                    AndroidSystem.Services[type] = service;
                    created = true;
                }
            }
            if (created)
                service.OnCreate();
            service.OnStartCommand(intent, 0, ++startId);
        }

        internal static void Stop(Type type)
        {
            Service service;
            lock (AndroidSystem.Services)
            {
                if (type == null || !AndroidSystem.Services.TryGetValue(type, out service))
                    return;
                AndroidSystem.Services.Remove(type);
            }
            service.OnDestroy();
        }
    }

    public class Notification : Java.Lang.Object
    {
        public const string CategoryService = "service";
        public Notification() { }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string Category { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public override string ToString() => string.Join(": ", new[] { Title, Text }.Where(s => !string.IsNullOrEmpty(s)));

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetCategory(string category) { n.Category = category; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Notification Build() => n;
        }
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
    }

    /// <summary>Posted notifications are recorded for the Device to show (and tap: Posted[i].ContentIntent).</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public static readonly List<Notification> Posted = new List<Notification>();
        internal NotificationManager() { }
        public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);
        public void CreateNotificationChannel(NotificationChannel channel) { }
        public void Notify(int id, Notification notification) => Post(id, notification);
        internal static void Post(int id, Notification notification)
        {
            lock (AndroidSystem.Notifications)
            {
                Posted.Add(notification);
                AndroidSystem.Record(AndroidSystem.Notifications, "[" + (Posted.Count - 1) + "] #" + id + " " + notification);
            }
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly Context context;
        readonly string kind;

        PendingIntent(Context context, string kind, Intent intent) { this.context = context; this.kind = kind; Intent = intent; }
        public Intent Intent { get; }
        /// <summary>
        /// requestCode and flags are ignored here. On Android the request code is part of what
        /// makes two pending intents distinct, and flags such as OneShot limit how the intent can
        /// be sent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, "activity", intent);
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, "broadcast", intent);

        /// <summary>Performs the intent: starts the activity or sends the broadcast.</summary>
        public void Send()
        {
            var c = context ?? Application.Context;
            if (kind == "activity")
                c.StartActivity(Intent);
            else
                c.SendBroadcast(Intent);
        }

        public override string ToString() => kind + " " + Intent;
    }

    /// <summary>Alarms are recorded; the Device fires them.</summary>
    public class AlarmManager : Java.Lang.Object
    {
        internal AlarmManager() { }
        /// <summary>
        /// The alarm type is ignored and every call adds a new entry here; Android replaces an
        /// alarm already set with an equal PendingIntent.
        /// </summary>
        public void SetExactAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            lock (AndroidSystem.Alarms)
                AndroidSystem.Alarms.Add(Tuple.Create(triggerAtMillis, operation));
        }
    }
}
