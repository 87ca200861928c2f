// Stand-in for Mono.Android's Android.Content (Context, Intent, broadcasts, shared preferences),
// Android.Content.Res (resources from the app's Resources/ folder) and Android.Content.PM.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using StandIn.Host;

namespace Android.Content
{

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string JobSchedulerService = "jobscheduler";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";

        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Res.Resources Resources { get { return Res.Resources.App; } }
        public virtual Context ApplicationContext { get { return (Context)Phone.App ?? this; } }
        public virtual string PackageName { get { return Phone.PackageName; } }
        public virtual PM.PackageManager PackageManager { get { return PM.PackageManager.Instance; } }
        public virtual ContentResolver ContentResolver { get { return ContentResolver.Instance; } }

        public string GetString(int resId) { return Resources.GetString(resId); }

        public virtual void StartActivity(Intent intent) { Phone.StartActivity(this, intent, -1); }
        public virtual void StartActivity(Type type) { StartActivity(new Intent(this, type)); }
        public virtual ComponentName StartService(Intent service) { return Phone.StartService(this, service); }
        public virtual void SendBroadcast(Intent intent) { Phone.SendBroadcast(intent, Phone.Receivers); }
        /// <summary>
        /// Always returns null in this stub, whereas Android returns the sticky broadcast matching
        /// the filter, if there is one.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Phone.Receivers.Register(receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) { Phone.Receivers.Unregister(receiver); }
        public virtual Java.Lang.Object GetSystemService(string name) { return Phone.GetSystemService(this, name); }
        /// <summary>
        /// Does nothing in this stub; Android grants the named package access to the URI.
        /// </summary>
        public virtual void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags) { }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ReorderToFront = 0x00020000,
        ClearTask = 0x00008000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get { return extras == null ? null : new Bundle(extras); } }

        Bundle Values { get { return extras ?? (extras = new Bundle()); } }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri uri, string type) { Data = uri; Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent PutExtra(string name, string value) { Values[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { Values[name] = value; return this; }
        public Intent PutExtra(string name, int value) { Values[name] = value; return this; }
        public Intent PutExtra(string name, long value) { Values[name] = value; return this; }
        public Intent PutExtra(string name, double value) { Values[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { Values[name] = value; return this; }

        public bool HasExtra(string name) { return extras != null && extras.ContainsKey(name); }
        public string GetStringExtra(string name) { return extras?.Get(name) as string; }
        public bool GetBooleanExtra(string name, bool defaultValue) { return extras?.Get(name) is bool v ? v : defaultValue; }
        public int GetIntExtra(string name, int defaultValue) { return extras?.Get(name) is int v ? v : defaultValue; }
        public long GetLongExtra(string name, long defaultValue)
        {
            var value = extras?.Get(name);
            // An int extra is widened to long here; Android's getLongExtra gives the default when
            // the stored value is an int.
            return value is long v ? v : value is int i ? i : defaultValue;
        }
        public double GetDoubleExtra(string name, double defaultValue) { return extras?.Get(name) is double v ? v : defaultValue; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Values[ExtraIntent] = target;
            chooser.Values[ExtraTitle] = title;
            return chooser;
        }

        public override string ToString()
        {
            return "Intent { " + string.Join(" ", new[] {
                Action == null ? null : "act=" + Action, Data == null ? null : "dat=" + Data, Type == null ? null : "typ=" + Type,
                Component == null ? null : "cmp=" + Component.ClassName, extras == null || extras.IsEmpty ? null : "(has extras)" }.Where(s => s != null)) + " }";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) { actions.Add(action); }
        public bool HasAction(string action) { return actions.Contains(action); }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Java.Lang.Class cls) : this(context, cls.Type) { }
        public ComponentName(Context context, Type type) { Type = type; }
        public Type Type { get; }
        public string ClassName { get { return Type?.FullName; } }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener : Android.Runtime.IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2 }

    [Flags]
    public enum PackageInfoFlags { MetaData = 128, MatchDefaultOnly = 65536 }

    public class ApplicationInfo : Java.Lang.Object
    {
        public Bundle MetaData { get; } = new Bundle();
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; } = new ActivityInfo();
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get { return Phone.PackageName; } }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        /// <summary>The app's own package (its manifest's meta-data); other packages are not installed.</summary>
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Phone.PackageName)
                throw new NameNotFoundException(packageName);
            var info = new ApplicationInfo();
            foreach (var pair in Phone.MetaData)
                info.MetaData.PutString(pair.Key, pair.Value);
            return info;
        }

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            // Gives at most one match here, while Android lists every activity that can handle the
            // intent.
            return Phone.Resolve(intent) != null ? new List<ResolveInfo> { new ResolveInfo() } : new List<ResolveInfo>();
        }

    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get { return Java.Util.Locale.Default; } }
        /// <summary>
        /// Always portrait in this stub, while Android reports the device's current orientation.
        /// </summary>
        public Orientation Orientation { get { return Orientation.Portrait; } }
    }

    public enum Orientation { Portrait = 1, Landscape = 2 }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int color) { DefaultColor = color; }
        public int DefaultColor { get; }
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }

        public static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public string GetString(int id) { return AppResources.GetValue(id, "string"); }
        public string GetString(int id, params object[] formatArgs) { return JavaFormat.Format(GetString(id), formatArgs); }
        public float GetDimension(int id) { return AppResources.ParseDimension(AppResources.GetValue(id, "dimen")); }
        public bool GetBoolean(int id) { return bool.Parse(AppResources.GetValue(id, "bool")); }
        public Android.Graphics.Color GetColor(int id) { return new Android.Graphics.Color(AppResources.ParseColor(AppResources.GetValue(id, "color"))); }
        public ColorStateList GetColorStateList(int id) { return new ColorStateList(GetColor(id).ToArgb()); }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            var name = AppResources.GetName(id, "drawable");
            var xml = name == null ? null : global::System.IO.Path.Combine(AppResources.Folder, "drawable", name + ".xml");
            return xml != null && global::System.IO.File.Exists(xml) && global::System.Xml.Linq.XDocument.Load(xml).Root.Name.LocalName == "animation-list"
                ? new Android.Graphics.Drawables.AnimationDrawable() : new Android.Graphics.Drawables.Drawable();
        }
        public global::System.IO.Stream OpenRawResource(int id) { return global::System.IO.File.OpenRead(AppResources.FileOf(id, AppResources.GetName(id, "raw") != null ? "raw" : "drawable")); }
    }
}
