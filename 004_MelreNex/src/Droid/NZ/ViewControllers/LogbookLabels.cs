/*
 * Contract that supplies a logbook's display strings: event type labels, notes and messages for
 * rest, breaks, work days and periods, manual entries and violations, and timeline ruler labels.
 */
namespace MelreNex.Droid.NZ.ViewControllers
{
	public interface LogbookLabels
    {
        /// <summary>
        /// The enum and model types use fully qualified names because this file has no using
        /// directives.
        /// </summary>
        string GetEventTypeLabel(MelreNex.Core.Shared.Enums.LogbookEventType eventType);
        string GetNoActiveWorkPeriodMessage();
        string GetRestTimeDurationNote();
        string GetRestTimeDurationMessage();
        string GetRestInsufficientStartWorkNote();
        string GetRestInsufficientStartWorkMessage();
        string GetBreakRequiredNote();
        string GetNewWorkPeriodWithViolationMessage();
        string GetNewWorkDayWithViolationMessage();
        string GetRestTimeInsufficientMessage();
        string GetNewWorkDayMessage();
        string GetNewWorkDayNote();
        string GetRestTimeDurationAndPeriodDateTimeNoteMessage();
        string GetNewWorkDayManualEntriesNote();
        string GetCurrentWorkDayMessage();
        string GetNewWorkPeriodNoteMessage();
        string GetNewWorkPeriodMessage();
        string GetWorkDayLimitExceededMessage();
        string GetValidBreakMessage();
        string GetBreakRequiredMessage();
        string GetFinishWorkMessage();
        string GetRestInsufficientWarningMessage();
        string GetRestInsufficientCreateViolationMessage();
        string GetBreakEnoughForNewPeriodMessage();
        string GetBreakEnoughForNewDayMessage();
        string GetBreakPassedContinuousRestTimeMessage();
        string GetRestSufficientMessage();
        string GetModifiedEndTimeDueToManualRestMessage();
        string GetModifiedStartTimeDueToManualRestMessage();
        string GetManualStartRestMessage();
        string GetManualFinishRestMessage();
        string GetModifyStartTimeManualRestAdviseMessage();
        string GetModifyEndTimeManualRestAdviseMessage();
        string GetRulerNotWorkingLabel();
        string GetRulerRestLabel();
        string GetRulerWorkLabel();
        string GetRulerDriveLabel();
        /// <summary>
        /// Takes another LogbookLabels as an argument, so an implementation can take ruler labels
        /// from a label set other than itself.
        /// </summary>
        string GetRulerLabel(LogbookLabels logbookLabels, MelreNex.Core.Shared.Enums.LogbookEventType eventType);
        string GetFinishWorkSummaryMessage();
        string GetUnderlineNotesText();
        string GetNotesText();
        string GetNotesHintText();
        /// <summary>
        /// dutyPeriodViolation is optional and null when omitted; currentRule lets the text depend
        /// on the rule in force.
        /// </summary>
        string GetViolationTypeText(MelreNex.Core.Shared.Models.LogbookRuleModel currentRule, string violationType, string dutyPeriodViolation = null);
        /// <summary>
        /// Shorter badge form that takes only the violation type.
        /// </summary>
        string GetViolationTypeBadgeText(string violationType);
        string GetDialogHeaderOptionalText();
    }
}
