/*
 * Runs on the IntentService worker thread. When the device is online it fetches the version status
 * as JSON, builds an UpdateModel from its "status" and optional ISO 8601 "deadline", stores that
 * model, and then opens or closes the update screen. Any exception is logged.
 */
using System;
using System.Net;
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Util;
using Newtonsoft.Json.Linq;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Asks the server how it stands with this app version (deviceappversions) and keeps the
    /// answer: an unsupported version opens the mandatory update screen, a deprecated one the
    /// update screen with its deadline, a supported one closes an open update screen.
    /// </summary>
    [Service(Exported = false)]
    public class CheckAppStatusIntentService : IntentService
    {
        protected override void OnHandleIntent(Intent intent)
        {
            var logger = Mvx.Resolve<ILogger>();
            try
            {
                // Offline devices return at once, leaving the stored model and any open screen as
                // they were.
                if (!Mvx.Resolve<IDeviceModel>().IsOnline)
                    return;

                // If the registered implementation is another type, this cast throws and the catch
                // below logs it.
                var webServiceManager = (WebServiceManager)Mvx.Resolve<IWebServiceManager>();
                var request = webServiceManager.CreateNewRequest(CoreConstants.CheckAppVersionEndpoint, "GET");
                var response = JObject.Parse(webServiceManager.GetJsonResponse(request, HttpStatusCode.PreconditionFailed));

                // A missing or JSON-null "deadline" casts to null, so Deadline stays null.
                var deadline = (string)response["deadline"];
                var updateModel = new UpdateModel
                {
                    Status = Mvx.Resolve<ICommonFunctions>().GetUpdateStatusByCode((string)response["status"]),
                    Deadline = string.IsNullOrEmpty(deadline) ? (DateTime?)null : DateUtil.FromIso8601Format(deadline)
                };
                // The model is saved for every status, before any screen is started or closed.
                AppUtils.SetUpdateModel(this, updateModel);

                switch (updateModel.Status)
                {
                    case UpdateStatus.Unsupported:
                        AppUtils.StartUpdateScreen(this, true);
                        break;
                    case UpdateStatus.Deprecated:
                        AppUtils.StartUpdateScreen(this, false, updateModel.Deadline);
                        break;
                    // Every status other than Unsupported or Deprecated closes the update screen.
                    default:
                        AppUtils.KillUpdateScreen(this);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure at any earlier step lands here, and no model is stored then.
                logger.LogMessage($"App status check failed: {ex.Message}", LogLevel.Error, "GARROTODriver.CheckAppStatusIntentService");
            }
        }
    }
}
