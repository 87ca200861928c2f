/*
 * Callback signature for a sync event, given the context and intent.
 */
using Android.App;
using Android.Content;
using Java.Lang;

namespace MelreNex.Droid.NZ.BroadcastReceivers
{
	public delegate void OnSync(Context context, Intent intent);
}
