/*
 * Shows the settings screen: it sets the layout, turns on the action bar's up arrow and puts an
 * AppSettings fragment in the container.
 */
using Android.App;
using Android.OS;
using Android.Views;
using MelreNex.Droid.NZ.Fragments;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Hosts the app's preferences (Fragments/AppSettings).
    /// </summary>
    [Activity(Label = "Settings", Icon = "@drawable/ic_launcher_garroto")]
    public class AppSettingsActivity : TrackedActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AppSettingsScreen);
            if (ActionBar != null)
                ActionBar.SetDisplayHomeAsUpEnabled(true);
            // The bundle is null only on first creation. When the activity is recreated, the
            // fragment manager restores the existing fragment, and a Replace here would throw it
            // away.
            if (bundle == null)
                FragmentManager.BeginTransaction().Replace(Resource.Id.AppSettingsContainer, new AppSettings()).Commit();
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            // The Home id is the action bar's up arrow; finishing the activity returns to the
            // screen that opened it.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnMenuItemSelected(featureId, item);
        }
    }
}
