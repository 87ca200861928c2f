/*
 * Callback signature for a local broadcast, given the context and intent.
 */
using Android.Content;

namespace MelreNex.Droid.NZ.BroadcastReceivers
{
	public delegate void LocalBroadcastReceived(Context context, Intent intent);
}
