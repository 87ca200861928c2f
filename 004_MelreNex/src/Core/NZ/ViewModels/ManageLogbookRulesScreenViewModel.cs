/*
 * Lets the driver choose between two duty periods, held as a period id, and saves the choice
 * through the US logbook manager. The starting choice comes from the current rule: a MaxPeriodDays
 * of 7 maps to the 60-hour id, and any other value or a missing rule maps to the 70-hour id. The
 * two buttons only change the selection and refresh the bound flags. SaveButton stores the choice
 * and closes. CancelButton puts the rule's own period back and closes.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared.Managers.Interfaces;

namespace MelreNex.Core.NZ.ViewModels
{
    /// <summary>
    /// Chooses the duty period of the current rule: 60 hours in 7 days or 70 hours in 8 days.
    /// </summary>
    public class ManageLogbookRulesScreenViewModel : MvxViewModel
    {
        /// <summary>
        /// These ids are passed unchanged to ToggleDutyPeriod.
        /// </summary>
        private const int SixtyHourPeriodId = 2;
        private const int SeventyHourPeriodId = 1;

        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly ILogbookUsManager _logbookUsManager;
        private int _selectedPeriodId;
        private string _saveFailedWithError;

        public ManageLogbookRulesScreenViewModel(ILogbookRuleManager logbookRuleManager, ILogbookUsManager logbookUsManager)
        {
            _logbookRuleManager = logbookRuleManager;
            _logbookUsManager = logbookUsManager;
            _selectedPeriodId = CurrentPeriodId;
        }

        /// <summary>
        /// Read again on each use; a null rule counts as the 70-hour period.
        /// </summary>
        private int CurrentPeriodId => _logbookRuleManager.CurrentRule?.MaxPeriodDays == 7 ? SixtyHourPeriodId : SeventyHourPeriodId;

        public bool Is60Hour => _selectedPeriodId == SixtyHourPeriodId;

        public bool Is70Hour => _selectedPeriodId == SeventyHourPeriodId;

        public string DutyPeriodLabel => Is60Hour ? "60 hours in 7 days" : "70 hours in 8 days";

        public string SaveFailedWithError
        {
            get { return _saveFailedWithError; }
            set { _saveFailedWithError = value; RaisePropertyChanged(() => SaveFailedWithError); }
        }

        public IMvxCommand Is60HourButton => new MvxCommand(() => Select(SixtyHourPeriodId));

        public IMvxCommand Is70HourButton => new MvxCommand(() => Select(SeventyHourPeriodId));

        /// <summary>
        /// Saves the chosen duty period into the current rule and closes; a failure is shown through
        /// SaveFailedWithError.
        /// </summary>
        public IMvxCommand SaveButton => new MvxCommand(() =>
        {
            try
            {
                // If this throws, the screen stays open with the chosen period and shows the
                // exception message.
                _logbookUsManager.ToggleDutyPeriod(_selectedPeriodId);
                SaveFailedWithError = null;
                Close(this);
            }
            catch (Exception ex)
            {
                SaveFailedWithError = ex.Message;
            }
        });

        /// <summary>
        /// Resets the selection first, so the bound flags show the saved period again.
        /// </summary>
        public IMvxCommand CancelButton => new MvxCommand(() => { Select(CurrentPeriodId); Close(this); });

        /// <summary>
        /// All three derived values depend on the id, so each one is refreshed.
        /// </summary>
        private void Select(int periodId)
        {
            _selectedPeriodId = periodId;
            RaisePropertyChanged(() => Is60Hour);
            RaisePropertyChanged(() => Is70Hour);
            RaisePropertyChanged(() => DutyPeriodLabel);
        }
    }
}
