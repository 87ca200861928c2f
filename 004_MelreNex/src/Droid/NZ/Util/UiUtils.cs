/*
 * Small static UI helpers that take display density, resources and the toast host from the
 * application context, not from a passed-in activity. They convert between dp and pixels, show or
 * clear an error icon on a text view, map a boolean to a visibility and show a short toast.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using MelreNex.Droid.NZ;
using System;

namespace MelreNex.Droid.NZ.Util
{
    public class UiUtils
    {
        /// <summary>
        /// Converts density-independent pixels into pixels
        /// </summary>
        /// <param name="dp">Density-independent pixels</param>
        /// <returns>Pixels</returns>
        public static int DpToPx(int dp)
        {
            // Math.Round rounds halves to even. With density 1.5, 15 dp gives 22.5, which becomes
            // 22.
            float density = Application.Context.Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density);
        }

        /// <summary>
        /// Converts pixels into density-independent pixels
        /// </summary>
        /// <param name="pixelValue">Pixels</param>
        /// <returns>Density-independent pixels</returns>
        public static int PxToDp(float pixelValue)
        {
            // Unlike DpToPx this truncates instead of rounding. With density 1.5, 50 px gives
            // 33.33, which becomes 33.
            return (int)(pixelValue / Application.Context.Resources.DisplayMetrics.Density);
        }

        public static void UpdateValidationOnTextView(TextView textView, string error)
        {
            Drawable icon = null;
            // A null or empty error leaves the icon null, and SetError with a null message clears
            // the error shown on the view.
            if (!string.IsNullOrEmpty(error))
            {
                icon = textView.Context.Resources.GetDrawable(Resource.Drawable.error_icon);
                icon.SetBounds(0, 0, icon.IntrinsicWidth, icon.IntrinsicHeight);
            }
            textView.SetError(error, icon);
            // Focus is requested whether or not an error is set.
            textView.RequestFocus();
        }

        public static ViewStates Convert(bool vmProperty)
        {
            // False maps to Gone, which also gives up the view's layout space, not Invisible.
            return vmProperty ? ViewStates.Visible : ViewStates.Gone;
        }

        public static void ShowToastShort(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }
    }
}
