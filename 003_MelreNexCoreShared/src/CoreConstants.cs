/*
 * Gathers the shared constants the core code reads: a failed-attempt window and count, the current
 * log level and line format, tags naming screens, receivers and background services, broadcast
 * intent actions and extra keys, web resource names and query templates, date formats, and
 * user-facing note, violation and voice texts. None of it has behaviour. Several strings are
 * composite format templates. The number and order of their {n} slots must match the arguments
 * given, because fewer arguments than slots makes string.Format throw FormatException.
 */
namespace MelreNex.Core.Shared
{
    using System;
    using Driver.Core;

    public static class CoreConstants
    {
        /// <summary>
        /// TimeSpan(0, 5, 0) takes hours, minutes and seconds in that order, so this is five
        /// minutes.
        /// </summary>
        public static readonly TimeSpan FailedAttemptsTimeFrame = new TimeSpan(0, 5, 0);

        /// <summary>
        /// This is static readonly rather than const, so it is read from this assembly at runtime.
        /// A change here reaches referencing assemblies without rebuilding them, unlike the const
        /// fields, whose values are copied into callers at build time.
        /// </summary>
        public static readonly LogLevel CurrentLoggingLevel = LogLevel.Warning;

        /// <summary>
        /// Three positional slots joined by ' -- ': "A", "B" and "C" give "A -- B -- C". Fewer than
        /// three arguments makes string.Format throw, and extra arguments are ignored.
        /// </summary>
        public const string LogFormatString = "{0} -- {1} -- {2}";

        //Local Activity tags
        public const string CoreTag = "MelreNex.Core.Shared";
        /// <summary>
        /// From here on most tags follow a dotted 'Prefix.ClassName' shape. New tags in the same
        /// shape sort and filter together with the existing ones.
        /// </summary>
        public const string AppTag = "MelreNex";
        public const string BaseActivityTag = "GARROTODriver.BaseActivity";
        public const string DeviceInformationActivityTag = "GARROTODriver.DeviceInformationActivity";

        // Broadcast receiver tags
        public static string IntentFinishWork = "MelreNex.Droid.NZ.Broadcast.IntentFinishWork";
        /// <summary>
        /// These intent actions, with IntentFinishWork above, are static fields rather than const,
        /// so they can be reassigned at runtime. Android matches intent actions by exact string, so
        /// the values, not the field names, must agree between sender and receiver.
        /// </summary>
        public static string IntentFinishWorkDone = "MelreNex.Droid.NZ.Broadcast.IntentFinishWorkDone";
        public static string IntentInitDone = "MelreNex.Droid.NZ.Broadcast.IntentInitDone";
        /// <summary>
        /// Unlike its neighbours, the last segment of this action has no Intent prefix and must be
        /// used exactly as written.
        /// </summary>
        public static string IntentVehicleChanged = "MelreNex.Droid.NZ.Broadcast.VehicleChanged";
        public static string IntentNotesUpdates = "MelreNex.Droid.NZ.Broadcast.IntentNotesUpdated";
        /// <summary>
        /// The fields are const again from here: tags for push registration and delivery, network
        /// connectivity, device state and screen state components.
        /// </summary>
        public const string GCMRegistrarTag = "GARROTODriver.GCMRegistrar";
        public const string GCMBroadcastReceiverTag = "GARROTODriver.GCMBroadcastReceiver";
        public const string PushServiceTag = "GARROTODriver.PushService";
        public const string GCMBaseIntentServiceTag = "GARROTODriver.GCMBaseIntentService";
        public const string NetworkConnectivityTag = "GARROTODriver.NetworkConnectivityBroadcastReceiver";
        public const string DeviceStateListener = "GARROTODriver.DeviceStateBroadcastReceiver";
        public const string ScreenStateListenerTag = "GARROTODriver.ScreenStateListener";

        // ViewModel tags
        public const string AssociateDeviceActivityTag = "GARROTODriver.AssociateDeviceScreen";
        /// <summary>
        /// Both the identifier and the value spell 'Registarion'. Renaming the identifier breaks
        /// every reference at build time, while editing the value changes only the text shown
        /// wherever the tag is used.
        /// </summary>
        public const string CasualAccountRegistarionActivityTag = "GARROTODriver.CasualAccountRegistarionScreen";
        public const string CasualAccountLoginActivityTag = "GARROTODriver.CasualAccountLoginScreen";
        public const string SplashActivityTag = "GARROTODriver.SplashScreen";
        public const string UpdateActivityTag = "GARROTODriver.UpdateScreen";
        public const string LandingActivityTag = "GARROTODriver.LandingScreen";
        public const string MessageThreadActivityTag = "GARROTODriver.MessageThreadScreen";
        public const string ChangeVehicleActivityTag = "GARROTODriver.ChangeVehicleScreen";
        public const string ManageLogbookRulesActivityTag = "GARROTODriver.ManageLogbookRulesScreen";
        /// <summary>
        /// Unlike the screen tags around it, this value ends in 'LoginActivity' rather than
        /// 'Screen'.
        /// </summary>
        public const string LoginActivityTag = "GARROTODriver.LoginActivity";
        public const string LogoutActivityTag = "GARROTODriver.LogoutScreen";
        public const string ViewErrorsActivityTag = "GARROTODriver.ViewErrorsScreen";
        public const string NewMessageActivityTag = "GARROTODriver.NewMessageScreen";

        // LogbookViewModel tags
        public const string LogbookThreadActivityTag = "GARROTODriver.LogbookMainScreenFragment";
        /// <summary>
        /// LogbookThreadActivityTag just above names a fragment rather than a screen, as
        /// InspectionActivityTag further down also does.
        /// </summary>
        public const string LogbookStartWorkActivityTag = "GARROTODriver.LogbookStartWorkScreen";
        public const string LogbookStartDriveActivityTag = "GARROTODriver.LogbookStartDriveScreen";
        public const string LogbookStopDriveActivityTag = "GARROTODriver.LogbookStopDriveScreen";
        public const string LogbookFinishWorkActivityTag = "GARROTODriver.LogbookFinishWorkScreen";
        public const string LogbookStartRestActivityTag = "GARROTODriver.LogbookStartRestScreen";
        public const string LogbookStopRestActivityTag = "GARROTODriver.LogbookStopRestScreen";
        public const string LogbookStopWorkConfirmActivityTag = "GARROTODriver.LogbookStopWorkConfirmScreen";
        public const string LogbookStopWorkSummaryActivityTag = "GARROTODriver.LogbookStopWorkSummaryScreen";
        public const string LogbookConfirmActivityTag = "GARROTODriver.LogbookConfirmScreen";
        public const string LogbookPeriodSummaryActivityTag = "GARROTODriver.LogbookPeriodSummaryScreen";
        public const string LogbookSnapshotActivityTag = "GARROTODriver.LogbookSnapshotScreen";
        public const string LogbookAlertActivityTag = "GARROTODriver.LogbookAlertScreen";
        public const string LogbookManualEntryActivityTag = "GARROTODriver.LogbookManualEntryScreen";
        public const string LogbookEditEntryActivityTag = "GARROTODriver.LogbookEditEntryScreen";
        public const string LogbookEditNotesActivityTag = "GARROTODriver.LogbookEditNotesScreen";
        public const string LogbookRulesScreenActivityTag = "GARROTODriver.LogbookRulesScreen";
        public const string LogbookPilotFeedbackScreenActivityTag = "GARROTODriver.LogbookPilotFeedbackScreen";
        public const string LogbookAddNoteActivityTag = "GARROTODriver.LogbookAddNoteScreen";
        public const string LogbookAddWorkDayInfoActivityTag = "GARROTODriver.LogbookAddWorkDayInfoScreen";
        public const string LogbookNoteListScreenActivityTag = "GARROTODriver.LogbookNoteListScreen";
        public const string LogbookSnapshotSummaryActivityTag = "GARROTODriver.LogbookSnapshotSummaryScreen";
        public const string LogbookSnapshotEmailActivityTag = "GARROTODriver.LogbookSnapshotEmailScreen";

        // InspectionViewModel tags
        public const string InspectionActivityTag = "GARROTODriver.InspectionScreenFragment";
        public const string InspectionChecklistActivityTag = "GARROTODriver.InspectionChecklistScreen";

        // Background task tags
        public const string WebServiceTag = "GARROTODriver.WebService";
        /// <summary>
        /// Service and receiver names with WebServiceTag above. Their identifiers lack the Tag
        /// suffix but they hold the same dotted kind of value.
        /// </summary>
        public const string BaseApplicationSyncService = "GARROTODriver.BaseApplicationSyncService";
        public const string MessagingSyncService = "GARROTODriver.MessagingSyncService";
        public const string SettingsSyncService = "GARROTODriver.SettingsSyncService";
        public const string LogbookSyncService = "GARROTODriver.LogbookSyncService";
        public const string SyncService = "GARROTODriver.SyncService";
        public const string ExternalPowerBroadcastReceiver = "GARROTODriver.ExternalPowerBroadcastReceiver";

        // Logging tags
        public const string VerboseTag = "VERBOSE";
        /// <summary>
        /// Upper-case level labels, with VERBOSE above. They are independent of the LogLevel type
        /// used by CurrentLoggingLevel, so changing one set does not change the other.
        /// </summary>
        public const string DebugTag = "DEBUG";
        public const string DevelopmentTag = "DEVELOPMENT";
        public const string InfoTag = "INFO";
        public const string WarnTag = "WARN";
        public const string ErrorTag = "ERROR";

        public const string SyncToDepot = "syncToDepot";
        public const string SyncFinished = "syncFinished";

        // Params On Intent
        public const string IntentSyncOptionParam = "syncOptionParam";
        public const string IntentParamSuccess = "success";
        public const string IntentParamMessage = "message";

        /// <summary>
        /// The full-sync value ends in 'Full', not 'PullPush' as its identifier does. Comparisons
        /// must use the constant, not a string built from the name.
        /// </summary>
        public const string SyncOptionPull = "syncOptionParamPull";
        public const string SyncOptionPush = "syncOptionParamPush";
        public const string SyncOptionPullPush = "syncOptionParamFull";

        /// <summary>
        /// Plain counts: 5 failed attempts, 7 days of message history, 20 update retries. Only the
        /// names link FailedAttemptsCount to the five-minute FailedAttemptsTimeFrame.
        /// </summary>
        public const int FailedAttemptsCount = 5;
        public const int DaysOfMessageHistory = 7;
        public const int MaxUpdateRetries = 20;

        /// <summary>
        /// Relative resource names with no host or leading slash. GoogleLocationApiUrlResource
        /// further down is the only absolute URL among them.
        /// </summary>
        public const string RequestDeviceResetURL = "deviceReset";
        public const string CheckAppVersionEndpoint = "deviceappversions";
        public const string AssociateUrlResource = "mobiledevice";
        public const string RegisterCasualUserUrlResource = "registerCasualUser";
        public const string AssociateWithExistingCasualUserUrlResource = "associateExistingAccount";
        public const string RefreshActivationUrlResource = "refreshactivation";
        public const string QuickMessagesUrlResource = "settings";
        public const string LogErrorMessageUrlResource = "logmessage";

        /// <summary>
        /// This ends in '?', so a query fragment can follow directly. Appending
        /// MessageUrlStatusQueryString formatted with "SENT" gives "message?status=SENT".
        /// </summary>
        public const string MessageUrlResource = "message?";
        /// <summary>
        /// One {0} slot for the driver id: 42 gives "drivers/42/syncs".
        /// </summary>
        public const string LogbookSyncUrlResource = "drivers/{0}/syncs";
        /// <summary>
        /// [Obsolete] on this and the next two constants raises a build warning at every reference.
        /// The values still exist and resolve as normal.
        /// </summary>
        [Obsolete]
        public const string LogbookPeriodUrlResource = "logbookperiod";
        [Obsolete]
        public const string LogbookEntryUrlResource = "logbookentry";
        [Obsolete]
        public const string LogbookViolationUrlResource = "logbookviolation";
        /// <summary>
        /// Same shape as LogbookSyncUrlResource: driver id 42 gives "drivers/42/logbooktimezone".
        /// </summary>
        public const string DriverTimezoneUrlResource = "drivers/{0}/logbooktimezone";
        public const string LoginUrlResource = "loginsession";
        public const string ServerTimeCheckResource = "ping";
        public const string SnapshotUrlResource = "logbooksnapshot";
        public const string InspectionUrlResource = "vehicleInspection";
        public const string GoogleLocationApiUrlResource = "http://maps.googleapis.com/maps/api/geocode/json";

        /// <summary>
        /// Driver id comes first, then the forced flag. 42 and true give
        /// "driverId=42&amp;forcedLogin=True", because bool.ToString writes 'True' with a capital
        /// letter.
        /// </summary>
        public const string CommonDriverLoginQueryString = "driverId={0}&forcedLogin={1}";
        [Obsolete]
        public const string CommonDriverIdPeriodIdQueryString = "driverId={0}&periodId={1}";
        /// <summary>
        /// Single-slot fragments with no leading '?' or '&amp;'. Any separator, including the
        /// '&amp;' between two of them, must be added separately.
        /// </summary>
        public const string VehiclesUrlOrgIdQueryString = "orgId={0}";
        public const string MessageUrlStatusQueryString = "status={0}";
        public const string MessageUrlStartDateQueryString = "startDate={0}";

        //Message Statuses
        public const string MessageStatusCreated = "CREATED";
        /// <summary>
        /// Statuses are upper case, with CREATED above, so an ordinal comparison against "Sent"
        /// would not match MessageStatusSent.
        /// </summary>
        public const string MessageStatusSent = "SENT";
        public const string MessageStatusRead = "READ";
        public const string MessageStatusReceived = "RECEIVED";

        // Header Constants
        public const string PlatformHeaderTag = "platformName";
        public const string VersionNumberHeaderTag = "versionNumber";
        /// <summary>
        /// These are the two platform values. DeviceMakeHeaderTag and DeviceModelHeaderTag below
        /// are header names, like PlatformHeaderTag and VersionNumberHeaderTag above.
        /// </summary>
        public const string AndroidPlatformTag = "ANDROID";
        public const string IOSPlatformTag = "IOS";
        public const string DeviceMakeHeaderTag = "deviceMake";
        public const string DeviceModelHeaderTag = "deviceModel";

        //Timefrmate
        public const string DateTimeFormatBase = @"MM/dd/yyyy h:mm tt";
        /// <summary>
        /// Custom .NET patterns: 'MM' and 'dd' are zero-padded, 'h' is the unpadded 12-hour hour
        /// and 'tt' is the AM/PM designator. Under an en-US culture, 14:05 renders as '2:05 PM'.
        /// </summary>
        public const string DateTimeFormatNoYear = @"MM/dd h:mm tt";
        /// <summary>
        /// 'ddd' and 'MMM' give abbreviated day and month names, which follow the current culture
        /// unless a specific culture is passed when formatting.
        /// </summary>
        public const string DateTimeFormatDayDateUS = @"ddd, MMM d yyyy";
        public const string DateTimeFormatDayDateNoYearUS = @"ddd, MMM d";
        public const string DateTimeFormatFull = @"MMM dd yyyy h:mm tt";
        public const string DateTimeFormatFullNoYear = @"MMM dd h:mm tt";
        public const string DateFormatBase = @"MM/dd/yyyy";
        public const string DateFormatFull = @"MMM dd yyyy";
        public const string DateFormatMonthDay = @"MMM dd";
        /// <summary>
        /// Fixed-width digits run from year down to day, so ordinal string order equals date order.
        /// </summary>
        public const string DateFormatSort = @"yyyyMMdd";
        public const string TimeFormat = @"h:mm tt";
        /// <summary>
        /// Same pattern as DateTimeFormatFullNoYear, but a separate constant, so editing one leaves
        /// the other unchanged.
        /// </summary>
        public const string NoteDateTimeFormat = @"MMM dd h:mm tt";

        // LOGBOOK - Notes
        public const string ExceededDrivingTimeNoteMessage = "Driving not permitted as Driving Limit exceeded.";
        /// <summary>
        /// In this group only ExceededStandardTimeNoteMessage below takes an argument, in its {0}
        /// slot.
        /// </summary>
        public const string ExceededOnDutyTimeNoteMessage = "Driving not permitted as Driving Window closed.";
        public const string ExceededWeekDutyTimeNoteMessage = "Driving not permitted as Duty Period exceeded.";
        public const string ViolationRestartNoteMessage = "Restarted violation of previous work.";
        public const string ExceededStandardTimeNoteMessage = "Driving not permitted as {0} continuous rest required.";

        // Attribute strings to save to recon event
        public const string AttrKeyViolationType = "VIOLATION_TYPE";
        /// <summary>
        /// Attribute keys and values, with AttrKeyViolationType above. Booleans are carried as the
        /// strings TRUE and FALSE, not as bool values.
        /// </summary>
        public const string AttrKeyDutyperiodViolationtype = "VIOLATION_TYPE_DUTYPERIOD";
        public const string TypeOverwork = "OVERWORK";
        public const string TypeInsufficient = "INSUFFICIENT_BREAK";
        public const string TypeInsufficientContinuousRest = "INSUFFICIENT_CONTINUOUS_REST";
        public const string TypeStandard = "STANDARD";
        public const string TypeDriving = "DRIVING";
        public const string TypeOnduty = "ON_DUTY";
        public const string TypeWeekduty = "WEEK_DUTY";
        public const string AttrKeyFinal = "FINAL";
        public const string AttrKeyStopwork = "STOP_WORK";
        public const string ValueTrue = "TRUE";
        public const string ValueFalse = "FALSE";

        /// <summary>
        /// Each of these takes one {0} before its unit word. 30 gives '30 Minute Rest Violation'
        /// and 11 gives '11 Hour Driving Limit Violation'.
        /// </summary>
        public const string UnsatisfiedRestViolationText = "{0} Minute Rest Violation";
        public const string DrivingLimitViolationText = "{0} Hour Driving Limit Violation";
        public const string DutyLimitViolationText = "{0} Hour Driving Window Violation";
        public const string DutyPeriodViolationText = "{0} Duty Period Violation";
        /// <summary>
        /// Expected rest comes first, then actual: "10h" and "8h" give "Rest time should have been
        /// 10h but was only 8h."
        /// </summary>
        public const string InsufficientViolationMessageText = "Rest time should have been {0} but was only {1}.";
        /// <summary>
        /// Three slots: {0} and {1} each come before 'continuous rest', and {2} comes after
        /// 'before'. Two spaces separate the sentences.
        /// </summary>
        public const string InsufficientContinuousRestNoteMessageText = "Unable to complete a {0} continuous rest within the cumulative work day.  The {1} continuous rest should have started before {2}.";

        /// <summary>
        /// Severe takes no argument, while High, Medium and Low each take {0}. Medium and Low hold
        /// identical text but are separate constants.
        /// </summary>
        public const string VoiceWarningSevere = "Warning. Rest is due now.";
        public const string VoiceWarningHigh = "Warning. Your rest is due in {0}.";
        public const string VoiceWarningMedium = "Your rest is due in {0}.";
        public const string VoiceWarningLow = "Your rest is due in {0}.";
        public const string VoiceMessageCannotBeSent = "Warning, message cannot be sent.";

        /// <summary>
        /// RestSatisfiedNoteMessage puts {0} right before 'hr', so 10 gives '10hr rest satisfied'.
        /// </summary>
        public const string NewWorkPeriodNoteMessage = "34 Hour Restart Satisfied";
        public const string NewWorkDayNoteMessage = "Driving time has been reset.";
        public const string TenHourEquivalenceMetMessage = "Split-Sleeper Satisfied.";
        public const string RestTimeDurationNoteMessage = "Rest duration is {0}.";
        public const string RestSatisfiedNoteMessage = "{0}hr rest satisfied";

        /// <summary>
        /// These codes run from one to three characters, so anything parsing them cannot assume a
        /// fixed width.
        /// </summary>
        public const string OffDutyCode = "OFF";
        public const string SleeperBerthCode = "SB";
        public const string OnDutyCode = "ON";
        public const string DriveCode = "D";

        // Casual logging messages
        public const string FinishWorkOfflineMessageNz =
            "Your device is currently offline. Ensure an online connection is reestablished before starting or re-starting work to avoid Logbook inconsistencies.";
        /// <summary>
        /// The Us and Nz logout messages hold identical text but are separate constants, so editing
        /// one leaves the other unchanged.
        /// </summary>
        public const string LogoutOfflineMessageUs =
            "**IMPORTANT: In the future, an Internet connection will be required to log out of your device.";
        public const string LogoutOfflineMessageNz =
            "**IMPORTANT: In the future, an Internet connection will be required to log out of your device.";

        /// <summary>
        /// RegistrationText reads 'Truck Number', whatever its identifier suggests.
        /// </summary>
        public const string NoVehicleText = "No Vehicle";
        public const string RegistrationText = "Truck Number";

        public const string LogbookRulesTitleNz = "LOGBOOK RULES";
        public const string LogbookRulesTitleUs = "INTERSTATE PROPERTY";

        // Recon report attributes
        public const string AttrKeyViolationEndtime = "VIOLATION_ENDTIME";

        /// <summary>
        /// Recipients are split by region suffix, plus a debug one. PilotFeedbackEmailSubject is a
        /// fixed subject line.
        /// </summary>
        public const string FeedbackEmailAddressUs = "support-us@mail.example";
        public const string FeedbackEmailAddressNz = "support-nz@mail.example";
        public const string FeedbackEmailAddressDebug = "debug.user@mail.example";
        public const string PilotFeedbackEmailSubject = "Mobile App Feedback";

        // Time Manager
        public const string LogbookDateTimeIncorrect = "The time on your device is incorrect. To continue, you must first set your device date and time to {0}";
    }
}
