/*
 * Runs the main logbook screen. It shows the driver's work day as progress wheels, a timeline for
 * the current day and a per-day summary of the work period, and it turns button presses into
 * logbook entries. Click handlers open confirmation screens, and OnActivityResult reads their
 * extras and starts a task object built with this fragment. For each action there are PreExecute,
 * Background and PostExecute methods; the out parameters of each Background method line up with
 * the parameters of its PostExecute. driverState, currentTimeMarkerList and the day-window fields
 * are shared by all of them, and isUpdatingStatus keeps the minute timers idle while a change is
 * being applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Orientation = Android.Content.Res.Orientation;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Speech.Tts;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Logging;
using MelreNex.Core.Shared.Managers;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository;
using MelreNex.Core.Shared.RuleExecuter;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Adapters;
using MelreNex.Droid.NZ.BroadcastReceivers;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Controls.Tooltips;
using MelreNex.Droid.NZ.JobScheduler;
using MelreNex.Droid.NZ.Location;
using MelreNex.Droid.NZ.Models;
using MelreNex.Droid.NZ.Services;
using MelreNex.Droid.NZ.ViewControllers;
using JavaObject = Java.Lang.Object;

namespace MelreNex.Droid.NZ.Fragments
{
	/// <summary>
	/// Implements TextToSpeech.IOnInitListener so that the TextToVoice built in OnResume reports
	/// back through OnInit. OnInit decides whether spoken warnings can be used.
	/// </summary>
	public class LogbookMainScreenFragment : TrackedFragment, TextToSpeech.IOnInitListener
	{
		/// <summary>
		/// Alpha used for controls that stay visible but are disabled; EnabledButtonAlpha restores
		/// full opacity. Each use pairs the alpha with Enabled, so a greyed-out control also
		/// ignores taps.
		/// </summary>
		const float DisabledButtonAlpha = 0.3f;
		const float EnabledButtonAlpha = 1;

		/// <summary>
		/// Last warning level that checkForWarning acted on. A warning is spoken and animated only
		/// when the new level differs from this value. Stop rest and start work reset it to NONE,
		/// and new violations set it to SEVERE so the same alert is not spoken twice.
		/// </summary>
		OverworkWarningType warningType;

		/// <summary>
		/// Casts the host activity on every access. It yields null after detach and throws if the
		/// host is some other activity type.
		/// </summary>
		private MainActivity mainActivity => (MainActivity)Activity;

		IAppConfigurationManager _appConfigurationManager;

		RulesEngineComparisonReporter _rulesEngineReporter;

		/// <summary>
		/// Resolves a colour resource id. Before attach or after detach Activity is null, and black
		/// is returned instead of throwing, so the timer-driven recolouring can run late without
		/// crashing.
		/// </summary>
		private Color GetColor(int color)
		{
			if (Activity == null) return Color.Black;
			return new Color(ContextCompat.GetColor(Activity, color));
		}

		/// <summary>
		/// Unlike GetColor, this has no null check on Activity, so it may only be called while the
		/// fragment is attached.
		/// </summary>
		private Drawable GetDrawable(int color)
		{
			return ContextCompat.GetDrawable(Activity, color);
		}

		/// <summary>
		/// Violation marker buttons placed on the main timeline. hideAllToolTips makes each one
		/// clickable again, and loadMainTimeline clears the list before it rebuilds the markers.
		/// </summary>
		List<Button> mainTimeLineOverlays = new List<Button>();
		/// <summary>
		/// Day detail buttons and markers placed on the period summary timelines.
		/// resetPeriodTimelines clears this list before it renders again, and hideAllToolTips makes
		/// each entry clickable.
		/// </summary>
		List<Button> summaryTimeLineOverlays = new List<Button>();

		/// <summary>
		/// Y position at which the work period panel rests when collapsed: the display height minus
		/// the change_vehicle_minimum_position dimension, set in OnInitPreExecute. It is one end of
		/// the slide animation in toggleWorkPeriodSummary.
		/// </summary>
		int periodLayoutMinYPos;
		/// <summary>
		/// Tick interval and total lifetime handed to both CountDownTimer subclasses.
		/// CountDownTimer takes milliseconds, and OnInitPreExecute fills these with millisecond
		/// values.
		/// </summary>
		int timerWaitSeconds;
		int timerLifeSeconds;
		/// <summary>
		/// Horizontal scale of the main timeline, computed from its width by
		/// TimelineBar.getPixelsPerMinute. It is used to turn a violation's time of day into an x
		/// position.
		/// </summary>
		float pixelsPerMinute;
		/// <summary>
		/// Fixed amount added to every violation marker's x position: pixelsPerMinute times the
		/// violation_marker_offset dimension.
		/// </summary>
		float violationMarkerOffset;
		static float VIOLATION_MARKER_YPOS;
		int timelineWidth;
		/// <summary>
		/// True while the period panel is expanded. toggleWorkPeriodSummary flips it when the slide
		/// starts, and SummarySlideListener reads it when the slide ends.
		/// </summary>
		bool isWorkPeriodShown = false;
		/// <summary>
		/// True when the flipper is moving towards the day detail page. When the flip ends,
		/// FlipAnimationListener loads that day's entries if it is set, and empties the list
		/// otherwise.
		/// </summary>
		bool isEventDetailsShown = false;
		/// <summary>
		/// Set by the start-rest, stop-rest and stop-work hooks while a change is applied. While it
		/// is set, updateWorkTime returns at once and ReportRulesEngineComparison skips reporting,
		/// so timer ticks cannot read a half-updated driverState or marker list.
		/// </summary>
		bool isUpdatingStatus = false;
		/// <summary>
		/// Set by FinishWorkFromLogout. When the stop work summary returns OK, OnActivityResult
		/// then logs the driver out. A cancelled stop work clears it.
		/// </summary>
		bool shouldLogout = false;
		/// <summary>
		/// Blocks further toggles of the period panel while its 500 ms slide runs. It is cleared
		/// only in the AnimationEnd handler.
		/// </summary>
		bool summaryTabAnimating = false;

		/// <summary>
		/// Values are seconds left before the next rest: HIGH is 300, MEDIUM 900 and LOW 1800.
		/// checkForWarning and validateWorkDuration convert them to double and use them as
		/// thresholds. SEVERE means the time has run out, and NONE means no warning is active.
		/// </summary>
		enum OverworkWarningType
		{
			NONE = -1,
			SEVERE = 0,
			HIGH = 5 * 60,
			MEDIUM = 15 * 60,
			LOW = 30 * 60
		}

		/// <summary>
		/// Tells toggleWorkPeriodSummary what a gesture asks for. A tap sends TOGGLE, which flips
		/// the panel. An upward swipe sends EXPAND, which only opens it, and a downward swipe sends
		/// COLLAPSE, which only closes it.
		/// </summary>
		enum PeriodSummaryToggleBehaviour
		{
			TOGGLE, EXPAND, COLLAPSE
		}

		RelativeLayout workLayout;
		RelativeLayout restLayout;
		RelativeLayout statusLayout;
		RelativeLayout timelineLayout;
		RelativeLayout timelineSummaryLayout;

		LinearLayout _logbookSnapshotLayout;
		LinearLayout _logbookTakeARestLayout;
		LinearLayout _logbookStartStopWorkLayout;
		LinearLayout _logbookAddNoteLayout;

		TextView workPeriodDurationTextView;
		TextView workPeriodViolationTextView;
		TextView statusTextView;
		TextView breakTypeTextView;

		Button driveStatusButton;
		Button changeVehicleButton;

		RelativeLayout violationBadgeLayout;
		RelativeLayout violationBadgeAnimLayout;

		/// <summary>
		/// Ticker that calls updateWorkTime every interval. It is created lazily when work starts
		/// or a rest resumes, restarted on resume, and cancelled and set to null by stopTimers.
		/// </summary>
		WorkTimeCountdownTimer refreshTimer;
		/// <summary>
		/// Ticker that calls updateRestTime while the driver rests. It is created in
		/// OnStartRestPostExecute and cancelled and set to null when the rest ends or work stops.
		/// </summary>
		RestTimeCountdownTimer restTimer;
		/// <summary>
		/// Markers for today's work, rest, drive and certify entries, headed by any marker carried
		/// over from an earlier day. On each tick its newest work or rest marker is stretched to
		/// now. Several hooks treat an empty list as meaning that no work day is running.
		/// </summary>
		IList<LogbookMarkerModel> currentTimeMarkerList;

		/// <summary>
		/// UTC bounds of the day shown on the main timeline. setWorkingDates keeps them at the hour
		/// and minute the work day began, and finishDayTimeUtc keeps that hour and minute on the
		/// end date.
		/// </summary>
		DateTime startDateUtc;
		DateTime endDateUtc;
		DateTime finishDayTimeUtc;

		/// <summary>
		/// The same object as Main.Current.DriverState, assigned in OnInitPreExecute, so other
		/// screens see the changes made here. Most methods read and write it, so they must not run
		/// before init.
		/// </summary>
		LogbookDriverState driverState;
		/// <summary>
		/// Marker for the part of an entry begun on an earlier date that falls on today.
		/// validateDummyMarkers sets it, and loadMainTimeline puts it first in both marker lists.
		/// </summary>
		LogbookMarkerModel currentDummyMarker;
		TimelineBar timeBar;
		ProgressWheel workWheel;
		ProgressWheel restDueWheel;
		ProgressWheel restWheel;
		LogbookDayListViewAdapter dayListViewAdapter;
		SyncProgressReceiver progressBarAnimator;
		PeriodTimelimeBuilder timelineBuilder;
		View rootView;
		View mainScreenView, daySummaryView;
		/// <summary>
		/// Created in OnResume only when the view exists, and closed in OnPause. sayThis uses it
		/// only after OnInit has reported success, unless the call is forced.
		/// </summary>
		protected TextToVoice ttv;
		protected bool speechEngineReady = false;
		ToolTipRelativeLayout toolTipContainer;
		ILogbookEntryManager _logbookEntryManager;
		LogbookViolationBehavior violationBehavior;
		ILogbookRulesStrategy rulesStrategy;
		LogbookLabels logbookLabels;

		IAssociationManager _associationManager;
		ICommonFunctions _commonFunctions;
		ITimeManager _timeManager;
		IVehicleManager _vehicleManager;
		IAppCenterUtils _appCenterUtils;
		ILogger _logger;
		IDeviceModel _deviceModel;
		IProgressDialogManager _progressDialogManager;

		/// <summary>
		/// Local-time counterparts of the UTC window. startDate is local midnight of the work day
		/// and endDate is 24 hours later. finishDayTime is local midnight of the next day, and
		/// dayListDate is the day shown on the detail page.
		/// </summary>
		DateTime startDate, endDate, dayListDate, finishDayTime;

		/// <summary>
		/// Holding these tokens keeps the weak messenger subscriptions made in OnInitBackground
		/// alive for as long as the fragment exists.
		/// </summary>
		MvxSubscriptionToken _backgroundLocationServerRestartMessageToken;
		MvxSubscriptionToken _currentDriverUpdatedMessageToken;

		ImageView _logbookStartStopWorkImageView;
		TextView _logbookStartStopWorkTextView;
		ImageView _logbookTakeARestImageView;
		TextView _logbookTakeARestTextView;

		TextView _summaryDate;
		TextView _summaryViolations;
		TextView _summaryHours;

		ILogbookManager _logbookManager;
		IDriverManager _driverManager;

		/// <summary>
		/// Resolves the services used throughout the fragment; the time manager is resolved later,
		/// in OnInitPreExecute. Location priming is requested once per fragment creation, before
		/// any view is built.
		/// </summary>
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			_logbookManager = Mvx.Resolve<ILogbookManager>();
			_driverManager = Mvx.Resolve<IDriverManager>();
			_deviceModel = Mvx.Resolve<IDeviceModel>();
			_progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
			_associationManager = Mvx.Resolve<IAssociationManager>();
			_commonFunctions = Mvx.Resolve<ICommonFunctions>();
			_vehicleManager = Mvx.Resolve<IVehicleManager>();
			_appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
			_logger = Mvx.Resolve<ILogger>();
			_logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();

			_logger.LogMessage("Priming location", LogLevel.Info);
			Mvx.Resolve<ILocationManager>().PrimeLocation();

			_rulesEngineReporter = new RulesEngineComparisonReporter(_appCenterUtils, _driverManager);
		}

		/// <summary>
		/// The sync receiver and the timers are restarted only once OnCreateView has set rootView.
		/// A new TextToVoice is built on each resume because OnPause closes the previous one.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();

			_logger.LogMessage("Resuming GARROTO Logbook Thread Screen - OnResume.", LogLevel.Debug, "GARROTODriver.LogbookMainScreenFragment");

			_progressDialogManager.HideProgressDialog();
			if (rootView != null)
			{
				LogbookSyncBroadcastReceiver.Init(Activity);
				rootView.Invalidate();

				if (refreshTimer != null)
				{
					refreshTimer.Start();
				}

				if (restTimer != null)
				{
					restTimer.Start();
				}

				ttv = new TextToVoice(Activity, this);
			}

			// Rebuilds the sliding menu on each resume. ToggleUiForDrivingMode does the same after
			// every mode change.
			mainActivity.SlidingMenuFragment.ReloadMenu();

			// Checks on a background task whether the device is shared and the driver was logged
			// out in the depot, and opens the force logout screen if so.
			LogDriverOutIfSharedAndLoggedOutInDepot();

			ReportRulesEngineComparison();
		}

		/// <summary>
		/// Mirrors OnResume: the sync receiver and the speech engine are released only if the view
		/// was created. Timers keep running here; they are cancelled by stopTimers in OnDestroy or
		/// when work stops.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			if (rootView != null)
			{
				LogbookSyncBroadcastReceiver.Destroy(Activity);
				ttv.Close();
			}

			ReportRulesEngineComparison();
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.menu_log, menu);
		}

		/// <summary>
		/// The push item starts an upload task that is given the menu item itself. Returning true
		/// stops any further handling of the selection.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if(item.ItemId == Resource.Id.logbook_push)
			{
				new LogbookSyncPushTask(item).Execute();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Handles the results of all screens started here with StartActivityForResult. Buttons are
		/// re-enabled first, because each click handler disables them before it opens a screen. A
		/// cancelled result returns early after its cleanup. An OK result reads the extras for its
		/// request code and starts the matching task or refresh.
		/// </summary>
		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			toggleClickableForButtons(true);
			RequestCode requestCodeEnum = (RequestCode)requestCode;

			if (resultCode == (int)Result.Canceled)
			{
				// Declining the offer to enter previous days manually still goes on to the normal
				// start work screen.
				if (requestCodeEnum == RequestCode.ManualFinishPreviousDays)
				{
					StartWorkConfirm();
				}
				else if (data != null && data.GetBooleanExtra("invalid_time", false))
				{
					// A cancelled screen that reports invalid_time pops this fragment off the back
					// stack at once.
					FragmentManager.PopBackStackImmediate();
				}

				if (requestCodeEnum == RequestCode.StopWork)
				{
					// Cancelling stop work drops a logout that FinishWorkFromLogout requested.
					shouldLogout = false;
				}

				return;
			}

			DeviceLocation location = null;
			string odometerText = null;
			double? odometer;
			double? odometerFromDepot;
			bool manualEntry = false, isDepotOdo = false;
			DateTime manualStartTime;

			// Each case decodes the extras of its own screen. Locations arrive as JSON, and
			// odometer text is parsed by ParseOdometerReading.
			switch (requestCodeEnum)
			{
				case RequestCode.ManualFinish:
					// The manual entries for previous days are not in data.
					// OnSaveManualEntriesBackground takes them from a context held by
					// LogbookManualEntryPreviousWorkActivity.
					new SaveManualEntriesTask(this).Execute();
					break;
				case RequestCode.ManualFinishPreviousDays:
					// The confirmation screen returns the earliest allowed start as ticks. A
					// missing extra gives tick 0, which is DateTime.MinValue.
					DateTime startWorkDate = new DateTime(data.GetLongExtra("start_date_tick", 0));
					StartManualEntryForPreviousWorkDays(startWorkDate);
					break;
				case RequestCode.StartWork:
					#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					// The task reads the start details from data itself. It is not awaited, so
					// this method returns before the entry is saved.
					new StartWorkTask(this, data).Execute();
					#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					break;
				case RequestCode.StopWork:
					// A missing end_time_ticks extra gives DateTime.MinValue as the end time.
					DateTime endTime = new DateTime(data.GetLongExtra("end_time_ticks", 0));
					string notes = data.GetStringExtra("notes");
					manualEntry = data.GetBooleanExtra("manual", false);

					location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
					bool minBreakForDayOrPeriodMet = data.GetBooleanExtra("min_break_dayperiod_met", false);

					odometerText = data.GetStringExtra("odometer");
					odometer = _commonFunctions.ParseOdometerReading(odometerText);

					isDepotOdo = data.GetBooleanExtra("is_odometer_from_depot", false);
					#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					// When no odometer text came back, null is passed rather than whatever
					// ParseOdometerReading returned for null.
					new StopWorkTask(this, endTime, notes, manualEntry, minBreakForDayOrPeriodMet, location, odometerText == null ? default(double?) : odometer, isDepotOdo).Execute();
					#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					break;
				case RequestCode.StopWorkFromLogoutClick:
					// OnStopWorkPostExecute always starts the stop work summary with this code.
					// Only when the stop came from FinishWorkFromLogout does an OK result log the
					// driver out at the returned end time.
					if (shouldLogout)
					{
						DateTime newEndTime = new DateTime(data.GetLongExtra("end_time_ticks", 0));
						mainActivity.LogoutDriver(false, newEndTime);
						shouldLogout = false;
					}
					break;
				case RequestCode.AddNote:
					// Adding a note only runs the events push job; the timeline is not reloaded.
					EventsPushJobSchduler.RunJob(Activity);
					break;
				case RequestCode.ForceLogout:
				case RequestCode.EditNote:
				case RequestCode.DeleteNote:
					// After a note edit, a note deletion or a forced logout, the day detail list
					// is reloaded and the main timeline is rebuilt from the database.
					LoadCalendarDayEntries(_logbookManager);
					loadMainTimeline();
					break;
				case RequestCode.StartDrive:
					location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
					odometerText = data.GetStringExtra("odometer");
					odometer = _commonFunctions.ParseOdometerReading(odometerText);
					odometerFromDepot = _commonFunctions.ParseOdometerReading(data.GetStringExtra("odometer_from_depot"));
					isDepotOdo = data.GetBooleanExtra("is_odometer_from_depot", false);
					#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					// The depot odometer is passed separately so that OnStartDriveBackground can
					// add a note when it differs from the entered reading.
					new StartDriveTask(this, location, odometer, odometerFromDepot, isDepotOdo).Execute();
					#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					break;
				case RequestCode.StopDrive:
					location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
					odometerText = data.GetStringExtra("odometer");
					odometer = _commonFunctions.ParseOdometerReading(odometerText);
					odometerFromDepot = _commonFunctions.ParseOdometerReading(data.GetStringExtra("odometer_from_depot"));
					isDepotOdo = data.GetBooleanExtra("is_odometer_from_depot", false);
					#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					new StopDriveTask(this, location, odometer, odometerFromDepot, isDepotOdo).Execute();
					#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					break;
				case RequestCode.StartRest:
					location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
					odometerText = data.GetStringExtra("odometer");
					odometer = _commonFunctions.ParseOdometerReading(odometerText);
					odometerFromDepot = _commonFunctions.ParseOdometerReading(data.GetStringExtra("odometer_from_depot"));
					manualEntry = data.GetBooleanExtra("manual", false);
					manualStartTime = new DateTime(data.GetLongExtra("start_time_ticks", 0));
					isDepotOdo = data.GetBooleanExtra("is_odometer_from_depot", false);
					#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					// The false first argument marks a fresh rest rather than a resumed one, so
					// OnStartRestBackground creates a new REST entry. The odometer is null when no
					// text was entered.
					new StartRestTask(this, false, location, odometerText == null ? default(double?) : odometer, odometerFromDepot, manualEntry, manualStartTime, isDepotOdo).Execute();
					#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					break;
				case RequestCode.StopRest:
					location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
					bool validRest = data.GetBooleanExtra("valid_rest", false);
					bool minimumRequiredBreakMet = data.GetBooleanExtra("minimumRequiredBreakMet", false);
					manualEntry = data.GetBooleanExtra("manual", false);
					DateTime manualEndTime = new DateTime(data.GetLongExtra("end_time_ticks", 0));
					isDepotOdo = data.GetBooleanExtra("is_odometer_from_depot", false);

					#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					// Both odometers are passed as null and the drive flag as false. manualEndTime
					// only matters when manual is set.
					new StopRestTask(this, validRest, minimumRequiredBreakMet, location, null, null, manualEntry, false, manualEndTime).Execute();
					#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					break;
				case RequestCode.ChangeVehicle:
					// The vehicle label is refreshed first. If the vehicle screen was opened from
					// the drive button with start_drive set, driving starts at once with the new
					// vehicle's last odometer reading and no depot reading.
					RefreshVehicleDisplay();
					bool startDrive = data.GetBooleanExtra("start_drive", false);
					isDepotOdo = data.GetBooleanExtra("is_odometer_from_depot", false);
					if (startDrive)
					{
						location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
						#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
						new StartDriveTask(this, location, _vehicleManager.CurrentVehicle.LastOdoReading, default(double?), isDepotOdo).Execute();
						#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					}
					break;
				case RequestCode.Map:
					loadMainTimeline();
					// The main timeline is rebuilt first. Then a snapshot task records the
					// location and the requester returned by the snapshot screen.
					location = JsonHelper.JsonToLocation(data.GetStringExtra("location"));
					string requestedBy = data.GetStringExtra("requested_by");
					takeSnapshot(location, requestedBy);
					break;
				// Begin-of-day and end-of-day results need no action here.
				case RequestCode.BeginOfDayWork:
					break;
				case RequestCode.EndOfDayWork:
					break;
			}
		} 

		/// <summary>
		/// Builds a ViewFlipper that holds the main screen and the day summary page, registers the
		/// sync receiver, and starts LogbookMainScreenInitTask with this fragment. The task is not
		/// awaited, so the summary views are found and rootView is returned before its results are
		/// applied.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// AdjustNothing stops the soft keyboard from resizing or panning this screen.
			this.Activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);

			_logger.LogMessage("Starting GARROTO Logbook Thread Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.LogbookMainScreenFragment");

			// Without this, OnCreateOptionsMenu is not called and the push item is not shown.
			HasOptionsMenu = true;

			rootView = inflater.Inflate(Resource.Layout.main_view_flipper_layout, container, false);

			var viewFlipper = (ViewGroup)rootView.FindViewById<ViewFlipper>(Resource.Id.viewFlipper);
			// The pages are inflated without a parent and then added to the flipper, so the order
			// in which they are added decides which page ShowNext brings up.
			mainScreenView = inflater.Inflate(Resource.Layout.after_work_main_screen_layout, null, false);
			daySummaryView = inflater.Inflate(Resource.Layout.logbook_summary_layout, null, false);

			// ShowNext flips between these two pages, the main screen and the day summary.
			mainScreenView.DrawingCacheEnabled = true;
			daySummaryView.DrawingCacheEnabled = true;

			viewFlipper.AddView(mainScreenView);
			viewFlipper.AddView(daySummaryView);

			toolTipContainer = (ToolTipRelativeLayout)mainScreenView.FindViewById(Resource.Id.toolTipContainer);

			var syncProgressBar = mainScreenView.FindViewById(Resource.Id.syncProgressBar);
			progressBarAnimator = new SyncProgressReceiver(syncProgressBar);
			// One receiver handles both actions: syncToDepot starts the loader animation and
			// syncFinished stops it. A single UnregisterReceiver call in OnDestroy removes it for
			// both filters.
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(progressBarAnimator, new IntentFilter("syncToDepot"));
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(progressBarAnimator, new IntentFilter("syncFinished"));

			#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
			new LogbookMainScreenInitTask(this).Execute();
			#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
			InitialiseDayCalendarViews();
			return rootView;
		}

		/// <summary>
		/// Cancels both timers so their ticks stop calling into a destroyed fragment, and
		/// unregisters the sync receiver registered in OnCreateView. This happens only if the view
		/// was created.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			if (rootView != null)
			{
				_logger.LogMessage("Destroying GARROTO Logbook Thread Screen - OnDestroy.", LogLevel.Debug, "GARROTODriver.LogbookMainScreenFragment");
				stopTimers();
				LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(progressBarAnimator);
			}
		}

		/// <summary>
		/// Caches the text views of the day summary. LoadCalendarDayEntries fills them, and the
		/// back button clears them.
		/// </summary>
		void InitialiseDayCalendarViews()
		{
			_summaryDate = rootView.FindViewById<TextView>(Resource.Id.summary_date);
			_summaryViolations = rootView.FindViewById<TextView>(Resource.Id.summary_violations);
			_summaryHours = rootView.FindViewById<TextView>(Resource.Id.summary_hours);
		}

		/// <summary>
		/// Fills the day detail page for dayListDate. It loads that 24-hour span of the current
		/// period as wrappers and shows them in the list. It then converts them back to entries to
		/// total the work hours and count the violations. Because of the as cast, wrapperEntryList
		/// is null if the manager returns some other IList type.
		/// </summary>
		public void LoadCalendarDayEntries(ILogbookManager logbookManager)
		{
			var wrapperEntryList = logbookManager.GetLogbookEntriesByPeriodAndDateRange(driverState.CurrentPeriod, dayListDate, dayListDate.AddHours(24), true, true) as List<LogbookEntryWrapper>;
			IList<LogbookEntry> entryList = LogbookEntryConverter.ConvertBack(wrapperEntryList, _timeManager);
			dayListViewAdapter.RefreshData(wrapperEntryList);

			string workHours = _commonFunctions.FormatDuration(logbookManager.CalculateWorkHours(entryList, false));
			_summaryDate.Text = _timeManager.ToLocalDateTime(dayListDate).ToString(LocalisedDateFormats.GetDateFullFormat());
			_summaryHours.Text = workHours;
			_summaryViolations.Text = logbookManager.CountLogbookViolations(entryList).ToString();
		}

		/// <summary>
		/// Empties the day list when the flipper returns to the main page.
		/// </summary>
		void clearEntryListData()
		{
			dayListViewAdapter.RefreshData(new List<LogbookEntryWrapper>());
		}

		/// <summary>
		/// Slides the work period panel between periodLayoutMinYPos (collapsed) and the summary top
		/// position (expanded). The request is ignored while driving or while a slide is running.
		/// Example: with the panel collapsed, EXPAND and TOGGLE open it and COLLAPSE does nothing.
		/// </summary>
		void toggleWorkPeriodSummary(RelativeLayout workPeriodLayout, ImageButton workPeriodButton, TextView workPeriodButtonText, PeriodSummaryToggleBehaviour toggleBehaviour)
		{
			if (driverState.IsDriving || summaryTabAnimating) return;

			bool executeToggle = false;

			if(isWorkPeriodShown == true && (toggleBehaviour == PeriodSummaryToggleBehaviour.TOGGLE || toggleBehaviour == PeriodSummaryToggleBehaviour.COLLAPSE))
			{
				executeToggle = true;
			}
			else if (isWorkPeriodShown == false && (toggleBehaviour == PeriodSummaryToggleBehaviour.TOGGLE || toggleBehaviour == PeriodSummaryToggleBehaviour.EXPAND))
			{
				executeToggle = true;
			}

			if (!executeToggle) return;

			// The flag and the clickable state are restored only in AnimationEnd, so the 500 ms
			// slide cannot be restarted halfway through.
			summaryTabAnimating = true;

			hideAllToolTips();
			workPeriodButton.Clickable = false;
			workPeriodButtonText.Clickable = false;

			float summaryPosTop = (float)Resources.GetDimension(Resource.Dimension.ChangeVehicleSummaryTranslationYMaxPos);

			ObjectAnimator animation = null;
			if(isWorkPeriodShown == true && (toggleBehaviour == PeriodSummaryToggleBehaviour.TOGGLE || toggleBehaviour == PeriodSummaryToggleBehaviour.COLLAPSE))
			{
				workPeriodButton.SetImageResource(Resource.Drawable.icon_arrow_up_grey);
				// Collapsing animates from the expanded top back to the parked position and
				// scrolls the panel content to the top, so it reopens at the start.
				animation = ObjectAnimator.OfFloat(workPeriodLayout, "translationY", summaryPosTop, periodLayoutMinYPos);

				ScrollView workPeriodScrollView = (ScrollView)rootView.FindViewById(Resource.Id.work_period_scroll_view);
				if (workPeriodScrollView.ScrollY > 0)
				{
					workPeriodScrollView.SmoothScrollTo(0, 0);
				}
			}
			else if (toggleBehaviour == PeriodSummaryToggleBehaviour.TOGGLE || toggleBehaviour == PeriodSummaryToggleBehaviour.EXPAND)
			{
				workPeriodButton.SetImageResource(Resource.Drawable.icon_arrow_down_grey);
				animation = ObjectAnimator.OfFloat(workPeriodLayout, "translationY", periodLayoutMinYPos, summaryPosTop);
				// Only the expand gets SummarySlideListener, which renders the period timelines
				// again once the panel is open.
				animation.AddListener(new SummarySlideListener(this));
			}

			animation.AnimationEnd += (s, ev) => {
				workPeriodButton.Clickable = true;
				workPeriodButtonText.Clickable = true;
				summaryTabAnimating = false;
            };
            animation.SetDuration(500);
			animation.Start();

			// The flag flips when the slide starts, not when it ends, so SummarySlideListener
			// already sees the panel as shown when the expand completes.
			isWorkPeriodShown = !isWorkPeriodShown;
		}

		/// <summary>
		/// Turns taps on the main action buttons off or on. Click handlers pass false before they
		/// open another screen, so a double tap cannot open two screens. OnActivityResult passes
		/// true on any result.
		/// </summary>
		private void toggleClickableForButtons(bool enable)
		{
			driveStatusButton.Clickable = enable;
			_logbookStartStopWorkLayout.Clickable = enable;
			_logbookTakeARestLayout.Clickable = enable;
			changeVehicleButton.Clickable = enable;
			_logbookAddNoteLayout.Clickable = enable;
			_logbookSnapshotLayout.Clickable = enable;
		}

		/// <summary>
		/// Attaches the day list adapter and starts an unawaited task that loads it for dayListDate
		/// and the current period.
		/// </summary>
		void onCreateViewSetupDayListView(View view)
		{
			ListView eventDetailsListView = view.FindViewById<ListView>(Resource.Id.calendar_list);
			dayListViewAdapter = new LogbookDayListViewAdapter(this);
			eventDetailsListView.Adapter = dayListViewAdapter;
			#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
			new LogbookDayListViewInitTask(dayListViewAdapter, dayListDate, driverState.CurrentPeriod).Execute();
			#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
		}

		/// <summary>
		/// Removes every ToolTipView from the container, then makes the violation marker buttons
		/// and the work-day limit marker clickable again. A null container makes childrenCount
		/// null, and comparing an int with a null int? gives false, so the loop is skipped.
		/// </summary>
		protected void hideAllToolTips()
		{
			int? childrenCount = toolTipContainer?.ChildCount;
			for (int i = 0; i < childrenCount; i++)
			{
				View childView = toolTipContainer.GetChildAt(i);
				if (childView is ToolTipView)
				{
					((ToolTipView)childView).remove();
				}
			}
			foreach(var button in mainTimeLineOverlays)
			{
				button.Clickable = true;
			}
			foreach(var button in summaryTimeLineOverlays)
			{
				button.Clickable = true;
			}
			View workDayLimitButton = timelineLayout?.FindViewWithTag(PeriodTimelimeBuilder.WORK_DAY_LIMIT_TAG);
			if(workDayLimitButton != null)
			{
				workDayLimitButton.Clickable = true;
			}
		}

		/// <summary>
		/// Closes the given entry at the current time, with an optional end odometer. The timeline
		/// is rebuilt if the manager's callback asks for a reload, and the in-period copy of the
		/// entry is refreshed.
		/// </summary>
		void updateEntry(string entryId, double? endOdo = null, DeviceLocation location = null)
		{
			LogbookEntry entry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryEndTimeAndEndOdo(entryId, _timeManager.CurrentDateTime, endOdo,
				(sender, args) =>
				{
					ReloadEntriesFromDb(args.ReloadEntriesFromDb);
				});
			Main.Current.UpdateInPeriodEntries (entry);
		}

		/// <summary>
		/// Writes a user-chosen end time onto the current entry. The returned entry replaces
		/// driverState.CurrentEntry only when its timestamp is later than the one held.
		/// </summary>
		void updateCurrentEntryWithEndTime(DateTime endTime)
		{
			LogbookEntry currentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryManualEndTime(driverState.CurrentEntry.Id, endTime);
			if(currentEntry.EntryTimeStamp > driverState.CurrentEntry.EntryTimeStamp)
			{
				driverState.CurrentEntry = currentEntry;
			}
			Main.Current.UpdateInPeriodEntries (driverState.CurrentEntry);
		}

		/// <summary>
		/// Moves the display window forward one day when local midnight passes during work. The old
		/// end becomes the new start, and the running entry is closed at now. The period and main
		/// timelines are rebuilt, and the builder sets the timebar's work zone and limit tag for
		/// the new start date. finishDayTimeUtc keeps its hour and minute but takes the new end
		/// date.
		/// </summary>
		void newCalendarDay()
		{
			startDate = new DateTime(endDate.Ticks);
			startDateUtc = new DateTime(endDateUtc.Ticks);
			endDateUtc = startDateUtc.AddHours(24);
			endDate = startDate.AddHours(24);

			finishDayTimeUtc = new DateTime(endDateUtc.Year, endDateUtc.Month, endDateUtc.Day, finishDayTimeUtc.Hour, finishDayTimeUtc.Minute, 0);
			finishDayTime = new DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0);

			driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryEndTime(driverState.CurrentEntry.Id, _timeManager.CurrentDateTime,
					(sender, args) =>
					{
						ReloadEntriesFromDb(args.ReloadEntriesFromDb);
					});
            Main.Current.UpdateInPeriodEntries (driverState.CurrentEntry);

			resetPeriodTimelines(driverState.PeriodEntryList);

			// The running entry now spans midnight. validateDummyMarkers turns its part that falls
			// on today into the marker that heads today's timeline.
			validateDummyMarkers(driverState.CurrentEntry);

			initMainTimeline();
			timelineBuilder.setTimebarWorkZoneAndAddWorkDayLimitTag(Activity, startDate, driverState, timeBar,
				timelineLayout, toolTipContainer, true, true, timelineWidth, pixelsPerMinute);

			TextView timelineTitle = rootView.FindViewById<TextView>(Resource.Id.timelineTitle);
			timelineTitle.Text = startDate.ToString(LocalisedDateFormats.GetDateNoYearFormat());
		}

		/// <summary>
		/// Scans the marker list backwards for the newest work or rest marker. An empty list gives
		/// null.
		/// </summary>
		LogbookMarkerModel getLastWorkOrRestMarker()
		{
			if (currentTimeMarkerList.Count == 0)
			{
				return null;
			}
			LogbookMarkerModel marker = null;
			bool found = false;
			for (int i = currentTimeMarkerList.Count - 1; i >= 0 && !found; i--)
			{
				marker = currentTimeMarkerList[i];
				if (marker.EventType.IsWork() || marker.EventType.IsRest())
				{
					found = true;
				}
			}
			return marker;
		}

		/// <summary>
		/// Finds the marker made for an entry id. The cast relies on OnInitPreExecute having
		/// created the list as a List.
		/// </summary>
		LogbookMarkerModel getMarkerByEntryId(string entryId)
		{
			if (currentTimeMarkerList.Count == 0)
			{
				return null;
			}
			return ((List<LogbookMarkerModel>)currentTimeMarkerList).Find(delegate (LogbookMarkerModel i)
			{
				return i.EntryId == entryId;
			});
		}

		/// <summary>
		/// Stretches the newest work or rest marker to the current local time, so the running block
		/// grows on the timeline with each tick.
		/// </summary>
		void updateCurrentMarkerPosition()
		{
			LogbookMarkerModel marker = getLastWorkOrRestMarker();
			if (marker != null)
			{
				marker.EndTime = _timeManager.CurrentDateTimeLocal;
			}
		}

		/// <summary>
		/// Work refresh, run on each timer tick and after every state change. It rolls the window
		/// over at local midnight and stretches the running marker. While the current entry is
		/// work, it saves the entry's end time, recomputes the day and period totals, raises the
		/// work-day limit and overwork violations once each, and updates the rest-due wheel and the
		/// badge. For rest it only saves the end time. It returns at once while isUpdatingStatus is
		/// set.
		/// </summary>
		void updateWorkTime()
		{
			if (isUpdatingStatus)
			{
				return;
			}

			// Used below, after CleanTime, for the work-day limit check and the time left before
			// the limit.
			DateTime currentTime = _commonFunctions.CleanTime(_timeManager.CurrentDateTime);

			// finishDayTime is the local midnight that ends the window, so a local date equal to
			// it means the day has rolled over.
			if (_commonFunctions.CompareDatePartOnly(_timeManager.CurrentDateTimeLocal, finishDayTime) == 0)
			{
				newCalendarDay();
			}

			if (currentTimeMarkerList.Count > 0)
			{
				updateCurrentMarkerPosition();
				timeBar.MarkerList = currentTimeMarkerList;
				timeBar.Invalidate();

				if (driverState.CurrentEntry.EventType.IsWork())
				{
					driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryEndTime(driverState.CurrentEntry.Id, _timeManager.CurrentDateTime,
						(sender, args) =>
						{
							ReloadEntriesFromDb(args.ReloadEntriesFromDb);
						});
                    Main.Current.UpdateInPeriodEntries(driverState.CurrentEntry);

					IList<LogbookEntry> dayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
					updateWorkDayPeriodDuration(driverState.PeriodEntryList, dayEntries);

					// hasWorkDayLimitPassed turns false once WorkDayLimitViolation is set. The
					// violation, the spoken notice and the marker are therefore added only on the
					// first tick past the limit.
					if (hasWorkDayLimitPassed(currentTime))
					{
						ToolTipView workDayLimitToolTip = (ToolTipView)toolTipContainer?.FindViewWithTag(PeriodTimelimeBuilder.WORK_DAY_LIMIT_TOOLTIP_TAG);
						if (workDayLimitToolTip != null)
						{
							workDayLimitToolTip.remove();
						}

						driverState.WorkDayLimitViolation = violationBehavior.AddWorkDayLimitViolation(driverState.WorkDayLimitDueTime);
						warningType = OverworkWarningType.SEVERE;
						sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
						addWorkDayLimitViolationUI(driverState.WorkDayLimitViolation);
					}

					// The work done after the last valid rest drives both the overwork check and
					// the rest-due countdown below.
					IList<LogbookEntry> reversedDayEntriesAfterLastValidRest =
						Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesAfterLastValidRest(dayEntries, false);

					double reversedWorkDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(reversedDayEntriesAfterLastValidRest, false);
					// Skipped while an overwork violation is already active, so one stretch of
					// overwork records only one violation.
					if (!driverState.IsOverworkViolationActive)
					{
						bool isOverworkViolation = false;
						LogbookViolationType violationType = LogbookViolationType.UNKNOWN;
						DateTime violationDateTime = Mvx.Resolve<ILogbookViolationNzManager>().CheckForOverworkViolation(driverState.CurrentRule, reversedWorkDuration, 0, driverState.WorkDayDuration, driverState.WorkPeriodDuration, _timeManager.CurrentDateTime, out isOverworkViolation, out violationType);
						if (isOverworkViolation)
						{
							driverState.LastOverworkViolation = violationBehavior.AddOverworkViolation(violationDateTime, violationType);
							warningType = OverworkWarningType.SEVERE;
							sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
							addViolationUI(driverState.LastOverworkViolation);
							// Once overwork is recorded, the rest-due wheel shows zero time left
							// in the alert colour.
							restDueWheel.setTextColor(GetColor(Resource.Color.showdown));
							restDueWheel.setProgressPercent(0, "00:00");
						}
					}

					// The second argument is the time left until the work-day limit.
					// updateRestDueTime uses it only for the MaxHoursInDuration break type.
					updateRestDueTime(reversedWorkDuration,
						driverState.WorkDayLimitDueTime.Subtract(currentTime));
					toggleViolationBadge();
				}
				else if (driverState.CurrentEntry.EventType.IsRest())
				{
					driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryEndTime(driverState.CurrentEntry.Id, _timeManager.CurrentDateTime,
						(sender, args) =>
						{
							ReloadEntriesFromDb(args.ReloadEntriesFromDb);
						});
                    Main.Current.UpdateInPeriodEntries(driverState.CurrentEntry);
				}
				validateWorkDuration();
			}
		}

		/// <summary>
		/// If any violation is active, the badge for the first one replaces the rest-due wheel,
		/// with its text taken from the NZ labels. Otherwise the wheel comes back and the badge is
		/// hidden.
		/// </summary>
		void toggleViolationBadge()
		{
			string topViolationType = Mvx.Resolve<ILogbookViolationManager>().GetFirstActiveViolationType(driverState.IsOverworkViolationActive,
				driverState.LastOverworkViolation, driverState.WorkDayLimitViolation);
			if (topViolationType != null)
			{
				restDueWheel.Visibility = ViewStates.Gone;
				violationBadgeLayout.Visibility = ViewStates.Visible;
				violationBadgeAnimLayout.Visibility = ViewStates.Visible;
				rootView.FindViewById<TextView>(Resource.Id.overworkTextView).Text = logbookLabels.GetViolationTypeBadgeText(topViolationType);
				animateViolationBadge(false);
			}
			else
			{
				restDueWheel.Visibility = ViewStates.Visible;
				violationBadgeLayout.Visibility = ViewStates.Gone;
				violationBadgeAnimLayout.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Restarts the badge's frame animation from its first frame. Stopping it first is needed
		/// because Start on an AnimationDrawable that is already running does nothing. A tap on the
		/// badge also vibrates the device for 500 ms.
		/// </summary>
		void animateViolationBadge(bool vibrate)
		{
			if (vibrate)
			{
				ViewHelper.VibrateDevice(Activity, 500);
			}
			var violationBadgeAnimation = violationBadgeAnimLayout.Background as AnimationDrawable;
			if (violationBadgeAnimation.IsRunning)
			{
				violationBadgeAnimation.Stop();
			}
			violationBadgeAnimation.Start();
		}

		/// <summary>
		/// Computes the seconds left and the fraction remaining for the nearest break type, and
		/// shows them on the rest-due wheel. Example: with MaxWorkPeriodDuration 10000 and
		/// WorkPeriodDuration 7500, diff is 2500 and percentLeft is 0.25. For MaxHoursInDuration
		/// the fraction is the time left over the span from the last start of work day to the
		/// limit. Any other break type leaves diff at zero, which checkForWarning treats as SEVERE.
		/// </summary>
		void updateRestDueTime(double durationBeforeBreak, TimeSpan workDayLimitDueTimeSpan)
		{
			double diff = 0;
			double percentLeft = 0;
			switch (driverState.NextNearestBreakType)
			{
				case LogbookBreakType.MaxHoursInWorkPeriod:
					diff = driverState.CurrentRule.MaxWorkPeriodDuration - driverState.WorkPeriodDuration;
					percentLeft = diff / driverState.CurrentRule.MaxWorkPeriodDuration;
					break;
				case LogbookBreakType.MaxHoursInWorkDay:
					diff = driverState.CurrentRule.MaxWorkDayDuration - driverState.WorkDayDuration;
					percentLeft = diff / driverState.CurrentRule.MaxWorkDayDuration;
					break;
				case LogbookBreakType.MaxHoursInDuration:
					diff = workDayLimitDueTimeSpan.TotalSeconds;
					TimeSpan maxWorkDayLimit = driverState.WorkDayLimitDueTime.Subtract(driverState.LastStartWorkDayEntry.EntryTimeStamp.GetValueOrDefault());
					percentLeft = diff / maxWorkDayLimit.TotalSeconds;
					break;
				case LogbookBreakType.MaxHoursBeforeMinBreak:
					diff = driverState.CurrentRule.DurationBeforeMinBreak - durationBeforeBreak;
					percentLeft = diff / driverState.CurrentRule.DurationBeforeMinBreak;
					break;
			}

			restDueWheel.setProgressPercent((float)percentLeft, Main.GetDurationText(diff));
			checkForWarning(diff);
		}

		/// <summary>
		/// Rest wheel tick: seconds since the rest began, divided by the minimum rest required for
		/// the nearest break type and capped at 1. Example: 2700 s elapsed against 1800 s required
		/// gives 1.5, so the wheel shows full while its text still shows the 2700 s elapsed.
		/// </summary>
		void updateRestTime()
		{
			DateTime currentTime = _commonFunctions.CleanTime(_timeManager.CurrentDateTime);
			TimeSpan diff = currentTime.Subtract(_commonFunctions.CleanTime(driverState.CurrentEntry.EntryTimeStamp.Value));
			double durationLeft = rulesStrategy.GetMinimumRestRequired(driverState.CurrentRule, driverState.NextNearestBreakType);
			double percentageLeft = diff.TotalSeconds / durationLeft;
			if (percentageLeft > 1)
			{
				percentageLeft = 1;
			}
			restWheel.setProgressPercent((float)percentageLeft, Main.GetDurationText(diff.TotalSeconds));
			ReportRulesEngineComparison();
		}

		/// <summary>
		/// Stores the day and period work totals on driverState. It fills the work wheel with the
		/// day total divided by MaxWorkDayDuration and prints the period total.
		/// </summary>
		void updateWorkDayPeriodDuration(IList<LogbookEntry> periodEntries, IList<LogbookEntry> dayEntries)
		{
			driverState.WorkDayDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(dayEntries, false);
			driverState.WorkPeriodDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(periodEntries, false);
			double workDayPercentLeft = (driverState.WorkDayDuration / driverState.CurrentRule.MaxWorkDayDuration);
			workWheel.setProgressPercent((float)workDayPercentLeft, Main.GetDurationText(driverState.WorkDayDuration));
			workPeriodDurationTextView.Text = _commonFunctions.FormatDuration(driverState.WorkPeriodDuration, true);
		}

		/// <summary>
		/// Shows the start of the work day in local time. GetString throws IllegalStateException
		/// when the fragment is not attached; here that exception is logged instead of crashing.
		/// </summary>
		void UpdateStartWorkDayDate(DateTime startWorkDate)
		{
			try
			{
				rootView.FindViewById<TextView>(Resource.Id.startDateTextView).Text = "START: " + _timeManager.ToLocalDateTime(startWorkDate).ToString(GetString(Resource.String.general_date_full_format)).ToUpper();
			}
			catch (Java.Lang.IllegalStateException)
			{
				_logger.LogMessage("Caught Java.Lang.IllegalStateException in UpdateStartWorkDayDate", LogLevel.Error);
			}
		}

		/// <summary>
		/// Opens the start work screen with the current time. Its OK result comes back as
		/// RequestCode.StartWork.
		/// </summary>
		void StartWorkConfirm()
		{
			Intent startWorkIntent = new Intent(Activity, typeof(LogbookStartWorkScreenActivity));
			startWorkIntent.PutExtra("current_time_ticks", _timeManager.CurrentDateTime.Ticks);
			StartActivityForResult(startWorkIntent, Convert.ToInt16(RequestCode.StartWork));
		}

		/// <summary>
		/// Opens the manual entry screen for previous days, passing the start date as text. Its
		/// result is handled as ManualFinish, which saves the entries.
		/// </summary>
		public void StartManualEntryForPreviousWorkDays(DateTime manualStartDate)
		{
			Intent manualFinishIntent = new Intent(Activity, typeof(LogbookManualEntryPreviousWorkActivity));
			manualFinishIntent.PutExtra("ManualEntryFromDate", manualStartDate.ToString("dd/MM/yyyy HH:mm"));
			StartActivityForResult(manualFinishIntent, Convert.ToInt16(RequestCode.ManualFinish));
		}

		/// <summary>
		/// Runs updateWorkTime first so the current entry and totals are up to date. It then opens
		/// the stop work confirmation with the entry's start time and the current time. A rest adds
		/// rest_start_time_ticks, and min_break_dayperiod_met is sent only when true.
		/// </summary>
		void StopWorkConfirm(string message, bool isMinBreakForDayOrPeriodMet)
		{
			Intent stopWorkIntent = new Intent(Activity, typeof(LogbookStopWorkConfirmScreenActivity));
			updateWorkTime();
			stopWorkIntent.PutExtra("message", message);
			stopWorkIntent.PutExtra("entry_start_time_ticks", driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault().Ticks);
			stopWorkIntent.PutExtra("current_time_ticks", _timeManager.CurrentDateTime.Ticks);
			if (driverState.CurrentEntry.EventType.IsRest())
			{
				stopWorkIntent.PutExtra("rest_start_time_ticks", driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault().Ticks);
			}
			if (isMinBreakForDayOrPeriodMet)
			{
				stopWorkIntent.PutExtra("min_break_dayperiod_met", true);
			}
			StartActivityForResult(stopWorkIntent, Convert.ToInt16(RequestCode.StopWork));
		}

		/// <summary>
		/// Overload that passes no attributes.
		/// </summary>
		LogbookEntry CreateNewEntry(LogbookEventType eventType, DateTime entryStartTime, bool isManual, DeviceLocation currentLocation, double? enteredOdo,
			OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.NONE)
		{
			return CreateNewEntry(eventType, entryStartTime, isManual, currentLocation, enteredOdo, null, odometerReadingSource);
		}

		/// <summary>
		/// Saves a new period entry, manual or automatic, and adds the vehicle registration only
		/// when an odometer was entered. Location and attributes are then added if given. The entry
		/// becomes LastValidEntry, is appended to the in-memory period list, and the push job runs.
		/// Closing the previous entry is left to the caller.
		/// </summary>
		LogbookEntry CreateNewEntry(LogbookEventType eventType, DateTime entryStartTime, bool isManual, DeviceLocation currentLocation, double? enteredOdo, string attributes,
			OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.NONE)
		{
			LogbookEntry logbookEntry = null;
			var logbookManager = Mvx.Resolve<ILogbookManager>();
			if (isManual)
			{
				logbookEntry = Mvx.Resolve<ILogbookManager>().SaveManualLogbookEntry(driverState.CurrentPeriod, eventType, LogbookEntryDepotStatus.NONE, entryStartTime, enteredOdo, enteredOdo == null ? null : _vehicleManager.CurrentVehicle.Registration, "", "", odometerReadingSource);
			}
			else
			{
				logbookEntry = Mvx.Resolve<ILogbookManager>().SaveLogbookEntry(driverState.CurrentPeriod, eventType, LogbookEntryType.PERIOD, LogbookEntryDepotStatus.NONE,
					entryStartTime, enteredOdo, enteredOdo == null ? null : _vehicleManager.CurrentVehicle.Registration, "", odometerReadingSource: odometerReadingSource);
			}
			if (currentLocation != null)
			{
				logbookManager.UpdateLogbookEntryLocation(logbookEntry.Id, currentLocation, "",
				(sender, args) =>
				{
					ReloadEntriesFromDb(args.ReloadEntriesFromDb);
				});
			}
			if (attributes != null)
			{
				logbookEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(logbookEntry.Id, attributes);
			}

			driverState.LastValidEntry = logbookEntry;
			driverState.PeriodEntryList.Add(logbookEntry);
			EventsPushJobSchduler.RunJob(Activity);

			return logbookEntry;
		}

		/// <summary>
		/// When a rest ends without the minimum required break, the rest is invalidated and
		/// replaced by a WORK clone linked to it through OriginalEntry, with a system note naming
		/// the minimum break. The clone becomes the current entry, and the rest's marker is turned
		/// into work that ends at endTime. A null entry, a non-rest entry or a met break changes
		/// nothing.
		/// </summary>
		void ConvertRestToWork(LogbookEntry entry, bool minimumRequiredBreakMet, DateTime endTime)
		{
			if (entry == null)
			{
				return;
			}
			if (entry.EventType.IsRest() && !minimumRequiredBreakMet)
			{
				LogbookEntry workEntry = Mvx.Resolve<ICommonFunctions>().CloneLogbookEntry(entry, _timeManager.CurrentDateTime);
				workEntry.EventType = LogbookEventType.WORK;
				workEntry.Order = workEntry.EventType.GetEventOrderHint(Mvx.Resolve<IAppConfigurationManager>().CountryCode);
				workEntry.Id = Guid.NewGuid().ToString();
				LogbookEntry invalidatedLogbookEntry = Mvx.Resolve<ILogbookEntryManager>().InvalidateLogbookEntry(entry);
				workEntry.OriginalEntry = invalidatedLogbookEntry.Id;
				workEntry = Mvx.Resolve<ILogbookEntryManager>().SaveLogbookEntry(workEntry);

				// The invalidated rest is dropped from the in-memory period list, and the clone is
				// added to the shared list at the end.
				driverState.PeriodEntryList.RemoveAll(t => t.Id == entry.Id);
				ReloadEntriesFromDb(true);
				string note = string.Format(GetString(Resource.String.logbook_invalid_invalid_rest_message), _commonFunctions.FormatDuration(driverState.CurrentRule.MinBreak));
				Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(workEntry.Id, note, LogbookNoteType.SYSTEM);
				driverState.CurrentEntry = workEntry;

				LogbookMarkerModel restMarker = getMarkerByEntryId(entry.Id);
				if(restMarker != null)
				{
					restMarker.EndTime = endTime;
					restMarker.EventType = LogbookEventType.WORK;
				}

				Main.Current.DriverState.PeriodEntryList.Add(driverState.CurrentEntry);
			}
		}

		/// <summary>
		/// Replaces a rest with a manual FINISH_WORK clone linked through OriginalEntry,
		/// invalidates the rest, and makes the clone the current entry. The passed object is also
		/// retyped, so callers that still hold it see FINISH_WORK.
		/// </summary>
		void ConvertRestToFinishWork(LogbookEntry entry)
		{
			LogbookEntry finishWorkEntry = Mvx.Resolve<ICommonFunctions>().CloneLogbookEntry(entry, _timeManager.CurrentDateTime);
			finishWorkEntry.EventType = LogbookEventType.FINISH_WORK;
			finishWorkEntry.Id = Guid.NewGuid().ToString();
			finishWorkEntry.EntryType = LogbookEntryType.MANUAL;
			LogbookEntry invalidatedLogbookEntry = Mvx.Resolve<ILogbookEntryManager>().InvalidateLogbookEntry(entry);
			finishWorkEntry.OriginalEntry = invalidatedLogbookEntry.Id;
			finishWorkEntry=Mvx.Resolve<ILogbookEntryManager>().SaveLogbookEntry(finishWorkEntry);

			entry.EventType = LogbookEventType.FINISH_WORK;
			entry.Order = entry.EventType.GetEventOrderHint(Mvx.Resolve<IAppConfigurationManager>().CountryCode);
			entry.EntryType = LogbookEntryType.MANUAL;
			entry.EntryTimeStamp = entry.EntryTimeStamp;

			driverState.PeriodEntryList.RemoveAll(t => t.Id == entry.Id);
			ReloadEntriesFromDb(true);
			driverState.CurrentEntry = finishWorkEntry;
			Main.Current.DriverState.PeriodEntryList.Add(driverState.CurrentEntry);
		}

		/// <summary>
		/// Used after a manual time change. It invalidates violations from endTime on and reloads
		/// the period list. It then recomputes the active overwork violation, drops a work-day
		/// limit violation timed after endTime, and recounts the violations.
		/// </summary>
		void RemoveInvalidViolations(DateTime endTime)
		{
			Mvx.Resolve<ILogbookViolationManager>().InvalidateViolationsFromDate(driverState.CurrentPeriod, endTime);

			driverState.PeriodEntryList = _logbookEntryManager.GetLogbookEntriesByPeriod(driverState.CurrentPeriod);

			IList<LogbookEntry> workDayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntries(driverState.CurrentPeriod);
			driverState.LastOverworkViolation = Mvx.Resolve<ILogbookViolationNzManager>().GetActiveOverworkViolation(workDayEntries);
			driverState.IsOverworkViolationActive = driverState.LastOverworkViolation != null;

			if (driverState.WorkDayLimitViolation != null)
			{
				// Example: a manual end at 16:00 and a limit violation at 17:00 compare as
				// negative, so the limit violation is cleared.
				if (_commonFunctions.CompareDateTime(_commonFunctions.CleanTime(endTime), driverState.WorkDayLimitViolation.EntryTimeStamp.GetValueOrDefault()) < 0)
				{
					driverState.WorkDayLimitViolation = null;
				}
			}
			driverState.ViolationCount = Mvx.Resolve<ILogbookManager>().CountLogbookViolations(driverState.PeriodEntryList);
		}

		/// <summary>
		/// Selects the vehicle named on the drive entry. If no vehicle with that registration is
		/// found, the vehicle is set from the entry itself.
		/// </summary>
		void UpdateCurrentVehicleFromDriveEvent()
		{
			_vehicleManager.SetVehicleByRegistration(driverState.CurrentEntry.VehicleRego);
			if (_vehicleManager.CurrentVehicle.Registration != driverState.CurrentEntry.VehicleRego)
			{
				_vehicleManager.SetVehicleManually(driverState.CurrentEntry);
			}
		}

		long? GetAssociatedVehicleDepotId()
		{
			var activeAssociation = _associationManager.GetActiveAssociation();
			return activeAssociation.AssociatedVehicleId;
		}

		/// <summary>
		/// While driving, this opens the stop drive screen. Otherwise, a vehicle without a
		/// registration opens the vehicle screen with start_drive set, so its result starts
		/// driving; with a registration the start drive screen opens.
		/// </summary>
		void showStartOrStopDriveConfirmation()
		{
			Intent displayIntent;
			if (driverState.IsDriving)
			{
				displayIntent = new Intent(Activity, typeof(LogbookStopDriveScreenActivity));
				StartActivityForResult(displayIntent, Convert.ToInt16(RequestCode.StopDrive));
			}
			else
			{
				if (string.IsNullOrEmpty(_vehicleManager.CurrentVehicle.Registration))
				{
					displayIntent = new Intent(Activity, typeof(ChangeVehicleScreenActivity));
					displayIntent.PutExtra("start_drive", true);
					StartActivityForResult(displayIntent, Convert.ToInt16(RequestCode.ChangeVehicle));
				}
				else
				{
					displayIntent = new Intent(Activity, typeof(LogbookStartDriveScreenActivity));
					StartActivityForResult(displayIntent, Convert.ToInt16(RequestCode.StartDrive));
				}
			}
		}

		/// <summary>
		/// Switches the status label, the colours and the drive button text between driving and
		/// working, and writes IsDriving. Driving also disables notes, snapshot, the period panel
		/// and vehicle change through ToggleUiForDrivingMode.
		/// </summary>
		void toggleWorkDriveMode(bool isDriving)
		{
			if (Activity == null || !IsAdded)
			{
				return;
			}
			string buttonText = string.Empty;

			if (isDriving)
			{
				driverState.IsDriving = true;
				buttonText = GetString(Resource.String.logbook_work_mode);

				statusTextView.Text = GetString(Resource.String.logbook_driving);
				statusLayout.SetBackgroundResource(Resource.Drawable.status_driving_selector);
				workWheel.setBarColor(GetColor((Resource.Color.neptune)));
				
				ToggleUiForDrivingMode(enable: false);
			}
			else
			{
				driverState.IsDriving = false;
				buttonText = GetString(Resource.String.logbook_drive_mode);

				statusTextView.Text = GetString(Resource.String.logbook_working);
				statusLayout.SetBackgroundResource(Resource.Drawable.status_working_selector);
				workWheel.setBarColor(GetColor((Resource.Color.pizazz)));
				
				ToggleUiForDrivingMode(enable: true);
			}

			driveStatusButton.Text = buttonText;
		}

		/// <summary>
		/// Enables or greys out the controls that are not allowed while driving. Under read-only
		/// messaging the vehicle button is left alone, since SetupClickEvents keeps it disabled.
		/// </summary>
		void ToggleUiForDrivingMode(bool enable)
		{
			if(_logbookAddNoteLayout == null || _logbookSnapshotLayout == null ||
			   mainActivity == null || changeVehicleButton == null)
			{
				return;
			}

			_logbookAddNoteLayout.Enabled = enable;
			_logbookAddNoteLayout.Alpha = enable ? EnabledButtonAlpha : DisabledButtonAlpha;

			_logbookSnapshotLayout.Enabled = enable;
			_logbookSnapshotLayout.Alpha = enable ? EnabledButtonAlpha : DisabledButtonAlpha;

			ImageButton periodSummaryImageButton = rootView.FindViewById<ImageButton>(Resource.Id.work_period_toggle_button);
			periodSummaryImageButton.Enabled = enable;

			TextView periodSummaryTextView = rootView.FindViewById<TextView>(Resource.Id.work_period_toggle_textview);
			periodSummaryTextView.Clickable = enable;

			if (_associationManager.MessagingAvailability != MessagingAvailability.ReadOnly)
			{
				changeVehicleButton.Enabled = enable;
				changeVehicleButton.Alpha = enable ? EnabledButtonAlpha : DisabledButtonAlpha;
			}

			mainActivity.SlidingMenuFragment.ReloadMenu();
		}

		/// <summary>
		/// START_WORK and WORK share the work layout. Types other than the four listed leave the UI
		/// unchanged.
		/// </summary>
		void UpdateUiBasedOnMode(LogbookEventType logbookType)
		{
			switch (logbookType)
			{
				case LogbookEventType.START_WORK:
				case LogbookEventType.WORK:
					UpdateUiOnWorkMode();
					break;
				case LogbookEventType.REST:
					UpdateUiOnRestMode();
					break;
				case LogbookEventType.FINISH_WORK:
                    UpdateUiOnFinishWorkMode();
					break;
			}
		}

		/// <summary>
		/// Rest layout: the rest wheel is visible and the drive button disabled. Start/stop shows
		/// stop work, and the rest button takes its default image, which pairs with the stop rest
		/// label.
		/// </summary>
		void UpdateUiOnRestMode()
		{
			restWheel.setTextColor(GetColor(Resource.Color.white));
			SetUiVisibilityOnRestMode();
			statusLayout.SetBackgroundResource(Resource.Drawable.status_taking_break_selector);
			statusTextView.Text = GetString(Resource.String.logbook_on_break);
			rootView.FindViewById<Button>(Resource.Id.buttonBeginOfDayWork).SetBackgroundResource(Resource.Drawable.button_beginofday_taking_break_background_selector);
			driveStatusButton.Enabled = false;
			driveStatusButton.Alpha = DisabledButtonAlpha;
			UpdateStartStopWorkStatus(Resource.Drawable.selector_stop_work);
			UpdateRestStatus();
		}

		/// <summary>
		/// Finish layout: the note, rest and break views are hidden, snapshot is enabled, driving
		/// is disabled, and the driving and resting flags are both cleared.
		/// </summary>
		void UpdateUiOnFinishWorkMode()
		{
			SetUiVisibilityOnFinishWorkMode();
			AndroidViewHelper.EnableView(_logbookSnapshotLayout, true, EnabledButtonAlpha);
			AndroidViewHelper.EnableView(driveStatusButton, false, DisabledButtonAlpha);

			driverState.IsDriving = false;
			driverState.IsResting = false;

			ImageButton periodSummary = rootView.FindViewById<ImageButton>(Resource.Id.work_period_toggle_button);
			periodSummary.Enabled = true;

			restWheel.setTextColor(GetColor(Resource.Color.white));
			statusLayout.SetBackgroundResource(Resource.Drawable.status_not_working_selector);
			statusTextView.Text = GetString(Resource.String.logbook_not_working);
			rootView.FindViewById<Button>(Resource.Id.buttonBeginOfDayWork).SetBackgroundResource(Resource.Drawable.button_beginofday_not_working_background_selector);
			UpdateStartStopWorkStatus();
		}

		/// <summary>
		/// Work layout. It returns early when the activity is gone or the fragment is being
		/// removed, because GetString needs an attached fragment. A late IllegalStateException is
		/// logged.
		/// </summary>
		void UpdateUiOnWorkMode()
		{
			if(Activity == null || Activity.IsFinishing || Activity.IsDestroyed || IsDetached || IsRemoving)
			{
				return;
			}
			try
			{
				AndroidViewHelper.EnableView(_logbookSnapshotLayout, false, DisabledButtonAlpha);
				AndroidViewHelper.EnableView(driveStatusButton, true, EnabledButtonAlpha);

				toggleWorkDriveMode(false);
				SetUiVisibilityOnWorkEvent();
				if (Activity != null)
				{
					SetUiColorsOnWorkMode();
				}
				statusLayout.SetBackgroundResource(Resource.Drawable.status_working_selector);
				statusTextView.Text = GetString(Resource.String.logbook_working);
				rootView.FindViewById<Button>(Resource.Id.buttonBeginOfDayWork).SetBackgroundResource(Resource.Drawable.button_beginofday_working_background_selector);
				UpdateStartStopWorkStatus(Resource.Drawable.selector_stop_work);
				// textbox_forward_dark is not the default image, so UpdateRestStatus shows the
				// take-a-rest label.
				UpdateRestStatus(Resource.Drawable.textbox_forward_dark);
			}
			catch (Java.Lang.IllegalStateException)
			{
				_logger.LogMessage("Caught Java.Lang.IllegalStateException in UpdateUiOnWorkMode", LogLevel.Error);
			}
			
		}

		void SetUiVisibilityOnFinishWorkMode()
		{
			_logbookAddNoteLayout.Visibility = ViewStates.Gone;

			restLayout.Visibility = ViewStates.Invisible;

			_logbookTakeARestLayout.Visibility = ViewStates.Gone;

			breakTypeTextView.Visibility = ViewStates.Invisible;
		}

		void SetUiColorsOnWorkMode()
		{
			workWheel.setBarColor(GetColor(Resource.Color.pizazz));
			workWheel.setTextColor(GetColor(Resource.Color.white));
			restDueWheel.setBarColor(GetColor(Resource.Color.mandy));
			restDueWheel.setTextColor(GetColor(Resource.Color.white));
		}

		void SetUiVisibilityOnRestMode()
		{
			restDueWheel.Visibility = ViewStates.Invisible;
			restWheel.Visibility = ViewStates.Visible;

			breakTypeTextView.Visibility = ViewStates.Invisible;
		}

		void SetUiVisibilityOnWorkEvent()
		{
			restLayout.Visibility = ViewStates.Visible;
			_logbookTakeARestLayout.Visibility = ViewStates.Visible;
			_logbookAddNoteLayout.Visibility = ViewStates.Visible;
			breakTypeTextView.Visibility = ViewStates.Visible;

			restDueWheel.Visibility = ViewStates.Visible;
			restWheel.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Places a violation marker on the main timeline at the violation's local time of day and
		/// updates the violation count shown.
		/// </summary>
		void addViolationUI(LogbookEntry violation)
		{
			float violationMarkerPosition = violationMarkerOffset + TimelineBar.getTimePositionInPixels(_timeManager.ToLocalDateTime(violation.EntryTimeStamp.GetValueOrDefault()), pixelsPerMinute);

			timelineBuilder.addViolationMarker(Activity, timelineLayout, mainTimeLineOverlays, violationMarkerPosition,
				VIOLATION_MARKER_YPOS, driverState, LogbookEntryConverter.Convert(violation, _timeManager.CurrentDateTime), toolTipContainer);
			workPeriodViolationTextView.Text = driverState.ViolationCount.ToString();
		}

		/// <summary>
		/// Same as addViolationUI, except that the marker is drawn only when the violation falls on
		/// today's date. The work-day limit marker is then hidden, because the limit has passed.
		/// </summary>
		void addWorkDayLimitViolationUI(LogbookEntry violation)
		{
			float violationMarkerPosition = violationMarkerOffset + TimelineBar.getTimePositionInPixels(_timeManager.ToLocalDateTime(violation.EntryTimeStamp.GetValueOrDefault()), pixelsPerMinute);
			if (_commonFunctions.CompareDatePartOnly(violation.EntryTimeStamp.GetValueOrDefault(), _timeManager.CurrentDateTime) == 0)
			{
				timelineBuilder.addViolationMarker(Activity, timelineLayout, mainTimeLineOverlays, violationMarkerPosition, VIOLATION_MARKER_YPOS, driverState,
					LogbookEntryConverter.Convert(violation, _timeManager.CurrentDateTime), toolTipContainer);
			}
			workPeriodViolationTextView.Text = driverState.ViolationCount.ToString();

			View workDayButton = timelineLayout.FindViewWithTag(PeriodTimelimeBuilder.WORK_DAY_LIMIT_TAG);
			if(workDayButton != null)
			{
				workDayButton.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Cancels both timers and sets them to null, so the next start creates new ones.
		/// </summary>
		void stopTimers()
		{
			if (restTimer != null)
			{
				restTimer.Cancel();
				restTimer = null;
			}
			if (refreshTimer != null)
			{

				refreshTimer.Cancel();
				refreshTimer = null;
			}
		}

		/// <summary>
		/// Maps the seconds left to a warning level. The wheels are recoloured, pulsed and spoken
		/// over only when the level differs from warningType. Example: 600 s left is above HIGH's
		/// 300 but within MEDIUM's 900, so the level is MEDIUM. 2000 s is above LOW's 1800, so the
		/// level is NONE, which resets warningType silently. Zero or less is SEVERE. Returns at
		/// once when the fragment is not added.
		/// </summary>
		void checkForWarning(double timeLeft)
		{
			if (!IsAdded) return;

			string message = string.Empty;
			OverworkWarningType newWarningType = OverworkWarningType.NONE;
			if (timeLeft > 0 && timeLeft <= Convert.ToDouble(OverworkWarningType.HIGH))
			{
				newWarningType = OverworkWarningType.HIGH;

				message = string.Format(GetString(Resource.String.notification_rest_warning_message_high), _commonFunctions.FormatSecondsToMinutes(timeLeft, " minutes"));
			}
			else if (timeLeft > 0 && timeLeft <= Convert.ToDouble(OverworkWarningType.MEDIUM))
			{
				newWarningType = OverworkWarningType.MEDIUM;

				message = string.Format(GetString(Resource.String.notification_rest_warning_message_medium), _commonFunctions.FormatSecondsToMinutes(timeLeft, " minutes"));
			}
			else if (timeLeft > 0 && timeLeft <= Convert.ToDouble(OverworkWarningType.LOW))
			{
				newWarningType = OverworkWarningType.LOW;

				message = string.Format(GetString(Resource.String.notification_rest_warning_message_low), _commonFunctions.FormatSecondsToMinutes(timeLeft, " minutes"));
			}
			else if (timeLeft <= 0)
			{
				newWarningType = OverworkWarningType.SEVERE;

				message = GetString(Resource.String.notification_overwork_violation_occurred);
			}
			if (newWarningType == OverworkWarningType.NONE)
			{
				warningType = newWarningType;
			}
			else
			{
				if (newWarningType != warningType)
				{
					warningType = newWarningType;
					restDueWheel.setBarColor(GetColor(Resource.Color.showdown));
					restDueWheel.setTextColor(GetColor(Resource.Color.showdown));

					Animation animZoomInOut = AnimationUtils.LoadAnimation(Activity, Resource.Animation.anim_zoom_in_out);
					restLayout.StartAnimation(animZoomInOut);
					// The work wheel also pulses when the nearest limit is a work day or work
					// period total, since that wheel shows those totals.
					if (driverState.NextNearestBreakType == LogbookBreakType.MaxHoursInWorkPeriod ||
						driverState.NextNearestBreakType == LogbookBreakType.MaxHoursInWorkDay)
					{
						workLayout.StartAnimation(animZoomInOut);
					}

					sayThis(message, false);
				}
			}
		}

		/// <summary>
		/// Turns the work wheel to the alert colour once day or period work comes within 1800 s
		/// (LOW) of its maximum. It never turns the wheel back; the rest and stop hooks reset the
		/// colour.
		/// </summary>
		void validateWorkDuration()
		{
			if (driverState.WorkDayDuration >= driverState.CurrentRule.MaxWorkDayDuration - Convert.ToDouble(OverworkWarningType.LOW) ||
				driverState.WorkPeriodDuration >= driverState.CurrentRule.MaxWorkPeriodDuration - Convert.ToDouble(OverworkWarningType.LOW))
			{
				if (Activity != null)
				{
					workWheel.setBarColor(GetColor(Resource.Color.showdown));
					workWheel.setTextColor(GetColor(Resource.Color.showdown));
				}
			}
		}

		/// <summary>
		/// Appends a marker for an entry. Callers pass equal start and end times, and later ticks
		/// stretch the end.
		/// </summary>
		void addMarkerInMainTimeline(LogbookEventType eventType, bool isManual, DateTime? startTime, DateTime? endTime, string entryId)
		{
			LogbookMarkerModel tempTimeMarkerModel = new LogbookMarkerModel
			{
				EventType = eventType,
				Manual = isManual,
				EntryId = entryId,
				StartTime = startTime,
				EndTime = endTime
			};
			currentTimeMarkerList.Add(tempTimeMarkerModel);
		}

		/// <summary>
		/// Wires the action buttons. Each handler first runs the shared-device logout check and
		/// disables the buttons, which OnActivityResult re-enables. The drive button starts
		/// disabled until work mode enables it.
		/// </summary>
		void SetupClickEvents()
		{
			AndroidViewHelper.EnableView(driveStatusButton, false, DisabledButtonAlpha);
			driveStatusButton.Click +=
				(sender, e) =>
			{
				_progressDialogManager.ShowProgressDialog();
				LogDriverOutIfSharedAndLoggedOutInDepot();

				toggleClickableForButtons(false);
				showStartOrStopDriveConfirmation();
			};

			_logbookStartStopWorkLayout = rootView.FindViewById<LinearLayout>(Resource.Id.logbookStartStopWorkLinearLayout);
			_logbookStartStopWorkLayout.Click +=
				delegate
			{
				_progressDialogManager.ShowProgressDialog();
				LogDriverOutIfSharedAndLoggedOutInDepot();
				toggleClickableForButtons(false);
				// The label text decides the action. Any label other than Start Work means stop
				// work; from a rest, the minimum-break check runs first.
				if (_logbookStartStopWorkTextView.Text != "Start Work")
				{
					if (driverState.CurrentEntry.EventType.IsRest())
					{
						validateRestBeforeStopWork();
					}
					else
					{
						StopWorkConfirm(null, false);
					}
                }
                else
                {
                    hideAllToolTips();

                    // With no current period, start work goes straight to the confirmation screen.
                    if (driverState.CurrentPeriod == null)
                    {
                        StartWorkConfirm();
                        return;
                    }

                    IList<LogbookEntry> reversedWorkDayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntries(driverState.CurrentPeriod);
                    var lastWorkDayEntry = Mvx.Resolve<ILogbookManager>().GetLastValidLogbookEntry(reversedWorkDayEntries, true);

                    // After a finished day, if the rules allow a manual entry for the gap since
                    // finishing, the user is first offered previous-day entry from the earliest
                    // allowed date. Declining leads on to start work.
                    if (lastWorkDayEntry != null && lastWorkDayEntry.EventType == LogbookEventType.FINISH_WORK)
                    {
						DateTime earliestManualDate = rulesStrategy.GetEarliestManualStartDateForPreviousWork(driverState.CurrentRule, lastWorkDayEntry.EntryTimeStamp.GetValueOrDefault());
						if (rulesStrategy.IsManualEntryAllowed(driverState.CurrentRule, lastWorkDayEntry.EntryTimeStamp.GetValueOrDefault(), _timeManager.CurrentDateTime, earliestManualDate)) 
                        {
                            Intent manualEntryConfirmationIntent = new Intent(Activity, typeof(LogbookManualEntryPreviousWorkConfirmActivity));
							manualEntryConfirmationIntent.PutExtra("start_date_tick", _timeManager.ToLocalDateTime(earliestManualDate).Ticks);
							StartActivityForResult(manualEntryConfirmationIntent, Convert.ToInt16(RequestCode.ManualFinishPreviousDays));
                        }
                        else
                        {
                            StartWorkConfirm();
                        }
                    }
                    else
                    {
                        StartWorkConfirm();
                    }

                }
            };

			_logbookTakeARestLayout = rootView.FindViewById<LinearLayout>(Resource.Id.logbookTakeARestLinearLayout);
			_logbookTakeARestLayout.Click +=
				delegate
			{
				LogDriverOutIfSharedAndLoggedOutInDepot();
				toggleClickableForButtons(false);
				// While resting, meeting the day or period minimum rest offers to stop work rather
				// than only end the rest. Otherwise the stop rest screen opens.
				if (driverState.IsResting)
				{
					string message = null;
					if(rulesStrategy.IsMinimumRestDurationForDayOrPeriodMet(driverState.CurrentEntry, out message, _timeManager.CurrentDateTime))
					{
						StopWorkConfirm(message, true);
					}
					else
					{
						Intent stopRestIntent = new Intent(Activity, typeof(LogbookStopRestScreenActivity));
						stopRestIntent.PutExtra("entry_start_time_ticks", driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault().Ticks);
						StartActivityForResult(stopRestIntent, Convert.ToInt16(RequestCode.StopRest));
					}
				}
				else
				{
					Intent startRestIntent = new Intent(Activity, typeof(LogbookStartRestScreenActivity));
					startRestIntent.PutExtra("entry_start_time_ticks", driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault().Ticks);
					StartActivityForResult(startRestIntent, Convert.ToInt16(RequestCode.StartRest));
				}
			};

			changeVehicleButton = rootView.FindViewById<Button>(Resource.Id.changeVehicleButton);
			changeVehicleButton.Click += 
				delegate
			{
				LogDriverOutIfSharedAndLoggedOutInDepot();
				toggleClickableForButtons(false);
				Intent changeVehicleIntent = new Intent(Activity, typeof(ChangeVehicleScreenActivity));
				StartActivityForResult(changeVehicleIntent, Convert.ToInt16(RequestCode.ChangeVehicle));
			};

			// Under read-only messaging the vehicle change button stays disabled.
			if (_associationManager.MessagingAvailability != MessagingAvailability.ReadOnly)
			{
				changeVehicleButton.Enabled = true;
				changeVehicleButton.Alpha = EnabledButtonAlpha;
			}
			else
			{
				changeVehicleButton.Enabled = false;
				changeVehicleButton.Alpha = DisabledButtonAlpha;
			}

			_logbookAddNoteLayout = rootView.FindViewById<LinearLayout>(Resource.Id.logbookAddNoteLinearLayout);
			_logbookAddNoteLayout.Click +=
				delegate
			{
				LogDriverOutIfSharedAndLoggedOutInDepot();
				toggleClickableForButtons(false);
				Intent addNoteIntent = new Intent(Activity, typeof(LogbookAddNoteScreenActivity));
				addNoteIntent.PutExtra("entry_id", driverState.CurrentEntry.Id);
				StartActivityForResult(addNoteIntent, Convert.ToInt16(RequestCode.AddNote));
			};

			ViewFlipper viewFlipper = rootView.FindViewById<ViewFlipper>(Resource.Id.viewFlipper);
			Button backToPeriodSummaryButton = rootView.FindViewById<Button>(Resource.Id.back_to_period_summary);
			// The flipper holds two pages, so ShowNext from the detail page wraps back to the main
			// screen. The summary texts are cleared here, and the animation listener then empties
			// the list.
			backToPeriodSummaryButton.Click += (sender, e) =>
			{
				LogDriverOutIfSharedAndLoggedOutInDepot();
				backToPeriodSummaryButton.Clickable = false;
				isEventDetailsShown = false;
				viewFlipper.SetInAnimation(Activity, Resource.Animation.flipoutanimationnextin);
				viewFlipper.SetOutAnimation(Activity, Resource.Animation.flipoutanimationnextout);
				viewFlipper.InAnimation.SetAnimationListener(new FlipAnimationListener(this, backToPeriodSummaryButton));
				viewFlipper.ShowNext();
				rootView.FindViewById<TextView>(Resource.Id.summary_date).Text = "";
				rootView.FindViewById<TextView>(Resource.Id.summary_hours).Text = "";
				rootView.FindViewById<TextView>(Resource.Id.summary_violations).Text = "";
			};

			RelativeLayout workPeriodLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.logbookWorkPeriodLayout);
			_logbookSnapshotLayout = rootView.FindViewById<LinearLayout>(Resource.Id.logbook_snapshot_linear_layout);
			_logbookSnapshotLayout.Visibility = ViewStates.Visible;
			_logbookSnapshotLayout.Click += SnapShotClick;

			RelativeLayout buttonContainerRelativeLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.buttonContainerRelativeLayout);
			ImageButton periodSummaryImageButton = rootView.FindViewById<ImageButton>(Resource.Id.work_period_toggle_button);
			TextView periodSummaryTextView = rootView.FindViewById<TextView>(Resource.Id.work_period_toggle_textview);

			// The button area, the panel label and the arrow all feed one gesture detector. A tap
			// toggles the panel, and vertical drags open or close it.
			SwipeDetectorForSummary sdfs = new SwipeDetectorForSummary(this, workPeriodLayout,
				periodSummaryImageButton, periodSummaryTextView);
			Android.Views.GestureDetector gestureDetectorBackground = new Android.Views.GestureDetector(sdfs);

			buttonContainerRelativeLayout.Touch += delegate (object sender, View.TouchEventArgs e)
			{
				gestureDetectorBackground.OnTouchEvent(e.Event);
			};

			periodSummaryTextView.Touch += delegate (object sender, View.TouchEventArgs e)
			{
				gestureDetectorBackground.OnTouchEvent(e.Event);
			};

			periodSummaryImageButton.Touch += delegate (object sender, View.TouchEventArgs e)
			{
				gestureDetectorBackground.OnTouchEvent(e.Event);
			};

			RelativeLayout violationLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.violationBadgeAnimLayout);
			// A tap on the badge vibrates the device, replays the badge animation and repeats the
			// spoken violation notice.
			violationLayout.Click += delegate
			{
				animateViolationBadge(true);
				sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
			};
		}

		/// <summary>
		/// When the ResourceCenter module is available, the upgrade message is shown instead of
		/// taking a snapshot. Otherwise the snapshot screen opens, and its result comes back as
		/// RequestCode.Map.
		/// </summary>
		void SnapShotClick(object sender, EventArgs e)
		{
			if(_associationManager.AvailableModules.Contains(ApplicationModule.ResourceCenter))
			{
				showUpgradeMessage();
				return;
			}
			toggleClickableForButtons(false);
			Intent intent = new Intent(Activity, typeof(LogbookSnapshotScreenActivity));
			StartActivityForResult(intent, Convert.ToInt16(RequestCode.Map));
		}

		/// <summary>
		/// Shows a single-message dialog that closes when the user taps outside it.
		/// </summary>
		void showUpgradeMessage()
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Resource.Style.AlertDialogCustom);
			View view = ((Activity)Activity).LayoutInflater.Inflate(Resource.Layout.dialog_layout_alert_message, null, false);
			TextView message = view.FindViewById<TextView>(Resource.Id.textViewMessage);
			message.Text = Activity.GetString(Resource.String.general_upgrade_to_ezlogs_message);
			builder.SetView(view);
			Android.App.AlertDialog dialog = builder.Create();
			dialog.SetCanceledOnTouchOutside(true);
			dialog.Show();
		}

		/// <summary>
		/// When the minimum rest for the day or period is not met, the message becomes a warning
		/// that names the date the rest began. The flag is passed on to the stop work screen.
		/// </summary>
		void validateRestBeforeStopWork()
		{
			string message = null;
			bool isMinBreakForDayOrPeriodMet = rulesStrategy.IsMinimumRestDurationForDayOrPeriodMet(driverState.CurrentEntry,
				out message, _timeManager.CurrentDateTime);

			if (!isMinBreakForDayOrPeriodMet)
			{
				string breakStartDateTest = driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault().ToString(LocalisedDateFormats.GetDateFormat());
				message = string.Format(GetString(Resource.String.logbook_on_break_warning), breakStartDateTest);
			}
			StopWorkConfirm(message, isMinBreakForDayOrPeriodMet);
		}

		/// <summary>
		/// Rebuilds the main timeline. The container is created and attached once and cleared on
		/// later calls. A new TimelineBar is added, and loadMainTimeline fills its markers. Returns
		/// early when the fragment is detached.
		/// </summary>
		void initMainTimeline()
		{
			if (Activity == null || !IsAdded)
			{
				return;
			}

			if (timelineLayout != null)
			{
				timelineLayout.RemoveAllViews();
			}
			else
			{
				timelineLayout = new RelativeLayout(Activity);
				timelineLayout.SetPadding(0, 0, 0, 0);
				timelineLayout.SetX(5);
				RelativeLayout.LayoutParams timelinelayoutParams = new RelativeLayout.LayoutParams((int)(timelineWidth + Resources.GetDimension(Resource.Dimension.timebar_work_zone_width)), (int)Resources.GetDimension(Resource.Dimension.period_layout_min_length));
				rootView.FindViewById<RelativeLayout>(Resource.Id.timelineInnerLayout)?.AddView(timelineLayout, timelinelayoutParams);
			}

			timeBar = new TimelineBar(Activity, timelineWidth, Resources.GetDimension(Resource.Dimension.timebar_text_size), Resources.GetDimension(Resource.Dimension.figure_offset));
			timeBar.Invalidate();

			timelineLayout.AddView(timeBar);

			loadMainTimeline();
		}

		/// <summary>
		/// Reads the current period's entries from startDate to endDate. Overwork entries become
		/// violation marker buttons, and work, rest and certify entries become markers in
		/// currentTimeMarkerList. The TimelineBar gets a separate list with one marker per entry,
		/// headed by the carried-over marker.
		/// </summary>
		void loadMainTimeline()
		{
			// clear markers and calendar data
			mainTimeLineOverlays.Clear();
			currentTimeMarkerList.Clear();
			// build timeline markers
			LogbookMarkerModel marker = null;
			IList<LogbookMarkerModel> timeMarkerList = new List<LogbookMarkerModel>();
			if (currentDummyMarker != null)
			{
				timeMarkerList.Add(currentDummyMarker);
				currentTimeMarkerList.Add(currentDummyMarker);
			}
			float violationMarkerPosition = 0;
			IList<LogbookEntryWrapper> allDayEntries = Mvx.Resolve<ILogbookManager>().GetLogbookEntriesByPeriodAndDateRange(driverState.CurrentPeriod, startDate, endDate, true, true);
			foreach (LogbookEntryWrapper entry in allDayEntries)
			{
				marker = new LogbookMarkerModel();
				marker.EventType = entry.EventType;
				marker.Manual = entry.EntryType == LogbookEntryType.MANUAL;
				marker.StartTime = entry.StartTime;
				marker.EndTime = entry.EndTime;

				// The x position is the marker's start time scaled by pixelsPerMinute, plus the
				// fixed offset.
				if (entry.EventType == LogbookEventType.OVERWORK)
				{
					violationMarkerPosition = violationMarkerOffset + TimelineBar.getTimePositionInPixels(marker.StartTime.GetValueOrDefault(), pixelsPerMinute);

					timelineBuilder.addViolationMarker(Activity, timelineLayout, mainTimeLineOverlays, violationMarkerPosition, VIOLATION_MARKER_YPOS, driverState, entry, toolTipContainer, false);
				}
				else
				{
					if (entry.EventType.IsWork() || entry.EventType.IsRest() || entry.EventType == LogbookEventType.CERTIFY)
					{
						addMarkerInMainTimeline(
							eventType: marker.EventType, 
							isManual: marker.Manual, 
							startTime: marker.StartTime, 
							endTime: marker.EndTime,
							entryId: entry.ID);
					}
				}

				timeMarkerList.Add(marker);
            }
            timeBar.MarkerList = timeMarkerList;
			timeBar.Invalidate();
		}

		/// <summary>
		/// Restores state at startup from the work day's entries: the active overwork and work-day
		/// limit violations, and the last valid entry as the current one. A running work or rest
		/// entry is closed at now and the totals recomputed. A carried-over marker is then built
		/// from the previous day's last entry. Returns null with no period or no entries.
		/// </summary>
		LogbookEntry checkForRestartWork()
		{
			LogbookEntry entry = null;
			var logbookViolationManager = Mvx.Resolve<ILogbookViolationNzManager>();
			if (driverState.CurrentPeriod == null)
			{
				return null;
			}

			// reversed list
			IList<LogbookEntry> reversedWorkDayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntries(driverState.CurrentPeriod);
			if (reversedWorkDayEntries.Count > 0)
			{
				driverState.LastOverworkViolation = logbookViolationManager.GetActiveOverworkViolation(reversedWorkDayEntries);
				if (driverState.LastOverworkViolation != null)
				{
					driverState.IsOverworkViolationActive = true;
				}

				driverState.WorkDayLimitViolation = Mvx.Resolve<ILogbookViolationManager>().GetWorkDayLimitViolation(reversedWorkDayEntries);

				entry = Mvx.Resolve<ILogbookManager>().GetLastValidLogbookEntry(reversedWorkDayEntries, true);
				if (entry != null)
				{
					driverState.CurrentEntry = entry;
					if (entry.EventType.IsWork() || entry.EventType.IsRest())
					{
						updateEntry(driverState.CurrentEntry.Id);

						IList<LogbookEntry> dayEntriesFromPeriod = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
						driverState.WorkDayDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(dayEntriesFromPeriod, false);
						driverState.WorkPeriodDuration = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(driverState.PeriodEntryList, false);
					}
					else
					{
						Main.Current.UpdateInPeriodEntries (driverState.CurrentEntry);
					}
					LogbookEntry prevDayLastEntry = Mvx.Resolve<ILogbookManager>().GetPreviousDayLogbookEntry(driverState.CurrentPeriod, _timeManager.CurrentDateTime);
					validateDummyMarkers(prevDayLastEntry);
				}
			}
			return entry;
		}

		/// <summary>
		/// Fills the period panel with the total, the first start date and time, the work wheel and
		/// the violation count. It then clears the markers and rebuilds the period timelines. Does
		/// nothing without a period.
		/// </summary>
		void initWorkPeriodUI()
		{
			if (driverState.CurrentPeriod != null)
			{
				workPeriodDurationTextView.Text = _commonFunctions.FormatDuration(driverState.WorkPeriodDuration, true);
				DateTime firstStartWork = Mvx.Resolve<ILogbookManager>().GetDateTimeOfFirstWorkInLogbookPeriod(driverState.CurrentPeriod);
				DateTime firstStartWorkInLocalTime = _timeManager.ToLocalDateTime(firstStartWork);

				rootView.FindViewById<TextView>(Resource.Id.start_work_date).Text = firstStartWorkInLocalTime.ToString(LocalisedDateFormats.GetDateFullFormat());
				rootView.FindViewById<TextView>(Resource.Id.start_work_time).Text = firstStartWorkInLocalTime.ToString(Main.TIME_FORMAT);

				double workDayPercentLeft = (driverState.WorkDayDuration / driverState.CurrentRule.MaxWorkDayDuration);
				workWheel.setProgressPercent((float)workDayPercentLeft, Main.GetDurationText(driverState.WorkDayDuration));
				validateWorkDuration();
				workPeriodViolationTextView.Text = driverState.ViolationCount.ToString();

				currentTimeMarkerList.Clear();
				resetPeriodTimelines(driverState.PeriodEntryList);
			}
		}

		/// <summary>
		/// True only the first time a valid limit is passed: no limit violation recorded yet, and
		/// the given time later than WorkDayLimitDueTime.
		/// </summary>
		bool hasWorkDayLimitPassed(DateTime time)
		{
			return driverState.WorkDayLimitViolation == null && _commonFunctions.ValidDate(driverState.WorkDayLimitDueTime) &&
										_commonFunctions.CompareDateTime(time, driverState.WorkDayLimitDueTime) > 0;
		}

		/// <summary>
		/// Sets the display window from a local work-day start. Example: a start at 14:37 local
		/// gives startDate at that day's local midnight and endDate at the next midnight.
		/// startDateUtc is the UTC form of 14:37 with seconds dropped, and endDateUtc is 24 hours
		/// after it. dayListDate is reset to startDate.
		/// </summary>
		void setWorkingDates(DateTime workDayStartTime)
		{
			DateTime workDayStartTimeUtc = _timeManager.ToUniversalTime(workDayStartTime);
			startDateUtc = new DateTime(workDayStartTimeUtc.Year, workDayStartTimeUtc.Month, workDayStartTimeUtc.Day, workDayStartTimeUtc.Hour, workDayStartTimeUtc.Minute, 0);
			startDate = new DateTime(workDayStartTime.Year, workDayStartTime.Month, workDayStartTime.Day, 0, 0, 0);

			endDateUtc = startDateUtc.AddHours(24);
			endDate = startDate.AddHours(24);

			dayListDate = startDate;

			finishDayTimeUtc = new DateTime(endDateUtc.Year, endDateUtc.Month, endDateUtc.Day, endDateUtc.Hour, endDateUtc.Minute, 0);
			finishDayTime = new DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0);
		}

		/// <summary>
		/// Renders one timeline row per day, from the period's first work up to now. Each row gets
		/// a detail button tagged with its day string; tapping it sets dayListDate and flips to the
		/// detail page. Today's row is labelled Today and becomes timelineSummaryLayout.
		/// </summary>
		void resetPeriodTimelines(IList<LogbookEntry> periodEntries)
		{
			if (Activity == null)
			{
				return;
			}

			List<LogbookEntryWrapper> periodEntryWrappers = LogbookEntryConverter.Convert(periodEntries.ToList());
			string todayDateString = startDate.ToString(Main.DATE_FORMAT_SORT);
			DateTime earliestTimestamp = Mvx.Resolve<ILogbookManager>().GetDateTimeOfFirstWorkInLogbookPeriod(driverState.CurrentPeriod);

			DateTime earliestTimestampLocal = _timeManager.ToLocalDateTime(earliestTimestamp);
			// Seconds are dropped so both ends of the range fall on whole minutes.
			earliestTimestampLocal = new DateTime(earliestTimestampLocal.Year, earliestTimestampLocal.Month, earliestTimestampLocal.Day, earliestTimestampLocal.Hour, earliestTimestampLocal.Minute, 0);
			DateTime currentTime = _timeManager.CurrentDateTime;
			DateTime currentTimeLocal = _timeManager.ToLocalDateTime(currentTime);
			DateTime currentTimeLocalTruncated = new DateTime(currentTimeLocal.Year, currentTimeLocal.Month, currentTimeLocal.Day, currentTimeLocal.Hour, currentTimeLocal.Minute, 0);

			var periodTimelinesLayout = rootView.FindViewById<LinearLayout>(Resource.Id.period_timelines_holder);
			periodTimelinesLayout.RemoveAllViews();
			summaryTimeLineOverlays.Clear();

			var weeklyUnprocessedGapRuleEntries = timelineBuilder.renderTimelines(Activity, earliestTimestampLocal, currentTimeLocalTruncated, periodEntryWrappers, driverState,
				  Resources.GetDimension(Resource.Dimension.timebar_work_zone_width), 0, Resources.GetDimension(Resource.Dimension.period_layout_min_length), summaryTimeLineOverlays,
				  toolTipContainer, true, PeriodTimelimeBuilder.TimelineStyle.BAR);

			RelativeLayout.LayoutParams buttonLayoutParams = new RelativeLayout.LayoutParams((int)Resources.GetDimension(Resource.Dimension.dayDetailButtonWidth),
															  (int)Resources.GetDimension(Resource.Dimension.dayDetailButtonHeight));

			RelativeLayout timelineHolder = null;
			RelativeLayout.LayoutParams horizontalDividerParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,1);
			foreach (string day in weeklyUnprocessedGapRuleEntries.Keys)
			{
				timelineHolder = weeklyUnprocessedGapRuleEntries[day].Key;
				// attach button
				Button detailButton = new Button(Activity);
				detailButton.SetX(8);
				detailButton.SetY(Resources.GetDimension(Resource.Dimension.dayDetailButtonPosY));
				detailButton.SetBackgroundResource(Resource.Drawable.summary_button_selector);
				detailButton.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, Resource.Drawable.icon_arrow_cell_right_grey);
				detailButton.SetPadding(0, 0, 0, 5);
				detailButton.Tag = day;
				TextViewCompat.SetTextAppearance(detailButton, Resource.Style.style_page_header_text);

				// Day keys are written with Main.DATE_FORMAT_SORT, and ParseExact with the same
				// format turns them back into dates.
				DateTime timelineHolderTimestamp = DateTime.ParseExact(day, Main.DATE_FORMAT_SORT, null);
				detailButton.Text = day.Equals(todayDateString) ? "Today" :
					timelineHolderTimestamp.ToString(LocalisedDateFormats.GetDateNoYearFormat());

				detailButton.Click += delegate (object sender, EventArgs e)
				{
                    // Disabled until the flip ends, when FlipAnimationListener, which is given
                    // this button, re-enables it.
                    detailButton.Clickable = false;
					string tag = (((Button)sender).Tag).ToString();
					dayListDate = DateTime.ParseExact(tag, Main.DATE_FORMAT_SORT, null);
					isEventDetailsShown = true;
					var viewFlipper = rootView.FindViewById<ViewFlipper>(Resource.Id.viewFlipper);
					viewFlipper.SetInAnimation(Activity, Resource.Animation.push_right_in);
					viewFlipper.SetOutAnimation(Activity, Resource.Animation.push_left_out);
					viewFlipper.InAnimation.SetAnimationListener(new FlipAnimationListener(this, detailButton));
					viewFlipper.ShowNext();
				};
				timelineHolder.AddView(detailButton, buttonLayoutParams);

				if (day.Equals(todayDateString))
				{
					timelineSummaryLayout = (RelativeLayout)timelineHolder.FindViewWithTag(PeriodTimelimeBuilder.TIMELINE_TAG + day);
				}

				periodTimelinesLayout.AddView(timelineHolder);

				ImageView dividerImg = new ImageView(Activity);
				dividerImg.SetImageResource(Resource.Drawable.divider);
				dividerImg.SetY(-5);
				periodTimelinesLayout.AddView(dividerImg,horizontalDividerParams);
            }
        }

		/// <summary>
		/// Runs the snapshot task, without awaiting it, on the driver state, the location and the
		/// requester.
		/// </summary>
		void takeSnapshot(DeviceLocation currentLocation, string requestedBy)
		{
			#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
			new TakeSnapshotTask(driverState, currentLocation, requestedBy).Execute();
			#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
		}

		/// <summary>
		/// Builds a carried-over marker when the entry began on another local date than today.
		/// PeriodTimelimeBuilder splits the entry into per-day markers, and the first marker for
		/// today becomes currentDummyMarker. The field is cleared first, so a null or same-day
		/// entry leaves none.
		/// </summary>
		void validateDummyMarkers(LogbookEntry prev)
		{
			currentDummyMarker = null;
			if (prev == null)
			{
				return;
			}

			LogbookEntryWrapper prevEntryWrapper = LogbookEntryConverter.Convert(driverState.PeriodEntryList, prev, _timeManager.CurrentDateTime);
			if ((_commonFunctions.CompareDatePartOnly(_timeManager.CurrentDateTimeLocal, prevEntryWrapper.StartTime.GetValueOrDefault())) != 0)
			{
				Dictionary<string, List<LogbookMarkerModel>> dummyMarkers = new Dictionary<string, List<LogbookMarkerModel>>();
				PeriodTimelimeBuilder.CreateDummyMarkers(dummyMarkers, prevEntryWrapper);
				List<LogbookMarkerModel> markers = new List<LogbookMarkerModel>();
				string currentDate = _timeManager.CurrentDateTimeLocal.ToString(Main.DATE_FORMAT_SORT);
				if (dummyMarkers.ContainsKey(currentDate))
				{
					markers = dummyMarkers[currentDate];
					if (markers.Count > 0)
					{
						currentDummyMarker = markers[0];
					}
				}
			}
		}

		#region Binding

		/// <summary>
		/// Stops work on behalf of logout. shouldLogout makes the OK result of the stop work
		/// summary log the driver out. Only REST goes through the minimum-rest check.
		/// </summary>
		public virtual void FinishWorkFromLogout()
		{
			shouldLogout = true;

			if (driverState.CurrentEntry.EventType == LogbookEventType.REST)
			{
				validateRestBeforeStopWork();
			}
			else
			{
				StopWorkConfirm(null, false);
			}
		}

		/// <summary>
		/// Shows the current registration, or the new-vehicle label when it is blank or no vehicle
		/// is set. Skipped when detached or when the view has no label.
		/// </summary>
		public virtual void RefreshVehicleDisplay()
		{
			TextView vehicleText = rootView.FindViewById<TextView>(Resource.Id.vehicleTextView);
			if(vehicleText != null && IsAdded)
			{
				vehicleText.Text = string.IsNullOrWhiteSpace(_vehicleManager.CurrentVehicle?.Registration) ?
					GetString(Resource.String.logbook_new_vehicle_button) :
				_vehicleManager.CurrentVehicle.Registration;
			}
		}

		/// <summary>
		/// Opens note editing for an entry. Its result reloads the day list and the timeline.
		/// </summary>
		public virtual void EditNotes(string entryId)
		{
			Intent editNoteIntent = new Intent(Activity, typeof(LogbookEditNotesScreenActivity));
			editNoteIntent.PutExtra("entry_id", entryId);
			StartActivityForResult(editNoteIntent, Convert.ToInt16(RequestCode.EditNote));
		}

		#endregion

		#region LogbookMainScreenActivity methods

		/// <summary>
		/// Runs first in init: it shows the loading dialog, binds driverState and the time manager,
		/// finds the views, wires the clicks, and sizes the timeline and the wheels from the
		/// display. Order matters: SetupClickEvents assigns the layout fields that
		/// InitialiseMenuButtons and the later stages use.
		/// </summary>
		public virtual void OnInitPreExecute()
		{
			_progressDialogManager.ShowProgressDialog(Core.Shared.Utils.LabelUtil.LoadingDialogMessage);

			_timeManager = Mvx.Resolve<ITimeManager>();
			isUpdatingStatus = false;
			driverState = Main.Current.DriverState;
			currentTimeMarkerList = new List<LogbookMarkerModel>();
			timelineBuilder = new PeriodTimelimeBuilder();
			UpdateDriverDetails();
			RefreshVehicleDisplay();

			statusLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.statusLayout);
			workLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.workLayout);
			restLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.restLayout);
			workPeriodDurationTextView = rootView.FindViewById<TextView>(Resource.Id.workPeriodDurationTextView);
			workPeriodViolationTextView = rootView.FindViewById<TextView>(Resource.Id.workPeriodViolationTextView);
			driveStatusButton = rootView.FindViewById<Button>(Resource.Id.driveStatusButton);
			statusTextView = rootView.FindViewById<TextView>(Resource.Id.statusTextView);
			breakTypeTextView = rootView.FindViewById<TextView>(Resource.Id.breakTypeButton);
			violationBadgeLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.violationBadgeLayout);
			violationBadgeAnimLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.violationBadgeAnimLayout);
			statusTextView.Text = "Not Working";
			rootView.FindViewById<TextView>(Resource.Id.timelineTitle).Text = string.Empty;

			// CountDownTimer takes milliseconds, so the timers tick every 60000 ms and last up to
			// 70 hours.
			timerWaitSeconds = 1000 * 60; // 1 minute
			timerLifeSeconds = 1000 * 60 * 60 * 70; // 70 hours

			SetupClickEvents();
			InitialiseMenuButtons();

			Android.Views.Display display = Activity.WindowManager.DefaultDisplay;
			int height = display.Height;
			int width = display.Width;
			int bottomLayoutHeight = (int)Resources.GetDimension(Resource.Dimension.change_vehicle_minimum_position);
			periodLayoutMinYPos = height - bottomLayoutHeight;

			Orientation orientation = Activity.Resources.Configuration.Orientation;
			if (orientation == Orientation.Portrait)
			{
				timelineWidth = ViewHelper.GetDeviceWidth(Activity);
			}
			else
			{
				// In landscape the timeline takes half the device width, and pixels per minute
				// follow from that width.
				timelineWidth = ViewHelper.GetDeviceWidth(Activity) / 2;
			}

			float rightXOffset = TimelineBar.getLeftLabelsXOffset(timelineWidth);
			float leftXOffset = TimelineBar.getRightLabelsXOffset(timelineWidth);
			pixelsPerMinute = TimelineBar.getPixelsPerMinute(timelineWidth, rightXOffset, leftXOffset);
			violationMarkerOffset = pixelsPerMinute * (float)Resources.GetDimension(Resource.Dimension.violation_marker_offset);

			RelativeLayout logbookWorkPeriodLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.logbookWorkPeriodLayout);
			logbookWorkPeriodLayout.SetY(periodLayoutMinYPos);

			string TITLE = "HOUR                 MIN";
			// The wheels are half the width less 20 pixels in portrait and a quarter of the width
			// in landscape. Example: a portrait display 1080 pixels wide gives 520-pixel wheels.
			int progWheelDimen = width / 2 - 20;
			if(orientation == Orientation.Landscape)
			{
				progWheelDimen = width / 4;
			}

			RelativeLayout.LayoutParams progWheelLayoutParams = new RelativeLayout.LayoutParams(progWheelDimen, progWheelDimen);

			int textSizeSmaller = (int)Resources.GetDimension(Resource.Dimension.text_size_smaller);
			int textSizeSmall = (int)Resources.GetDimension(Resource.Dimension.text_size_small);
			int textSizeMedium = (int)Resources.GetDimension(Resource.Dimension.text_size_medium);
			int textSizeMedium_1 = (int)Resources.GetDimension(Resource.Dimension.text_size_medium_1);
			workWheel = new ProgressWheel(Activity, Resource.Color.pizazz, "WORK DAY\nTOTAL TIME", TITLE, "00:00", textSizeSmaller, textSizeSmall, textSizeMedium, textSizeMedium_1, false);
			workLayout.AddView(workWheel, progWheelLayoutParams);
			restDueWheel = new ProgressWheel(Activity, Resource.Color.mandy, "REST TIME\nDUE IN", TITLE, "00:00", textSizeSmaller, textSizeSmall, textSizeMedium, textSizeMedium_1, false);
			restLayout.AddView(restDueWheel, progWheelLayoutParams);
			restWheel = new ProgressWheel(Activity, Resource.Color.mandy, "ON BREAK MODE", TITLE, "00:00", textSizeSmaller, textSizeSmall, textSizeMedium, textSizeMedium_1, false);
			restWheel.Visibility = ViewStates.Invisible;
			restLayout.AddView(restWheel, progWheelLayoutParams);

			float violationBadgeOffset = (float)Resources.GetDimension(Resource.Dimension.badge_offset);
			// The badge sits over the rest-due wheel, inset by the badge offset and shrunk by the
			// medium text size.
			RelativeLayout.LayoutParams violationBadgeLayoutParams = new RelativeLayout.LayoutParams(progWheelDimen - textSizeMedium_1, progWheelDimen - textSizeMedium_1);
			violationBadgeLayout.LayoutParameters = violationBadgeLayoutParams;
			violationBadgeLayout.SetX(violationBadgeOffset);
			violationBadgeLayout.SetY(violationBadgeOffset);
			violationBadgeLayout.Visibility = ViewStates.Gone;
			violationBadgeAnimLayout.LayoutParameters = violationBadgeLayoutParams;
			violationBadgeAnimLayout.SetX(violationBadgeOffset);
			violationBadgeAnimLayout.SetY(violationBadgeOffset);
			violationBadgeAnimLayout.Visibility = ViewStates.Gone;

			onCreateViewSetupDayListView(rootView);

			TextView companyNameLabel = rootView.FindViewById<TextView>(Resource.Id.company_name_label);
			// With ResourceCenter the company line is hidden. Otherwise it shows the registration
			// number from app settings, when one is stored.
			if (_associationManager.AvailableModules.Contains(ApplicationModule.ResourceCenter))
			{
				companyNameLabel.Visibility = ViewStates.Invisible;
			}
			else
			{
				var appSettingManager = new AppSettingsManager();
				var appSetting = appSettingManager.GetAppSettings();
				if (appSetting != null && !String.IsNullOrEmpty(appSetting.LogbookRegistrationNumber))
				{
					companyNameLabel.Text = String.Format("{0} : {1}", Activity.GetString(Resource.String.general_company_reg_number), appSetting.LogbookRegistrationNumber);
					companyNameLabel.Visibility = ViewStates.Visible;
				}
			}

			// The NZ rule and violation objects are created here and published on Main.Current for
			// other screens to use.
			violationBehavior = new LogbookViolationBehaviorNZ(Activity);
			rulesStrategy = new LogbookRulesStrategyNZ(Activity);
			logbookLabels = rulesStrategy.LogbookLabels;
			_appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();

			Main.Current.LogbookRulesStrategy = rulesStrategy;
			Main.Current.LogbookViolationBehavior = violationBehavior;
		}

		/// <summary>
		/// Shows the driver's name and licence. On a phone in portrait, a name longer than 25
		/// characters is hidden along with its separator. Also runs on CurrentDriverUpdatedMessage.
		/// </summary>
		void UpdateDriverDetails()
		{
			if (_driverManager.CurrentDriver == null || Activity == null || !IsAdded)
			{
				return;
			}

			TextView driverName = rootView.FindViewById<TextView>(Resource.Id.driverTextView);
			string driverNameString = _driverManager.CurrentDriver.FirstName + " " + _driverManager.CurrentDriver.LastName;
			driverName.Text = driverNameString;
			driverName.Visibility = ViewStates.Visible;
			if(GetString(Resource.String.device_type_code).Equals("phone") && Activity.Resources.Configuration.Orientation == Orientation.Portrait)
			{
				TextView driverNameSeparator = rootView.FindViewById<TextView>(Resource.Id.driver_name_separator);
				if (driverNameString.Length > 25)
				{
					if (driverNameSeparator != null)
					{
						driverNameSeparator.Visibility = ViewStates.Gone;
					}
					driverName.Visibility = ViewStates.Gone;
				}
				else
				{
					if (driverNameSeparator != null)
					{
						driverNameSeparator.Visibility = ViewStates.Visible;
					}
					driverName.Visibility = ViewStates.Visible;
				}
			}

			TextView driverLicense = rootView.FindViewById<TextView>(Resource.Id.licenseNoTextView);
			driverLicense.Text = _driverManager.CurrentDriver.LicenseNo;
		}

		void InitialiseMenuButtons()
		{
			_logbookStartStopWorkImageView = rootView.FindViewById<ImageView>(Resource.Id.logbookStartStopWorkImageView);
			_logbookStartStopWorkTextView = rootView.FindViewById<TextView>(Resource.Id.logbookStartStopWorkTextView);
			_logbookStartStopWorkLayout.Visibility = ViewStates.Gone;

			_logbookTakeARestImageView = rootView.FindViewById<ImageView>(Resource.Id.logbookTakeARestImageView);
			_logbookTakeARestTextView = rootView.FindViewById<TextView>(Resource.Id.logbookTakeARestTextView);
		}

		/// <summary>
		/// Runs second in init. It upgrades the database, and a failure there is reported and
		/// logged and then passed over. It makes sure a rule exists for the country, loads it onto
		/// driverState, sets the window from now and restores the last entry. It then subscribes to
		/// location-restart and driver-update messages.
		/// </summary>
		public virtual void OnInitBackground(out LogbookEntry lastEntry)
		{
			try
			{
				GARROTODriverDatabase.UpgradeDbIfNeeded();
			}
			catch (Exception ex)
			{
				var extraData = new Dictionary<string, string> { { "stacktrace", ex.StackTrace } };
				_appCenterUtils.Report<Exception>($"Error while upgrading data models: {ex.Message}", extraData, ReportSeverity.Error);
				_logger.LogMessage($"Error while upgrading data models: {ex.Message}", LogLevel.Error, "LogbookMainScreenFragmentUS");
			}

			// Nothing else stores the country's rule: a first run saves the NZ values of the rules engine's CycleRuleValues.
			if (Mvx.Resolve<ILogbookRuleManager>().GetLogbookRuleByCountry(_appConfigurationManager.CountryCode) == null)
				Mvx.Resolve<ILogbookRuleManager>().SaveLogbookEntryRule(_appConfigurationManager.CountryCode.AsString(), 46800, 252000, 19800, 1800, 36000, 86400, 0, 0);
			// One chained assignment sets the rule on both the rule manager and driverState.
			driverState.CurrentRule = Mvx.Resolve<ILogbookRuleManager>().CurrentRule = Mvx.Resolve<ILogbookRuleManager>().GetLogbookRuleByCountry(_appConfigurationManager.CountryCode);
			rulesStrategy.InitWorkPeriodData();
			setWorkingDates(_timeManager.CurrentDateTimeLocal);
			lastEntry = checkForRestartWork();

			_backgroundLocationServerRestartMessageToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnThreadPoolThread<BackgroundLocationServerRestartMessage>(OnRestartLocationService, MvxReference.Weak);
			_currentDriverUpdatedMessageToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<CurrentDriverUpdatedMessage>((m) =>
			{
				UpdateDriverDetails();
			}, MvxReference.Weak);

		}

		/// <summary>
		/// Reports a restart of the location service together with the driver's depot id, and logs
		/// it.
		/// </summary>
		private void OnRestartLocationService(BackgroundLocationServerRestartMessage msg)
		{
			var extraData = new Dictionary<string, string> 
			{ 
				{ "driver_depotID", Mvx.Resolve<IDriverModel>().DepotId.ToString() } 
			};
			_appCenterUtils.Report(new Exception("Background Location Service Restart"), extraData);

			Mvx.Resolve<ILogger>().LogMessage("Restart Background Location Service", LogLevel.Debug, "MelreNex.Droid.LogbookMainScreen");
		}

		/// <summary>
		/// Restores the UI from the last entry. A rest resumes rest mode and may offer to stop work
		/// at once. A work-type entry restarts work as a resumed session. A finished day shows the
		/// Start Work button. Then a Finish work chosen on the logout screen over another page
		/// goes on here.
		/// </summary>
		public virtual void OnInitPostExecute(LogbookEntry lastEntry)
		{
			rootView.FindViewById<TextView>(Resource.Id.timelineTitle).Text = startDate.ToString(LocalisedDateFormats.GetDateNoYearFormat());

			initWorkPeriodUI();
			initMainTimeline();

			if (lastEntry == null)
			{
				UpdateStartStopWorkStatus();
			}
			else
			{
				// The timebar's work zone and limit tag are set only while the limit's date is
				// today or later, and not when the last entry was user-entered.
				if (_commonFunctions.CompareDatePartOnly(driverState.WorkDayLimitDueTime, _timeManager.CurrentDateTime) >= 0)
				{
					bool isManualEntry = false;
					// A missing or unparsable USER_ENTERED value leaves isManualEntry false.
					bool.TryParse(_commonFunctions.GetAttributeValue(lastEntry.Attributes, "USER_ENTERED"), out isManualEntry);

					if (!isManualEntry)
					{
						bool notifyViolations = false;
						if (driverState.WorkDayLimitViolation == null && lastEntry.EventType != LogbookEventType.FINISH_WORK)
						{
							notifyViolations = true;
						}
						timelineBuilder.setTimebarWorkZoneAndAddWorkDayLimitTag(Activity, startDate, driverState, timeBar, timelineLayout, toolTipContainer, notifyViolations, notifyViolations, 
																				timelineWidth, pixelsPerMinute);
					}
				}

				_logbookSnapshotLayout.Enabled = true;
				_logbookSnapshotLayout.Alpha = EnabledButtonAlpha;
				if (lastEntry.EventType.IsRest())
				{
					// A rest is resumed by running the start rest hooks with restart set, so no
					// new entry is created and the timers restart.
					OnStartRestPreExecute();
					OnStartRestPostExecute(true, false);
					string message = null;
					if(rulesStrategy.IsMinimumRestDurationForDayOrPeriodMet(lastEntry, out message, _timeManager.CurrentDateTime))
					{
						StopWorkConfirm(message, true);
					}

					UpdateStartStopWorkStatus();
				}
				else
				{
					if (lastEntry.EventType != LogbookEventType.FINISH_WORK)
					{
						#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
						// A work or drive entry resumes work through the start work task, started
						// from the window's UTC start.
						new StartWorkTask(this, startDateUtc).Execute();
						#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
					}
					else if (lastEntry.EventType == LogbookEventType.FINISH_WORK)
					{
						AndroidViewHelper.EnableView(driveStatusButton, false, DisabledButtonAlpha);
						AndroidViewHelper.EnableView(_logbookSnapshotLayout, true, EnabledButtonAlpha);

						UpdateStartStopWorkStatus();
					}
				} 
			}

			if(driverState.LastStartWorkDayEntry != null)
			{
				UpdateStartWorkDayDate(driverState.LastStartWorkDayEntry.EntryTimeStamp.GetValueOrDefault());
			}
			FusedLocationUtils.ShowGmsUpdateDilaogIfNeeded(Activity);
			if(driverState.CurrentEntry != null && driverState.CurrentEntry.EventType == LogbookEventType.DRIVE)
			{
				UpdateCurrentVehicleFromDriveEvent();
			}
			else
			{
				_vehicleManager.UpdateCurrentVehicleFromAssociation(_associationManager.GetActiveAssociation());
			}
			RefreshVehicleDisplay();

			// Falls back to the entry manager's current entry, then to the newest entry of the
			// last rolling days for the depot. This decides whether the start/stop button is
			// hidden during a rest.
			LogbookEntry lastRealEntry = driverState.CurrentEntry ?? _logbookEntryManager.CurrentEntry;

			if (lastRealEntry == null)
			{
				long? currentDriverDepotId = _driverManager.CurrentDriver.DepotId;
				var lastThreeEntries = _logbookEntryManager.GetLogbookEntriesByDateAndRollingDays(_timeManager.CurrentDateTime, 2,
					false, currentDriverDepotId);

				if (lastThreeEntries.Count >= 1)
				{
					lastRealEntry = lastThreeEntries[0].AssociatedEntry;
				}
			}

			if (lastRealEntry != null && lastRealEntry.EventType == LogbookEventType.REST)
			{
				_logbookStartStopWorkLayout.Visibility = ViewStates.Gone;
			}

			// A Finish work chosen on logout from another page carries on here once; the flag is
			// cleared first.
			if (mainActivity.FinishWorkOnLogbookLoad)
			{
				mainActivity.FinishWorkOnLogbookLoad = false;
				FinishWorkFromLogout();
			}
		}

		public virtual void OnSaveManualEntriesPreExecute()
		{
		}

		/// <summary>
		/// Takes the entries typed on the previous-days screen. If there are any, it saves them as
		/// manual entries with their notes, handing the manager a wrapper that finalises the
		/// existing period, and it starts the purge service after 5 s. The work period data and the
		/// window are reset in every case.
		/// </summary>
		public virtual void OnSaveManualEntriesBackground()
		{
			var context = LogbookManualEntryPreviousWorkActivity.PopManualEntryContext();

			var entryWrappers = context.EnteredData;
			if (entryWrappers.Count > 0)
			{
				// Wraps finalising of the current period. The wrapper is passed to the manager
				// below together with the entries.
				var finalizeExistingTransaction = new InTransaction(() =>
				{
					Mvx.Resolve<IRuleExecuterStrategy>().FinalizeExistingPeriod(startOwnTransaction: false);
				});

				// Give a bit of time for referencing class to go away (the background thread)
				// then clean up the old period.
				if (View != null)
				{
					View.PostDelayed(() =>
					{
						var intent = new Intent(Activity, typeof(PurgeCompletedPeriodService));
						intent.SetPackage(Activity.PackageName);
						Activity.StartService(intent);
					}, 5000);
				}

				List<LogbookEntry> manualEntries = new List<LogbookEntry>();
				foreach (LogbookEntryWrapper logEnt in entryWrappers)
				{
					LogbookEntry entry = LogbookEntryConverter.ConvertBack(logEnt, _timeManager);
					entry.Notes = logEnt.AssociatedNotes;
					manualEntries.Add(entry);
				}
				Mvx.Resolve<ILogbookManager>().CreateManualEntriesForPreviousWorkDays(finalizeExistingTransaction,
					Mvx.Resolve<IDriverManager>().CurrentDriver.DepotId.Value, manualEntries, Mvx.Resolve<ILogbookNoteManager>());
			}

			rulesStrategy.InitWorkPeriodData();

			setWorkingDates(_timeManager.CurrentDateTimeLocal);
		}

		/// <summary>
		/// Rebuilds the screen after the manual entries, clears the work-day limit due time, then
		/// opens the start work screen.
		/// </summary>
		public virtual void OnSaveManualEntriesPostExecute()
		{
			initMainTimeline();
			initWorkPeriodUI();
			UpdateStartWorkDayDate(driverState.CurrentPeriod.FirstStartWork.GetValueOrDefault());
			driverState.WorkDayLimitDueTime = DateTime.MinValue;
			StartWorkConfirm();
		}

		public virtual void OnStartDrivePreExecute()
		{
		}

		/// <summary>
		/// Starts a DRIVE entry at now. It updates the vehicle odometer, creates the entry, and
		/// closes the previous entry with that odometer. Example: a depot reading of 1500 and an
		/// entered 1520 add a system note with both values; with no depot reading, no note is
		/// added.
		/// </summary>
		public virtual void OnStartDriveBackground(DeviceLocation location, double? enteredOdo, double? odoFromDepot, bool isDepotOdo)
		{
			OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.SetByMain;
			if(isDepotOdo)
			{
				odometerReadingSource = OdometerReadingSourceEnum.SourcedFromDepot;
			}

			Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Current);

			if (enteredOdo != null)
			{
				_vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, enteredOdo.Value);
			}
			// The previous id is saved before CreateNewEntry replaces CurrentEntry, so the right
			// entry is closed.
			string currentEntryId = driverState.CurrentEntry.Id;
			driverState.CurrentEntry = CreateNewEntry(LogbookEventType.DRIVE, _timeManager.CurrentDateTime, false, 
				location, enteredOdo, odometerReadingSource);
			updateEntry(currentEntryId, enteredOdo, location);
			if (odoFromDepot.HasValue && odoFromDepot != enteredOdo)
			{
				string note = string.Format(GetString(Resource.String.logbook_start_drive_changed_odometer), odoFromDepot, enteredOdo);
				Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, note, LogbookNoteType.SYSTEM);
			}
		}

		/// <summary>
		/// Switches to driving, ends the running marker at now and starts a drive marker.
		/// </summary>
		public virtual void OnStartDrivePostExecute()
		{
			driverState.IsDriving = true;
			toggleWorkDriveMode(true);

			updateCurrentMarkerPosition();

			addMarkerInMainTimeline(LogbookEventType.DRIVE, false, _timeManager.CurrentDateTimeLocal, _timeManager.CurrentDateTimeLocal, driverState.CurrentEntry.Id);
			updateWorkTime();
		}

		public virtual void OnStopDrivePreExecute()
		{
		}

		/// <summary>
		/// Ends driving by creating a WORK entry, tagged STOP_DRIVING when an odometer was entered,
		/// and closes the drive entry with that odometer.
		/// </summary>
		public virtual void OnStopDriveBackground(DeviceLocation location, double? enteredOdo, double? odoFromDepot, bool isDepotOdo)
		{
			OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.SetByMain;
			if (isDepotOdo)
			{
				odometerReadingSource = OdometerReadingSourceEnum.SourcedFromDepot;
			}

			Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Current);
			string attributes = null;
			if (enteredOdo != null)
			{
				_vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, enteredOdo.Value);
				attributes = _commonFunctions.SetAttributeValue("", "STOP_DRIVING", "TRUE");
			}
			string currentEntryId = driverState.CurrentEntry.Id;
			driverState.CurrentEntry = CreateNewEntry(LogbookEventType.WORK, _timeManager.CurrentDateTime, false, location, enteredOdo, attributes, odometerReadingSource);
			updateEntry(currentEntryId, enteredOdo, location);
			updateCurrentMarkerPosition();
			if (odoFromDepot.HasValue && odoFromDepot != enteredOdo)
			{
				string note = string.Format(GetString(Resource.String.logbook_start_drive_changed_odometer), odoFromDepot, enteredOdo);
				Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, note, LogbookNoteType.SYSTEM);
			}
		}

		/// <summary>
		/// Back in work mode with a new work marker. The vehicle is then reset from the device
		/// activation association.
		/// </summary>
		public virtual void OnStopDrivePostExecute()
		{
			toggleWorkDriveMode(false);
			addMarkerInMainTimeline(LogbookEventType.WORK, false, _timeManager.CurrentDateTimeLocal, _timeManager.CurrentDateTimeLocal, driverState.CurrentEntry.Id);
			updateWorkTime();

			_vehicleManager.UpdateCurrentVehicleFromAssociation(_associationManager.DeviceActivationModel);
			RefreshVehicleDisplay();
		}

		public virtual void OnCertifyEntriesPostExecute(bool certified, byte[] signature, DateTime? certifyDateTime)
		{
		}

		/// <summary>
		/// Blocks timer refreshes and clears the driving flag until OnStartRestPostExecute.
		/// </summary>
		public void OnStartRestPreExecute()
		{
			isUpdatingStatus = true;
			driverState.IsDriving = false;
		}

		/// <summary>
		/// Creates the REST entry unless this is a resume or no marker exists. A manual start is
		/// backdated: the current entry ends at startTime, its marker is marked manual, violations
		/// after startTime are invalidated, and the rest begins at startTime. The previous entry is
		/// then closed with the odometer.
		/// </summary>
		public void OnStartRestBackground(bool restart, DeviceLocation location, double? enteredOdo, double? odoFromDepot, bool manual, DateTime startTime, bool isDepotOdo)
		{
			OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.SetByMain;
			if(isDepotOdo)
			{
				odometerReadingSource = OdometerReadingSourceEnum.SourcedFromDepot;
			}
			// No odometer means no odometer source, even when the depot flag is set.
			if(enteredOdo == null)
			{
				odometerReadingSource = OdometerReadingSourceEnum.NONE;
			}
			if (!restart && currentTimeMarkerList.Count > 0)
			{
				Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Current);
				DateTime currentTime = _timeManager.CurrentDateTime;
				if (manual)
				{
					updateCurrentEntryWithEndTime(startTime);
					LogbookMarkerModel marker = getLastWorkOrRestMarker();
					marker.EndTime = startTime;
					marker.Manual = true;
					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, logbookLabels.GetModifiedEndTimeDueToManualRestMessage(), LogbookNoteType.SYSTEM);
					RemoveInvalidViolations(startTime);
					currentTime = startTime;
				}
				string attributes = null;
				if (enteredOdo != null)
				{
					_vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, enteredOdo.Value);
					attributes = _commonFunctions.SetAttributeValue("", "STOP_DRIVING", "TRUE");
				}
				string currentEntryId = driverState.CurrentEntry.Id;
				// The depot note is saved on the entry being closed, before CurrentEntry is
				// replaced.
				if (odoFromDepot.HasValue && odoFromDepot != enteredOdo)
				{
					string note = string.Format(GetString(Resource.String.logbook_start_drive_changed_odometer), odoFromDepot, enteredOdo);
					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, note, LogbookNoteType.SYSTEM);
				}
				driverState.CurrentEntry = CreateNewEntry(LogbookEventType.REST, currentTime, manual, location, enteredOdo, attributes, odometerReadingSource);
				if (manual)
				{
					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, String.Format(logbookLabels.GetManualStartRestMessage(), _timeManager.CurrentDateTimeLocal.ToString(Main.NOTE_DATETIME_FORMAT)), LogbookNoteType.SYSTEM);
				}
				updateEntry(currentEntryId, enteredOdo, location);
				updateCurrentMarkerPosition();
			}
		}

		/// <summary>
		/// Applies rest mode. A resume restarts the refresh timer and draws the rest wheel; a new
		/// rest adds a marker. A manual rest rebuilds the timeline and recolours the work wheel
		/// from the totals. The rest timer starts, and isUpdatingStatus is cleared before a final
		/// refresh.
		/// </summary>
		public void OnStartRestPostExecute(bool restart, bool manual)
		{
			driverState.IsResting = true;

			ToggleUiForDrivingMode(enable: true);

			if (restart)
			{
                restLayout.Visibility = ViewStates.Visible;
				_logbookTakeARestLayout.Visibility = ViewStates.Visible;
				_logbookAddNoteLayout.Visibility = ViewStates.Visible;
				_logbookSnapshotLayout.Visibility = ViewStates.Visible;

                UpdateStartStopWorkStatus();
				if (refreshTimer == null)
				{
					refreshTimer = new WorkTimeCountdownTimer(timerLifeSeconds, timerWaitSeconds, this);
				}
				refreshTimer.Start();
				updateRestTime();
			}
			else
			{
				addMarkerInMainTimeline(LogbookEventType.REST, manual, _timeManager.ToLocalDateTime(driverState.CurrentEntry.EntryTimeStamp), _timeManager.ToLocalDateTime(driverState.CurrentEntry.EntryTimeStamp), driverState.CurrentEntry.Id);
			}

			IList<LogbookEntry> dayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
			updateWorkDayPeriodDuration(driverState.PeriodEntryList, dayEntries);
			UpdateUiBasedOnMode(LogbookEventType.REST);
			// The violation badge stays hidden while resting.
			if (violationBadgeLayout.Visibility == ViewStates.Visible)
			{
				violationBadgeLayout.Visibility = ViewStates.Gone;
				violationBadgeAnimLayout.Visibility = ViewStates.Gone;
			}

			if (manual)
			{
				hideAllToolTips();
				if ((_commonFunctions.CompareDatePartOnly(driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault(), _timeManager.CurrentDateTime)) != 0)
				{
					validateDummyMarkers(driverState.CurrentEntry);
				}
				initMainTimeline();

				if (driverState.WorkDayDuration > driverState.CurrentRule.MaxWorkDayDuration || driverState.WorkPeriodDuration > driverState.CurrentRule.MaxWorkPeriodDuration)
				{
					workWheel.setTextColor(GetColor(Resource.Color.showdown));
					workWheel.setBarColor(GetColor(Resource.Color.showdown));
				}
				else
				{
					workWheel.setTextColor(GetColor(Resource.Color.white));
					workWheel.setBarColor(GetColor(Resource.Color.pizazz));
				}

				if (_commonFunctions.CompareDatePartOnly(driverState.WorkDayLimitDueTime, _timeManager.CurrentDateTime) >= 0)
				{
					timelineBuilder.setTimebarWorkZoneAndAddWorkDayLimitTag(Activity, startDate, driverState, timeBar, timelineLayout, toolTipContainer,
						driverState.WorkDayLimitViolation == null, false, timelineWidth, pixelsPerMinute);
				}

				workPeriodViolationTextView.Text = driverState.ViolationCount.ToString();
			}

			if (restTimer == null)
			{
				restTimer = new RestTimeCountdownTimer(timerLifeSeconds, timerWaitSeconds, this);
			}
			restTimer.Start();

			isUpdatingStatus = false;
			updateWorkTime();
		}

		/// <summary>
		/// -1 stands for the default selector_work image, which shows the Start Work label; any
		/// other image shows Stop Work. The start/stop click handler compares this label's text.
		/// </summary>
		void UpdateStartStopWorkStatus(int buttonImage = -1)
		{
			if (buttonImage == -1)
			{
				buttonImage = Resource.Drawable.selector_work;
			}
			_logbookStartStopWorkImageView.SetImageDrawable(GetDrawable(buttonImage));
			_logbookStartStopWorkTextView.Text = buttonImage == Resource.Drawable.selector_work ? GetString(Resource.String.logbook_start_work_button) : GetString(Resource.String.logbook_stop_work_button);

			_logbookStartStopWorkLayout.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Same pattern for the rest button: the default image goes with the stop rest label, and
		/// any other image with take a rest.
		/// </summary>
		void UpdateRestStatus(int buttonImage = -1)
		{
			if (buttonImage == -1)
			{
				buttonImage = Resource.Drawable.selector_work;
			}
			_logbookTakeARestImageView.SetImageDrawable(GetDrawable(buttonImage));
			_logbookTakeARestTextView.Text = buttonImage == Resource.Drawable.selector_work ? GetString(Resource.String.logbook_stop_rest_button) : GetString(Resource.String.logbook_take_a_rest_button);
		}

		/// <summary>
		/// Blocks timer refreshes and resets the warning level, so the next countdown is spoken
		/// afresh.
		/// </summary>
		public virtual void OnStopRestPreExecute()
		{
			isUpdatingStatus = true;
			warningType = OverworkWarningType.NONE;
		}

		/// <summary>
		/// Ends a rest and starts a WORK entry. A short rest becomes work through
		/// ConvertRestToWork. A sufficient valid rest is marked VALID and stops an active overwork
		/// violation. An invalid rest while overwork is active adds an insufficient-break violation
		/// for the required break type. Manual stops use endTime throughout. It then checks the
		/// work-day limit and picks the next break. Returns early when no marker exists.
		/// </summary>
		public virtual void OnStopRestBackground(bool validRest, out bool newPeriod, out bool newDay, bool minimumRequiredBreakMet, DeviceLocation location, double? enteredOdo, double? odoFromDepot, out LogbookEntry insufficientBreakViolation,
			out LogbookEntry workDayLimitViolation, bool manual, bool drive, DateTime endTime)
		{
			Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Current);
			newPeriod = false;
			newDay = false;
			insufficientBreakViolation = null;
			workDayLimitViolation = null;
			if (currentTimeMarkerList.Count == 0)
			{
				return;
			}
			if (manual)
			{
				Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, string.Format(logbookLabels.GetManualFinishRestMessage(), _timeManager.CurrentDateTimeLocal.ToString(Main.NOTE_DATETIME_FORMAT)), LogbookNoteType.SYSTEM);
			}
			ConvertRestToWork(driverState.CurrentEntry, minimumRequiredBreakMet, manual ? endTime : _timeManager.CurrentDateTime);
			if (minimumRequiredBreakMet)
			{
				if (validRest)
				{
					driverState.CurrentEntry.Attributes = _commonFunctions.SetAttributeValue(driverState.CurrentEntry.Attributes, "REST_STATUS", "VALID");
					Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(driverState.CurrentEntry.Id, driverState.CurrentEntry.Attributes);
					if (driverState.IsOverworkViolationActive)
					{
						violationBehavior.StopOverworkViolation((manual ? endTime : _timeManager.CurrentDateTime), driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault(), false);
					}
				}
				else if (driverState.IsOverworkViolationActive)
				{
					DateTime restEndTime = _commonFunctions.CleanTime(manual ? endTime : _timeManager.CurrentDateTime);
					TimeSpan restDuration = restEndTime.Subtract(_commonFunctions.CleanTime(driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault()));
					LogbookBreakType breakTypeRequired = rulesStrategy.GetBreakTypeRequired
						(driverState.CurrentRule, driverState.DrivingDuration, driverState.WorkDayDuration, driverState.WorkPeriodDuration, driverState.WorkDayLimitViolation != null);
					if (breakTypeRequired == LogbookBreakType.MaxHoursInWorkPeriod)
					{
						// MaxHoursInWorkPeriod maps to MAX_HOURS_IN_24 and MaxHoursInWorkDay to
						// MAX_HOURS_IN_WORKING_DAY; other break types add no violation.
						insufficientBreakViolation = violationBehavior.AddInsufficientBreakViolation(LogbookViolationType.MAX_HOURS_IN_24, (manual ? endTime : _timeManager.CurrentDateTime), restDuration.TotalSeconds);
					}
					else if (breakTypeRequired == LogbookBreakType.MaxHoursInWorkDay)
					{
						insufficientBreakViolation = violationBehavior.AddInsufficientBreakViolation(LogbookViolationType.MAX_HOURS_IN_WORKING_DAY, (manual ? endTime : _timeManager.CurrentDateTime), restDuration.TotalSeconds);
					}
				}
			}
			string currentEntryId = driverState.CurrentEntry.Id;
			DateTime entryTime = _timeManager.CurrentDateTime;
			if (manual)
			{
				entryTime = endTime;
			}
			driverState.CurrentEntry = CreateNewEntry(LogbookEventType.WORK, entryTime, manual, location, null, OdometerReadingSourceEnum.NONE);
			if (manual)
			{
				// For a manual stop the entry is closed at endTime, and the last work or rest
				// marker ends there too.
				updateCurrentEntryWithEndTime(endTime);
				LogbookMarkerModel marker = getLastWorkOrRestMarker();
				marker.EndTime = endTime;
				marker.Manual = true;
				entryTime = endTime;
			}
			else
			{
				updateEntry(currentEntryId, enteredOdo, location);
				updateCurrentMarkerPosition();
			}

			if (manual)
			{
				Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, logbookLabels.GetModifiedStartTimeDueToManualRestMessage(), LogbookNoteType.SYSTEM);
			}

			if (hasWorkDayLimitPassed(entryTime))
			{
				workDayLimitViolation = violationBehavior.AddWorkDayLimitViolation(entryTime);
				warningType = OverworkWarningType.SEVERE;
				sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
				driverState.WorkDayLimitViolation = workDayLimitViolation;
			}

			double workDuration = rulesStrategy.GetDurationAfterLastValidBreak();
			driverState.NextNearestBreakType = rulesStrategy.GetNearestBreakDue(driverState.CurrentRule, driverState.CurrentEntry.EventType, workDuration, 0, driverState.WorkDayDuration, driverState.WorkPeriodDuration, 
				driverState.WorkDayLimitDueTime.Subtract(entryTime));
		}

		/// <summary>
		/// Applies work mode after a rest. A manual stop rebuilds the timeline; otherwise any
		/// violation markers and a new work marker are added. It sets the next-rest text, cancels
		/// the rest timer, and clears isUpdatingStatus before refreshing.
		/// </summary>
		public virtual void OnStopRestPostExecute(bool validRest, bool newPeriod, bool newDay, LogbookEntry insufficientBreakViolation, LogbookEntry workDayLimitViolation, bool manual)
		{
			driverState.IsResting = false;

			if (validRest)
			{
				if (!driverState.IsOverworkViolationActive)
				{
					restWheel.setTextColor(GetColor(Resource.Color.white));
				}
			}
			else if (driverState.IsOverworkViolationActive)
			{
				workPeriodViolationTextView.Text = driverState.ViolationCount.ToString();
				restDueWheel.setTextColor(GetColor(Resource.Color.showdown));
			}

			if (manual)
			{
				initMainTimeline();
				if (_commonFunctions.CompareDatePartOnly(driverState.WorkDayLimitDueTime, _timeManager.CurrentDateTime) >= 0)
				{
					timelineBuilder.setTimebarWorkZoneAndAddWorkDayLimitTag(Activity, startDate, driverState, timeBar, timelineLayout, toolTipContainer,
						driverState.WorkDayLimitViolation == null, false, timelineWidth, pixelsPerMinute);
				}
			}
			else
			{
				if (workDayLimitViolation != null)
				{
					addWorkDayLimitViolationUI(workDayLimitViolation);
				}
				if (insufficientBreakViolation != null)
				{
					float violationMarkerPosition = violationMarkerOffset + TimelineBar.getTimePositionInPixels(insufficientBreakViolation.EntryTimeStamp.GetValueOrDefault(), pixelsPerMinute);
					LogbookEntryWrapper violationEntry = LogbookEntryConverter.Convert(insufficientBreakViolation, _timeManager.CurrentDateTime);
					timelineBuilder.addViolationMarker(Activity, timelineLayout, mainTimeLineOverlays, violationMarkerPosition, VIOLATION_MARKER_YPOS, driverState, violationEntry, toolTipContainer);
					workPeriodViolationTextView.Text = driverState.ViolationCount.ToString();
				}
				addMarkerInMainTimeline(LogbookEventType.WORK, false, _timeManager.ToLocalDateTime(driverState.CurrentEntry.EntryTimeStamp), _timeManager.ToLocalDateTime(driverState.CurrentEntry.EntryTimeStamp), driverState.CurrentEntry.Id);
			}

			UpdateUiBasedOnMode(LogbookEventType.WORK);
			breakTypeTextView.Text = "NEXT REST: " + rulesStrategy.GetRequiredRestDurationText(driverState.CurrentRule, driverState.NextNearestBreakType);
			if (restTimer != null)
			{
				restTimer.Cancel();
				restTimer = null;
			}
			isUpdatingStatus = false;
			updateWorkTime();
		}

		/// <summary>
		/// Clears the warning level and the badge, and shows the wait dialog;
		/// OnStartWorkPostExecute hides it at its end.
		/// </summary>
		public void OnStartWorkPreExecute (bool restart)
		{
			warningType = OverworkWarningType.NONE;
			violationBadgeLayout.Visibility = ViewStates.Gone;
			violationBadgeAnimLayout.Visibility = ViewStates.Gone;
			_progressDialogManager.ShowProgressDialog (Resource.String.please_wait);
		}

		/// <summary>
		/// On a resume it only checks for overwork since the last valid break. A fresh start may
		/// create a period or a day and saves a START_WORK entry; a manual one is closed at now and
		/// noted. It records a work-day limit violation and settles the previous overwork: after a
		/// valid rest, or an insufficient one on a new day or period, that violation is marked
		/// FINAL. An insufficient rest within the same day adds a new overwork violation. The
		/// period list is then reloaded.
		/// </summary>
		public void OnStartWorkBackground(LogbookEventType eventType, bool newPeriod, bool newDay,
										  DateTime startWorkTime, string message, bool manual,
										  bool restart, bool insufficientBreak, out LogbookEntry insufficientBreakViolation,
										  out LogbookEntry overworkViolation, out LogbookEntry workDayLimitViolation,
			                              LogbookViolationType violationType, double restDuration, DeviceLocation location, double? enteredOdo, double? odoFromDepot)
		{
			if (!restart)
			{
				Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Current);
			}
			double workDuration = 0;
			DateTime occurredDateTime = _timeManager.CurrentDateTime;
			overworkViolation = null;
			insufficientBreakViolation = null;
			workDayLimitViolation = null;
			if (newPeriod)
			{
				rulesStrategy.CreateWorkPeriod(startWorkTime);
				rulesStrategy.InitWorkPeriodData();
				setWorkingDates(_timeManager.ToLocalDateTime(occurredDateTime));
				// The purge service starts 5 s later through the view, and only while the view
				// exists.
				if (View != null)
				{
					View.PostDelayed(() =>
					{
						var intent = new Intent(Activity, typeof(PurgeCompletedPeriodService));
						intent.SetPackage(Activity.PackageName);
						Activity.StartService(intent);
					}, 5000);
				}
			}
			if (restart)
			{
				if (!driverState.IsOverworkViolationActive)
				{
					bool isOverworkViolation = false;
					LogbookViolationType violationTypeCheck = LogbookViolationType.UNKNOWN;
					workDuration = rulesStrategy.GetDurationAfterLastValidBreak();
					DateTime overworkViolationDateTime = Mvx.Resolve<ILogbookViolationNzManager>().CheckForOverworkViolation(driverState.CurrentRule,
						workDuration, 0, driverState.WorkDayDuration, driverState.WorkPeriodDuration, occurredDateTime, out isOverworkViolation, out violationTypeCheck);
					if (isOverworkViolation)
					{
						driverState.LastOverworkViolation = violationBehavior.AddOverworkViolation(overworkViolationDateTime, violationTypeCheck);
						warningType = OverworkWarningType.SEVERE;
						sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
						overworkViolation = driverState.CurrentViolation;
					}
				}
			}
			else
			{
				if (newDay)
				{
					rulesStrategy.CreateWorkDay(startWorkTime, message);
					setWorkingDates(_timeManager.ToLocalDateTime(startWorkTime));
				}
				driverState.CurrentEntry = CreateNewEntry(LogbookEventType.START_WORK, startWorkTime, manual, location, null);
				if (manual)
				{
					driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryEndTime(driverState.CurrentEntry.Id, occurredDateTime,
						(sender, args) =>
						{
							ReloadEntriesFromDb(args.ReloadEntriesFromDb);
						});
                    Main.Current.UpdateInPeriodEntries(driverState.CurrentEntry);
					if (!newDay)
					{
						if (!String.IsNullOrEmpty(message))
						{
							Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, message, LogbookNoteType.SYSTEM);
						}
					}

					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, "Manual start work created at " + _timeManager.ToLocalDateTime(occurredDateTime).ToString(Main.NOTE_DATETIME_FORMAT) + ".", LogbookNoteType.SYSTEM);
				}

				if (hasWorkDayLimitPassed(startWorkTime))
				{
					workDayLimitViolation = violationBehavior.AddWorkDayLimitViolation(startWorkTime);
					warningType = OverworkWarningType.SEVERE;
					sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
					driverState.WorkDayLimitViolation = workDayLimitViolation;
				}
				LogbookEntry previousWorkOverworkViolation = Mvx.Resolve<ILogbookViolationManager>().GetPreviousWorkOverworkViolation(driverState.PeriodEntryList);
				string attributes = string.Empty;
				if (insufficientBreak)
				{
					if (violationType != LogbookViolationType.UNKNOWN)
					{
						insufficientBreakViolation = violationBehavior.AddInsufficientBreakViolation(violationType, startWorkTime, restDuration);
					}
					if (previousWorkOverworkViolation != null)
					{
						if (newDay || newPeriod)
						{
							attributes = _commonFunctions.SetAttributeValue(previousWorkOverworkViolation.Attributes, "FINAL", "TRUE");
							Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(previousWorkOverworkViolation.Id, attributes);

							attributes = _commonFunctions.SetAttributeValue(driverState.CurrentEntry.Attributes, "REST_STATUS", "VALID");
							Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(driverState.CurrentEntry.Id, attributes);
							Main.Current.UpdateInPeriodEntries(driverState.CurrentEntry);
						}
						else if (!newDay && !newPeriod)
						{
							driverState.LastOverworkViolation = violationBehavior.AddOverworkViolation(startWorkTime, LogbookViolationType.UNKNOWN);
							warningType = OverworkWarningType.SEVERE;
							sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
							overworkViolation = driverState.CurrentViolation;
						}
					}
				}
				else
				{
					attributes = _commonFunctions.SetAttributeValue(driverState.CurrentEntry.Attributes, "REST_STATUS", "VALID");
					Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(driverState.CurrentEntry.Id, attributes);
					Main.Current.UpdateInPeriodEntries(driverState.CurrentEntry);

					if (previousWorkOverworkViolation != null)
					{
						attributes = _commonFunctions.SetAttributeValue(previousWorkOverworkViolation.Attributes, "FINAL", "TRUE");
						Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(previousWorkOverworkViolation.Id, attributes);
					}
				}
			}
			driverState.PeriodEntryList = _logbookEntryManager.GetLogbookEntriesByPeriod(driverState.CurrentPeriod);

			workDuration = rulesStrategy.GetDurationAfterLastValidBreak();
			driverState.NextNearestBreakType = rulesStrategy.GetNearestBreakDue(driverState.CurrentRule, driverState.CurrentEntry.EventType, workDuration, 
				0, driverState.WorkDayDuration, driverState.WorkPeriodDuration, driverState.WorkDayLimitDueTime.Subtract(occurredDateTime));
		}

		/// <summary>
		/// Applies work mode. A resume restores the drive or work display. A fresh start updates
		/// the start texts and resets the work wheel on a new day. A manual start on a different
		/// date moves the window. Today's violations get markers, the timeline is rebuilt when the
		/// day, period or timing changed, and the refresh timer starts.
		/// </summary>
		public virtual void OnStartWorkPostExecute(bool newPeriod, bool newDay, DateTime startWorkTime, string message, bool manual, bool restart,
													   LogbookEntry insufficientBreakViolation, LogbookEntry overworkViolation, LogbookEntry workDayLimitViolation)
		{
			ToggleUiForDrivingMode(enable: true);
			UpdateUiBasedOnMode(LogbookEventType.START_WORK);
			DateTime occurredDateTime = _timeManager.CurrentDateTime;
			if (restart)
			{
				toggleWorkDriveMode(driverState.CurrentEntry.EventType == LogbookEventType.DRIVE);
				if (driverState.IsOverworkViolationActive)
				{
					restDueWheel.setTextColor(GetColor(Resource.Color.showdown));
				}
			}
			else
			{
				if (newDay)
				{
					UpdateStartWorkDayDate(startWorkTime);
					DateTime firstStartWorkUtc = Mvx.Resolve<ILogbookManager>().GetDateTimeOfFirstWorkInLogbookPeriod(driverState.CurrentPeriod);
					DateTime firstStartWork = _timeManager.ToLocalDateTime(firstStartWorkUtc);
					rootView.FindViewById<TextView>(Resource.Id.start_work_date).Text = firstStartWork.ToString(LocalisedDateFormats.GetDateFullFormat());
					rootView.FindViewById<TextView>(Resource.Id.start_work_time).Text = firstStartWork.ToString(Main.TIME_FORMAT);

					workWheel.setTextColor(GetColor(Resource.Color.white));
					workWheel.setProgressPercent(0, "00:00");

					hideAllToolTips();
				}
				if (manual)
				{
					// set next working date range
					if ((_commonFunctions.CompareDatePartOnly(occurredDateTime, startWorkTime)) != 0)
					{
						setWorkingDates(_timeManager.ToLocalDateTime(occurredDateTime));
						validateDummyMarkers(driverState.CurrentEntry);
					}
					else
					{
						// Manual start on the same day: the marker starts at the entered time
						// rather than now.
						occurredDateTime = startWorkTime;
					}

					IList<LogbookEntry> dayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
					updateWorkDayPeriodDuration(driverState.PeriodEntryList, dayEntries);
				}
				rootView.FindViewById<TextView>(Resource.Id.timelineTitle).Text = startDate.ToString(LocalisedDateFormats.GetDateNoYearFormat());
				addMarkerInMainTimeline(LogbookEventType.START_WORK, manual, _timeManager.ToLocalDateTime(occurredDateTime), _timeManager.ToLocalDateTime(occurredDateTime), driverState.CurrentEntry.Id);
			}
			restDueWheel.setTextColor(GetColor(Resource.Color.white));

			DateTime occurredDateTimeLocal = _timeManager.ToLocalDateTime(occurredDateTime);
			if (insufficientBreakViolation != null)
			{
				DateTime insufficientBreakTimeLocal = _timeManager.ToLocalDateTime(insufficientBreakViolation.EntryTimeStamp.GetValueOrDefault());
				if (_commonFunctions.CompareDatePartOnly(insufficientBreakTimeLocal, occurredDateTimeLocal) == 0)
				{
					addViolationUI(insufficientBreakViolation);
				}
			}
			if (overworkViolation != null)
			{
				DateTime overworkTimeLocal = _timeManager.ToLocalDateTime(overworkViolation.EntryTimeStamp.GetValueOrDefault());
				if (_commonFunctions.CompareDatePartOnly(overworkTimeLocal, occurredDateTimeLocal) == 0)
				{
					addViolationUI(overworkViolation);
				}
				restDueWheel.setTextColor(GetColor(Resource.Color.showdown));
				restDueWheel.setProgressPercent(0, "00:00");
			}
			if (workDayLimitViolation != null)
			{
				addWorkDayLimitViolationUI(workDayLimitViolation);
			}
			if (newPeriod)
			{
				initWorkPeriodUI();
				validateDummyMarkers(driverState.CurrentEntry);
			}
			if (newDay || newPeriod || manual)
			{
				initMainTimeline();
				if (_commonFunctions.CompareDatePartOnly(_timeManager.ToLocalDateTime(driverState.WorkDayLimitDueTime), occurredDateTimeLocal) >= 0)
				{
					timelineBuilder.setTimebarWorkZoneAndAddWorkDayLimitTag(Activity, startDate, driverState, timeBar, timelineLayout, toolTipContainer,
						true, true, timelineWidth, pixelsPerMinute);
				}
			}
			breakTypeTextView.Text = "NEXT REST: " + rulesStrategy.GetRequiredRestDurationText(driverState.CurrentRule, driverState.NextNearestBreakType);
			updateWorkTime();
			// Keeps the entry that began this stretch of work.
			driverState.LastWorkEntry = driverState.CurrentEntry;
			if (refreshTimer == null)
			{

				refreshTimer = new WorkTimeCountdownTimer(timerLifeSeconds, timerWaitSeconds, this);
			}
			refreshTimer.Start();

			_progressDialogManager.HideProgressDialog();

		}

		/// <summary>
		/// Blocks timer refreshes until OnStopWorkPostExecute.
		/// </summary>
		public virtual void OnStopWorkPreExecute(DateTime endTime)
		{
			isUpdatingStatus = true;
			_progressDialogManager.ShowProgressDialog();
		}

		/// <summary>
		/// The current entry is closed at endTime. A manual stop from rest converts the rest to
		/// FINISH_WORK and notes whether the minimum break was met. A manual stop from work saves a
		/// manual FINISH_WORK and marks violations from endTime on pending, to be sent again for
		/// the depot to judge. Any open overwork violation is then stopped at endTime.
		/// </summary>
		public virtual void OnStopWorkBackground(DateTime endTime, bool manual, bool minBreakForDayOrPeriodMet, string notes,
			DeviceLocation location, double? enteredOdo, bool isDepotOdo)
		{
			OdometerReadingSourceEnum odometerReadingSource = OdometerReadingSourceEnum.SetByMain;
			if (isDepotOdo)
			{
				odometerReadingSource = OdometerReadingSourceEnum.SourcedFromDepot;
			}
			if (enteredOdo == null)
			{
				odometerReadingSource = OdometerReadingSourceEnum.NONE;
			}
			Mvx.Resolve<ITimerHolder>().TimerStart(TimerTypeEnum.Current);
			string attributes = null;
			DateTime occurredDateTime = _timeManager.CurrentDateTime;
			DateTime occurredDateTimeLocalTime = _timeManager.ToLocalDateTime(occurredDateTime);
			if (enteredOdo != null)
			{
				_vehicleManager.UpdateVehicleOdo(_vehicleManager.CurrentVehicle.Registration, enteredOdo.Value);
				attributes = _commonFunctions.SetAttributeValue("", "STOP_DRIVING", "TRUE");
			}

			// The running entry is closed at endTime before the FINISH_WORK entry is created.
			driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryEndTimeAndEndOdo(driverState.CurrentEntry.Id, endTime, enteredOdo);
            Main.Current.UpdateInPeriodEntries (driverState.CurrentEntry);

			IList<LogbookEntry> reversedWorkDayEntries = new List<LogbookEntry>();
			// The last overwork check runs only when no overwork violation is active and the
			// closed entry is not a rest.
			if (!driverState.IsOverworkViolationActive && !driverState.CurrentEntry.EventType.IsRest())
			{
				bool isOverworkViolation = false;
				LogbookViolationType overworkViolationType = LogbookViolationType.UNKNOWN;
				double workDuration = rulesStrategy.GetDurationAfterLastValidBreak();
				DateTime overworkViolationDateTime = Mvx.Resolve<ILogbookViolationNzManager>().CheckForOverworkViolation(driverState.CurrentRule, workDuration, 0,
					driverState.WorkDayDuration, driverState.WorkPeriodDuration, occurredDateTime, out isOverworkViolation, out overworkViolationType);
				if (isOverworkViolation)
				{
					driverState.LastOverworkViolation = violationBehavior.AddOverworkViolation(overworkViolationDateTime, overworkViolationType);
					warningType = OverworkWarningType.SEVERE;
					sayThis(GetString(Resource.String.notification_overwork_violation_occurred), false);
				}
			}

			if (manual)
			{
				if (driverState.CurrentEntry.EventType.IsRest())
				{
					ConvertRestToFinishWork(driverState.CurrentEntry);
					DateTime endManualRestTime = _commonFunctions.CleanTime(occurredDateTime);
					TimeSpan restDuration = endManualRestTime.Subtract(_commonFunctions.CleanTime(driverState.CurrentEntry.EntryTimeStamp.GetValueOrDefault()));
					string finishWorkMessage = string.Empty;
					if (minBreakForDayOrPeriodMet)
					{
						finishWorkMessage = string.Format(GetString(Resource.String.logbook_invalid_finish_work_timeclocked_with_min_break_met_message), _commonFunctions.FormatDuration(restDuration.TotalSeconds));
					}
					else
					{
						finishWorkMessage = GetString(Resource.String.logbook_invalid_finish_work_timeclocked_with_min_break_not_met_message);
					}
					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, string.Format(finishWorkMessage,_commonFunctions.FormatDuration(restDuration.TotalSeconds)), LogbookNoteType.SYSTEM);
					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, "Manual finish work initiated at " + occurredDateTimeLocalTime.ToString(Main.NOTE_DATETIME_FORMAT) +".", LogbookNoteType.SYSTEM);
				}
				else
				{
					driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().SaveManualLogbookEntry(driverState.CurrentPeriod, LogbookEventType.FINISH_WORK, LogbookEntryDepotStatus.NONE, endTime, enteredOdo, enteredOdo == null ? null : _vehicleManager.CurrentVehicle.Registration, "", "", odometerReadingSource);
					Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, "Manual finish work created at "+occurredDateTimeLocalTime.ToString(Main.NOTE_DATETIME_FORMAT) + ".", LogbookNoteType.SYSTEM);
				}

				// Violations from endTime on are invalidated after a manual stop.
				RemoveInvalidViolations(endTime);
			}
			else
			{
				driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().SaveLogbookEntry(driverState.CurrentPeriod, LogbookEventType.FINISH_WORK, LogbookEntryType.PERIOD, LogbookEntryDepotStatus.NONE,
					endTime, enteredOdo, enteredOdo == null ? null : _vehicleManager.CurrentVehicle.Registration, "", odometerReadingSource: odometerReadingSource);
				driverState.PeriodEntryList.Add(driverState.CurrentEntry);
			}

			if (driverState.IsOverworkViolationActive)
			{
				violationBehavior.StopOverworkViolation(endTime, endTime, true);
			}

			if (location != null)
			{
				var logbookManager = Mvx.Resolve<ILogbookManager>();
				driverState.CurrentEntry = logbookManager.UpdateLogbookEntryLocation(driverState.CurrentEntry.Id, location, "",
					(sender, args) =>
					{
						ReloadEntriesFromDb(args.ReloadEntriesFromDb);
					});
			}
			if (attributes != null)
			{
				driverState.CurrentEntry = Mvx.Resolve<ILogbookManager>().UpdateLogbookEntryAttributes(driverState.CurrentEntry.Id, attributes);
			}
			if (!String.IsNullOrWhiteSpace(notes))
			{
				Mvx.Resolve<ILogbookNoteManager>().SaveLogbookEntryNote(driverState.CurrentEntry.Id, notes, LogbookNoteType.USER);
			}
			reversedWorkDayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntries(driverState.CurrentPeriod);
			// The day's entries are finalised and the in-memory list reloaded, so later counts use
			// the stored state.
			Mvx.Resolve<ILogbookManager>().FinaliseLogbookEntries(reversedWorkDayEntries, true);
			driverState.PeriodEntryList = _logbookEntryManager.GetLogbookEntriesByPeriod(driverState.CurrentPeriod);
			EventsPushJobSchduler.RunJob(Activity);
		}

		/// <summary>
		/// Applies finish mode, stops both timers, and rebuilds the timeline and the totals. It
		/// then opens the stop work summary with the day's work, rest and violation figures. Its
		/// result comes back as StopWorkFromLogoutClick.
		/// </summary>
		public virtual void OnStopWorkPostExecute(DateTime endTime, bool manual)
		{
			UpdateUiBasedOnMode(LogbookEventType.FINISH_WORK);
			stopTimers();

			if (manual)
			{
				workPeriodViolationTextView.Text = Mvx.Resolve<ILogbookManager>().CountLogbookViolations(driverState.PeriodEntryList).ToString();
				LogbookEntry prevDayLastEntry = Mvx.Resolve<ILogbookManager>().GetPreviousDayLogbookEntry(driverState.CurrentPeriod, _timeManager.CurrentDateTime);
				validateDummyMarkers(prevDayLastEntry);
			}

			initMainTimeline();
			if(_commonFunctions.CompareDatePartOnly(driverState.WorkDayLimitDueTime, _timeManager.CurrentDateTime) >= 0)
			{
				timelineBuilder.setTimebarWorkZoneAndAddWorkDayLimitTag(Activity, startDate, driverState, timeBar, timelineLayout, toolTipContainer,
					driverState.WorkDayLimitViolation == null, false, timelineWidth, pixelsPerMinute);
			}

			restWheel.setTextColor(GetColor(Resource.Color.white));

			IList<LogbookEntry> dayEntries = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntriesFromPeriodEntries(driverState.PeriodEntryList);
			updateWorkDayPeriodDuration(driverState.PeriodEntryList, dayEntries);

			if (driverState.WorkDayDuration > driverState.CurrentRule.MaxWorkDayDuration || driverState.WorkPeriodDuration > driverState.CurrentRule.MaxWorkPeriodDuration)
			{
				workWheel.setTextColor(GetColor(Resource.Color.showdown));
				workWheel.setBarColor(GetColor(Resource.Color.showdown));
			}
			else
			{
				workWheel.setTextColor(GetColor(Resource.Color.white));
				workWheel.setBarColor(GetColor(Resource.Color.pizazz));
			}

			double workHours = Mvx.Resolve<ILogbookManager>().CalculateWorkHours(dayEntries, false);
			double restHours = Mvx.Resolve<ILogbookManager>().CalculateRestHours(dayEntries);
			int violations = Mvx.Resolve<ILogbookManager>().CountLogbookViolations(dayEntries);
			Intent displayIntent = new Intent(Activity, typeof(LogbookStopWorkSummaryScreenActivity));
			displayIntent.PutExtra("work_duration", workHours);
			displayIntent.PutExtra("rest_duration", restHours);
			displayIntent.PutExtra("violations", violations);
			displayIntent.PutExtra("end_time_ticks", endTime.Ticks);

			_progressDialogManager.HideProgressDialog();
			StartActivityForResult(displayIntent, Convert.ToInt16(RequestCode.StopWorkFromLogoutClick));
			isUpdatingStatus = false;
		}

		/// <summary>
		/// The rebuild is posted to the UI thread because initMainTimeline changes views. When the
		/// flag is false nothing happens.
		/// </summary>
		protected virtual void ReloadEntriesFromDb(bool isReloadEntriesFromDb)
		{
			if (isReloadEntriesFromDb)
			{
				Activity.RunOnUiThread(() => initMainTimeline());
			}
		}
        #endregion

        #region TextToVoice
        /// <summary>
        /// Records whether the speech engine started; sayThis checks this flag.
        /// </summary>
        public void OnInit(OperationResult status)
		{
			if (status.Equals(OperationResult.Success))
			{
				speechEngineReady = true;
			}
			else
			{
				speechEngineReady = false;
			}
		}

		/// <summary>
		/// Without force, speech happens only once the engine is ready and goes through
		/// SayThisOnceFinished. With force the ready check is skipped and SayThis is called.
		/// </summary>
		protected void sayThis(string sentence, bool force = false)
		{
			if (!force)
			{
				if (speechEngineReady)
				{
					ttv.SayThisOnceFinished(sentence);
				}
			}
			else
			{
				ttv.SayThis(sentence);
			}
		}
		#endregion

		/// <summary>
		/// Runs the check on a thread-pool task. The force logout screen is started back on the UI
		/// thread with the NewTask flag.
		/// </summary>
		private void LogDriverOutIfSharedAndLoggedOutInDepot()
		{
			Task.Run(async () =>
			{
				var validationResult = await Mvx.Resolve<ILoginValidator>().IsDeviceSharedAndDriverLoggedOut();
				if (validationResult.IsShouldForceLogout)
				{
					Intent forceLogoutIntent = new Intent(Activity, typeof(ForceLogoutScreenActivity));
					forceLogoutIntent.AddFlags(ActivityFlags.NewTask);
					Activity.RunOnUiThread(() => StartActivity(forceLogoutIntent));
				}
			});
		}

		#region Class LogbookMainScreen

		/// <summary>
		/// Gesture listener for the period panel. A tap toggles the panel. Vertical movement of
		/// more than 10 pixels opens it when moving up and closes it when moving down.
		/// </summary>
		private class SwipeDetectorForSummary : JavaObject, GestureDetector.IOnGestureListener
		{
			private int Swipe_Min_Distance = 10;

			private LogbookMainScreenFragment parentContext;
			private RelativeLayout workPeriodLayout;
			private ImageButton workPeriodButton;
			private TextView workPeriodButtonText;

			public SwipeDetectorForSummary(LogbookMainScreenFragment parentContext, RelativeLayout workPeriodLayout,
				ImageButton workPeriodButton, TextView workPeriodButtonText)
			{
				this.parentContext = parentContext;
				this.workPeriodLayout = workPeriodLayout;
				this.workPeriodButton = workPeriodButton;
				this.workPeriodButtonText = workPeriodButtonText;
			}

			public bool OnDown(MotionEvent e)
			{
				return false;
			}

			public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
			{
				return handleSwipe(e1, e2);
			}

			public void OnLongPress(MotionEvent e)
			{
			}

			public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
			{
				return handleSwipe(e1, e2);
			}

			public void OnShowPress(MotionEvent e)
			{
			}

			public bool OnSingleTapUp(MotionEvent e)
			{
				parentContext.toggleWorkPeriodSummary(workPeriodLayout, workPeriodButton, workPeriodButtonText, PeriodSummaryToggleBehaviour.TOGGLE);
				return true;
			}

			/// <summary>
			/// Example: a drag from y=800 to y=780 moves 20 pixels upward, more than 10, so the
			/// panel expands. Scroll events repeat this during a drag, but toggleWorkPeriodSummary
			/// ignores requests while a slide runs or when the panel is already in that state.
			/// </summary>
			public bool handleSwipe(MotionEvent e1, MotionEvent e2)
			{
				float yDistance = Math.Abs(e1.GetY() - e2.GetY());
				bool handled = false;
				if (yDistance > Swipe_Min_Distance)
				{
					if (e1.GetY() > e2.GetY())
					{
						parentContext.toggleWorkPeriodSummary(workPeriodLayout, workPeriodButton, workPeriodButtonText, PeriodSummaryToggleBehaviour.EXPAND);
					}
					else
					{
						parentContext.toggleWorkPeriodSummary(workPeriodLayout, workPeriodButton, workPeriodButtonText, PeriodSummaryToggleBehaviour.COLLAPSE);
					}
					handled = true;
				}
				return handled;
			}
		}

		/// <summary>
		/// After the expand slide, renders the period timelines again if the panel is open and a
		/// period exists.
		/// </summary>
		private class SummarySlideListener : JavaObject, Animator.IAnimatorListener
		{
			private LogbookMainScreenFragment _context;

			public SummarySlideListener(LogbookMainScreenFragment context)
			{
				_context = context;
			}

			public void OnAnimationEnd(Animator animation)
			{
				if (_context.isWorkPeriodShown && Main.Current.DriverState.CurrentPeriod != null)
				{
					_context.resetPeriodTimelines(Main.Current.DriverState.PeriodEntryList);
				}
			}

			public void OnAnimationRepeat(Animator animation)
			{
			}

			public void OnAnimationCancel(Animator animation)
			{
			}

			public void OnAnimationStart(Animator animation)
			{
			}
		}

		/// <summary>
		/// Runs when a page flip ends. It re-enables the button that started the flip, then loads
		/// or empties the day list according to isEventDetailsShown.
		/// </summary>
		private class FlipAnimationListener : JavaObject, Animation.IAnimationListener
		{
			private LogbookMainScreenFragment _context;
			private Button backToPeriodSummaryButton;

			public FlipAnimationListener(LogbookMainScreenFragment logbookMainScreenFragment, Button backToPeriodSummaryButton)
			{
				_context = logbookMainScreenFragment;
				this.backToPeriodSummaryButton = backToPeriodSummaryButton;
			}

			public void OnAnimationEnd(Animation animation)
			{
                backToPeriodSummaryButton.Clickable = true;
				if (_context.isEventDetailsShown)
				{
					_context.LoadCalendarDayEntries(_context._logbookManager);
				}
				else
				{
					_context.clearEntryListData();
				}
			}

			public void OnAnimationRepeat(Animation animation)
			{
			}

			public void OnAnimationStart(Animation animation)
			{
			}
		}

		/// <summary>
		/// Refreshes work time and reports on each tick. OnFinish does nothing, so the timer simply
		/// stops at the end of its lifetime.
		/// </summary>
		private class WorkTimeCountdownTimer : CountDownTimer
		{
			LogbookMainScreenFragment _context;

			public WorkTimeCountdownTimer(long totaltime, long interval, LogbookMainScreenFragment fragment) : base(totaltime, interval)
			{
				_context = fragment;
			}

			public override void OnTick(long millisUntilFinished)
			{
				_context.updateWorkTime();
				_context.ReportRulesEngineComparison();
			}

			public override void OnFinish()
			{
			}
		}

		/// <summary>
		/// Refreshes the rest wheel and reports on each tick. It runs only between the start and
		/// the end of a rest.
		/// </summary>
		private class RestTimeCountdownTimer : CountDownTimer
		{
			private LogbookMainScreenFragment _context;

			public RestTimeCountdownTimer(long totaltime, long interval, LogbookMainScreenFragment context) : base(totaltime, interval)
			{
				_context = context;
			}

			public override void OnTick(long millisUntilFinished)
			{
				_context.updateRestTime();
				_context.ReportRulesEngineComparison();
			}

			public override void OnFinish()
			{
			}
		}

		/// <summary>
		/// Animates the sync bar: syncToDepot starts the loader, and any other action stops it and
		/// shows its first frame.
		/// </summary>
		public class SyncProgressReceiver : BroadcastReceiver
		{
			View syncProgressBar;
			AnimationDrawable syncBarAnimation;

			public SyncProgressReceiver(View syncProgressBar)
			{
				this.syncProgressBar = syncProgressBar;
				this.syncProgressBar.SetBackgroundResource(Resource.Animation.push_loader);
				syncBarAnimation = this.syncProgressBar.Background as AnimationDrawable;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				string action = intent.Action;
				if (action == "syncToDepot")
				{
					syncBarAnimation.Start();
				}
				else
				{
					syncBarAnimation.Stop();
					syncBarAnimation.SelectDrawable(0);
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns at once once the current UTC time is past a fixed cutoff. Before that, it sends
		/// the wheels, the driver state and the status text to the comparison reporter, unless a
		/// state change is in progress.
		/// </summary>
		public void ReportRulesEngineComparison()
		{
			if (DateTime.UtcNow > new DateTime(2019, 4, 1))
			{
				return;
			}

			if (!isUpdatingStatus)
			{
				_rulesEngineReporter.ReportOnRuleEngineComparison(restDueWheel, restWheel, workWheel, driverState, statusTextView.Text);
			}
		}
	}
}
