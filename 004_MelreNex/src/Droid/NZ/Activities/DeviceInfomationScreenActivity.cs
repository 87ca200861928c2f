/*
 * Shows a read-only, dialog-styled screen of identifying details: the device ID, the active
 * association's friendly name and vehicle registration, the app's assembly version and, only at
 * trace logging, the stored passphrase. Every value is read once in OnCreate, and nothing
 * refreshes it later.
 */
using System.Reflection;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Http;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using Android.App;
using Android.Widget;
using Object = Java.Lang.Object;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "DEVICE INFORMATION", Theme = "@style/eroaddialog")]
    public class DeviceInfomationScreenActivity : TrackedActivity
    {
        private ILogger _logger;
        private IDeviceModel _deviceModel;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // Both services come from the Mvx container, so they must be registered before this
            // activity starts.
            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            _logger.LogMessage("Starting GARROTO Driver Device Information Activity - OnCreate.", LogLevel.Information, "GARROTODriver.DeviceInformationActivity");

            SetContentView (Resource.Layout.DeviceInformationScreen);

			TextView lblDeviceId = FindViewById<TextView>(Resource.Id.lblDeviceId);
			lblDeviceId.Text = string.Format(GetString(Resource.String.device_information_device_id), _deviceModel.DeviceID);

			// The active association supplies the next two labels, and its vehicle registration
			// fills the label with the driver ID id.
			var model = Mvx.Resolve<IAssociationManager>().GetActiveAssociation();

			TextView lblDriverName = FindViewById<TextView>(Resource.Id.lblDriverName);
            lblDriverName.Text = string.Format(GetString(Resource.String.device_information_device_name), model.FriendlyName);

			TextView lblDriverId = FindViewById<TextView>(Resource.Id.lblDriverId);
            lblDriverId.Text = string.Format(GetString(Resource.String.device_information_driver_id), model.VehicleRegistration);

			TextView lblPassphrase = FindViewById<TextView>(Resource.Id.lblPassphrase);
			// The passphrase row is filled and shown only when the logging level is Trace. At any
			// other level the row is set to Gone, so it takes no layout space.
			if (CoreConstants.CurrentLoggingLevel == LogLevel.Trace)
			{
			var passphrase = Mvx.Resolve<IKeyStoreManager>().GetValue (AuthUtil.KEY_PASSPHRASE, string.Empty);
			lblPassphrase.Text = string.Format (GetString (Resource.String.device_information_passphrase), passphrase);
			lblPassphrase.Visibility = Android.Views.ViewStates.Visible;
			} else
			{
				lblPassphrase.Visibility = Android.Views.ViewStates.Gone;
			}

            TextView lblAppVersion = FindViewById<TextView>(Resource.Id.lblAppVersion);
            lblAppVersion.Text = string.Format(GetString(Resource.String.device_information_app_version), Assembly.GetExecutingAssembly().GetName().Version);  
        }
    }
}
