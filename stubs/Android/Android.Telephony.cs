// Stand-in for Android.Telephony (Mono.Android): only the type the app names (in a `using static`).
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
    }
}
