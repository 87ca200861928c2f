using System;
using Cirrious.CrossCore;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Insights;

namespace MelreNex.Droid.NZ.Util
{
    /// <summary>
    /// Reports an event of the app (association removed, device associated) to App Center.
    /// </summary>
    public class AppCenterReporter : IAppCenterReporter
    {
        public void Report(string message)
        {
            Mvx.Resolve<IAppCenterUtils>().Report<Exception>(message, null, ReportSeverity.Warning);
        }
    }
}
