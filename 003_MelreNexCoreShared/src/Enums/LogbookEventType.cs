using System.ComponentModel;

namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Members take implicit numbers 0 to 14 in declaration order. Inserting one renumbers every
    /// member after it, and the order-hint switches key on these members.
    /// </summary>
    public enum LogbookEventType
    {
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
        Certified
    }
}
