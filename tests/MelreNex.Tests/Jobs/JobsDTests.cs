using System;
using System.Threading;
using Android.Content;
using Android.Widget;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.CoreNZ;
using MelreNex.Tests.DriverCore;
using Newtonsoft.Json.Linq;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Jobs
{
    [Collection("DEPOT_SERVER_URL")]
    public class JobsDTests
    {
        [Fact]
        public void PilotFeedbackWithDiagnosticsSendsTheDatabaseToExportdbAndCloses()
        {
            if (Main.Current == null)
                Phone.StartApplication(typeof(Main));
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                depot.Answer = request => Tuple.Create(200, "{}");
                UiThread.Invoke(() => Phone.StartActivity(Phone.App, new Intent(Phone.App, typeof(LogbookPilotFeedbackScreenActivity)), 0));
                UiThread.WaitIdle(15000);
                var screen = Phone.Top;
                Assert.IsType<LogbookPilotFeedbackScreenActivity>(screen);

                UiThread.Invoke(() => screen.FindViewById<CheckBox>(Resource.Id.pilot_fragment_diag_checkbox).Checked = true);
                UiThread.Invoke(() => screen.FindViewById<Button>(Resource.Id.submitPilotFeedbackButton).PerformClick());

                Assert.True(SpinWait.SpinUntil(() => { lock (depot.Requests) return depot.Requests.Contains("POST exportdb"); }, 10000));
                lock (depot.Requests)
                    Assert.Equal("feedback@logbook.example", (string)JObject.Parse(depot.Bodies[depot.Requests.IndexOf("POST exportdb")])["emailTo"]);
                Assert.True(screen.IsFinishing);
                UiThread.Invoke(Phone.FinishAll);
            }
        }
    }
}
