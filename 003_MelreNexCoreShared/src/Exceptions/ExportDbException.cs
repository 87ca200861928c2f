/*
 * Exception for a failed database export, with the three usual constructors; the two-argument form
 * keeps the cause as InnerException.
 */
using MelreNex.Core.Shared.Exceptions;
using System;

namespace MelreNex.Core.Shared.Exceptions
{
    public class ExportDbException : Exception 
    {
        public ExportDbException()
        {
        }

        public ExportDbException(string message) : 
            base(message)
        {
        }

        public ExportDbException(string message, Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
