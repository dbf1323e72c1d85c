// Stand-in for the Xamarin connectivity plug-in (Plugin.Connectivity): only the members that
// 001_TALRIVIA/src/BL/IOS.cs calls. IsReachable opens a TCP connection to the host within the timeout.
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        Task<bool> IsReachable(string host, int msTimeout = 5000);
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Connectivity();

        private class Connectivity : IConnectivity
        {
            public async Task<bool> IsReachable(string host, int msTimeout = 5000)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        var connect = client.ConnectAsync(host, 80);
                        var done = await Task.WhenAny(connect, Task.Delay(msTimeout));
                        return done == connect && client.Connected;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
