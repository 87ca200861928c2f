/*
 * Logbook event kinds with an int value. The fifteen described members, 0 to 14, come first, then
 * alias names that reuse those values, then further kinds numbered on from 15 to 40. Because an
 * alias is the same value, no switch or comparison can tell, for example, DriveEnd from Drive, and
 * ToString may print either name.
 */
using System.ComponentModel;

namespace MelreNex.Core.Shared.Enums
{
    public enum LogbookEventType
    {
        /// <summary>
        /// Each of the fifteen members from StartWorkDay to Certified has Description text; the
        /// aliases and the members from Tag on have none.
        /// </summary>
        [Description("Start work day")]
        StartWorkDay = 0,
        [Description("Start work")]
        StartWork,
        [Description("Work")]
        Work,
        [Description("Drive")]
        Drive,
        [Description("Rest / Sleeper Berth - US")]
        Rest,
        [Description("Finish Work / Off Duty - US")]
        FinishWork,
        [Description("Change vehicle")]
        ChangeVehicle,
        [Description("Snapshot")]
        Snapshot,
        [Description("Login")]
        Login,
        [Description("Logout")]
        Logout,
        [Description("Violation")]
        Violation,
        [Description("Start Rest")]
        StartRest,
        [Description("Snapshot Email")]
        SnapshotEmail,
        [Description("Change Duty Period")]
        ChangeDutyPeriod,
        [Description("Certified")]
        Certified,
        // Names the code also uses for the members above; each shares its member's value.
        CertifiedDay = Certified, Certify = Certified, CertifyDay = Certified, CERTIFY = Certified, User = Certified,
        /// <summary>
        /// DriveEnd and StartDriving share Drive's value 3, so a drive start and a drive end look
        /// identical.
        /// </summary>
        DRIVE = Drive, Driving = Drive, DrivingInProgress = Drive, StartDriving = Drive, DriveEnd = Drive,
        WORK = Work, Other = Work, WorkPeriodOff = Work, OnDuty = Work, OnDutyNotDriving = Work,
        START_WORK = StartWork, WORK_START = StartWork, StartShift = StartWork, DutyStart = StartWork,
        /// <summary>
        /// REST_START shares StartWorkDay's value 0, not Rest's value 4.
        /// </summary>
        WorkDayStart = StartWorkDay, NewWorkDay = StartWorkDay, REST_START = StartWorkDay,
        REST = Rest, NightRest = Rest, SB = Rest,
        /// <summary>
        /// PersonalConveyance is StartRest's value 11, so it counts as rest in IsRest.
        /// </summary>
        PersonalConveyance = StartRest,
        FINISH_WORK = FinishWork, OffDuty = FinishWork, WorkDayFinish = FinishWork, Personal = FinishWork, DutyEnd = FinishWork,
        /// <summary>
        /// ManualEntry is Violation's value 10; the separate Manual member below is 18.
        /// </summary>
        OVERWORK = Violation, ViolationRelated = Violation, RuleViolation = Violation, ManualEntry = Violation,
        VehicleChange = ChangeVehicle, DeviceConnectionEvent = ChangeVehicle,
        /// <summary>
        /// ChangeDriver is Snapshot's value 7.
        /// </summary>
        ChangeDriver = Snapshot,
        SnapshotRequest = SnapshotEmail,
        // Event types with no member above take new numbers after the last one.
        Tag = 15,
        Filter,
        InProgress,
        Manual,
        HoursRollover,
        Ignition,
        IgnitionOff,
        Unidentified,
        NotYetDecided,
        Ferry,
        /// <summary>
        /// FerryCrossing shares Ferry's value 24.
        /// </summary>
        FerryCrossing = Ferry,
        /// <summary>
        /// YardMove = 25 is Ferry + 1, so numbering runs on without a gap to VehiclePosition at 40.
        /// </summary>
        YardMove = 25,
        Adverse,
        Adverse2,
        Authorised,
        Depot,
        Waiting,
        SplitSleeperBerth,
        EndShift,
        Dependent,
        SCPStart,
        SCPEnd,
        SCPUnidentified,
        ATSStart,
        ATSEnd,
        PCStart,
        VehiclePosition
    }
}
