using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.FSharp.RulesEngine
{
    /// <summary>
    /// One period between two duty changes: what it was, how long it lasted, when it started and
    /// when it ends (now, for the open period).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ActivityDetails
    {
        internal readonly Activity _activity;
        internal readonly ElapsedTime.Seconds _time;
        internal readonly DateTime _startTime;
        internal readonly DateTime _expectedEndTime;

        public ActivityDetails(Activity activity, ElapsedTime.ci time, DateTime startTime, DateTime expectedEndTime)
        {
            _activity = activity;
            _time = time;
            _startTime = startTime;
            _expectedEndTime = expectedEndTime;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Activity activity => _activity;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public ElapsedTime.Seconds time => _time;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public DateTime startTime => _startTime;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public DateTime expectedEndTime => _expectedEndTime;

        // Other names the callers read the activity under.
        public Activity Activity => _activity;

        public Activity cr => _activity;

        /// <summary>
        /// When the period ends, which is when the next period starts.
        /// </summary>
        public DateTime cu => _expectedEndTime;
    }
}
