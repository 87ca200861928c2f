using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Insights;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Util;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// A started service whose work runs on its own thread: InitializeNewService at the start,
    /// HandleWebServiceResponse after each server call, FinializeService at the end (stops the
    /// service).
    /// </summary>
    public abstract class BaseApplicationSyncService : Service
    {
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        protected void InitializeNewService(Intent intent)
        {
            Mvx.Resolve<ILogger>().LogMessage($"{GetType().Name} ({intent?.Action}) started", LogLevel.Debug, "GARROTODriver.BaseApplicationSyncService");
        }

        /// <summary>
        /// A server that refuses this app version opens the update screen, one that refuses the
        /// device removes its association; any other failure is logged, and reported under
        /// reportingUrl when reportFailure is set.
        /// </summary>
        protected void HandleWebServiceResponse(WebServiceResultModel result, Intent intent, bool reportFailure, string reportingUrl)
        {
            // The web service marks a success by its status; only some calls also set Success.
            if (result == null || result.Success || result.WebServiceResultStatus == WebServiceResultStatus.SuccessfullyCompleted)
                return;

            var logger = Mvx.Resolve<ILogger>();
            logger.LogMessage($"{reportingUrl} ({intent?.Action}) failed: {result.WebServiceResultStatus} {result.WebServiceErrorCode} {result.WebServiceErrorMessage}", LogLevel.Warn, "GARROTODriver.BaseApplicationSyncService");

            if (result.WebServiceResultStatus == WebServiceResultStatus.MandatoryUpdate)
            {
                AppUtils.StartUpdateScreen(this, true);
            }
            else if (result.WebServiceResultStatus == WebServiceResultStatus.Unauthorized)
            {
                RemoveAssociationScreenActivity.RemoveAssocation(this);
            }
            else if (reportFailure && result.WebServiceResultStatus != WebServiceResultStatus.DeviceOffline)
            {
                var properties = new Dictionary<string, string>
                {
                    { "Url", reportingUrl },
                    { "Status", result.WebServiceResultStatus.ToString() },
                    { "ErrorCode", result.WebServiceErrorCode?.ToString() },
                    { "ErrorMessage", result.WebServiceErrorMessage }
                };
                Mvx.Resolve<IAppCenterUtils>().Report<System.Exception>("Web service call failed", properties, ReportSeverity.Warning);
            }
        }

        protected void FinializeService(Intent intent)
        {
            Mvx.Resolve<ILogger>().LogMessage($"{GetType().Name} ({intent?.Action}) finished", LogLevel.Debug, "GARROTODriver.BaseApplicationSyncService");
            StopSelf();
        }
    }
}
