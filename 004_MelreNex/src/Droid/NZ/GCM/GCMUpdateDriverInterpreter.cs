/*
 * Refreshes the locally stored driver when a push payload names an updated driver by depot id. The
 * id is parsed from "updatedDriver". Only drivers the driver manager already knows are fetched
 * again from the logbook driver service. A successful response with a matching id replaces
 * CurrentDriver with a model built from the response fields and saves it. An error response is
 * tracked as a DriverValidation event and logged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Driver.Core;
using Driver.Core.Http;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Droid.NZ.GCM
{
    public class GCMUpdateDriverInterpreter : IGCMMessageInterpreter
    {
        private readonly ILogger _logger;
        private readonly IDriverManager _driverManager;
        private readonly IWebServiceManager _webServiceManager;
        private readonly ILogbookDriverService _logbookDriverService;
        private readonly IAppCenterTrackUtils _appCenterUtils;
        public GCMUpdateDriverInterpreter(
            ILogger logger, 
            IDriverManager driverManager, 
            IWebServiceManager webServiceManager,
            ILogbookDriverService logbookDriverService,
            IAppCenterTrackUtils appCenterUtils)
        {
            _logger = logger;
            _driverManager = driverManager;
            _webServiceManager = webServiceManager;
            _logbookDriverService = logbookDriverService;
            _appCenterUtils = appCenterUtils;
        }

        /// <summary>
        /// Because this is async void, the dispatching loop does not wait for the fetch, and an
        /// exception raised after the first await does not reach the caller.
        /// </summary>
        public async void Interpret(IDictionary<string, string> data)
        {
            if (!ShouldUpdateDriver(data)) return;

            // Convert.ToInt64 throws on a non-numeric value such as "abc"; a null value gives 0.
            long driverId = Convert.ToInt64(data["updatedDriver"]);
            _logger.LogMessage("GCM updatedDriver: " + driverId, LogLevel.Info, GetType().Name);

            // Unknown ids are ignored, so a push cannot add a new driver to this device.
            if (_driverManager.GetDriverByDepotId(driverId) != null)
                await RetrieveAndUpdateLocalDriver(driverId);
        }

        private bool ShouldUpdateDriver(IDictionary<string, string> data)
        {
            return data.ContainsKey("updatedDriver");
        }

        private async Task RetrieveAndUpdateLocalDriver(long driverId)
        {
            var response = await _logbookDriverService.SingleOrganizationDriver(driverId);
            response.Match<SingleDriverModelResponse, LogbookDriverError>(
                success =>
                {
                    // The id check discards a response for a different driver: asking for 42 and
                    // receiving 17 changes nothing.
                    if (success.Id == driverId)
                    {
                        // Whichever driver was current before is replaced by the updated one, even
                        // if it was a different driver.
                        _driverManager.CurrentDriver = new DriverModel(success.LicenseNumber, success.Lastname, success.Firstname)
                        {
                            Pin = success.Pin,
                            DepotId = success.Id,
                            LogbookUser = success.LogbookUser,
                            Alias = success.Alias,
                            DisAllowManualEntries = success.ManualEntryDisabled,
                        };

                        _driverManager.SaveDriver(_driverManager.CurrentDriver);
                    }
                },
                error =>
                {
                    var data = new System.Collections.Generic.Dictionary<string, string>();
                    data.Add("ErrorType", "DriverValidation");
                    _appCenterUtils.TrackWthArgs("GCM", data);
                    _logger.LogMessage("Error retrieving details from Driver for id: " + driverId, LogLevel.Error, GetType().Name);
                });
        }
    }
}
