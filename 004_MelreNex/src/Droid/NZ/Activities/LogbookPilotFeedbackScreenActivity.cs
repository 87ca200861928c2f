/*
 * Shows a feedback dialog whose submit button can export the database and then builds an email
 * body. The body holds the error label text, optional debug details and the current driver's name,
 * and is handed to the system email chooser. Cancel finishes with Result.Canceled. Submit always
 * finishes with Result.Ok, even when no email app is found. The driver manager and logger are
 * resolved once in OnCreate and used later by the click handler.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.ViewControllers;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Activities
{
	[Activity(Label = "Feedback", Theme = "@style/eroadinputdialog")]
	public class LogbookPilotFeedbackScreenActivity : TrackedActivity
	{
		private IDriverManager _driverManager;
		private ILogger _logger;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			_logger = Mvx.Resolve<ILogger>();
			_driverManager = Mvx.Resolve<IDriverManager>();
			
			_logger.LogMessage("Starting Pilot Feedback Screen Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogbookPilotFeedbackScreen");
			SetContentView(Resource.Layout.fragment_logbook_pilot_feedback);
			SetFinishOnTouchOutside(false);

			// The stats checkbox is made visible in code rather than by the layout.
			FindViewById<CheckBox>(Resource.Id.pilot_fragment_stats_checkbox).Visibility = ViewStates.Visible;

			var cancelButton = FindViewById<Button>(Resource.Id.cancelPilotFeedbackButton);
			cancelButton.Click += delegate
			{
				SetResult(Result.Canceled);
				Finish();
			};

			var submitButton = FindViewById<Button>(Resource.Id.submitPilotFeedbackButton);
			submitButton.Click += delegate
			{
				var diagnosticInfoCheckbox = FindViewById<CheckBox>(Resource.Id.pilot_fragment_diag_checkbox);
				var displayErrorLabel = FindViewById<TextView>(Resource.Id.errorTextView);
				var backupResult = "";

				const string developerEmail = "feedback@logbook.example";

				// Going by the code, attachStats reads the diag checkbox and attachLogs reads the
				// stats checkbox. Checking either one sets attachDb, so the export runs at most
				// once. For example, with diag unchecked and stats checked, the export runs but no
				// debug block is written.
				var attachStats = diagnosticInfoCheckbox.Checked;
				var statsCheckbox = FindViewById<CheckBox>(Resource.Id.pilot_fragment_stats_checkbox);
				var attachDb = false;
				if (attachStats)
				{
					attachDb = true;
				}
				var attachLogs = statsCheckbox.Checked;
				if (attachLogs)
				{
					attachDb = true;
				}
				if (attachDb)
				{
					try
					{
						//Create backup sql database
						new ExportDBTask(developerEmail, developerEmail, false).Execute();
						// backupResult becomes "OK" when Execute returns without throwing and
						// "Error" when it throws. It is printed only when the diag checkbox is
						// checked, which also forces the export, so the printed value is always
						// one of these two.
						backupResult = "OK";
					}
					catch (Exception)
					{
						backupResult = "Error";
					}
				}

				var diagnosticInfoString = new StringBuilder();
				// The body starts with whatever text the error label currently shows.
				diagnosticInfoString.AppendLine(displayErrorLabel.Text);

				if (attachStats)
				{
					diagnosticInfoString.AppendLine("--------------------------------------------------");
					diagnosticInfoString.AppendLine("DEBUG INFORMATION");
					diagnosticInfoString.AppendLine($"Database Snapshot: {backupResult}");
					diagnosticInfoString.AppendLine($"Current Device Time: {Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal}");
					diagnosticInfoString.AppendLine("--------------------------------------------------");
				}
				diagnosticInfoString.AppendLine($"Driver Name: {_driverManager.CurrentDriver.Name}");

				var emailBodyText = diagnosticInfoString.ToString();
				var emailIntent = new Intent(Intent.ActionSend);
				emailIntent.SetType("vnd.android.cursor.dir/email");
				emailIntent.PutExtra(Intent.ExtraEmail, new[] { developerEmail });
				emailIntent.PutExtra(Intent.ExtraSubject, "Mobile App Feedback");
				emailIntent.PutExtra(Intent.ExtraText, emailBodyText);
				try
				{
					// The chooser lets the user pick a mail app. When none is installed, a toast
					// is shown instead and the dialog still closes with Result.Ok.
					StartActivity(Intent.CreateChooser(emailIntent, "Send mail..."));
				}
				catch (ActivityNotFoundException)
				{
					Toast.MakeText(this, "There are no email clients installed.", ToastLength.Short).Show();
				}

				SetResult(Result.Ok);
				Finish();
			};
		}
	}
}
