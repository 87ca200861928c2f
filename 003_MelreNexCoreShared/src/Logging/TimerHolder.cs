using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using Cirrious.CrossCore;
using Driver.Core;

namespace MelreNex.Core.Shared.Logging
{
    /// <summary>
    /// Times pieces of work and writes how long they took to the log. A timer is started under a
    /// TimerTypeEnum or a generated string id and stopped under the same id.
    /// </summary>
    public class TimerHolder : ITimerHolder
    {
        readonly ConcurrentDictionary<string, Stopwatch> _timers = new ConcurrentDictionary<string, Stopwatch>();
        readonly Lazy<ILogger> _logger;

        public TimerHolder()
        {
            _logger = new Lazy<ILogger>(Mvx.Resolve<ILogger>);
        }

        public TimerHolder(ILogger logger)
        {
            _logger = new Lazy<ILogger>(() => logger);
        }

        /// <summary>
        /// Runs the action and logs the message followed by the milliseconds it took.
        /// </summary>
        public static void TrackTime(Action action, ILogger logger, string message, LogLevel logLevel = LogLevel.Debug)
        {
            var stopwatch = Stopwatch.StartNew();
            action();
            logger.LogMessage($"{message}{stopwatch.ElapsedMilliseconds} ms", logLevel, nameof(TimerHolder));
        }

        public TimerTypeEnum TimerStart(TimerTypeEnum id)
        {
            _timers[((int)id).ToString()] = Stopwatch.StartNew();
            return id;
        }

        public string TimerStart()
        {
            var id = Guid.NewGuid().ToString();
            _timers[id] = Stopwatch.StartNew();
            return id;
        }

        /// <summary>
        /// Returns the milliseconds since the timer started, or 0 when it was never started.
        /// </summary>
        public double TimerStop(TimerTypeEnum id, string message, LogLevel logLevel = LogLevel.Default)
        {
            return TimerStop(((int)id).ToString(), message, logLevel).TotalMilliseconds;
        }

        public TimeSpan TimerStop(string id, string message, LogLevel logLevel = LogLevel.Default)
        {
            Stopwatch stopwatch;
            if (id == null || !_timers.TryRemove(id, out stopwatch))
            {
                return TimeSpan.Zero;
            }

            stopwatch.Stop();
            _logger.Value.LogMessage($"{message}{stopwatch.ElapsedMilliseconds} ms", logLevel, nameof(TimerHolder));
            return stopwatch.Elapsed;
        }
    }
}
