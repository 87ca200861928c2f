/*
 * Starts work through the StartWork helper, then checks the saved record and the screen. The
 * database must hold a START_WORK entry at latitude -36.85, and the start/stop button must then
 * read "Stop work".
 */
using System;
using Android.Widget;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>The logbook jobs of a new driver on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class StartWorkTests : IDisposable
    {
        readonly StartTests app = new StartTests();

        public void Dispose() => app.Dispose();

        [Fact]
        public void StartWorkSavesTheStartOfTheWorkDayWithItsLocation()
        {
            StartWork();

            // The latitude -36.85 matches the position the helpers set before starting work.
            Assert.Contains(GARROTODriverDatabase.GetAllItems<LogbookEntry>(), e => e.EventType == LogbookEventType.START_WORK && e.Latitude == -36.85);
            Assert.Equal("Stop work", Phone.Top.FindViewById<TextView>(Resource.Id.logbookStartStopWorkTextView).Text);
        }
    }
}
