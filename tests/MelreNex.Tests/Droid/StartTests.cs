using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using StandIn;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Droid
{
    /// <summary>The depot stand-in (stubs/DepotServer) on 127.0.0.1 at a free port, with its own state file.</summary>
    sealed class DepotServer : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// GetTempFileName creates the file. It is deleted again before the server starts, so only
        /// its path is passed on, and it is removed on Dispose.
        /// </summary>
        readonly string state = Path.GetTempFileName();

        /// <summary>dataDir, when given, holds the depot.json and places.json it answers from.</summary>
        public DepotServer(string dataDir = null)
        {
            // Binding to port 0 lets the system choose a free port. The probe is stopped so the
            // server can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/DriverNz/";
            // Takes the first DepotServer.dll found anywhere under bin. This throws if the stub
            // has not been built.
            var dll = Directory.GetFiles(Path.Combine(Folder, "bin"), "DepotServer.dll", SearchOption.AllDirectories).First();
            File.Delete(state);
            var start = new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls http://127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true };
            start.Environment["DEPOT_STATE"] = state;
            if (dataDir != null)
                start.Environment["DEPOT_DATA_DIR"] = dataDir;
            process = Process.Start(start);
            // Polls up to 100 times, 100 ms apart (about 10 s), and returns on the first
            // successful connection. If none succeeds, it falls through without an error.
            for (int i = 0; i < 100; i++)
            {
                try { using (var client = new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>stubs/DepotServer of this checkout: the project, its data and its build.</summary>
        internal static string Folder
        {
            get
            {
                var root = AppContext.BaseDirectory;
                // Walks up from the output folder until the folder holding MelreNex.sln is
                // reached.
                while (!File.Exists(Path.Combine(root, "MelreNex.sln")))
                    root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
                return Path.Combine(root, "stubs", "DepotServer");
            }
        }

        public string Url { get; }

        public string StateFile { get { return state; } }

        public void Dispose()
        {
            // Waits for the process to exit after killing it, so it is gone before its state file
            // is deleted.
            process.Kill();
            process.WaitForExit();
            File.Delete(state);
        }
    }

    /// <summary>
    /// The app on the stand-in device, in this process: it starts at its splash screen, is
    /// associated with a depot token and logs a driver in, against the depot stand-in.
    /// </summary>
    [Collection("DEPOT_SERVER_URL")]
    public class StartTests : IDisposable
    {
        static readonly object device = new object();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own depot process,
        /// disposed by Dispose.
        /// </summary>
        readonly DepotServer depot = new DepotServer();

        public StartTests()
        {
            StartPhone(depot);
        }

        /// <summary>The app at its splash screen on a new stand-in device, against this depot (the caller disposes both with Stop).</summary>
        internal static void StartPhone(DepotServer depot)
        {
            // Held until Stop, so a second test blocks here while the device is in use. Monitor is
            // reentrant on the same thread.
            Monitor.Enter(device);
            // The variable has the same name as the xUnit collection, which keeps these test
            // classes from running in parallel with each other.
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", depot.Url);
            DeviceState.DataFolder = Path.Combine(Path.GetTempPath(), "droidstart-" + Guid.NewGuid().ToString("N"));
            // The database lives in the fresh data folder, so each start begins without stored
            // associations or drivers.
            GARROTODriverDatabase.DatabaseLocation = Path.Combine(DeviceState.EnsureDataFolder(), "GARROTODriver.db3");
            AppResources.AppAssembly = typeof(Main).Assembly;
            AppResources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            Mvx.ClearAll();
            Phone.StartApplication(typeof(Main));
            Phone.StartActivity(Phone.App, new Intent(Phone.App, typeof(SplashScreenActivity)).SetAction(Intent.ActionMain), -1);
            UiThread.WaitIdle(15000);
            // Pressing authenticate on the splash screen leads to the association screen that the
            // tests expect on top.
            Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.authenticateButton).PerformClick());
        }

        public void Dispose()
        {
            Stop(depot);
        }

        internal static void Stop(DepotServer depot)
        {
            // All activities are finished on the UI thread before the database location and URL
            // are cleared and the depot is stopped. The lock is released last.
            Ui(() => { foreach (var activity in Phone.Activities) activity.Finish(); });
            GARROTODriverDatabase.DatabaseLocation = null;
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", null);
            depot.Dispose();
            Monitor.Exit(device);
        }

        internal static void Ui(Action action)
        {
            UiThread.Invoke(action);
            UiThread.WaitIdle(15000);
        }

        /// <summary>The association's request runs on a thread of its own: waits for its answer on the screen.</summary>
        internal static void Associate(string token)
        {
            Ui(() =>
            {
                Phone.Top.FindViewById<EditText>(Resource.Id.txt_auth_token).Text = token;
                Phone.Top.FindViewById<CheckBox>(Resource.Id.chk_agree).Checked = true;
                Phone.Top.FindViewById<Button>(Resource.Id.btn_submit).PerformClick();
            });
            // Waits up to 15 s while the association screen is still on top and no dialog other
            // than one titled "Association" is showing. Either leaving the screen or a refusal
            // dialog ends the wait.
            for (int i = 0; i < 150 && Phone.Top is AssociateDeviceScreenActivity && !Phone.Dialogs.Any(d => d.IsShowing && d.Title != "Association"); i++)
                Thread.Sleep(100);
            UiThread.WaitIdle(15000);
        }

        internal static void WaitFor(Func<bool> done)
        {
            // Polls up to 150 times, 100 ms apart, without failing on timeout. The caller's
            // assertions decide the outcome.
            for (int i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
            UiThread.WaitIdle(15000);
        }

        internal static T View<T>(int id) where T : View => Phone.Top.FindViewById<T>(id);

        internal static void Tap(int id) => Ui(() => View<View>(id).PerformClick());

        internal static void Submit<T>()
        {
            // Taps only once the expected screen is on top and its submit button is enabled.
            WaitFor(() => Phone.Top is T && View<Button>(Resource.Id.LogbookSubmitButton).Enabled);
            Tap(Resource.Id.LogbookSubmitButton);
        }

        /// <summary>The associated app logs Aroha in and waits for the logbook.</summary>
        internal static void LogInToTheLogbook()
        {
            Ui(() => ((MainActivity)Phone.Top).LoginDriver());
            // The adapter is set once the driver list has loaded, and Login needs it.
            WaitFor(() => View<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete).Adapter != null);
            Login("4821");
            WaitFor(() => View<LinearLayout>(Resource.Id.logbookStartStopWorkLinearLayout) != null);
        }

        /// <summary>Associates the app, logs Aroha in and starts work at a known place.</summary>
        internal static void StartWork()
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();
            // The position is set before work starts, so the start records this place.
            DeviceState.SetPosition(-36.85, 174.76);
            Tap(Resource.Id.logbookStartStopWorkLinearLayout);
            Submit<LogbookStartWorkScreenActivity>();
            WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.CurrentEntry != null);
        }

        [Fact]
        public void AssociationRefusesAWrongTokenAndAcceptsADepotToken()
        {
            Assert.IsType<AssociateDeviceScreenActivity>(Phone.Top);

            Associate("KAURI-0000");
            Assert.IsType<AssociateDeviceScreenActivity>(Phone.Top);
            Assert.Contains(Phone.Dialogs, d => d.IsShowing);

            // Dismisses the refusal dialog so that it cannot end the next Associate's wait early.
            Ui(() => { foreach (var dialog in Phone.Dialogs) dialog.Dismiss(); });
            Associate("KAURI-7731");
            Assert.IsType<MainActivity>(Phone.Top);
            Assert.Equal("Kauri Freight Ltd", Mvx.Resolve<IAssociationManager>().GetActiveAssociation().OrganisationName);
        }

        internal static void Login(string pin) => Ui(() =>
        {
            var driver = Phone.Top.FindViewById<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete);
            // Selects the list entry whose text is "Aroha Ngata". First throws if the loaded list
            // lacks that name.
            driver.PerformItemClick(Enumerable.Range(0, driver.Adapter.Count).First(i => driver.Adapter.GetItem(i).ToString() == "Aroha Ngata"));
            Phone.Top.FindViewById<EditText>(Resource.Id.pin).Text = pin;
            Phone.Top.FindViewById<Button>(Resource.Id.button_login).PerformClick();
        });

        [Fact]
        public void LoginRefusesAWrongPinAndAcceptsTheDriversPin()
        {
            Associate("KAURI-7731");
            Ui(() => ((MainActivity)Phone.Top).LoginDriver());
            Assert.IsType<LoginScreenActivity>(Phone.Top);
            WaitFor(() => View<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete).Adapter != null);

            Login("1234");
            // A wrong PIN keeps the login screen, shows the error text and sets no current driver.
            Assert.IsType<LoginScreenActivity>(Phone.Top);
            var error = Phone.Top.FindViewById<TextView>(Resource.Id.ElogLoginErrorMessageText);
            Assert.Equal(ViewStates.Visible, error.Visibility);
            Assert.Null(Mvx.Resolve<IDriverManager>().CurrentDriver);

            Login("4821");
            Assert.IsType<MainActivity>(Phone.Top);
            Assert.Equal(1001L, Mvx.Resolve<IDriverManager>().CurrentDriver.DepotId);
        }
    }
}
