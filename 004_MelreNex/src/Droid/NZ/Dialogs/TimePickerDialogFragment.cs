/*
 * Shows a custom time-picker dialog that limits the choice to a lower and upper bound and returns
 * the chosen TimeSpan through a callback. The constructor stores the initial time and limits in
 * fields and, as tick counts, in the Arguments bundle. OnCreateView restores them from the bundle,
 * so a fragment re-created by the system keeps them. OnCreateView configures the EmiTimePicker,
 * shows the time as 12-hour text, and wires OK and Cancel. OnStart and OnStop attach and detach
 * the value-changed handler that refreshes the text.
 */
using System;
using System.Globalization;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MelreNex.Droid.NZ.MVVMEmiExtensions.EmiTimePicker;

namespace MelreNex.Droid.NZ.Dialogs
{
    public class TimePickerDialogFragment : BaseDialogFragment
    {
        TimeSpan _timeToShow;
        TimeSpan _upperLimit;
        TimeSpan _lowerLimit;
        /// <summary>
        /// Kept only in memory, so after re-creation through the parameterless constructor it is
        /// null and both buttons only dismiss.
        /// </summary>
        private Action<TimeSpan> _dialogResultAction;
        TextView _timeTextView;

        EmiTimePicker _timePicker;

        public TimePickerDialogFragment()
            : base()
        {
        }

        public TimePickerDialogFragment(TimeSpan timeToShow, TimeSpan lowerLimit, TimeSpan upperLimit, Action<TimeSpan> dialogResultAction)
            : base()
        {
            _timeToShow = timeToShow;
            _lowerLimit = lowerLimit;
            _upperLimit = upperLimit;

            var args = Arguments ?? new Bundle();
            // A TimeSpan is fully described by its Ticks, and the constructor in OnCreateView
            // rebuilds the exact value from them; for example, 1:30 is 54,000,000,000 ticks.
            args.PutLong("timeToShow", timeToShow.Ticks);
            args.PutLong("lowerLimit", lowerLimit.Ticks);
            args.PutLong("upperLimit", upperLimit.Ticks);
            Arguments = args;

            _dialogResultAction = dialogResultAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var args = Arguments;
            // Only the timeToShow key is checked, because the constructor always writes all three
            // keys together.
            if (args != null && args.ContainsKey("timeToShow"))
            {
                _timeToShow = new TimeSpan(args.GetLong("timeToShow"));
                _lowerLimit = new TimeSpan(args.GetLong("lowerLimit"));
                _upperLimit = new TimeSpan(args.GetLong("upperLimit"));
            }

            var view = inflater.Inflate(Resource.Layout.layout_time_picker, container, false);

            _timeTextView = view.FindViewById<TextView>(Resource.Id.dialog_time_text);
            _timePicker = view.FindViewById<EmiTimePicker>(Resource.Id.dialog_timepicker);

            _timePicker.UpperLimit = _upperLimit;
            _timePicker.LowerLimit = _lowerLimit;

            _timePicker.Value = _timeToShow;
            _timePicker.Initialised = true;

            // Called once here so the text shows the starting time before any change event, since
            // the handler is attached only in OnStart.
            DisplayValue();

            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            var cancelButton = view.FindViewById<Button>(Resource.Id.dialog_cancel_button);
            // Cancel still calls back, passing the original time, so the caller always receives a
            // value.
            cancelButton.Click += (a, b) => { 
                if (_dialogResultAction != null)
                    _dialogResultAction(_timeToShow);

                Dismiss();
            };

            var okButton = view.FindViewById<Button>(Resource.Id.dialog_ok_button);
            okButton.Click += (a, b) => { 

                if (_dialogResultAction != null)
                    _dialogResultAction(_timePicker.Value);

                Dismiss(); 
            };
            
            return view;
        }

        /// <summary>
        /// Reacts to every picker change by reformatting the text from the picker's current value.
        /// </summary>
        void _timePicker_ValueChanged(object sender, EventArgs e)
        {
            DisplayValue();
        }

        public override void OnStart()
        {
            base.OnStart();
            // OnCreateView has already assigned _timePicker, and each attach here is paired with
            // the removal in OnStop.
            _timePicker.ValueChanged += _timePicker_ValueChanged;
        }


        public override void OnStop()
        {
            _timePicker.ValueChanged -= _timePicker_ValueChanged;
            base.OnStop();
        }

        void DisplayValue()
        {
            // The TimeSpan's ticks become a time on day one of year 1. For example, 13:05 becomes
            // 1:05 PM of that day, and a span of 24 hours or more rolls into the next day, so only
            // the time part is shown.
            var dateTime = new DateTime(_timePicker.Value.Ticks);

            // InvariantCulture fixes the AM and PM designators to "AM" and "PM" whatever the
            // device language is.
            _timeTextView.Text = dateTime.ToString("h:mm tt", CultureInfo.InvariantCulture);
        }

    }
}
