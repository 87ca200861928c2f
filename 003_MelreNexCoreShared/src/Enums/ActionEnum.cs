/*
 * Actions: None is 0 and the default; CertifyOldDays is 1.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum ActionEnum
    {
        None = 0,
        CertifyOldDays // 1
    }
}
