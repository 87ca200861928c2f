/*
 * Collects who requested a logbook snapshot, together with a location, and returns both to the
 * calling activity as result extras. The submit button starts disabled. When tapped, it validates
 * the name and the driver's period entries and shows an orange error message on failure. It then
 * awaits a location from LocationInputUtil and returns it as JSON under "location", with the name
 * under "requested_by". Cancel returns Result.Canceled with no data, and the location helper
 * created in OnCreate must exist before OnResume forwards to it.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core.Location;
using Driver.Core;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Enums;
using MelreNex.Droid.NZ.Util;
using Android.App;
using Android.Net;
using Android.Provider;
using Android.Text;
using Android.Runtime;
using Cirrious.MvvmCross.Plugins.Messenger;
using System;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Snapshot", Theme = "@style/eroadinputdialog", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class LogbookSnapshotScreenActivity : DialogWithLocationSupport
    {
        public enum MessageType
        {
            SUCCESS,
            ERROR,
            PROGRESS
        }

        private EditText requestedByEditText;
        private Button cancelButton;

		private Driver.Core.ILogger _logger;
        private LocationInputUtil _locationInputHelper;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

			_logger = Mvx.Resolve<Driver.Core.ILogger>();

			var deviceInfo = Mvx.Resolve<Driver.Core.IDeviceInfo>();
			var deviceModel = Mvx.Resolve<Driver.Core.IDeviceModel>();
			var locationManager = Mvx.Resolve<Driver.Core.Location.ILocationManager>();
			var _messenger = Mvx.Resolve<IMvxMessenger>();

			_logger.LogMessage("Starting Snapshot Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogbookSnapshotScreen");

            SetContentView(Resource.Layout.Snapshot);
            SetFinishOnTouchOutside(false);

            setupParentObjects();

            requestedByEditText = FindViewById<EditText>(Resource.Id.snapshotRequestedByEditText);

            cancelButton = FindViewById<Button>(Resource.Id.snapshotCancelButton);
            cancelButton.Click += (sender, e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };

            submitButton.Enabled = false;
            submitButton.Click +=  async (sender, e) =>
            {
                if (ValidateFields())
                {
                    var data = new Intent();
                    // Restricts the result intent to this app's package.
                    data.SetPackage(this.PackageName);

                    // The dialog stays open while the location is awaited; SetResult and Finish
                    // run only after it arrives.
                    var location = await _locationInputHelper.GetLocationFromGpsAndInput();

                    data.PutExtra("location", MelreNex.Core.Shared.Utils.JsonHelper.LocationToJson(location));
                    data.PutExtra("requested_by", requestedByEditText.Text);

                    SetResult(Result.Ok, data);
                    Finish();
                }
            };

            // Created after the click handlers are wired, which works because the submit handler
            // reads this field only when tapped, after OnCreate has returned.
            _locationInputHelper = new LocationInputUtil(this, deviceInfo, locationManager, deviceModel, _messenger, this);
            _locationInputHelper.Init(FragmentManager);
        }

        private bool ValidateFields()
        {
            if (string.IsNullOrWhiteSpace(requestedByEditText.Text))
            {
                ShowMessage(GetString(Resource.String.WarnNameField), MessageType.ERROR);
                return false;
            }
			// A null period list passes this check; only a present but empty list blocks the
			// snapshot.
			if (Main.Current.DriverState.PeriodEntryList != null && Main.Current.DriverState.PeriodEntryList.Count == 0)
            {
                ShowMessage(GetString(Resource.String.WarnLogbookEmpty), MessageType.ERROR);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Updates the message and animates the error message
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="messageType">Message type.</param>
        private void ShowMessage(string message, MessageType messageType)
        {
            var progressBar = FindViewById<ProgressBar>(Resource.Id.message_progress_bar);
            alertTextView.Text = message;
            AnimateMessage(progressBar, messageType);
        }

        /// <summary>
        /// Animates the message.
        /// </summary>
        /// <param name="progressBar">Progress bar.</param>
        /// <param name="messageType">Message type.</param>
        private void AnimateMessage(ProgressBar progressBar, MessageType messageType)
        {
            // Errors run the error animation and turn the text orange; success and progress text
            // is blue, and only progress shows the progress bar.
            switch (messageType)
            {
                case MessageType.ERROR:
                    animateError();
                    alertTextView.SetTextColor(Resources.GetColor(Resource.Color.GARROTO_Orange));
                    progressBar.Visibility = ViewStates.Gone;
                    break;
                case MessageType.SUCCESS:
                    alertTextView.SetTextColor(Resources.GetColor(Resource.Color.GARROTO_Blue));
                    progressBar.Visibility = ViewStates.Gone;
                    break;
                case MessageType.PROGRESS:
                    alertTextView.SetTextColor(Resources.GetColor(Resource.Color.GARROTO_Blue));
                    progressBar.Visibility = ViewStates.Visible;
                    break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Forwards resume to the location helper, which OnCreate must already have created.
            _locationInputHelper.OnResume();
        }
    }
}
