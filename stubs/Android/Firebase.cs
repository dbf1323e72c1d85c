// Stand-in for the Firebase push-messaging bindings (Firebase.Iid, Firebase.Messaging) and for the
// part of the phone that serves them (FirebaseApp.InitializeApp issues the device's token at start;
// FirebaseApp.Deliver hands a pushed message to the app). Both reach the app's services through
// intents, as on a phone: the service bases turn the intent into OnTokenRefresh / OnMessageReceived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Firebase.Iid;
using Firebase.Messaging;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        internal const string InstanceIdEvent = "com.google.firebase.INSTANCE_ID_EVENT";
        internal const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";

        static string TokenFile => Path.Combine(AndroidSystem.DeviceDir, "firebase_token");

        // Issues the device's token on the first start and tells the app's instance-id service.
        public static FirebaseApp InitializeApp(Context context)
        {
            if (!File.Exists(TokenFile))
            {
                File.WriteAllText(TokenFile, Guid.NewGuid().ToString("N"));
                Start<FirebaseInstanceIdService>(context, new Intent(InstanceIdEvent));
            }
            return new FirebaseApp();
        }

        internal static string Token => File.Exists(TokenFile) ? File.ReadAllText(TokenFile) : null;

        // A pushed message: a notification body and/or data pairs, from a sender.
        public static void Deliver(Context context, string from, string body, IDictionary<string, string> data)
        {
            var intent = new Intent(MessagingEvent).PutExtra("from", from);
            if (body != null)
            {
                intent.PutExtra("gcm.notification.body", body);
            }
            foreach (var pair in data ?? new Dictionary<string, string>())
            {
                intent.PutExtra(pair.Key, pair.Value);
            }
            Start<FirebaseMessagingService>(context, intent);
        }

        static void Start<T>(Context context, Intent intent)
        {
            foreach (var type in AndroidSystem.App.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract))
            {
                context.StartService(new Intent(intent).SetClass(context, type));
            }
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token => FirebaseApp.Token;
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action == FirebaseApp.InstanceIdEvent)
            {
                OnTokenRefresh();
            }
            StopSelf();
            return StartCommandResult.NotSticky;
        }
    }
}

namespace Firebase.Messaging
{
    public sealed class RemoteMessage : Java.Lang.Object
    {
        readonly Bundle bundle;

        public RemoteMessage(Bundle bundle)
        {
            this.bundle = bundle ?? new Bundle();
        }

        public string From => bundle.GetString("from");

        // The data pairs: every extra that is not the sender or the notification.
        public IDictionary<string, string> Data => bundle.KeySet().Where(k => k != "from" && !k.StartsWith("gcm."))
            .ToDictionary(k => k, k => bundle.GetString(k));

        public Notification GetNotification()
        {
            return bundle.ContainsKey("gcm.notification.body") ? new Notification(bundle.GetString("gcm.notification.body")) : null;
        }

        public class Notification : Java.Lang.Object
        {
            public string Body { get; }

            internal Notification(string body)
            {
                Body = body;
            }
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action == FirebaseApp.MessagingEvent)
            {
                OnMessageReceived(new RemoteMessage(intent.Extras));
            }
            StopSelf();
            return StartCommandResult.NotSticky;
        }
    }
}
