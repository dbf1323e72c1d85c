// Stand-in for Android.Provider (Mono.Android): settings actions and the device's secure id,
// the camera intent of MediaStore with its content tables, and DocumentsContract's document ids.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.Content;
using Android.Host;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    public sealed class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

        public sealed class Secure
        {
            public const string AndroidId = "android_id";

            // The device's id: 16 hex digits fixed by the device folder.
            public static string GetString(ContentResolver resolver, string name)
            {
                // Any other setting name gives null here, where Android returns that setting's
                // stored value.
                if (name != AndroidId)
                {
                    return null;
                }
                using (var sha = SHA1.Create())
                {
                    return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(AndroidSystem.DeviceDir)).Take(8).Select(b => b.ToString("x2")));
                }
            }
        }
    }

    public sealed class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public sealed class Images
        {
            public sealed class Media
            {
                public static Uri ExternalContentUri => Uri.Parse("content://media/external/images/media");
            }
        }

        public sealed class Video
        {
            public sealed class Media
            {
                public static Uri ExternalContentUri => Uri.Parse("content://media/external/video/media");
            }
        }

        public sealed class Audio
        {
            public sealed class Media
            {
                public static Uri ExternalContentUri => Uri.Parse("content://media/external/audio/media");
            }
        }
    }

    public sealed class DocumentsContract
    {
        static readonly string[] providers =
        {
            "com.android.externalstorage.documents", "com.android.providers.downloads.documents", "com.android.providers.media.documents"
        };

        // content://<documents provider>/document/<id> (or .../tree/<id>/document/<id>)
        public static bool IsDocumentUri(Context context, Uri uri)
        {
            // Only these three authorities count, where Android accepts any installed documents
            // provider. Here "document" may also sit anywhere in the path.
            return uri != null && uri.Scheme == "content" && providers.Contains(uri.Authority) && DocumentId(uri) != null;
        }

        public static string GetDocumentId(Uri documentUri)
        {
            return DocumentId(documentUri) ?? throw new ArgumentException("Invalid URI: " + documentUri);
        }

        static string DocumentId(Uri uri)
        {
            var segments = uri.PathSegments;
            int at = Array.LastIndexOf(segments, "document");
            return at >= 0 && at + 1 < segments.Length ? segments[at + 1] : null;
        }
    }
}
