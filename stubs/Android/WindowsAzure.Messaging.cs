// Stand-in for the Azure notification hub binding (WindowsAzure.Messaging): a hub that records
// each registration (hub, push token, tags) and gives it an id.
using System;
using System.Collections.Generic;
using Android.Content;

namespace WindowsAzure.Messaging
{
    public class Registration : Java.Lang.Object
    {
        public string RegistrationId { get; }
        public string NotificationHubPath { get; }
        public string PNSHandle { get; }
        public string[] Tags { get; }

        internal Registration(string hubPath, string pnsHandle, string[] tags)
        {
            RegistrationId = Guid.NewGuid().ToString("N");
            NotificationHubPath = hubPath;
            PNSHandle = pnsHandle;
            Tags = tags;
        }
    }

    public class NotificationHub : Java.Lang.Object
    {
        public static readonly List<Registration> Registrations = new List<Registration>();

        readonly string notificationHubPath;

        /// <summary>
        /// The connection string and context are ignored and Register only records locally, whereas
        /// the real hub sends the registration to the Azure service.
        /// </summary>
        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            this.notificationHubPath = notificationHubPath;
        }

        public Registration Register(string pnsHandle, params string[] tags)
        {
            var registration = new Registration(notificationHubPath, pnsHandle, tags);
            lock (Registrations)
            {
                Registrations.Add(registration);
            }
            return registration;
        }
    }
}
