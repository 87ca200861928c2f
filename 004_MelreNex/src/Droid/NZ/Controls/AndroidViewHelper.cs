using Android.Views;

namespace MelreNex.Droid.NZ.Controls
{
    public static class AndroidViewHelper
    {
        /// <summary>
        /// Enables or disables the view and shows it at the given alpha (faded when disabled).
        /// </summary>
        public static void EnableView(View view, bool enabled, float alpha)
        {
            if (view == null)
                return;
            view.Enabled = enabled;
            view.Alpha = alpha;
        }
    }
}
