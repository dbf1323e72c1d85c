// Stands in for Mono.Android's Android.Resource (framework resource ids) and Android.Manifest
// (permission names), and for the resource table an Android build compiles from the app's
// Resources folder: Android.Runtime.AppResources reads the app's layout, menu and values XML files
// beside the app assembly and maps ids to names through the app's Resource class (see
// Android.Views.cs for the layout contract). Other stand-in files (Resources in
// Android.Content.Res) use its GetStringArray.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Host;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Progress = 16908301;
            public const int Text1 = 16908308;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SelectDialogItem = 17367057;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Runtime
{
    /// <summary>The app's resources: ids by name from its Resource class, files from its Resources folder.</summary>
    public static class AppResources
    {
        static readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<string, Dictionary<int, string>> byId = new Dictionary<string, Dictionary<int, string>>();
        static Dictionary<string, XElement> values;
        static int nextId = 0x7f300000;

        static void Load(string kind)
        {
            if (byName.ContainsKey(kind))
                return;
            var names = new Dictionary<string, int>();
            var ids = new Dictionary<int, string>();
            var type = AndroidSystem.ResourceClass(kind);
            if (type != null)
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var v = (int)f.GetValue(null);
                    names[f.Name] = v;
                    if (!ids.ContainsKey(v))
                        ids[v] = f.Name;
                }
            byName[kind] = names;
            byId[kind] = ids;
        }

        /// <summary>The value of Resource.&lt;kind&gt;.&lt;name&gt;; a name the class lacks gets an id of its own.</summary>
        public static int Value(string kind, string name)
        {
            lock (byName)
            {
                Load(kind);
                if (!byName[kind].TryGetValue(name, out var v))
                {
                    // Android fixes every id at build time, but here a name the class lacks gets
                    // the next id from 0x7f300000 in call order, so it can differ between runs.
                    v = nextId++;
                    byName[kind][name] = v;
                    byId[kind][v] = name;
                }
                return v;
            }
        }

        public static bool TryValue(string kind, string name, out int value)
        {
            lock (byName)
            {
                Load(kind);
                return byName[kind].TryGetValue(name, out value);
            }
        }

        public static string Name(string kind, int id)
        {
            lock (byName)
            {
                Load(kind);
                if (byId[kind].TryGetValue(id, out var name))
                    return name;
            }
            if (kind == "Id")
            {
                var f = typeof(Android.Resource.Id).GetFields().FirstOrDefault(x => (int)x.GetValue(null) == id);
                if (f != null)
                    return "android:" + f.Name;
            }
            return null;
        }

        /// <summary>The value of an attribute by its local name, whatever its namespace prefix.</summary>
        public static string Attr(XElement e, string localName) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;

        /// <summary>"@+id/x", "@id/x" or "@android:id/x" to an id.</summary>
        public static int ResolveId(string reference) => ResolveResource("Id", reference);

        public static int ResolveResource(string kind, string reference)
        {
            var name = reference.Substring(reference.IndexOf('/') + 1);
            if (reference.StartsWith("@android:", StringComparison.Ordinal))
            {
                var nested = typeof(Android.Resource).GetNestedType(kind);
                var f = nested?.GetFields().FirstOrDefault(x => string.Equals(x.Name.Replace("_", ""), name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
                // A framework name outside the few constants in Android.Resource gives 0 here,
                // instead of failing as an Android build would.
                return f != null ? (int)f.GetValue(null) : 0;
            }
            return Value(kind, name);
        }

        static string ResourcesDir => Path.Combine(AndroidSystem.AppDir, "Resources");

        static XElement ReadFile(string folder, string kind, int id)
        {
            var name = Name(kind, id) ?? throw new Java.Lang.RuntimeException("Resource ID #0x" + id.ToString("x"));
            var dir = Path.Combine(ResourcesDir, folder);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
            if (file == null)
                throw new Java.Lang.RuntimeException("File res/" + folder + "/" + name + ".xml not found");
            return XDocument.Load(file).Root;
        }

        public static XElement Layout(int id) => ReadFile("layout", "Layout", id);
        public static XElement Menu(int id) => ReadFile("menu", "Menu", id);

        /// <summary>The view of a framework layout (the simple list and spinner items): a TextView with id text1.</summary>
        internal static Android.Views.View FrameworkLayout(Context context, int id)
        {
            if (!typeof(Android.Resource.Layout).GetFields().Any(f => (int)f.GetValue(null) == id))
                return null;
            // Every listed layout gives the same bare TextView, without the padding and style of
            // Android's versions or the CheckedTextView of its drop-down item.
            return new Android.Widget.TextView(context) { Id = Android.Resource.Id.Text1 };
        }

        static XElement ValueElement(string tag, string name)
        {
            lock (byName)
            {
                if (values == null)
                {
                    values = new Dictionary<string, XElement>();
                    var dir = Path.Combine(ResourcesDir, "values");
                    if (Directory.Exists(dir))
                        foreach (var file in Directory.GetFiles(dir, "*.xml"))
                            foreach (var e in XDocument.Load(file).Root.Elements())
                                values[e.Name.LocalName + "/" + (string)e.Attribute("name")] = e;
                }
                return values.TryGetValue(tag + "/" + name, out var v) ? v : null;
            }
        }

        /// <summary>Resolves "@string/x" (from Resources/values) and unescapes literal text.</summary>
        public static string ResolveText(string text)
        {
            if (text == null)
                return null;
            if (text.StartsWith("@string/", StringComparison.Ordinal))
            {
                var e = ValueElement("string", text.Substring(8));
                // An unknown string name comes back as the reference text itself, where an Android
                // build would fail.
                return e == null ? text : ResolveText(e.Value);
            }
            if (text.StartsWith("@android:string/", StringComparison.Ordinal))
            {
                var s = text.Substring(16);
                return s == "ok" ? "OK" : s == "cancel" ? "Cancel" : s;
            }
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
        }

        public static string[] GetStringArray(int id)
        {
            var name = Name("Array", id);
            var e = name == null ? null : ValueElement("string-array", name) ?? ValueElement("array", name);
            if (e == null)
                throw new Java.Lang.RuntimeException("String array resource ID #0x" + id.ToString("x"));
            return e.Elements().Select(i => ResolveText(i.Value)).ToArray();
        }
    }
}
