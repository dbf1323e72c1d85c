// Stands in for the Android system itself: the main (UI) thread and its message queue, the
// activity stack, the windows of shown dialogs, the device folder, and the records of what the
// app showed or sent out of the app (toasts, notifications, outside intents). The Device
// (stubs/Device) drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Android.Host
{
    public static class AndroidSystem
    {
        static readonly object gate = new object();
        static readonly Queue<Action> queue = new Queue<Action>();
        static readonly List<DateTime> delayed = new List<DateTime>();
        static readonly HashSet<Timer> timers = new HashSet<Timer>();
        static Thread uiThread;
        static bool busy;
        static DateTime lastBusy = DateTime.Now;
        static Assembly app;

        public static readonly List<Android.App.Activity> Activities = new List<Android.App.Activity>();
        public static readonly List<Android.App.Dialog> Dialogs = new List<Android.App.Dialog>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<string> Notifications = new List<string>();
        public static readonly List<Android.Content.Intent> OutsideIntents = new List<Android.Content.Intent>();
        public static readonly List<string> Crashes = new List<string>();
        public static readonly Dictionary<Type, Android.App.Service> Services = new Dictionary<Type, Android.App.Service>();
        public static readonly List<Tuple<Android.Content.BroadcastReceiver, Android.Content.IntentFilter, Android.Content.Context>> Receivers = new List<Tuple<Android.Content.BroadcastReceiver, Android.Content.IntentFilter, Android.Content.Context>>();
        public static readonly List<Tuple<long, Android.App.PendingIntent>> Alarms = new List<Tuple<long, Android.App.PendingIntent>>();
        public static readonly DateTime BootTime = DateTime.Now;

        /// <summary>The last value given to the scanner; ScanReceived tells a waiting scanner about a new one.</summary>
        public static string LastScan;
        public static event Action<string> ScanReceived;

        public static void Scan(string value)
        {
            LastScan = value;
            ScanReceived?.Invoke(value);
        }

        /// <summary>Answers the file chooser the app started; null when none waits.</summary>
        internal static Action<Android.App.Result, Android.Content.Intent> PendingPick;

        /// <summary>
        /// Answers the waiting file chooser as its user would: Ok with the files (one as the data's
        /// file URI, several as ClipData), or Canceled when none are given. False when none waits.
        /// </summary>
        public static bool Pick(params string[] paths)
        {
            var answer = PendingPick;
            if (answer == null)
                return false;
            PendingPick = null;
            if (paths.Length == 0)
            {
                answer(Android.App.Result.Canceled, null);
                return true;
            }
            var items = paths.Select(p => new Android.Content.ClipData.Item(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(p))))).ToList();
            var data = new Android.Content.Intent();
            if (items.Count == 1)
                data.Data = items[0].Uri;
            else
            {
                data.ClipData = new Android.Content.ClipData(items[0]);
                foreach (var item in items.Skip(1))
                    data.ClipData.AddItem(item);
            }
            answer(Android.App.Result.Ok, data);
            return true;
        }

        public static string DeviceDir
        {
            get
            {
                var dir = Path.GetFullPath(Environment.GetEnvironmentVariable("TALRIVIA_DEVICE_DIR") ?? "device");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string DevicePath(params string[] parts)
        {
            var path = Path.Combine(new[] { DeviceDir }.Concat(parts).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The app assembly (TALRIVIA.Droid.dll); found among the loaded ones if not set.</summary>
        public static Assembly App
        {
            get
            {
                return app ?? (app = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetType(a.GetName().Name + ".Resource") != null));
            }
            set { app = value; }
        }

        public static string AppDir => Path.GetDirectoryName(App.Location);

        public static Type ResourceClass(string kind) => App?.GetType(App.GetName().Name + ".Resource+" + kind);

        public static Android.App.Activity Top => Activities.LastOrDefault(a => !a.IsFinishing);

        // ---- the UI thread ----

        public static bool IsUiThread => Thread.CurrentThread == uiThread;

        public static void Start()
        {
            lock (gate)
            {
                if (uiThread != null)
                    return;
                uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
                uiThread.Start();
            }
        }

        static void Loop()
        {
            // As on Android, the main thread has a synchronization context that posts to its queue.
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            while (true)
            {
                Action action;
                lock (gate)
                {
                    while (queue.Count == 0)
                    {
                        busy = false;
                        Monitor.PulseAll(gate);
                        Monitor.Wait(gate);
                    }
                    action = queue.Dequeue();
                    busy = true;
                    lastBusy = DateTime.Now;
                }
                Run(action);
                lock (gate)
                    lastBusy = DateTime.Now;
            }
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => AndroidSystem.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Runs an action, recording (as the app crashing) any exception it lets out.</summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                var e = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                lock (Crashes)
                    Crashes.Add(e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine("Unhandled exception on the UI thread: " + e);
            }
        }

        public static void Post(Action action)
        {
            Start();
            lock (gate)
            {
                queue.Enqueue(action);
                lastBusy = DateTime.Now;
                Monitor.PulseAll(gate);
            }
        }

        public static void PostDelayed(Action action, long delayMillis)
        {
            if (delayMillis <= 0)
            {
                Post(action);
                return;
            }
            var due = DateTime.Now.AddMilliseconds(delayMillis);
            lock (gate)
                delayed.Add(due);
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (gate)
                {
                    delayed.Remove(due);
                    timers.Remove(timer);
                    Post(action);
                }
            });
            lock (gate)
                timers.Add(timer);
            timer.Change(delayMillis, Timeout.Infinite);
        }

        public static void RunOnUi(Action action)
        {
            if (IsUiThread)
                action();
            else
                Post(action);
        }

        /// <summary>Runs a function on the UI thread and waits for its result.</summary>
        public static T Invoke<T>(Func<T> func)
        {
            if (IsUiThread)
                return func();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw error is TargetInvocationException && error.InnerException != null ? error.InnerException : error;
            return result;
        }

        public static void Invoke(Action action) => Invoke<object>(() => { action(); return null; });

        /// <summary>
        /// Waits until the UI queue has been quiet for quietMillis (delayed work that falls due within
        /// that window counts as pending; a repeating one-second tick does not hold the screen busy),
        /// or until capMillis have passed.
        /// </summary>
        public static void WaitIdle(int quietMillis = 300, int capMillis = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(capMillis);
            lock (gate)
            {
                while (DateTime.Now < end)
                {
                    bool pending = busy || queue.Count > 0 || delayed.Any(d => d <= DateTime.Now.AddMilliseconds(quietMillis));
                    var quiet = (DateTime.Now - lastBusy).TotalMilliseconds;
                    if (!pending && quiet >= quietMillis)
                        return;
                    Monitor.Wait(gate, 50);
                }
            }
        }

        /// <summary>Counts restarts: a Handler made before one belongs to the ended process.</summary>
        public static int Generation { get; private set; }

        /// <summary>Ends the app (as a restart does) on the UI thread; the Device then starts it again.</summary>
        public static void Reset()
        {
            Invoke(() => Android.App.AppReset.Reset());
            Generation++;
            WaitIdle();
        }

        // ---- records ----

        public static void Record(List<string> list, string text)
        {
            lock (list)
                list.Add(text);
        }
    }
}
