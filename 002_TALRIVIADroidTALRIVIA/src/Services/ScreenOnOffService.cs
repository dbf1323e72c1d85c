/*
 * Tracks screen on and off events and forwards each one to a foreground service. The receiver
 * records the latest state in the static wasScreenOn and starts ScreenOnOffService with that state
 * as the screen_state extra, using StartForegroundService from Android 8.0 on. The service calls
 * StartForeground in OnCreate, registers its own PowerButtonBroadcastReceiver on the first start
 * command and unregisters it in OnDestroy. The binder gives bound clients the service instance.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using TALRIVIA.Droid.TALRIVIA.Classes;
using System;
using Android;

namespace TALRIVIA.Droid.TALRIVIA.Services
{
    /// <summary>
    /// Screen on and off broadcasts reach only receivers registered at run time, so events arrive
    /// through the instance the service registers rather than through this declaration.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { Android.Content.Intent.ActionScreenOn, Android.Content.Intent.ActionScreenOff }, Priority = 100)]
    public class PowerButtonBroadcastReceiver : BroadcastReceiver
    {
        // Static, so all receiver instances share it. It starts as true and stays unchanged for
        // any other action.
        public static bool wasScreenOn = true;
        public override void OnReceive(Context context, Android.Content.Intent intent)
        {
            if (intent.Action.Equals(Android.Content.Intent.ActionScreenOff))
            {
                wasScreenOn = false;
            }
            else if (intent.Action.Equals(Android.Content.Intent.ActionScreenOn))
            {
                wasScreenOn = true;
            }
            Android.Content.Intent serviceIntent = new Android.Content.Intent(context, typeof(ScreenOnOffService));
            serviceIntent.PutExtra("screen_state", wasScreenOn);
            // From Android 8.0 on, a service started from the background has to be started as a
            // foreground service, and it must call StartForeground soon after, which
            // ScreenOnOffService does in OnCreate.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                context.StartForegroundService(serviceIntent);
            }
            else
            {
                context.StartService(serviceIntent);
            }
        }
    }


    [Service(Label = "ScreenOnOffService")]
    [IntentFilter(new String[] { "com.talrivia.ScreenOnOffService" })]
    public class ScreenOnOffService : Service
    {
        IBinder binder;
        global::Android.Content.BroadcastReceiver mReceiver;
        public override void OnCreate()
        {
            base.OnCreate();
            // Before Android 8.0, an empty Notification with id 1 is enough. From 8.0 on, a
            // notification needs a channel, which startMyOwnForeground creates before using id 2.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {

                startMyOwnForeground();
            }
            else
            {
                StartForeground(1, new Notification());
            }
        }
        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Android.Content.Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            // The receiver is created and registered once, on the first start command, and kept
            // in mReceiver for unregistering.
            if (mReceiver == null)
            {
                mReceiver = new PowerButtonBroadcastReceiver();
                var screenStateFilter = new IntentFilter(Android.Content.Intent.ActionScreenOn);
                screenStateFilter.AddAction(Android.Content.Intent.ActionScreenOff);
                RegisterReceiver(mReceiver, screenStateFilter);
            }
            // The receiver always sends this extra; an intent without it reads as false.
            bool screenOn = intent.GetBooleanExtra("screen_state", false);
            if (!screenOn)
            {
                System.Console.WriteLine("SERVICE SCREEN ON -=-=====-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=");

            }
            else
            {
                System.Console.WriteLine("SERVICE SCREEN OFF -=-=====-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=");
            }
            // NotSticky means that if the system kills the service, it is not recreated until
            // another start command arrives.
            return StartCommandResult.NotSticky;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            System.Console.WriteLine("-----------------------------------------------service stop-----------------------------------------------");
            // Unregisters only when OnStartCommand has registered the receiver.
            if (mReceiver != null)
            {
                UnregisterReceiver(mReceiver);
            }
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                StopForeground(true);
            }
        }

        public override IBinder OnBind(Android.Content.Intent intent)
        {
            binder = new ScreenOnOffServiceBinder(this);
            return binder;
        }

        // Creates a high-importance channel and posts an ongoing service notification on it, which
        // keeps the service in the foreground from Android 8.0 on.
        void startMyOwnForeground()
        {
            var NOTIFICATION_CHANNEL_ID = "com.TALRIVIA";
            var channelName = "My Background Service";
            var chan = new NotificationChannel(NOTIFICATION_CHANNEL_ID, channelName, NotificationImportance.High);
            var manager = (NotificationManager)GetSystemService(NotificationService);
            manager.CreateNotificationChannel(chan);

            var notificationBuilder = new NotificationCompat.Builder(this, NOTIFICATION_CHANNEL_ID);
            var notification = notificationBuilder.SetOngoing(true)
                .SetContentTitle("App is running in background")
                .SetCategory(Notification.CategoryService)
                .Build();
            StartForeground(2, notification);
        }
    }
    /// <summary>
    /// Hands bound clients the service instance that created this binder.
    /// </summary>
    public class ScreenOnOffServiceBinder : Binder
    {
        readonly ScreenOnOffService service;
        public ScreenOnOffServiceBinder(ScreenOnOffService service)
        {
            this.service = service;
        }

        public ScreenOnOffService GetScreenOnOffService()
        {
            return service;
        }
    }

}
