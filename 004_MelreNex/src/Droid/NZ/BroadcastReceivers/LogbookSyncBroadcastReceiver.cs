/*
 * Starts the LogbookSyncService when a sync is asked for, either as a local broadcast or as a
 * LegacyForceStartSyncMessage on the MvvmCross messenger. Init registers one receiver instance
 * with the LocalBroadcastManager and subscribes to the message, keeping both in static fields.
 * Destroy undoes both. Both paths end in SyncToDepot, which turns the option string into a pull,
 * push or pull-then-push action and sends it to the service as the intent action.
 */
using Android.Content;
using Android.Support.V4.Content;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Droid.NZ.Services;

namespace MelreNex.Droid.NZ.BroadcastReceivers
{
    /// <summary>
    /// While a screen holds it (Init to Destroy), a sync asked for by a LegacyForceStartSyncMessage
    /// or by a SYNC_ACTION broadcast (extra SYNC_OPTION) starts the LogbookSyncService.
    /// </summary>
    public class LogbookSyncBroadcastReceiver : BroadcastReceiver
    {
        public const string SYNC_ACTION = "GARROTODriver.LogbookSync";
        public const string SYNC_OPTION = "GARROTODriver.LogbookSyncOption";

        /// <summary>
        /// These are static, so there is at most one registration per process, and Destroy
        /// unregisters the same instance that Init registered.
        /// </summary>
        static LogbookSyncBroadcastReceiver receiver;
        static MvxSubscriptionToken token;

        public static void Init(Context context)
        {
            // A second Init first tears down the earlier receiver and subscription, so one request
            // can't start the service twice.
            if (receiver != null)
                Destroy(context);

            receiver = new LogbookSyncBroadcastReceiver();
            LocalBroadcastManager.GetInstance(context).RegisterReceiver(receiver, new IntentFilter(SYNC_ACTION));
            // The handler keeps the application context rather than the screen's context, so the
            // subscription does not hold on to the screen.
            var appContext = context.ApplicationContext;
            token = Mvx.Resolve<IMvxMessenger>().Subscribe<LegacyForceStartSyncMessage>(message => SyncToDepot(appContext, message.SyncOption));
        }

        public static void Destroy(Context context)
        {
            if (receiver == null)
                return;
            LocalBroadcastManager.GetInstance(context).UnregisterReceiver(receiver);
            // Disposing the token ends the messenger subscription.
            token?.Dispose();
            receiver = null;
            token = null;
        }

        /// <summary>
        /// syncOptionParamPull pulls, syncOptionParamPush pushes, anything else (syncToDepot,
        /// syncOptionParamFull) pulls then pushes.
        /// </summary>
        public static void SyncToDepot(Context context, string syncOption)
        {
            // A broadcast without the SYNC_OPTION extra gives a null option, and a null option
            // also gets pull then push.
            var action = LogbookSyncAction.LogbookSyncPullPush;
            if (syncOption == "syncOptionParamPull")
                action = LogbookSyncAction.LogbookSyncPull;
            else if (syncOption == "syncOptionParamPush")
                action = LogbookSyncAction.LogbookSyncPush;

            var intent = new Intent(context, typeof(LogbookSyncService));
            // The enum name becomes the action string, so the service tells which sync to run by
            // the action, for example "LogbookSyncPull".
            intent.SetAction(action.ToString());
            intent.SetPackage(context.PackageName);
            context.StartService(intent);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            SyncToDepot(context, intent.GetStringExtra(SYNC_OPTION));
        }
    }
}
