/*
 * Keeps driver messages in the local database and syncs them with the depot web service. New
 * messages are stored as Unsent. SendAllMessages sends every Unsent or Sent message, counts each
 * attempt, and applies the server's per-message results. Status changes go through a similar batch
 * in UpdateMessageStatus. Server messages are pulled by query and stored only when their depot id
 * is not already known. Local reads are filtered to the current driver unless messaging works per
 * asset. All messages are deleted when the vehicle messaging authorisation changes.
 */
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Utils;


namespace MelreNex.Core.NZ.Managers
{
    public class MessageManager : IMessageManager
    {
        /// <summary>
        /// Static, so the lock in SaveListOfMessages is shared by every instance of this manager.
        /// </summary>
        private static object locker = new object();
        IWebServiceManager _webServiceManager;
        IAssociationManager _associationManager;
        private readonly ILogger _logger;
        private readonly ITimeManager _timeManager;
        private readonly IDriverManager _driverManager;
        private readonly IDatabaseManager _databaseManager;

        MvxSubscriptionToken _authorisationModulesChanged;

        public MessageManager(IWebServiceManager webServiceManager, IAssociationManager assocMan, ILogger logger, ITimeManager timeManager, IDriverManager driverManger, IMvxMessenger messenger, IDatabaseManager databaseManager)
        {
            _webServiceManager = webServiceManager;
            _associationManager = assocMan;
            _logger = logger;
            _timeManager = timeManager;
            _driverManager = driverManger;
            _databaseManager = databaseManager;
            // The token is kept in a field because MvvmCross messenger subscriptions are weak by
            // default and would otherwise be dropped. The handler runs on a thread pool thread.
            _authorisationModulesChanged = messenger.SubscribeOnThreadPoolThread<AuthorisationTokenRefreshed>(ClearMessagesIfModulesHaveChanged);
        }

        public IList<MessageModel> GetAllLocalMessages()
        {
            // In Asset mode every message is visible. Otherwise only messages whose DriverId
            // equals the current driver's DepotId are shown, and when there is no current driver
            // that means messages with a null DriverId.
            var messages = _databaseManager.GetAllItems<MessageModel>()
                .Where(x => _associationManager.MessagingAvailability == MessagingAvailability.Asset || x.DriverId == _driverManager.CurrentDriver?.DepotId)
                .OrderByDescending(i => i.ServerOriginated ? i.SentTimeStamp : i.CreatedTimeStamp);

            return new List<MessageModel>(messages);
        }

        public IMessageModel GetLocalMessage(int id)
        {
            return _databaseManager.GetItem<MessageModel>(id);
        }

        /// <summary>
        /// An originalID of -1 means the message is not a reply. A blank originalFromAlias sends it
        /// to "All". text must not be null, since it is trimmed.
        /// </summary>
        public void CreateNewMessage(string text, int originalID, string originalFromAlias)
        {
            var message = new MessageModel
            {
                CreatedTimeStamp = _timeManager.CurrentDateTimeLocal,
                ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal,
                FromAlias = _associationManager.GetActiveAssociation().VehicleRegistration,
                ToAlias = string.IsNullOrWhiteSpace(originalFromAlias) ? "All" : originalFromAlias,
                ServerOriginated = false,
                Status = MessageStatus.Unsent,
                OriginalMessageID = originalID == -1 ? null : (int?)originalID,
                ExternalReference = null,
                Text = text.Trim(),
                UserCommonID = null,
                Attachment = null,
                DriverId = _driverManager?.CurrentDriver?.DepotId,
                OrganisationCommonID = "80wIKHnqsyZFZuoh"
            };
            // Saved as Unsent with no depot id, so the next SendAllMessages call picks it up.
            _databaseManager.SaveItem(message);
        }

        public WebServiceResultModel SendAllMessages()
        {
            var messagesToBeSent = new List<MessageModel>(_databaseManager.GetMessagesByStatus(MessageStatus.Unsent));
            // Messages already marked Sent are sent again together with the Unsent ones until a
            // send result marks them Received.
            messagesToBeSent.AddRange(new List<MessageModel>(_databaseManager.GetMessagesByStatus(MessageStatus.Sent)));

            var webServiceResult = new WebServiceResultDataSetModel<SendMessageResultModel>();

            if (messagesToBeSent.Count > 0)
            {
                messagesToBeSent = messagesToBeSent.OrderBy(i => i.CreatedTimeStamp).ToList();

                // Each message is marked Sent and its attempt count raised and saved before the
                // web call. This way a crash during the call still leaves the attempt recorded.
                UpdateMessagesForSending(messagesToBeSent);

                webServiceResult = _webServiceManager.SendAllMessages(messagesToBeSent);

                // A connection failure undoes the attempt increment. Any other result, error or
                // not, goes through the per-message response handling.
                if (webServiceResult.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.FailedToConnect)
                {
                    //Since the failure was at updating and not at message creation, we need to decrement the retries
                    UpdateMessagesDecrementAttemptsAtUpdating(messagesToBeSent);
                }
                else
                {
                    UpdateMessagesForSendResponse(webServiceResult.DataSet);
                }
            }
            else
            {
                _logger.LogMessage("No new messages to send.", LogLevel.Info);
                // An empty batch reports success without contacting the server.
                webServiceResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.NoError;
            }
            
            return webServiceResult.WebServiceResult;

        }

        public WebServiceResultModel GetAllRemoteMessagesForDaysOfHistory()
        {
            var remoteMessages = new WebServiceResultDataSetModel<MessageModel>();
            var startDate = _timeManager.CurrentDateTimeLocal.Subtract(System.TimeSpan.FromDays(CoreConstants.DaysOfMessageHistory));
            // The "s" format gives a sortable UTC value such as 2000-01-01T00:00:00, covering
            // DaysOfMessageHistory days back from now.
            remoteMessages = _webServiceManager.GetMessagesByQueryString($"startDate={startDate.ToUniversalTime().ToString("s")}");
            if (remoteMessages.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.NoError)
              SaveListOfMessages(remoteMessages.DataSet);

            return remoteMessages.WebServiceResult;
        }

        public WebServiceResultDataSetModel<MessageModel> GetMessagesNotReceived()
        {
            var remoteMessages = new WebServiceResultDataSetModel<MessageModel>();
            // Asks for messages the depot still holds as SENT. Unlike the history fetch, the full
            // dataset model is returned, not just its status.
            remoteMessages = _webServiceManager.GetMessagesByQueryString($"status={"SENT"}");
            if (remoteMessages.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.NoError)
            {
                SaveListOfMessages(remoteMessages.DataSet);
            }
            else
            {
                _logger.LogMessage("An error occured getting messages from depot", LogLevel.Error);
            }
            return remoteMessages;
        }

        public WebServiceResultModel UpdateMessageStatus(int remoteMessageId, string status)
        {
           
              // Any valid status change is stored and flagged first, so it joins the batch
              // gathered below.
              UpdateMessageLocalStatus(remoteMessageId, status);


            var messagesForStatusUpdate = new List<MessageModel>(_databaseManager.GetMessagesForStatusUpdate());

            var webServiceResult = new WebServiceResultDataSetModel<MessageModel>();

            if (messagesForStatusUpdate.Count > 0)
            {
                UpdateMessagesForUpdateStatus(messagesForStatusUpdate);

                // Same pattern as sending: attempts are raised before the call and lowered again
                // only when the connection fails.
                webServiceResult = _webServiceManager.UpdateMessagesRemoteStatus(messagesForStatusUpdate);

                if (webServiceResult.WebServiceResult.WebServiceResultStatus == WebServiceResultStatus.FailedToConnect)
                {
                    UpdateMessagesDecrementAttemptsAtUpdating(messagesForStatusUpdate);
                }
                else
                {
                    // Clears the flag and attempt count on the models the server returned, not on
                    // the list that was sent.
                    UpdateMessagesForUpdateStatusResponse(webServiceResult.DataSet);
                }
            }
            else
            {
                _logger.LogMessage("No messages to update.", LogLevel.Info);
                webServiceResult.WebServiceResult.WebServiceResultStatus = WebServiceResultStatus.NoError;
            }

            return webServiceResult.WebServiceResult;
        }

        public int CountMessages()
        {
            return _databaseManager.CountItemsInTable<MessageModel>();
        }

        public void SaveListOfMessages(List<MessageModel> messages)
        {
            lock (locker)
            {
                foreach (var message in messages)
                {
                    // Duplicates are recognised by depot id. A message without one is looked up
                    // with 0. Already stored messages are left untouched, so local status changes
                    // are not overwritten.
                    var found = _databaseManager.GetMessageByDepotID<MessageModel>(message.DepotMessageID.GetValueOrDefault());

                    if (found == null)
                    {
                        //Save message from server to local database

                        message.DriverId = _driverManager?.CurrentDriver?.DepotId;
                        _databaseManager.SaveItem(message);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the messages of the given status visible to the current driver or asset.
        /// </summary>
        public int CountMessagesWithStatus(MessageStatus status)
        {
            // Uses the same driver or asset visibility filter as GetAllLocalMessages.
            var messages = new List<MessageModel>(
                _databaseManager.GetMessagesByStatus(status)
                    .Where(x => _associationManager.MessagingAvailability == MessagingAvailability.Asset || x.DriverId == _driverManager.CurrentDriver?.DepotId));

            return messages.Count;
        }

        public void RemoveOldMessagesOverDaysOfHistory()
        {
            var previousMessages = new List<MessageModel>(_databaseManager.GetAllItems<MessageModel>());

            foreach (var message in previousMessages)
            {
                // Age is measured from CreatedTimeStamp. The cutoff is recomputed for each message
                // from the current local time.
                if (message.CreatedTimeStamp < _timeManager.CurrentDateTimeLocal.Subtract(System.TimeSpan.FromDays(CoreConstants.DaysOfMessageHistory)))
                {
                    _logger.LogMessage("Deleting message with ID: " + message.ID, LogLevel.Info);
                    _databaseManager.Delete<MessageModel>(message.ID);
                }
            }
        }

        public void UpdateMessageLocalStatus(int remoteMessageId, string status)
        {
          
            // -1, an empty status or an unknown depot id leave the database unchanged.
            if(remoteMessageId != -1 && !string.IsNullOrEmpty(status))
            { 
                CommonFunctions commonFunc = new CommonFunctions();
                var message = _databaseManager.GetMessageByDepotID<MessageModel>(remoteMessageId);
                if (message == null)
                {
                    return;
                }
                message.Status = commonFunc.ConvertToEnum(status);
                message.ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal;
                // UpdateServerStatus records that the change still has to reach the server.
                // UpdateMessagesForUpdateStatusResponse clears it after a reply.
                message.UpdateServerStatus = true;
                _databaseManager.SaveItem(message);
            }
                  
           
        }

        public void UpdateMessageRetriesToMaximum(List<MessageModel> messages)
        {
            foreach (var message in messages)
            {
                message.ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal;
                // Also refreshes ModifiedTimeStamp, then saves the whole list in one call.
                message.AttemptsAtUpdatingServer = 21;
            }

            _databaseManager.SaveItems(messages);
        }

        void UpdateMessagesForSending(List<MessageModel> messagesToBeSent)
        {
            foreach (var message in messagesToBeSent)
            {
                message.SentTimeStamp = _timeManager.CurrentDateTimeLocal;
                message.Status = MessageStatus.Sent;
                message.ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal;
                message.AttemptsAtUpdatingServer++;

                _databaseManager.SaveItem(message);
            }
        }

        void UpdateMessagesDecrementAttemptsAtUpdating(List<MessageModel> messagesToUpdate)
        {
            foreach (var message in messagesToUpdate)
            {
                var hasBeenDecremented = false;

                // The count never drops below 1 here. For example, 3 becomes 2 while 1 stays 1.
                // Messages whose count was 0 or 1 are saved unchanged.
                if (message.AttemptsAtUpdatingServer > 1)
                {
                    hasBeenDecremented = true;
                    message.AttemptsAtUpdatingServer--;
                }

                if (hasBeenDecremented)
                {
                    _logger.LogMessage($"Detected a server downtime while sending a new message: Not incrementing the number of attempts at update.", LogLevel.Info);
                }
            }
            _databaseManager.SaveItems(messagesToUpdate);
        }

        void UpdateMessagesForSendResponse(List<SendMessageResultModel> sendResults)
        {
            foreach (var sendResult in sendResults)
            {
                // The result's ID is matched against the local device id. The depot id returned is
                // stored even when the message has not been received yet.
                var localMessage = _databaseManager.GetMessageByLocalDeviceID<MessageModel>(sendResult.ID);
                localMessage.DepotMessageID = sendResult.DepotID;

                // Only locally written messages become Received, which ends their resending by
                // SendAllMessages and resets their attempt count.
                if (sendResult.Status == "RECEIVED" && !localMessage.ServerOriginated)
                {
                    localMessage.Status = MessageStatus.Received;
                    localMessage.ReceivedTimeStamp = _timeManager.CurrentDateTimeLocal;
                    localMessage.ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal;
                    localMessage.AttemptsAtUpdatingServer = 0;
                        _logger.LogMessage(
                            $"Updated local database, message ID: {localMessage.ID} as Received.", LogLevel.Info);
                }

                _databaseManager.SaveItem(localMessage);
            }
        }

        void UpdateMessagesForUpdateStatus(List<MessageModel> messagesToUpdate)
        {
            foreach (var message in messagesToUpdate)
            {
                // Counts a status update attempt. UpdateMessagesDecrementAttemptsAtUpdating undoes
                // it on a connection failure, and a successful reply resets it.
                message.AttemptsAtUpdatingServer++;
                message.ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal;
            }

            _databaseManager.SaveItems(messagesToUpdate);
        }

        void UpdateMessagesForUpdateStatusResponse(List<MessageModel> messagesToUpdate)
        {
            foreach (var message in messagesToUpdate)
            {
                message.UpdateServerStatus = false;
                message.AttemptsAtUpdatingServer = 0;
                message.ModifiedTimeStamp = _timeManager.CurrentDateTimeLocal;
            }

            _databaseManager.SaveItems(messagesToUpdate);
        }

        void ClearMessagesIfModulesHaveChanged(AuthorisationTokenRefreshed obj)
        {
            //assume that we should purge messages if second tier modules have changed
            if (obj.PreviousAuthorisation.IsVehicleMessaging != obj.NewAuthorisation.IsVehicleMessaging)
            {
                _databaseManager.DeleteAllRows<MessageModel>();
            }
        }
    }
}
