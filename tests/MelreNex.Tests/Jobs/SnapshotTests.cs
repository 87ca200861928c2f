/*
 * Starts work two hours back through StartWorkScreenTests.StartWorkAt and takes a logbook snapshot
 * for a typed requester. It then checks what ILogbookSnapshotManager stored: the requester, three
 * activities, one note and the PDF bytes.
 */
using System;
using System.IO;
using System.Linq;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    [Collection("DEPOT_SERVER_URL")]
    public class SnapshotTests : IDisposable
    {
        readonly StartTests app = new StartTests();

        public void Dispose() => app.Dispose();

        [Fact]
        public void ASnapshotOfTheWorkPeriodIsStoredWithItsActivitiesAndOpensItsSummary()
        {
            StartWorkScreenTests.StartWorkAt(Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal.AddHours(-2));

            Tap(Resource.Id.logbook_snapshot_linear_layout);
            WaitFor(() => Phone.Top is LogbookSnapshotScreenActivity);
            Ui(() => Phone.Top.FindViewById<EditText>(Resource.Id.snapshotRequestedByEditText).Text = "Officer Smith");
            Tap(Resource.Id.LogbookSubmitButton);
            // The summary need not be the top screen, so the whole activity stack is searched.
            WaitFor(() => Phone.Activities.Any(a => a is LogbookSnapshotSummaryScreenActivity));

            var summary = Phone.Activities.OfType<LogbookSnapshotSummaryScreenActivity>().Single();
            // The snapshot is looked up by the identifier the summary screen displays.
            var snapshot = Mvx.Resolve<ILogbookSnapshotManager>().GetLogbookSnapshotEntryByIdentifier(summary.FindViewById<TextView>(Resource.Id.new_snapshot_id).Text);
            Assert.Equal("Officer Smith", snapshot.RequestedBy);
            var activities = Mvx.Resolve<ILogbookSnapshotManager>().GetAllLogbookSnapshotActivitiesBySnapshotId(snapshot.ID);
            // The event types are sorted so the order in which the activities were stored does not
            // matter.
            Assert.Equal(new[] { "Snapshot", "StartWork", "StartWorkDay" }, activities.Select(a => a.EventType).OrderBy(t => t));
            // The range 119 to 121 allows a minute either side of the two hours given to
            // StartWorkAt.
            Assert.InRange(activities.Single(a => a.EventType == "StartWork").DurationMinutes, 119, 121);
            Assert.Single(Mvx.Resolve<ILogbookSnapshotManager>().GetAllLogbookSnapshotNotesByActivityId(activities.Single(a => a.EventType == "StartWorkDay").ID));
            // The stored PDF must match, byte for byte, the file whose path the summary screen
            // received in its intent extra.
            Assert.Equal(snapshot.PdfContent, File.ReadAllBytes(summary.Intent.GetStringExtra(LogbookSnapshotSummaryScreenActivity.INTENT_PARAM_GENERATED_PDF)));
        }
    }
}
