/*
 * Keeps track of this device's activation, meaning its organisation, enabled modules and linked
 * vehicle, and turns it into a set of available application modules. A server authorisation
 * response or an activation refresh comes in, is written to the database as a single activation
 * row, and is then passed to SetupDeviceActivationModel. That method refreshes the cached
 * DeviceActivationModel and rebuilds AvailableModules. Other members read that cache through
 * GetActiveAssociation, which loads it from the database on first use. Removal paths delete the
 * stored rows and reset the cache to null with an empty module set.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Driver.Core;
using Driver.Core.Http;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Repository;

namespace MelreNex.Core.NZ.Managers
{
    using IAssociationManager = MelreNex.Core.Shared.Managers.Interfaces.IAssociationManager;
    using IWebServiceManager = MelreNex.Core.NZ.Managers.Interfaces.IWebServiceManager;

    public class AssociationManager : IAssociationManager, IAssociationService, ISaveAuth
    {
        private IWebServiceManager _webServiceManager;
        private readonly ILogger _logger;
        private IAppSettingsManager _appSettings;
        private IDatabaseManager _databaseManager;
        private IMvxMessenger _messenger;
        private readonly IDeviceModel _deviceModel;
        private readonly IAppCenterReporter _appCenterReporter;

        public HashSet<ApplicationModule> AvailableModules { get; private set; }
        public DeviceActivationModel DeviceActivationModel { get; private set; }

        public AssociationManager(IWebServiceManager clientMan, ILogger logger, IAppSettingsManager appSettings,
            IDatabaseManager databaseManager, IMvxMessenger messenger, IDeviceModel deviceModel, IAppCenterReporter appCenterReporter)
        {
            _webServiceManager = clientMan;
            _logger = logger;
            _appSettings = appSettings;
            _databaseManager = databaseManager;
            _messenger = messenger;
            _deviceModel = deviceModel;
            _appCenterReporter = appCenterReporter;
            // Starts empty, so MessagingAvailability reports NotAvailable until
            // SetupDeviceActivationModel runs.
            AvailableModules = new HashSet<ApplicationModule>();
        }

        public string GetOrganizationId()
        {
            return GetActiveAssociation().OrganisationId;
        }

        public void SaveAuthorization(AuthResponse response)
        {
            // Each flag is true only when the response's module list contains that exact string,
            // so a module missing from the list stays disabled.
            var newAssociationResult = new DeviceActivationModel
            {
                IsActive = true,
                IsLogbookEnabled = response.Modules.Contains("LOGBOOK"),
                IsMessagingEnabled = response.Modules.Contains("MESSAGING"),
                IsCasualUser = response.Modules.Contains("CASUAL_USER"),
                IsVehicleMessaging = response.Modules.Contains("VEHICLE_MESSAGING"),
                Locale = response.Locale,
                OrganisationId = response.OrgId,
                OrganisationName = response.OrgName,
                AssociatedVehicleId = Microsoft.FSharp.Core.OptionModule.ToNullable(response.VehicleId),
            };

            // Messaging without vehicle messaging must not keep a vehicle link, so the vehicle ID
            // is dropped before saving.
            if (newAssociationResult.IsMessagingEnabled && !newAssociationResult.IsVehicleMessaging)
            {
                newAssociationResult.AssociatedVehicleId = null;
            }

            // Deleting and saving inside one transaction leaves at most the new activation row in
            // the table, with no moment where the table is empty or holds two rows.
            _databaseManager.PleaseDo(new InTransaction(() =>
            {
                _databaseManager.DeleteAllRows<DeviceActivationModel>();
                
                // The stored row carries an empty passphrase. HasActiveAssociation reads the
                // passphrase from the key store instead.
                newAssociationResult.Passphrase = string.Empty;
                newAssociationResult.Timestamp = DateTime.Now;
                newAssociationResult.DeviceID = _deviceModel.DeviceID;
                _databaseManager.SaveItem(newAssociationResult);
            }));

            // Runs after the transaction so the cache and module set match what was just stored.
            SetupDeviceActivationModel(newAssociationResult);

            _logger.LogMessage("DeviceActivationModel count-" + _databaseManager.CountItemsInTable<DeviceActivationModel>(), LogLevel.Info);
        }

        public DeviceActivationModel GetAssociation(int id)
        {
            return _databaseManager.GetItem<DeviceActivationModel>(id);
        }

        public DeviceActivationModel GetActiveAssociation()
        {
            // Caches the first non-null database result. A null result is not cached, so the
            // database is asked again on the next call.
            return DeviceActivationModel ?? (DeviceActivationModel = _databaseManager.GetActiveAuthorisation());
        }

        public DeviceActivationModel SetupDeviceAuthorisationModel()
        {
            var association = GetActiveAssociation();
            SetupDeviceActivationModel(association);
            return association;
        }

        /// <summary>
        /// Replaces the cached model and rebuilds the module set from scratch. Passing null clears
        /// both. Example: messaging and vehicle messaging on with vehicle 7 gives {Messaging,
        /// VehicleMessaging}. The same flags with no vehicle add Messaging and then remove it,
        /// leaving neither.
        /// </summary>
        private void SetupDeviceActivationModel(DeviceActivationModel assoc)
        {
            DeviceActivationModel = assoc;

            AvailableModules = new HashSet<ApplicationModule>();
            if (assoc == null)
                return;

            if (assoc.IsMessagingEnabled)
            {
                AvailableModules.Add(ApplicationModule.Messaging);
            }

            if (assoc.IsLogbookEnabled)
            {
                AvailableModules.Add(ApplicationModule.Logbook);
            }

            if (assoc.IsCasualUser)
            {
                AvailableModules.Add(ApplicationModule.CasualUser);
            }

            // The early return keeps Messaging in the set whenever a vehicle is linked.
            if (assoc.IsVehicleMessaging && assoc.AssociatedVehicleId != null)
            {
                AvailableModules.Add(ApplicationModule.VehicleMessaging);
                return;
            }

            if (assoc.IsVehicleMessaging)
            {
                AvailableModules.Remove(ApplicationModule.Messaging);
            }
        }

        public AssociationModel GetPreviousAssociation()
        {
            // Checks that the table exists before reading the older association table, since the
            // table may be absent.
            if(_databaseManager.TableExists(nameof(AssociationModel)))
            {
                return _databaseManager.GetPreviousAssociation<AssociationModel>();
            }

            return null;
        }

        public async Task<bool> AttemptAssociationRefresh()
        {
            DeviceActivationModel previousAssoc = GetActiveAssociation();
            WebServiceResultDataModel<DeviceActivationModel> refreshResult;

            // With no current activation, an older AssociationModel record supplies the local
            // fields. With neither, the refresh is not attempted.
            if (previousAssoc == null)
            {
                var oldAssociationModel = GetPreviousAssociation();
                if (oldAssociationModel == null)
                    return false;

                previousAssoc = new DeviceActivationModel
                {
                    IsActive = oldAssociationModel.IsActive,
                    VehicleRegistration = oldAssociationModel.VehicleRegistration,
                    DeviceID = oldAssociationModel.DeviceID,
                    RegistrationID = oldAssociationModel.RegistrationID,
                    Passphrase = oldAssociationModel.Passphrase,
                    AuthenticationToken = oldAssociationModel.AuthenticationToken,
                    Timestamp = oldAssociationModel.Timestamp,
                    FriendlyName = oldAssociationModel.FriendlyName,
                    VehicleModel = oldAssociationModel.VehicleModel
                };
            }

            // The server supplies the module flags and organisation data. Device-local fields are
            // copied onto it below from the previous activation.
            refreshResult = await _webServiceManager.RefreshActivation();

            if (refreshResult.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.Success)
            {
                refreshResult.Data.IsActive = true;
                refreshResult.Data.Timestamp = DateTime.Now;
                refreshResult.Data.DeviceID = previousAssoc.DeviceID;
                refreshResult.Data.AuthenticationToken = previousAssoc.AuthenticationToken;
                refreshResult.Data.FriendlyName = previousAssoc.FriendlyName;
                refreshResult.Data.VehicleRegistration = previousAssoc.VehicleRegistration;
                refreshResult.Data.VehicleModel = previousAssoc.VehicleModel;
                refreshResult.Data.RegistrationID = previousAssoc.RegistrationID;
                // Keeps the previous row's ID on the refreshed data before it is saved. When the
                // fallback came from the older table, this is the model's default ID.
                refreshResult.Data.ID = previousAssoc.ID;

                //Mega safe fail
                if (refreshResult.Data.IsMessagingEnabled && !refreshResult.Data.IsVehicleMessaging)
                {
                    refreshResult.Data.AssociatedVehicleId = null;
                }

                SetupDeviceActivationModel(refreshResult.Data);

                var messagingState = $"Messaging: {refreshResult.Data.IsMessagingEnabled}";
                var vehicleMessagingState = $"Vehicle Messaging: {refreshResult.Data.IsVehicleMessaging}";
                var logbookState = $"Logbook: {refreshResult.Data.IsLogbookEnabled}";
                // Logs true when vehicle messaging is on but messaging is off.
                var invalidState = $"Invalid State: {!refreshResult.Data.IsMessagingEnabled && refreshResult.Data.IsVehicleMessaging}";

                _logger.LogMessage($"Modules are now:\n{messagingState}\n{vehicleMessagingState}\n{logbookState}\n{invalidState}", LogLevel.Info);
                _databaseManager.SaveItem(refreshResult.Data);
                // Subscribers receive both the previous and the refreshed activation so they can
                // compare them.
                _messenger.Publish(new AuthorisationTokenRefreshed(this, previousAssoc, refreshResult.Data));

                return true;
            }

            // Any status other than Success leaves the cache, modules and database as they were.
            return false;
        }

        public bool HasActiveAssociation(string deviceId)
        {
            bool hasActiveAssoc = false;

            var associationModel = GetActiveAssociation();

            var passphrase = Mvx.Resolve<IKeyStoreManager>().GetValue(AuthUtil.KEY_PASSPHRASE, string.Empty);

            // All three must hold: a cached or stored activation, a non-blank passphrase in the
            // key store, and a device ID match that ignores letter case.
            if (associationModel != null && !string.IsNullOrWhiteSpace(passphrase) && associationModel.DeviceID.ToLower() == deviceId.ToLower())
            {
                hasActiveAssoc = true;
            }
            else
            {
                _logger.LogMessage("No active associations found in device DB.", LogLevel.Error);
            }

            return hasActiveAssoc;
        }

        public WebServiceResultModel UpdateRegistrationId(string registrationId)
        {
            WebServiceResultModel result = new WebServiceResultModel();

            // The registration ID is stored and sent only while the device is activated.
            if (HasActiveAssociation(_deviceModel.DeviceID))
            {
                var assoc = GetActiveAssociation();

                if (assoc != null)
                {
                    assoc.RegistrationID = registrationId;
                    // The local row is updated before the server call, so it keeps the new ID even
                    // if the call fails. DeviceManager is updated only on success.
                    _databaseManager.SaveItem(assoc);
                    result = _webServiceManager.UpdateNotificationID(registrationId);

                    if (result.Success)
                    {
                        DeviceManager.SaveNotificationID(registrationId);
                    }
                }
            }
            else
            {
                // Without an active association the result is reported as Success and the server
                // is not contacted.
                result.WebServiceResultStatus = WebServiceResultStatus.Success;
            }

            return result;
        }

        public TimeSpan? CheckLockApp()
        {
            TimeSpan? remainingTime = null;
            // Fetches failed-attempt records newer than the current local time minus
            // FailedAttemptsTimeFrame.
            var lockedAssociations = new List<DeviceActivationModel>(_databaseManager.GetRecentFailedAttempts(
                Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal.Subtract(CoreConstants.FailedAttemptsTimeFrame))
                );

            // The lock applies only with at least five recent failed attempts.
            if (lockedAssociations.Count > 1 && lockedAssociations.Count >= 5)
            {
                // The lock ends one time frame after the timestamp of the first returned record.
                var fiveMinutesFromLastAttempt = lockedAssociations[0].Timestamp + CoreConstants.FailedAttemptsTimeFrame;

                // Returns how much lock time is left, and null when that end time has already
                // passed.
                if (fiveMinutesFromLastAttempt > Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal)
                    remainingTime = fiveMinutesFromLastAttempt - Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
            }

            return remainingTime;
        }

        /// <summary>
        /// Wider than RemoveAssociation: clears every table plus driver and vehicle settings, and
        /// reports the event to App Center.
        /// </summary>
        public void ClearAppData()
        {
            _logger.LogMessage("Removing association and other data ... ", LogLevel.Warning);
            _appCenterReporter.Report("Nuclear Fallout - clearing all data");
            _databaseManager.ClearAllTables();
            SetupDeviceActivationModel(null);
            _appSettings.ClearDriverData();
            _appSettings.ClearVehicleData();
        }

        /// <summary>
        /// Removes only activation rows and vehicle settings. Driver settings and other tables
        /// stay.
        /// </summary>
        public void RemoveAssociation()
        {
            _logger.LogMessage("Removing association", LogLevel.Warning);
            _databaseManager.DeleteAllRows<DeviceActivationModel>();
            SetupDeviceActivationModel(null);
            _appSettings.ClearVehicleData();
        }

        /// <summary>
        /// Drops the association when the depot refuses the driver's company.
        /// </summary>
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Disassociate()
        {
            // Runs RemoveAssociation on the thread pool and wraps the task as an F# async for F#
            // callers.
            return Microsoft.FSharp.Control.FSharpAsync.AwaitTask(Task.Run(RemoveAssociation));
        }

        /// <summary>
        /// Derived only from AvailableModules, so it reflects the last SetupDeviceActivationModel
        /// call. VehicleMessaging alone, without Messaging, counts as NotAvailable.
        /// </summary>
        public MessagingAvailability MessagingAvailability
        {
            get
            {
                if (AvailableModules.Contains(ApplicationModule.Messaging))
                {
                    return AvailableModules.Contains(ApplicationModule.VehicleMessaging) ? MessagingAvailability.WithVehicleMessaging : MessagingAvailability.WithoutVehicleMessaging;
                }

                return MessagingAvailability.NotAvailable;
            }
        }
    }
}
