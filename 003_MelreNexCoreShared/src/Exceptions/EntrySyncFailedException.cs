/*
 * Exception for a failed entry sync, with the three usual constructors; the two-argument form
 * keeps the cause as InnerException.
 */
using System;

namespace MelreNex.Core.Shared.Exceptions
{
    public class EntrySyncFailedException : Exception
    {
        public EntrySyncFailedException()
        {
        }

        public EntrySyncFailedException(string message)
            : base(message)
        {
        }

        public EntrySyncFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
