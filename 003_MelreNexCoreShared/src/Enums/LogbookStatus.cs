/*
 * Send states New 0 to ReceivedByDepot 5, matching InspectionSendingStatus value for value.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum LogbookStatus
    {
        New = 0,
        Updated,
        Sending_New,
        Sending_Updated,
        Received,
        ReceivedByDepot
    }
}
