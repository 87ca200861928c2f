/*
 * Builds the confirmation message for a manual entry whose start time arrives as ticks in the
 * intent, and hands the same ticks back as result data. A start at or before seven days before the
 * current local time is shown as "7 days ago" instead of a formatted date.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelreNex.Core.Shared.Managers.Interfaces;
using System;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Message", Theme = "@style/eroadinputdialog")]
    public class LogbookManualEntryPreviousWorkConfirmActivity : AbstractLogbookConfirmScreenActivity
    {
        public const string INTENT_PARAM_MANUAL_START_DATE_TICKS = "start_date_tick";

        private string message;
        private Intent data;

        protected override void OnActivityCreate(Bundle bundle)
        {
            // A missing extra gives 0 ticks, which is DateTime.MinValue and so always falls in the
            // "7 days ago" branch.
            var manualEntryStartDate =
                new DateTime(Intent.GetLongExtra(INTENT_PARAM_MANUAL_START_DATE_TICKS, 0));

            var currentLocalDate = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;

	        var workStartedDate = currentLocalDate.Subtract(TimeSpan.FromDays(7));

	        var dateString = manualEntryStartDate.ToString(Main.DATETIME_FORMAT);

	        // Compare <= 0 means the start is on or before the cutoff; for example, a start eight
	        // days back shows "7 days ago", while a start two days back shows its formatted date.
	        if (DateTime.Compare(manualEntryStartDate, workStartedDate) <= 0)
	        {
	            dateString = 7 + " days ago";
	        }
	                
            message = string.Format(GetString(Resource.String.ManualEntryPreviouslyWorkStarted), dateString);

            // The result intent is limited to this app's package and returns the start ticks
            // unchanged.
            data = new Intent();
            data.SetPackage(PackageName);
            data.PutExtra(INTENT_PARAM_MANUAL_START_DATE_TICKS, manualEntryStartDate.Ticks);
        }

        protected override string GetMessageText()
        {
            return message;
        }

        protected override Intent GetIntentData()
        {
            return data;
        }
    }
}
