// Stand-in for Android.Content.PM (Mono.Android): permission results, activity attribute values
// (configuration changes), and a PackageManager that reads the
// package's version from the app's AndroidManifest.xml.
using System;
using System.IO;
using System.Xml.Linq;
using Android.Host;

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MetaData = 128
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        internal static PackageManager Instance { get; } = new PackageManager();

        /// <summary>
        /// Unlike Android, which looks up any installed package, this stub ignores the flags and
        /// reads the app's own manifest file, so only the app's package is found and a missing
        /// versionCode gives 0.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = XDocument.Load(Path.Combine(AndroidSystem.AppDir, "Properties", "AndroidManifest.xml")).Root;
            if ((string)manifest.Attribute("package") != packageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo
            {
                PackageName = packageName,
                VersionCode = (int?)manifest.Attribute(android + "versionCode") ?? 0,
                VersionName = (string)manifest.Attribute(android + "versionName")
            };
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}
