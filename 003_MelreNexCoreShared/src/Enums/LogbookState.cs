/*
 * Five logbook states, each with Description text equal to its name; None is 0 and the default.
 */
using System.ComponentModel;

namespace MelreNex.Core.Shared.Enums
{
    public enum LogbookState
    {
        [Description("None")]
        None = 0,
        [Description("On")]
        On,
        [Description("Drive")]
        Drive,
        [Description("Rest")]
        Rest,
        [Description("Off")]
        Off
    }
}
