/*
 * Request codes numbered explicitly from 0 to 45, each member with its own value and no aliases,
 * so every code maps back to exactly one name.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum RequestCode
    {
        /// <summary>
        /// LogbookHome is 0, which is also the value of an unset RequestCode.
        /// </summary>
        LogbookHome = 0,
        StartWork = 1,
        StartRest = 2,
        StopRest = 3,
        StopWork = 4,
        Summary = 5,
        Alert = 6,
        TakeSnapshot = 7,
        AddManualEntry = 8,
        EditEntry = 9,
        AddNote = 10,
        EditNotes = 11,
        ChangeVehicle = 12,
        Login = 13,
        Logout = 14,
        UpdateWorkRules = 15,
        StartDrive = 16,
        StopDrive = 17,
        StopWorkConfirm = 18,
        StopWorkSummary = 19,
        ManualEntryPreviousWork = 20,
        StartManualEntryPreviousWork = 21,
        SnapshotSummary = 22,
        SnapshotEmail = 23,
        DownloadPdfViewer = 24,
        VehicleInspectionForm = 25,
        VehicleInspectionEditNotes = 26,
        AddWorkDayInfo = 27,
        LogbookRulesChanged = 28,
        CertifyEntries = 29,
        PilotFeedback = 30,
        // Request codes with no member above take new numbers.
        AddSnapShotNote = 31,
        BeginOfDayWork = 32,
        DeleteNote = 33,
        EditNote = 34,
        EmailSnapshot = 35,
        EndOfDayWork = 36,
        ForceLogout = 37,
        INSPECTION_FORM_FILLING = 38,
        LogbookSnapshotSummaryScreenActivity = 39,
        ManualFinish = 40,
        ManualFinishPreviousDays = 41,
        Map = 42,
        StopWorkFromLogoutClick = 43,
        ViewNote = 44,
        RETURNED_BACK_FROM_DELETE_CONFIRMATION_VIEW = 45
    }
}
