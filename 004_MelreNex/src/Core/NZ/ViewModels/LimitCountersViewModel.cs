/*
 * Holds countdown values for the driving window, driving time and duty period, which are set from
 * outside this class. Each time-left setter also raises change notification for its percent
 * property. That percent is computed on read against a maximum from the rule manager's current
 * rule. The manager is either passed in or resolved from the Mvx container.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.ViewModels;

namespace MelreNex.Core.NZ.ViewModels
{
    public class LimitCountersViewModel : MvxViewModel
    {
        /// <summary>
        /// CurrentRule is read on every percent get, so a changed rule shows only after a setter
        /// raises notification again.
        /// </summary>
        private readonly ILogbookRuleManager _logbookRuleManager;

        private double _drivingWindowTimeLeft;
        private double _drivingDuration;
        private double _drivingTimeLeft;
        private double _dutyPeriodDuration;
        private double _dutyPeriodTimeLeft;

        public LimitCountersViewModel(ILogbookRuleManager logbookRuleManager)
        {
            this._logbookRuleManager = logbookRuleManager;
        }

        /// <summary>
        /// Relies on ILogbookRuleManager being registered with Mvx before this view model is
        /// constructed.
        /// </summary>
        public LimitCountersViewModel() 
        {
            this._logbookRuleManager = Mvx.Resolve<ILogbookRuleManager>();
        }

        public double DrivingWindowTimeLeft
        {
            get { return _drivingWindowTimeLeft; }
            set
            {
                _drivingWindowTimeLeft = value;
                RaisePropertyChanged(() => DrivingWindowTimeLeft);
                // The percent getter depends on this value, so raising it here makes bindings
                // re-read the percent.
                RaisePropertyChanged(() => DrivingWindowLeftPercent);
            }
        }

        public double DrivingWindowLeftPercent
        {
            get
            {
                var percentovertimecheck = ((_logbookRuleManager.CurrentRule.MaxWorkDayDuration - DrivingWindowTimeLeft) / _logbookRuleManager.CurrentRule.MaxWorkDayDuration)*100;
                // Returns the remaining share of the maximum: with a maximum of 300 and 75 left,
                // the ratio is 75, which gives 25. Time left above the maximum is not clamped, so
                // 360 left gives 120. Zero or negative time left skips the conversion and yields
                // 0.
                return (DrivingWindowTimeLeft <= 0) ? 0 : (100 - Convert.ToInt16(percentovertimecheck));
            }
        }

        public double DrivingDuration
        {
            get { return _drivingDuration; }
            set
            {
                _drivingDuration = value;
                RaisePropertyChanged(() => DrivingDuration);
            }
        }

        public double DrivingTimeLeft
        {
            get { return _drivingTimeLeft; }
            set
            {
                _drivingTimeLeft = value;
                RaisePropertyChanged(() => DrivingTimeLeft);
                RaisePropertyChanged(() => DrivingTimeLeftPercent);
            }
        }

        public double DrivingTimeLeftPercent
        {
            get
            {
                double percentovertimecheck= ((_logbookRuleManager.CurrentRule.MaxDrivingDuration - DrivingTimeLeft) / _logbookRuleManager.CurrentRule.MaxDrivingDuration)*100;
                // Convert.ToInt16 rounds halves to even, so a ratio of 12.5 becomes 12 and the
                // result is 88.
                return (DrivingTimeLeft <= 0) ? 0 : (100 - Convert.ToInt16(percentovertimecheck));
            }
        }

        public double DutyPeriodDuration
        {
            get { return _dutyPeriodDuration; }
            set
            {
                _dutyPeriodDuration = value;
                RaisePropertyChanged(() => DutyPeriodDuration);
            }
        }

        public double DutyPeriodTimeLeft
        {
            get { return _dutyPeriodTimeLeft; }
            set
            {
                _dutyPeriodTimeLeft = value;
                RaisePropertyChanged(() => DutyPeriodTimeLeft);
                RaisePropertyChanged(() => DutyPeriodTimeLeftPercent);
            }
        }

        public double DutyPeriodTimeLeftPercent
        {
            get
            {
                var percentovertimecheck= ((_logbookRuleManager.CurrentRule.MaxWorkPeriodDuration - DutyPeriodTimeLeft) / _logbookRuleManager.CurrentRule.MaxWorkPeriodDuration)*100;
                // A zero maximum with positive time left makes the ratio infinite, and
                // Convert.ToInt16 throws OverflowException on it.
                return (DutyPeriodTimeLeft <= 0) ? 0 : (100 - Convert.ToInt16(percentovertimecheck));
            }
        }
    }
}
