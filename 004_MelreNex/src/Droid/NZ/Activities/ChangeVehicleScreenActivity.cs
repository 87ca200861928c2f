/*
 * Lets the driver pick a vehicle by registration, record odometer readings for the vehicle being
 * left and the one being taken, and then run a ChangeVehicleTask with both vehicles and a device
 * location. OnCreate resolves services from the MvvmCross container, fills in the current-vehicle
 * fields, and wires the autocomplete, cancel and submit handlers. These handlers share the
 * odometer fields and currentOdo through closures, and the proceedUnknown and distanceConfirmed
 * flags through fields. Readings are shown in the unit for the configured country code and
 * converted back to kilometres before they are stored on the vehicle models. The location helper
 * is built last in OnCreate and resumed in OnResume.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Models;
using MelreNex.Droid.NZ.Util;
using MelreNex.Droid.NZ.ViewControllers;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity (Label = "Change Vehicle", Theme = "@style/eroadinputdialog", WindowSoftInputMode=Android.Views.SoftInput.StateHidden | Android.Views.SoftInput.AdjustResize)]
    public class ChangeVehicleScreenActivity : DialogWithLocationSupport
    {
        /// <summary>
        /// Boolean intent extra; when it is true the header reads "Set Vehicle", otherwise "Change
        /// Vehicle".
        /// </summary>
        public const string INTENT_PARAM_START_DRIVE = "start_drive";

        private LogbookDriverState driverState;

        private IList<VehicleModel> vehicleList;
        /// <summary>
        /// Vehicle that was current when the screen opened, captured before any change so the
        /// submit handler can store the closing odometer reading on it.
        /// </summary>
        private VehicleModel oldVehicle;

        /// <summary>
        /// Set after the first submit of a registration that matches no local vehicle while the
        /// Fuel module is absent, so the next submit of an unknown registration goes on to create a
        /// new vehicle instead of warning again.
        /// </summary>
        public bool proceedUnknown = false;
        public bool startDrive;

        /// <summary>
        /// Receives the old value passed to the distance-reading override callback.
        /// </summary>
        private String odometerFromDepot;

        /// <summary>
        /// Passed by reference to ViewHelper.ValidateOdometerValue on each submit, so whatever that
        /// helper records in it carries over from one tap to the next.
        /// </summary>
        private bool distanceConfirmed = false;

        private LocationInputUtil _locationInputHelper;
        private AutoCompleteTextView vehicleAutoComplete;

        #region Injection
        IAssociationManager _associationManager;
        IAppConfigurationManager _appConfigurationManager;
        ICommonFunctions _commonFunctions;
        private IVehicleManager _vehicleManager;
        ILogger _logger;
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);

            _logger = Cirrious.CrossCore.Mvx.Resolve<ILogger>();
            _appConfigurationManager = Cirrious.CrossCore.Mvx.Resolve<IAppConfigurationManager>();
            _associationManager = Cirrious.CrossCore.Mvx.Resolve<IAssociationManager>();
            _commonFunctions = Cirrious.CrossCore.Mvx.Resolve<ICommonFunctions>();
            _vehicleManager = Cirrious.CrossCore.Mvx.Resolve<IVehicleManager>();

            var deviceInfo = Cirrious.CrossCore.Mvx.Resolve<IDeviceInfo>();
            var locationMgr = Cirrious.CrossCore.Mvx.Resolve<ILocationManager>();
            var deviceModel = Cirrious.CrossCore.Mvx.Resolve<IDeviceModel>();
            var messenger = Cirrious.CrossCore.Mvx.Resolve<IMvxMessenger>();

            _logger.LogMessage("Starting Change Vehicle Activity - OnCreate.", LogLevel.Info, ApplicationLogTag.ChangeVehicleScreen);
            SetContentView (Resource.Layout.LogbookSetVehicleScreen);

            SetFinishOnTouchOutside (false);

            setupParentObjects ();

            startDrive = (Intent.GetBooleanExtra (INTENT_PARAM_START_DRIVE, false));

            driverState = Main.Current.DriverState;

            FindViewById<TextView>(Resource.Id.popup_screen_header).Text = (startDrive) ? "Set Vehicle" : "Change Vehicle";

            var vehicleMgr = Cirrious.CrossCore.Mvx.Resolve<IVehicleManager>();

            vehicleList = vehicleMgr.GetAllLocalVehicles();

            var vehicleRegoAutocomplete = vehicleMgr.GetRegoForAllVehicles ();
                
            // Without a registered current vehicle there is no vehicle to leave, so the
            // current-vehicle section is hidden and submit validates only the new reading.
            if (string.IsNullOrEmpty(_vehicleManager.CurrentVehicle?.Registration)) 
            {
                FindViewById<RelativeLayout> (Resource.Id.step2_current_vehicle_section).Visibility = ViewStates.Gone;
            }

            var countryCode = _appConfigurationManager.CountryCode;
            FindViewById<TextView>(Resource.Id.current_odo_units).Text = LocalisedDistance.GetDistanceUnit(countryCode);
            FindViewById<TextView>(Resource.Id.new_odo_units).Text = LocalisedDistance.GetDistanceUnit(countryCode);

            oldVehicle = _vehicleManager.CurrentVehicle;

            FindViewById<EditText>(Resource.Id.vehicle_reg).Text = (_vehicleManager.CurrentVehicle != null && !string.IsNullOrWhiteSpace (_vehicleManager.CurrentVehicle.Registration))
                ? _vehicleManager.CurrentVehicle.Registration
                : "None";

            var odoEditText = FindViewById<EditText>(Resource.Id.current_odo_value);
            // Stored readings are in kilometres; with no current vehicle the displayed reading
            // falls back to 0, and this same value is the reference for every validation in the
            // submit handler.
            var currentOdo = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.LastOdoReading : 0;
            odoEditText.Text = _commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, currentOdo));

            var newOdoEditText = FindViewById<EditText>(Resource.Id.new_odo_value);

            vehicleAutoComplete = FindViewById<AutoCompleteTextView>(Resource.Id.vehicle_to_change);
            vehicleAutoComplete.Adapter = new ArrayAdapter<String> (this, Resource.Layout.autocompletetextview, vehicleRegoAutocomplete);
            // Clears the new reading whenever the typed text differs from the current vehicle's
            // registration, so a reading filled in for an earlier choice is not kept for a
            // different registration.
            vehicleAutoComplete.TextChanged += delegate {
                if (!vehicleAutoComplete.Text.Equals(_vehicleManager.CurrentVehicle?.Registration))
                {
                    newOdoEditText.Text = string.Empty;
                }
            };

            var distanceReadingOvverride = new OnDistanceReadingOverride((string oldValue, string newValue) => {
                odometerFromDepot = oldValue;
            });

            // Choosing a suggestion looks the vehicle up locally and shows its last reading in the
            // user's unit. It then runs AutoPopulateDistanceReading for that vehicle's depot
            // against the same field, passing whether the Fuel module is available.
            vehicleAutoComplete.ItemClick += (sender, e) => 
            {
                var vehicle = vehicleMgr.GetVehicleByRegistration(vehicleAutoComplete.Text) as VehicleModel;

                if (vehicle != null) 
                {
                    var odoValue = LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, vehicle.LastOdoReading);
                    newOdoEditText.Text = _commonFunctions.FormatOdometer(odoValue);

                    var hasIfta = _associationManager.AvailableModules.Contains(ApplicationModule.Fuel);

                    new AutoPopulateDistanceReading(this, vehicle.DepotId, newOdoEditText, null, distanceReadingOvverride, hasIfta).Execute();
                }

            }; 

            FindViewById<Button>(Resource.Id.footer_cancel).Click += delegate {
                SetResult(Result.Canceled);
                Finish ();
            };

            // With no current registration only the new reading is checked. Otherwise the current
            // reading is checked first and the new one only if that passed, so message holds the
            // first failure; for example, a rejected current reading shows its message and the new
            // reading is never validated.
            submitButton.Click += async delegate {
                if (!string.IsNullOrWhiteSpace (vehicleAutoComplete.Text)) 
                {
                    var success = true;
                    var message = string.Empty;

                    if (string.IsNullOrEmpty(_vehicleManager.CurrentVehicle?.Registration))
                    {
                        ViewHelper.ValidateOdometerValue(this, currentOdo, newOdoEditText.Text, ref success, ref distanceConfirmed, ref message);
                    }
                    else
                    {
                        ViewHelper.ValidateOdometerValue(this, currentOdo, odoEditText.Text, ref success, ref distanceConfirmed, ref message);

                        if (success)
                        {
                            ViewHelper.ValidateOdometerValue(this, currentOdo, newOdoEditText.Text, ref success, ref distanceConfirmed, ref message);
                        }
                    }

                    if(!success) 
                    {
                        alertTextView.Text = message;
                        animateError();
                        return;
                    }

                    // The location is fetched only after validation passes, and before the vehicle
                    // lookup.
                    DeviceLocation location = await _locationInputHelper.GetLocationFromGpsAndInput(); 

                    // There are three outcomes: a known registration updates both vehicles and
                    // runs the task; an unknown one without the Fuel module warns once and sets
                    // proceedUnknown; otherwise a new VehicleModel is built from the typed
                    // registration.
                    var vehicle = vehicleMgr.GetVehicleByRegistration(vehicleAutoComplete.Text) as VehicleModel;

                    if (vehicle != null) 
                    {
                        // Current Vehicle will have the new odometer value, in the RELEVANT units. Store back in KM
                        oldVehicle.LastOdoReading = LocalisedDistance.ConvertToKmFromUserInput(countryCode, Convert.ToDouble(odoEditText.Text));

                        // A blank new reading is stored as 0 km instead of being converted.
                        vehicle.LastOdoReading = string.IsNullOrWhiteSpace(newOdoEditText.Text) ? 0 : LocalisedDistance.ConvertToKmFromUserInput(countryCode, Convert.ToDouble(newOdoEditText.Text));

                        new ChangeVehicleTask (this, submitButton, oldVehicle, vehicle, location).Execute ();

                    } 
                    else if (!proceedUnknown && !_associationManager.AvailableModules.Contains(ApplicationModule.Fuel)) 
                    {
                        alertTextView.TextFormatted = HtmlUtil.FromHtml (string.Format (GetString (Resource.String.scan_regos_offline_change_rego), vehicleAutoComplete.Text));
                        animateError();

                        proceedUnknown = true;
                    } 
                    else 
                    {
                        // Reached for an unknown registration either on the second submit after
                        // the warning, or straight away when the Fuel module is available.
                        vehicle = new VehicleModel();
                        vehicle.Registration = vehicleAutoComplete.Text;
                        vehicle.LastOdoReading = string.IsNullOrWhiteSpace(newOdoEditText.Text) ? 0 : LocalisedDistance.ConvertToKmFromUserInput(countryCode, Convert.ToDouble(newOdoEditText.Text));

                        new ChangeVehicleTask (this, submitButton, oldVehicle, vehicle, location).Execute ();
                    }
                } 
                else 
                {
                    alertTextView.Text = GetString (Resource.String.msg_empty_vehicle_registration);
                    animateError();
                }
            };

            // Created after the handlers are attached. Clicks cannot be handled until OnCreate
            // returns, and Android runs OnCreate before OnResume, so _locationInputHelper is set
            // before either one uses it.
            _locationInputHelper = new LocationInputUtil(this, deviceInfo, locationMgr, deviceModel, messenger, this);
            _locationInputHelper.Init(this.FragmentManager);
        }

        /// <summary>
        /// The Home (up) item cancels in the same way as the Cancel button; every other item goes
        /// to the base handler.
        /// </summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            switch (item.ItemId) 
            {
            // i.e. Back button
            case Android.Resource.Id.Home: 
                _logger.LogMessage("OnMenu Called - starting Landing Screen activity", LogLevel.Info, ApplicationLogTag.ChangeVehicleScreen);    
                SetResult(Result.Canceled);
                Finish();
                return true;
            }

            return base.OnMenuItemSelected (featureId, item);
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            _locationInputHelper.OnResume();
        }
    }
}
