// Stand-in for Firebase Cloud Messaging on Android (Xamarin.Firebase.Messaging, Xamarin.Firebase.Iid): the
// app's messaging service receives the messages that the device's `push KEY=VALUE...` command sends, and
// the instance id is a token made once and kept in the device's data folder; making it tells the app's
// instance id service (OnTokenRefresh), as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn.Host;

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = data; }

        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }

        public override IBinder OnBind(Intent intent) { return null; }

        /// <summary>Hands the device's push messages to the app's messaging service.</summary>
        [ModuleInitializer]
        internal static void Listen()
        {
            Phone.PushHandler = data => Deliver<FirebaseMessagingService>("com.google.firebase.MESSAGING_EVENT", service => service.OnMessageReceived(new RemoteMessage(data)));
        }

        /// <summary>Creates the app's service that filters the action, runs the call on it, then destroys it.</summary>
        internal static void Deliver<T>(string action, Action<T> call) where T : Service
        {
            var type = Phone.Resolve(new Intent(action), typeof(T));
            if (type == null)
            {
                Phone.Say("[push] the app has no " + typeof(T).Name);
                return;
            }
            T service = null;
            UiThread.Invoke(() => { service = (T)Phone.CreateService(type); service.OnCreate(); });
            try
            {
                call(service);
            }
            finally
            {
                UiThread.Invoke(service.OnDestroy);
            }
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        static readonly object gate = new object();

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token
        {
            get
            {
                string token;
                lock (gate)
                {
                    var file = Path.Combine(StandIn.DeviceState.EnsureDataFolder(), "firebase-token");
                    if (File.Exists(file))
                        return File.ReadAllText(file).Trim();
                    token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                    File.WriteAllText(file, token);
                }
                UiThread.BeginWork();
                Task.Run(() =>
                {
                    try { Messaging.FirebaseMessagingService.Deliver<FirebaseInstanceIdService>("com.google.firebase.INSTANCE_ID_EVENT", service => service.OnTokenRefresh()); }
                    catch (Exception e) { UiThread.Report(e); }
                    finally { UiThread.EndWork(); }
                });
                return token;
            }
        }
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }

        public override IBinder OnBind(Intent intent) { return null; }
    }
}
