/*
 * Sends each failed depot request to both the logger and the analytics wrapper, tagged with the
 * resource name and the error's text. The two pass-through methods forward events and exceptions
 * unchanged.
 */
using System;
using System.Collections.Generic;

namespace Driver.Core.Http
{
    /// <summary>Reports failed depot requests, by resource, through the app's analytics.</summary>
    [Serializable]
    public class WebErrorReporter : IWebErrorReporter
    {
        internal IAppCenterTrackUtils appCenter;
        internal ILogger logger;

        public WebErrorReporter(IAppCenterTrackUtils appCenter, ILogger logger)
        {
            this.appCenter = appCenter;
            this.logger = logger;
        }

        public void ReportWebError(string resource, WebError error)
        {
            logger.LogMessage("Web error on " + resource + ": " + error, LogLevel.Error, null);
            var data = new Dictionary<string, string> { { "resourceRequest", resource }, { "webError", error.ToString() } };
            // Only UnknownWebError and SerializationError carry an exception, and those go through
            // Report with the same data. Every other case is tracked as a "Web Error" event.
            var exception = error is WebError.UnknownWebError unknown ? unknown.Item3
                : error is WebError.SerializationError serialization ? serialization.Item : null;
            if (exception != null)
                appCenter.Report(exception, data);
            else
                appCenter.TrackWthArgs("Web Error", data);
        }

        public void TrackWthArgs(string message, Dictionary<string, string> args) => appCenter.TrackWthArgs(message, args);

        public void Report(Exception e, IDictionary<string, string> arg) => appCenter.Report(e, arg);
    }
}
