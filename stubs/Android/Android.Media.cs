// Stand-in for Android.Media (Mono.Android): the media scanner, which records the files it is
// asked to scan and answers the listener with each file's Uri.
using System.Collections.Generic;
using Android.Content;

namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object
    {
        public static readonly List<string> ScannedPaths = new List<string>();

        public interface IOnScanCompletedListener
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }

        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback)
        {
            foreach (var path in paths)
            {
                lock (ScannedPaths)
                {
                    ScannedPaths.Add(path);
                }
                callback?.OnScanCompleted(path, Android.Net.Uri.FromFile(new Java.IO.File(path)));
            }
        }
    }
}
