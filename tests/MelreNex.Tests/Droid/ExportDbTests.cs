using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.GCM;
using MelreNex.Tests.CoreNZ;
using MelreNex.Tests.DriverCore;
using Newtonsoft.Json.Linq;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Droid
{
    [Collection("DEPOT_SERVER_URL")]
    public class ExportDbTests
    {
        [Fact]
        public void AnExportPushSendsTheDatabaseEncryptedWithItsPasswordToExportdb()
        {
            // The interpreter is built over Main.Current, so the application is started here only
            // if no earlier test started it.
            if (Main.Current == null)
                Phone.StartApplication(typeof(Main));
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                // Every request gets status 200 with an empty JSON object.
                depot.Answer = request => Tuple.Create(200, "{}");

                new GCMExportDbInterpreter(Main.Current).Interpret(new Dictionary<string, string> { { "action", "exportdb" }, { "exportEmailTo", "support@depot.example" }, { "exportPassword", "s3cret" } });

                // The post happens off the test thread, so this polls for up to 10 seconds.
                // Requests is read under its own lock because it is written concurrently.
                Assert.True(SpinWait.SpinUntil(() => { lock (depot.Requests) return depot.Requests.Contains("POST exportdb"); }, 10000));
                JObject body;
                lock (depot.Requests)
                    body = JObject.Parse(depot.Bodies[depot.Requests.IndexOf("POST exportdb")]);
                Assert.Equal("support@depot.example", (string)body["emailTo"]);
                var sent = Convert.FromBase64String((string)body["content"]);
                using (var aes = Aes.Create())
                {
                    aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes("s3cret"));
                    // Layout of the content: a 16-byte IV first, then the ciphertext. DecryptCbc
                    // removes PKCS7 padding by default.
                    var database = aes.DecryptCbc(sent.Skip(16).ToArray(), sent.Take(16).ToArray());
                    Assert.Equal(File.ReadAllBytes(GARROTODriverDatabase.DatabaseLocation), database);
                }
            }
        }
    }
}
