/*
 * Presents the logbook's current work-time rule as label and description pairs, with one formatted
 * duration per limit. Every value is read from ILogbookRuleManager at the moment it is bound, so
 * each property shows the rule current at that read. Saving is handled by a
 * ManageLogbookRulesScreenViewModel that is built with this screen. Cancelling closes this screen.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.NZ.ViewModels;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Interfaces;

namespace MelreNex.Core.NZ
{
    /// <summary>
    /// Shows the current work-time rule, one row per limit, and lets the duty period be changed
    /// where the rule allows it.
    /// </summary>
    public class LogbookRulesScreenViewModel : MvxViewModel
    {
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly ICommonFunctions _commonFunctions;

        public LogbookRulesScreenViewModel(ILogbookRuleManager logbookRuleManager, ICommonFunctions commonFunctions)
        {
            _logbookRuleManager = logbookRuleManager;
            _commonFunctions = commonFunctions;
            // The child view model is built through the IoC container so that its own dependencies
            // are injected. SaveButton below hands its command straight through from it.
            ManageLogbookRulesScreenViewModel = Mvx.IocConstruct<ManageLogbookRulesScreenViewModel>();
        }

        public ManageLogbookRulesScreenViewModel ManageLogbookRulesScreenViewModel { get; }

        /// <summary>
        /// When the manager has no current rule, a default-constructed model is used, so the rows
        /// below read its default values and do not fail on null.
        /// </summary>
        private LogbookRuleModel Rule => _logbookRuleManager.CurrentRule ?? new LogbookRuleModel();

        /// <summary>
        /// Rule values are in seconds. Turning them into text is left to
        /// ICommonFunctions.FormatDuration.
        /// </summary>
        private string Duration(double seconds) => _commonFunctions.FormatDuration(seconds);

        public string Title => "Work time rules";
        public string TitleDescription => "The limits your logbook is checked against.";
        public string TitleDescriptionAlignment => "center";
        public string ActionButtonText => "Close";
        /// <summary>
        /// This decides whether the view offers the duty period toggle; the manager makes that
        /// choice.
        /// </summary>
        public bool AllowDutyPeriodToggle => _logbookRuleManager.ShouldAllowDutyPeriodToggle;

        public string CountryLabel => "Country";
        public string CountryLabelDescription => "The country whose rules apply.";
        public string MaxWorkDayDurationLabel => "Work day";
        public string MaxWorkDayDurationLabelDescription => "The most work in a work day.";
        public string MaxWorkPeriodDurationLabel => "Work period";
        public string MaxWorkPeriodDurationLabelDescription => "The most work in a cumulative work period.";
        public string DurationBeforeMinBreakLabel => "Work before a break";
        public string DurationBeforeMinBreakLabelDescription => "The most continuous work before a break.";
        public string MinBreakLabel => "Break";
        public string MinBreakLabelDescription => "The shortest break that counts.";
        public string MinBreakAfterDayLabel => "Rest after a work day";
        public string MinBreakAfterDayLabelDescription => "The continuous rest that ends a work day.";
        public string MinBreakAfterPeriodLabel => "Rest after a work period";
        public string MinBreakAfterPeriodLabelDescription => "The continuous rest that ends a work period.";
        public string SplitSleeperRestLabel => "Split sleeper rest";
        public string SplitSleeperRestDescription => "The rest taken with a sleeper berth period.";

        public string Country => Rule.Country;
        /// <summary>
        /// First to Seventh supply the values for the label pairs above, in the same order: work
        /// day, work period, work before a break, break, rest after a day, rest after a period and
        /// split sleeper rest.
        /// </summary>
        public string First => Duration(Rule.MaxWorkDayDuration);
        public string Second => Duration(Rule.MaxWorkPeriodDuration);
        public string Thrid => Duration(Rule.DurationBeforeMinBreak);
        public string Fourth => Duration(Rule.MinBreak);
        public string Fifth => Duration(Rule.MinBreakAfterDay);
        public string Sixth => Duration(Rule.MinBreakAfterPeriod);
        public string Seventh => Duration(Rule.SplitSleeperBirthRestRequirmenet);

        public IMvxCommand SaveButton => ManageLogbookRulesScreenViewModel.SaveButton;

        /// <summary>
        /// A new command is created on every read. It closes this view model, not the child one.
        /// </summary>
        public IMvxCommand CancelButton => new MvxCommand(() => Close(this));

        public void Destroy()
        {
        }
    }
}
