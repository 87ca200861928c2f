using System;
using System.Linq;
using System.Threading;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.Droid;
using StandIn;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>The logbook jobs of a new driver on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class JobsATests : IDisposable
    {
        readonly StartTests app = new StartTests();

        public void Dispose() => app.Dispose();

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
            UiThread.WaitIdle(15000);
        }

        [Fact]
        public void StartWorkSavesTheStartOfTheWorkDayWithItsLocation()
        {
            Associate("KAURI-7731");
            Ui(() => ((MainActivity)Phone.Top).LoginDriver());
            WaitFor(() => Phone.Top.FindViewById<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete).Adapter != null);
            Login("4821");
            WaitFor(() => Phone.Top.FindViewById<LinearLayout>(Resource.Id.logbookStartStopWorkLinearLayout) != null);
            DeviceState.SetPosition(-36.85, 174.76);

            Ui(() => Phone.Top.FindViewById<LinearLayout>(Resource.Id.logbookStartStopWorkLinearLayout).PerformClick());
            WaitFor(() => Phone.Top is LogbookStartWorkScreenActivity && Phone.Top.FindViewById<Button>(Resource.Id.LogbookSubmitButton).Enabled);
            Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.LogbookSubmitButton).PerformClick());
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.CurrentEntry != null);

            Assert.Contains(GARROTODriverDatabase.GetAllItems<LogbookEntry>(), e => e.EventType == LogbookEventType.START_WORK && e.Latitude == -36.85);
            Assert.Equal("Stop work", Phone.Top.FindViewById<TextView>(Resource.Id.logbookStartStopWorkTextView).Text);
        }
    }
}
