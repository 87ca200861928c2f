/*
 * Base for fragments hosted by MainActivity, which OnAttach casts the attaching context to and
 * stores.
 */
using Android.Content;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.Fragments
{
	public abstract class MainActivityFragment : TrackedFragment
	{
		public MainActivity MainActivity;

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			this.MainActivity = (MainActivity) context;
		}
	}
}
