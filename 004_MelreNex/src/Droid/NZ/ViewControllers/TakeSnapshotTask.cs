/*
 * Takes a logbook snapshot for the driver's current period: a snapshot logbook entry, a generated
 * PDF and a persisted snapshot record. OnPreExecute shows a progress dialog. When an association
 * is active, DoInBackground builds the entry and gathers the period's entries or the override
 * list. It then generates the PDF, groups the entries for a bar timeline, persists the record and
 * writes the PDF to a file. OnPostExecute receives the results in a SnapshotAsycnResponseData,
 * starts the events push job and the summary screen, or shows a failure toast, then hides the
 * dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Driver.Core;
using Driver.Core.Location;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.PdfGeneration;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.JobScheduler;
using MelreNex.Droid.NZ.Models;
using Object = Java.Lang.Object;
using Plugin.CurrentActivity;
using Cirrious.CrossCore;
using static MelreNex.Droid.NZ.Controls.PeriodTimelimeBuilder;

namespace MelreNex.Droid.NZ.ViewControllers
{
    /// <summary>
    /// Carries the background step's results to the UI step; when the snapshot fails, only Success
    /// is set.
    /// </summary>
    class SnapshotAsycnResponseData
    {
		public bool Success { get; set; }
		public string GeneratedPdfFile { get; set; }
		public string SnapshotIdentifier { get; set; }
		public long SnapshotTimeTicks { get; set; }
		public long PeriodStartTicks { get; set; }
		public int TotalWorkedinSeconds { get; set; }
		public int TotalViolations { get; set; }
		public string LogbookEntryId{ get; set; }
    }


    public class TakeSnapshotTask : AsyncTask
    {
        readonly Activity context;
        readonly string requestedBy;
        readonly LogbookDriverState driverState;
        readonly DeviceLocation location;
        private readonly byte[] _signature;
        private readonly List<LogbookEntry> _overrideEntries;
        /// <summary>
        /// Starts true and is cleared when override entries are supplied, which suppresses the
        /// summary screen.
        /// </summary>
        private bool _shouldShowSummary;
        private DateTime? _certifyDateTime;

        private IProgressDialogManager _progressDialogManager;
        private readonly ICommonFunctions _commonFunctions;
        private ILogbookEntryManager _logbookEntryManager;
        private readonly ITimeManager _timeManager;
        private readonly IAppCenterUtils _appCenterUtils;

        /// <summary>
        /// Used when there is no certify time, signature or override list; the activity comes from
        /// the current-activity plugin instead of being passed in.
        /// </summary>
        public TakeSnapshotTask(LogbookDriverState logbookDriverState, DeviceLocation currentLocation, string requestedBy)
        {

            context = CrossCurrentActivity.Current.Activity;
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
            driverState = logbookDriverState;
            location = currentLocation;
            this.requestedBy = requestedBy;
            _shouldShowSummary = true;
            _certifyDateTime = null;
            _signature = null;
            _overrideEntries = null;
            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            _timeManager = Mvx.Resolve<ITimeManager>();
            _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
        }

        /// <summary>
        /// Variant bound to a given MainActivity that can carry a certify time and a list of
        /// entries to use instead of the period's stored ones.
        /// </summary>
        public TakeSnapshotTask(MainActivity context, LogbookDriverState logbookDriverState, DeviceLocation currentLocation, string requestedBy, byte[] signature, List<LogbookEntry> overrideEntries, DateTime? certifyDateTime)
        {

            this.context = context;
            _progressDialogManager = Mvx.Resolve<IProgressDialogManager>();
            driverState = logbookDriverState;
            location = currentLocation;
            this.requestedBy = requestedBy;
            _signature = signature;
            _overrideEntries = overrideEntries;
            _shouldShowSummary = true;
            _certifyDateTime = certifyDateTime;

            _commonFunctions = Mvx.Resolve<ICommonFunctions>();
            _logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
            _timeManager = Mvx.Resolve<ITimeManager>();
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _progressDialogManager.ShowProgressDialog(context.GetString(MelreNex.Droid.NZ.Resource.String.Taking_Snapshot));

        }
        protected override Object DoInBackground(params Object[] @params)
        {
            try
            {

				// Without an active association nothing is created, and the failure result leads
				// to the toast.
				if (Mvx.Resolve<IAssociationManager>().GetActiveAssociation() != null)
				{
					Guid snapshotGuid = Guid.NewGuid();
					// The identifier derived from the new Guid goes into the attributes along with
					// the driver id, and the Guid string itself is also passed to
					// CreateLogbookSnapshotEntry.
					string snapshotIdentifier = _commonFunctions.GetSnapshotIdentifier(snapshotGuid);

					// Attributes start from an empty string, and each SetAttributeValue call
					// returns the updated string that the next call builds on.
					string customAttributes = _commonFunctions.SetAttributeValue(string.Empty, "SNAPSHOT_ID", snapshotIdentifier);
					customAttributes = _commonFunctions.SetAttributeValue(customAttributes, "DRIVER_ID", Main.Current.DriverState.CurrentPeriod.Driver.ToString());

					DateTime? entryTime = null;

					// For example, a certify value of 00:00 gives an entry time of 23:59:59 on
					// that same day. Without a certify time, entryTime stays null and no
					// SNAPSHOT_TYPE is set.
					if (_certifyDateTime != null)
					{
						//add time to differentiate between the same day but 24 hours after
						entryTime = ((DateTime)_certifyDateTime).AddHours(24).AddSeconds(-1);

					    customAttributes = _commonFunctions.SetAttributeValue(customAttributes, "SNAPSHOT_TYPE", "Certified");
					}

					//create the logbook entry
					LogbookEntry logbookEntry = _logbookEntryManager.CreateLogbookSnapshotEntry(snapshotGuid.ToString(), location, customAttributes, Main.Current.DriverState.CurrentPeriod, entryTime);

					List<LogbookEntryWrapper> logbookEntryList = new List<LogbookEntryWrapper>();

					// By default the list holds the period's stored entries plus the new snapshot
					// entry, converted at the current time. Override entries are used as given,
					// without the snapshot entry, and they suppress the summary screen.
					if (_overrideEntries == null)
					{
						logbookEntryList = LogbookEntryConverter.Convert(_logbookEntryManager.GetLogbookEntriesByPeriod(driverState.CurrentPeriod));
						logbookEntryList.Add(LogbookEntryConverter.Convert(logbookEntry, Mvx.Resolve<ITimeManager>().CurrentDateTime));
					}
					else
					{
						logbookEntryList = LogbookEntryConverter.Convert(_overrideEntries);
						_shouldShowSummary = false;
					}

					DateTime currentTime = _timeManager.CurrentDateTimeLocal;

					DateTime startOfPeriod = _timeManager.ToLocalDateTime(Mvx.Resolve<ILogbookManager>().GetDateTimeOfFirstWorkInLogbookPeriod(driverState.CurrentPeriod));
					// Both the period's first-work time and the current local time are cut back to
					// midnight, and these day boundaries are passed to the timeline grouping.
					startOfPeriod = new DateTime(startOfPeriod.Year, startOfPeriod.Month, startOfPeriod.Day, 0, 0,0);

					var currentDateTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 0, 0, 0);

					DateTime pdfTime = _timeManager.CurrentDateTime;

					LogbookSnapshotModel snapshot = Mvx.Resolve<IPdfGenerator>().Generate(snapshotIdentifier, LogbookSnapshotType.Normal, requestedBy, driverState.CurrentPeriod, logbookEntryList, pdfTime);

					// The grouping maps each key to a ruler and its entries. Only the entries are
					// gathered below, flattened across all keys, to be persisted with the
					// snapshot.
					Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> data = GroupDataInTimelineRuler(context, false, startOfPeriod, currentDateTime, logbookEntryList, 90, 0, 100, true, TimelineStyle.BAR);

					List<LogbookEntryWrapper> timelineEntries = new List<LogbookEntryWrapper>();

					foreach (string key in data.Keys)
					{

						timelineEntries.AddRange(data[key].Value);

					}

					// The record is saved first, then the entry is added to the shared period
					// entry list so code reading the driver state sees the new snapshot entry.
					Mvx.Resolve<ILogbookSnapshotManager>().PersistSnapshotRecord(snapshot, logbookEntry, timelineEntries);
					Main.Current.DriverState.PeriodEntryList.Add(logbookEntry);

					// The PDF bytes are written to a file named snapshot.pdf, and its absolute
					// path is sent on to the summary screen.
					var fileUri = ViewHelper.CreateFileFromBytes(snapshot.PdfContent, "snapshot.pdf");

                    // Times cross the thread boundary as ticks; a missing snapshot time or period
                    // start becomes 0 through GetValueOrDefault.
                    var response = new SnapshotAsycnResponseData
                    {
                        Success = true,
                        LogbookEntryId = logbookEntry.Id,
                        SnapshotIdentifier = snapshot.SnapshotIdentifier,
                        SnapshotTimeTicks = snapshot.SnapshotTime.GetValueOrDefault().Ticks,
                        PeriodStartTicks = snapshot.StartOfPeriod.GetValueOrDefault().Ticks,
                        TotalWorkedinSeconds = snapshot.TotalMinutesWorked,
                        TotalViolations = snapshot.TotalNumberViolations,
                        GeneratedPdfFile = fileUri.AbsolutePath
                    };

					return new AsyncTaskResponse<SnapshotAsycnResponseData>(response);
				}
				else
				{
					Mvx.Resolve<ILogger>().LogMessage("Failed to create the snapshot record as the device is currently not authorised for the current organisation.", LogLevel.ERROR, "TakeSnapshotTask");

					return new AsyncTaskResponse<SnapshotAsycnResponseData>(new SnapshotAsycnResponseData { Success = false });
				}

			}
            catch (Exception ex)
            {
                // Any exception is reported as a warning wrapping its message, its stack trace is
                // logged, and a failure result is returned so the UI step shows the toast.
                Dictionary<string, string> errorInfo = new Dictionary<string, string>
                {
                    { "stacktrace", ex.StackTrace }
                };

                Mvx.Resolve<IAppCenterUtils>().Report(new Exception("Error while Taking a snapshot: " + ex.Message), errorInfo, ReportSeverity.Warning);
                Mvx.Resolve<ILogger>().LogMessage(ex.StackTrace, LogLevel.ERROR, "TakeSnapshotTask");
                return new AsyncTaskResponse<SnapshotAsycnResponseData>(new SnapshotAsycnResponseData { Success = false });
            }
        }

        protected override void OnPostExecute(Object result)
        {
            var responseData = (AsyncTaskResponse<SnapshotAsycnResponseData>)result;
            Intent intent = null;

            // On success the events push job is started whether or not the summary screen is
            // shown.
            if (responseData.Data.Success)
            {
                EventsPushJobSchduler.RunJob(context);

                if (_shouldShowSummary)
                {
                    intent = new Intent(context, typeof(LogbookSnapshotSummaryScreenActivity));

                    intent.PutExtra("logbook_entry_id", responseData.Data.LogbookEntryId);
                    intent.PutExtra("snapshot_id", responseData.Data.SnapshotIdentifier);
                    intent.PutExtra("timestamp_ticks", responseData.Data.SnapshotTimeTicks);
                    intent.PutExtra("work_period_start_ticks", responseData.Data.PeriodStartTicks);
                    intent.PutExtra("work_duration", responseData.Data.TotalWorkedinSeconds);
                    intent.PutExtra("violations", responseData.Data.TotalViolations);

                    intent.PutExtra("generatedPdfFilename", responseData.Data.GeneratedPdfFile);

                    context.StartActivityForResult(intent, Convert.ToInt16(RequestCode.LogbookSnapshotSummaryScreenActivity));
                }
            }
            else
            {
                Toast.MakeText(context, context.GetString(MelreNex.Droid.NZ.Resource.String.snapshot_failed_msg), ToastLength.Long).Show();
            }
            // The dialog is hidden on both paths, after the summary screen or the toast has been
            // started.
            _progressDialogManager.HideProgressDialog();
        }


    }
}
