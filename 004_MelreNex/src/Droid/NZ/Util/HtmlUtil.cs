using Android.OS;
using Android.Text;

namespace MelreNex.Droid.NZ.Util
{
    public static class HtmlUtil
    {
        /// <summary>
        /// Html.FromHtml in the form the running Android version offers (flags from Nougat on).
        /// </summary>
        public static ISpanned FromHtml(string html)
        {
            if ((int)Build.VERSION.SdkInt >= 24)
                return Html.FromHtml(html, FromHtmlOptions.ModeLegacy);
            return Html.FromHtml(html);
        }
    }
}
