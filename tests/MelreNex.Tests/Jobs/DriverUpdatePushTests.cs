/*
 * Copies the DepotServer's depot.json and places.json into a fresh temporary folder so the test
 * can rewrite the driver data there. It then sends the app an updatedDriver push and waits for the
 * logbook's driver label to change. The constructor copies the files before building DepotServer
 * over that folder, and Dispose stops the server before deleting the folder recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Widget;
using MelreNex.Droid.NZ;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>The depot's driver-update push, on the stand-in device against a depot stand-in whose data the test changes.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class DriverUpdatePushTests : IDisposable
    {
        readonly string data = Directory.CreateTempSubdirectory().FullName;
        readonly DepotServer depot;

        public DriverUpdatePushTests()
        {
            foreach (var file in new[] { "depot.json", "places.json" })
                File.Copy(Path.Combine(DepotServer.Folder, file), Path.Combine(data, file));
            depot = new DepotServer(data);
            StartPhone(depot);
        }

        public void Dispose()
        {
            Stop(depot);
            Directory.Delete(data, true);
        }

        [Fact]
        public void AnUpdatedDriverPushShowsTheDepotsDriverOnTheLogbook()
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();
            var depotFile = Path.Combine(data, "depot.json");
            // Only the quoted first name is replaced, so the surname survives and the expected
            // label becomes "Arohanui Ngata".
            File.WriteAllText(depotFile, File.ReadAllText(depotFile).Replace("\"Aroha\"", "\"Arohanui\""));

            // The push carries the driver id 1001 under the updatedDriver key, while depot.json
            // already holds the changed name.
            Phone.PushHandler(new Dictionary<string, string> { { "updatedDriver", "1001" } });
            // The test waits for any change from the old label, then asserts the exact new one.
            WaitFor(() => View<TextView>(Resource.Id.driverTextView).Text != "Aroha Ngata");

            Assert.Equal("Arohanui Ngata", View<TextView>(Resource.Id.driverTextView).Text);
        }
    }
}
