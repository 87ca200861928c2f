/*
 * Shows the depot-message alert as soon as the activity is created.
 * Main.CurrentActivityIsNewMessage is set only between OnResume and OnPause.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Opened over the main screen from a new message notification: tells the driver a message
    /// came from the depot; Read opens the messaging screen.
    /// </summary>
    [Activity(Label = "New Message", Theme = "@style/eroadinputdialog")]
    public class NewMessageReceivedActivity : TrackedActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            new AlertDialog.Builder(this)
                .SetTitle("New Message")
                .SetMessage("You have a new message from the Depot!")
                .SetPositiveButton("Read", (sender, e) =>
                {
                    var intent = new Intent(this, typeof(MainActivity));
                    // MainActivity is SingleTop, so ClearTop brings the existing instance forward
                    // and the page extra arrives through its OnNewIntent.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    // MainActivity looks this full class name up in its own assembly, so it must
                    // match the fragment's namespace and class name exactly.
                    intent.PutExtra(MainActivity.INTENT_PARAM_REDIRECT_PAGE, "MelreNex.Droid.NZ.Fragments.MessagingMainScreenFragment");
                    StartActivity(intent);
                    Finish();
                })
                .SetNegativeButton(Resource.String.cancel, (sender, e) => Finish())
                .Show();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Main can check this flag to tell whether this alert is already in front.
            Main.CurrentActivityIsNewMessage = true;
        }

        protected override void OnPause()
        {
            base.OnPause();
            Main.CurrentActivityIsNewMessage = false;
        }
    }
}
