/*
 * Android application object that, on start, publishes itself through Current, creates an empty
 * LogbookDriverState and registers services with Mvx as lazy singletons, which are only built on
 * first resolve. LoadManagers then registers the managers once, applies the country code saved in
 * shared preferences and sets up the association's device authorisation; Setup.register follows,
 * and the location manager is initialised last. The static helpers go through Current, so they
 * need OnCreate to have run; ResetState and ReloadDriverStateCurrentPeriod replace or refill the
 * driver state that the screens read.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Runtime;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Http;
using Driver.Core.Location;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Services;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.PdfGeneration;
using MelreNex.Core.Shared.RuleExecuter;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Device;
using MelreNex.Droid.NZ.Insights;
using MelreNex.Droid.NZ.KeyStore;
using MelreNex.Droid.NZ.Models;
using MelreNex.Droid.NZ.PdfGeneration;
using MelreNex.Droid.NZ.Sync;
using MelreNex.Droid.NZ.Util;
using MelreNex.Droid.NZ.ViewControllers;

namespace MelreNex.Droid.NZ
{
    /// <summary>
    /// The application: registers every service and manager with Mvx on start and holds the
    /// driver's logbook state shared by the screens.
    /// </summary>
    [Application(Label = "@string/ApplicationName", Icon = "@drawable/ic_launcher_garroto")]
    public class Main : Application
    {
        /// <summary>
        /// These are .NET custom format patterns: HH is the 24-hour hour, MM the month and mm the
        /// minutes.
        /// </summary>
        public const string DATE_FORMAT = "dd/MM/yyyy";
        /// <summary>
        /// Year first, so strings in this form sort as text in date order.
        /// </summary>
        public const string DATE_FORMAT_SORT = "yyyyMMdd";
        public const string TIME_FORMAT = "HH:mm";
        public const string DATETIME_FORMAT = "dd/MM/yyyy HH:mm";
        public const string DATETIME_NOYEAR_FORMAT = "dd/MM HH:mm";
        public const string NOTE_DATETIME_FORMAT = "dd/MM/yyyy HH:mm:ss";

        /// <summary>
        /// Shared preference key read by LoadManagers and written by StoreCountryCodeInPrefs.
        /// </summary>
        const string PREF_COUNTRY_CODE = "country_code";

        /// <summary>
        /// Null until OnCreate runs, and the static helpers below dereference it without a check.
        /// </summary>
        public static Main Current { get; private set; }

        /// <summary>
        /// Set while the new message screen is in front, so a sync does not raise a full screen
        /// notification over it.
        /// </summary>
        public static bool CurrentActivityIsNewMessage { get; set; }

        /// <summary>
        /// ResetState replaces this object instead of clearing it, so a reference taken earlier
        /// keeps pointing at the old state.
        /// </summary>
        public LogbookDriverState DriverState { get; private set; }

        /// <summary>
        /// Set to null by ResetState, together with LogbookViolationBehavior.
        /// </summary>
        public ILogbookRulesStrategy LogbookRulesStrategy { get; set; }

        public LogbookViolationBehavior LogbookViolationBehavior { get; set; }

        /// <summary>
        /// Kilometres over the vehicle's last reading beyond which an entered odometer is confirmed.
        /// </summary>
        public double DistanceCheckThreshold { get; set; } = 1000;

        /// <summary>
        /// Constructor Xamarin.Android needs to create the managed wrapper for the Java-side
        /// application object.
        /// </summary>
        public Main(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Assigned before LoadManagers resolves anything, so constructors run by those
            // resolves can already reach Current and DriverState.
            Current = this;
            DriverState = new LogbookDriverState();

            // Each registration only records how to build the service; nothing is constructed
            // until the first resolve.
            Mvx.LazyConstructAndRegisterSingleton<ILogger, Logger>();
            Mvx.LazyConstructAndRegisterSingleton<IAppCenterUtils, AppCenterUtils>();
            // Resolves IAppCenterUtils, so both interfaces share one instance.
            Mvx.LazyConstructAndRegisterSingleton<IAppCenterTrackUtils>(() => Mvx.Resolve<IAppCenterUtils>());
            Mvx.LazyConstructAndRegisterSingleton<IAppCenterReporter, AppCenterReporter>();
            Mvx.LazyConstructAndRegisterSingleton<IMvxMessenger, TrackedMessenger>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceModel, DeviceModel>();
            Mvx.LazyConstructAndRegisterSingleton<IDeviceInfo, DeviceInfo>();
            Mvx.LazyConstructAndRegisterSingleton<IKeyStoreManager, KeyStoreManager>();
            Mvx.LazyConstructAndRegisterSingleton<ICommonFunctions, CommonFunctions>();
            Mvx.LazyConstructAndRegisterSingleton<ITimerHolder, TimerHolder>();
            Mvx.LazyConstructAndRegisterSingleton<IProgressDialogManager, ProgressDialogManager>();
            Mvx.LazyConstructAndRegisterSingleton<IPdfGenerator, PdfGenerator>();
            Mvx.LazyConstructAndRegisterSingleton<ISyncPush, SyncPush>();

            // Order matters: LoadManagers resolves managers straight away, Setup.register runs
            // after they are registered, and the location manager is resolved only once both are
            // done.
            LoadManagers();
            Setup.register();
            // Resolving here builds the location manager now instead of on first use.
            Mvx.Resolve<ILocationManager>().Init();
        }

        /// <summary>
        /// Registers the managers once, points them at the country kept in the preferences and
        /// loads the modules of the stored association.
        /// </summary>
        public void LoadManagers()
        {
            // Registration happens once per process; later calls skip to reapplying the country
            // code and the authorisation setup.
            if (!Mvx.CanResolve<IAppConfigurationManager>())
            {
                Mvx.LazyConstructAndRegisterSingleton<IAppConfigurationManager, AppConfigurationManager>();
                // The cast runs at resolve time, so the configuration manager must implement
                // IEnvironmentManager or that resolve throws InvalidCastException; the ISaveAuth
                // cast below works the same way.
                Mvx.LazyConstructAndRegisterSingleton<IEnvironmentManager>(() => (IEnvironmentManager)Mvx.Resolve<IAppConfigurationManager>());
                Mvx.LazyConstructAndRegisterSingleton<IAppSettingsManager, AppSettingsManager>();
                Mvx.LazyConstructAndRegisterSingleton<IAssociationManager, AssociationManager>();
                // Alias registration: the service resolves to the same object as the manager, as
                // do the database, time and settings aliases below.
                Mvx.LazyConstructAndRegisterSingleton<IAssociationService>(() => Mvx.Resolve<IAssociationManager>());
                Mvx.LazyConstructAndRegisterSingleton<ISaveAuth>(() => (ISaveAuth)Mvx.Resolve<IAssociationManager>());
                Mvx.LazyConstructAndRegisterSingleton<IDatabaseManager, DatabaseManager>();
                Mvx.LazyConstructAndRegisterSingleton<IDatabaseService>(() => Mvx.Resolve<IDatabaseManager>());
                Mvx.LazyConstructAndRegisterSingleton<ITimeManager, TimeManager>();
                Mvx.LazyConstructAndRegisterSingleton<IDateTime>(() => Mvx.Resolve<ITimeManager>());
                Mvx.LazyConstructAndRegisterSingleton<ISettingsManager, SettingsManager>();
                Mvx.LazyConstructAndRegisterSingleton<IPersistSettings>(() => Mvx.Resolve<ISettingsManager>());
                Mvx.LazyConstructAndRegisterSingleton<IDriverManager, DriverManager>();
                // CurrentDriver keeps no state of its own and asks the driver manager on every
                // read.
                Mvx.LazyConstructAndRegisterSingleton<ICurrentDriver>(() => new CurrentDriver());
                // Not a singleton: each resolve returns the driver manager's current driver at
                // that moment, which can be null.
                Mvx.RegisterType<IDriverModel>(() => Mvx.Resolve<IDriverManager>().CurrentDriver);
                Mvx.LazyConstructAndRegisterSingleton<IVehicleManager, VehicleManager>();
                Mvx.LazyConstructAndRegisterSingleton<IMessageManager, MessageManager>();
                Mvx.LazyConstructAndRegisterSingleton<IWebServiceManager, WebServiceManager>();
                Mvx.LazyConstructAndRegisterSingleton<IEventService, EventService>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookVehicleInspectionManager, LogbookVehicleInspectionManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookRuleManager, LogbookRuleManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookEntryManager, LogbookEntryManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookNoteManager, LogbookNoteManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookStateManager, LogbookStateManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookCounterManager, LogbookCounterManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookViolationManager, LogbookViolationManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookViolationNzManager, LogbookViolationNzManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookUsManager, LogbookUsManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookSnapshotManager, LogbookSnapshotManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookManualEntryManager, LogbookManualEntryManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookManager, LogbookManager>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookSyncManager, LogbookSyncManager>();
                Mvx.LazyConstructAndRegisterSingleton<ITimelineManager, TimelineManager>();
                Mvx.LazyConstructAndRegisterSingleton<IRuleExecuterStrategy, RuleExecuterStrategy>();
                Mvx.LazyConstructAndRegisterSingleton<ISyncService, SyncService>();
                Mvx.LazyConstructAndRegisterSingleton<ILogbookPurgeService, LogbookPurgeService>();
            }

            // With no stored code the default is null, and the configuration keeps whatever
            // country it already had.
            var countryCode = PreferenceManager.GetDefaultSharedPreferences(this).GetString(PREF_COUNTRY_CODE, null);
            if (!string.IsNullOrEmpty(countryCode))
            {
                var appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
                appConfigurationManager.SetCountryCode(countryCode);
                // The same code also selects the URL lookup.
                appConfigurationManager.CurrentUrlLookupCode = countryCode;
            }
            // Runs whether or not a country code was stored.
            Mvx.Resolve<IAssociationManager>().SetupDeviceAuthorisationModel();
        }

        public void StoreCountryCodeInPrefs(string countryCode)
        {
            var editor = PreferenceManager.GetDefaultSharedPreferences(this).Edit();
            editor.PutString(PREF_COUNTRY_CODE, countryCode);
            // Commit writes synchronously, so a LoadManagers call straight after this reads the
            // new code.
            editor.Commit();
        }

        /// <summary>
        /// Forgets the logbook state of the driver; the screens load it again from the database.
        /// </summary>
        public void ResetState()
        {
            // The new state holds an empty entry list, so screens show no period data until they
            // reload it.
            DriverState = new LogbookDriverState();
            LogbookRulesStrategy = null;
            LogbookViolationBehavior = null;
        }

        /// <summary>
        /// Puts the saved copy of an entry in place of the one in the period's entry list.
        /// </summary>
        public void UpdateInPeriodEntries(LogbookEntry entry)
        {
            if (entry == null)
                return;
            // Matches on Id and replaces the first match: with entries of Id 1, 2 and 3, a saved
            // entry 2 replaces the item at index 1, while an entry 4 is appended at the end.
            var index = DriverState.PeriodEntryList.FindIndex(e => e.Id == entry.Id);
            if (index >= 0)
                DriverState.PeriodEntryList[index] = entry;
            else
                DriverState.PeriodEntryList.Add(entry);
        }

        public string LockoutRemainingString(TimeSpan? lockOutTimeSpan)
        {
            // Rounds up to whole minutes: 90 seconds gives 2 and " minutes.", 30 seconds gives 1
            // and " minute."; a null span counts as zero and gives "0 minutes.". The leading space
            // lets the text follow another sentence.
            var minutes = (int)Math.Ceiling(lockOutTimeSpan.GetValueOrDefault().TotalMinutes);
            return " Please try again in " + minutes + (minutes == 1 ? " minute." : " minutes.");
        }

        public static string GetDurationText(double duration)
        {
            return Mvx.Resolve<ICommonFunctions>().GetDurationText(duration);
        }

        public static void CancelAllNotifications(Context context)
        {
            // as yields null if the service is not a NotificationManager, and the null-conditional
            // call then does nothing.
            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager?.CancelAll();
        }

        /// <summary>
        /// Loads the current driver's active period and its entries into the driver state.
        /// </summary>
        public static void ReloadDriverStateCurrentPeriod()
        {
            var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            // Nothing changes unless a driver is logged in and has a DepotId.
            if (driver == null || !driver.DepotId.HasValue)
                return;
            // The DepotId is what gets passed as the driver id; a result that is not a
            // LogbookPeriod becomes null through as.
            var period = Mvx.Resolve<ILogbookManager>().GetActiveLogbookPeriodByDriverId(driver.DepotId.Value) as LogbookPeriod;
            // CurrentPeriod is set even when it is null, but the entry list is then left as it
            // was.
            Current.DriverState.CurrentPeriod = period;
            if (period != null)
                Current.DriverState.PeriodEntryList = Mvx.Resolve<ILogbookEntryManager>().GetLogbookEntriesByPeriod(period);
        }

        /// <summary>
        /// The depot id of the driver logged in on this device.
        /// </summary>
        class CurrentDriver : ICurrentDriver
        {
            /// <summary>
            /// Read afresh on each access; null when no driver is logged in or the driver has no
            /// DepotId.
            /// </summary>
            public long? CurrentDriverId => Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId;
        }
    }
}
