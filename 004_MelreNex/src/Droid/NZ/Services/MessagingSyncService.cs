/*
 * Runs message sync work for one intent on a background thread, and only when the device has an
 * active association. The intent's action chooses whether to fetch all remote messages, fetch
 * unreceived ones, send pending ones or update message status. Local "in progress" and "done"
 * broadcasts surround the work. After a step, the service may rebuild its single new-message
 * notification and raise the static OnMessageListChanged event. The base class's
 * InitializeNewService, HandleWebServiceResponse and FinializeService frame each run, in that
 * order.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using System;
using System.Threading;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Activities;
using Driver.Core;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Service to sync all pending messages
    /// </summary>
    [Service(Exported = false)]
    public class MessagingSyncService : BaseApplicationSyncService
    {
        /// <summary>
        /// Both fields are resolved on every start command and read from the worker thread.
        /// </summary>
        private ILogger _logger;
        private IDeviceModel _deviceModel;

        /// <summary>
        /// Broadcast actions sent before and after each sync run, limited to this app's package.
        /// </summary>
        public const string MESSAGING_SYNC_INPROGRESS = "MessagingSyncInProgress";
        public const string MESSAGING_SYNC_DONE = "MessagingSyncDone";

        /// <summary>
        /// On Message List Changed Event Handler
        /// </summary>
        public static event EventHandler<OnMessageListChangedEventArgs> OnMessageListChanged;

        /// <summary>
        /// Returns at once while the thread does the work. RedeliverIntent asks Android to restart
        /// the service with the same intent if the process dies before the service is done with it.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();
            
            var th = new Thread(() =>
            {
                InitializeNewService(intent);

                var broadIntent = new Intent(MESSAGING_SYNC_INPROGRESS);
                broadIntent.SetPackage(PackageName);
                // This is sent before the try block, so listeners see "in progress" even when the
                // sync later fails or is skipped.
                LocalBroadcastManager.GetInstance(Main.Current).SendBroadcast(broadIntent);

                try
                {
                    var messageManager = Mvx.Resolve<IMessageManager>();

                    // With no active association no action runs, but the done broadcast below is
                    // still sent.
                    if (Mvx.Resolve<IAssociationManager>().HasActiveAssociation(_deviceModel.DeviceID))
                    {
                        var newMessagesCount = 0;

                        // An action name missing from MessageAction, or a null action, makes
                        // Enum.Parse throw. The catch logs it and the done broadcast still
                        // follows.
                        var action = (MessageAction)Enum.Parse(typeof(MessageAction), intent.Action);
                        switch (action)
                        {
                            case MessageAction.GetAllRemoteMessagesServiceIntent:
                                HandleWebServiceResponse(messageManager.GetAllRemoteMessagesForDaysOfHistory(), intent, true, "GetAllRemoteMessagesForDaysOfHistory");	//Get all messages from x days ago
                                // Here newMessagesCount equals the unread count passed next, so
                                // both notification arguments are the same number.
                                newMessagesCount = messageManager.CountMessagesWithStatus(MessageStatus.New);

                                CreateNotification(messageManager.CountMessagesWithStatus(MessageStatus.New), newMessagesCount);

                                // This intent carries the UpdateMessageStatus action and goes to
                                // HandleWebServiceResponse in place of the incoming one; it is not
                                // started here.
                                var postIntent = new Intent(this, typeof(MessagingSyncService));
                                postIntent.SetAction(MessageAction.UpdateMessageStatusServiceIntent.ToString());
                                postIntent.SetPackage(PackageName);
                                // The -1 matches the fallback used for a missing update id in the
                                // UpdateMessageStatus case.
                                HandleWebServiceResponse(messageManager.UpdateMessageStatus(-1, String.Empty), postIntent, false, "UpdateMessageStatus");

                                ThrowMessageListChangedEvent(true);
                                break;
                            case MessageAction.GetUnreceivedMessagesServiceIntent:
                                var unreceivedModel = messageManager.GetMessagesNotReceived();
                                // newMessagesCount stays 0 when nothing unreceived arrived, which
                                // keeps the notification from going full screen.
                                if (unreceivedModel.DataSet.Count > 0)
                                {
                                    newMessagesCount = unreceivedModel.DataSet.Count;
                                    ThrowMessageListChangedEvent(true);
                                }

                                CreateNotification(messageManager.CountMessagesWithStatus(MessageStatus.New), newMessagesCount);
                                break;
                            case MessageAction.SendAllMessagesServiceIntent:
                                // Raised with true before sending and with false after, so
                                // subscribers hear about the list both before and after the send.
                                ThrowMessageListChangedEvent(true);
                                HandleWebServiceResponse(messageManager.SendAllMessages(), intent, false, "SendAllMessages");
                                ThrowMessageListChangedEvent(false);
                                break;
                            case MessageAction.UpdateMessageStatusServiceIntent:
                                var uniqueId = intent.GetIntExtra("GARROTODriver.MessageStatusUpdateID", -1);
                                var messageGids = intent.GetStringExtra("GARROTODriver.MessageStatusUpdateString");

                                HandleWebServiceResponse(messageManager.UpdateMessageStatus(uniqueId, messageGids), intent, false, "UpdateMessageStatus");
                                // newMessagesCount is still 0 in this case, so a notification
                                // built here never uses the full-screen intent.
                                CreateNotification(messageManager.CountMessagesWithStatus(MessageStatus.New), newMessagesCount);
                                ThrowMessageListChangedEvent(false);
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogMessage($"Messaging Sync Service ({intent.Action}) Error: {ex.Message}", LogLevel.Error, "GARROTODriver.MessagingSyncService");
                    _logger.LogMessage($"Stack Trace: {ex.StackTrace}", LogLevel.Error, "GARROTODriver.MessagingSyncService");
                }
                finally
                {
                    // Placed in finally, so the done broadcast follows every run that reached the
                    // try block, whether it failed or not.
                    var doneIntent = new Intent(MESSAGING_SYNC_DONE);
                    doneIntent.SetPackage(PackageName);
                    LocalBroadcastManager.GetInstance(Main.Current).SendBroadcast(doneIntent);
                }

                // Runs after the finally block, whether or not the sync threw.
                FinializeService(intent);
            });

            th.Start();
            return StartCommandResult.RedeliverIntent;
        }
        
        private void CreateNotificationChannel()
        {
            // NotificationChannels were added in O (26)
            // Check if we are greater than or equal to O
            if ((int) Build.VERSION.SdkInt < 26)
            {
                return;
            }

            // Instantiate the channel with the channel ID and channel name
            // The channel name is visible to the user
            var channel = new NotificationChannel("Channel_100", "GARROTODriver", NotificationImportance.Max)
            {
                Description = "GARROTO Driver app",
                LockscreenVisibility = NotificationVisibility.Public
            };

            // Configure the notification channel
            channel.EnableVibration(true);
            channel.EnableLights(true);
            // Android reads this as alternating wait and vibrate durations in milliseconds,
            // starting with a wait.
            channel.SetVibrationPattern(new long[] { 10, 1000, 200, 500, 300, 1500 });

            // Finally, register the notification channel with the system
            var manager = (NotificationManager)GetSystemService(NotificationService);
            manager.CreateNotificationChannel(channel);
        }

        private NotificationCompat.Builder CreateNotification(Intent defaultIntent, string title, string description)
        {
            // The channel is created before the builder refers to Channel_100, the same id used
            // when it is registered.
            CreateNotificationChannel();
            var notification = new NotificationCompat.Builder(this, "Channel_100");
            var detailIntent = new Intent(this, typeof(Activities.NewMessageReceivedActivity));

            // GetActivities builds a back stack with the last intent on top, so a tap opens
            // NewMessageReceivedActivity with MainActivity behind it. CancelCurrent cancels a
            // matching pending intent before making the new one.
            var intents = new[] { defaultIntent, detailIntent };

            return notification
                .SetAutoCancel(true)
                .SetSmallIcon(Resource.Drawable.icon_notification)
                .SetAutoCancel(true)
                .SetContentTitle(title)
                .SetContentText(description)
                .SetSmallIcon(Resource.Drawable.icon_notification)
                .SetDefaults((int) NotificationDefaults.Vibrate)
                .SetSound(Android.Net.Uri.Parse("android.resource://" + PackageName + "/" + Resource.Raw.new_message))
                .SetContentIntent(PendingIntent.GetActivities(this, 0, intents, PendingIntentFlags.CancelCurrent));
        }

        /// <summary>
        /// Create a notification to show in the top bar
        /// </summary>
        protected void CreateNotification(int numberOfUnreadMessages, int newMessagesCount)
        {
            //Cancel all notifications
            Main.CancelAllNotifications(this);

            // After the cancel, a count of 0 leaves no notification at all, so an old alert
            // disappears once nothing is unread.
            if (numberOfUnreadMessages > 0)
            {
                _logger.LogMessage($"Creating Notification: {numberOfUnreadMessages} Unread, {newMessagesCount} New", LogLevel.Info, "GARROTODriver.MessagingSyncService");

                //check if there are unread messages and create a notification
                var notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                var mainIntent = new Intent(this, typeof(Activities.MainActivity));
                mainIntent.SetFlags(ActivityFlags.NewTask);
                mainIntent.PutExtra("MainRedirectPage", "MelreNex.Droid.NZ.Fragments.MessagingMainScreenFragment");

                //Title and message text
                var title = (numberOfUnreadMessages > 1) ? $"{numberOfUnreadMessages} New Messages" : "New Message";
                // One unread message gives "New Message". Three give "3 New Messages" and a
                // description that names 3.
                var description = (numberOfUnreadMessages > 1) ? $"You have {numberOfUnreadMessages} new messages from the Depot!" : "You have a new message from the Depot!";

                var notificationBuilder = CreateNotification(mainIntent, title, description);

                // Goes full screen only when this run saw new messages and the new-message
                // activity is not already showing. The full-screen intent opens MainActivity
                // alone, not the two-activity stack.
                if (newMessagesCount > 0 && !Main.CurrentActivityIsNewMessage)
                {
                    _logger.LogMessage("Notification Going Full Screen", LogLevel.Warning, "GARROTODriver.MessagingSyncService");
                    notificationBuilder.SetFullScreenIntent(PendingIntent.GetActivity(this, 0, mainIntent, PendingIntentFlags.CancelCurrent), true);
                }

                // The id is fixed, so each new alert replaces the previous one instead of
                // stacking.
                notificationManager.Notify(AndroidConstants.NotificationID, notificationBuilder.Build());
            }
        }

        protected void ThrowMessageListChangedEvent(bool scrollUp)
        {
            // Copying the delegate means the null check and the call use the same subscriber list.
            // Handlers run synchronously on the sync thread, not the UI thread.
            var handler = OnMessageListChanged;
            handler?.Invoke(this, new OnMessageListChangedEventArgs(scrollUp));
        }
    }

    /// <summary>
    /// Carries the ScrollUp flag. This service passes true after fetching messages and before a
    /// send, and false after a send or a status-update intent.
    /// </summary>
    public class OnMessageListChangedEventArgs : EventArgs
    {
        public OnMessageListChangedEventArgs(bool scrollUp)
        {
            ScrollUp = scrollUp;
        }

        public bool ScrollUp { get; set; }
    }
}
