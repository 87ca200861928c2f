/*
 * Queues an action on the thread pool and returns at once, without waiting.
 */
using System;
using System.Threading;

namespace MelreNex.Core.Shared.Utils
{
    public static class BackgroundTask
    {
        public static void Run(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action());
        }
    }
}
