/*
 * Groups an infographic type, a value string and a label string.
 */
namespace MelreNex.Core.Shared
{
    using MelreNex.Core.Shared.Enums;

    public class ILogbookInfographicModel
    {
        LogbookInfographicEnum Type { get; set; }

        string Value { get; set; }

        string Label { get; set; }
    }
}
