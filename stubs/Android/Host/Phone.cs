// Stand-in device runtime: the phone itself. It keeps the app's activity stack and runs its
// lifecycle, starts services, delivers broadcasts, shows dialogs, toasts and notifications, and
// answers the system services. The device program (stubs/Device) drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using StandIn.Host;

namespace StandIn.Host
{
    public static class Phone
    {
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static readonly Dictionary<int, Notification> notifications = new Dictionary<int, Notification>();
        static readonly List<string> toasts = new List<string>();
        static XElement manifest;
        static int startId;

        /// <summary>Where the device reports what happens (toasts, screens started, crashes).</summary>
        public static TextWriter Out { get; set; } = Console.Out;

        /// <summary>Where the app's log lines go (android.util.Log and the log stand-ins); null drops them.</summary>
        public static TextWriter LogOut { get; set; }

        /// <summary>Receives a Firebase message from the device's `push` command (the Firebase stand-in sets it).</summary>
        public static Action<IDictionary<string, string>> PushHandler { get; set; }

        public static Application App { get; private set; }

        public static ReceiverRegistry Receivers { get; } = new ReceiverRegistry(true);

        static XElement Manifest
        {
            get
            {
                if (manifest == null)
                {
                    var path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                    manifest = File.Exists(path) ? XDocument.Load(path).Root : new XElement("manifest");
                }
                return manifest;
            }
        }

        public static string PackageName
        {
            get { return (string)Manifest.Attribute("package") ?? AppResources.AppAssembly?.GetName().Name.ToLowerInvariant() ?? "app"; }
        }

        /// <summary>The application's meta-data: the manifest's, then [assembly: MetaData] of the app.</summary>
        public static IDictionary<string, string> MetaData
        {
            get
            {
                var data = new Dictionary<string, string>();
                foreach (var element in Manifest.Descendants("meta-data"))
                    data[(string)element.Attribute(AppResources.AndroidNs + "name")] = AppResources.Resolve((string)element.Attribute(AppResources.AndroidNs + "value"));
                foreach (var attribute in AppResources.AppAssembly?.GetCustomAttributes<MetaDataAttribute>() ?? new MetaDataAttribute[0])
                    data[attribute.Name] = attribute.Value;
                return data;
            }
        }

        public static Activity Top { get { lock (stack) return stack.LastOrDefault(a => !a.IsFinishing) ?? stack.LastOrDefault(); } }

        public static IReadOnlyList<Activity> Activities { get { lock (stack) return stack.ToList(); } }

        public static IReadOnlyList<Dialog> Dialogs { get { lock (dialogs) return dialogs.ToList(); } }

        /// <summary>The open dialogs of the top activity (those of activities below are hidden with their window).</summary>
        public static IReadOnlyList<Dialog> VisibleDialogs { get { var top = Top; return Dialogs.Where(d => d.Owner == top).ToList(); } }

        public static IReadOnlyDictionary<int, Notification> Notifications { get { lock (notifications) return new Dictionary<int, Notification>(notifications); } }

        /// <summary>The toasts shown since the last call.</summary>
        public static IList<string> TakeToasts()
        {
            lock (toasts)
            {
                var shown = toasts.ToList();
                toasts.Clear();
                return shown;
            }
        }

        public static void Say(string line)
        {
            lock (Out)
                Out.WriteLine(line);
        }

        public static void WriteLog(string line)
        {
            var log = LogOut;
            if (log != null)
                lock (log)
                    log.WriteLine(line);
        }

        static IEnumerable<Type> AppTypes
        {
            get
            {
                var assembly = AppResources.AppAssembly;
                if (assembly == null)
                    return new Type[0];
                try { return assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
            }
        }

        /// <summary>The app class an intent names: its component, else one whose [IntentFilter] has its action.</summary>
        public static Type Resolve(Intent intent, Type kind = null)
        {
            if (intent.Component != null)
                return intent.Component.Type;
            if (intent.Action == null || (intent.Package != null && intent.Package != PackageName))
                return null;
            // Only the action is matched, and the first app class whose filter lists it wins;
            // Android also checks categories and data, and offers a chooser when several
            // activities match.
            return AppTypes.FirstOrDefault(t => (kind == null || kind.IsAssignableFrom(t)) && !t.IsAbstract
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
        }

        /// <summary>Creates the app's Application class and calls its OnCreate.</summary>
        public static Application StartApplication(Type type)
        {
            // The app's Personal folder (System.Environment) is its files folder, as on Android.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", StandIn.DeviceState.EnsureDataFolder());
            UiThread.Invoke(() =>
            {
                var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
                App = (Application)(ctor != null ? ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(type, true));
                App.OnCreate();
            });
            return App;
        }

        /// <summary>Gives the device a plain application when the app has none of its own.</summary>
        public static void UseDefaultApplication()
        {
            if (App == null)
                App = new Application();
        }

        static T Attribute<T>(Type type) where T : Attribute { return type.GetCustomAttribute<T>(false); }

        public static void StartActivity(Context from, Intent intent, int requestCode, HostedFragment requester = null)
        {
            var type = Resolve(intent, typeof(Activity));
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                // An intent that no app activity takes is only reported here; Android would start
                // another app's activity or throw ActivityNotFoundException.
                Say("[intent] " + intent + (intent.Data != null ? " " + intent.Data : "") + " (outside the app)");
                return;
            }
            var caller = from as Activity;
            UiThread.Post(() => Launch(type, intent, caller, requestCode, requester));
        }

        static void Launch(Type type, Intent intent, Activity caller, int requestCode, HostedFragment requester)
        {
            var flags = intent.Flags;
            var mode = Attribute<ActivityAttribute>(type)?.LaunchMode ?? Android.Content.PM.LaunchMode.Multiple;
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (var old in Activities.Reverse())
                    Destroy(old, false);
            }
            else if (flags.HasFlag(ActivityFlags.ClearTop) || mode == Android.Content.PM.LaunchMode.SingleTask || flags.HasFlag(ActivityFlags.ReorderToFront))
            {
                var existing = Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    // With ReorderToFront the activities above are destroyed here too; Android
                    // moves the existing activity to the front and leaves the others in the stack.
                    foreach (var above in Activities.SkipWhile(a => a != existing).Skip(1).Reverse())
                        Destroy(above, true);
                    if (mode != Android.Content.PM.LaunchMode.Multiple || flags.HasFlag(ActivityFlags.SingleTop) || flags.HasFlag(ActivityFlags.ReorderToFront))
                    {
                        existing.PerformNewIntent(intent);
                        Resume(existing);
                        return;
                    }
                    Destroy(existing, false);
                }
            }
            // A singleTop launch mode or a SingleTop flag on its own never reaches the branch
            // above, so a matching activity already on top gets a second instance; Android would
            // call its OnNewIntent instead.
            Activity previous;
            lock (stack)
                previous = stack.LastOrDefault();
            if (previous != null && previous.State == ActivityState.Resumed)
                previous.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            activity.RequestingFragment = requester;
            lock (stack)
                stack.Add(activity);
            var label = Attribute<ActivityAttribute>(type)?.Label;
            try { activity.Title = AppResources.Resolve(label); }
            catch (Android.Content.Res.Resources.NotFoundException) { activity.Title = label; }
            Say("[screen] " + type.Name);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
                return;
            activity.PerformStart(false);
            activity.PerformResume();
            if (previous != null && !previous.IsDestroyed && previous != activity)
            {
                if (previous.State != ActivityState.Created && !previous.IsFinishing)
                {
                    previous.PerformSaveInstanceState();
                    previous.PerformStop();
                }
                if (Attribute<ActivityAttribute>(previous.GetType())?.NoHistory == true || previous.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true)
                    Destroy(previous, false);
            }
        }

        static void Resume(Activity activity)
        {
            if (activity.State == ActivityState.Created)
                activity.PerformStart(true);
            if (activity.State == ActivityState.Started)
                activity.PerformResume();
        }

        /// <summary>Marks the activity finishing; it goes (result to its caller, the one below resumes) on the UI thread.</summary>
        public static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            UiThread.Post(() => Destroy(activity, true));
        }

        public static void FinishAll()
        {
            foreach (var activity in Activities.Reverse())
                Finish(activity);
        }

        static void Destroy(Activity activity, bool deliverResult)
        {
            if (activity.IsDestroyed)
                return;
            activity.IsFinishing = true;
            bool wasTop;
            lock (stack)
                wasTop = stack.LastOrDefault() == activity;
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            lock (stack)
                stack.Remove(activity);
            foreach (var dialog in Dialogs.Where(d => d.Owner == activity))
                dialog.Dismiss();
            if (deliverResult && activity.RequestCode >= 0)
            {
                var target = activity.RequestingFragment;
                if (target != null && target.IsAdded)
                    target.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                else if (activity.Caller != null && !activity.Caller.IsDestroyed)
                    activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (wasTop && deliverResult)
            {
                var below = Top;
                if (below != null && !below.IsFinishing)
                {
                    Say("[screen] " + below.GetType().Name);
                    Resume(below);
                }
                else if (below == null)
                    Say("[screen] none (the app has no activity)");
            }
            if (activity.State != ActivityState.Created && activity.State != ActivityState.Initialized)
                activity.PerformStop();
            activity.PerformDestroy();
        }

        /// <summary>The device's back key: an open dialog is cancelled, else the top activity hears OnBackPressed.</summary>
        public static void Back()
        {
            var dialog = VisibleDialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                    dialog.Cancel();
                return;
            }
            Top?.OnBackPressed();
        }

        internal static void ShowDialog(Dialog dialog)
        {
            lock (dialogs)
                dialogs.Add(dialog);
            Say("[dialog] " + (dialog.Title ?? dialog.Message ?? dialog.GetType().Name));
        }

        internal static void DismissDialog(Dialog dialog)
        {
            lock (dialogs)
                dialogs.Remove(dialog);
        }

        public static void ShowToast(string text)
        {
            lock (toasts)
                toasts.Add(text);
            Say("[toast] " + text);
        }

        public static void Notify(int id, Notification notification)
        {
            lock (notifications)
                notifications[id] = notification;
            Say("[notification] " + notification);
        }

        public static void CancelNotification(int? id)
        {
            lock (notifications)
            {
                if (id == null)
                    notifications.Clear();
                else
                    notifications.Remove(id.Value);
            }
        }

        public static Service CreateService(Type type)
        {
            var service = (Service)Activator.CreateInstance(type, true);
            return service;
        }

        public static ComponentName StartService(Context from, Intent intent)
        {
            var type = Resolve(intent, typeof(Service));
            if (type == null)
                return null;
            UiThread.Post(() =>
            {
                Service service;
                lock (services)
                    services.TryGetValue(type, out service);
                if (service == null)
                {
                    service = CreateService(type);
                    lock (services)
                        services[type] = service;
                    service.OnCreate();
                }
                // Here startId counts the starts of all services together; Android numbers the
                // starts of each service separately.
                service.OnStartCommand(intent, 0, ++startId);
            });
            return new ComponentName(from, type);
        }

        public static bool StopService(Type type)
        {
            Service service;
            lock (services)
            {
                if (!services.TryGetValue(type, out service))
                    return false;
                services.Remove(type);
            }
            UiThread.Run(service.OnDestroy);
            return true;
        }

        /// <summary>Sends a broadcast to the registered receivers and, for the device's broadcasts, to the app's declared ones.</summary>
        public static bool SendBroadcast(Intent intent, ReceiverRegistry registry)
        {
            return registry.Send(intent);
        }

        internal static IEnumerable<BroadcastReceiver> DeclaredReceivers(Intent intent)
        {
            if (intent.Component != null)
            {
                if (typeof(BroadcastReceiver).IsAssignableFrom(intent.Component.Type))
                    yield return (BroadcastReceiver)Activator.CreateInstance(intent.Component.Type, true);
                yield break;
            }
            foreach (var type in AppTypes.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
                yield return (BroadcastReceiver)Activator.CreateInstance(type, true);
        }

        public static Java.Lang.Object GetSystemService(Context context, string name)
        {
            switch (name)
            {
                case Context.InputMethodService: return Android.Views.InputMethods.InputMethodManager.Instance;
                case Context.JobSchedulerService: return Android.App.Job.JobScheduler.Instance;
                case Context.LocationService: return Android.Locations.LocationManager.Instance;
                case Context.NotificationService: return NotificationManager.Instance;
                case Context.VibratorService: return new Android.OS.Vibrator();
                case Context.LayoutInflaterService: return Android.Views.LayoutInflater.From(context);
                case Context.ConnectivityService: return Android.Net.ConnectivityManager.Instance;
                // Any other service name, such as alarm, audio or clipboard, gives null here,
                // where Android returns the system's manager.
                default: return null;
            }
        }

        /// <summary>The device's network switch: DeviceState changes and a connectivity broadcast goes out.</summary>
        public static void SetNetwork(bool on)
        {
            DeviceState.NetworkAvailable = on;
            // Declared receivers hear this broadcast too; Android no longer delivers this action
            // to manifest-declared receivers of apps that target recent versions.
            Receivers.Send(new Intent(Android.Net.ConnectivityManager.ConnectivityAction));
        }
    }

    /// <summary>Registered receivers with their filters (the device's, or one LocalBroadcastManager's).</summary>
    public sealed class ReceiverRegistry
    {
        readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> registered = new List<(BroadcastReceiver, IntentFilter)>();
        readonly bool declared;

        public ReceiverRegistry(bool includeDeclared) { declared = includeDeclared; }

        public void Register(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (registered)
                registered.Add((receiver, filter));
        }

        public void Unregister(BroadcastReceiver receiver)
        {
            lock (registered)
            {
                if (registered.RemoveAll(r => r.Receiver == receiver) == 0)
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
            }
        }

        List<BroadcastReceiver> Matching(Intent intent)
        {
            var receivers = new List<BroadcastReceiver>();
            // Registered filters are matched on the action alone; Android's IntentFilter matching
            // also checks categories, data and type.
            lock (registered)
                receivers.AddRange(registered.Where(r => intent.Action != null && r.Filter.HasAction(intent.Action)).Select(r => r.Receiver));
            if (declared)
                receivers.AddRange(Phone.DeclaredReceivers(intent));
            return receivers;
        }

        public bool Send(Intent intent)
        {
            var receivers = Matching(intent);
            foreach (var receiver in receivers)
                UiThread.Post(() => receiver.OnReceive((Context)Phone.App ?? Phone.Top, intent));
            return receivers.Count > 0;
        }

    }
}
