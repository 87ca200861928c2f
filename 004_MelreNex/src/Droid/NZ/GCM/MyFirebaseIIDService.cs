/*
 * When Firebase issues a new instance id token, the token goes to SettingsSyncService in a
 * package-restricted intent under the "registration_id" extra.
 */
using Android.App;
using Android.Content;
using MelreNex.Droid.NZ.Services;
using Firebase.Iid;
using Firebase.Messaging;

namespace MelreNex.Droid.NZ.GCM
{
    [Service(), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            SyncSettingsToDepot(this, refreshedToken);
        }

        private void SyncSettingsToDepot(Context context, string token)
        {
            Intent intent = new Intent(context, typeof(SettingsSyncService));
            // SetPackage limits delivery to this application's own package.
            intent.SetPackage(context.ApplicationContext.PackageName);
            intent.PutExtra("registration_id", token);
            context.StartService(intent);
        }
    }
}
