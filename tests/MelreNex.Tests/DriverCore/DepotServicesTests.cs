/*
 * Runs Driver.Core's depot services against a real HTTP listener on the loopback address. Depot
 * binds a free port and records each request's method and path, body and Authorization header; it
 * answers through a replaceable Answer function. Device is one object that stands in for every
 * dependency the services take and keeps what they save. Each test builds a fresh Depot and
 * Device, points DEPOT_SERVER_URL at the listener, sets the reply and calls one service, then
 * checks the recorded requests and the values that were saved or returned. Dispose closes the
 * listener and clears the process-wide variable, so these tests share a collection with the others
 * that set it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Driver.Core;
using Driver.Core.Http;
using Microsoft.FSharp.Core;
using Xunit;

namespace MelreNex.Tests.DriverCore
{
    /// <summary>A depot on 127.0.0.1 (a free port) that answers each request from the test's handler.</summary>
    sealed class Depot : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();
        public readonly List<string> Bodies = new List<string>();
        public readonly List<string> Auth = new List<string>();
        /// <summary>
        /// A request the test did not expect gets 404 with an empty body.
        /// </summary>
        public Func<string, Tuple<int, string>> Answer = _ => Tuple.Create(404, "");

        public Depot()
        {
            // Port 0 lets the OS pick a free port. The probe is stopped so that HttpListener can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end with a slash. Recorded paths are made relative to
            // "/DriverNz/".
            Url = "http://127.0.0.1:" + port + "/DriverNz/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // Serving runs on the thread pool and is not awaited, so the constructor returns as
            // soon as the listener has started.
            Task.Run(Serve);
        }

        public string Url { get; }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // After Close, GetContextAsync throws, and the loop ends quietly through the
                // catch.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                // A request is recorded as method and relative path with its query, for example
                // "POST loginsession?driverId=7&forcedLogin=false".
                var request = context.Request.HttpMethod + " " + context.Request.RawUrl.Substring("/DriverNz/".Length);
                // Tests read these lists from another thread. The three lists are appended
                // together, so one index always names one request.
                lock (Requests)
                {
                    Requests.Add(request);
                    Bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                    Auth.Add(context.Request.Headers["Authorization"]);
                }
                // Answer is read on each request, so a test can change the reply between two
                // calls, as TheLoginStatusAsksForAForcedLogoutWhenTheDriverIsLoggedInElsewhere
                // does.
                var answer = Answer(request);
                context.Response.StatusCode = answer.Item1;
                var bytes = Encoding.UTF8.GetBytes(answer.Item2);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // The response is sent only when it is closed.
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    /// <summary>
    /// A single fake that implements every interface the services take, so a test can pass the same
    /// instance for all of them. It records saved authorisations, saved settings and tracked
    /// messages so the tests can inspect them.
    /// </summary>
    sealed class Device : IDeviceModel, IKeyStoreManager, IEnvironmentManager, IAssociationService, ISaveAuth, ICurrentDriver, IPersistSettings, IAppCenterTrackUtils, ILogger
    {
        public readonly Dictionary<string, string> Keys = new Dictionary<string, string>();
        public readonly List<string> Tracked = new List<string>();
        public AuthResponse Saved;
        public SettingsModel SavedSettings;
        /// <summary>
        /// Setting Online to false makes IsOnline report the device as offline.
        /// </summary>
        public bool Online = true;
        public string OrgId = "org-1";

        public string DeviceID { get; set; } = "device-1";
        public bool IsOnline => Online;
        public string DeviceMake { get; set; } = "Maker";
        public string DeviceModelType { get; set; } = "Model";
        public string ApplicationVersion { get; set; } = "1.0";
        public string SdkVersion { get; set; } = "28";
        public int ApplicationVersionCode { get; set; } = 1;
        public AppVersion AppVersion => AppVersion.NewAppVersion("1.0");
        public OS OS => OS.NewOS("ANDROID");

        public bool InsertKeyValue(string key, string value) { Keys[key] = value; return true; }
        public string GetValue(string key, string fallback) => Keys.TryGetValue(key, out var value) ? value : fallback;
        public bool DeleteKey(string key) => Keys.Remove(key);
        public ServerEnvironment Env() => ServerEnvironment.Apac;
        /// <summary>
        /// There is an association whenever OrgId is not null, whatever device id is passed.
        /// </summary>
        public bool HasActiveAssociation(string deviceId) => OrgId != null;
        public string GetOrganizationId() => OrgId;
        public Microsoft.FSharp.Control.FSharpAsync<Unit> Disassociate() => null;
        public void SaveAuthorization(AuthResponse r) => Saved = r;
        /// <summary>
        /// Driver 7 is the id that appears in the login and logout paths.
        /// </summary>
        public long? CurrentDriverId => 7;
        public void Save(SettingsModel settingsModel) => SavedSettings = settingsModel;
        public void TrackWthArgs(string message, Dictionary<string, string> args) => Tracked.Add(message);
        public void Report(Exception e, IDictionary<string, string> arg) => Tracked.Add(e.Message);
        /// <summary>
        /// Log messages are discarded.
        /// </summary>
        public void LogMessage(string message, LogLevel level, string tag = null) { }
    }

    /// <summary>The depot requests of Driver.Core through its services, against a depot on this machine.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class DepotServicesTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own Depot, port and
        /// Device.
        /// </summary>
        readonly Depot depot = new Depot();
        readonly Device device = new Device();
        readonly HttpService http;
        readonly WebErrorReporter reporter;

        public DepotServicesTests()
        {
            // The variable is set before the services are built.
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", depot.Url);
            device.Keys[AuthUtil.KEY_PASSPHRASE] = "secret";
            http = new HttpService(device, device);
            reporter = new WebErrorReporter(device, device);
        }

        public void Dispose()
        {
            depot.Dispose();
            Environment.SetEnvironmentVariable("DEPOT_SERVER_URL", null);
        }

        /// <summary>
        /// Sets one reply for every request and then authorises the device with code "CODE-1".
        /// </summary>
        Task<FSharpResult<AuthResponse, AuthError>> Authorise(string reply)
        {
            depot.Answer = r => Tuple.Create(200, reply);
            return ((IAuthService)new AuthService(reporter, device, http, device, device, device)).AuthorizedDevice("CODE-1");
        }

        [Fact]
        public async Task DeviceAuthorisationKeepsTheDepotsReply()
        {
            device.Keys.Clear();
            var result = await Authorise("{\"passphrase\":\"pp\",\"modules\":[\"LOGBOOK\"],\"orgId\":\"org-9\",\"orgName\":\"Haulage\",\"depotId\":\"42\",\"url\":\"nz\"}");

            Assert.True(result.IsOk);
            Assert.Equal("POST mobiledevice", depot.Requests.Single());
            Assert.Contains("CODE-1", depot.Bodies.Single());
            Assert.Equal("org-9", device.Saved.OrgId);
            // The reply gives depotId as the string "42", and it is expected back as VehicleId 42.
            Assert.Equal(42L, device.Saved.VehicleId.Value);
            Assert.Equal("pp", device.Keys[AuthUtil.KEY_PASSPHRASE]);
        }

        [Theory]
        [InlineData("{\"modules\":[\"LOGBOOK\"],\"orgId\":\"o\",\"orgName\":\"n\"}", "PassphraseValidation")]
        [InlineData("{\"passphrase\":\"pp\",\"modules\":[],\"orgId\":\"o\",\"orgName\":\"n\"}", "ModulesValidation")]
        [InlineData("{\"passphrase\":\"pp\",\"modules\":[\"LOGBOOK\"],\"orgId\":\"o\"}", "OrgNameValidation")]
        [InlineData("{\"passphrase\":\"pp\",\"modules\":[\"LOGBOOK\"],\"orgName\":\"n\"}", "OrgIdValidation")]
        public async Task DeviceAuthorisationRefusesAnIncompleteReply(string reply, string error)
        {
            var result = await Authorise(reply);

            Assert.Equal(error, result.ErrorValue.ToString());
            // A refused reply saves no authorisation.
            Assert.Null(device.Saved);
        }

        [Fact]
        public async Task DriverLoginGivesTheSessionOrTheDeviceTheDriverIsLoggedInOn()
        {
            IDepotLoginService login = new DepotLoginService(reporter, device, http, device, device, device);
            // Only the unforced login path gets a session. Any other request, including the forced
            // login, gets 409 with the device the driver is logged in on.
            depot.Answer = r => r == "POST loginsession?driverId=7&forcedLogin=false"
                ? Tuple.Create(200, "{\"sessionToken\":\"s-1\"}")
                : Tuple.Create(409, "{\"loggedInDevice\":\"other-phone\"}");

            var first = await login.Login(7);
            var second = await login.LoginForce(7);

            Assert.Equal("s-1", ((LoginStatus.Success)first.ResultValue).Item.SessionToken);
            Assert.Equal("other-phone", ((LoginStatus.DriverAlreadyLoggedIn)second.ResultValue).Item);
            // Index 1 is the second request, the one from LoginForce.
            Assert.Equal("POST loginsession?driverId=7&forcedLogin=true", depot.Requests[1]);
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("device-1:secret")), depot.Auth[0]);
        }

        [Fact]
        public async Task TheLoginStatusAsksForAForcedLogoutWhenTheDriverIsLoggedInElsewhere()
        {
            ILoginValidator validator = new LoginValidator(device, http, device, device, device, null, device, device);
            depot.Answer = r => Tuple.Create(200, "{\"sessionToken\":\"s-1\"}");
            var loggedIn = await validator.GetDriverLoginStatus();
            depot.Answer = r => Tuple.Create(409, "{\"loggedInDevice\":\"other-phone\"}");
            var elsewhere = await validator.GetDriverLoginStatus();

            Assert.Equal(DriverLoginStatus.LoggedIn, loggedIn);
            Assert.Equal(DriverLoginStatus.ShouldForceLogout, elsewhere);
        }

        [Fact]
        public async Task LogoutEndsTheCurrentDriversSession()
        {
            depot.Answer = r => Tuple.Create(200, "{}");

            await ((IDepotLogoutService)new DepotLogoutService(reporter, device, http, device, device, device)).LogoutAsync();

            // Logging out sends exactly one DELETE for driver 7's session.
            Assert.Equal("DELETE loginsession?driverId=7&forcedLogin=false", depot.Requests.Single());
        }

        [Fact]
        public async Task TheOrganisationsDriversAndVehiclesAreListed()
        {
            // The driver list comes as a name-to-id map. Every other request gets one page with
            // one vehicle.
            depot.Answer = r => r == "GET drivers?orgId=org-1"
                ? Tuple.Create(200, "{\"Ann Smith\":11,\"Bob Jones\":12}")
                : Tuple.Create(200, "{\"totalResultCount\":1,\"results\":[{\"id\":5,\"registrationPlate\":\"ABC123\",\"displayName\":\"Truck 5\",\"make\":\"Isuzu\",\"model\":\"N\",\"hubo\":{\"active\":true,\"reading\":1200.5}}]}");

            var drivers = await ((ILogbookDriverService)new LogbookDriverService(reporter, device, http, device, device, device, device)).AllOrganizationDrivers();
            var vehicles = await ((IVehicleService)new VehicleWorkflow(reporter, device, http, device, device, device, device)).GetVehicles();

            // The names are sorted because the order of the map's entries is not relied on.
            Assert.Equal(new[] { "Ann Smith:11", "Bob Jones:12" }, drivers.ResultValue.Item.Select(d => d.Name + ":" + d.Id).OrderBy(s => s));
            var vehicle = vehicles.ResultValue.Single();
            Assert.Equal("ABC123", vehicle.RegistrationPlate);
            Assert.Equal(1200.5, vehicle.Hubo.Reading);
            // The vehicle request is the second one and is scoped by the Device's OrgId "org-1".
            Assert.Equal("GET vehicles?orgId=org-1", depot.Requests[1]);
        }

        [Fact]
        public async Task ASingleDriverKeepsTheNamesTheDepotGives()
        {
            depot.Answer = r => Tuple.Create(200, "{\"driver\":{\"driver_identifier\":11,\"associated\":true,\"active\":true,\"license_number\":\"DL1\",\"issuing_country\":\"NZ\",\"given_names\":\"Ann\",\"family_name\":\"Smith\",\"pin_hash\":\"4821\"},\"settings\":{}}");

            var driver = (await ((ILogbookDriverService)new LogbookDriverService(reporter, device, http, device, device, device, device)).SingleOrganizationDriver(11)).ResultValue;

            // Given names become Firstname and family name Lastname, and Pin takes the value of
            // pin_hash.
            Assert.Equal("Ann Smith 4821", driver.Firstname + " " + driver.Lastname + " " + driver.Pin);
        }

        [Fact]
        public async Task SettingsUpdateSavesTheDepotsSettings()
        {
            // Only "GET settings" gets the settings. Any other request gets 404.
            depot.Answer = r => r == "GET settings"
                ? Tuple.Create(200, "{\"friendlyName\":\"Phone 3\",\"quickMessage\":[{\"orderNumber\":1,\"body\":\"Running late\",\"modifiedDate\":\"2024-03-04T10:00:00Z\"}]}")
                : Tuple.Create(404, "");

            var updated = await ((ISettingsUpdateService)new SettingsService(device, device, device, http, device, device, device, device)).UpdateSettings();

            Assert.True(updated);
            Assert.Equal("Phone 3", device.SavedSettings.FriendlyName);
            // QuickMessage is an F# list, and Head is its first message.
            Assert.Equal("Running late", device.SavedSettings.QuickMessage.Head.Body);
        }

        [Fact]
        public async Task AServerErrorAndAnOfflineDeviceGiveTheirWebError()
        {
            ILogbookDriverService drivers = new LogbookDriverService(reporter, device, http, device, device, device, device);
            // The depot fails every request with 500 and the body "boom".
            depot.Answer = r => Tuple.Create(500, "boom");

            var failed = await drivers.AllOrganizationDrivers();
            device.Online = false;
            var offline = await drivers.AllOrganizationDrivers();

            Assert.True(((LogbookDriverError.LogbookWebError)failed.ErrorValue).Item.IsServerError);
            Assert.True(((LogbookDriverError.LogbookWebError)offline.ErrorValue).Item.IsDeviceOffline);
            // A single request means the offline call did not reach the depot, so its error came
            // from the device check.
            Assert.Single(depot.Requests);
        }
    }
}
