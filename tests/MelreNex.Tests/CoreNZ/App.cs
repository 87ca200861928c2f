/*
 * Builds the NZ core the way the app wires it, as MvvmCross IoC singletons, over a database file
 * in a temporary folder of its own. The App object itself stands in as the logger, device model,
 * key store and App Center reporter, and it is registered before the lazily built managers so that
 * they resolve to it. The constructor points the database and DEPOT_SERVER_URL at this instance
 * and then seeds a current driver, a selected vehicle and the NZ rule. Dispose undoes these
 * process-wide settings, which is why every test that uses App shares the "DEPOT_SERVER_URL"
 * collection and so never runs alongside another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.NZ.Services;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.RuleExecuter;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Tests.CoreNZ
{
    /// <summary>
    /// The NZ core joined as the app joins it (its managers as IoC singletons) over a database in a
    /// temporary folder, for a driver on a device that is online.
    /// </summary>
    public sealed class App : IDisposable, IDeviceModel, ILogger, IKeyStoreManager, IAppCenterUtils, IAppCenterReporter
    {
        /// <summary>
        /// This is the depot id given to the current driver; tests use it to find periods, and it
        /// appears in depot paths such as "drivers/42/syncs".
        /// </summary>
        public const long DriverId = 42;
        /// <summary>
        /// The GUID in "N" form gives each instance its own folder, so two Apps never open the same
        /// database file.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "corenz-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A null depotUrl removes DEPOT_SERVER_URL, because setting an environment variable to
        /// null deletes it in .NET.
        /// </summary>
        public App(string depotUrl = null)
        {
            Directory.CreateDirectory(folder);
            // This static location is process-wide and must be set before the first manager is
            // resolved, since the managers are built lazily.
            GARROTODriverDatabase.DatabaseLocation = Path.Combine(folder, "test.db3");
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", depotUrl);
            // Clearing first drops the singletons of any earlier App, so no manager still bound to
            // an old database is reused.
            Mvx.ClearAll();
            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.RegisterSingleton<ILogger>(this);
            Mvx.RegisterSingleton<IDeviceModel>(this);
            Mvx.RegisterSingleton<IKeyStoreManager>(this);
            Mvx.RegisterSingleton<IAppCenterUtils>(this);
            Mvx.RegisterSingleton<IAppCenterReporter>(this);
            // Lazy registrations are built on their first Resolve, so the order of these lines
            // does not decide construction order; each type's dependencies are resolved when it is
            // first built.
            Mvx.LazyConstructAndRegisterSingleton<ITimerHolder, TimerHolder>();
            Mvx.LazyConstructAndRegisterSingleton<ICommonFunctions, CommonFunctions>();
            Mvx.LazyConstructAndRegisterSingleton<IRuleExecuterStrategy, RuleExecuterStrategy>();
            Mvx.LazyConstructAndRegisterSingleton<IDatabaseManager, DatabaseManager>();
            Mvx.LazyConstructAndRegisterSingleton<IDriverManager, DriverManager>();
            Mvx.LazyConstructAndRegisterSingleton<IVehicleManager, VehicleManager>();
            Mvx.LazyConstructAndRegisterSingleton<ITimeManager, TimeManager>();
            Mvx.LazyConstructAndRegisterSingleton<ISettingsManager, SettingsManager>();
            Mvx.LazyConstructAndRegisterSingleton<IAppConfigurationManager, AppConfigurationManager>();
            Mvx.LazyConstructAndRegisterSingleton<IAppSettingsManager, AppSettingsManager>();
            Mvx.LazyConstructAndRegisterSingleton<IAssociationManager, AssociationManager>();
            Mvx.LazyConstructAndRegisterSingleton<IWebServiceManager, WebServiceManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookManager, LogbookManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookEntryManager, LogbookEntryManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookNoteManager, LogbookNoteManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookRuleManager, LogbookRuleManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookUsManager, LogbookUsManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookStateManager, LogbookStateManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookViolationManager, LogbookViolationManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookViolationNzManager, LogbookViolationNzManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookCounterManager, LogbookCounterManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookSnapshotManager, LogbookSnapshotManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookManualEntryManager, LogbookManualEntryManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookSyncManager, LogbookSyncManager>();
            Mvx.LazyConstructAndRegisterSingleton<ITimelineManager, TimelineManager>();
            Mvx.LazyConstructAndRegisterSingleton<IMessageManager, MessageManager>();
            Mvx.LazyConstructAndRegisterSingleton<ISyncService, SyncService>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookPurgeService, LogbookPurgeService>();
            // This is the first Resolve, which builds DriverManager and anything it needs over the
            // database set above.
            Mvx.Resolve<IDriverManager>().CurrentDriver = new DriverModel("L123", "Driver", "Test") { DepotId = DriverId };
            var vehicles = Mvx.Resolve<IVehicleManager>();
            // The vehicle is saved and then selected by its registration, "ABC123", which
            // MessageTests also puts in its device activation.
            vehicles.SaveVehicle(new VehicleModel("ABC123", "Truck") { DepotId = 5, LastOdoReading = 1000 });
            vehicles.SetVehicleByRegistration("ABC123");
            // The NZ rule, in seconds: 13 h work (and driving) in a day, 70 h in a 7 day period, 5.5 h
            // work before a 30 min break, 10 h rest after a day and 24 h after a period.
            var rules = Mvx.Resolve<ILogbookRuleManager>();
            // In seconds this is 46800 for the day and driving limits, 252000 for the period,
            // 19800 before a break, 1800 for the break, 36000 of daily rest and 86400 of period
            // rest.
            rules.SaveLogbookEntryRule("NZ", 7, 13 * 3600, 13 * 3600, 70 * 3600, 5.5 * 3600, 1800, 10 * 3600, 24 * 3600, 0, 0);
            // The current rule is read back from storage by country, so it is the saved record and
            // not a separate object.
            rules.CurrentRule = rules.GetLogbookRuleByCountry(CountryCode.NZ);
        }

        public T Get<T>() where T : class => Mvx.Resolve<T>();

        /// <summary>
        /// Each entry has the form "level message", so a Report call appears as "Error" followed by
        /// its message.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// The lock keeps concurrent callers from corrupting the list. The tag argument is dropped.
        /// </summary>
        public void LogMessage(string message, LogLevel level, string tag = null) { lock (Log) Log.Add(level + " " + message); }

        public string DeviceID { get; set; } = "device-1";
        /// <summary>
        /// The device always claims to be online, so managers take their network paths; these reach
        /// a server only when the App was given a depot URL.
        /// </summary>
        public bool IsOnline => true;
        public string DeviceMake { get; set; } = "Maker";
        public string DeviceModelType { get; set; } = "Model";
        public string ApplicationVersion { get; set; } = "1.0";
        public string SdkVersion { get; set; } = "28";
        public int ApplicationVersionCode { get; set; } = 1;
        public AppVersion AppVersion => AppVersion.NewAppVersion("1.0");
        public OS OS => OS.NewOS("ANDROID");

        /// <summary>
        /// This is an in-memory key store that is lost with the instance. GetValue returns the
        /// fallback for a missing key, and DeleteKey returns false when nothing was removed.
        /// </summary>
        readonly Dictionary<string, string> keys = new Dictionary<string, string>();
        public bool InsertKeyValue(string key, string value) { keys[key] = value; return true; }
        public string GetValue(string key, string fallback) => keys.TryGetValue(key, out var value) ? value : fallback;
        public bool DeleteKey(string key) => keys.Remove(key);

        /// <summary>
        /// Every Report overload ends up as an Error log line. The exception type, data and
        /// severity are dropped.
        /// </summary>
        public void Report<T>(string message, IDictionary<string, string> data, ReportSeverity severity) where T : Exception, new() => LogMessage(message, LogLevel.Error);
        public void Report(Exception exception, IDictionary<string, string> data, ReportSeverity severity) => LogMessage(exception.Message, LogLevel.Error);
        public void Report(Exception e, IDictionary<string, string> arg) => LogMessage(e.Message, LogLevel.Error);
        public void Report(string message) => LogMessage(message, LogLevel.Error);
        /// <summary>
        /// Tracking is discarded, so events sent through Track or TrackWthArgs leave nothing in
        /// Log.
        /// </summary>
        public void Track(string eventName, Dictionary<string, string> data = null) { }
        public void TrackWthArgs(string message, Dictionary<string, string> args) { }

        /// <summary>
        /// This clears the variable, the database location and the registrations before it deletes
        /// the folder. Only an IOException from the delete is swallowed, and in that case the
        /// folder is left behind.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", null);
            GARROTODriverDatabase.DatabaseLocation = null;
            Mvx.ClearAll();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
