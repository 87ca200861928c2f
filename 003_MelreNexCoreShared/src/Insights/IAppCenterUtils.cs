/*
 * Error-reporting and event-tracking contract extending IAppCenterTrackUtils. It reports an
 * exception, or a message as exception type T, with string data and a severity, and tracks named
 * events.
 */
using Driver.Core;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Insights
{
    public interface IAppCenterUtils : IAppCenterTrackUtils
    {
        /// <summary>
        /// The new() constraint lets an implementation create T itself from the message.
        /// </summary>
        void Report<T>(string message, IDictionary<string, string> data, ReportSeverity severity)
            where T : Exception, new();

        void Report(Exception exception, IDictionary<string, string> data, ReportSeverity severity);

        void Track(string eventName, Dictionary<string, string> data = null);
    }

    /// <summary>
    /// Warning is 0, the default value.
    /// </summary>
    public enum ReportSeverity
    {
        Warning,
        Error
    }
}
