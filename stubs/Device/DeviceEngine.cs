// The Device's command engine: runs each command on the app's UI thread as a user's action,
// waits until the UI has settled, and answers with the screen (the activity, its fragments, the
// dialogs on top, each shown view with its id, type and text, and what the app showed or sent
// since the last command). Tests drive it in-process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Device
{
    public class DeviceEngine
    {
        int toastsSeen, notificationsSeen, outsideSeen, crashesSeen;

        /// <summary>Loads the app assembly (TALRIVIA.Droid beside the Device unless given).</summary>
        public DeviceEngine(Assembly app = null)
        {
            AndroidSystem.App = app ?? Assembly.Load("TALRIVIA.Droid");
            AndroidSystem.Start();
        }

        /// <summary>The activity whose [Activity] attribute has MainLauncher = true.</summary>
        public Type Launcher => AndroidSystem.App.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        /// <summary>Starts the launcher activity and answers with the screen.</summary>
        public string Start()
        {
            AndroidSystem.Post(() =>
            {
                Firebase.FirebaseApp.InitializeApp(Application.Context);
                var intent = new Intent(Application.Context, Launcher).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
                Application.Context.StartActivity(intent);
            });
            Settle();
            return Screen();
        }

        public string Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return Screen();
            string error = null;
            try
            {
                switch (parts[0])
                {
                    case "screen": break;
                    case "wait": return Wait(line.Trim().Substring(4).Trim());
                    case "restart": AndroidSystem.Reset(); return Start();
                    case "toasts": return Records();
                    default:
                        error = AndroidSystem.Invoke(() => Run(parts));
                        break;
                }
            }
            catch (Exception ex)
            {
                error = ex.GetType().Name + ": " + ex.Message;
            }
            if (error == null)
                Settle();
            return (error == null ? "" : "! " + error + "\n") + Screen();
        }

        static void Settle() => AndroidSystem.WaitIdle(300, 10000);

        /// <summary>Waits (up to 60 s) until the screen shows the text.</summary>
        string Wait(string text)
        {
            var end = DateTime.Now.AddSeconds(60);
            while (true)
            {
                Settle();
                var screen = Screen();
                if (screen.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return screen;
                if (DateTime.Now > end)
                    return "! timed out waiting for \"" + text + "\"\n" + screen;
                Thread.Sleep(200);
            }
        }

        /// <summary>Runs one command on the UI thread; answers an error text or null.</summary>
        string Run(string[] p)
        {
            string Arg(int i) => p.Length > i ? p[i] : throw new ArgumentException("usage: " + Usage(p[0]));
            switch (p[0])
            {
                case "type":
                {
                    var view = Find(Arg(1));
                    var text = p.Length > 2 ? p[2] : "";
                    if (view is SearchView search)
                        search.SetQuery(text, false);
                    else if (view is TextView tv)
                    {
                        tv.RequestFocus();
                        tv.Text = "";
                        foreach (var c in text)
                            tv.TypeChar(c);
                    }
                    else
                        return p[1] + " is a " + view.GetType().Name + ", not a text field";
                    return null;
                }
                case "done":
                    return (Find(Arg(1)) as TextView)?.OnEditorAction(Android.Views.InputMethods.ImeAction.Done) == null ? p[1] + " is not a text field" : null;
                case "tap":
                    Find(Arg(1)).PerformClick();
                    return null;
                case "longtap":
                    Find(Arg(1)).PerformLongClick();
                    return null;
                case "check":
                {
                    var view = Find(Arg(1));
                    if (!(view is CompoundButton))
                        return p[1] + " is a " + view.GetType().Name + ", not a check box";
                    view.PerformClick();
                    return null;
                }
                case "select":
                {
                    var view = Find(Arg(1));
                    int index = int.Parse(Arg(2));
                    if (view is AdapterView av)
                    {
                        if (index < 0 || index >= av.Count)
                            return p[1] + " has " + av.Count + " items";
                        av.SetSelection(index);
                    }
                    else if (view is RadioGroup group)
                        (group.Children.OfType<RadioButton>().ElementAt(index)).PerformClick();
                    else
                        return p[1] + " is a " + view.GetType().Name + ", not a list";
                    return null;
                }
                case "item":
                {
                    var view = Find(Arg(1));
                    var args = Arg(2).Split(' ');
                    int index = int.Parse(args[0]);
                    View item;
                    if (view is RecyclerView rv)
                        item = rv.Holders.ElementAtOrDefault(index)?.ItemView;
                    else if (view is AdapterView av)
                        item = av.Items.ElementAtOrDefault(index);
                    else
                        return p[1] + " is a " + view.GetType().Name + ", not a list";
                    if (item == null)
                        return p[1] + " has no item " + index;
                    if (args.Length > 1)
                    {
                        var child = FindIn(item, args[1]);
                        if (child == null)
                            return "item " + index + " of " + p[1] + " has no shown view " + args[1];
                        child.PerformClick();
                    }
                    else if (view is AbsSpinner spinner)
                        spinner.SetSelection(index);
                    else if (view is AdapterView list)
                        list.PerformItemClick(item, index, index);
                    else
                        item.PerformClick();
                    return null;
                }
                case "menu":
                {
                    var id = IdOf(Arg(1));
                    var activity = AndroidSystem.Top ?? throw new InvalidOperationException("no activity");
                    if (TopDialog != null)
                        return "a dialog is on top of the menu";
                    var item = activity.OptionsMenu.FindItem(id);
                    if (item != null)
                    {
                        activity.SelectOptionsItem(item);
                        return null;
                    }
                    Find(p[1]).PerformClick();
                    return null;
                }
                case "dialog":
                    return Dialog(Arg(1), p.Length > 2 ? p[2] : null);
                case "back":
                {
                    if (AndroidSystem.Pick())
                        return null;
                    var dialog = TopDialog;
                    if (dialog != null)
                    {
                        if (!dialog.Cancelable)
                            return "the dialog cannot be cancelled";
                        dialog.Cancel();
                    }
                    else
                        (AndroidSystem.Top ?? throw new InvalidOperationException("no activity")).OnBackPressed();
                    return null;
                }
                case "scan":
                    AndroidSystem.Scan(line(p));
                    return null;
                case "pick":
                {
                    var paths = line(p).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (paths.Length == 0)
                        throw new ArgumentException("usage: " + Usage(p[0]));
                    var missing = paths.FirstOrDefault(f => !System.IO.File.Exists(f));
                    if (missing != null)
                        return "no file " + missing;
                    return AndroidSystem.Pick(paths) ? null : "no file chooser is open";
                }
                case "web":
                    ((Find(Arg(1)) as WebView) ?? throw new ArgumentException(p[1] + " is not a web view")).Navigate(Arg(2));
                    return null;
                case "scroll":
                    ((Find(Arg(1)) as RecyclerView) ?? throw new ArgumentException(p[1] + " is not a recycler view")).ScrollBy(0, 100);
                    return null;
                case "alarms":
                {
                    List<Tuple<long, PendingIntent>> due;
                    lock (AndroidSystem.Alarms)
                    {
                        due = AndroidSystem.Alarms.ToList();
                        AndroidSystem.Alarms.Clear();
                    }
                    foreach (var a in due)
                        a.Item2.Send();
                    return due.Count == 0 ? "no alarms are set" : null;
                }
                case "push":
                    Firebase.FirebaseApp.Deliver(Application.Context, "device", line(p), null);
                    return null;
                case "notification":
                {
                    int index = int.Parse(Arg(1));
                    Notification n;
                    lock (AndroidSystem.Notifications)
                        n = NotificationManager.Posted.ElementAtOrDefault(index);
                    if (n?.ContentIntent == null)
                        return "notification " + index + " opens nothing";
                    n.ContentIntent.Send();
                    return null;
                }
                case "network":
                    Android.Net.ConnectivityManager.Online = Arg(1) == "on";
                    return null;
                case "broadcast":
                    Application.Context.SendBroadcast(new Intent(Arg(1)));
                    return null;
                default:
                    return "unknown command: " + p[0] + " (screen, type, done, tap, longtap, check, select, item, menu, dialog, back, scan, pick, web, scroll, alarms, push, notification, network, broadcast, toasts, wait, restart)";
            }
        }

        static string line(string[] p) => string.Join(" ", p.Skip(1));

        static string Usage(string command)
        {
            switch (command)
            {
                case "type": return "type <id> <text>";
                case "select": return "select <id> <index>";
                case "item": return "item <id> <index> [childId]";
                case "dialog": return "dialog positive|negative|neutral|item N|date YYYY-MM-DD|time HH:MM";
                case "web": return "web <id> <url>";
                case "pick": return "pick <path> [<path>...]";
                default: return command + " <id>";
            }
        }

        string Dialog(string what, string arg)
        {
            var dialog = TopDialog;
            if (dialog == null)
                return "no dialog is shown";
            if (Window(dialog.Window))
                return "the dialog does not take touches";
            var alert = dialog as AlertDialog;
            switch (what)
            {
                case "positive":
                case "negative":
                case "neutral":
                {
                    var which = what == "positive" ? DialogButtonType.Positive : what == "negative" ? DialogButtonType.Negative : DialogButtonType.Neutral;
                    var button = alert?.GetButton((int)which);
                    if (button == null)
                        return "the dialog has no " + what + " button";
                    button.PerformClick();
                    return null;
                }
                case "item":
                {
                    int index = int.Parse(arg ?? "0");
                    var list = alert?.ListView;
                    if (list == null || index < 0 || index >= list.Count)
                        return "the dialog has no item " + index;
                    list.PerformItemClick(list.Items[index], index, index);
                    return null;
                }
                case "date":
                {
                    if (!(dialog is DatePickerDialog dp))
                        return "the dialog is not a date picker";
                    dp.UpdateDate(DateTime.ParseExact(arg, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    dp.GetButton((int)DialogButtonType.Positive).PerformClick();
                    return null;
                }
                case "time":
                {
                    if (!(dialog is TimePickerDialog tp))
                        return "the dialog is not a time picker";
                    var t = TimeSpan.Parse(arg);
                    tp.UpdateTime(t.Hours, t.Minutes);
                    tp.GetButton((int)DialogButtonType.Positive).PerformClick();
                    return null;
                }
                default:
                    foreach (var b in new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral })
                    {
                        var button = alert?.GetButton((int)b);
                        if (button != null && string.Equals(button.Text, what + (arg == null ? "" : " " + arg), StringComparison.OrdinalIgnoreCase))
                        {
                            button.PerformClick();
                            return null;
                        }
                    }
                    return "the dialog has no button " + what;
            }
        }

        static Android.App.Dialog TopDialog
        {
            get { lock (AndroidSystem.Dialogs) return AndroidSystem.Dialogs.LastOrDefault(d => d.IsShowing); }
        }

        static bool Window(Android.Views.Window w) => (w.Flags & WindowManagerFlags.NotTouchable) != 0;

        static int IdOf(string name)
        {
            if (!AppResources.TryValue("Id", name, out var id))
                throw new ArgumentException("no id named " + name + " in Resource.Id");
            return id;
        }

        static View FindIn(View root, string name)
        {
            var id = IdOf(name);
            return root.All().FirstOrDefault(v => v.Id == id && v.IsShown);
        }

        /// <summary>The shown view with the id, in the dialog on top if there is one, else in the activity; it must take touches.</summary>
        static View Find(string name)
        {
            var dialog = TopDialog;
            View root;
            bool blocked;
            if (dialog != null)
            {
                root = dialog.ContentView;
                blocked = Window(dialog.Window);
            }
            else
            {
                var activity = AndroidSystem.Top ?? throw new InvalidOperationException("no activity");
                root = activity.ContentView;
                blocked = Window(activity.Window);
            }
            var view = FindIn(root, name);
            if (view == null)
                throw new ArgumentException("no shown view " + name + (dialog != null ? " in the dialog on top" : ""));
            if (blocked)
                throw new InvalidOperationException("the window does not take touches now");
            if (!view.Enabled)
                throw new InvalidOperationException(name + " is disabled");
            return view;
        }

        // ---- the screen ----

        public string Screen() => AndroidSystem.Invoke(() =>
        {
            var sb = new StringBuilder();
            var activity = AndroidSystem.Top;
            if (activity == null)
                sb.AppendLine("(no activity: the app is closed)");
            else
            {
                var fragments = activity.FragmentManager.Fragments.Where(f => f.IsAdded && !(f is DialogFragment)).Select(f => f.GetType().Name).ToList();
                sb.AppendLine("[" + activity.GetType().Name + "]" + (fragments.Count > 0 ? " fragments: " + string.Join(", ", fragments) : "")
                    + (Window(activity.Window) ? " (not taking touches)" : ""));
                var menu = (activity.OptionsMenu as Android.Views.Menu)?.Items.Where(i => i.IsVisible).ToList();
                if (menu != null && menu.Count > 0)
                    sb.AppendLine("  menu: " + string.Join(" | ", menu.Select(i => (AppResources.Name("Id", i.ItemId) ?? i.ItemId.ToString()) + " " + Quote(i.TitleFormatted))));
                Views(sb, activity.ContentView, 1, null);
            }
            List<Android.App.Dialog> dialogs;
            lock (AndroidSystem.Dialogs)
                dialogs = AndroidSystem.Dialogs.Where(d => d.IsShowing).ToList();
            foreach (var d in dialogs)
            {
                var owner = AndroidSystem.Activities.SelectMany(a => a.FragmentManager.Fragments).OfType<DialogFragment>().FirstOrDefault(f => f.Dialog == d);
                sb.AppendLine("[dialog " + (owner != null ? owner.GetType().Name : d.GetType().Name) + "]"
                    + (d.Title != null ? " title: " + d.Title : "") + (d is AlertDialog a && a.Message != null ? " message: " + a.Message : "")
                    + (Window(d.Window) ? " (not taking touches)" : ""));
                var alert = d as AlertDialog;
                var buttons = new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral }
                    .Where(b => alert?.GetButton((int)b) != null).ToList();
                Views(sb, d.ContentView, 1, new HashSet<View>(buttons.Select(b => (View)alert.GetButton((int)b))));
                if (buttons.Count > 0)
                    sb.AppendLine("  buttons: " + string.Join(" | ", buttons.Select(b => b.ToString().ToLowerInvariant() + ": " + alert.GetButton((int)b).Text)));
            }
            lock (Com.Tooltip.Tooltip.Showing)
                foreach (var t in Com.Tooltip.Tooltip.Showing.Where(t => t.IsShowing))
                    sb.AppendLine("tooltip: " + Quote(t.Text) + (t.Anchor?.Id > 0 ? " at #" + AppResources.Name("Id", t.Anchor.Id) : ""));
            sb.Append(New(AndroidSystem.Toasts, ref toastsSeen, "toast"));
            sb.Append(New(AndroidSystem.Notifications, ref notificationsSeen, "notification"));
            List<string> outside;
            lock (AndroidSystem.OutsideIntents)
                outside = AndroidSystem.OutsideIntents.Select(i => i.ToString()).ToList();
            sb.Append(New(outside, ref outsideSeen, "sent outside the app"));
            sb.Append(New(AndroidSystem.Crashes, ref crashesSeen, "CRASH"));
            return sb.ToString().TrimEnd();
        });

        static string New(List<string> list, ref int seen, string label)
        {
            var sb = new StringBuilder();
            lock (list)
            {
                for (; seen < list.Count; seen++)
                    sb.AppendLine(label + ": " + list[seen]);
            }
            return sb.ToString();
        }

        string Records()
        {
            var sb = new StringBuilder();
            lock (AndroidSystem.Toasts)
                foreach (var t in AndroidSystem.Toasts)
                    sb.AppendLine("toast: " + t);
            lock (AndroidSystem.Notifications)
                foreach (var n in AndroidSystem.Notifications)
                    sb.AppendLine("notification: " + n);
            lock (AndroidSystem.OutsideIntents)
                foreach (var i in AndroidSystem.OutsideIntents)
                    sb.AppendLine("sent outside the app: " + i);
            return sb.Length == 0 ? "(nothing shown yet)" : sb.ToString().TrimEnd();
        }

        /// <summary>Writes the shown views that have an id or a text, indented by depth.</summary>
        static void Views(StringBuilder sb, View view, int depth, HashSet<View> skip)
        {
            if (view.Visibility != ViewStates.Visible || skip != null && skip.Contains(view))
                return;
            var name = view.Id == View.NoId || view.Id == Android.Resource.Id.Content ? null : AppResources.Name("Id", view.Id);
            var text = Describe(view);
            bool line = text != null || name != null && (view is ViewGroup || view.HasOnClickListeners || view.LongClickable || view is EditText || view is CompoundButton);
            if (line)
                sb.Append(new string(' ', depth * 2)).Append(name != null ? "#" + name + " " : "").Append(view.GetType().Name)
                    .Append(text != null ? " " + text : "").Append(view.Enabled ? "" : " (disabled)").AppendLine();
            int inner = line ? depth + 1 : depth;
            if (view is AbsSpinner)
                return;
            if (view is ViewGroup group)
            {
                bool list = view is RecyclerView || view is AdapterView;
                int i = 0;
                foreach (var child in group.Children.ToList())
                {
                    if (list && child.Visibility == ViewStates.Visible)
                        sb.Append(new string(' ', inner * 2)).AppendLine("[" + i + "]");
                    Views(sb, child, list ? inner + 1 : inner, skip);
                    i++;
                }
            }
        }

        static string Quote(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";

        static string Describe(View view)
        {
            switch (view)
            {
                case CompoundButton c:
                    return (c.Checked ? "[x] " : "[ ] ") + Quote(c.Text);
                case EditText e:
                    return Quote(e.Text) + (string.IsNullOrEmpty(e.Text) && !string.IsNullOrEmpty(e.Hint) ? " hint " + Quote(e.Hint) : "") + (e.Error != null ? " error " + Quote(e.Error) : "");
                case TextView t:
                    return string.IsNullOrEmpty(t.Text) ? null : Quote(t.Text);
                case AbsSpinner s:
                {
                    var selected = s.SelectedView?.All().OfType<TextView>().FirstOrDefault(t => !string.IsNullOrEmpty(t.Text))?.Text ?? s.SelectedItem?.ToString();
                    return Quote(selected) + " (" + s.SelectedItemPosition + " of " + s.Count + ")";
                }
                case RecyclerView r:
                    return "(" + r.ChildCount + " items)";
                case AdapterView a:
                    return "(" + a.Count + " items)";
                case WebView w:
                {
                    var title = w.Html == null ? null : System.Text.RegularExpressions.Regex.Match(w.Html, "<title>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
                    return w.Url == null ? null : "url " + Quote(w.Url) + (string.IsNullOrEmpty(title) ? "" : " title " + Quote(title));
                }
                case DatePicker dp:
                    return dp.DateTime.ToString("yyyy-MM-dd");
                case TimePicker tp:
                    return tp.Hour.ToString("00") + ":" + tp.Minute.ToString("00");
                case ProgressBar p:
                    return "(" + p.Progress + "/" + p.Max + ")";
                case SearchView sv:
                    return Quote(sv.Query);
                case Android.Support.Design.Internal.BottomNavigationItemView item:
                    return (item.ItemData.IsChecked ? "[x] " : "[ ] ") + Quote(item.ItemData.TitleFormatted);
                default:
                    return view.ContentDescription != null && view.Clickable ? Quote(view.ContentDescription) : null;
            }
        }
    }
}
