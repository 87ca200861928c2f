/*
 * Confirmation dialog for ending a drive: it collects the current odometer, validates it against
 * the current vehicle's last reading, fetches a location and returns both to the caller in the
 * result intent. AutoPopulateDistanceReading may prefill the odometer from the vehicle's depot and
 * reports that value through a callback into DepotPopulatedOdo. Submit later compares that value
 * with the submitted one to tell whether the depot reading was kept. The text-changed handler and
 * validation share the distanceConfirmed flag. Submit returns Ok with extras, and Cancel returns
 * Canceled.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Widget;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Util;
using MelreNex.Droid.NZ.ViewControllers;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity (Label = "STOP DRIVE", Theme = "@style/eroadinputdialog", WindowSoftInputMode=Android.Views.SoftInput.StateHidden | Android.Views.SoftInput.AdjustResize)]
    public class LogbookStopDriveScreenActivity : BaseLogbookPopupScreenActivity
    {
        /// <summary>
        /// Cleared on every edit of the odometer field, so any confirmation that
        /// ValidateOdometerValue records applies only to the text that was validated.
        /// </summary>
        private bool distanceConfirmed = false;
        /// <summary>
        /// Receives the old value from the override callback; it is returned as the
        /// odometer-from-depot extra, or as null when empty.
        /// </summary>
        private String odometerFromDepot;

        ICommonFunctions _commonFunctions;
        private IVehicleManager _vehicleManager;
        ILogger _logger;
        IDeviceModel _deviceModel;

        private LocationInputUtil _locationInputHelper;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            _logger = Cirrious.CrossCore.Mvx.Resolve<ILogger>();
            _deviceModel = Cirrious.CrossCore.Mvx.Resolve<IDeviceModel>();
            _commonFunctions = Cirrious.CrossCore.Mvx.Resolve<ICommonFunctions>();
            _vehicleManager = Cirrious.CrossCore.Mvx.Resolve<IVehicleManager>();

            var deviceInfo = Cirrious.CrossCore.Mvx.Resolve<IDeviceInfo>();
            var locationMgr = Cirrious.CrossCore.Mvx.Resolve<ILocationManager>();
            var messenger = Cirrious.CrossCore.Mvx.Resolve<IMvxMessenger>();

            _logger.LogMessage("Starting Logbook Stop Drive Confirmation Activity - OnCreate.", LogLevel.Info, ApplicationLogTag.LogbookStopDriveScreen);    

            SetContentView (Resource.Layout.LogbookStopDriveScreen);

            SetFinishOnTouchOutside (false);

            setupParentObjects ();

            var labels = Main.Current.LogbookRulesStrategy.LogbookLabels;

            FindViewById<TextView>(Resource.Id.current_odo_header).Text = string.Format("{0} ({1})", GetString(Resource.String.label_approx_current_odo), LocalisedDistance.GetDistanceUnit(AppConfigurationManager.CountryCode));
            FindViewById<TextView>(Resource.Id.popup_screen_header).Text = string.Format ("{0} {1} {2}", "Stop", labels.GetEventTypeLabel(LogbookEventType.DriveEnd), "Confirmation");
            FindViewById<TextView>(Resource.Id.footer_message).Text = GetString(Resource.String.label_odo_confirmation_message);

            var odometerTextView = FindViewById<EditText>(Resource.Id.current_odo_value);

            odometerTextView.TextChanged += (sender, e) => 
			{
                distanceConfirmed = false;
            };

            var distanceReadingOvverride = new OnDistanceReadingOverride((string oldValue, string newValue) => {
                odometerFromDepot = oldValue;
            });

            // Stores the depot-supplied odometer text so that submit can tell whether the user
            // kept it.
            var onAutoPopulateDistanceReading = new OnAutoPopulateDistanceReading( s => DepotPopulatedOdo = s );

            ToggleOfflineWarningMessage (_deviceModel.IsOnline);
         
            var depotGpsTextView = FindViewById<ImageView>(Resource.Id.current_odo_location_icon);
            var isIftaModuleAvailable = Cirrious.CrossCore.Mvx.Resolve<IAssociationManager>().AvailableModules.Contains(ApplicationModule.Fuel);
            // Reads CurrentVehicle.DepotId directly, so this screen expects a current vehicle to
            // be set when it opens.
            new AutoPopulateDistanceReading(this, _vehicleManager.CurrentVehicle.DepotId, odometerTextView, depotGpsTextView, distanceReadingOvverride, isIftaModuleAvailable, false, onAutoPopulateDistanceReading).Execute();

            FindViewById<Button>(Resource.Id.footer_cancel).Click += delegate 
			{
                SetResult(Result.Canceled);
                Finish ();
            };

            submitButton.Enabled = false;

            submitButton.Click += async delegate 
			{
                // The bootstrap end-to-end timer starts on each tap, before validation, whether or
                // not the input passes.
                Cirrious.CrossCore.Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.BootstrapEndToEndTimer);

                //Validation 
                var success = true;
                var message = string.Empty;
                // With no current vehicle the reference reading for validation is 0.
                var odo = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.LastOdoReading : 0; 
                ViewHelper.ValidateOdometerValue (this, odo, odometerTextView.Text, ref success, ref distanceConfirmed, ref message);

                if (!success) 
				{
                    alertTextView.Text = message;
                    animateError();
                } 
				else 
				{
                    DeviceLocation location = await _locationInputHelper.GetLocationFromGpsAndInput(); 

                    // Save the new odometer value, but in KMs
                    var odometerPlace = LocalisedDistance.ConvertToKmFromUserInput(AppConfigurationManager.CountryCode, Convert.ToDouble (odometerTextView.Text));

                    var intent = new Intent();

                    intent.PutExtra("location", JsonHelper.LocationToJson (location));
                    intent.PutExtra(INTENT_PARAM_ODOMETER, _commonFunctions.FormatOdometer(odometerPlace));
                    // The assignment also sets IsDepotOdo, which is true only when the
                    // depot-populated text equals the formatted kilometre value. For example, it
                    // is true when the prefilled depot reading is submitted unchanged and formats
                    // back to the same string.
                    intent.PutExtra(INTENT_PARAM_IS_ODOMETER_FROM_DEPOT, IsDepotOdo = DepotPopulatedOdo == _commonFunctions.FormatOdometer(odometerPlace));
                    intent.PutExtra(INTENT_PARAM_ODOMETER_FROM_DEPOT, string.IsNullOrEmpty(odometerFromDepot) ? null : odometerFromDepot);

                    SetResult(Result.Ok, intent);
                        
                    Finish();
                }
            };

            _locationInputHelper = new LocationInputUtil(this, deviceInfo, locationMgr, _deviceModel, messenger, this);
            _locationInputHelper.Init(this.FragmentManager);
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            _locationInputHelper.OnResume();
            // Hides any progress dialog still showing when the screen comes back to the
            // foreground.
            Cirrious.CrossCore.Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
        }
    }
}
