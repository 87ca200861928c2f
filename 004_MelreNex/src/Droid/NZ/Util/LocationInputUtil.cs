using System;
using System.Threading.Tasks;
using Android.App;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Droid.NZ.Location;

namespace MelreNex.Droid.NZ.Util
{
    /// <summary>
    /// The location of a logbook screen: the GPS position (with its address) is looked up when the
    /// screen starts, the screen is told whether a location is there yet, and
    /// GetLocationFromGpsAndInput hands the location to save (a manual, empty one when the GPS
    /// gave none).
    /// </summary>
    public class LocationInputUtil
    {
        private readonly Activity _activity;
        private readonly IDeviceInfo _deviceInfo;
        private readonly ILocationManager _locationManager;
        private readonly IDeviceModel _deviceModel;
        private readonly IMvxMessenger _messenger;
        private readonly IDeviceLocationRetrievedCallback _callback;
        private Task<DeviceLocation> _gpsLocation;

        public LocationInputUtil(Activity activity, IDeviceInfo deviceInfo, ILocationManager locationManager, IDeviceModel deviceModel, IMvxMessenger messenger, IDeviceLocationRetrievedCallback callback)
        {
            _activity = activity;
            _deviceInfo = deviceInfo;
            _locationManager = locationManager;
            _deviceModel = deviceModel;
            _messenger = messenger;
            _callback = callback;
        }

        public void Init(FragmentManager fragmentManager)
        {
            RequestLocation();
        }

        /// <summary>
        /// Back on the screen, a failed or missing lookup is tried again.
        /// </summary>
        public void OnResume()
        {
            if (_gpsLocation == null || _gpsLocation.IsFaulted || (_gpsLocation.IsCompleted && _gpsLocation.Result == null))
                RequestLocation();
            else
                _callback.UpdateDialogForLocation(IsLocationPopulated);
        }

        public async Task<DeviceLocation> GetLocationFromGpsAndInput()
        {
            DeviceLocation location = null;
            try
            {
                if (_gpsLocation != null)
                    location = await _gpsLocation;
            }
            catch (Exception)
            {
            }
            return location ?? DeviceLocation.NewLocationManual(string.Empty);
        }

        private void RequestLocation()
        {
            _gpsLocation = _deviceInfo.IsGpsEnabled() ? _locationManager.GetGpsLocation(false, string.Empty) : Task.FromResult<DeviceLocation>(null);
            _callback.UpdateDialogForLocation(IsLocationPopulated);
            _gpsLocation.ContinueWith(task => _activity.RunOnUiThread(() => _callback.UpdateDialogForLocation(IsLocationPopulated)));
        }

        private bool IsLocationPopulated()
        {
            return _gpsLocation != null && _gpsLocation.IsCompleted && !_gpsLocation.IsFaulted && _gpsLocation.Result != null;
        }
    }
}
