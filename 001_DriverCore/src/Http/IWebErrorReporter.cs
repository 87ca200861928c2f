/*
 * Contract for reporting web errors per resource, tracking messages with string arguments, and
 * reporting exceptions with extra properties.
 */
using System.Collections.Generic;
using Driver.Core.Http;

namespace Driver.Core.Http
{
    public interface IWebErrorReporter
    {
        void ReportWebError(string resource, WebError error);
        void TrackWthArgs(string message, Dictionary<string, string> args);
        void Report(System.Exception e, IDictionary<string, string> arg);
    }
}
