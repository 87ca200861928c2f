/*
 * Sends errors and events to App Center and attaches a common set of context properties to each.
 * Report and Track wrap Crashes.TrackError and Analytics.TrackEvent in try blocks that log
 * failures instead of throwing. Both build their properties through BuildProperties. Context comes
 * from lazily resolved managers, so nothing is pulled from the MvvmCross container until the first
 * call that needs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Driver.Core;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Insights
{
    public class AppCenterUtils : IAppCenterUtils, IAppCenterTrackUtils
    {
        readonly Lazy<ITimeManager> _timeManager = new Lazy<ITimeManager>(Mvx.Resolve<ITimeManager>);
        readonly Lazy<ILogger> _logger = new Lazy<ILogger>(Mvx.Resolve<ILogger>);
        readonly Lazy<IDriverManager> _driverManager = new Lazy<IDriverManager>(Mvx.Resolve<IDriverManager>);
        readonly Lazy<IAssociationManager> _associationManager = new Lazy<IAssociationManager>(Mvx.Resolve<IAssociationManager>);
        readonly Lazy<IVehicleManager> _vehicleManager = new Lazy<IVehicleManager>(Mvx.Resolve<IVehicleManager>);
        readonly Lazy<IDeviceInfo> _deviceInfo = new Lazy<IDeviceInfo>(Mvx.Resolve<IDeviceInfo>);
        readonly Lazy<ILogbookEntryManager> _entryManager = new Lazy<ILogbookEntryManager>(Mvx.Resolve<ILogbookEntryManager>);

        public void Report<T>(string message, IDictionary<string, string> data, ReportSeverity severity) where T : Exception, new()
        {
            try
            {
                // Builds an exception of type T that carries the message, so callers can report
                // without throwing first.
                Report(CreateException<T>(message), data, severity);
            }
            catch (Exception e)
            {
                _logger.Value.LogMessage($"Exception when reporting to AppCenter: {e.Message}", LogLevel.Error);
            }
        }

        internal static T CreateException<T>(string message) where T : Exception, new()
        {
            // The new() constraint only promises a parameterless constructor. This call also needs
            // a public constructor taking one string; without one it throws, and the caller's
            // catch logs it.
            return (T)Activator.CreateInstance(typeof(T), new[] { message });
        }

        public void Report(Exception exception, IDictionary<string, string> data, ReportSeverity severity)
        {
            Report(exception, data);
        }

        public void Report(Exception exception, IDictionary<string, string> data)
        {
            try
            {
                Crashes.TrackError(exception, BuildProperties(data: data));
            }
            catch (Exception e)
            {
                _logger.Value.LogMessage($"Exception when reporting to AppCenter: {e.Message}", LogLevel.Error);
            }
        }

        public void Track(string eventName, Dictionary<string, string> data = null)
        {
            try
            {
                Analytics.TrackEvent(eventName, BuildProperties(data: data));
            }
            catch (Exception e)
            {
                _logger.Value.LogMessage($"Exception when reporting to AppCenter: {e.Message}", LogLevel.Error);
            }
        }

        IDictionary<string, string> BuildProperties(IDriverModel driverModel = null, IDictionary<string, string> data = null, bool identify = false)
        {
            // A dictionary passed in by the caller is changed in place and returned, so the caller
            // sees the added keys.
            driverModel = driverModel ?? _driverManager.Value.CurrentDriver;
            data = data ?? new Dictionary<string, string>();

            // Only the presence of a driver or vehicle is recorded, not its details.
            data["Driver"] = driverModel != null ? "Driver is logged in" : "NULL";
            data["Device Orientation"] = _deviceInfo.Value.Orientation.ToString();
            data["Vehicle"] = _vehicleManager.Value.CurrentVehicle != null ? "Vehicle has been set" : "NULL";

            // Entries are ordered newest first and each becomes one line through
            // LogRollingListEvent; a null entry list stays null.
            var list = _entryManager.Value.PeriodEntryList?.OrderByDescending(e => e.EntryTimeStamp).Select(e => LogRollingListEvent(e)).ToList();

            if (list == null || !list.Any())
            {
                // The Empty marker is written only when the caller's data already had a
                // PeriodEntryList key, so an empty log normally adds nothing.
                if (data.ContainsKey("PeriodEntryList"))
                    data["PeriodEntryList"] = "Empty";
            }
            else
            {
                data["PeriodEntryList"] = $"{list.Count} item(s)";

                // Each entry gets an indexed key: three entries give PeriodEntryList[0] to [2],
                // with [0] the newest. Add throws if the caller's data already holds one of these
                // keys.
                for (var i = 0; i < list.Count(); i++)
                    data.Add($"PeriodEntryList[{i}]", list[i]);
            }

            return data;
        }

        static string LogRollingListEvent(LogbookEntry e)
        {
            var superseded = e.RevisionSupersededTimeStamp.HasValue ? " Versioned Out Entry" : "";
            // The superseded and manual markers are added only when they apply, giving for example
            // "{EventType} - {EntryTimeStamp} Manual Attributes=[...]".
            var manual = e.EntryType == LogbookEntryType.Manual ? " Manual" : "";

            return $"{e.EventType} - {e.EntryTimeStamp}{superseded}{manual} Attributes=[{e.Attributes}]";
        }

        public void TrackWthArgs(string eventName, Dictionary<string, string> data)
        {
            Track(eventName, data);
        }
    }
}
