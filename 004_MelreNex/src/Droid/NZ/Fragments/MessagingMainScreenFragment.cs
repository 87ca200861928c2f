/*
 * Shows the driver's message threads in a pull-to-refresh list. The list is kept current by
 * sync-service list-change events, a local broadcast drives the sync bar animation, and
 * connectivity events toggle an offline label. Listeners are added in OnCreateView and OnAttach
 * and removed in OnDestroy and OnDetach. While pending messages exist, a one-minute timer hands
 * messages pending 15 minutes or more to UpdateUndeliveredMessageRetries, which raises their
 * retries to the maximum, refreshes the list, stops the timer once nothing is pending and speaks a
 * notice. The speech engine exists only between OnResume and OnPause.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Speech.Tts;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Adapters;
using MelreNex.Droid.NZ.BroadcastReceivers;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.ViewControllers;
using ILogger = Driver.Core.ILogger;
using MelreNex.Droid.NZ.Services;

namespace MelreNex.Droid.NZ.Fragments
{
	public class MessagingMainScreenFragment : TrackedFragment, TextToSpeech.IOnInitListener
	{
		public const double MAX_PENDING_DURATION_SECONDS = 900;// sends after 15 mins max
		public const int CHECK_PENDING_INTERVAL_MILLIS = 60 * 1000;// check every minute
		private SwipeRefreshLayout _refresher;
		private ListView           _messagesList;
		private MessageThreadListAdapter messagesListAdapter;
		private TextView noMessagesText;
		private MessagingSyncProgressReceiver progressBarAnimator;
		/// <summary>
		/// Set by a pull to refresh and cleared by PullRefreshFinished or OnResume; while it is
		/// set, further pulls are ignored.
		/// </summary>
		private bool refreshInProgress;
		private View rootView;
		/// <summary>
		/// Null whenever no pending-message check is running, which is how
		/// checkForUndeliveredMessages avoids starting a second timer.
		/// </summary>
		private Timer checkPendingTimer = null;

		/*Text to voice*/
		TextToVoice ttv;
		/// <summary>
		/// True only after OnInit reports success for the current ttv, and reset in OnPause when
		/// ttv is closed, so sayThis stays silent until the engine is recreated and ready.
		/// </summary>
		Boolean     speechEngineReady = false;

		private ICommonFunctions _commonFunctions;
		private ITimeManager     _timeManager;
		private IAssociationManager _associationManager;
		private ILogger _logger;
		private IDeviceModel _deviceModel;


		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);
			inflater.Inflate (Resource.Menu.messaging_menu, menu);		// This is where the menu gets inflate when we create the fragment
		}
			
		public override bool OnOptionsItemSelected (IMenuItem item) 
		{
			// The new-message icon opens the compose screen and consumes the event; other items
			// fall through to the base handling.
			if (item.ItemId == Resource.Id.newMessageIcon) {
				Activity.StartActivity (typeof(NewMessageScreenActivity));
				return true;
			}

			return base.OnOptionsItemSelected (item);
		}
			
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			_associationManager = Mvx.Resolve<IAssociationManager> ();
			_logger = Mvx.Resolve<ILogger>();
			_deviceModel = Mvx.Resolve<IDeviceModel>();
			_commonFunctions = Mvx.Resolve<ICommonFunctions> ();
			_timeManager     = Mvx.Resolve<ITimeManager>();

			// Needed so the framework calls OnCreateOptionsMenu and adds the messaging menu.
			HasOptionsMenu = true;
			_logger.LogMessage("Starting GARROTO Message Thread Screen - OnCreate.", LogLevel.Info, "GARROTODriver.MessageThreadScreen");

			rootView = inflater.Inflate(Resource.Layout.messagethreadslist, container, false) as View;

			_refresher = rootView.FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
			_refresher.Refresh += PullRefreshActivated;

			_messagesList = rootView.FindViewById(Resource.Id.mtMessagesList) as ListView;

			messagesListAdapter = new MessageThreadListAdapter(Activity);
			_messagesList.Adapter = messagesListAdapter;

			noMessagesText = rootView.FindViewById<TextView> (Resource.Id.mtnoMessages);


			// Sync progress bar behaviors with regards to syncing process
			View syncProgressBar = rootView.FindViewById (Resource.Id.syncProgressBar);

			// One receiver is registered for both the in-progress and done actions; the single
			// unregister in OnDestroy removes both registrations.
			this.progressBarAnimator = new MessagingSyncProgressReceiver (syncProgressBar);
			LocalBroadcastManager.GetInstance (Activity).RegisterReceiver (this.progressBarAnimator, new IntentFilter ("MessagingSyncInProgress"));
			LocalBroadcastManager.GetInstance (Activity).RegisterReceiver (this.progressBarAnimator, new IntentFilter ("MessagingSyncDone"));

			// Static event, unsubscribed in OnDestroy so a destroyed fragment stops receiving list
			// updates.
			MessagingSyncService.OnMessageListChanged += OnMessageListChanged;

			toggleOfflineIndicator ();

			return this.rootView;
		}

		/// <summary>
		/// The vehicle-messaging title needs both modules; either one alone gives the structured
		/// title.
		/// </summary>
		private Boolean IsVehicleMessagingEnabled()
		{
			Boolean msgIsAvailable                     = _associationManager.AvailableModules.Contains(ApplicationModule.Messaging);
			Boolean vehicleToDestinationMsgIsAvailable = _associationManager.AvailableModules.Contains(ApplicationModule.VehicleMessaging);

			return msgIsAvailable && vehicleToDestinationMsgIsAvailable;
		}
	
		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// Subscribed on each attach and removed in OnDetach, so the static event keeps no
			// reference to a detached fragment.
			ConnectivityBroadcastReceiver.OnConnectivityChanged += OnDeviceConnectivityChanged;
		}

		public override void OnDetach()
		{
			base.OnDetach();

			ConnectivityBroadcastReceiver.OnConnectivityChanged -= OnDeviceConnectivityChanged;
		}

		private void PullRefreshActivated (object sender, EventArgs args) {
			if (refreshInProgress) {
				return;
			}
			refreshInProgress = true;
			// The fetch is posted 500 ms later on the fragment's view; with no view no fetch runs
			// and the flag stays set until OnResume clears it.
			if (this.View != null) {
				View rootView = this.View;
				rootView.PostDelayed (delegate {
					new GetMessagesTask (this).Execute ();
				}, 500);
			}
		}

		/// <summary>
		/// Clears the guard and stops the spinner so another pull can start.
		/// </summary>
		public void PullRefreshFinished() {
			refreshInProgress = false;
			_refresher.Refreshing = false;
		}
			
		public override void OnResume()
		{
			base.OnResume();

			if (_logger != null) {
				_logger.LogMessage ("Resuming GARROTO Message Thread Screen - OnResume.", LogLevel.Info, "GARROTODriver.MessageThreadScreen");
			}
			// Hides the empty-list text when the adapter already holds threads from an earlier
			// load.
			if (messagesListAdapter != null && messagesListAdapter.Count > 0) {
				if (noMessagesText != null) {
					noMessagesText.Visibility = ViewStates.Gone;
				}
			}
			refreshInProgress = false;
			// Recreated here because OnPause closes and nulls it; this fragment is the listener
			// that receives OnInit.
			if (ttv == null) {
				ttv = new TextToVoice (this.Activity, this);
			}

			// Starts or cancels the pending-message timer to match the current list.
			checkForUndeliveredMessages ();

			String titleText = IsVehicleMessagingEnabled() ? base.Resources.GetString(Resource.String.mtMessages_Title_VehicleMessaging) : base.Resources.GetString(Resource.String.mtMessages_Title_Structured);
			this.Activity.Title = titleText;  //Restore main activity title, in case the Message screen was being launched from a notification
		}

		public override void OnPause()
		{
			base.OnPause ();
			if (ttv != null) {
				ttv.Close ();	
				ttv = null;
				speechEngineReady = false;
			}
		}

		public override void OnStop()
		{
			//Reset main activity title to the app name, to avoid showing the screen title while navigating between fragments
			this.Activity.Title = base.GetString(Resource.String.app_name) + " v" + base.GetString(Resource.String.version_number);    
			base.OnStop();
		}
			
		public override void OnDestroy()
		{
			base.OnDestroy ();

			if (_logger != null) {
				_logger.LogMessage ("Destroying GARROTO Message Thread Screen - OnDestroy.", LogLevel.Info, "GARROTODriver.MessageThreadScreen");
			}

			MessagingSyncService.OnMessageListChanged -= OnMessageListChanged;

			// Guarded because Activity can already be null when the fragment is destroyed.
			if(this.Activity != null && this.progressBarAnimator != null) {

				LocalBroadcastManager.GetInstance (this.Activity)?.UnregisterReceiver (this.progressBarAnimator);
			}

			// Stops the pending check so its callback no longer runs after destruction.
			cancelCheckPendingTimer ();
		}

		protected void OnMessageListChanged(object sender, OnMessageListChangedEventArgs e) {
		    this._logger.LogMessage("Received a request to update Message List View.", LogLevel.Info, "GARROTODriver.MessageThreadScreen");

			// The list work touches views, so it is posted to the UI thread; with no Activity the
			// update is skipped.
			this.Activity?.RunOnUiThread(() =>
			{
			   if (Main.Current != null && this._messagesList != null) {
			   	this._logger.LogMessage ("Checking to see if no messages text can be hidden.", LogLevel.Verbose, "GARROTODriver.MessageThreadScreen");

				messagesListAdapter.RefreshData();
				if ((messagesListAdapter != null) && (messagesListAdapter.Count > 0)) {
					if (noMessagesText.Visibility != ViewStates.Gone) {
						this._logger.LogMessage ("Hiding no messages text.", LogLevel.Verbose, "GARROTODriver.MessageThreadScreen");

						noMessagesText.Visibility = ViewStates.Gone;
					}
				} else {
					noMessagesText.Visibility = ViewStates.Visible;
				}

                 if (e.ScrollUp)
                 {
				    this._messagesList.SmoothScrollToPosition(0);
                 }

			   // Re-evaluated after every list change, so the timer starts when a pending message
			   // appears and stops when none remain.
			   checkForUndeliveredMessages();
			   }
			});
		}

		void OnDeviceConnectivityChanged(object sender, EventArgs e)
		{
			toggleOfflineIndicator () ;
		}

		void toggleOfflineIndicator()
		{
			var offlineIndicator = rootView.FindViewById<TextView> (Resource.Id.OfflineIndicator) as TextView;

			/* When demo mode is activated, don't show OFFLINE */
			if (Mvx.Resolve<IAppSettingsManager>().IsDemoModeActive)
			{
				offlineIndicator.Visibility = ViewStates.Gone;
				return;
			}

			// Outside demo mode the label shows only while the device model reports offline.
			offlineIndicator.Visibility = _deviceModel.IsOnline ? ViewStates.Gone : ViewStates.Visible;
		}

        /// <summary>
        /// Called from OnResume and after each list change. An absent or empty list, or no pending
        /// messages, cancels the timer, and a running timer is never replaced.
        /// </summary>
        private void checkForUndeliveredMessages()
		{
            // If no pending messages, then cancel the timer
			if (messagesListAdapter == null || messagesListAdapter.Count == 0 || !hasPendingMessages()) {
				this.cancelCheckPendingTimer();
			}
			else if(checkPendingTimer == null) {
				// If there are pending messages spawn and start this timer
				this.checkPendingTimer = new Timer(o => { 
					DateTime curTime = this._timeManager.CurrentDateTimeLocal;

                    List <MessageModel> pendingMessages = new List<MessageModel>();

					foreach (MessageModel message in messagesListAdapter.GetPendingMessages ())
					{
					    if (_commonFunctions.GetTimeDifferenceInSecondsMinutesPrecision(message.CreatedTimeStamp, curTime) >= MAX_PENDING_DURATION_SECONDS)
						{
                            pendingMessages.Add(message);
						}
					}

				    // The retry task starts only on ticks where at least one message has passed
				    // the limit.
				    if (pendingMessages.Count > 0)
				    {
                        new UpdateUndeliveredMessageRetries(this, pendingMessages, messagesListAdapter).Execute();
				    }

				}, null, 0, CHECK_PENDING_INTERVAL_MILLIS);
			}
		}

		/// <summary>
		/// The null-conditional Dispose lets this run with or without a timer, and the null reset
		/// lets checkForUndeliveredMessages start a fresh one.
		/// </summary>
		public void cancelCheckPendingTimer()
		{
			checkPendingTimer?.Dispose ();
			checkPendingTimer = null;
		}

		/// <summary>
		/// Reads the adapter directly, so messagesListAdapter must be set;
		/// checkForUndeliveredMessages reaches this only after its null and empty checks.
		/// </summary>
		public Boolean hasPendingMessages()
		{
			return messagesListAdapter.GetPendingMessages ().Count > 0;
		}

		/// <summary>
		/// Callback from the text-to-speech engine; any result other than Success leaves speech
		/// off.
		/// </summary>
		public void OnInit(OperationResult status)
		{
			this.speechEngineReady = status.Equals (OperationResult.Success);
		}

		/// <summary>
		/// Hands the sentence to ttv only when the engine reported ready; otherwise the sentence is
		/// dropped.
		/// </summary>
		public void sayThis(String sentence){
			if (speechEngineReady) {
				ttv.SayThisOnceFinished (sentence);
			}
		}
	}
		
	/// <summary>
	/// Raises the retry count of overdue messages to the maximum in the background, then refreshes
	/// the list and announces the change in OnPostExecute.
	/// </summary>
	public class UpdateUndeliveredMessageRetries : AsyncTask {
		MessagingMainScreenFragment _context;
		List<MessageModel> _undeliveredMessages;
		MessageThreadListAdapter _messagesListAdapter;
		/// <summary>
		/// Written in the background step and read in OnPostExecute to decide whether the timer can
		/// stop.
		/// </summary>
		Boolean _morePendingMessages;

		public UpdateUndeliveredMessageRetries (MessagingMainScreenFragment context, List<MessageModel> undeliveredMessages, MessageThreadListAdapter messagesListAdapter) {
			_context = context;
			_undeliveredMessages = undeliveredMessages;
			_messagesListAdapter = messagesListAdapter;
			_morePendingMessages = false;
		}

		protected override void OnPreExecute() {
			base.OnPreExecute();
		}

		protected override Java.Lang.Object DoInBackground (params Java.Lang.Object[] @params) {
		    Mvx.Resolve<IMessageManager>().UpdateMessageRetriesToMaximum(_undeliveredMessages);
			_morePendingMessages = _context.hasPendingMessages();
			return null;
		}

		protected override void OnPostExecute(Java.Lang.Object result) {
			_messagesListAdapter.RefreshData();
			// With no pending messages left the fragment's timer is cancelled; otherwise it keeps
			// checking each minute.
			if (!_morePendingMessages) {
				_context.cancelCheckPendingTimer ();
			}

			// Heard only if the fragment's speech engine is ready at that moment.
			_context.sayThis(_context.GetString(Resource.String.mtNoResponseMessageReceivedAccessibility));
		}
	}
}
