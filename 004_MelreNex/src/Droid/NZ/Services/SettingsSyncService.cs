/*
 * Sends the registration id carried in the intent to the server through IAssociationManager on a
 * background thread. The call's result goes to the base class's HandleWebServiceResponse under the
 * SettingsSync label. Failures are logged, and FinializeService runs afterwards either way.
 */
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using System;
using System.Threading;
using MelreNex.Core.Shared.Utils;
using Driver.Core;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Service to call to sync settings with the Server
    /// </summary>
    [Service(Exported = false)]
    public class SettingsSyncService : BaseApplicationSyncService
    {
		/// <summary>
		/// The label given to HandleWebServiceResponse for this service's call.
		/// </summary>
		private const string _reportingUrl = "SettingsSync";

		private ILogger _logger;
        private IDeviceModel _deviceModel;

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            var th = new Thread(() =>
            {
                InitializeNewService(intent);

                try
                {
					// A missing "registration_id" extra makes GetStringExtra return null, which is
					// passed on as it is.
					HandleWebServiceResponse(Mvx.Resolve<IAssociationManager>().UpdateRegistrationId(intent.GetStringExtra("registration_id")), intent, true, _reportingUrl);
				}
                catch (Exception ex)
                {
					_logger.LogMessage($"Settings Sync Service ({intent.Action}) Error: {ex.Message}", LogLevel.Error, "GARROTODriver.SettingsSyncService");
					_logger.LogMessage($"Stack Trace: {ex.StackTrace}", LogLevel.Error, "GARROTODriver.SettingsSyncService");
				}

                FinializeService(intent);
            });

            th.Start();

            // Returns before the thread finishes. RedeliverIntent has Android redeliver the intent
            // if the process dies first.
            return StartCommandResult.RedeliverIntent;
        }
    }
}
