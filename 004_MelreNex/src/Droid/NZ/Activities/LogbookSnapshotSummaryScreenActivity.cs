/*
 * Summary screen for a new snapshot that shows its id, event time, work period start, work
 * duration and violation count from intent extras. It lets the driver view the PDF, add notes,
 * email it or close. The first OnResume opens the PDF named by the generated-PDF extra, and the
 * viewInitialised flag, saved and restored with instance state, stops later resumes from opening
 * it again. ShowPdf shares the file through a FileProvider URI and grants read access to every app
 * that can view it; when no viewer exists, it opens the download confirm dialog instead.
 * OnActivityResult acts only on Ok results, showing a toast after the email screen or opening a
 * store search for PDF viewers.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using Com.Github.Johnpersano.Supertoasts;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Controls;
using Java.IO;
using Cirrious.CrossCore;

using Application = Android.App.Application;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "Snapshot Summary", Theme = "@style/eroadstandardscreen")]
    public class LogbookSnapshotSummaryScreenActivity : TrackedActivity
    {
        /// <summary>
        /// Extra keys read from the starting intent; the snapshot id key has the same value as the
        /// one the email screen reads.
        /// </summary>
        public const string INTENT_PARAM_LOGBOOK_ENTRY_ID = "logbook_entry_id";

        public const string INTENT_PARAM_SNAPSHOT_ID = "snapshot_id";
        public const string INTENT_PARAM_TIMESTAMP_TICKS = "timestamp_ticks";
        public const string INTENT_PARAM_WORK_PERIOD_START_TICKS = "work_period_start_ticks";
        public const string INTENT_PARAM_WORK_DURATION = "work_duration";
        public const string INTENT_PARAM_VIOLATIONS = "violations";
        public const string INTENT_PARAM_GENERATED_PDF = "generatedPdfFilename";
        /// <summary>
        /// Name looked up by the View PDF button, separate from the path in the generated-PDF extra
        /// used on resume.
        /// </summary>
        public const string SNAPSHOT_FILENAME = "snapshot.pdf";
        public const string VIEW_STATE_INITIALIZED = "ThisViewIntialized";

        /// <summary>
        /// Set after the first OnResume, whether or not a PDF path was given.
        /// </summary>
        private bool viewInitialised;

        private ICommonFunctions _commonFunctions;
        private ITimeManager _timeManager;

        ILogger _logger;

        IDeviceModel _deviceModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();

            _logger.LogMessage("Starting Snapshot Summary Activity - OnCreate.", LogLevel.Debug, "GARROTODriver.LogbookSnapshotSummaryScreen");

            this.SetContentView(Resource.Layout.logbook_new_snapshot_detail);
            SetFinishOnTouchOutside(false);

            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _timeManager = Mvx.Resolve<ITimeManager>();
            _deviceModel = Mvx.Resolve<IDeviceModel>();

            string snapshotId = this.Intent.GetStringExtra(INTENT_PARAM_SNAPSHOT_ID);
            var idCode = FindViewById<TextView>(Resource.Id.new_snapshot_id);

            var eventDateTime = FindViewById<TextView>(Resource.Id.new_snapshot_event_date_time);
            var workPeriodStart = FindViewById<TextView>(Resource.Id.new_snapshot_work_period_start);
            var duration = FindViewById<TextView>(Resource.Id.new_snapshot_duration);
            var violations = FindViewById<TextView>(Resource.Id.new_snapshot_violations);

            var isOnlineText = FindViewById<TextView>(Resource.Id.snapshot_summary_online_label);
            var activityTitle = FindViewById<TextView>(Resource.Id.logbook_screen_title);

            idCode.Text = snapshotId;

            // Missing extras read as 0, so absent ticks give DateTime.MinValue and absent counts
            // show 0.
            var workPeriodStartTime = new DateTime(this.Intent.GetLongExtra(INTENT_PARAM_WORK_PERIOD_START_TICKS, 0));
            var workDurationLong = this.Intent.GetIntExtra(INTENT_PARAM_WORK_DURATION, 0);
            var timestampTicks = this.Intent.GetLongExtra(INTENT_PARAM_TIMESTAMP_TICKS, 0);
            var snapshotDateTime = new DateTime(timestampTicks);

            // Ticks are converted to local time by the time manager before formatting.
            eventDateTime.Text = _timeManager.ToLocalDateTime(snapshotDateTime).ToString(Main.DATETIME_FORMAT);
            workPeriodStart.Text = _timeManager.ToLocalDateTime(workPeriodStartTime).ToString(Main.DATETIME_FORMAT);
            violations.Text = this.Intent.GetIntExtra(INTENT_PARAM_VIOLATIONS, 0).ToString();
            duration.Text = _commonFunctions.FormatDuration(workDurationLong, true);

            Button viewPdfButton = FindViewById<Button>(Resource.Id.snapshot_view_pdf_button);
            viewPdfButton.Click += delegate
            {
                // A null file from storage shows a load-error toast instead of opening a viewer.
                var pdf = ViewHelper.GetFileFromStorage(SNAPSHOT_FILENAME);
                if (pdf != null)
                {
                    ShowPdf(pdf);
                }
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.snapshot_load_error), ToastLength.Long).Show();
                }
            };

            var snapshotNotesButton = FindViewById<Button>(Resource.Id.logbook_snapshot_notes);
            // The label is "Add" plus the country-specific word for notes.
            snapshotNotesButton.Text = string.Format("Add {0}", LabelUtil.GetNotesText(Mvx.Resolve<IAppConfigurationManager>().CountryCode));
            snapshotNotesButton.Click += delegate
            {
                // The entry id is read at tap time and sent with system_notes_only set to true.
                string logbookEntryId = this.Intent.GetStringExtra(INTENT_PARAM_LOGBOOK_ENTRY_ID);
                var notesIntent = new Intent(this, typeof(LogbookEditNotesScreenActivity));
                notesIntent.PutExtra("entry_id", logbookEntryId);
                notesIntent.PutExtra("system_notes_only", true);
                // Request codes are passed as shorts and cast back to RequestCode in
                // OnActivityResult.
                StartActivityForResult(notesIntent, Convert.ToInt16(RequestCode.AddSnapShotNote));
            };

            Button cancelButton = FindViewById<Button>(Resource.Id.snapshot_close_button);
            cancelButton.Click += delegate
            {
                //Send fail result
                SetResult(Result.Canceled);
                this.Finish();
            };

            Button emailButton = FindViewById<Button>(Resource.Id.snapshot_email_button);
            emailButton.Click += delegate
            {
                var emailIntent = new Intent(this, typeof(LogbookSnapshotEmailScreenActivity));
                emailIntent.PutExtra(INTENT_PARAM_SNAPSHOT_ID, snapshotId);
                // The email screen's result comes back under RequestCode.EmailSnapshot.
                StartActivityForResult(emailIntent, Convert.ToInt16(RequestCode.EmailSnapshot));
            };
        }

        /// <summary>
        /// The authority is the package name plus ".provider", which must match the FileProvider
        /// declared in the manifest or GetUriForFile throws.
        /// </summary>
        private void ShowPdf(Java.IO.File pdfFilename)
        {
            // Manual FileProvider usage.
            // https://developer.android.com/training/secure-file-sharing/share-file.html
            Android.Net.Uri uri = FileProvider.GetUriForFile(this, Application.Context.PackageName + ".provider", pdfFilename);

            // Load up the viewer
            Intent intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(uri, "application/pdf");
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);

            var manager = this.PackageManager;
            // Read access is granted to each package whose activity matches the view intent, since
            // the content URI is not otherwise readable by those apps.
            var resInfoList = manager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);

            foreach (var resolveInfo in resInfoList)
            {
                this.GrantUriPermission(resolveInfo.ActivityInfo.PackageName, uri, ActivityFlags.GrantReadUriPermission);
            }

            // With no viewer installed, the confirm dialog is shown; its Ok result opens a store
            // search in OnActivityResult.
            if (ViewHelper.IsIntentResolvable(this, intent))
            {
                StartActivity(intent);
            }
            else
            {
                Intent downloadConfirmIntent = new Intent(this, typeof(DownloadPdfConfirmActivity));
                StartActivityForResult(downloadConfirmIntent, Convert.ToInt16(RequestCode.DownloadPdfViewer));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            string pdfFile = this.Intent.GetStringExtra(INTENT_PARAM_GENERATED_PDF);
            // A missing extra shows a red error toast on every resume.
            if (pdfFile == null)
            {
                displayMessage(this.GetString(Resource.String.snapshot_load_error), false);
            }
            else if (!viewInitialised)
            {
                // To prevent multiple attempts to load up the pdf (due to the setting up of the intent causing
                // this activity to freeze, and then subsequently resume).
                File pdfToView = new File(pdfFile);

                ShowPdf(pdfToView);
            }

            viewInitialised = true;
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Saved so a recreated activity does not open the viewer a second time.
            outState.PutBoolean(VIEW_STATE_INITIALIZED, viewInitialised);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // Defaults to false when the key is absent.
            viewInitialised = savedInstanceState.GetBoolean(VIEW_STATE_INITIALIZED, false);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Canceled results, including a dismissed email screen or a declined download, are
            // ignored.
            RequestCode request = (RequestCode)requestCode;
            if (resultCode == Result.Canceled)
            {
                return;
            }

            if (resultCode == Result.Ok)
            {
                switch (request)
                {
                    case RequestCode.EmailSnapshot:
                        // Shows a green toast with email_request_error when online and a red one
                        // with email_snap_failed when offline.
                        if (_deviceModel.IsOnline)
                        {
                            displayMessage(Resources.GetString(Resource.String.email_request_error), true);
                        }
                        else
                        {
                            displayMessage(Resources.GetString(Resource.String.email_snap_failed), false);
                        }
                        break;
                    case RequestCode.DownloadPdfViewer:
                        var intent = new Intent(Intent.ActionView);
                        intent.SetFlags(ActivityFlags.ClearTop);
                        // A market: URI opens a search for PDF viewers in the installed store app.
                        var searchUri = Android.Net.Uri.Parse("market://search?q=pdf+viewer");
                        intent.SetData(searchUri);
                        this.StartActivity(intent);
                        break;
                    default:
                        break;
                }
            }
        }

        private void displayMessage(String message, Boolean isGreen)
        {
            // Card toast that can be swiped away and lasts 4500 ms; green uses an app colour, red
            // a library background.
            var supertoast = new SuperCardToast(this, SuperToast.Type.Standard);
            if (isGreen)
            {
                supertoast.SetBackgroundResource(Resource.Color.wizard_green);
            }
            else
            {
                supertoast.SetBackgroundResource(SuperToast.BackgroundRedtranslucent);
            }
            supertoast.SetSwipeToDismiss(true);
            supertoast.SetText(message);
            supertoast.SetDuration(4500);
            supertoast.Show();

        }
    }
}
