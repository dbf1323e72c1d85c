// Stands in for Mono.Android's Android.OS namespace: bundles and parcels (kept in memory),
// build information, the main looper's Handler, timers, binders and the storage folders (mapped
// under the device folder).
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Host;
using Android.Runtime;

namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
        T Get<T>(string key, T defaultValue) => key != null && map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public ICollection<string> KeySet() => map.Keys;
        public int Size() => map.Count;
        public void PutString(string key, string value) => map[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public void PutInt(string key, int value) => map[key] = value;
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public void PutBoolean(string key, bool value) => map[key] = value;
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public int[] GetIntArray(string key) => Get<int[]>(key, null);
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public string[] GetStringArray(string key) => Get<string[]>(key, null);
    }

    public sealed class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public void PutAll(Bundle other) { foreach (var kv in other.map) map[kv.Key] = kv.Value; }
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public Java.Lang.Object GetParcelable(string key) => key != null && map.TryGetValue(key, out var v) ? v as Java.Lang.Object : null;
        public void PutParcelableArrayList(string key, IList<IParcelable> value) => map[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value;
        public IList<string> GetStringArrayList(string key) => key != null && map.TryGetValue(key, out var v) ? v as IList<string> : null;
        public int DescribeContents() => 0;
        /// <summary>
        /// Writes nothing, so a bundle sent through a parcel loses its entries, unlike Android,
        /// which writes them all.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
    }

    public enum ParcelableWriteFlags { }

    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>Values written in order and read back in the same order.</summary>
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> values = new List<object>();
        int next;
        public void WriteInt(int value) => values.Add(value);
        public void WriteString(string value) => values.Add(value);
        /// <summary>
        /// Reading past the last value throws ArgumentOutOfRangeException here, where Android's
        /// Parcel gives 0 or null. A value of the other type throws InvalidCastException.
        /// </summary>
        public int ReadInt() => (int)values[next++];
        public string ReadString() => (string)values[next++];
    }

    public enum BuildVersionCodes { Kitkat = 19, O = 26 }

    public class Build
    {
        public static string Board => "stand-in";
        public static string Brand => "stand-in";
        public static string Device => "stand-in";
        public static string Display => "stand-in";
        public static string Host => System.Environment.MachineName;
        public static string Manufacturer => "stand-in";
        public static string Model => "Device stand-in";
        public static string Product => "stand-in";

        public class VERSION
        {
            /// <summary>
            /// Fixed at release 8.0 and API level 26, whatever the host, so checks against O or
            /// lower always pass.
            /// </summary>
            public static string Release => "8.0";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }

    public sealed class Message : Java.Lang.Object { }

    /// <summary>Posts work to the UI thread's queue; one made before a restart drops it (its looper has quit).</summary>
    public class Handler : Java.Lang.Object
    {
        readonly int generation = AndroidSystem.Generation;

        public bool PostDelayed(Action action, long delayMillis)
        {
            if (generation != AndroidSystem.Generation)
                return false;
            AndroidSystem.PostDelayed(action, delayMillis);
            return true;
        }
    }

    /// <summary>Ticks on the UI thread every interval until the time is up, then finishes.</summary>
    public abstract class CountDownTimer : Java.Lang.Object
    {
        readonly long millisInFuture, interval;
        Timer timer;
        DateTime end;
        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            this.millisInFuture = millisInFuture;
            interval = Math.Max(1, countDownInterval);
        }
        public abstract void OnTick(long millisUntilFinished);
        public abstract void OnFinish();
        public CountDownTimer Start()
        {
            Cancel();
            end = DateTime.Now.AddMilliseconds(millisInFuture);
            var t = new Timer(_ => AndroidSystem.Post(() =>
            {
                if (timer == null)
                    return;
                var left = (long)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                {
                    Cancel();
                    OnFinish();
                }
                else
                    OnTick(left);
            }));
            timer = t;
            // OnFinish comes at the first tick after the end: 1000 ms with a 300 ms interval
            // finishes near 1200 ms. Android shortens the last wait to the time left.
            t.Change(0, interval);
            return this;
        }
        public void Cancel()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    public interface IBinder : IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder() { }
    }

    public sealed class SystemClock
    {
        /// <summary>
        /// Measured on the wall clock from AndroidSystem.BootTime, so changes to the host clock
        /// shift it. Android's count is monotonic.
        /// </summary>
        public static long ElapsedRealtime() => (long)(DateTime.Now - AndroidSystem.BootTime).TotalMilliseconds;
    }

    /// <summary>Storage folders, mapped to folders under the device folder.</summary>
    public class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(AndroidSystem.DevicePath("sdcard"));
    }

    public sealed class FileUtils { }

    public sealed class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }

        public sealed class VmPolicy
        {
            public sealed class Builder
            {
                public Builder() { }
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }
}
