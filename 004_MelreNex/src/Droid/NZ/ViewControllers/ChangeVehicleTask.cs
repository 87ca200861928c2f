/*
 * Switches the driver's active vehicle on a background thread. It first stores the odometer of the
 * vehicle being left and then makes the new vehicle current, stores its odometer and saves its
 * depot id to app settings. If a work period is open, it also records a change-vehicle logbook
 * entry with location and a system note, and schedules an events push job. The save button is
 * disabled for the whole run. On success the calling activity gets an OK result with start_drive,
 * location and odometer extras and is finished; on failure a toast is shown and the activity stays
 * open.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.JobScheduler;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class ChangeVehicleTask : AsyncTask
    {
        private readonly ChangeVehicleScreenActivity _context;
        /// <summary>
        /// The vehicle being switched to, taken from the constructor's newVehicle. Its registration
        /// and last odometer reading feed every save, the logbook entry and the note.
        /// </summary>
        private VehicleModel _activeVehicle;
        /// <summary>
        /// The vehicle being switched from, taken from oldVehicle. An empty registration here means
        /// no prior vehicle, which skips the old odometer save and selects the shorter note
        /// wording.
        /// </summary>
        private VehicleModel _settingsVehicle;
        private readonly Button _saveButton;
        private readonly DeviceLocation _location;
        /// <summary>
        /// Written on the background thread and read later in OnPostExecute on the UI thread.
        /// </summary>
        private double _odoReading;
        private ITimeManager _timeManager;
        private IVehicleManager _vehicleManager;
        private ILogbookEntryManager _entryManager;

        /// <summary>
        /// The managers are resolved here, on the thread that creates the task, so DoInBackground
        /// reuses these instances.
        /// </summary>
        public ChangeVehicleTask(ChangeVehicleScreenActivity context, Button saveButton, VehicleModel oldVehicle, VehicleModel newVehicle, DeviceLocation location)
        {
            _timeManager = Mvx.Resolve<ITimeManager>();
            _vehicleManager = Mvx.Resolve<IVehicleManager>();
            _entryManager = Mvx.Resolve<ILogbookEntryManager>();

            _context = context;
            _activeVehicle = newVehicle;
            _settingsVehicle = oldVehicle;
            _saveButton = saveButton;
            _location = location; 
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();

            // Prevents a second change from being started while this one runs; OnPostExecute
            // re-enables the button whatever the outcome.
            _saveButton.Enabled = false;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();

            try
            {
                // Runs before the current vehicle is switched, so the previous vehicle's reading
                // is stored under its own registration.
                SaveOldVehicleWithNewReadingToDb();
                // Must precede SaveVehicleToSettings, which reads CurrentVehicle; if the order
                // were swapped, the old vehicle's depot id would be saved.
                _vehicleManager.SetVehicleByRegistration(_activeVehicle.Registration);
                _vehicleManager.UpdateVehicleOdo(_activeVehicle.Registration, _activeVehicle.LastOdoReading);
                // Reads the current vehicle from the vehicle manager, now the newly chosen vehicle.
                SaveVehicleToSettings();
                // Kept for OnPostExecute, which returns it as the odometer extra.
                _odoReading = _activeVehicle.LastOdoReading;
                
                // With no open period the vehicle switch is still saved, but no entry, note or
                // push job is created.
                if (Main.Current.DriverState.CurrentPeriod != null)
                {
                    var entry = AddLogbookEntryForchangeVehicleInDb();
                    // Reassigned because the location update returns the updated entry when a
                    // location exists.
                    entry = UpdateEntryWithLocation(entry);

                    // The entry is added to the in-memory period list only after it has been saved
                    // and located, so the list holds the same object as the database.
                    AddEntryToPeriodEntryList(entry);
                    AddSystemNoteForChangeVehicleDetails(commonFunctions, entry);

                    // Runs last, after the entry and its note are stored, so the scheduled push
                    // can include them.
                    EventsPushJobSchduler.RunJob(_context);
                }

                return new AsyncTaskResponse<bool>(true);
            }
            catch (Exception ex)
            {
                // Steps completed before the exception are not undone; the task only reports to
                // App Center, logs and returns false.
                var logger = Mvx.Resolve<Driver.Core.ILogger>();
                var insightsService = Mvx.Resolve<IAppCenterUtils>();

                var appErrorProps = new Dictionary<string, string>();
                appErrorProps.Add("stacktrace", ex.StackTrace);
                insightsService.Report<Exception>("Error while executing ChangeVehicleTask: " + ex.Message, appErrorProps, ReportSeverity.Error);

                logger.LogMessage("Error while executing ChangeVehicleTask: " + ex.Message, LogLevel.Error, "ChangeVehicleTask");
                return new AsyncTaskResponse<bool>(false);
            }
        }

        /// <summary>
        /// With no previous registration, the "changed vehicle to" string gets the new registration
        /// and odometer. Otherwise the "changed vehicle" string gets old registration, old
        /// odometer, new registration and new odometer, in that order. Each reading is converted
        /// from km for the user's country, formatted and suffixed with the localised unit.
        /// </summary>
        private void AddSystemNoteForChangeVehicleDetails(ICommonFunctions commonFunctions, LogbookEntry entry)
        {
            var notes = string.Empty;

            var countryCode = Mvx.Resolve<IAppConfigurationManager>().CountryCode;
            var distanceUnit = LocalisedDistance.GetDistanceUnit(countryCode);
            if (string.IsNullOrEmpty(_settingsVehicle.Registration))
            {
                notes = string.Format(_context.GetString(Resource.String.logbookmainscreen_notes_changed_vehicle_to), _activeVehicle.Registration, commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, _activeVehicle.LastOdoReading)) + " " + distanceUnit);
            }
            else
            {
                notes = string.Format(_context.GetString(Resource.String.logbookmainscreen_notes_changed_vehicle), _settingsVehicle.Registration, commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, _settingsVehicle.LastOdoReading)) + " " + distanceUnit, _activeVehicle.Registration, commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, _activeVehicle.LastOdoReading)) + " " + distanceUnit);
            }

            // Add note for vehicle change
            Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(entry.Id, notes,
                LogbookNoteType.System);
        }

        /// <summary>
        /// Creates a fresh AppSettingsManager on each call and stores the depot id of whatever
        /// vehicle the vehicle manager currently holds.
        /// </summary>
        private void SaveVehicleToSettings() 
        {
            var appSettingsManager = new AppSettingsManager();
            appSettingsManager.SaveVehicleId(_vehicleManager.CurrentVehicle.DepotId);
        }

        /// <summary>
        /// Only runs when the previous vehicle has a registration; otherwise there is no record to
        /// update.
        /// </summary>
        private void SaveOldVehicleWithNewReadingToDb()
        {
            if (!string.IsNullOrEmpty(_settingsVehicle.Registration))
            {
                _vehicleManager.UpdateVehicleOdo(_settingsVehicle.Registration, _settingsVehicle.LastOdoReading);
            }
        }

        /// <summary>
        /// Saves the entry into the current period with the time manager's clock, the new vehicle's
        /// odometer and registration. The remaining two arguments are an empty string and null.
        /// </summary>
        private LogbookEntry AddLogbookEntryForchangeVehicleInDb()
        {
            var entry = Mvx.Resolve<ILogbookManager>()
                                            .SaveLogbookEntry(Main.Current.DriverState.CurrentPeriod, LogbookEventType.DeviceConnectionEvent, LogbookEntryType.ChangeVehicle, LogbookEntryDepotStatus.None, _timeManager.CurrentDateTime, _activeVehicle.LastOdoReading, _activeVehicle.Registration, "", null);

            return entry;
        }

        /// <summary>
        /// Returns the entry unchanged when no location was supplied. Otherwise it returns the
        /// entry from UpdateLogbookEntryLocation, which uses the rules strategy's manual-location
        /// prefix.
        /// </summary>
        private LogbookEntry UpdateEntryWithLocation(LogbookEntry entry)
        {
            if (_location != null)
            {
                entry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryLocation(entry.Id, _location, Main.Current.LogbookRulesStrategy.GetManualLocationTextPrefix());
            }

            return entry;
        }

        private void AddEntryToPeriodEntryList(LogbookEntry entry)
        {
            Main.Current.DriverState.PeriodEntryList.Add(entry);
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            var commonFunctions = Mvx.Resolve<ICommonFunctions>();
            var taskResponse = result as AsyncTaskResponse<bool>;
            _saveButton.Enabled = true;
            // Data is the flag DoInBackground returned, false whenever an exception was caught.
            if (taskResponse.Data)
            {
                var intent = new Intent();

                // Passes the activity's startDrive flag back to the caller unchanged.
                intent.PutExtra("start_drive", _context.startDrive);
                intent.PutExtra("location", JsonHelper.LocationToJson(_location));
                // Formats the stored reading directly, without the locale conversion used for the
                // note.
                intent.PutExtra("odometer", commonFunctions.FormatOdometer(_odoReading));
                
                _context.SetResult(Result.Ok, intent);
                _context.Finish();
            }
            else
            {
                Toast.MakeText(_context, "Failed to add update vehicle.", ToastLength.Long).Show();
            }
        }
    }
}
