/*
 * Groups logbook event types into work, rest and finish-work sets, and gives each type a sort
 * weight. IsState combines IsWork, IsRest and the FinishWork check; IsRestOrFinishWork combines
 * IsRest and IsFinishWork. The two weight tables keep the same order, with the US table at ten
 * times the NZ numbers, and GetViolationOrderHint refines the weight of Violation events by a
 * violation-type string. Aliases share values, so each alias gets the answer of the member it
 * equals.
 */
using MelreNex.Core.Shared.Base;

namespace MelreNex.Core.Shared.Enums
{
    public static class LogbookEventTypeExtensions
    {
        /// <summary>
        /// True for exactly six values: StartWork, Work, Drive, Rest, StartRest and FinishWork;
        /// Login or Violation, for example, give false.
        /// </summary>
        public static bool IsState(this LogbookEventType eventType)
        {
            return eventType.IsWork() ||
                eventType.IsRest() ||
                eventType == LogbookEventType.FinishWork;
        }

        public static bool IsWork(this LogbookEventType eventType)
        {
            return eventType == LogbookEventType.StartWork ||
                eventType == LogbookEventType.Work ||
                eventType == LogbookEventType.Drive;
        }

        public static bool IsRest(this LogbookEventType eventType)
        {
            return eventType == LogbookEventType.Rest ||
                eventType == LogbookEventType.StartRest;
        }

        public static bool IsFinishWork(this LogbookEventType eventType)
        {
            return eventType == LogbookEventType.FinishWork;
        }

        public static bool IsRestOrFinishWork(this LogbookEventType eventType)
        {
            return eventType.IsRest() ||
                eventType.IsFinishWork();
        }

        /// <summary>
        /// countryCode is not read, so every country, EU included, gets the NZ weights.
        /// </summary>
        public static int GetEventOrderHint(this LogbookEventType eventType, CountryCode countryCode)
        {
            return eventType.GetEventOrderHintNz();
        }

        /// <summary>
        /// Same order as the NZ table with every listed weight multiplied by 10 (Drive 70 becomes
        /// 700); the default stays 1, so unlisted types still sort first.
        /// </summary>
        public static int GetEventOrderHintUs(this LogbookEventType eventType)
        {
            switch(eventType)
            {
                case LogbookEventType.Violation:
                    return 850;
                case LogbookEventType.Login:
                    return 100;
                case LogbookEventType.FinishWork:
                    return 200;
                case LogbookEventType.Logout:
                    return 300;
                case LogbookEventType.StartWorkDay:
                    return 400;
                case LogbookEventType.StartWork:
                    return 500;
                case LogbookEventType.Work:
                    return 600;
                case LogbookEventType.ChangeVehicle:
                    return 650;
                // ChangeVehicle and ChangeDutyPeriod tie at 650, so their relative order depends
                // on the sort itself.
                case LogbookEventType.ChangeDutyPeriod:
                    return 650;
                case LogbookEventType.Drive:
                    return 700;
                case LogbookEventType.Rest:
                    return 800;
                case LogbookEventType.StartRest:
                    return 900;
                case LogbookEventType.Snapshot:
                    return 1100;
                case LogbookEventType.SnapshotEmail:
                    return 1200;
                case LogbookEventType.Certified:
                    return 1300;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Ascending weights: Login 10, FinishWork 20, Logout 30, StartWorkDay 40, StartWork 50,
        /// Work 60, ChangeVehicle and ChangeDutyPeriod 65, Drive 70, Rest 80, Violation 85,
        /// StartRest 90, then Snapshot 110, SnapshotEmail 120 and Certified 130.
        /// </summary>
        public static int GetEventOrderHintNz(this LogbookEventType eventType)
        {
            switch (eventType)
            {
                case LogbookEventType.Violation:
                    return 85;
                case LogbookEventType.Login:
                    return 10;
                case LogbookEventType.FinishWork:
                    return 20;
                case LogbookEventType.Logout:
                    return 30;
                case LogbookEventType.StartWorkDay:
                    return 40;
                case LogbookEventType.StartWork:
                    return 50;
                case LogbookEventType.Work:
                    return 60;
                case LogbookEventType.ChangeVehicle:
                    return 65;
                case LogbookEventType.ChangeDutyPeriod:
                    return 65;
                case LogbookEventType.Drive:
                    return 70;
                case LogbookEventType.Rest:
                    return 80;
                case LogbookEventType.StartRest:
                    return 90;
                case LogbookEventType.Snapshot:
                    return 110;
                case LogbookEventType.SnapshotEmail:
                    return 120;
                case LogbookEventType.Certified:
                    return 130;
                // Unlisted types such as Tag or Ferry get 1, below Login's 10, so they sort ahead
                // of every listed type.
                default:
                    return 1;
            }
        }

        public static int GetViolationOrderHint(this LogbookEventType eventType, string violationType)
        {
            // Non-violation events return their NZ weight unchanged.
            if (eventType != LogbookEventType.Violation)
                return eventType.GetEventOrderHint(CountryCode.NZ);

            // The match is exact and case-sensitive; null or any other string falls to default and
            // gets Violation's 85. INSUFFICIENT_BREAK at 1 sorts before Login's 10, and OVERWORK
            // at 1000 sorts after Certified's 130.
            switch(violationType)
            {
                case "INSUFFICIENT_BREAK":
                    return 1;
                case "INSUFFICIENT_CONTINUOUS_REST":
                    return 2;
                case "OVERWORK":
                    return 1000;
                default:
                    return eventType.GetEventOrderHint(CountryCode.NZ);
            }
        }
    }
}
