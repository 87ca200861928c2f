using Android.OS;
using Android.Widget;

namespace MelreNex.Droid.NZ.Controls
{
    /// <summary>
    /// Reads and sets a time picker's hour and minute in the form the running Android version
    /// offers (Hour/Minute from Marshmallow on, CurrentHour/CurrentMinute before).
    /// </summary>
    public static class TimePickerUtil
    {
        public static int GetHour(TimePicker timePicker)
        {
            return (int)Build.VERSION.SdkInt >= 23 ? timePicker.Hour : timePicker.CurrentHour.IntValue();
        }

        public static int GetMinute(TimePicker timePicker)
        {
            return (int)Build.VERSION.SdkInt >= 23 ? timePicker.Minute : timePicker.CurrentMinute.IntValue();
        }

        public static void SetHour(TimePicker timePicker, int hour)
        {
            if ((int)Build.VERSION.SdkInt >= 23)
                timePicker.Hour = hour;
            else
                timePicker.CurrentHour = new Java.Lang.Integer(hour);
        }

        public static void SetMinute(TimePicker timePicker, int minute)
        {
            if ((int)Build.VERSION.SdkInt >= 23)
                timePicker.Minute = minute;
            else
                timePicker.CurrentMinute = new Java.Lang.Integer(minute);
        }
    }
}
