/*
 * Shows a numeric PIN pad from a layout resource and lets the host blank the label of its
 * bottom-left key.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Core;
using MelreNex.Droid.NZ;

namespace MelreNex.Droid.NZ.Fragments
{
    public class NumericPadFragment : TrackedFragment
    {
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
        }
        
        public override View OnCreateView(LayoutInflater inflator, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false lets the fragment manager attach the inflated view to the container
            // itself, so it is not added twice.
            var view = inflator.Inflate(Resource.Layout.FragmentPinNumeric, container, false);
            return view;
        }

        public override void OnDetach()
        {
            base.OnDetach();
        }

        /// <summary>
        /// Call only after OnCreateView has run, since View is null before then and FindViewById
        /// would throw.
        /// </summary>
        public void disableForgotPinKey() {
            var button = this.View.FindViewById<Button>(Resource.Id.number_dot);
            button.Text = "";
        }
    }
}
