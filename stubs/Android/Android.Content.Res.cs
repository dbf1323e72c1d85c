// Stand-in for Android.Content.Res (Mono.Android): the app's resources (string arrays from
// Resources/values beside the app assembly, read by Android.Runtime.AppResources)
// and the configuration handed to OnConfigurationChanged.
using Android.Runtime;

namespace Android.Content.Res
{
    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2
    }

    [System.Flags]
    public enum ScreenLayout
    {
        SizeNormal = 2,
        SizeLarge = 3,
        SizeMask = 15
    }

    // A phone's: portrait, normal screen size.
    public sealed class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
    }

    public class Resources : Java.Lang.Object
    {
        internal static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public string[] GetStringArray(int id)
        {
            return AppResources.GetStringArray(id);
        }
    }
}
