/*
 * Counts elapsed seconds from a stored starting value and broadcasts the count as GET_TIMER
 * intents carrying TIMER_DATA. OnStartCommand loads TIMER_COUNT from preferences and starts a
 * System.Timers.Timer that fires every second. Each tick posts, through an Android Handler, an
 * action that increments the count and sends the broadcast. OnDestroy stops the timer and sends
 * the final count, and bound clients reach the service through TimerServiceBinder.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.Classes;
using Java.Lang.Reflect;
using Java.Util.Regex;
using System;
using System.Timers;
using static Android.App.ActivityManager;

namespace TALRIVIA.Droid.TALRIVIA.Services
{
    [Service(Label = "TimerService")]
    [IntentFilter(new String[] { "com.yourname.TimerService" })]
    public class TimerService : Service
    {
        IBinder binder;
        System.Timers.Timer timerObj;
        // Reloaded from preferences on every start command, so a later start command sets it back
        // to the stored value while the timer keeps running.
        int timerCountInSeconds;
        Android.OS.Handler handler;
        Action actionTimer;
        bool isTimerRunning = false;
        public override void OnCreate()
        {
            base.OnCreate();
        }

        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Android.Content.Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            timerCountInSeconds = AppPreferences.getInstance().GetTimerCount("TIMER_COUNT");
            startTimer();
            return StartCommandResult.NotSticky;
        }

        public override IBinder OnBind(Android.Content.Intent intent)
        {
            binder = new TimerServiceBinder(this);
            return binder;
        }

        public bool IsTimerRunning()
        {
            return isTimerRunning;
        }

        public override bool StopService(Intent name)
        {
            StopSelf();
            return base.StopService(name);
        }

        public override void OnDestroy()
        { 
            stopTimer();
            StopSelf();
            base.OnDestroy();
        }

        // Acts only while the timer is running, and broadcasts the count as it stands so receivers
        // see the final value.
        private void stopTimer()
        {
            if (isTimerRunning)
            {
                timerObj.Stop();
                isTimerRunning = false;
                sendDataToActivity(timerCountInSeconds);
            }
           
        }

        private void startTimer()
        {
            // Runs once per service instance: timerObj is never set back to null, so after
            // stopTimer a new start command does not restart counting.
            if (!isTimerRunning && timerObj == null)
            {
                timerObj = new System.Timers.Timer();
                timerObj.Interval = 1000;
                timerObj.Elapsed += TimerObj_Elapsed;
                timerObj.Start();
                isTimerRunning = true;
                
                try
                {
                    if (handler == null)
                    {
                        // The Handler binds to the looper of the thread running OnStartCommand,
                        // which is the main thread. The posted action therefore runs there, even
                        // though Elapsed fires on a thread-pool thread.
                        handler = new Android.OS.Handler();
                        actionTimer = new Action(() =>
                        {
                            timerCountInSeconds++;
                            sendDataToActivity(timerCountInSeconds);
                        });
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void TimerObj_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick posts the increment with another 1000 ms delay. Starting from a stored 10,
            // the count 11 is broadcast about 2 seconds after the start, and then about once a
            // second.
            handler.PostDelayed(actionTimer, 1000);
        }

        // Broadcast with no target package, so any receiver registered for GET_TIMER gets it.
        private void sendDataToActivity(int time)
        {
            Intent intent = new Intent();
            intent.SetAction("GET_TIMER");
            intent.PutExtra("TIMER_DATA", time);
            SendBroadcast(intent);
        }
    }
    public class TimerServiceBinder : Binder
    {
        readonly TimerService service;
        public TimerServiceBinder(TimerService service)
        {
            this.service = service;
        }

        public TimerService GetTimerService()
        {
            return service;
        }
    }
}
