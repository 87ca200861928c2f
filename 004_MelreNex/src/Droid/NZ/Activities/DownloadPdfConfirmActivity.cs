/*
 * Confirmation dialog that shows the download-and-view PDF prompt. It gives its base confirm
 * screen that text through GetMessageText and an empty Intent through GetIntentData.
 */
using Android.App;
using Android.Content;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Download PDF Viewer", Theme = "@style/eroadinputdialog")]
    public class DownloadPdfConfirmActivity : AbstractLogbookConfirmScreenActivity
    {
        private string message;

        protected override void OnActivityCreate(Android.OS.Bundle bundle)
        {
            // Read once at creation; GetMessageText returns this cached text.
            this.message = this.GetString(Resource.String.downloadAndViewPdf);
        }

        protected override string GetMessageText()
        {
            return this.message;
        }

        protected override Intent GetIntentData()
        {
            return new Intent();
        }
    }
}
