/*
 * Registers a renderer for every Xamarin.Forms Entry on Android. After the base renderer builds
 * the native control, it makes the control's background transparent; the null check skips element
 * changes that have no control.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using MelreNex.Droid.NZ.CustomRenders;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRenderer_Droid))]

namespace MelreNex.Droid.NZ.CustomRenders
{
    public class CustomEntryRenderer_Droid : EntryRenderer
    {
        public CustomEntryRenderer_Droid(Context context) : base(context)
        {
        }
     
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            Control?.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }
    }
}
