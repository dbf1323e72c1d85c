// Stand-in for Android.Util (Mono.Android): logging (to System.Diagnostics.Trace), Base64,
// text size units, attribute sets, SparseArray and the e-mail address pattern.
using System.Diagnostics;
using Java.Util.Regex;

namespace Android.Util
{
    public sealed class Log
    {
        public static int Debug(string tag, string msg)
        {
            return Write("D", tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        /// <summary>
        /// Writes to System.Diagnostics.Trace instead of logcat, and returns the message's length
        /// in chars, where Android returns the number of bytes written.
        /// </summary>
        static int Write(string priority, string tag, string msg)
        {
            Trace.WriteLine(priority + "/" + tag + ": " + msg);
            return msg.Length;
        }
    }

    [System.Flags]
    public enum Base64Flags
    {
        Default = 0
    }

    public class Base64
    {
        /// <summary>
        /// The flags are ignored, and malformed input throws System.FormatException from
        /// Convert.FromBase64String, where Android throws IllegalArgumentException.
        /// </summary>
        public static byte[] Decode(string str, Base64Flags flags)
        {
            return System.Convert.FromBase64String(str);
        }
    }

    public enum ComplexUnitType
    {
        Sp = 2
    }

    public interface IAttributeSet
    {
    }

    // Objects by int key, in key order.
    public class SparseArray : Java.Lang.Object
    {
        readonly System.Collections.Generic.SortedList<int, Java.Lang.Object> items = new System.Collections.Generic.SortedList<int, Java.Lang.Object>();

        public void Append(int key, Java.Lang.Object value)
        {
            items[key] = value;
        }

        public int Size()
        {
            return items.Count;
        }

        public Java.Lang.Object ValueAt(int index)
        {
            return items.Values[index];
        }
    }

    public class Patterns
    {
        public static readonly Pattern EmailAddress = Pattern.Compile(
            "[a-zA-Z0-9+._%\\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\\-]{0,64}(\\.[a-zA-Z0-9][a-zA-Z0-9\\-]{0,25})+");
    }
}
