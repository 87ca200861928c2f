// Stand-in for Mono.Android's Android.OS: bundles, the UI thread's Handler, AsyncTask and
// CountDownTimer (all on the stand-in device's one UI thread), and the device's build ids.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIn.Host;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject { }

    public interface IParcelableCreator : Android.Runtime.IJavaObject { }

    public interface IBinder : Android.Runtime.IJavaObject { }

    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var pair in other.values) values[pair.Key] = pair.Value; }

        internal object this[string key]
        {
            get { object value; return values.TryGetValue(key, out value) ? value : null; }
            set { values[key] = value; }
        }

        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public bool IsEmpty { get { return values.Count == 0; } }
        public object Get(string key) { return this[key]; }

        T Get<T>(string key, T fallback)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
        }

        public void PutString(string key, string value) { values[key] = value; }
        public void PutBoolean(string key, bool value) { values[key] = value; }
        public void PutLong(string key, long value) { values[key] = value; }
        public string GetString(string key) { return Get<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public bool GetBoolean(string key, bool defaultValue = false) { return Get(key, defaultValue); }
        public long GetLong(string key) { return Get(key, 0L); }
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What;
        internal Handler Target;
    }

    /// <summary>Posts to the device's UI thread (the only looper there is).</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }

        readonly Action<Message> callback;

        public virtual void HandleMessage(Message msg) { callback?.Invoke(msg); }

        public void DispatchMessage(Message msg) { HandleMessage(msg); }

        public bool PostDelayed(Action action, long delayMillis) { UiThread.PostDelayed(action, delayMillis, this); return true; }
        public Message ObtainMessage(int what) { return new Message { What = what, Target = this }; }

        public bool SendMessage(Message msg) { return SendMessageDelayed(msg, 0); }

        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            UiThread.PostDelayed(() => DispatchMessage(msg), delayMillis, new MessageOwner(this, msg.What));
            return true;
        }

        public bool SendEmptyMessage(int what) { return SendMessage(ObtainMessage(what)); }
        public bool SendEmptyMessageDelayed(int what, long delayMillis) { return SendMessageDelayed(ObtainMessage(what), delayMillis); }

        public void RemoveMessages(int what) { UiThread.RemoveDelayed(owner: new MessageOwner(this, what)); }

        /// <summary>
        /// The token is ignored, so every pending callback and message of this handler is removed.
        /// Android removes them all only for a null token; for any other token it removes only
        /// those whose obj is that token.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            UiThread.RemoveDelayed(owner: this);
            UiThread.RemoveDelayed(owner: new MessageOwner(this, null));
        }

        /// <summary>Key of a delayed message: equal for the same handler and what (what null: any).</summary>
        sealed class MessageOwner
        {
            readonly Handler handler;
            readonly int? what;
            public MessageOwner(Handler handler, int? what) { this.handler = handler; this.what = what; }
            public override bool Equals(object obj)
            {
                var other = obj as MessageOwner;
                return other != null && other.handler == handler && (what == null || other.what == null || other.what == what);
            }
            public override int GetHashCode() { return handler.GetHashCode(); }
        }
    }

    public enum AsyncTaskStatus { Pending, Running, Finished }

    /// <summary>OnPreExecute on the caller's thread, DoInBackground on a worker, OnPostExecute on the UI thread.</summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        volatile bool cancelled;

        public AsyncTaskStatus Status { get; private set; }

        protected virtual void OnPreExecute() { }
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);
        protected virtual void OnPostExecute(Java.Lang.Object result) { }
        protected virtual void OnCancelled() { }

        /// <summary>
        /// Each task starts at once on its own worker through Task.Run. Android's Execute instead
        /// queues tasks to run one at a time on a serial executor.
        /// </summary>
        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            if (Status != AsyncTaskStatus.Pending)
                throw new Java.Lang.IllegalStateException("Cannot execute task: the task is already " + Status.ToString().ToLowerInvariant());
            Status = AsyncTaskStatus.Running;
            OnPreExecute();
            UiThread.BeginWork();
            Task.Run(() =>
            {
                try
                {
                    var result = DoInBackground(@params ?? new Java.Lang.Object[0]);
                    UiThread.Post(() =>
                    {
                        Status = AsyncTaskStatus.Finished;
                        if (cancelled) OnCancelled(); else OnPostExecute(result);
                    });
                }
                catch (Exception e) { UiThread.Report(e); }
                finally { UiThread.EndWork(); }
            });
            return this;
        }
    }

    public abstract class CountDownTimer : Java.Lang.Object
    {
        readonly long millisInFuture;
        readonly long interval;
        DateTime end;
        object token;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            this.millisInFuture = millisInFuture;
            // An interval below 1 ms is raised to 1 here; Android keeps the value it is given.
            interval = Math.Max(1, countDownInterval);
        }

        public abstract void OnTick(long millisUntilFinished);
        public abstract void OnFinish();

        public CountDownTimer Start()
        {
            lock (this)
            {
                var run = token = new object();
                end = DateTime.UtcNow.AddMilliseconds(millisInFuture);
                UiThread.Post(() => Tick(run));
            }
            return this;
        }

        public void Cancel()
        {
            lock (this)
            {
                UiThread.RemoveDelayed(owner: token);
                token = null;
            }
        }

        void Tick(object run)
        {
            if (run != token)
                return;
            var left = (long)(end - DateTime.UtcNow).TotalMilliseconds;
            if (left <= 0)
            {
                token = null;
                OnFinish();
                return;
            }
            OnTick(left);
            if (run == token)
                UiThread.PostDelayed(() => Tick(run), Math.Min(interval, left), run);
        }
    }

    public enum BuildVersionCodes { Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at Q here, and Model always returns "Device"; a real device reports its own
            /// values.
            /// </summary>
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Q; } }
        }

        public static string Model { get { return "Device"; } }

        /// <summary>The device's serial: DEVICE_SERIAL, else an id kept in its data folder.</summary>
        public static string Serial { get { return DeviceIds.Get("DEVICE_SERIAL", "serial"); } }
    }

    public static class SystemClock
    {
        public static long UptimeMillis() { return System.Environment.TickCount64; }
    }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// No vibrator is ever reported here, and Vibrate does nothing.
        /// </summary>
        public bool HasVibrator { get { return false; } }
        public void Vibrate(long milliseconds) { }
    }
}

namespace Android.OS
{
    /// <summary>The device's storage folders (the app names the type only).</summary>
    public static class Environment
    {
    }
}
