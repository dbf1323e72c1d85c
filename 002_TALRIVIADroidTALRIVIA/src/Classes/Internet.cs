using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    /// <summary>
    /// Android connectivity check behind Constants.IDevice: connected when the active network
    /// reports it is.
    /// </summary>
    public class Internet : global::TALRIVIA.Interface.IInternet
    {
        public Task<bool> CheckConnectivity()
        {
            var manager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            NetworkInfo info = manager.ActiveNetworkInfo;
            return Task.FromResult(info != null && info.IsConnected);
        }
    }
}
