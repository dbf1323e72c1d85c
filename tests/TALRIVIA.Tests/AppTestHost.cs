using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Device;
using Server;
using TALRIVIA.Common;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// The app as a user runs it: the server stand-in on a free loopback port, a fresh device
    /// folder (so a fresh database and preferences), the app's static state as a new process has
    /// it, and the Device engine driving the launcher. Dispose ends the app and the server.
    /// </summary>
    public class AppTestHost : IDisposable
    {
        public readonly ApiServer Server;
        public readonly string Url;
        public readonly string DeviceDir;
        public readonly DeviceEngine Device;

        /// <summary>Starts the server stand-in with its seed data on a free loopback port.</summary>
        public static ApiServer StartServer(out string url)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new ApiServer(url, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")) { Log = null };
            server.Start();
            return server;
        }

        public AppTestHost()
        {
            Server = StartServer(out Url);
            Constants.SpeedTestURL = Url + "/speedtest";
            DeviceDir = Path.Combine(Path.GetTempPath(), "talrivia-device-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("TALRIVIA_DEVICE_DIR", DeviceDir);
            Device = new DeviceEngine();
            Android.Host.AndroidSystem.Reset();
            FreshProcess();
            Start = Device.Start();
        }

        /// <summary>The screen the launcher opened.</summary>
        public readonly string Start;

        /// <summary>
        /// What a new process starts with: the database closed, the app's statics (preferences
        /// singleton, splash flags, screens' statics) at their initial values, the network on and
        /// nothing shown yet.
        /// </summary>
        static void FreshProcess()
        {
            Constants.CloseOpenConnection(false);
            Android.Net.ConnectivityManager.Online = true;
            foreach (var list in new[] { Android.Host.AndroidSystem.Toasts, Android.Host.AndroidSystem.Notifications, Android.Host.AndroidSystem.Crashes })
                lock (list)
                    list.Clear();
            lock (Android.Host.AndroidSystem.OutsideIntents)
                Android.Host.AndroidSystem.OutsideIntents.Clear();
            foreach (var type in Android.Host.AndroidSystem.App.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                type.TypeInitializer?.Invoke(null, null);
            }
        }

        /// <summary>Runs a Device command and answers the screen; a refused command fails the test.</summary>
        public string Run(string command)
        {
            var screen = Device.Execute(command);
            Assert.False(screen.StartsWith("!"), command + "\n" + screen);
            return screen;
        }

        /// <summary>Runs a command, then waits (up to 60 s) until the app is no longer busy (overlay shown, touches refused) or a dialog shows.</summary>
        public string RunAndSettle(string command)
        {
            var screen = Run(command);
            for (var end = DateTime.Now.AddSeconds(60); (screen.Contains("#progressBarHolder") || screen.Contains("(not taking touches)")) && !screen.Contains("[dialog") && DateTime.Now < end; screen = Device.Execute("screen"))
                System.Threading.Thread.Sleep(200);
            return screen;
        }

        /// <summary>Config (the stand-in's address) → Login as demo → Home after the download.</summary>
        public string LoginAsDemo()
        {
            Run("type etUrl " + Url);
            RunAndSettle("tap btnSave");
            Run("type et_username demo");
            Run("type et_password demo123");
            return RunAndSettle("tap btnLogin");
        }

        bool serverStopped;

        /// <summary>Takes the server away (the device's network stays on).</summary>
        public void StopServer()
        {
            if (!serverStopped)
                Server.Stop();
            serverStopped = true;
        }

        public void Dispose()
        {
            Android.Host.AndroidSystem.Reset();
            Constants.CloseOpenConnection(false);
            StopServer();
            try
            {
                Directory.Delete(DeviceDir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
