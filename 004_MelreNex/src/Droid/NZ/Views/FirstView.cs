/*
 * An MvvmCross activity that, on creation, runs the base setup and then inflates the FirstView
 * layout.
 */
using Android.App;
using Cirrious.MvvmCross.Droid.Views;

namespace MelreNex.Droid.NZ.Views
{
    [Activity(Label = "View for FirstViewModel")]
    public class FirstView : MvxActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FirstView);
        }
    }
}
