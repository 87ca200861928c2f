/*
 * Keeps a 24-hour TimeSpan in Value, clamped into LowerLimit..UpperLimit, and mirrors it onto the
 * native Hour and Minute. User changes arrive through the TimeChanged handler and go to
 * InternalSetValueAndRaiseChanged, which clamps, pushes any clamped result back to the picker and
 * raises ValueChanged once Initialised is set; setting Value never raises it. _settingTime marks
 * the writes made by ShowValue so they are not taken for user changes.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelreNex.Droid.NZ.MVVMEmiExtensions.EmiTimePicker
{
    /// <summary>
    /// A 24-hour time picker with a bindable Value kept between LowerLimit and UpperLimit.
    /// Changes are reported (ValueChanged) only once Initialised is set.
    /// </summary>
    public class EmiTimePicker : TimePicker
    {
        TimeSpan _value;
        bool _settingTime;

        public event EventHandler ValueChanged;

        public TimeSpan LowerLimit { get; set; } = TimeSpan.Zero;
        public TimeSpan UpperLimit { get; set; } = new TimeSpan(23, 59, 59);
        public bool Initialised { get; set; }

        public EmiTimePicker(Context context) : base(context)
        {
            Init();
        }

        public EmiTimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        void Init()
        {
            SetIs24HourView(true);
            // Starts from whatever time the native picker shows, with seconds set to zero; this
            // first value is not clamped.
            _value = new TimeSpan(Hour, Minute, 0);
            TimeChanged += (sender, args) =>
            {
                if (!_settingTime)
                    InternalSetValueAndRaiseChanged(new TimeSpan(args.HourOfDay, args.Minute, 0));
            };
        }

        public TimeSpan Value
        {
            get { return _value; }
            set
            {
                _value = Clamp(value);
                ShowValue();
            }
        }

        TimeSpan Clamp(TimeSpan value)
        {
            if (value < LowerLimit)
                return LowerLimit;
            if (value > UpperLimit)
                return UpperLimit;
            return value;
        }

        void ShowValue()
        {
            // Without this flag, setting Hour and Minute fires TimeChanged and would feed the
            // picker's own write back into InternalSetValueAndRaiseChanged.
            _settingTime = true;
            Hour = _value.Hours;
            Minute = _value.Minutes;
            _settingTime = false;
        }

        public void InternalSetValueAndRaiseChanged(TimeSpan value)
        {
            _value = Clamp(value);
            // Only redraws when clamping moved the time: with LowerLimit 06:00, a picked 05:30
            // becomes 06:00, so the picker is reset to 6:00.
            if (_value.Hours != Hour || _value.Minutes != Minute)
                ShowValue();
            if (Initialised)
                ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
