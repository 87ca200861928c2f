/*
 * Holds compile-time constants shared across the Android app: package and service names, GCM
 * intent actions, extra names and shared-preference keys, back-off timings, dialog tags,
 * notification identifiers, and keys for local broadcasts and intent extras. Because they are
 * const, each value is copied into every caller at compile time, so changing one means rebuilding
 * any assembly that uses it. The file also declares the CurrentState enum of working states.
 */
using System;

namespace MelreNex.Droid.NZ
{
   public static class AndroidConstants
   {
        public const string PackageName = "com.garroto.driver";
        public const string ServiceName = "com.garroto.syncservice";
        /// <summary>
        /// Upper bound for a back-off period, in the same milliseconds as DefaultBackOffms: 3600000
        /// / 3000 means the cap is 1200 times the default.
        /// </summary>
        public const int MaxBackoffPeriod = 3600000; // 1 hour in milliseconds

        public const string ScreenTypePhone = "phone";
        public const string ScreenTypeTablet = "tablet";

        /// <summary>
        /// The leading dot is Android's form for a class name relative to a package, so appending
        /// it to a package name gives a full class name.
        /// </summary>
        public const string DefaultIntentServiceClassName = ".GCMIntentService";

        // Google Services Framework package name. This is present in most Android devices
        public const string GSFPackage = "com.google.android.gsf";

        public const string GCMPreferences = "com.google.android.gcm"; // shared preferences
        public const string PermissionGCMIntents = "com.google.android.c2dm.permission.SEND"; // the permission used to send intents from GCM
        public const string IntentGcmReceive = "com.google.android.c2dm.intent.RECEIVE"; //  the intent to a device's broadcast receiver set to receive GCM messages
        /// <summary>
        /// Action strings sent to GCM to register or unregister, and the actions for the
        /// registration result and the library retry that come back.
        /// </summary>
        public const string IntentToGCMRegistration = "com.google.android.c2dm.intent.REGISTER";
        public const string IntentGcmInstanceId = "com.google.android.gms.iid.InstanceID";
        public const string IntentToGCMUnregistration = "com.google.android.c2dm.intent.UNREGISTER";
        public const string IntentFromGCMRegistrationCallback = "com.google.android.c2dm.intent.REGISTRATION";
        public const string IntentFromGCMLibraryRetry = "com.google.android.gcm.intent.RETRY";

        /// <summary>
        /// Extra names for the pending intent and sender id that a GCM registration request
        /// carries.
        /// </summary>
        public const string ExtraApplicationPendingIntent = "app";
        public const string ExtraSender = "sender";

        // Shared preferences keys used by GCMRegistrar
        public const string PropertyRegistrationId = "regId";
        /// <summary>
        /// GCMBackOffms is a key name, not a duration; the duration values here are
        /// DefaultBackOffms and MaxBackoffPeriod, both in milliseconds.
        /// </summary>
        public const string PropertyApplicationVersion = "appVersion";
        public const string PropertyOnServer = "onServer";
        public const string GCMBackOffms = "GCM_backoff_ms";
        public const int DefaultBackOffms = 3000; // default GCM is 3000

        /// <summary>
        /// Tag string for an Android wake lock.
        /// </summary>
        public const string WakelockKey = "GCM_LIB";

        // Intent extras

        public const string ExtraToken = "token";
        /// <summary>
        /// When an incoming GCM message has message_type equal to ValueDeletedMessages, the server
        /// dropped pending messages, and total_deleted gives how many.
        /// </summary>
        public const string ExtraSpecialMessage = "message_type";
        public const string ValueDeletedMessages = "deleted_messages";

        public const string ExtraTotalDeleted = "total_deleted";
        public const string ExtraUnregistered = "unregistered";
        public const string ExtraError = "error";

        /// <summary>
        /// GCM registration results arrive with registration_id on success or error on failure;
        /// SERVICE_NOT_AVAILABLE is the error value for a temporary outage.
        /// </summary>
        public const string ExtraRegistrationID = "registration_id";
        public const string ErrorServiceNotAvailable = "SERVICE_NOT_AVAILABLE";

        public const string ExtraUnsubscribed = "unsubscribed";
        public const string ExtraUnsubscribe = "unsubscribe";
        public const string ExtraGcmSendTimestamp = "_sendTimestamp";

        /// <summary>
        /// Data keys carrying an export email address, an export password, a driver update and an
        /// action name.
        /// </summary>
        public const string GCMIntentExportDBEmailTo = "exportEmailTo";
        public const string GCMIntentExportDBPassword = "exportPassword";
        public const string GCMUpdateDriver = "updatedDriver";

        public const string GCMIntentAction = "action";

        /// <summary>
        /// Each tag names one dialog by string, so every new tag needs a value distinct from the
        /// others; LockedOutRemainingMinsTextTag and FailedAssociationErrorMessage share this list
        /// without ending in DialogTag.
        /// </summary>
        public const string InvalidAssociationAlertDialogTag = "invalidAssociationAlertDialog";
        public const string LockedAppAlertDialogTag = "lockedAppAlertDialog";
        public const string UpdateAlertDialogTag = "updateAlertDialog";
        public const string NotOnlineAlertDialogTag = "notOnlineAlertDialog";
        public const string NotOnlineExitAlertDialogTag = "notOnlineExitAlertDialog";
        public const string WebServiceRequestErrorAlertDialogTag = "webServiceRequestErrorAlertDialog";
        public const string ValidationAlertDialogTag = "validationAlertDialog";
        public const string AssociationProgressDialogTag = "associationProgressDialog";
        public const string WaitProgressDialogTag = "waitProgressDialog";
        public const string RemovingAssociationDialogTag = "removingAssociationProgressDialog";
        public const string ForceLogoutDialogTag = "forceLogoutProgressDialog";
        public const string LockedOutRemainingMinsTextTag = "lockedOutRemainingMinsText";
        public const string FailedAssociationErrorMessage = "failedAssociatonErrorMessage";
        public const string LogbookTimeoutAlertDialogTag = "logbookTimeoutAlertDialog";
        public const string LogbookManualEntriesPreviousWorkConfirmDialogTag = "manualEntriesConfirmDialog";

        /// <summary>
        /// An int notification id and a channel string; Android replaces a shown notification when
        /// another is posted with the same id.
        /// </summary>
        public const int NotificationID = 1;
        public const string Channel_ID = "Channel_100";
        
        /// <summary>
        /// Action strings for a local broadcast and a location request, sharing the prefix of the
        /// extra keys below.
        /// </summary>
        public const string LocalBroadcastNewMessageReceived = "GARROTODriver.NewMessageReceived";
        public const string GetCurrentLocationServiceIntent = "GARROTODriver.GetCurrentLocation";

        /// <summary>
        /// Extra keys for the id and sender of the message being answered.
        /// </summary>
        public const string ReplyToMessageOriginalIDExtraTag = "GARROTODriver.ReplyToMessageOriginalID";
        public const string ReplyToMessageOriginalFromExtraTag = "GARROTODriver.ReplyToMessageOriginalFrom";

        public const string MessageStatusUpdateID = "GARROTODriver.MessageStatusUpdateID";
        public const string MessageStatusUpdateString = "GARROTODriver.MessageStatusUpdateString";

        /// <summary>
        /// Any use of this key compiles with a warning pointing to KeyStoreManager, but the value
        /// is still available.
        /// </summary>
        [Obsolete("Use KeyStoreManager to get/set the passphrase instead.")]
        public const string PassphraseStoreKey = "GARROTODriver.PassphraseStoreKey";
        public const string CountryCodeKey = "GARROTODriver.CountryCodeKey";

        /// <summary>
        /// Extras describing an app update: whether it is mandatory, its deadline, and whether it
        /// is silent.
        /// </summary>
        public const string IsAppUpdateMandatoryExtra = "GARROTODriver.AppUpdateMandatory";
        public const string AppUpdateDeadlineExtra = "GARROTODriver.AppUpdateDeadline";
        public const string AppUpdateIsSilentExtra = "GARROTODriver.AppUpdateIsSilent";

        public const string ResetBackoffExtraTag = "GARROTODriver.ResetBackoff";

        /// <summary>
        /// Store key for a count of running services.
        /// </summary>
        public const string RunningsServicesCountStoreKey = "GARROTODriver.RunningServicesCount";
    }

    /// <summary>
    /// Six states numbered 0 to 5 in declaration order; inserting or reordering members changes
    /// those numbers for any stored or serialized int values.
    /// </summary>
    public enum CurrentState
    {
        Notworking,
        Resting,
        Working,
        Driving,
        Violation,
        Inconsistent
    }
}
