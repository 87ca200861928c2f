/*
 * Builds a logbook snapshot for one period. Generate groups the entries into timeline rulers
 * between two local midnights, flattens the grouped entries back into one list and passes both to
 * CreateLogbookSnapshotModel. That method fills the driver, organisation and period fields and
 * computes worked minutes and the violation count. It then gets the PDF bytes from CreatePdf,
 * which wraps the model and grouped data in a PdfGenerationContext, adds the certified logo when
 * it can load it and saves the built document to an array. If no PDF comes back, the failure is
 * reported and the model is still returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.PdfGeneration;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Controls.PdfBuilder;
using MelreNex.Droid.NZ.Controls.PdfBuilder.XFinium;
using Xfinium.Pdf;

namespace MelreNex.Droid.NZ.PdfGeneration
{
    /// <summary>
    /// PdfGenerator
    /// </summary>
    public class PdfGenerator : IPdfGenerator
    {
        public LogbookSnapshotModel Generate(string snapshotIdentifier, LogbookSnapshotType snapshotType, string requestedBy, LogbookPeriod period, List<LogbookEntryWrapper> entriesAndViolations,DateTime snapshotTime)
        {
	        var associationManager = Mvx.Resolve<IAssociationManager>();
	        var deviceActivationModel = associationManager.GetActiveAssociation();
	        var timeManager = Mvx.Resolve<ITimeManager>();
	        var logbookManager = Mvx.Resolve<ILogbookManager>();
            var periodFirstDateTime = logbookManager.GetDateTimeOfFirstWorkInLogbookPeriod(period);

            // Both bounds are moved to local time and cut to midnight, so the timeline spans whole
            // days; a snapshot at 14:35 local time becomes 00:00 of that day. The new DateTime
            // values have Kind Unspecified.
            var periodFirstDate = timeManager.ToLocalDateTime(periodFirstDateTime);
            periodFirstDate = new DateTime(periodFirstDate.Year, periodFirstDate.Month, periodFirstDate.Day, 0, 0, 0);

            var snapshotDate = timeManager.ToLocalDateTime(snapshotTime);
            var snapshotDateOfMonth = new DateTime(snapshotDate.Year, snapshotDate.Month, snapshotDate.Day, 0, 0, 0);

            // The boolean is true only for Day snapshots. The result maps each key to a ruler
            // paired with the entries placed on it.
            var data = PeriodTimelimeBuilder.GroupDataInTimelineRuler(Application.Context, snapshotType == LogbookSnapshotType.Day, periodFirstDate, snapshotDateOfMonth, entriesAndViolations, 90f, 0, 100, true, PeriodTimelimeBuilder.TimelineStyle.BAR);


            List<LogbookEntryWrapper> entriesWithNotes = new List<LogbookEntryWrapper>();
            // Entries are appended in key enumeration order, and each group's Value list is added
            // whole, so this list holds every entry the grouping kept.
            foreach (var key in data.Keys)
                entriesWithNotes.AddRange(data[key].Value);

			var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            // No signature is supplied here, so SignatureContent stays null.
            var snapshotModel = CreateLogbookSnapshotModel(deviceActivationModel, driver, period, data, entriesWithNotes, snapshotIdentifier, snapshotType, requestedBy, snapshotTime, null);

            return snapshotModel;
        }

        private LogbookSnapshotModel CreateLogbookSnapshotModel(DeviceActivationModel activationModel, DriverModel driver, LogbookPeriod period, Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> renderedData, List<LogbookEntryWrapper> entriesWithNotes,
            string snapshotIdentifier, LogbookSnapshotType type, string requestedBy, DateTime snapshotTime, byte[] signature = null)
        {
			var _appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
			// ToList makes a new list with the same entries, and the conversion below reads this
			// list rather than the caller's.
			var modifiedEntriesWithNotes = entriesWithNotes.ToList();
            // StartOfPeriod takes the raw value from the logbook manager, not the local midnight
            // used to lay out the timeline. SnapshotTime and CreatedTimeStamp both get
            // snapshotTime.
            var snapshotModel = new LogbookSnapshotModel
			{
                SnapshotIdentifier = snapshotIdentifier,
                SnapshotType = type,
                DriverId = driver.DepotId,
                DriverFirstName = driver.FirstName,
                DriverLastName = driver.LastName,
                DriverLicenseNumber = driver.LicenseNo, 
                StartOfPeriod = Mvx.Resolve<ILogbookManager>().GetDateTimeOfFirstWorkInLogbookPeriod(period),
                SignatureContent = signature, 
                RequestedBy = requestedBy, 
                SnapshotTime = snapshotTime, 
                CreatedTimeStamp = snapshotTime,

                OrgCommonId = activationModel.OrganisationId,
                OrgName = activationModel.OrganisationName,
                OrgAddress = activationModel.OrganisationAddress,
                Country = _appConfigurationManager.CountryCode.AsString(),

                PeriodGID = period.Id,
			};
            
            var logbookEntriesWithoutNotesAndViolations = LogbookEntryConverter.ConvertBack(modifiedEntriesWithNotes, Mvx.Resolve<ITimeManager>());

            // The totals are set before CreatePdf, so the model handed to the PDF context already
            // carries them.
            snapshotModel.TotalMinutesWorked = Convert.ToInt32(Mvx.Resolve<ILogbookManager>().CalculateWorkHours(logbookEntriesWithoutNotesAndViolations));
            snapshotModel.TotalNumberViolations = Mvx.Resolve<ILogbookViolationNzManager>().CountLogbookViolations(logbookEntriesWithoutNotesAndViolations);
            snapshotModel.PdfContent = CreatePdf(snapshotModel, renderedData);

            // A null PdfContent is reported but not thrown, so the caller still gets the model,
            // without PDF bytes.
            if (snapshotModel.PdfContent == null)
            {
                SendSnapshotCreateError(snapshotModel);	
            }

			return snapshotModel;
		}

		private byte[] CreatePdf(LogbookSnapshotModel snapshot, Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> data)
		{
			var organisationRegisteredNumber = string.Empty;
			// The registration number stays empty when no app settings exist.
			var appSettings = new AppSettingsManager().GetAppSettings();
			if (appSettings != null)
				organisationRegisteredNumber = appSettings.LogbookRegistrationNumber;

			var timeZoneInfo = Mvx.Resolve<ITimeManager>().CurrentTimeZoneInfo;
			// The locale comes from the system resources' configuration.
			var currentLocale = Resources.System.Configuration.Locale;

			var context = new PdfGenerationContext(snapshot, data, organisationRegisteredNumber, timeZoneInfo, currentLocale);

			// Without an application context the logo is skipped and CertifiedIcon is left unset.
			// The raw resource stream is disposed once it has been decoded.
			if (Android.App.Application.Context != null)
			{
				using (var bitmapStream = Android.App.Application.Context.Resources.OpenRawResource(Resource.Drawable.certified_logo_blue))
				{
					if (bitmapStream != null)
						context.CertifiedIcon = BitmapFactory.DecodeStream(bitmapStream);
				}
			}

			var pdfDoc = SnapshotPdfDocumentBuilder.BuildSnapshotPdfDocument<PdfOutputInfo, XFiniumPdfDocumentFactory>(context);
			if (pdfDoc == null)
				return null;

			using (var outputStream = new MemoryStream())
			{
				// The document is written into memory, and ToArray returns a copy of the bytes
				// before the stream is disposed.
				pdfDoc.Document.Save(outputStream);

				outputStream.Flush();

				return outputStream.ToArray(); // byte[]
			}
		}

		private void SendSnapshotCreateError(LogbookSnapshotModel snapshot)
		{
			// The null-conditional calls leave a value null when StartOfPeriod or DriverId is
			// absent. The "O" format writes the start time in round-trip ISO 8601 form.
			var properties = new Dictionary<string, string>
			{
				{ "PeriodGID", snapshot.PeriodGID },
				{ "PeriodStartOfPeriod", snapshot.StartOfPeriod?.ToString("O") },
				{ "DriverId", snapshot.DriverId?.ToString() },
				{ "Organisation", snapshot.OrgName }
			};

			Mvx.Resolve<IAppCenterUtils>().Report<Exception>("Snapshot failed to create", properties, ReportSeverity.Error);
		}
	}
}
