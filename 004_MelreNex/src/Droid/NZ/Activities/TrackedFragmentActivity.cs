using Android.OS;
using Cirrious.MvvmCross.Droid.Fragging;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Fragment-hosting activity whose lifecycle is written to the log, and whose showing is
    /// tracked as a screen view.
    /// </summary>
    public class TrackedFragmentActivity : MvxFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Tracking.Log(this, "OnCreate");
        }

        protected override void OnResume()
        {
            base.OnResume();
            Tracking.Log(this, "OnResume");
            Tracking.TrackScreen(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
            Tracking.Log(this, "OnPause");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Tracking.Log(this, "OnDestroy");
        }
    }
}
