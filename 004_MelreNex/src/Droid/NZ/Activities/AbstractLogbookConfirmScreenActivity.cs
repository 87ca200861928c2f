/*
 * Shows a confirmation screen for logbook actions whose message and result data come from
 * subclasses. OnCreate calls OnActivityCreate before the layout is set, so subclass state is ready
 * when GetMessageText fills the message. OK returns Result.Ok with the subclass's intent and
 * Cancel returns Result.Canceled. Both buttons finish the activity.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using Android.Content;

namespace MelreNex.Droid.NZ.Activities
{
    public abstract class AbstractLogbookConfirmScreenActivity : TrackedActivity
    {
        private ILogger _logger;

        //Method to retrieve message on dialog
        protected abstract string GetMessageText();

        //Each subclass must initialize their own way
        protected abstract void OnActivityCreate(Bundle bundle);

        //Method to retrieve the resulting intent on confirmation
        protected abstract Intent GetIntentData();


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            // This runs before SetContentView, so subclasses cannot look up this layout's views
            // here.
            OnActivityCreate(bundle);

            _logger.LogMessage("Starting Logbook Confirm Activity - OnCreate.", LogLevel.Minimal, "GARROTODriver.LogbookConfirmScreen");

            SetContentView(Resource.Layout.LogbookConfirm);

            // Touches outside are ignored, so the screen only closes through one of its two
            // buttons.
            this.SetFinishOnTouchOutside(false);

            var messageView = FindViewById<TextView>(Resource.Id.tvConfirmMessage);
            messageView.Text = GetMessageText();

            var buttonOK = FindViewById<Button>(Resource.Id.btnConfirmDone);
            buttonOK.Click += (object sender, System.EventArgs e) =>
            {
                // The result intent is built at click time, so it reflects the state at
                // confirmation.
                Intent data = GetIntentData();
                SetResult(Result.Ok, data);
                Finish();
            };

            var buttonCancel = FindViewById<Button>(Resource.Id.btnConfirmCancel);
            buttonCancel.Click += (object sender, System.EventArgs e) =>
            {
                SetResult(Result.Canceled);
                Finish();
            };
        }
    }
}
