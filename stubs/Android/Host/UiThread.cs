// Stand-in device runtime: the phone's one UI thread (Android's main looper). Everything the app
// posts, its async continuations and its lifecycle calls run here, one at a time.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace StandIn.Host
{
    public static class UiThread
    {
        static readonly BlockingCollection<(Action Action, bool Timed)> queue = new BlockingCollection<(Action, bool)>();
        static readonly List<Delayed> delayed = new List<Delayed>();
        static readonly Thread thread;
        static int running;
        static int pending;
        static int background;

        /// <summary>Where an exception thrown on the UI thread or by a worker is reported.</summary>
        public static event Action<Exception> Crashed;

        static UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
            Cirrious.MvvmCross.Plugins.Messenger.MvxMessengerHub.MainThreadDispatcher = Run;
            HttpWatch.Start();
        }

        public static SynchronizationContext Context { get; } = new UiSynchronizationContext();

        public static bool IsCurrent { get { return Thread.CurrentThread == thread; } }

        /// <summary>Work in flight that the UI waits for: background tasks and async handlers.</summary>
        public static void BeginWork() { Interlocked.Increment(ref background); }

        public static void EndWork() { Interlocked.Decrement(ref background); }

        public static void Post(Action action)
        {
            Interlocked.Increment(ref pending);
            queue.Add((action, false));
        }

        /// <summary>Runs the action on the UI thread: now when called there, else posted.</summary>
        public static void Run(Action action)
        {
            if (IsCurrent)
                action();
            else
                Post(action);
        }

        public static object PostDelayed(Action action, long delayMillis, object owner = null)
        {
            var item = new Delayed { Action = action, Owner = owner };
            lock (delayed)
                delayed.Add(item);
            item.Timer = new Timer(_ =>
            {
                lock (delayed)
                    if (!delayed.Remove(item))
                        return;
                queue.Add((action, true));
            }, null, Math.Max(0, delayMillis), Timeout.Infinite);
            return item;
        }

        /// <summary>Drops delayed actions: the one given, or all of an owner.</summary>
        public static void RemoveDelayed(object token = null, object owner = null)
        {
            lock (delayed)
                delayed.RemoveAll(d => d == token || (owner != null && d.Owner == owner));
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void Invoke(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
                if (error != null)
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Waits until no posted UI work is queued or running, no background work or async handler runs and
        /// the process is quiet (actions that come due from a delayed post, such as timer ticks, do not keep the UI busy).</summary>
        public static bool WaitIdle(int timeoutMillis)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            var process = System.Diagnostics.Process.GetCurrentProcess();
            int quiet = 0;
            TimeSpan cpu = TimeSpan.Zero;
            while (DateTime.UtcNow < until)
            {
                if (Volatile.Read(ref pending) == 0 && Volatile.Read(ref running) == 0 && Volatile.Read(ref background) <= 0)
                {
                    process.Refresh();
                    if (quiet == 0)
                        cpu = process.TotalProcessorTime;
                    // Work on threads the app starts itself shows only as processor time: a quiet spell
                    // counts when the process used under a third of a core in it.
                    if (++quiet >= 12)
                    {
                        if ((process.TotalProcessorTime - cpu).TotalMilliseconds < quiet * 20 / 3)
                            return true;
                        quiet = 0;
                    }
                }
                else
                    quiet = 0;
                Thread.Sleep(20);
            }
            return false;
        }

        public static void Report(Exception e)
        {
            var handler = Crashed;
            if (handler != null)
                handler(e);
            else
                Console.Error.WriteLine(e);
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            foreach (var item in queue.GetConsumingEnumerable())
            {
                if (!item.Timed)
                {
                    Interlocked.Increment(ref running);
                    Interlocked.Decrement(ref pending);
                }
                try { item.Action(); }
                catch (Exception e) { Report(e); }
                finally { if (!item.Timed) Interlocked.Decrement(ref running); }
            }
        }

        class Delayed
        {
            public Action Action;
            public object Owner;
            public Timer Timer;
        }

        class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { UiThread.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { Invoke(() => d(state)); }
            public override void OperationStarted() { BeginWork(); }
            public override void OperationCompleted() { EndWork(); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}
