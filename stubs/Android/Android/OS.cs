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

        public ICollection<string> KeySet() { return values.Keys; }
        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public bool IsEmpty { get { return values.Count == 0; } }
        public void Remove(string key) { values.Remove(key); }
        public object Get(string key) { return this[key]; }

        T Get<T>(string key, T fallback)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
        }

        public void PutString(string key, string value) { values[key] = value; }
        public void PutBoolean(string key, bool value) { values[key] = value; }
        public void PutInt(string key, int value) { values[key] = value; }
        public void PutLong(string key, long value) { values[key] = value; }
        public void PutDouble(string key, double value) { values[key] = value; }
        public void PutFloat(string key, float value) { values[key] = value; }
        public void PutBundle(string key, Bundle value) { values[key] = value; }
        public void PutStringArray(string key, string[] value) { values[key] = value; }
        public string GetString(string key) { return Get<string>(key, null); }
        public string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public bool GetBoolean(string key, bool defaultValue = false) { return Get(key, defaultValue); }
        public int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public long GetLong(string key, long defaultValue = 0) { return Get(key, defaultValue); }
        public double GetDouble(string key, double defaultValue = 0) { return Get(key, defaultValue); }
        public float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public Bundle GetBundle(string key) { return Get<Bundle>(key, null); }
        public string[] GetStringArray(string key) { return Get<string[]>(key, null); }
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() { return UiThread.IsCurrent ? MainLooper : null; }
        public static void Prepare() { }
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What;
        public int Arg1;
        public int Arg2;
        public Java.Lang.Object Obj;
        internal Handler Target;
        public void SendToTarget() { Target.SendMessage(this); }
    }

    /// <summary>Posts to the device's UI thread (the only looper there is).</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        public Handler(Action<Message> handler) { callback = handler; }

        readonly Action<Message> callback;

        public virtual void HandleMessage(Message msg) { callback?.Invoke(msg); }

        public void DispatchMessage(Message msg) { HandleMessage(msg); }

        public bool Post(Action action) { UiThread.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable runnable) { UiThread.Post(runnable.Run); return true; }
        public bool PostDelayed(Action action, long delayMillis) { UiThread.PostDelayed(action, delayMillis, this); return true; }
        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis) { UiThread.PostDelayed(runnable.Run, delayMillis, this); return true; }

        public Message ObtainMessage() { return new Message { Target = this }; }
        public Message ObtainMessage(int what) { return new Message { What = what, Target = this }; }
        public Message ObtainMessage(int what, Java.Lang.Object obj) { return new Message { What = what, Obj = obj, Target = this }; }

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

        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            UiThread.RemoveDelayed(owner: this);
            UiThread.RemoveDelayed(owner: new MessageOwner(this, null));
        }

        public void RemoveCallbacks(Action action) { UiThread.RemoveDelayed(owner: this); }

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
        public bool IsCancelled { get { return cancelled; } }

        protected virtual void OnPreExecute() { }
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);
        protected virtual void OnPostExecute(Java.Lang.Object result) { }
        protected virtual void OnCancelled() { }
        protected virtual void OnProgressUpdate(params Java.Lang.Object[] values) { }

        protected void PublishProgress(params Java.Lang.Object[] values) { UiThread.Post(() => OnProgressUpdate(values)); }

        public bool Cancel(bool mayInterruptIfRunning) { cancelled = true; return Status != AsyncTaskStatus.Finished; }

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

    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.Q; } }
            public static string Release { get { return "10"; } }
        }

        public static string Manufacturer { get { return "StandIn"; } }
        public static string Model { get { return "Device"; } }

        /// <summary>The device's serial: DEVICE_SERIAL, else an id kept in its data folder.</summary>
        public static string Serial { get { return DeviceIds.Get("DEVICE_SERIAL", "serial"); } }
    }

    public static class SystemClock
    {
        public static long UptimeMillis() { return System.Environment.TickCount64; }
        public static long ElapsedRealtime() { return System.Environment.TickCount64; }
    }

    public class Vibrator : Java.Lang.Object
    {
        public bool HasVibrator { get { return false; } }
        public void Vibrate(long milliseconds) { }
        public void Vibrate(long[] pattern, int repeat) { }
    }
}

namespace Android.OS
{
    /// <summary>The device's storage folders (the app names the type only).</summary>
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File(StandIn.DeviceState.EnsureDataFolder()); } }
    }
}
