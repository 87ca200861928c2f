/*
 * Vehicle safety: Safe is 0 and the default, NotSafe is 1.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum VehicleSafetyStatus
    {
        Safe = 0,
        NotSafe = 1
    }
}
