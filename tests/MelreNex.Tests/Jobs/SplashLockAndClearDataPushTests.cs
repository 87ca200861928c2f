/*
 * Checks two app-wide paths by driving the phone through StartTests helpers. Five associations in
 * a row with the codes KAURI-0000 to KAURI-0004 lead to a Locked dialog when the splash screen
 * next starts. An unsubscribe push, once confirmed, sends the app to setup with no active
 * association. Each test gets its own StartTests, which Dispose tears down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.GCM;
using MelreNex.Tests.Droid;
using StandIn;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Jobs
{
    /// <summary>The splash lock and the clear-data push, on the stand-in device against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class SplashLockAndClearDataPushTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so this StartTests never carries over
        /// into the next test.
        /// </summary>
        readonly StartTests start = new StartTests();

        public void Dispose()
        {
            start.Dispose();
        }

        [Fact]
        public void FiveRefusedCodesLockTheAppAtItsNextStart()
        {
            for (int i = 0; i < 5; i++)
            {
                StartTests.Associate("KAURI-000" + i);
                // Every dialog is dismissed before the next attempt, so the later asserts see only
                // what the restart shows.
                StartTests.Ui(() => { foreach (var dialog in Phone.Dialogs) dialog.Dismiss(); });
            }

            // The app is restarted through a main-action intent for the splash activity; the
            // Locked dialog is expected at this start.
            StartTests.Ui(() => Phone.StartActivity(Phone.App, new Intent(Phone.App, typeof(SplashScreenActivity)).SetAction(Intent.ActionMain), -1));

            Assert.IsType<SplashScreenActivity>(Phone.Top);
            Assert.Contains(Phone.VisibleDialogs, d => d.IsShowing && d.Title == "Locked");
        }

        [Fact]
        public void AnUnsubscribePushClearsTheAssociationAndLeadsToSetup()
        {
            StartTests.Associate("KAURI-7731");
            Assert.IsType<MainActivity>(Phone.Top);

            // The interpreter is built by hand from Main.Current and services from the Mvx
            // container, so the payload reaches it directly.
            var interpreter = new GCMClearAppDataInterpreter(Main.Current, Mvx.Resolve<ILogger>(), Mvx.Resolve<IAppCenterTrackUtils>());
            StartTests.Ui(() => interpreter.Interpret(new Dictionary<string, string> { { "unsubscribe", "true" } }));
            Assert.IsType<RemoveAssociationScreenActivity>(Phone.Top);
            // The association is cleared only after the last visible dialog is confirmed with its
            // positive button.
            StartTests.Ui(() => Phone.VisibleDialogs.Last().Press(DialogButtonType.Positive));

            Assert.IsType<SetupScreenActivity>(Phone.Top);
            Assert.Null(Mvx.Resolve<IAssociationManager>().GetActiveAssociation());
        }
    }
}
