/*
 * Runs the inspection start screen. The user picks a vehicle registration from locally stored
 * vehicles, then opens the checklist activity for a new inspection or for earlier ones. The screen
 * also summarises the most recent stored inspection: category, date, vehicle, driver, overall
 * result, and counts of passed, failed and N/A items. It refreshes and animates that summary when
 * the checklist returns a non-cancelled result. A messenger subscription made in OnCreate
 * refreshes the driver line, a local broadcast receiver drives the sync progress view, and a menu
 * action pushes logbook data.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.BroadcastReceivers;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Listeners;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.NZ;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Messages;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;
using MelreNex.Droid.NZ.ViewControllers;
using static MelreNex.Droid.NZ.Fragments.LogbookMainScreenFragment;
using Driver.Core;
using Android.Support.V4.App;
using System;

namespace MelreNex.Droid.NZ.Fragments
{
    public class InspectionScreenFragment : TrackedFragment
	{
		#region Properties
		private View _rootView;

		private AutoCompleteTextView _vehicleAutoComplete;
		private TextView _passedTextView;
		private TextView _failedTextView;
		private TextView _naTextView;
		private Button _overallStatusButton;

		/// <summary>
		/// Registered for two local broadcast actions in OnCreateView and unregistered in
		/// OnDestroyView, which also sets it to null so OnDestroy skips a second unregister.
		/// </summary>
		private SyncProgressReceiver _progressBarAnimator;

		private IAppCenterUtils _appCenterUtils;

		private MainActivity mainActivity { get { return (MainActivity)Activity; } }

		/// <summary>
		/// Kept for the fragment's lifetime because MvvmCross messenger subscriptions are weak by
		/// default; the token keeps the driver-update handler alive until OnDestroy disposes it.
		/// </summary>
		private MvxSubscriptionToken _currentDriverUpdatedMessageToken;
		private IDriverManager _driverManager;

		/// <summary>
		/// Last inspection shown on screen. It is null when none is stored, and then
		/// UpdateDriverDetails does nothing.
		/// </summary>
		private InspectionDetails _inspection;

		/// <summary>
		/// Resolved in OnCreateView, which runs before OnResume uses it; OnDestroy checks it for
		/// null in case no view was ever created.
		/// </summary>
		private ILogger _logger;
		#endregion

		public override void OnResume()
		{
			base.OnResume ();
			_logger.LogMessage ("Resuming Inspection Main Screen - OnResume.", LogLevel.Info, "GARROTODriver.InspectionScreenFragment");
			// Init here and Destroy in OnPause keep the logbook sync receiver bound only between
			// resume and pause.
			LogbookSyncBroadcastReceiver.Init(Activity);
			mainActivity.SlidingMenuFragment.ReloadMenu ();
		}

		public override void OnPause()
		{
			base.OnPause ();
			LogbookSyncBroadcastReceiver.Destroy(Activity);
		}

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.FragmentLogbookMenu, menu);
        }

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.MainLogbookScreenMenu.push:
					// The push task receives the menu item itself. Returning true marks the
					// selection as handled, so it does not reach base.
					new LogbookSyncPushTask(item).Execute();
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_logger = Mvx.Resolve<ILogger>();
			Activity.SetTheme(Resource.Style.NoActionBar);
			
			base.OnCreateView(inflater, container, savedInstanceState);
            HasOptionsMenu = true;
            _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();

			_rootView = inflater.Inflate(Resource.Layout.screen_inspection_main, container, false);
			var vehicleManager = Mvx.Resolve<IVehicleManager>();
			// The current vehicle is reset before loading. The registration prefilled below is
			// whatever CurrentVehicle holds after these calls, or an empty string if it is null.
			vehicleManager.ResetCurrentVehicle();
			vehicleManager.GetAllLocalVehicles();

			IList<string> vehicles = vehicleManager.GetRegoForAllVehicles();

			_vehicleAutoComplete = _rootView.FindViewById<AutoCompleteTextView>(Resource.InspectionMainScreen.vehicleRegAutoCompleteTextView);
			_vehicleAutoComplete.SetOnEditorActionListener(new HideKeyboardOnDoneActionListener(Activity, _vehicleAutoComplete));
			_vehicleAutoComplete.ItemClick += (sender, e) =>
			{
				InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
				imm.HideSoftInputFromWindow(_vehicleAutoComplete.WindowToken, 0);
			};
			_vehicleAutoComplete.Adapter = new ArrayAdapter<string>(Activity, Resource.Layout.view_autocomplete_textview, vehicles);
			_vehicleAutoComplete.Text = vehicleManager.CurrentVehicle != null ? vehicleManager.CurrentVehicle.Registration : "";

			var btnStartNew = _rootView.FindViewById<Button>(Resource.InspectionMainScreen.btnStartNew);
			btnStartNew.Click += delegate 
			{
				// Only an empty field is rejected; any other text, even text not among the
				// suggestions, is passed on as the registration.
				if (string.IsNullOrEmpty(_vehicleAutoComplete.Text))
				{
					var error = Resources.GetDrawable(Resource.Drawable.ic_warning);
					// The icon bounds run from the 3 dip value to the 34 dip value on both axes,
					// so its drawn width and height equal their difference; both values pass
					// through Convert.ToInt16 before SetBounds.
					var offset = Convert.ToInt16(ViewHelper.GetDIPValue(Activity, 3));
					var size = Convert.ToInt16(ViewHelper.GetDIPValue(Activity, 34));
					error.SetBounds(offset, offset, size, size);
					_vehicleAutoComplete.SetError(GetString(Resource.String.global_error_cannot_be_empty), error);
				}
				else
				{
					_vehicleAutoComplete.SetError(null, null);

                    // Only the new-inspection path resets this static field before launching; the
                    // previous-inspections path leaves it as it is.
                    InspectionChecklistScreenActivity.existingViewState = null;

					var intent = new Intent(Activity, typeof(InspectionChecklistScreenActivity));
					intent.PutExtra("registration", _vehicleAutoComplete.Text);
					intent.PutExtra("new_inspection", true);
					// Both buttons use this same request code, and OnActivityResult does not look
					// at it, so a return from either button refreshes the summary.
					StartActivityForResult(intent, Convert.ToInt16(RequestCode.INSPECTION_FORM_FILLING));
				}
			};

			var btnPreviousInspections = _rootView.FindViewById<Button>(Resource.InspectionMainScreen.btnPreviousInspections);
			btnPreviousInspections.Click += delegate
			{
                var intent = new Intent(Activity, typeof(InspectionChecklistScreenActivity));
                // There is no empty check here, so an empty registration can be passed with
                // new_inspection set to false.
                intent.PutExtra("registration", _vehicleAutoComplete.Text);
                intent.PutExtra("new_inspection", false);
                StartActivityForResult(intent, Convert.ToInt16(RequestCode.INSPECTION_FORM_FILLING));
			};

			_passedTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.passedTextView);
			_failedTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.failedTextView);
			_naTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.naTextView);
			_overallStatusButton = _rootView.FindViewById<Button>(Resource.InspectionMainScreen.logbookStatusIndicatorButton);

			LoadLastInspectionDetails();

			var searchProgress = _rootView.FindViewById(Resource.DutyStatusScreen.vehiclesSearchingLayout);
			_progressBarAnimator = new SyncProgressReceiver(searchProgress);
			// One receiver is registered for two actions. The single UnregisterReceiver call in
			// OnDestroyView removes it from both filters.
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_progressBarAnimator, new IntentFilter("syncToDepot"));
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_progressBarAnimator, new IntentFilter("syncFinished"));

            return _rootView;
		}

		public override void OnDestroyView()
		{
			// Activity is checked because LocalBroadcastManager needs a context. If it is null
			// here, the receiver stays set and OnDestroy tries again.
			if (_progressBarAnimator != null && Activity != null)
			{
				LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_progressBarAnimator);
				_progressBarAnimator = null;
			}
			base.OnDestroyView();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			_currentDriverUpdatedMessageToken?.Dispose();
			if (_logger != null)
				_logger.LogMessage ("Destroying InspectionScreenFragment - OnDestroy.", LogLevel.Info, "GARROTODriver.LogbookMainScreenFragment");

			if (Activity != null && _progressBarAnimator != null) 
			{
				var syncBroadcastManager = LocalBroadcastManager.GetInstance(Activity);
				if (syncBroadcastManager != null)
					syncBroadcastManager.UnregisterReceiver(_progressBarAnimator);
			}
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			// A result code of 0 is Android's cancelled result. Any other value, including OK
			// (-1), reloads and animates the summary, whatever the request code.
			if (resultCode != 0)
			{
				LoadLastInspectionDetails();

				Animation anim = AnimationUtils.LoadAnimation(Activity, Resource.Animation.inspection_overall_result_scale);
				_overallStatusButton.StartAnimation(anim);
				Animation animFade = AnimationUtils.LoadAnimation(Activity, Resource.Animation.inspection_item_count_alpha);
				_passedTextView.StartAnimation(animFade);
				_failedTextView.StartAnimation(animFade);
				_naTextView.StartAnimation(animFade);
			}
		}

		private void LoadLastInspectionDetails()
		{
			// A failed database upgrade is reported and logged but does not stop the screen; the
			// last inspection is still read afterwards.
			try
			{
				GARROTODriverDatabase.UpgradeDbIfNeeded();
			}
			catch (System.Exception e)
			{
				var dict = new Dictionary<string, string>();
				dict.Add("stacktrace", e.StackTrace);
				_appCenterUtils.Report<System.Exception>($"Error while upgrading data models: {e.Message}", dict, ReportSeverity.Error);
				_logger.LogMessage ($"Error while upgrading data models: {e.Message}", LogLevel.Error, "InspectionScreenFragment");
			}

			var inspection = Mvx.Resolve<ILogbookVehicleInspectionManager>().GetLastInspectionDetails();
			
			// The field is set before the null check, so a missing inspection also clears an
			// earlier one, and UpdateDriverDetails then returns early.
			_inspection = inspection;
			// With no stored inspection, the details layout keeps its inflated visibility and the
			// counts keep their previous text.
			if (inspection == null ) 
				return;

			// show the inspection details
			var detailsLayout = _rootView.FindViewById<LinearLayout>(Resource.InspectionMainScreen.inspectionDetailsLayout);
			detailsLayout.Visibility = ViewStates.Visible;

			var categoryTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.inspectionCategoryTextView);
			var dateTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.inspectionDateTextView);
			var vehicleTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.inspectionVehicleTextView);
			var overallStatusButton = _rootView.FindViewById<Button>(Resource.InspectionMainScreen.logbookStatusIndicatorButton);

			categoryTextView.Text = inspection.Category;
            // ToLocalDateTime returns a nullable value, and GetValueOrDefault turns a null into
            // default(DateTime). The pattern joins the full date format and the time format with "
            // / ".
            dateTextView.Text = Mvx.Resolve<ITimeManager>().ToLocalDateTime(inspection.CreatedTimeStamp).GetValueOrDefault().ToString($"{LocalisedDateFormats.GetDateFullFormat()} / {Main.TIME_FORMAT}");

            // Called after _inspection is assigned above, since it reads the driver id from that
            // field.
            UpdateDriverDetails();

			vehicleTextView.Text = $"Vehicle: {inspection.RegistrationPlate}";

			// Only the exact string PASS shows the passed style; any other value, null included,
			// shows FAIL.
			if (inspection.OverallResult == "PASS")
			{
				overallStatusButton.SetBackgroundResource(Resource.Drawable.radio_button_passed_selected);
				overallStatusButton.Text = GetString(Resource.String.Button_PASS);
			}
			else
			{
				overallStatusButton.SetBackgroundResource(Resource.Drawable.radio_button_failed_selected);
				overallStatusButton.Text = GetString(Resource.String.Button_FAIL);
			}

			// load item counts

			int passedItems = 0;
			int failedItems = 0;
			int naItems = 0;

			var items = Mvx.Resolve<ILogbookVehicleInspectionManager>().GetAllLocalInspectionItems(inspection.Id) as List<InspectionItem>;

			// Results are tallied by exact string: PASS and FAIL count as such, and anything else
			// counts as N/A. For example, PASS, PASS, FAIL and an empty result give 2, 1 and 1.
			foreach (var i in items)
			{
				if (i.InspectionResult == "PASS")
					passedItems++;
				else if (i.InspectionResult == "FAIL")
					failedItems++;
				else
					naItems++;
			}

			_passedTextView.Text = string.Format("{0}", passedItems);
            _failedTextView.Text = string.Format("{0}", failedItems);
            _naTextView.Text = string.Format("{0}", naItems);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_driverManager = Mvx.Resolve<IDriverManager>();
			// SubscribeOnMainThread delivers the message on the UI thread, so the handler can set
			// view text directly.
			_currentDriverUpdatedMessageToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<CurrentDriverUpdatedMessage>((m) =>
			{
				UpdateDriverDetails();
            });
		}

		private void UpdateDriverDetails()
		{
			// The message can arrive before the view exists, after the fragment is detached, or
			// when no inspection is loaded; each case skips the update.
			if (_rootView == null || !IsAdded || _inspection == null)
				return;

			var driverTextView = _rootView.FindViewById<TextView>(Resource.InspectionMainScreen.inspectionDriverTextView);
			// A null DriverId is looked up as 0. If no DriverModel comes back, only the label
			// Driver: is shown.
			var driver = _driverManager.GetDriverByDepotId(_inspection.DriverId.GetValueOrDefault()) as DriverModel;
			driverTextView.Text = driver != null ? string.Format("Driver: {0} {1}", driver.FirstName, driver.LastName) : "Driver:";
		}
	}
}
