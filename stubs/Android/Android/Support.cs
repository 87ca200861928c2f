// Stand-in for the Android support library v4 (Xamarin.Android.Support.v4): fragments and their
// activity, NotificationCompat, LocalBroadcastManager, ContextCompat, FileProvider, TextViewCompat
// and SwipeRefreshLayout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using StandIn.Host;

namespace Android.Support.V4.App
{
    public class Fragment : HostedFragment
    {
        public Fragment() { }

        public FragmentActivity Activity { get { return HostActivity as FragmentActivity; } }
        public FragmentManager FragmentManager { get { return Core == null ? null : new FragmentManager(Core); } }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        internal override void DeliverResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, (int)resultCode, data); }
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return new Dialog(Activity); }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { if (IsAdded && !IsRemoving) Core.RemoveNow(this); }
        public void Dismiss() { UiThread.Run(() => { Dialog?.Dismiss(); if (IsAdded && !IsRemoving) Core.RemoveNow(this); }); }

        internal override void CreateDialogFor(Bundle state)
        {
            if (!ShowsDialog) return;
            Dialog = OnCreateDialog(state);
            Dialog.SetCancelable(Cancelable);
            if (View != null) Dialog.SetContentView(View);
            Dialog.SetOnCancelListener(this);
            Dialog.SetOnDismissListener(this);
        }

        internal override bool HostsViewInDialog { get { return ShowsDialog; } }

        internal override void ShowDialogFor(bool show)
        {
            if (Dialog == null) return;
            if (show) Dialog.Show(); else if (Dialog.IsShowing) Dialog.Dismiss();
        }
    }

    public class FragmentActivity : Activity
    {
        FragmentManager supportManager;

        public FragmentActivity() { }

        public FragmentManager SupportFragmentManager { get { return supportManager ?? (supportManager = new FragmentManager(new FragmentManagerCore(this))); } }

        public override IEnumerable<FragmentManagerCore> FragmentManagers
        {
            get
            {
                foreach (var core in base.FragmentManagers) yield return core;
                if (supportManager != null) yield return supportManager.Core;
            }
        }

        public override void OnBackPressed()
        {
            if (supportManager != null && supportManager.Core.BackStackCount > 0)
                supportManager.Core.PopBackStack();
            else
                base.OnBackPressed();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        internal FragmentManager(FragmentManagerCore core) { Core = core; }

        public FragmentManagerCore Core { get; }
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(Core); }
        public Fragment FindFragmentById(int id) { return Core.FindById(id) as Fragment; }
        /// <summary>
        /// Name and flags are ignored and the whole back stack is popped, unlike Android, which
        /// pops only to the named entry, or just the top one for a null name and no flags.
        /// </summary>
        public void PopBackStack(string name, int flags) { UiThread.Post(() => { while (Core.PopBackStack()) { } }); }
        public bool PopBackStackImmediate() { return Core.PopBackStack(); }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManagerCore.Transaction transaction;

        internal FragmentTransaction(FragmentManagerCore core) { transaction = core.Begin(); }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { transaction.Replace(containerViewId, fragment, null); return this; }
        public int Commit() { return transaction.Commit(); }
        public int CommitAllowingStateLoss() { return transaction.Commit(); }
    }

    public class NotificationCompat : Java.Lang.Object
    {

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) { notification.ChannelId = channelId; }

            public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { notification.ContentText = text; return this; }
            /// <summary>
            /// The icon is dropped here, unlike Android, which sets it on the notification it
            /// builds.
            /// </summary>
            public Builder SetSmallIcon(int icon) { return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetFullScreenIntent(PendingIntent intent, bool highPriority) { notification.FullScreenIntent = intent; return this; }
            /// <summary>
            /// Defaults and sound are ignored here, whereas Android applies them to the built
            /// notification.
            /// </summary>
            public Builder SetDefaults(int defaults) { return this; }
            public Builder SetSound(Android.Net.Uri sound) { return this; }
            public Notification Build() { return notification; }
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>Broadcasts inside the app only (its own receivers, apart from the device's).</summary>
    public class LocalBroadcastManager : Java.Lang.Object
    {
        static readonly LocalBroadcastManager instance = new LocalBroadcastManager();
        internal readonly ReceiverRegistry Receivers = new ReceiverRegistry(false);

        public static LocalBroadcastManager GetInstance(Context context) { return instance; }
        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Receivers.Register(receiver, filter); }
        public void UnregisterReceiver(BroadcastReceiver receiver) { Receivers.Unregister(receiver); }
        public bool SendBroadcast(Intent intent) { return Phone.SendBroadcast(intent, Receivers); }
    }

    public static class ContextCompat
    {
        public static Android.Graphics.Color GetColor(Context context, int id) { return context.Resources.GetColor(id); }
        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) { return context.Resources.GetColorStateList(id); }
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) { return context.Resources.GetDrawable(id); }
    }

    public class FileProvider : ContentProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // Only the file name follows the authority here, unlike Android's FileProvider, which
            // maps the file through its configured paths and throws for a file outside them.
            return Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
        }
    }

    public class ContentProvider : Java.Lang.Object { }
}

namespace Android.Support.V4.Widget
{
    public static class TextViewCompat
    {
        /// <summary>
        /// The style is not applied here, unlike Android, which sets the text appearance from the
        /// resource.
        /// </summary>
        public static void SetTextAppearance(Android.Widget.TextView textView, int resId) { }
    }

    public class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public SwipeRefreshLayout(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public override bool Clickable { get { return true; } set { } }

        /// <summary>A pull to refresh, as the device's `tap` on the layout gives it.</summary>
        public override bool PerformClick()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}
