/*
 * Lets a driver log in by name and PIN. On create, drivers load in a background task from the
 * depot, or, when that fails, from the locally stored drivers that have a depot id, and they fill
 * the name box's suggestions. Login finds the driver from the picked suggestion or from a name
 * match that ignores case, then runs LoginTask. That task fetches the driver from the depot,
 * compares PINs, opens the depot session and saves the driver. The result opens MainActivity,
 * shows an error, or offers a forced login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Http;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.ViewControllers;
using Object = Java.Lang.Object;

namespace MelreNex.Droid.NZ.Fragments
{
    /// <summary>
    /// Driver login: the driver is picked from the organisation's drivers the depot gives, and the
    /// PIN typed is checked against the one the depot holds for that driver.
    /// </summary>
    public class LoginFragment : TrackedFragment
    {
        ILogger _logger;
        /// <summary>
        /// The list starts empty, so Login finds no driver until loading completes. It is replaced
        /// whole on the UI thread.
        /// </summary>
        List<DriverInfo> drivers = new List<DriverInfo>();
        /// <summary>
        /// Set only by a dropdown pick, and cleared once the text no longer matches the picked
        /// name.
        /// </summary>
        DriverInfo selectedDriver;
        AutoCompleteTextView driverText;
        EditText pinText;
        TextView errorText;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _logger = Mvx.Resolve<ILogger>();

            var view = inflater.Inflate(Resource.Layout.LoginFragment, container, false);
            driverText = view.FindViewById<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete);
            pinText = view.FindViewById<EditText>(Resource.Id.pin);
            errorText = view.FindViewById<TextView>(Resource.Id.ElogLoginErrorMessageText);

            driverText.ItemClick += (sender, e) =>
            {
                // Matched by exact name, so of two drivers with the same name the first in sorted
                // order is taken.
                selectedDriver = drivers.FirstOrDefault(d => d.Name == driverText.Text);
            };
            driverText.TextChanged += (sender, e) =>
            {
                // Editing the text after a pick drops the pick, and Login then falls back to the
                // typed name.
                if (selectedDriver != null && selectedDriver.Name != driverText.Text)
                    selectedDriver = null;
            };

            view.FindViewById<Button>(Resource.Id.button_login).Click += (sender, e) => Login();

            LoadDrivers();
            return view;
        }

        /// <summary>
        /// Asks the depot for the organisation's drivers; offline, the drivers stored on the device
        /// are offered.
        /// </summary>
        void LoadDrivers()
        {
            // Captured on the UI thread before the task starts, because the background code posts
            // its result back through it.
            var activity = Activity;
            System.Threading.Tasks.Task.Run(async () =>
            {
                // On failure the local list is used instead. Local drivers without a depot id are
                // left out, because LoginTask looks drivers up by depot id.
                var result = await Mvx.Resolve<ILogbookDriverService>().AllOrganizationDrivers();
                var list = new List<DriverInfo>();
                result.Match(
                    success => list.AddRange(success.Item),
                    error =>
                    {
                        _logger.LogMessage("Drivers could not be loaded from the depot.", LogLevel.Warning, "GARROTODriver.LoginFragment");
                        list.AddRange(Mvx.Resolve<IDriverManager>().GetAllLocalDrivers()
                            .Where(d => d.DepotId.HasValue).Select(d => new DriverInfo(d.Name, d.DepotId.Value)));
                    });
                activity.RunOnUiThread(() =>
                {
                    // Sorted by name before the adapter is built, so the adapter's names follow
                    // the same order as drivers.
                    drivers = list.OrderBy(d => d.Name).ToList();
                    driverText.Adapter = new ArrayAdapter<string>(activity, Resource.Layout.SpinnerDropDownItem, drivers.Select(d => d.Name).ToList());
                });
            });
        }

        void Login()
        {
            // A typed name matches after trimming and ignoring case; for example, " ab " matches
            // "AB".
            var driver = selectedDriver ?? drivers.FirstOrDefault(d => string.Equals(d.Name, driverText.Text?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (driver == null)
            {
                ShowError(GetString(Resource.String.InvalidDriverName));
                return;
            }
            // A blank PIN is refused here, so a null PIN, which skips the check, only comes from
            // the two-argument LoginTask constructor.
            if (string.IsNullOrWhiteSpace(pinText.Text))
            {
                ShowError(GetString(Resource.String.EnterSecurityPIN));
                return;
            }
            // Hides any earlier error before the task starts.
            errorText.Visibility = ViewStates.Gone;
            new LoginTask(Activity, driver.Id, pinText.Text.Trim(), this).Execute();
        }

        void ShowError(string message)
        {
            errorText.Text = message;
            errorText.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The outcome that DoInBackground passes to OnPostExecute.
        /// </summary>
        public enum LoginResult
        {
            Success,
            InvalidPin,
            LoggedInElsewhere,
            Error
        }

        /// <summary>
        /// Logs the driver in: the PIN typed is checked against the depot's copy of the driver, the
        /// depot opens the login session, and the driver is stored on the device without the PIN.
        /// An auto login gives no PIN.
        /// </summary>
        public class LoginTask : AsyncTask
        {
            readonly Activity _activity;
            readonly long _driverId;
            readonly string _pin;
            readonly LoginFragment _fragment;
            /// <summary>
            /// When set, LoginForce is used instead of Login. The LoggedInElsewhere dialog sets it.
            /// </summary>
            readonly bool _forced;
            readonly ILogger _logger = Mvx.Resolve<ILogger>();

            /// <summary>
            /// With no PIN and no fragment, the PIN check is skipped and a failure finishes the
            /// activity instead of showing an error.
            /// </summary>
            public LoginTask(Activity activity, long driverId) : this(activity, driverId, null, null)
            {
            }

            public LoginTask(Activity activity, long driverId, string pin, LoginFragment fragment, bool forced = false)
            {
                _activity = activity;
                _driverId = driverId;
                _pin = pin;
                _fragment = fragment;
                _forced = forced;
            }

            protected override void OnPreExecute()
            {
                Mvx.Resolve<IProgressDialogManager>().ShowProgressDialog(_activity.GetString(Resource.String.LoginText) + "...");
            }

            protected override Object DoInBackground(params Object[] @params)
            {
                // Runs off the UI thread, so Login can block on each service call's Result. The
                // enum is wrapped in AsyncTaskResponse so it can travel as a Java object.
                return new AsyncTaskResponse<LoginResult>(Login());
            }

            LoginResult Login()
            {
                try
                {
                    var driverManager = Mvx.Resolve<IDriverManager>();
                    var response = Mvx.Resolve<ILogbookDriverService>().SingleOrganizationDriver(_driverId).Result;
                    if (!response.IsOk)
                    {
                        _logger.LogMessage("Driver " + _driverId + " could not be loaded from the depot.", LogLevel.Error, "GARROTODriver.LoginTask");
                        return LoginResult.Error;
                    }
                    var depotDriver = response.ResultValue;
                    // An existing local driver with this depot id is updated, or else a new one is
                    // made. The depot's values overwrite the local fields.
                    var driver = driverManager.GetDriverByDepotId(_driverId) as DriverModel ?? new DriverModel();
                    driver.DepotId = depotDriver.Id;
                    driver.LicenseNo = depotDriver.LicenseNumber;
                    driver.FirstName = depotDriver.Firstname;
                    driver.LastName = depotDriver.Lastname;
                    driver.Alias = depotDriver.Alias;
                    driver.Pin = depotDriver.Pin;
                    driver.LogbookUser = depotDriver.LogbookUser;
                    driver.DisAllowManualEntries = depotDriver.ManualEntryDisabled;

                    // The PIN is checked before the depot session is opened, so a wrong PIN opens
                    // no session.
                    if (_pin != null && driver.Pin != _pin)
                        return LoginResult.InvalidPin;

                    var loginService = Mvx.Resolve<IDepotLoginService>();
                    var login = (_forced ? loginService.LoginForce(_driverId) : loginService.Login(_driverId)).Result;
                    // An ok answer that reports the driver as already logged in gives
                    // LoggedInElsewhere before the error test runs.
                    if (login.IsOk && login.ResultValue.IsDriverAlreadyLoggedIn)
                        return LoginResult.LoggedInElsewhere;
                    // Error covers both a failed call and an ok response flagged as an API error.
                    if (login.IsError || login.ResultValue.IsApiError)
                        return LoginResult.Error;

                    // The driver is saved and made current, and app state is reset, only after
                    // every check has passed.
                    driver.LastLoginTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTime;
                    driverManager.CurrentDriver = driverManager.SaveAndClearDriverPin(driver);
                    Main.Current.ResetState();
                    Main.Current.DriverState.IsLoggedIn = true;
                    return LoginResult.Success;
                }
                catch (Exception ex)
                {
                    // Any exception, including one that Result raises for a failed task, becomes
                    // Error.
                    _logger.LogMessage("Error while logging in: " + ex.Message, LogLevel.Error, "GARROTODriver.LoginTask");
                    return LoginResult.Error;
                }
            }

            protected override void OnPostExecute(Object result)
            {
                Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
                switch ((result as AsyncTaskResponse<LoginResult>).Data)
                {
                    case LoginResult.Success:
                        var intent = new Intent(_activity, typeof(MainActivity));
                        // If MainActivity is already in the back stack, the screens above it are
                        // closed; this activity then finishes with Ok.
                        intent.AddFlags(ActivityFlags.ClearTop);
                        _activity.SetResult(Result.Ok);
                        _activity.StartActivity(intent);
                        _activity.Finish();
                        break;
                    case LoginResult.InvalidPin:
                        _fragment?.ShowError(_activity.GetString(Resource.String.InvalidSecurityPIN));
                        break;
                    case LoginResult.LoggedInElsewhere:
                        // Continue reruns the same login with forced set, and Cancel only closes
                        // the dialog.
                        new AlertDialog.Builder(_activity)
                            .SetTitle(Resource.String.LoginErrorTitle)
                            .SetMessage(Resource.String.LoginErrorContinueLoginMessage)
                            .SetPositiveButton(Resource.String.ContinueLoginText, (sender, e) => new LoginTask(_activity, _driverId, _pin, _fragment, true).Execute())
                            .SetNegativeButton(Resource.String.cancel, (sender, e) => { })
                            .Show();
                        break;
                    default:
                        // Without a fragment, as in an auto login, a failure closes the activity.
                        if (_fragment != null)
                            _fragment.ShowError(_activity.GetString(Resource.String.LoginErrorMessage));
                        else
                            _activity.Finish();
                        break;
                }
            }
        }
    }
}
