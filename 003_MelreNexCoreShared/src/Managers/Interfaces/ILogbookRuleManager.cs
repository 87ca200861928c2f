/*
 * Declares the rule side of the logbook: rules looked up by country, optionally by driver licence
 * number, stored locally, counted or all deleted. Settable properties hold the current rule,
 * duty-period prompt and toggle flags and a work-day limit time, and the remaining members test
 * whether a rest starts a new day or period.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    public interface ILogbookRuleManager
    {
        LogbookRuleModel GetLogbookRuleByCountry(CountryCode countryCode);

        /// <summary>
        /// driverLicenseNo is optional and null when omitted.
        /// </summary>
        LogbookRuleModel GetLogbookRuleByCountryAndDriver(CountryCode countryCode, string driverLicenseNo = null);

        LogbookRuleModel CurrentRule
        {
            get;
            set;
        }

        bool ShouldPromptForDutyPeriodChange
        {
            get;
            set;
        }

        IList<LogbookRuleModel> GetAllLocalElogRules();
        bool ShouldAllowDutyPeriodToggle
        {
            get;
            set;
        }

        DateTime WorkDayLimitDueTime
        {
            get;
            set;
        }

        int CountElogRules();

        void DeleteLogbookRulesAll();

        /// <summary>
        /// Shorter of two save overloads; the longer one adds workDays and driveHours and an
        /// optional licence number, and both return an int.
        /// </summary>
        int SaveLogbookEntryRule(string country, double dayHours, double periodHours, double hoursBeforeBreak, double minBreak,
            double minBreakAfterDay, double minBreakAfterPeriod, double sbRequirement, double restRequirement);

        /// <summary>
        /// Takes the rule as an argument, so the check need not use CurrentRule.
        /// </summary>
        bool ShouldAllowDutyPeriodChange(LogbookEntry currentEntry, double restDuration, bool isOffOnly, LogbookRuleModel currentRule);

        int SaveLogbookEntryRule(string country, int workDays, double driveHours, double dayHours, double periodHours,
            double hoursBeforeBreak, double minBreak, double minBreakAfterDay, double minBreakAfterPeriod,
            double sbRequirement, double restRequirement, string driverLicenseNo = null);

        /// <summary>
        /// IsNewPeriod and IsNewDay take the same event type and rest duration, so each can be
        /// asked about one rest.
        /// </summary>
        bool IsNewPeriod(LogbookEventType eventType, double restDuration);
        bool IsNewDay(LogbookEventType eventType, double restDuration);
    }
}
