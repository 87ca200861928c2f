using System;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// An application error logged on the device. SentToServer stops the same error from being
    /// uploaded twice.
    /// </summary>
    public interface IApplicationErrorModel : IBaseAutoIncrementModel
    {
        /// <summary>
        /// Message of the application error
        /// </summary>
        string ApplicationErrorMessage { get; set; }

        /// <summary>
        /// The date time of when the error was created
        /// </summary>
        DateTime LogDateTime { get; set; }

        /// <summary>
        /// Denotes which level this log appled to
        /// </summary>
        string LogLevel { get; set; }

        /// <summary>
        ///  Indicates if we have already sent this error to server
        /// </summary>
        bool SentToServer { get; set; }
    }
}
