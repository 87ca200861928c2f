using Android.Preferences;
using Android.OS;

namespace MelreNex.Droid.NZ.Fragments
{
	/// <summary>
	/// Shows the preferences defined in the XML resource, without extra handling.
	/// </summary>
	public class AppSettings : PreferenceFragment 
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Load the preferences from an XML resource
			this.AddPreferencesFromResource (Resource.Xml.preferences);
		}
	}
}
