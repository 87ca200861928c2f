/*
 * Two tests built on the Depot and App helpers instead of StartTests. One sends pilot feedback
 * with diagnostics and checks the exportdb request the Depot records. The other runs
 * RulesEngineComparisonReporter and checks the comparison row it stores. Both start the Main
 * application only when Main.Current is null, so an application already started in the process is
 * reused.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Models;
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
    /// <summary>
    /// No constructor or Dispose here, so each test sets up and tears down inside its own using
    /// blocks.
    /// </summary>
    [Collection("DEPOT_SERVER_URL")]
    public class PilotFeedbackAndRuleEngineComparisonTests
    {
        [Fact]
        public void PilotFeedbackWithDiagnosticsSendsTheDatabaseToExportdbAndCloses()
        {
            if (Main.Current == null)
                Phone.StartApplication(typeof(Main));
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                // The lookup code is set on the app's configuration before the screen opens.
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                // Every request to this Depot gets status 200 with an empty JSON object.
                depot.Answer = request => Tuple.Create(200, "{}");
                UiThread.Invoke(() => Phone.StartActivity(Phone.App, new Intent(Phone.App, typeof(LogbookPilotFeedbackScreenActivity)), 0));
                // The test waits up to 15000 ms for the UI thread to go idle before reading the
                // top screen.
                UiThread.WaitIdle(15000);
                var screen = Phone.Top;
                Assert.IsType<LogbookPilotFeedbackScreenActivity>(screen);

                UiThread.Invoke(() => screen.FindViewById<CheckBox>(Resource.Id.pilot_fragment_diag_checkbox).Checked = true);
                UiThread.Invoke(() => screen.FindViewById<Button>(Resource.Id.submitPilotFeedbackButton).PerformClick());

                // Depot.Requests is read under its lock while the test polls for up to 10 seconds
                // for the exportdb post.
                Assert.True(SpinWait.SpinUntil(() => { lock (depot.Requests) return depot.Requests.Contains("POST exportdb"); }, 10000));
                lock (depot.Requests)
                    Assert.Equal("feedback@logbook.example", (string)JObject.Parse(depot.Bodies[depot.Requests.IndexOf("POST exportdb")])["emailTo"]);
                Assert.True(screen.IsFinishing);
                // All activities are finished so the next test starts with no screens left over.
                UiThread.Invoke(Phone.FinishAll);
            }
        }

        [Fact]
        public void TheComparisonReporterStoresTheWorkTimeTheScreenShowsWrong()
        {
            if (Main.Current == null)
                Phone.StartApplication(typeof(Main));
            using (var app = new App())
            {
                // These registrations are lazy, so the rules engine and its time source are only
                // built when the reporter first asks for them.
                Mvx.LazyConstructAndRegisterSingleton<IEventService, EventService>();
                Mvx.LazyConstructAndRegisterSingleton<IDateTime>(() => Mvx.Resolve<ITimeManager>());
                Mvx.LazyConstructAndRegisterSingleton<IRulesEngine, RuleEngineService>();
                // This records a change from FinishWork to Work stamped two hours ago, so the
                // driver is working before the report runs.
                app.Get<ILogbookStateManager>().ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, DateTime.UtcNow.AddHours(-2), false);
                // wheel makes a ProgressWheel on Main.Current showing the given text.
                Func<string, ProgressWheel> wheel = text => { var w = new ProgressWheel(Main.Current); w.setMainText(text); return w; };
                var rest = wheel("0:00");
                rest.Visibility = ViewStates.Invisible;

                // The wheels passed in are work 5:00, a hidden rest 0:00 and 0:10, with a new
                // LogbookDriverState and the status "Working".
                new RulesEngineComparisonReporter(app, app.Get<IDriverManager>()).ReportOnRuleEngineComparison(wheel("5:00"), rest, wheel("0:10"), new LogbookDriverState(), "Working");

                var hour = DateTime.UtcNow.Hour;
                // A row is expected within 10 seconds only when the current UTC hour is outside 3
                // to 5. For example, at 04:xx no row is expected, and SpinUntil returning false
                // then passes.
                Assert.Equal(hour < 3 || hour >= 6, SpinWait.SpinUntil(() => GARROTODriverDatabase.GetTotalComparisonRowCount() > 0, 10000));
                if (hour < 3 || hour >= 6)
                    Assert.Equal("Time Worked", GARROTODriverDatabase.GetOldestRuleEngineComparison().TypeOfDifference);
            }
        }
    }
}
