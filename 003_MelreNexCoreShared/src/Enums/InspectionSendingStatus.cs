/*
 * Send states from New 0 to ReceivedByDepot 5, the same numbers as LogbookStatus.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum InspectionSendingStatus
    {
        New = 0,
        Updated,
        Sending_New,
        Sending_Updated,
        Received,
        ReceivedByDepot
    }
}
