/*
 * Web service call outcomes numbered 0 to 8 by position, with alias names that reuse the first
 * eight values.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum WebServiceResultStatus
    {
        /// <summary>
        /// DeviceOffline is 0, so a status that was never set reads as offline.
        /// </summary>
        DeviceOffline,
        ResponseError,
        MethodException,
        Unauthorized,
        MandatoryUpdate,
        SuccessfullyCompleted,
        ServerDowntime,
        DriverAlreadyAssociatedWithDevice,
        // Names the code also uses for the members above; each shares its member's value.
        NoInternetConnection = DeviceOffline, FailedToConnect = DeviceOffline,
        Error = ResponseError, NON_FATAL_FAILURE = ResponseError,
        Exception = MethodException, FATAL_FAILURE = MethodException,
        NotAuthorized = Unauthorized,
        Outdated = MandatoryUpdate, APP_REJECTED = MandatoryUpdate,
        /// <summary>
        /// Success, SUCCESS, Ok and NoError all equal SuccessfullyCompleted's 5.
        /// </summary>
        Success = SuccessfullyCompleted, SUCCESS = SuccessfullyCompleted, Ok = SuccessfullyCompleted, NoError = SuccessfullyCompleted,
        ServerUnavailable = ServerDowntime, SERVER_UNAVAILABLE = ServerDowntime,
        /// <summary>
        /// UNKNOWN = 8 takes the number after DriverAlreadyAssociatedWithDevice's 7.
        /// </summary>
        UNKNOWN = 8
    }
}
