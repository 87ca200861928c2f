namespace MelreNex.Core.Shared.Enums
{
    /// <summary>
    /// Implicit numbers; DeviceOffline is 0, so it is the unset value.
    /// </summary>
    public enum WebServiceResultStatus
    {
        DeviceOffline,
        ResponseError,
        MethodException,
        Unauthorized,
        MandatoryUpdate,
        SuccessfullyCompleted,
        ServerDowntime,
        DriverAlreadyAssociatedWithDevice
    }
}
