/*
 * Forwards each date change from an Android DatePicker into an EmiDatePicker as a System.DateTime,
 * through InternalSetValueAndRaiseChanged.
 */
using Android.Widget;
using Java.Lang;

namespace MelreNex.Droid.NZ.MVVMEmiExtensions
{
    public class EmiDateChangedListener : Object, DatePicker.IOnDateChangedListener
    {
        private readonly EmiDatePicker.EmiDatePicker _datePicker;

        public EmiDateChangedListener(EmiDatePicker.EmiDatePicker datePicker)
        {
            _datePicker = datePicker;
        }

        public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android months run from 0 to 11, so adding 1 turns 0 (January) into month 1.
            _datePicker.InternalSetValueAndRaiseChanged(new System.DateTime(year, monthOfYear + 1, dayOfMonth));
        }
    }
}
