// Stand-in for Android.Net (Mono.Android): Uri (parsed like android.net.Uri), and a
// ConnectivityManager whose network is connected unless the Device turns it off.
using System;
using System.Linq;
using Android.OS;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;
        readonly string encodedPath;

        public string Scheme { get; }
        public string Authority { get; }
        public string Path { get; }

        Uri(string text)
        {
            this.text = text;
            int colon = text.IndexOf(':');
            int slash = text.IndexOf('/');
            int start = 0;
            if (colon > 0 && (slash < 0 || colon < slash))
            {
                Scheme = text.Substring(0, colon);
                start = colon + 1;
                if (!text.Substring(start).StartsWith("/"))
                {
                    return; // opaque ("package:name", "mailto:..."): no authority, no path
                }
            }
            int end = text.IndexOfAny(new[] { '?', '#' }, start);
            string rest = end < 0 ? text.Substring(start) : text.Substring(start, end - start);
            if (rest.StartsWith("//"))
            {
                int pathStart = rest.IndexOf('/', 2);
                Authority = System.Uri.UnescapeDataString(pathStart < 0 ? rest.Substring(2) : rest.Substring(2, pathStart - 2));
                rest = pathStart < 0 ? "" : rest.Substring(pathStart);
            }
            encodedPath = rest;
            Path = System.Uri.UnescapeDataString(rest);
        }

        // The decoded segments of the path (each decoded on its own, so "%2F" stays inside one).
        internal string[] PathSegments => Array.ConvertAll((encodedPath ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), System.Uri.UnescapeDataString);

        public string LastPathSegment => PathSegments.LastOrDefault();

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + System.Uri.EscapeUriString(file.AbsolutePath).Replace("#", "%23").Replace("?", "%3F"));
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteString(text);
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => ConnectivityManager.Online;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        // The device's network state; the Device can take the device offline.
        public static bool Online { get; set; } = true;

        public NetworkInfo ActiveNetworkInfo => Online ? new NetworkInfo() : null;
    }
}
