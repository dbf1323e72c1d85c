// Stand-in for the dialog library binding (Com.Droidbyme.Dialoglib): only the type the app names
// (in a `using static`).
namespace Com.Droidbyme.Dialoglib
{
    public class DroidDialog : Java.Lang.Object
    {
    }
}
