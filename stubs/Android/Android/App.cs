// Stand-in for Mono.Android's Android.App: activities, the application, services, dialogs,
// fragments, notifications and jobs. The stand-in device (StandIn.Host.Phone) runs their
// lifecycles on its UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn.Host;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Value { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>The running application's context.</summary>
        public static Context Context { get { return Phone.App; } }

        public virtual void OnCreate() { }
    }

    public class Activity : ContextWrapper
    {
        readonly FrameLayout decor;
        FragmentManager fragmentManager;
        Menu menu;

        public Activity()
        {
            decor = new FrameLayout(this);
            Window = new Window(this, decor);
        }

        /// <summary>Where the device keeps this activity's lifecycle state.</summary>
        public ActivityState State { get; internal set; }
        internal Activity Caller;
        internal HostedFragment RequestingFragment;
        internal int RequestCode = -1;
        internal Result ResultCode = App.Result.Canceled;
        internal Intent ResultData;

        public Intent Intent { get; set; }
        public Window Window { get; }
        public IWindowManager WindowManager { get { return Views.WindowManager.Instance; } }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get { return State == ActivityState.Destroyed; } }
        public string Title { get; set; }
        public Application Application { get { return Phone.App; } }
        public ActionBar ActionBar { get; } = new ActionBar();
        public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }
        public MenuInflater MenuInflater { get { return new MenuInflater(this); } }
        public FragmentManager FragmentManager { get { return fragmentManager ?? (fragmentManager = new FragmentManager(new FragmentManagerCore(this))); } }

        /// <summary>The root of the activity's views (its window's content frame).</summary>
        public ViewGroup ContentRoot { get { return decor; } }

        /// <summary>The options menu, once the activity has made it.</summary>
        public IMenu OptionsMenu { get { return menu; } }

        /// <summary>The fragment managers of this activity (the support one too, when it has one).</summary>
        public virtual IEnumerable<FragmentManagerCore> FragmentManagers
        {
            get { if (fragmentManager != null) yield return fragmentManager.Core; }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnPrepareOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            if (OnOptionsItemSelected(item))
                return true;
            foreach (var manager in FragmentManagers)
                if (manager.DispatchOptionsItemSelected(item))
                    return true;
            return false;
        }

        public virtual void SetContentView(int layoutResID)
        {
            decor.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, decor, true);
        }

        public View FindViewById(int id) { return decor.FindViewById(id); }
        public T FindViewById<T>(int id) where T : View { return decor.FindViewById<T>(id); }

        public void RunOnUiThread(Action action) { UiThread.Run(action); }

        public void StartActivityForResult(Intent intent, int requestCode) { Phone.StartActivity(this, intent, requestCode); }

        public void SetResult([Android.Runtime.GeneratedEnum] Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult([Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        public virtual void Finish() { Phone.Finish(this); }

        /// <summary>
        /// These three ignore their arguments in this stub, and RequestWindowFeature always returns
        /// true. Android instead closes the activity on an outside touch when asked, reports
        /// whether the window feature was granted, and applies the theme.
        /// </summary>
        public void SetFinishOnTouchOutside(bool finish) { }
        public bool RequestWindowFeature(WindowFeatures featureId) { return true; }
        public virtual void SetTheme(int resid) { }
        public void InvalidateOptionsMenu() { if (menu != null) UiThread.Run(MakeMenu); }

        /// <summary>Makes the options menu now if the activity has none yet (the device's `menu` needs it).</summary>
        public IMenu EnsureOptionsMenu()
        {
            if (menu == null)
                MakeMenu();
            return menu;
        }

        internal void MakeMenu()
        {
            menu = new Menu(this);
            if (OnCreateOptionsMenu(menu))
            {
                foreach (var manager in FragmentManagers)
                    manager.DispatchCreateOptionsMenu(menu, MenuInflater);
                OnPrepareOptionsMenu(menu);
            }
        }

        // The device calls these; each calls the activity's method, then moves its fragments.
        internal void PerformCreate(Bundle state)
        {
            OnCreate(state);
            State = ActivityState.Created;
            MoveFragments();
            if (state != null)
                OnRestoreInstanceState(state);
            OnPostCreate(state);
        }

        internal void PerformStart(bool restart)
        {
            if (restart)
                OnRestart();
            OnStart();
            State = ActivityState.Started;
            MoveFragments();
        }

        internal void PerformResume()
        {
            OnResume();
            State = ActivityState.Resumed;
            MoveFragments();
            OnPostResume();
            if (menu == null)
                MakeMenu();
        }

        internal void PerformPause()
        {
            State = ActivityState.Started;
            MoveFragments();
            OnPause();
        }

        internal void PerformStop()
        {
            State = ActivityState.Created;
            MoveFragments();
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            MoveFragments();
            OnDestroy();
        }

        internal Bundle PerformSaveInstanceState()
        {
            var state = new Bundle();
            OnSaveInstanceState(state);
            return state;
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }

        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }

        void MoveFragments()
        {
            foreach (var manager in FragmentManagers.ToList())
                manager.MoveTo(State);
        }
    }

    public enum ActivityState { Initialized, Created, Started, Resumed, Destroyed }

    public class ActionBar : Java.Lang.Object
    {
        /// <summary>
        /// Both calls are ignored in this stub, while Android enables the home button and shows the
        /// up arrow on the action bar.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled) { }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
    }

    public enum StartCommandResult { Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { }

    public abstract class Service : ContextWrapper
    {
        protected Service() { }

        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [Android.Runtime.GeneratedEnum] StartCommandFlags flags, int startId) { return StartCommandResult.Sticky; }
        public abstract Android.OS.IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
        public void StopSelf() { Phone.StopService(GetType()); }
    }


    /// <summary>Handles its intents one by one on a worker thread, then stops itself.</summary>
    public abstract class IntentService : Service
    {
        readonly Queue<Intent> pending = new Queue<Intent>();
        bool working;

        protected IntentService() { }

        protected abstract void OnHandleIntent(Intent intent);

        public override Android.OS.IBinder OnBind(Intent intent) { return null; }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (pending)
            {
                pending.Enqueue(intent);
                if (working)
                    return StartCommandResult.NotSticky;
                working = true;
            }
            UiThread.BeginWork();
            System.Threading.Tasks.Task.Run(Work);
            return StartCommandResult.NotSticky;
        }

        void Work()
        {
            try
            {
                while (true)
                {
                    Intent intent;
                    lock (pending)
                    {
                        if (pending.Count == 0)
                        {
                            working = false;
                            break;
                        }
                        intent = pending.Dequeue();
                    }
                    try { OnHandleIntent(intent); }
                    catch (Exception e) { UiThread.Report(e); }
                }
                UiThread.Post(() => { lock (pending) if (!working) StopSelf(); });
            }
            finally { UiThread.EndWork(); }
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly FrameLayout content;

        public Dialog(Context context) : this(context, 0) { }

        /// <summary>
        /// The theme id is ignored in this stub, unlike Android, which styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            content = new FrameLayout(context);
            Window = new Window(context as Activity, content);
        }

        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        public string Title { get; private set; }
        public bool Cancelable { get; private set; } = true;
        internal Activity Owner { get { return Context as Activity ?? Phone.Top; } }

        /// <summary>The root of the dialog's own views.</summary>
        public ViewGroup ContentRoot { get { return content; } }

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        IDialogInterfaceOnCancelListener cancelListener;
        IDialogInterfaceOnDismissListener dismissListener;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        public virtual void SetTitle(string title) { Title = title; }
        public virtual void SetTitle(int titleId) { Title = Context.GetString(titleId); }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        /// <summary>
        /// Ignored in this stub; on Android it makes a touch outside the dialog's window cancel the
        /// dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; }
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; }

        public void SetContentView(View view)
        {
            content.RemoveAllViews();
            if (view != null)
                content.AddView(view);
        }

        bool created;

        public virtual void Show()
        {
            UiThread.Run(() =>
            {
                if (IsShowing)
                    return;
                if (!created)
                {
                    created = true;
                    OnCreate(null);
                }
                IsShowing = true;
                Phone.ShowDialog(this);
                OnStart();
                ShowEvent?.Invoke(this, EventArgs.Empty);
            });
        }

        public virtual void Dismiss()
        {
            UiThread.Run(() =>
            {
                if (!IsShowing)
                    return;
                IsShowing = false;
                Phone.DismissDialog(this);
                OnStop();
                DismissEvent?.Invoke(this, EventArgs.Empty);
                dismissListener?.OnDismiss(this);
            });
        }

        public virtual void Cancel()
        {
            UiThread.Run(() =>
            {
                CancelEvent?.Invoke(this, EventArgs.Empty);
                cancelListener?.OnCancel(this);
                Dismiss();
            });
        }

        /// <summary>What the device prints for the dialog besides its views: its message.</summary>
        public virtual string Message { get { return null; } }

        /// <summary>The dialog's buttons (positive, negative, neutral) that the device can press.</summary>
        public virtual IEnumerable<(DialogButtonType Which, string Text)> Buttons { get { yield break; } }

        /// <summary>Presses a button as the device's `button` command does.</summary>
        public virtual bool Press(DialogButtonType which) { return false; }
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons =
            new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();
        string message;

        protected internal AlertDialog(Context context) : base(context) { }

        public override string Message { get { return message; } }

        public void SetMessage(string text) { message = text; }
        public void SetView(View view) { SetContentView(view); }

        /// <summary>A list of choices (the device taps them in the list select_dialog_listview); a choice closes the dialog.</summary>
        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            var list = new ListView(Context) { Id = AppResources.GetId("id", "select_dialog_listview") };
            list.Adapter = new ChoiceAdapter(Context, items);
            list.ItemClick += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(e.Position));
                Dismiss();
            };
            ContentRoot.AddView(list);
        }

        sealed class ChoiceAdapter : BaseAdapter
        {
            readonly Context context;
            readonly string[] items;
            public ChoiceAdapter(Context context, string[] items) { this.context = context; this.items = items; }
            public override int Count { get { return items.Length; } }
            public override Java.Lang.Object GetItem(int position) { return items[position]; }
            public override long GetItemId(int position) { return position; }
            public override View GetView(int position, View convertView, ViewGroup parent) { return new TextView(context) { Text = items[position] }; }
        }

        public void SetButton(DialogButtonType whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            buttons[whichButton] = (text, handler);
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { SetButton(DialogButtonType.Positive, text, handler); }
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) { SetButton(DialogButtonType.Negative, text, handler); }
        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) { SetButton(DialogButtonType.Neutral, text, handler); }

        public override IEnumerable<(DialogButtonType Which, string Text)> Buttons
        {
            get { return buttons.OrderBy(b => -(int)b.Key).Select(b => (b.Key, b.Value.Text)); }
        }

        public override bool Press(DialogButtonType which)
        {
            (string Text, EventHandler<DialogClickEventArgs> Handler) button;
            if (!IsShowing || !buttons.TryGetValue(which, out button))
                return false;
            button.Handler?.Invoke(this, new DialogClickEventArgs((int)which));
            Dismiss();
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();
            bool cancelable = true;

            public Builder(Context context) { this.context = context; }
            /// <summary>
            /// Ignores themeResId, unlike Android's builder, which applies that theme to the dialog
            /// it creates.
            /// </summary>
            public Builder(Context context, int themeResId) { this.context = context; }

            Builder Step(Action<AlertDialog> step) { steps.Add(step); return this; }

            public Builder SetTitle(string title) { return Step(d => d.SetTitle(title)); }
            public Builder SetTitle(int titleId) { return SetTitle(context.GetString(titleId)); }
            public Builder SetMessage(string message) { return Step(d => d.SetMessage(message)); }
            public Builder SetMessage(int messageId) { return SetMessage(context.GetString(messageId)); }
            public Builder SetView(View view) { return Step(d => d.SetView(view)); }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetItems(items, handler)); }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetButton(DialogButtonType.Positive, text, handler)); }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetPositiveButton(context.GetString(textId), handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetButton(DialogButtonType.Negative, text, handler)); }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetNegativeButton(context.GetString(textId), handler); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Step(d => d.SetButton(DialogButtonType.Neutral, text, handler)); }
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetNeutralButton(context.GetString(textId), handler); }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                foreach (var step in steps)
                    step(dialog);
                dialog.SetCancelable(cancelable);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
    }

    public class Fragment : HostedFragment
    {
        public Fragment() { }

        public Activity Activity { get { return HostActivity; } }

        public virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }

        internal override void DeliverResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }
    }

    public enum DialogFragmentStyle { NoTitle = 1 }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }

        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;
        public bool ShowsDialog { get; set; } = true;

        /// <summary>
        /// Ignored in this stub; Android uses the style and theme when it makes the fragment's
        /// dialog.
        /// </summary>
        public void SetStyle(DialogFragmentStyle style, int theme) { }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return new Dialog(Activity); }

        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (IsAdded && !IsRemoving)
                Core.RemoveNow(this);
        }

        public virtual void Show(FragmentManager manager, string tag) { manager.BeginTransaction().Add(this, tag).Commit(); }

        public virtual void Dismiss() { UiThread.Run(() => { Dialog?.Dismiss(); if (IsAdded && !IsRemoving) Core.RemoveNow(this); }); }

        internal override void CreateDialogFor(Bundle state)
        {
            if (!ShowsDialog)
                return;
            Dialog = OnCreateDialog(state);
            Dialog.SetCancelable(Cancelable);
            if (View != null)
                Dialog.SetContentView(View);
            Dialog.SetOnCancelListener(this);
            Dialog.SetOnDismissListener(this);
        }

        internal override bool HostsViewInDialog { get { return ShowsDialog; } }

        internal override void ShowDialogFor(bool show)
        {
            if (Dialog == null)
                return;
            if (show)
                Dialog.Show();
            else if (Dialog.IsShowing)
                Dialog.Dismiss();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {

        internal FragmentManager(FragmentManagerCore core) { Core = core; }

        public FragmentManagerCore Core { get; }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(Core); }
        public Fragment FindFragmentByTag(string tag) { return Core.FindByTag(tag) as Fragment; }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManagerCore.Transaction transaction;

        internal FragmentTransaction(FragmentManagerCore core) { transaction = core.Begin(); }

        public FragmentTransaction Add(Fragment fragment, string tag) { transaction.Add(0, fragment, tag); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { transaction.Replace(containerViewId, fragment, null); return this; }
        public FragmentTransaction Remove(Fragment fragment) { transaction.Remove(fragment); return this; }
        public int Commit() { return transaction.Commit(); }
        public int CommitAllowingStateLoss() { return transaction.Commit(); }
    }

    public class Notification : Java.Lang.Object
    {
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public PendingIntent FullScreenIntent { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public string ChannelId { get; internal set; }
        public override string ToString() { return (ContentTitle + ": " + ContentText).Trim(' ', ':'); }
    }

    [Flags]
    public enum NotificationDefaults { Vibrate = 2 }

    public enum NotificationImportance { Max = 5 }

    public enum NotificationVisibility { Public = 1 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        /// <summary>
        /// These three are empty in this stub; Android stores the vibration, light and vibration
        /// pattern settings on the channel.
        /// </summary>
        public void EnableVibration(bool vibration) { }
        public void EnableLights(bool lights) { }
        public void SetVibrationPattern(long[] pattern) { }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        /// <summary>
        /// Does nothing in this stub, while Android registers the channel with the system so
        /// notifications can be posted to it.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { }
        public void Notify(int id, Notification notification) { Phone.Notify(id, notification); }
        public void CancelAll() { Phone.CancelNotification(null); }
    }

    [Flags]
    public enum PendingIntentFlags { CancelCurrent = 0x10000000 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, Intent[] intents, bool service) { Context = context; Intents = intents; Service = service; }

        public Context Context { get; }
        public Intent[] Intents { get; }
        public bool Service { get; }

        /// <summary>
        /// requestCode and flags are ignored in this stub, so each call gives a new pending intent.
        /// Android uses the request code to tell pending intents apart, and CancelCurrent cancels a
        /// matching existing one.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent(context, new[] { intent }, false); }
        public static PendingIntent GetActivities(Context context, int requestCode, Intent[] intents, PendingIntentFlags flags) { return new PendingIntent(context, intents, false); }

        /// <summary>Starts what the pending intent holds, as tapping a notification does.</summary>
        public void Send()
        {
            foreach (var intent in Intents)
                if (Service) Context.StartService(intent); else Phone.StartActivity(Context, intent, -1);
        }
    }
}

namespace Android.App.Job
{
    public enum NetworkType { NotRoaming = 3 }

    public sealed class JobInfo : Java.Lang.Object
    {
        internal JobInfo() { }
        public int Id { get; internal set; }
        public ComponentName Service { get; internal set; }
        public long MinLatencyMillis { get; internal set; }
        // Android waits 30 s before running a job again that asked to be rescheduled.
        internal const long InitialBackoffMillis = 30000;

        public sealed class Builder : Java.Lang.Object
        {
            readonly JobInfo info = new JobInfo();
            public Builder(int jobId, ComponentName jobService) { info.Id = jobId; info.Service = jobService; }
            /// <summary>
            /// Both return the builder unchanged in this stub, so the deadline and network
            /// condition never reach the JobInfo. Android holds a job until its network condition
            /// is met and runs it by the deadline.
            /// </summary>
            public Builder SetOverrideDeadline(long maxExecutionDelayMillis) { return this; }
            public Builder SetRequiredNetworkType(NetworkType networkType) { return this; }
            public JobInfo Build() { return info; }
        }
    }

    public sealed class JobParameters : Java.Lang.Object
    {
        internal JobParameters(JobInfo info) { Info = info; }
        internal JobInfo Info { get; }
    }

    /// <summary>Runs each scheduled job's service on the device (after its minimum latency).</summary>
    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultSuccess = 1;
        internal static readonly JobScheduler Instance = new JobScheduler();
        readonly Dictionary<int, JobInfo> pending = new Dictionary<int, JobInfo>();

        public int Schedule(JobInfo job) { return Schedule(job, job.MinLatencyMillis); }

        int Schedule(JobInfo job, long delayMillis)
        {
            lock (pending)
                pending[job.Id] = job;
            UiThread.PostDelayed(() => Run(job), delayMillis, this);
            return ResultSuccess;
        }

        void Run(JobInfo job)
        {
            lock (pending)
            {
                JobInfo current;
                if (!pending.TryGetValue(job.Id, out current) || current != job)
                    return;
                pending.Remove(job.Id);
            }
            var service = (JobService)Phone.CreateService(job.Service.Type);
            service.OnCreate();
            if (!service.OnStartJob(new JobParameters(job)))
                service.OnDestroy();
        }

        internal void Finished(JobService service, JobParameters parameters, bool reschedule)
        {
            UiThread.Post(service.OnDestroy);
            // Every reschedule here waits the same fixed 30 s, while Android's default backoff
            // starts at 30 s and grows exponentially with each retry.
            if (reschedule)
                Schedule(parameters.Info, JobInfo.InitialBackoffMillis);
        }
    }

    public abstract class JobService : Service
    {
        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);
        public override Android.OS.IBinder OnBind(Intent intent) { return null; }
        public void JobFinished(JobParameters @params, bool wantsReschedule) { JobScheduler.Instance.Finished(this, @params, wantsReschedule); }
    }
}
