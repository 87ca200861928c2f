/*
 * Lists the calls made to the depot server. Three result shapes are used: WebServiceResultModel
 * for a bare status, WebServiceResultDataModel for a single value in Data, and
 * WebServiceResultDataSetModel for a list in DataSet. The list form also carries the inner
 * WebServiceResult and, for the sync calls, FailedIds. Only RefreshActivation is asynchronous.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.Core.Shared.Http;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.NZ.Managers.Interfaces
{
    /// <summary>
    /// The depot server's calls; each returns a result model rather than throwing.
    /// </summary>
    public interface IWebServiceManager
    {
        Task<WebServiceResultDataModel<DeviceActivationModel>> RefreshActivation();

        WebServiceResultDataSetModel<MessageModel> GetMessagesByQueryString(string query);

        WebServiceResultDataSetModel<SendMessageResultModel> SendAllMessages(List<MessageModel> messagesToSend);

        WebServiceResultDataSetModel<MessageModel> UpdateMessagesRemoteStatus(List<MessageModel> messagesForUpdate);

        WebServiceResultModel UpdateNotificationID(string notificationId);

        WebServiceResultDataModel<LogbookPeriod> GetActiveRemoteLogbookPeriodByDriverAndDate(long driverId);

        /// <summary>
        /// With no start date given, the server picks the period; LogbookSyncManager passes the
        /// local period's start date.
        /// </summary>
        WebServiceResultDataModel<LogbookPeriod> GetRemoteLogbookPeriodByDriverAndDate(long driverId, DateTime? periodStartDate = null);

        WebServiceResultDataSetModel<LogbookEntry> GetLogbookEntriesForPeriod(LogbookPeriod period);

        WebServiceResultDataSetModel<LogbookEntry> GetLogbookViolationsForPeriod(LogbookPeriod period);

        WebServiceResultDataModel<LogbookSessionInfo> CheckLogbookDriverLogin(long driverId);

        WebServiceResultDataModel<DateTime> GetServerTime();

        WebServiceResultModel SendLogbookSnapshotRequest(string orgCommonId, long driverId, string requestedBy, string email, string snapshotId, DateTime snapshotTime);

        WebServiceResultDataSetModel<LogbookPeriod> SyncLogbookPeriods(List<LogbookPeriod> periodsToSend);

        /// <summary>
        /// Entries and violations are sent within the period they belong to. The ids in FailedIds
        /// are the ones the depot refused.
        /// </summary>
        WebServiceResultDataSetModel<LogbookEntry> SyncLogbookEntries(LogbookPeriod period, List<LogbookEntry> entriesToSend);

        WebServiceResultDataSetModel<LogbookViolation> SyncLogbookViolations(LogbookPeriod period, List<LogbookViolation> entriesToSend);

        /// <summary>
        /// LogbookSyncManager passes Initial for a snapshot never sent and UPDATED for one whose
        /// earlier send failed.
        /// </summary>
        WebServiceResultModel SyncLogbookSnapshot(LogbookSnapshotModel snapshot, List<LogbookSnapshotActivityModel> entriesToSend, SyncType syncType);

        WebServiceResultModel SyncInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems);

        /// <summary>
        /// The database goes as raw bytes; dbIdentifier is optional.
        /// </summary>
        WebServiceResultModel ExportDatabase(string recipientEmail, byte[] exportedDatabase, string dbIdentifier = null);
    }
}
