/*
 * Exception type that adds no state or behaviour; constructors hand message and cause directly to
 * System.Exception.
 */
using System;

namespace MelreNex.Core.NZ.Exceptions
{
    public class PeriodSyncFailedException : Exception
    {
        public PeriodSyncFailedException()
        {
        }

        public PeriodSyncFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying error as InnerException for callers to inspect.
        /// </summary>
        public PeriodSyncFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
