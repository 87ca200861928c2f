/*
 * Shows a custom date-picker dialog that limits the choice to a lower and upper bound and hands
 * the result to a callback. The constructor stores the initial date and both limits in fields and
 * also in the Arguments bundle. OnCreateView reads them back from the bundle, so they survive when
 * the system re-creates the fragment through the parameterless constructor. OnCreateView then
 * inflates the layout, fills a day text and a year text, configures the EmiDatePicker and wires
 * the OK and Cancel buttons. OnStart and OnStop attach and detach the handler that keeps both
 * texts in step with the picker.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Droid.NZ.MVVMEmiExtensions.EmiDatePicker;


namespace MelreNex.Droid.NZ.Dialogs
{
    public class DatePickerDialogFragment : BaseDialogFragment
    {
        DateTime _dateToShow;
        DateTime _upperLimit;
        DateTime _lowerLimit;
        /// <summary>
        /// The callback is held only in this field, not in Arguments, so a fragment re-created
        /// through the parameterless constructor has none, and both buttons then only dismiss.
        /// </summary>
        private Action<DateTime> _dialogResultAction;
        TextView _dateTextView;
        TextView _yearTextView;

        //Picker may be a View
        EmiDatePicker _datePicker;

        public DatePickerDialogFragment()
            : base()
        {
        }

        public DatePickerDialogFragment(DateTime dateToShow, DateTime lowerLimit, DateTime upperLimit, Action<DateTime> dialogResultAction)
            : base()
        {
            _dateToShow = dateToShow;
            _lowerLimit = lowerLimit;
            _upperLimit = upperLimit;

            // ToBinary packs the ticks and the DateTime Kind into one long that the bundle can
            // hold; FromBinary in OnCreateView reverses it.
            var args = Arguments ?? new Bundle();
            args.PutLong("dateToShow", dateToShow.ToBinary());
            args.PutLong("lowerLimit", lowerLimit.ToBinary());
            args.PutLong("upperLimit", upperLimit.ToBinary());
            Arguments = args;

            _dialogResultAction = dialogResultAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Bundle values take precedence over the fields. Only the dateToShow key is checked,
            // because the constructor always writes all three keys together.
            var args = Arguments;
            if (args != null && args.ContainsKey("dateToShow"))
            {
                _dateToShow = DateTime.FromBinary(args.GetLong("dateToShow"));
                _lowerLimit = DateTime.FromBinary(args.GetLong("lowerLimit"));
                _upperLimit = DateTime.FromBinary(args.GetLong("upperLimit"));
            }

            var view = inflater.Inflate(Resource.Layout.layout_date_picker, container, false);

            _dateTextView = view.FindViewById<TextView>(Resource.Id.dialog_date_text);
            // The text is formatted with the current culture; for example, the 5th of March on a
            // Tuesday shows as "Tue, Mar 5" in English, with the year shown in its own text below.
            _dateTextView.Text = _dateToShow.ToString("ddd, MMM d");

            _yearTextView = view.FindViewById<TextView>(Resource.Id.dialog_year_text);
            _yearTextView.Text = _dateToShow.ToString("yyyy");

            _datePicker = view.FindViewById<EmiDatePicker>(Resource.Id.dialog_datepicker);

            _datePicker.Value = _dateToShow;
            _datePicker.CalendarViewShown = false;

            _datePicker.LowerLimit = _lowerLimit;
            _datePicker.UpperLimit = _upperLimit;

            _datePicker.Initialised = true;

            //Rather than specify the NoTitle requirement in the .axml, use the override below
            //http://stackoverflow.com/questions/2215539/hide-title-bar-from-the-activity-level-in-android
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            var cancelButton = view.FindViewById<Button>(Resource.Id.dialog_cancel_button);
            // Cancel still invokes the callback, but passes the date the dialog opened with, so
            // the caller gets the unchanged value instead of no call.
            cancelButton.Click += (a, b) => {
                if (_dialogResultAction != null)
                    _dialogResultAction(_dateToShow);

                Dismiss();
            };
            
            var okButton = view.FindViewById<Button>(Resource.Id.dialog_ok_button);
                // OK passes whatever value the picker holds at the moment of the click.
                okButton.Click += (a, b) => { 

                    if (_dialogResultAction != null)
                        _dialogResultAction(_datePicker.Value);

                    Dismiss(); 
                };
            
            return view;
        }

        /// <summary>
        /// Rewrites both header texts from the picker's current value, using the same formats that
        /// OnCreateView used.
        /// </summary>
        void _datePicker_ValueChanged(object sender, EventArgs e)
        {
            _dateTextView.Text = _datePicker.Value.ToString("ddd, MMM d");
            _yearTextView.Text = _datePicker.Value.ToString("yyyy");
        }

        public override void OnStart()
        {
            base.OnStart();
            // The handler is attached here because OnCreateView has already assigned _datePicker.
            // Pairing this with the removal in OnStop keeps handlers from stacking over repeated
            // start and stop cycles.
            _datePicker.ValueChanged += _datePicker_ValueChanged;
        }


        public override void OnStop()
        {
            _datePicker.ValueChanged -= _datePicker_ValueChanged;
            base.OnStop();
        }

    }
}
