/*
 * Collects an odometer reading and a location for starting a drive and returns them as result
 * extras. AutoPopulateDistanceReading may fill the odometer box from the vehicle's depot: it
 * reports the filled value into DepotPopulatedOdo, and on an override it passes the earlier value
 * into odometerFromDepot. Submit checks the typed reading against the vehicle's last reading, then
 * awaits a location from LocationInputUtil, converts the reading to kilometres and finishes with
 * Result.Ok. Cancel finishes with Result.Canceled. The location helper is created after the submit
 * handler is attached, but the handler only uses it when clicked.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Animation;
using MelreNex.Core.Shared.Managers.Interfaces;
using System;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Core.Shared.Enums;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Logging;
using Driver.Core.Location;
using MelreNex.Droid.NZ.Util;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Converters;
using Android.Widget;
using MelreNex.Droid.NZ.Models;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Start Drive", WindowSoftInputMode = SoftInput.AdjustResize, Theme="@style/eroadinputdialog")]
    public class LogbookStartDriveScreenActivity : BaseLogbookPopupScreenActivity
    {
        /// <summary>
        /// Passed by ref to ViewHelper.ValidateOdometerValue, which can change it; it is cleared on
        /// every text change.
        /// </summary>
        bool distanceConfirmed;

        /// <summary>
        /// Earlier reading handed over by the distance-override callback, returned as an extra when
        /// it is not empty.
        /// </summary>
        string odometerFromDepot;

        ICommonFunctions _commonFunctions;
        IVehicleManager _vehicleManager;
        ILogger _logger;
        IDeviceModel _deviceModel;
        LocationInputUtil _locationInputHelper;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            // Starts false and is reassigned on submit from the comparison with DepotPopulatedOdo.
            IsDepotOdo = false;

            _logger.LogMessage("Starting Logbook Start Drive Activity - OnCreate.", LogLevel.Verbose, "GARROTODriver.LogbookStartDriveScreen");

            SetContentView(Resource.Layout.DialogStartDrive);
			SetFinishOnTouchOutside(false);

		    var associationManager = Mvx.Resolve<IAssociationManager>();
            var locationManager = Mvx.Resolve<ILocationManager>();
            var deviceInfo = Mvx.Resolve<IDeviceInfo>();
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _vehicleManager = Mvx.Resolve<IVehicleManager>();
            var messenger = Mvx.Resolve<IMvxMessenger>();

            setupParentObjects();

            // The header combines the rules strategy's label for the Drive event type with its
            // optional header text.
            FindViewById<TextView>(Resource.Id.dialog_viewmodel_header).Text = $"{"Start"} {Main.Current.LogbookRulesStrategy.LogbookLabels.GetEventTypeLabel(LogbookEventType.Drive)} {Main.Current.LogbookRulesStrategy.LogbookLabels.GetDialogHeaderOptionalText()}";

			FindViewById<TextView>(Resource.Id.dialog_viewmodel_title).Text = $"{GetString(Resource.String.GenericOdometer)} ({LocalisedDistance.GetDistanceUnit(AppConfigurationManager.CountryCode)})";

            var odoTextView = FindViewById<EditText>(Resource.Id.viewmodel_distance_reading);

            // Every edit resets the confirmation flag that ValidateOdometerValue receives, so a
            // confirmation made for earlier text is not kept.
            odoTextView.TextChanged += delegate { distanceConfirmed = false; };

            var onDistanceReadingOverride = new OnDistanceReadingOverride((oldValue, newValue) =>
            {
                odometerFromDepot = oldValue;
            });

            // depotId stays null when no vehicle is current.
            long? depotId = null;
            if (_vehicleManager.CurrentVehicle != null)
            {
                depotId = _vehicleManager.CurrentVehicle.DepotId;
            }
	        var toggleOdometerSearch = new OnAutoPopulateDistanceReading(s => DepotPopulatedOdo = s);
	        var showProgressBar = FindViewById<ImageView>(Resource.Id.button_progress_bar_loader);

	        // The MultiLog module flag is passed to the depot lookup.
	        bool isMultiLogEnabled = associationManager.AvailableModules.Contains(ApplicationModule.MultiLog);
            new AutoPopulateDistanceReading(this, depotId, odoTextView, showProgressBar, onDistanceReadingOverride,isMultiLogEnabled, toggleOdometerSearch: toggleOdometerSearch).Execute();

            ToggleOfflineWarningMessage(_deviceModel.IsOnline);

            var cancelBtn = FindViewById<Button>(Resource.Id.viewmodel_button_cancel);
            cancelBtn.Click += delegate
            {
                SetResult(Result.Canceled);
                Finish();
            };

            submitButton.Enabled = false;
            submitButton.Click += async delegate
            {
                // The logbook timer is started before validation, so it also starts on a submit
                // that fails validation.
                Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Logbook);

                var distanceValid = true;
                var distanceValidMessage = string.Empty;
                // With no current vehicle the reading is checked against 0.
                var currentOdo = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.LastOdoReading : 0;

                ViewHelper.ValidateOdometerValue(this, currentOdo, odoTextView.Text, ref distanceValid, ref distanceConfirmed, ref distanceValidMessage);


                if (!distanceValid)
                {
                    alertTextView.Text = distanceValidMessage;
                    animateError();
                }
                else
                {
                    // Only reached once validation passes; the await keeps the dialog open until a
                    // location is available.
                    var location =
                        await _locationInputHelper.GetLocationFromGpsAndInput();

                    // The typed value is in the country's distance unit and is converted to
                    // kilometres before formatting.
                    var odo = LocalisedDistance.ConvertToKmFromUserInput(AppConfigurationManager.CountryCode, Convert.ToDouble(odoTextView.Text));

                    var intent = new Intent();

                    intent.PutExtra("location", JsonHelper.LocationToJson(location));
                    intent.PutExtra(INTENT_PARAM_ODOMETER, _commonFunctions.FormatOdometer(odo));
                    // The assignment stores the flag in IsDepotOdo as well: it is true when the
                    // formatted kilometre reading equals the depot-filled string, for example when
                    // the user submits the depot value without editing it.
                    intent.PutExtra(INTENT_PARAM_IS_ODOMETER_FROM_DEPOT, IsDepotOdo = DepotPopulatedOdo == _commonFunctions.FormatOdometer(odo));
                    // An empty override value is sent as null.
                    intent.PutExtra(INTENT_PARAM_ODOMETER_FROM_DEPOT, string.IsNullOrEmpty(odometerFromDepot) ? null : odometerFromDepot);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
            };

            // Created at the end of OnCreate; OnResume relies on it already existing.
            _locationInputHelper = new LocationInputUtil(this, deviceInfo, locationManager, _deviceModel, messenger, this);
            _locationInputHelper.Init(FragmentManager);
        }

		protected override void OnResume()
		{
			base.OnResume();

            _locationInputHelper.OnResume();

            // Hides any progress dialog that is still showing whenever the dialog resumes.
            Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
        }
    }
}
