// Stand-in for the backend web API: the console program. Usage:
//   mono Server.exe [--urls http://127.0.0.1:5080] [--data <folder with the seed files>]
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string urls = "http://127.0.0.1:5080";
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--urls")
                {
                    urls = args[i + 1];
                }
                else if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            var server = new ApiServer(urls, data);
            server.Start();
            Console.WriteLine("Server stand-in listening on " + urls + " (data: " + data + ")");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
