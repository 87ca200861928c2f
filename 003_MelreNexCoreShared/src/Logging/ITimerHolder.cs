/*
 * Timer contract with two paired styles. TimerStart with a TimerTypeEnum id returns that id, and
 * the matching TimerStop returns a double. The parameterless TimerStart returns a string, and the
 * string-id TimerStop returns a TimeSpan. Both stops take a message and a log level that defaults
 * to LogLevel.Default.
 */
using System;
using Driver.Core;

namespace MelreNex.Core.Shared.Logging
{
    public interface ITimerHolder
    {
        TimerTypeEnum TimerStart(TimerTypeEnum id);
        string TimerStart();

        double TimerStop(TimerTypeEnum id, string message, LogLevel logLevel = LogLevel.Default);
        TimeSpan TimerStop(string id, string message, LogLevel logLevel = LogLevel.Default);
    }

    /// <summary>
    /// Only None to ShowingHelpOverlay (0 to 6) have Description text. DriverStateTime shares
    /// StateChange's 1, and Current (7) to BootstrapEndToEndTimer (12) have no description.
    /// </summary>
    public enum TimerTypeEnum
    {
        [Description("none")]
        None = 0,
        [Description("stateChangeDuration")]
        StateChange,
        [Description("stateChangeBackgroundTaskDuration")]
        StateChangeBackgroundTask,
        [Description("gpsLocation")]
        GpsLocation,
        [Description("gpsAddress")]
        GpsAddress,
        [Description("submittedInspectionChecklistDuration")]
        SubmittedInspectionChecklistDuration,
        [Description("Showing Help Overlay")]
        ShowingHelpOverlay,
        // Names the code also uses for the members above; each shares its member's value.
        DriverStateTime = StateChange,
        // Timers with no member above take new numbers.
        Current = 7,
        Logbook,
        LogbookSave,
        StopRest,
        FinishWork,
        BootstrapEndToEndTimer
    }
}
