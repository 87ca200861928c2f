/*
 * Ends the device's association and shows a progress dialog while it happens. The two static entry
 * points cancel all notifications, delete the stored passphrase and start this activity as a new
 * task, passing an Unauthorized flag in the extras. OnCreate reads that flag to choose between
 * removing the association and clearing app data, then resets Main's state.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Http;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Dialogs;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Remove Association", Theme = "@android:style/Theme.Holo.Light.Dialog", NoHistory = true, LaunchMode = LaunchMode.SingleTask)]
    public class RemoveAssociationScreenActivity : TrackedActivity
    {
        private ILogger _logger;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate (bundle);

            _logger = Mvx.Resolve<ILogger>();
            _logger.LogMessage("Starting GARROTO Driver Removing Association Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.RemoveAssociationScreenActivity");

            RequestWindowFeature (WindowFeatures.NoTitle);

            var association = Mvx.Resolve<IAssociationManager>();

            // The extras key is the enum member's name. True comes from RemoveAssocation and false
            // from ClearAppData, and missing extras fall through to clearing app data.
            if (Intent.Extras != null && Intent.Extras.GetBoolean(WebServiceResultStatus.Unauthorized.ToString()))
            {
                association.RemoveAssociation();
            }
            else {
                association.ClearAppData();
            }
            // Main's state is reset whichever branch ran, before the dialog is shown.
            Main.Current.ResetState();

            var removingAssociationProgressDialog = new RemoveAssociationDialog();
            removingAssociationProgressDialog.Show (FragmentManager, "removingAssociationProgressDialog");
        }

        public static void ClearAppData(Context context)
        {
            Main.CancelAllNotifications(context);
            ClearKeyStore();
            StartActivityRemoveAssociation(context, false);
        }
            
        private static void ClearKeyStore()
        {
            Mvx.Resolve<IKeyStoreManager>().DeleteKey(AuthUtil.KEY_PASSPHRASE);
        }

        private static void StartActivityRemoveAssociation(Context context, bool isUnauthorized)
        {
            Intent intent = new Intent(context, typeof(RemoveAssociationScreenActivity));
            // NewTask is needed because the context passed in need not be an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra (WebServiceResultStatus.Unauthorized.ToString (), isUnauthorized);
            context.StartActivity(intent);
        }

        public static void RemoveAssocation(Context context)
        {
            Main.CancelAllNotifications(context);
            ClearKeyStore();
            StartActivityRemoveAssociation(context, true);
        }}
}
