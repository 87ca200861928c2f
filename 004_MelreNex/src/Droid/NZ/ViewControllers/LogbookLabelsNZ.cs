/*
 * Supplies the text a logbook screen shows on Android. Most methods look up a string resource
 * through the Context passed to the constructor and return it unchanged. Event type names,
 * violation names, violation badges and the dialog header are fixed English strings chosen in code
 * rather than read from resources. Apart from that Context, the class keeps no state, so its
 * methods can be called in any order once it is constructed.
 */
using System;
using Android.Content;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class LogbookLabelsNZ : LogbookLabels
    {
        /// <summary>
        /// Set once by the constructor and read by every resource-backed getter. A null context
        /// only surfaces when one of those getters runs, as a NullReferenceException at the
        /// GetString call.
        /// </summary>
        Context context;

        /// <summary>
        /// Resource lookups follow the language and configuration of the supplied Context, so the
        /// same instance returns text for whatever locale that Context resolves to.
        /// </summary>
        public LogbookLabelsNZ(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Maps each LogbookEventType to a hardcoded English label instead of a resource, so these
        /// labels are not localized. For example, ChangeDutyPeriod returns "Change Duty Period".
        /// </summary>
        public string GetEventTypeLabel(LogbookEventType eventType)
        {
            switch (eventType)
            {
                case LogbookEventType.StartWorkDay:
                    return "Start Work Day";
                case LogbookEventType.StartWork:
                    return "Start Work";
                case LogbookEventType.Work:
                    return "Work";
                case LogbookEventType.Drive:
                    return "Drive";
                case LogbookEventType.StartRest:
                    return "Start Rest";
                case LogbookEventType.Rest:
                    return "Rest";
                case LogbookEventType.FinishWork:
                    return "Finish Work";
                case LogbookEventType.Login:
                    return "Login";
                case LogbookEventType.Logout:
                    return "Logout";
                case LogbookEventType.ChangeVehicle:
                    return "Change Vehicle";
                case LogbookEventType.Snapshot:
                    return "Snapshot";
                case LogbookEventType.SnapshotEmail:
                    return "Snapshot Email";
                case LogbookEventType.Violation:
                    return "Violation";
                case LogbookEventType.ChangeDutyPeriod:
                    return "Change Duty Period";
                // An enum value with no case lands here, including a member added to
                // LogbookEventType later or an undefined cast such as (LogbookEventType)99. That
                // value gives the message "99 is not a recognized LogbookEventType code.", so
                // every label the UI may request needs a case above.
                default:
                    throw new ArgumentException(eventType + " is not a recognized LogbookEventType code.");
            }
        }

        /// <summary>
        /// The resource-backed getters from here on differ only in the resource id they read. Each
        /// returns exactly the stored string, with no formatting arguments applied.
        /// </summary>
        public string GetNoActiveWorkPeriodMessage()
        {
            return context.GetString(Resource.String.logbook_nz_error_no_active_work_period);
        }

        public string GetRestTimeDurationNote()
        {
            return context.GetString(Resource.String.logbook_nz_rest_duration_time_note);
        }

        public string GetRestTimeDurationMessage()
        {
            return context.GetString(Resource.String.logbook_nz_rest_duration_time_message);
        }

        public string GetRestTimeDurationAndPeriodDateTimeNoteMessage()
        {
            return context.GetString(Resource.String.logbook_nz_rest_duration_time_note_message);
        }

        public string GetRestInsufficientStartWorkNote()
        {
            return context.GetString(Resource.String.logbook_nz_rest_insufficient_start_work_time_note);
        }

        public string GetRestInsufficientStartWorkMessage()
        {
            return context.GetString(Resource.String.logbook_nz_rest_insufficient_start_work_time_message);
        }

        public string GetBreakRequiredNote()
        {
            return context.GetString(Resource.String.logbook_nz_break_required_note);
        }

        public string GetBreakRequiredMessage()
        {
            return context.GetString(Resource.String.logbook_nz_break_required_message);
        }

        /// <summary>
        /// The new modifier hides rather than overrides. If a base class declares a member with
        /// this name, a call made through a reference of that base type does not reach this
        /// version.
        /// </summary>
        public new string GetNewWorkPeriodWithViolationMessage()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_period_with_violation_message);
        }

        /// <summary>
        /// Hides in the same way as GetNewWorkPeriodWithViolationMessage, so the static type of the
        /// caller's reference decides which text it gets.
        /// </summary>
        public new string GetNewWorkDayWithViolationMessage()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_day_with_violation_message);
        }

        /// <summary>
        /// Reads a key without the nz segment, unlike the neighbouring getters in this class.
        /// </summary>
        public string GetRestTimeInsufficientMessage()
        {
            return context.GetString(Resource.String.logbook_rest_time_insufficient_message);
        }

        // Confirmation start day/period
        public string GetNewWorkDayMessage()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_day_message);
        }

        public string GetNewWorkDayNote()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_day_note);
        }

        public string GetNewWorkDayManualEntriesNote()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_day_manual_entries_note);
        }

        public string GetCurrentWorkDayMessage()
        {
            return context.GetString(Resource.String.logbook_nz_current_work_day_message);
        }

        public string GetNewWorkPeriodNoteMessage()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_period_note_message);
        }

        public string GetNewWorkPeriodMessage()
        {
            return context.GetString(Resource.String.logbook_nz_new_work_period_message);
        }

        public string GetWorkDayLimitExceededMessage()
        {
            return context.GetString(Resource.String.logbook_nz_work_day_limit_exceeded_message);
        }

        public string GetValidBreakMessage()
        {
            return context.GetString(Resource.String.logbook_nz_valid_break_message);
        }

        public string GetFinishWorkMessage()
        {
            return context.GetString(Resource.String.logbook_nz_finish_work_message);
        }

        public string GetRestInsufficientWarningMessage()
        {
            // The Warning getter reads the _note resource and the CreateViolation getter below
            // reads the _message resource for the same insufficient-rest case.
            return context.GetString(Resource.String.logbook_nz_rest_insufficient_note);
        }

        public string GetRestInsufficientCreateViolationMessage()
        {
            return context.GetString(Resource.String.logbook_nz_rest_insufficient_message);
        }

        public string GetBreakEnoughForNewPeriodMessage()
        {
            return context.GetString(Resource.String.logbook_nz_break_sufficient_for_new_work_period_message);
        }

        public string GetBreakEnoughForNewDayMessage()
        {
            return context.GetString(Resource.String.logbook_nz_break_sufficient_for_new_day_message);
        }

        public string GetBreakPassedContinuousRestTimeMessage()
        {
            return context.GetString(Resource.String.logbook_nz_break_passed_continuous_rest_time_message);
        }

        public string GetRestSufficientMessage()
        {
            return context.GetString(Resource.String.logbook_nz_rest_sufficient_message);
        }

        public string GetModifiedEndTimeDueToManualRestMessage()
        {
            return context.GetString(Resource.String.logbook_nz_modify_end_time_manual_rest_message);
        }

        public string GetModifiedStartTimeDueToManualRestMessage()
        {
            return context.GetString(Resource.String.logbook_nz_modify_start_time_manual_rest_message);
        }

        public string GetManualStartRestMessage()
        {
            return context.GetString(Resource.String.logbook_nz_manual_start_rest_message);
        }

        public string GetManualFinishRestMessage()
        {
            return context.GetString(Resource.String.logbook_nz_manual_finish_rest_message);
        }

        public string GetModifyStartTimeManualRestAdviseMessage()
        {
            return context.GetString(Resource.String.logbook_nz_modify_start_time_manual_rest_message_advise);
        }

        public string GetModifyEndTimeManualRestAdviseMessage()
        {
            // The id must match the generated resource name character for character, including the
            // "moddify" spelling. Renaming the string resource without renaming this reference
            // breaks the build.
            return context.GetString(Resource.String.logbook_nz_moddify_end_time_manual_rest_message_advise);
        }

        /// <summary>
        /// The four ruler getters read ruler_user_label keys, with neither the logbook nor the nz
        /// prefix.
        /// </summary>
        public string GetRulerNotWorkingLabel()
        {
            return context.GetString(Resource.String.ruler_user_label_not_working);
        }

        public string GetRulerRestLabel()
        {
            return context.GetString(Resource.String.ruler_user_label_rest);
        }

        public string GetRulerWorkLabel()
        {
            return context.GetString(Resource.String.ruler_user_label_work);
        }

        public string GetRulerDriveLabel()
        {
            return context.GetString(Resource.String.ruler_user_label_drive);
        }

        public string GetRulerLabel(LogbookLabels logbookLabels, LogbookEventType eventType)
        {
            return string.Empty;
        }

        public string GetFinishWorkSummaryMessage()
        {
            return context.GetString(Resource.String.logbook_nz_finish_work_summary_message);
        }

        public string GetUnderlineNotesText()
        { 
            return context.GetString(Resource.String.logbook_nz_underline_notes);
        }

        public string GetNotesText()
        {
            return context.GetString(Resource.String.logbook_nz_notes_text);
        }

        public string GetNotesHintText()
        {
            return context.GetString(Resource.String.logbook_nz_notes_hint_text);
        }

        /// <summary>
        /// Matches violation codes exactly and case-sensitively. "INSUFFICIENT_BREAK" yields
        /// "Insufficient Rest", while "overwork" or a null code matches no case and returns an
        /// empty string.
        /// </summary>
        public string GetViolationTypeText(LogbookRuleModel currentRule, string violationType, string dutyPeriodViolation = null)
        {
            switch (violationType)
            {
                case "OVERWORK":
                    return "Overwork Violation";
                case "INSUFFICIENT_BREAK":
                    return "Insufficient Rest";
                case "INSUFFICIENT_CONTINUOUS_REST":
                    return "Insufficient Continuous Rest";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The embedded \n splits each badge over two lines. INSUFFICIENT_BREAK has no case here,
        /// so it gets an empty badge even though GetViolationTypeText names it.
        /// </summary>
        public string GetViolationTypeBadgeText(string violationType)
        {
            switch (violationType)
            {
                case "OVERWORK":
                    return "OVERWORK\nVIOLATION";
                case "INSUFFICIENT_CONTINUOUS_REST":
                    return "INSUFFICIENT\nCONTINUOUS REST";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Always returns the literal "Confirmation", not a resource, so this header stays in
        /// English whatever the device locale.
        /// </summary>
        public string GetDialogHeaderOptionalText()
        {
            return "Confirmation";
        }
    }
}
