using System;
using Android.App;
using Android.Content;

namespace MelreNex.Droid.NZ.BroadcastReceivers
{
    /// <summary>
    /// Tells its listeners each time the device's network connection changes.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { "android.net.conn.CONNECTIVITY_CHANGE" })]
    public class ConnectivityBroadcastReceiver : BroadcastReceiver
    {
        public static event EventHandler OnConnectivityChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            OnConnectivityChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
