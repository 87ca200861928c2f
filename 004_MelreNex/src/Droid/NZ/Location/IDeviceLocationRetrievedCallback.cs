/*
 * Callbacks for a GPS time check result and for refreshing a dialog through a location-ready
 * predicate.
 */
using System;

namespace MelreNex.Droid.NZ.Location
{
    public interface IDeviceLocationRetrievedCallback
    {
        void gpsTimeCheckResult(bool isValid, String deviceTime);

        void UpdateDialogForLocation(Func<bool> isLocationPopulated);
    }
}
