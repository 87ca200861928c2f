/*
 * Dialog that takes an email address, checks it, and records a snapshot request as a new logbook
 * entry carrying the snapshot id, the email and the driver id. A valid Email tap first restores
 * any missing current driver, vehicle and logbook period from app settings. It then saves the
 * entry, appends it to the manager's period list and starts the events push job before closing
 * with Ok; Cancel closes with Canceled. The logbook sync receiver is registered only between
 * OnResume and OnPause.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.BroadcastReceivers;
using MelreNex.Droid.NZ.JobScheduler;
using System;
using System.Text.RegularExpressions;
using Android.Views.Animations;

using IMenu = Android.Views.IMenu;

using Cirrious.CrossCore;
using MelreNex.Droid.NZ.Util;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Snapshot Email", Theme = "@style/eroadinputdialog", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class LogbookSnapshotEmailScreenActivity : TrackedActivity
    {
        /// <summary>
        /// Extra key for the snapshot id, which is stored in the entry as the SNAPSHOT_ID
        /// attribute.
        /// </summary>
        public const string INTENT_PARAM_SNAPSHOT_ID = "snapshot_id";

        LinearLayout mainLayout;
        EditText emailTextView;
        TextView alertTextView;
        Button cancelButton;
        ICommonFunctions _commonFunctions;

        IDeviceModel _deviceModel;

        protected override void OnResume()
        {
            base.OnResume();
            // Paired with Destroy in OnPause so the receiver is active only while the screen is in
            // the foreground.
            LogbookSyncBroadcastReceiver.Init(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
            LogbookSyncBroadcastReceiver.Destroy(this);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.logbook_email_screen);
            // Touches outside the dialog do not close it.
            SetFinishOnTouchOutside(false);

            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            mainLayout = FindViewById<LinearLayout>(Resource.Id.main_layout);
            alertTextView = FindViewById<TextView>(Resource.Id.validation_message);
            emailTextView = FindViewById<EditText>(Resource.Id.email_input);
            TextView instructionTextView = FindViewById<TextView>(Resource.Id.enter_email_instruction);
            // Online state is read once here; the text is not updated if connectivity changes
            // while the dialog is open.
            instructionTextView.TextFormatted = HtmlUtil.FromHtml(GetString(_deviceModel.IsOnline ? Resource.String.email_snapshot_instruction : Resource.String.email_snapshot_instruction_offline));

            cancelButton = FindViewById<Button>(Resource.Id.cancel_button);
            cancelButton.Click += delegate
            {
                //Send fail result
                SetResult(Result.Canceled);
                Finish();
            };

            Button emailButton = FindViewById<Button>(Resource.Id.email_button);
            emailButton.Click += delegate
            {
                // Nothing below runs on invalid input; validateEmailInput has already shown the
                // reason.
                if (validateEmailInput())
                {
                    var timeManager = Mvx.Resolve<ITimeManager>();
                    var driverManager = Mvx.Resolve<IDriverManager>();
                    var vehicleManager = Mvx.Resolve<IVehicleManager>();
                    var logbookManager = Mvx.Resolve<ILogbookManager>();
                    var logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
                    var appSettings = Mvx.Resolve<IAppSettingsManager>().GetAppSettings();

                    // An id of -1 or less in settings means no saved driver, and CurrentDriver
                    // stays null.
                    if (driverManager.CurrentDriver == null)
                    {
                        long driverId = appSettings.DriverId;
                        if (driverId > -1)
                        {
                            driverManager.CurrentDriver = driverManager.GetDriverByDepotId(driverId) as DriverModel;
                        }
                    }

                    if (vehicleManager.CurrentVehicle == null)
                    {
                        long vehicleId = appSettings.VehicleId;
                        if (vehicleId > -1)
                        {
                            // GetVehicleByDepotId makes the vehicle it loads the current one, which
                            // the CurrentVehicle reads below use.
                            vehicleManager.GetVehicleByDepotId(vehicleId);
                        }
                    }

                    // The period and its entries are loaded only when none is current; a null
                    // driver DepotId is looked up as 0.
                    if (logbookEntryManager.CurrentPeriod == null)
                    {
                        logbookEntryManager.CurrentPeriod = logbookManager.GetActiveLogbookPeriodByDriverId(driverManager.CurrentDriver.DepotId ?? 0) as LogbookPeriod;
                        logbookEntryManager.PeriodEntryList = logbookEntryManager.GetLogbookEntriesByPeriod(logbookEntryManager.CurrentPeriod, true);
                    }

                    // The entry starts unconfirmed by the depot and takes the current time plus
                    // the current vehicle's last odometer reading and registration.
                    var entry = new LogbookEntry();
                    entry.Period = logbookEntryManager.CurrentPeriod.Id;
                    entry.EventType = LogbookEventType.SnapshotRequest;
                    entry.EntryType = LogbookEntryType.Default;
                    entry.DepotStatus = LogbookEntryDepotStatus.Unconfirmed;
                    entry.EntryTimeStamp = timeManager.CurrentDateTime;
                    entry.Odo = vehicleManager.CurrentVehicle.LastOdoReading;
                    entry.VehicleRego = vehicleManager.CurrentVehicle.Registration;
                    var snapshotId = this.Intent.GetStringExtra(INTENT_PARAM_SNAPSHOT_ID);
                    var validatedEmail = emailTextView.Text;
                    // Attributes are chained: each call takes the previous string and adds one
                    // key, starting from an empty string.
                    var formattedAttribute = _commonFunctions.SetAttributeValue("", "SNAPSHOT_ID", snapshotId);
                    formattedAttribute = _commonFunctions.SetAttributeValue(formattedAttribute, "EMAIL", validatedEmail);
                    formattedAttribute = _commonFunctions.SetAttributeValue(formattedAttribute, "DRIVER_ID", driverManager.CurrentDriver.DepotId.ToString());
                    entry.Attributes = formattedAttribute;

                    // The saved entry returned by SaveLogbookEntry is appended so the in-memory
                    // period list matches storage.
                    logbookEntryManager.PeriodEntryList.Add(logbookManager.SaveLogbookEntry(entry));

                    // Starts the events push job, then returns Ok and closes.
                    EventsPushJobSchduler.RunJob(this);
                    SetResult(Result.Ok);
                    Finish();
                }
            };
        }

        /// <summary>
        /// Returns false after showing a reason when the input is blank or whitespace or does not
        /// match the pattern; returns true otherwise.
        /// </summary>
        private bool validateEmailInput()
        {
            if (string.IsNullOrWhiteSpace(emailTextView.Text))
            {
                showMessage(GetString(Resource.String.empty_email_input));
                return false;
            }
            else
            {
                var emailRegex = "^([0-9a-zA-Z]([-\\.\\w]*[0-9a-zA-Z])?@([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,9})$";

                if (!Regex.Match(emailTextView.Text, emailRegex).Success)
                {
                    showMessage(GetString(Resource.String.invalid_email_input));
                    return false;
                }
            }
            return true;
        }

        private void showMessage(string message)
        {
            // Error-coloured text plus a shake of the whole layout marks the failed input.
            alertTextView.Text = message;
            alertTextView.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.error_text));
            Animation shake = AnimationUtils.LoadAnimation(this, Resource.Animation.shake);
            mainLayout.StartAnimation(shake); 
        }


    }
}
