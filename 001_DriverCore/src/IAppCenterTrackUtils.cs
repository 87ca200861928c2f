/*
 * Contract for tracking messages with string arguments and for reporting exceptions with a
 * property dictionary.
 */
using System;
using System.Collections.Generic;
using Driver.Core;

namespace Driver.Core
{
    public interface IAppCenterTrackUtils
    {
        void TrackWthArgs(string message, Dictionary<string, string> args);
        void Report(Exception e, IDictionary<string, string> arg);
    }
}
