/*
 * Exception for a failed period sync, with the three usual constructors; the two-argument form
 * keeps the cause as InnerException.
 */
using System;

namespace MelreNex.Core.Shared.Exceptions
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

        public PeriodSyncFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
