/*
 * Exception type with no members of its own; each constructor forwards its arguments unchanged to
 * System.Exception.
 */
using System;

namespace MelreNex.Core.NZ.Exceptions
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

        /// <summary>
        /// Wraps the causing exception so it stays reachable through InnerException.
        /// </summary>
        public EntrySyncFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
