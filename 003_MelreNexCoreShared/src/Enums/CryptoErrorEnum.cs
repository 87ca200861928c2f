/*
 * Crypto outcome codes 1 to 3; an unset value of 0 matches none.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum CryptoErrorEnum
    {
        Succeeded = 1,
        Failed,
        ExceptionThrown
    }
}
