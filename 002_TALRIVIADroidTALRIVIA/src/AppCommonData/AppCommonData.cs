/*
 * Groups app-wide pieces: the KeyValData row model used by the selection adapters, two Firebase
 * services and a small preferences reader. MyFirebaseIIDService stores each refreshed Firebase
 * token through AppPreferences. MyFirebaseMessagingService turns incoming messages into a system
 * notification that opens MainActivity. SharedPref reads the stored user id from the default
 * shared preferences.
 */
namespace TALRIVIA.Droid.TALRIVIA.AppCommonData
{
    using Android.App;
    using Android.Content;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using global::TALRIVIA.Droid.TALRIVIA.Fragments;
    using global::TALRIVIA.Models;
    using Firebase.Iid;
    using Firebase.Messaging;
    using global::Android.Preferences;
    using global::Android.Util;
    using global::Android.Widget;
    using Java.Interop;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WindowsAzure.Messaging;

    /// <summary>
    /// Id and Value fill list rows, and the adapters treat isSelect 1 as selected and 0 as not.
    /// </summary>
    public class KeyValData
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public int isSelect { get; set; }
        public int isTempSelected { get; set; }
    }

    /// <summary>
    /// The intent filter routes Firebase token-refresh events to this service.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";

        NotificationHub hub;

        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            #region Refresh Firebase Token
            // The new token is saved under AppConstants.FIREBASE_TOKEN, replacing any earlier
            // value stored under that key.
            AppPreferences.getInstance().PutFirebaseToken(AppConstants.FIREBASE_TOKEN, refreshedToken);
            #endregion
        }

        void SendRegistrationToServer(string token)
        {
            hub = new NotificationHub("<notification-hub-name>", "Endpoint=sb://notificationhub.example/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=<shared-access-key>",this);

            var tags = new List<string>();

            // Registers the token with an empty tag array, so the registration carries no tags.
            var registration = hub.Register(token, tags.ToArray());

            Log.Debug(TAG, "Successful registration of ID " + registration.RegistrationId);

        }
    }

    [Service]
    [IntentFilter(new String[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";

        public override void OnMessageReceived(RemoteMessage message)
        {

            Log.Debug(TAG, "From: " + message.From);

            // Notification messages carry text in the notification body, while data-only messages
            // use the first data value instead. A message with neither makes First throw.
            if (message.GetNotification() != null)
            {
                Log.Debug(TAG, "Notification Message Body: " + message.GetNotification().Body);
                SendNotification(message.GetNotification().Body);
            }
            else
            {
                SendNotification(message.Data.Values.First());
            }
        }

        void SendNotification(string messageBody)
        {
            var intent = new Intent(this, typeof(MainActivity));
            // ClearTop closes activities above an existing MainActivity, so the tap returns to it
            // rather than stacking another copy on top.
            intent.AddFlags(ActivityFlags.ClearTop);
            // OneShot lets this pending intent be sent only once.
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);

            var notificationBuilder = new Notification.Builder(this)
                .SetContentTitle("TALRIVIA")
                .SetSmallIcon(Resource.Drawable.icon)
                .SetContentText(messageBody)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManager.FromContext(this);

            // Notification id 0 is reused, so each new message replaces the previous notification
            // rather than adding another.
            notificationManager.Notify(0, notificationBuilder.Build());
        }
    }


    public class SharedPref
    {

        /// <summary>
        /// Gets the user identifier.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <returns></returns>
        public int GetUserId(Activity activity)
        {
            // Preferences are fetched again on each call, and a missing user id returns 0.
            prefs = PreferenceManager.GetDefaultSharedPreferences(activity);
            return prefs.GetInt(AppConstants.KEY_USER_ID, 0);

        }
        ISharedPreferences prefs;
    }
}
