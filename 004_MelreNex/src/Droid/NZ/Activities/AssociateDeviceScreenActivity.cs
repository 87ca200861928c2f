/*
 * Runs the device-authorisation screen. The user types an auth code, must tick an agreement
 * checkbox (the terms dialog's Accept button can tick it too), and submitting hands the code to
 * ConfigureDevice, which calls the auth service on a background thread. On success it builds an
 * activation model, starts a vehicle refresh, starts the sync services and relaunches MainActivity
 * as a fresh task. On failure it picks one of several alert dialogs on the UI thread. Every
 * service is resolved from the MvvmCross container in OnCreate, so the other methods depend on
 * OnCreate having run first.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.Dialogs;
using MelreNex.Droid.NZ.Listeners;
using MelreNex.Droid.NZ.Services;
using MelreNex.Droid.NZ.Util;
using Firebase.Iid;
using Driver.Core;
using Driver.Core.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Repository;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Authorise Device", Icon = "@drawable/ic_launcher_garroto", WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AssociateDeviceScreenActivity : TrackedActivity
    {
        /// <summary>
        /// Intent extra key read once in OnCreate; ConfigureDevice uses the value as the URL lookup
        /// code, stores it in prefs and uses it to choose the logbook registration number.
        /// </summary>
        public const string INTENT_PARAM_COUNTRY_CODE = "country_code";
        private string countryCode;

        /// <summary>
        /// Both texts survive activity recreation through the instance-state bundle; the error text
        /// is passed to InvalidAssociationAlertDialog when a code is refused.
        /// </summary>
        private string remainingLockOutTimeText;
        private string failedAssociationErrorText;

        private IAssociationManager _associationManager;
        private Driver.Core.ILogger _logger;
        private Driver.Core.IDeviceModel _deviceModel;
        private Driver.Core.IAuthService _authService;
        private IVehicleManager _vehicleManager;
        private Driver.Core.IVehicleService _vehicleService;
        private ILogbookManager _logbookManager;
        private Driver.Core.ISettingsUpdateService _settingsUpdateService;
        private IAppConfigurationManager _appConfigurationManager;
        private Driver.Core.IAppCenterTrackUtils _appCenter;

        private static CommonFunctions CF = new CommonFunctions();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // These fields stay null until this point, so menu handling and ConfigureDevice must
            // not run before OnCreate.
            _logger = Cirrious.CrossCore.Mvx.Resolve<Driver.Core.ILogger>();
            _associationManager = Cirrious.CrossCore.Mvx.Resolve<IAssociationManager>();
            _deviceModel = Cirrious.CrossCore.Mvx.Resolve<Driver.Core.IDeviceModel>();
            _authService = Cirrious.CrossCore.Mvx.Resolve<Driver.Core.IAuthService>();
            _vehicleManager = Cirrious.CrossCore.Mvx.Resolve<IVehicleManager>();
            _vehicleService = Cirrious.CrossCore.Mvx.Resolve<Driver.Core.IVehicleService>();
            _logbookManager = Cirrious.CrossCore.Mvx.Resolve<ILogbookManager>();
            _appCenter = Cirrious.CrossCore.Mvx.Resolve<Driver.Core.IAppCenterTrackUtils>();
            _settingsUpdateService = Cirrious.CrossCore.Mvx.Resolve<Driver.Core.ISettingsUpdateService>();
            _appConfigurationManager = Cirrious.CrossCore.Mvx.Resolve<IAppConfigurationManager>();

            _logger.LogMessage("Starting GARROTO Configure Device Screen - OnCreate.", Driver.Core.LogLevel.Info);
            SetContentView(Resource.Layout.configure_device_screen);
            if (ActionBar != null)
            {
                ActionBar.SetHomeButtonEnabled(true);
                ActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            countryCode = Intent.GetStringExtra(INTENT_PARAM_COUNTRY_CODE);

            var authToken = FindViewById<EditText>(Resource.Id.txt_auth_token);
            var submitButton = FindViewById<Button>(Resource.Id.btn_submit);
            // The keyboard's done action is routed through SubmitOnDoneActionListener, which is
            // given the submit button.
            authToken.SetOnEditorActionListener(new SubmitOnDoneActionListener(submitButton));

            var chkAgree = FindViewById<CheckBox>(Resource.Id.chk_agree);
            submitButton.Click += (sender, e) =>
            {
                // ConfigureDevice has already copied the text by the time the field is cleared, so
                // clearing it does not affect the request.
                if (chkAgree.Checked)
                {
                    ConfigureDevice(authToken.Text);
                    authToken.Text = string.Empty;
                }
            };
            // The button starts disabled and then follows the checkbox. Setting Checked from the
            // terms dialog also raises CheckedChange, so accepting the terms enables submit as
            // well.
            submitButton.Enabled = false;
            chkAgree.CheckedChange += (sender, e) =>
            {
                submitButton.Enabled = chkAgree.Checked;
            };

            var btnTandCs = FindViewById<Button>(Resource.Id.btn_terms_conditions);
            btnTandCs.Click += (sender, e) => { ShowTermsAndConditions(); };

            // Runs on every OnCreate, including recreation, so the same report can be sent more
            // than once.
            ReportIfReinstallWithError();
        }

        /// <summary>
        /// Blocks the calling thread until the AppCenter install-id task completes, and returns
        /// null when no id is available.
        /// </summary>
        private String GetAppCenterId()
        {
            var getId = Microsoft.AppCenter.AppCenter.GetInstallIdAsync();
            getId.Wait();
            var idHolder = getId.Result;
            if (!idHolder.HasValue)
            {
                return null;
            }
            else
            {
                return idHolder.Value.ToString();
            }
        }

        /// <summary>
        /// Returns null only when both are missing, which suppresses the report. For example, an
        /// active association with no logbook entry gives "Auth page: Has Auth No Entry".
        /// </summary>
        private String AppCenterMessage(DeviceActivationModel assoication, LogbookEntry entry)
        {
            if (assoication == null && entry == null)
            {
                return null;
            }
            else
            {
                String authPart = assoication == null ? "No Auth" : "Has Auth";
                String logbookPart = entry == null ? "No Entry" : "Has Entry";

                return $"Auth page: {authPart} {logbookPart}";
            }
        }

        /// <summary>
        /// Looks in the local database for an active association and the last logbook entry. If
        /// both are null, nothing is reported.
        /// </summary>
        private void ReportIfReinstallWithError()
        {
            var association = GARROTODriverDatabase.GetActiveAssociation<DeviceActivationModel>();
            var logbookEntry = GARROTODriverDatabase.GetLastLogbookEntry();
            var appCenterMessage = AppCenterMessage(association, logbookEntry);
            if (appCenterMessage != null)
            {
                new AppCenterReporter().Report(appCenterMessage);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            return true;
        }

        /// <summary>
        /// Sign-out deletes all logbook entries and rules, resets Main's state and starts
        /// ForceLogoutScreenActivity in a new task. Settings opens AppSettingsActivity, the numeric
        /// id finishes this screen, and every other id goes to the base class.
        /// </summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            int itemId = item.ItemId;
            if (itemId != 16908332)
            {
                if (itemId != Resource.Id.action_settings)
                {
                    if (itemId != Resource.Id.action_sign_out)
                    {
                        return base.OnMenuItemSelected(featureId, item);
                    }
                    _logbookManager.DeleteLogbookEntriesAll();
                    Cirrious.CrossCore.Mvx.Resolve<ILogbookRuleManager>().DeleteLogbookRulesAll();
                    Main.Current.ResetState();
                    Intent intent = new Intent(this, typeof(ForceLogoutScreenActivity));
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                    return true;
                }
                StartActivity(new Intent(this, typeof(AppSettingsActivity)));
                return true;
            }
            Finish();
            return true;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These key strings must match the ones read in OnRestoreInstanceState exactly,
            // misspellings included.
            outState.PutString("lockedOutRemainingMinsText", remainingLockOutTimeText);
            outState.PutString("failedAssociatonErrorMessage", failedAssociationErrorText);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // A missing key falls back to an empty string rather than null.
            remainingLockOutTimeText = savedInstanceState.GetString("lockedOutRemainingMinsText", string.Empty);
            failedAssociationErrorText = savedInstanceState.GetString("failedAssociatonErrorMessage", string.Empty);
        }

        /// <summary>
        /// The dialog, prefs write and manager loading happen on the calling UI thread before the
        /// request thread starts. The code is upper-cased and trimmed, so " abc12 " is sent as
        /// "ABC12".
        /// </summary>
        private void ConfigureDevice(string authToken)
        {

            DialogFragment progressDialog = new AssociationProgressDialog();
            progressDialog.Show(FragmentManager, "associationProgressDialog");
            Main.Current.StoreCountryCodeInPrefs(countryCode);
            Main.Current.LoadManagers();

            // The async lambda's thread ends at the first await, and the rest continues without
            // the UI context, so UI work below goes through RunOnUiThread.
            new System.Threading.Thread(async () =>
            {
                _logger.LogMessage("Creating Web Service Device association Request.", Driver.Core.LogLevel.Info);

                // Set before AuthorizedDevice runs on this same thread, so anything reading the
                // lookup code during the call sees this screen's country.
                _appConfigurationManager.CurrentUrlLookupCode = countryCode;

                _logger.LogMessage("Saving device activation data.", Driver.Core.LogLevel.Info);

                var result = await _authService.AuthorizedDevice(authToken.ToUpper().Trim());

                var commonSettings = new AppSettingsManager();
                // Saved whatever the auth outcome. Equals is case-sensitive, so only exactly "NZ"
                // gets the fixed number and every other code, "nz" included, gets an empty string.
                commonSettings.SaveLogbookRegistrationNumber(countryCode.Equals("NZ") ? "ERDe10114" : "");

                // The success branch receives the organisation and optional vehicle; the error
                // branch receives a typed error matched below.
                result.Match(success =>
                {
                    var association = new DeviceActivationModel()
                    {
                        IsActive = true,
                        OrganisationId = success.OrgId
                    };

                    // An absent vehicle id is stored as null rather than left unset.
                    success.VehicleId.Match(x => association.AssociatedVehicleId = x, () => association.AssociatedVehicleId = null);
                    // Returns immediately because the fetch runs on its own thread, so vehicles
                    // may still be loading when MainActivity starts.
                    LoadVehiclesFromDepot(association);
                    RunOnUiThread(() => Toast.MakeText(this, GetString(Resource.String.login_success), ToastLength.Long).Show());
                    // The message download service is started only when messaging is reported as
                    // available.
                    if (_associationManager.MessagingAvailability == MessagingAvailability.Available)
                    {
                        Intent intent = new Intent(this, typeof(MessagingSyncService));
                        intent.SetAction(MessageAction.GetAllRemoteMessagesServiceIntent.ToString());
                        intent.SetPackage(ApplicationContext.PackageName);
                        StartService(intent);
                    }

                    var intentService = new Intent(this, typeof(SettingsSyncService));
                    intentService.SetPackage(ApplicationContext.PackageName);
                    // The current Firebase token goes to the settings sync service as
                    // registration_id.
                    intentService.PutExtra("registration_id", FirebaseInstanceId.Instance.Token);
                    StartService(intentService);

                    _settingsUpdateService.UpdateSettings();

                    Intent  intentActivity = new Intent(this, typeof(MainActivity));
                    // ClearTask with NewTask makes MainActivity the root of a fresh task, so Back
                    // cannot return to this screen.
                    intentActivity.AddFlags(ActivityFlags.ClearTop);
                    intentActivity.AddFlags(ActivityFlags.ClearTask);
                    intentActivity.AddFlags(ActivityFlags.NewTask);

                    StartActivity(intentActivity);
                }, error => {

                    // Dialogs and the FragmentManager need the main thread. The progress dialog is
                    // dismissed only after the matching error dialog has been shown.
                    RunOnUiThread(() =>
                    {
                        error.Match(
                            validation: () => new ValidationAlertDialog().Show(FragmentManager, "validationAlertDialog"),
                            methodException: unhandled => new WebServiceErrorAlertDialog().Show(FragmentManager, "webServiceRequestErrorAlertDialog"),
                            webException: webError =>
                            {
                                // Offline and timeout share one dialog. 5xx counts as server down
                                // and 4xx (a 401 included) as an invalid code. Anything else falls back to the
                                // generic web-service error.
                                if (webError.IsDeviceOffline || webError.IsTimeout)
                                {
                                    new NotOnlineAlertDialog().Show(FragmentManager, "notOnlineAlertDialog");
                                }
                                else if (webError.IsServerError)
                                {
                                    new ServerDownAlertDialog().Show(FragmentManager, "webServiceRequestErrorAlertDialog");
                                }
                                else if (webError.IsClientError || webError.IsInvalidAuthToken)
                                {
                                    // A refused code is kept as an inactive activation; the splash screen's
                                    // CheckLockApp locks the app after five of them in five minutes.
                                    Cirrious.CrossCore.Mvx.Resolve<IDatabaseManager>().SaveItem((MelreNex.Core.Shared.Models.Interfaces.IBaseAutoIncrementModel)new DeviceActivationModel { IsActive = false, Timestamp = DateTime.Now });
                                    new InvalidAssociationAlertDialog(failedAssociationErrorText).Show(FragmentManager, "invalidAssociationAlertDialog");
                                }
                                else
                                {
                                    new WebServiceErrorAlertDialog().Show(FragmentManager, "webServiceRequestErrorAlertDialog");
                                }
                            }
                        );

                        progressDialog.Dismiss();
                    });
                });
            }).Start();
        }

        /// <summary>
        /// Resets Main's state, then fetches vehicles on a separate thread. On success the stored
        /// list is replaced; on error nothing is changed, so previously saved vehicles remain.
        /// </summary>
        private void LoadVehiclesFromDepot(DeviceActivationModel activationData)
        {
            Main.Current.ResetState();
            new System.Threading.Thread(async () =>
            {
                var vehicleResult = await _vehicleService.GetVehicles();
                vehicleResult.Match(
                success => {
                    var vehicles = success.ToList();
                    var vehiclesList = new List<VehicleModel>();

                    foreach (var vehicle in vehicles)
                    {
                        // Each depot vehicle maps one-to-one: its Id becomes DepotId, and the hubo
                        // reading becomes LastOdoReading.
                        vehiclesList.Add(new VehicleModel(vehicle.RegistrationPlate, vehicle.Model)
                        {
                                DepotId = vehicle.Id,
                                DisplayName = vehicle.DisplayName,
                                Make = vehicle.Make,
                                LastOdoReading = vehicle.Hubo.Reading
                        });
                    }
                    // Delete-then-save replaces the whole list, so vehicles missing from the
                    // response are dropped instead of merged.
                    _vehicleManager.DeleteAllVehicles();
                    _vehicleManager.SaveVehicles(vehiclesList);
                },
                error =>
                {
                });
            }).Start();
        }

        private void RemoveProgressDialog(string tag)
        {
            // Does nothing when no fragment carries the tag. CommitAllowingStateLoss lets the
            // removal go through even after instance state has been saved.
            Fragment fragment = FragmentManager.FindFragmentByTag(tag);
            if (fragment != null)
            {
                FragmentTransaction fragmentTransaction = FragmentManager.BeginTransaction();
                fragmentTransaction.Remove(fragment);
                fragmentTransaction.CommitAllowingStateLoss();
            }
        }

        /// <summary>
        /// Shows the bundled terms.html in a WebView dialog. Accept ticks the agreement checkbox,
        /// which enables submit through its CheckedChange handler, and Cancel or a touch outside
        /// just closes it.
        /// </summary>
        private void ShowTermsAndConditions()
        {
            var builder = new AlertDialog.Builder(this, Resource.Style.ImageDialogTheme);

            var termsAndConditionsDialog = LayoutInflater.Inflate(Resource.Layout.terms_and_conditions_dialog, null, false);
            var tandcView = termsAndConditionsDialog.FindViewById<Android.Webkit.WebView>(Resource.Id.wvTerms);
            tandcView.LoadUrl("file:///android_asset/terms.html");
            builder.SetView(termsAndConditionsDialog);

            var dialog = builder.Create();
            dialog.SetCanceledOnTouchOutside(true);

            var btnPositive = termsAndConditionsDialog.FindViewById<Button>(Resource.Id.btnAccept);
            btnPositive.Click += (sender, e) => {
                var agree = FindViewById<CheckBox>(Resource.Id.chk_agree);
                agree.Checked = true;
                dialog.Dismiss();
            };

            var btnNegative = termsAndConditionsDialog.FindViewById<Button>(Resource.Id.btnCancel);
            btnNegative.Click += (sender, e) => {
                dialog.Dismiss();
            };

            dialog.Show();

            // The inflated view gets parents only once Show has attached it, so the background
            // must be set after dialog.Show(); the null checks cover a different hierarchy.
            if (termsAndConditionsDialog.Parent != null && termsAndConditionsDialog.Parent.Parent != null)
            {
                ((View)termsAndConditionsDialog.Parent.Parent).SetBackgroundResource(Resource.Drawable.dialog_title);
            }
        }
    }
}
