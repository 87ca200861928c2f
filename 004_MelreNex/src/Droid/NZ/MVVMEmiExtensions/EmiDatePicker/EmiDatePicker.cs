/*
 * Wraps Android's DatePicker so its date is held in Value, cut to the day and clamped into
 * LowerLimit..UpperLimit, and every set of Value re-initialises the native picker with the result.
 * InternalSetValueAndRaiseChanged is the only path that also raises ValueChanged, and only once
 * Initialised is true, so setting Value directly, as the constructors do, stays silent.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelreNex.Droid.NZ.MVVMEmiExtensions.EmiDatePicker
{
    /// <summary>
    /// A date picker with a bindable Value kept between LowerLimit and UpperLimit. Changes are
    /// reported (ValueChanged) only once Initialised is set.
    /// </summary>
    public class EmiDatePicker : DatePicker
    {
        System.DateTime _value;

        public event EventHandler ValueChanged;

        public System.DateTime LowerLimit { get; set; } = System.DateTime.MinValue;
        public System.DateTime UpperLimit { get; set; } = System.DateTime.MaxValue;
        public bool Initialised { get; set; }
        public bool CalendarViewShown { get; set; }

        public EmiDatePicker(Context context) : base(context)
        {
            Value = System.DateTime.Today;
        }

        public EmiDatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Value = System.DateTime.Today;
        }

        public System.DateTime Value
        {
            get { return _value; }
            set
            {
                // The time of day is dropped before clamping, so Value always carries midnight as
                // its time.
                _value = Clamp(value.Date);
                // Android numbers months from zero, hence Month - 1; a new listener instance is
                // passed on every set.
                Init(_value.Year, _value.Month - 1, _value.Day, new EmiDateChangedListener(this));
            }
        }

        System.DateTime Clamp(System.DateTime value)
        {
            // Both limits are cut to their date, so a limit that has a time of day still admits
            // its whole day.
            if (value < LowerLimit.Date)
                return LowerLimit.Date;
            if (value > UpperLimit.Date)
                return UpperLimit.Date;
            return value;
        }

        public void InternalSetValueAndRaiseChanged(System.DateTime value)
        {
            Value = value;
            if (Initialised)
                ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
