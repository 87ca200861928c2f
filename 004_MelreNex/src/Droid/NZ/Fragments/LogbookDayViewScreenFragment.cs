/*
 * Fragment whose view is inflated through MvvmCross BindingInflate, so the logbook list layout
 * binds to the fragment's data context; the base view result is ignored.
 */
using Android.OS;
using Android.Views;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace MelreNex.Droid.NZ.Fragments
{
    public class LogbookDayViewScreenFragment : TrackedFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_logbook_usage_activity_list, null);
        }
    }
}
