using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using System.Collections.Generic;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Driver messaging: local storage plus sending to and fetching from the web service. Local and
    /// remote ids are different keys, and the status update methods use the remote id.
    /// </summary>
    public interface IMessageManager
    {
        /// <summary>
        /// returns all the messages locally saved 
        /// </summary>
        IList<MessageModel> GetAllLocalMessages();

        /// <summary>
        /// Gets the local message with the given id
        /// </summary>
        IMessageModel GetLocalMessage(int id);

        /// <summary>
        /// Create a new messages with the device information
        /// </summary>
        void CreateNewMessage(string text, int originalID, string originalFromAlias);

        /// <summary>
        /// Sends all the locally saved messages which status is other than sent
        /// </summary>
        /// <returns>Success status of the process</returns>
        Http.WebServiceResultModel SendAllMessages();

        /// <summary>
        /// returns the messages which is not received remotely via the endpoint
        /// </summary>
        Http.WebServiceResultDataSetModel<MessageModel> GetMessagesNotReceived();

        /// <summary>
        /// Update the remote message status using the endpoint
        /// </summary>
        /// <param name="remoteMessageId"> remote message id</param>
        /// <param name="status">new status</param>
        /// <returns>Success status of the update operation</returns>
        Http.WebServiceResultModel UpdateMessageStatus(int remoteMessageId, string status);

        /// <summary>
        /// updatas the local message status 
        /// </summary>
        void UpdateMessageLocalStatus(int remoteMessageId, string status);

        /// <summary>
        /// Updates the retries count to five for the given message list
        /// </summary>
        void UpdateMessageRetriesToMaximum(List<MessageModel> messages);

        /// <summary>
        /// Gets all the messages we have received over the history period for the driver from the web service which are not saved locally.
        /// </summary>
        WebServiceResultModel GetAllRemoteMessagesForDaysOfHistory();

        /// <summary>
        /// Counts the total number of messages in the local database.
        /// </summary>
        /// <returns>The total number of messages in the database.</returns>
        int CountMessages();

        /// <summary>
        /// Saves a list of messages into the local database.
        /// </summary>
        /// <param name="messages">The list of messages to save into the database.</param>
        void SaveListOfMessages(List<MessageModel> messages);

        /// <summary>
        /// Counts the total number of messages in the database with the given message status.
        /// </summary>
        /// <param name="status">The message status to count.</param>
        /// <returns>The number of messages in the database that match the given message status.</returns>
        int CountMessagesWithStatus(MessageStatus status);

        /// <summary>
        /// Will remove all the messages that are greater then the set number of historical days from the database.
        /// </summary>
        void RemoveOldMessagesOverDaysOfHistory();
    }
}
