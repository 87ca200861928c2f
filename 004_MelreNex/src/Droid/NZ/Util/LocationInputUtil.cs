using System;
using System.Threading.Tasks;
using Android.App;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Droid.NZ.Location;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MelreNex.Droid.NZ.Util
{
    /// <summary>
    /// The location of a logbook screen: the GPS position (with its address) is looked up when the
    /// screen starts and again when the driver taps Update location, the edit-location dialog shown
    /// on the screen lets the driver confirm or type it, the screen is told whether a location is
    /// there yet and whether the device's date is that of the newest GPS fix, and
    /// GetLocationFromGpsAndInput hands the location to save (the typed text as the manual address,
    /// a manual, empty one when the GPS gave none).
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
        private EditLocationDialog _dialog;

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
            _dialog = new EditLocationDialog(_locationManager, _messenger, _deviceInfo,
                FuncConvert.FromAction<Func<bool>>(isLocationPopulated => _activity.RunOnUiThread(() => _callback.UpdateDialogForLocation(isLocationPopulated))));
            _dialog.LocationUpdate.Clicked += (sender, e) => RequestLocation();
            fragmentManager.BeginTransaction().Replace(Resource.Id.location_dialog_holder, new ContentPage { Content = _dialog }.CreateFragment(_activity)).Commit();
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
            var typedLocation = _dialog.State.IsLocationEdited ? _dialog.LocationText ?? string.Empty : null;
            try
            {
                if (typedLocation != null && _deviceInfo.IsGpsEnabled())
                    location = await _locationManager.GetGpsLocation(true, typedLocation);
                else if (typedLocation == null && _gpsLocation != null)
                    location = await _gpsLocation;
            }
            catch (Exception)
            {
            }
            return location ?? DeviceLocation.NewLocationManual(typedLocation ?? string.Empty);
        }

        private void RequestLocation()
        {
            _gpsLocation = _deviceInfo.IsGpsEnabled() ? _locationManager.GetGpsLocation(false, string.Empty) : Task.FromResult<DeviceLocation>(null);
            _callback.UpdateDialogForLocation(IsLocationPopulated);
            _gpsLocation.ContinueWith(task => _activity.RunOnUiThread(() => _callback.UpdateDialogForLocation(IsLocationPopulated)));
            _gpsLocation.ContinueWith(async task =>
            {
                var positions = await FSharpAsync.StartAsTask(_locationManager.GetAllPositions(), null, null);
                if (!positions.IsEmpty)
                    _activity.RunOnUiThread(() => _callback.gpsTimeCheckResult(positions.Head.Timestamp.LocalDateTime.Date == DateTime.Now.Date, positions.Head.Timestamp.LocalDateTime.ToString(Main.DATE_FORMAT)));
            });
        }

        private bool IsLocationPopulated()
        {
            return _gpsLocation != null && _gpsLocation.IsCompleted && !_gpsLocation.IsFaulted && _gpsLocation.Result != null;
        }
    }
}
