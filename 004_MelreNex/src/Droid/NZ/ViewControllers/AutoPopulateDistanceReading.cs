/*
 * Execute shows the progress view, subscribes to the messenger for the background task's
 * completion message and only then starts the task. OnReadingRetrieved accepts only the message
 * from the task this instance started and drops the subscription. Then, on the UI thread, it hides
 * the progress view and writes the converted, rounded reading. Finally it watches the field so
 * that later edits are reported against the value it wrote.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.NZ.BackgroundTasks;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Utils;

namespace MelreNex.Droid.NZ.ViewControllers
{
    /// <summary>
    /// Fills the distance reading field with the vehicle's last reading at the depot, fetched in
    /// the background while the progress view shows. The reading filled in goes to
    /// toggleOdometerSearch; when the driver then types another reading, onDistanceReadingOverride
    /// hears the depot value and the typed one.
    /// </summary>
    public class AutoPopulateDistanceReading
    {
        private readonly Activity _activity;
        private readonly long? _vehicleDepotId;
        private readonly TextView _distanceReadingView;
        private readonly View _progressView;
        private readonly OnDistanceReadingOverride _onDistanceReadingOverride;
        private readonly bool _isModuleEnabled;
        /// <summary>
        /// When true, a field that already holds text is left as it is, and nothing is written or
        /// watched.
        /// </summary>
        private readonly bool _keepExistingReading;
        private readonly OnAutoPopulateDistanceReading _toggleOdometerSearch;
        private AutoPopulateDistanceReadingTask _task;
        private MvxSubscriptionToken _token;
        /// <summary>
        /// The text this class wrote into the field; each later edit is compared with it.
        /// </summary>
        private string _populatedReading;

        public AutoPopulateDistanceReading(Activity activity, long? vehicleDepotId, TextView distanceReadingView, View progressView,
            OnDistanceReadingOverride onDistanceReadingOverride, bool isModuleEnabled, bool keepExistingReading = false,
            OnAutoPopulateDistanceReading toggleOdometerSearch = null)
        {
            _activity = activity;
            _vehicleDepotId = vehicleDepotId;
            _distanceReadingView = distanceReadingView;
            _progressView = progressView;
            _onDistanceReadingOverride = onDistanceReadingOverride;
            _isModuleEnabled = isModuleEnabled;
            _keepExistingReading = keepExistingReading;
            _toggleOdometerSearch = toggleOdometerSearch;
        }

        /// <summary>
        /// Returns at once; the field is filled when the depot answers.
        /// </summary>
        public void Execute()
        {
            if (_progressView != null)
                _progressView.Visibility = ViewStates.Visible;

            _task = new AutoPopulateDistanceReadingTask(_vehicleDepotId);
            // Subscribing before _task.Execute means the completion message cannot arrive before
            // the handler exists. The strong reference keeps the handler alive until the token is
            // disposed.
            _token = Mvx.Resolve<IMvxMessenger>().Subscribe<AutoPopulateDistanceReadingTaskCompleteMessage>(OnReadingRetrieved, MvxReference.Strong);
            _task.Execute();
        }

        private void OnReadingRetrieved(AutoPopulateDistanceReadingTaskCompleteMessage message)
        {
            // Other instances' tasks post the same message type, so a message from any task but
            // this one is ignored.
            if (message.Sender != _task)
                return;
            // Disposing here means the handler runs at most once per Execute.
            _token.Dispose();

            _activity.RunOnUiThread(() =>
            {
                if (_progressView != null)
                    _progressView.Visibility = ViewStates.Gone;
                // A null result leaves the field untouched, but the progress view has already been
                // hidden.
                if (message.Result == null || (_keepExistingReading && !string.IsNullOrEmpty(_distanceReadingView.Text)))
                    return;

                var countryCode = Mvx.Resolve<IAppConfigurationManager>().CountryCode;
                var reading = LocalisedDistance.ConvertKmForDisplayToUserLocale(countryCode, message.Result.LastOdoReading);
                // Rounded to a whole number and written without culture formatting: a converted
                // 12345.6 gives "12346". Math.Round rounds halves to even, so 12344.5 gives
                // "12344".
                _populatedReading = Math.Round(reading).ToString(CultureInfo.InvariantCulture);
                _distanceReadingView.Text = _populatedReading;
                _toggleOdometerSearch?.Invoke(_populatedReading);
                _distanceReadingView.TextChanged += (sender, e) =>
                {
                    // Fires on every change that differs from the written value, including a
                    // cleared field, each time passing the current text. Typing the written value
                    // back calls nothing.
                    if (_distanceReadingView.Text != _populatedReading)
                        _onDistanceReadingOverride?.Invoke(_populatedReading, _distanceReadingView.Text);
                };
            });
        }
    }
}
