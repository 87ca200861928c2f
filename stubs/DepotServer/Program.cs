// Stand-in for the depot's server that the app talks to (the DriverNz web API), and for the two
// reverse geocoders it calls (Here Maps reversegeocode.json and Google geocode/json). It answers
// from depot.json (organisation, device authorisation tokens, drivers, vehicles, quick messages,
// app versions, depot messages), from places.json (geocoding) and from what the devices sent
// before, kept in a state file (DEPOT_STATE, default depot-state.json beside the binary).
// Start: dotnet run --project stubs/DepotServer [--urls http://127.0.0.1:PORT]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

var dataDir = Environment.GetEnvironmentVariable("DEPOT_DATA_DIR")
    ?? typeof(Depot).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "DataDir").Value;
var statePath = Environment.GetEnvironmentVariable("DEPOT_STATE") ?? Path.Combine(AppContext.BaseDirectory, "depot-state.json");
var depot = new Depot(Path.Combine(dataDir, "depot.json"), Path.Combine(dataDir, "places.json"), statePath);

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]) && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ASPNETCORE_URLS")))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}
var app = builder.Build();
var gate = new SemaphoreSlim(1);

// One request at a time; the base path's requests need Basic deviceId:passphrase, except the
// device authorisation itself, the server time and the app version check.
app.Use(async (ctx, next) =>
{
    await gate.WaitAsync();
    try
    {
        var path = ctx.Request.Path.Value ?? "";
        if (path.StartsWith("/DriverNz/", StringComparison.OrdinalIgnoreCase))
        {
            var resource = path.Substring("/DriverNz/".Length).ToLowerInvariant();
            var version = ctx.Request.Headers["versionNumber"].ToString();
            if (resource != "deviceappversions" && depot.VersionStatus(version) == "UNSUPPORTED")
            {
                await Depot.Write(ctx, 412, new JsonObject { ["errorMessage"] = $"App version {version} is no longer supported" });
                return;
            }
            var open = resource == "ping" || resource == "deviceappversions" || resource.Contains("geocode")
                || (resource == "mobiledevice" && HttpMethods.IsPost(ctx.Request.Method));
            var deviceId = depot.Authorised(ctx.Request.Headers.Authorization.ToString());
            if (!open && deviceId == null)
            {
                ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"DriverNz\"";
                await Depot.Write(ctx, 401, new JsonObject { ["errorMessage"] = "Device not authorised" });
                return;
            }
            ctx.Items["device"] = deviceId;
        }
        await next();
        if (!HttpMethods.IsGet(ctx.Request.Method))
        {
            depot.Save();
        }
    }
    finally
    {
        gate.Release();
    }
});

var api = app.MapGroup("/DriverNz");
api.MapPost("/mobiledevice", Handler(depot.AuthoriseDevice));
api.MapPut("/mobiledevice", Handler(depot.UpdateDevice));
api.MapGet("/refreshactivation", depot.RefreshActivation);
api.MapPost("/loginsession", depot.Login);
api.MapGet("/loginsession", depot.LoginStatus);
api.MapDelete("/loginsession", depot.Logout);
api.MapGet("/drivers", depot.AllDrivers);
api.MapGet("/drivers/{driverId:long}", depot.SingleDriver);
api.MapPost("/drivers/{driverId:long}/syncs", depot.Sync);
api.MapGet("/vehicles", depot.Vehicles);
api.MapGet("/settings", depot.Settings);
api.MapGet("/ping", () => Results.Text(new JsonObject { ["value"] = Depot.Iso(DateTime.UtcNow), ["time"] = Depot.Iso(DateTime.UtcNow) }.ToJsonString(), "application/json"));
api.MapGet("/message", depot.GetMessages);
api.MapPost("/message", Handler(depot.SendMessages));
api.MapPut("/message", Handler(depot.UpdateMessageStatus));
api.MapGet("/logbookperiod", depot.GetPeriod);
api.MapGet("/logbookentry", (HttpContext ctx) => depot.GetPeriodItems(ctx, "entries"));
api.MapGet("/logbookviolation", (HttpContext ctx) => depot.GetPeriodItems(ctx, "violations"));
api.MapPost("/logbooksnapshot", Handler(depot.PostSnapshot));
api.MapPut("/logbooksnapshot", Handler(depot.PutSnapshot));
api.MapPost("/vehicleInspection", Handler(depot.Inspection));
api.MapPost("/exportdb", Handler(depot.ExportDb));
api.MapGet("/deviceappversions", depot.AppVersion);
foreach (var prefix in new[] { "", "/DriverNz" })
{
    app.MapGet(prefix + "/6.2/reversegeocode.json", depot.HereReverseGeocode);
    app.MapGet(prefix + "/maps/api/geocode/json", depot.GoogleReverseGeocode);
}
app.Run();

// A Task<IResult> method taken as a RequestDelegate would drop its result; as a Delegate it is run by the minimal API.
static Delegate Handler(Func<HttpContext, Task<IResult>> handler) => handler;

class Depot
{
    readonly string dataPath;
    readonly string placesPath;
    readonly string statePath;
    readonly JsonObject state;
    JsonObject data;
    DateTime dataStamp;

    public Depot(string dataPath, string placesPath, string statePath)
    {
        this.dataPath = dataPath;
        this.placesPath = placesPath;
        this.statePath = statePath;
        state = File.Exists(statePath) ? JsonNode.Parse(File.ReadAllText(statePath)).AsObject() : new JsonObject();
    }

    // depot.json is read again whenever it changes, so messages added to it reach the drivers.
    JsonObject Data
    {
        get
        {
            var stamp = File.GetLastWriteTimeUtc(dataPath);
            if (data == null || stamp != dataStamp)
            {
                data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
                dataStamp = stamp;
            }
            return data;
        }
    }

    JsonObject Org => Data["organisation"].AsObject();

    public void Save() => File.WriteAllText(statePath, state.ToJsonString());

    // ---- helpers over JSON ----

    public static string Iso(DateTime utc) => utc.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);

    static JsonObject Child(JsonObject parent, string key)
    {
        if (parent[key] is not JsonObject child)
        {
            parent[key] = child = new JsonObject();
        }
        return child;
    }

    // The first of the keys present (any letter case) with a non-null value.
    static JsonNode Field(JsonNode node, params string[] keys)
    {
        if (node is not JsonObject obj)
        {
            return null;
        }
        foreach (var key in keys)
        {
            var hit = obj.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase) && p.Value != null);
            if (hit.Key != null)
            {
                return hit.Value;
            }
        }
        return null;
    }

    static string Text(JsonNode node, params string[] keys)
    {
        var value = Field(node, keys);
        return value == null ? null : value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
    }

    static long? Long(JsonNode node, params string[] keys) => long.TryParse(Text(node, keys), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : null;

    static double? Number(JsonNode node, params string[] keys) => double.TryParse(Text(node, keys), NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : null;

    static DateTime? Date(string text) => DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var d) ? d : null;

    static JsonNode Copy(JsonNode node) => node == null ? null : JsonNode.Parse(node.ToJsonString());

    static async Task<JsonNode> Body(HttpContext ctx)
    {
        using var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8);
        var text = await reader.ReadToEndAsync();
        try
        {
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static async Task Write(HttpContext ctx, int status, JsonNode body)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(body.ToJsonString());
    }

    static IResult Json(JsonNode body, int status = 200) => Results.Text(body.ToJsonString(), "application/json", Encoding.UTF8, status);

    static IResult Error(int status, string message) => Json(new JsonObject { ["errorMessage"] = message }, status);

    static string Device(HttpContext ctx) => ctx.Items["device"] as string;

    static string Query(HttpContext ctx, string key) => ctx.Request.Query[key].ToString();

    // ---- app version and device authorisation ----

    static Version ParseVersion(string text)
    {
        var digits = new string((text ?? "").TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()).Trim('.');
        return Version.TryParse(digits.Contains('.') ? digits : digits + ".0", out var v) ? v : null;
    }

    // An unreadable or missing version is not judged.
    public string VersionStatus(string version)
    {
        var v = ParseVersion(version);
        var versions = Data["appVersions"];
        if (v == null)
        {
            return "SUPPORTED";
        }
        if (v < ParseVersion(Text(versions, "minimum")))
        {
            return "UNSUPPORTED";
        }
        return v < ParseVersion(Text(versions, "latest")) ? "DEPRECATED" : "SUPPORTED";
    }

    public IResult AppVersion(HttpContext ctx)
    {
        var version = Query(ctx, "versionNumber");
        version = string.IsNullOrEmpty(version) ? ctx.Request.Headers["versionNumber"].ToString() : version;
        var status = VersionStatus(version);
        var versions = Data["appVersions"];
        var body = new JsonObject
        {
            ["versionNumber"] = version,
            ["status"] = status,
            ["minimumVersion"] = Text(versions, "minimum"),
            ["latestVersion"] = Text(versions, "latest"),
            ["deadline"] = status == "DEPRECATED" ? Text(versions, "deprecatedDeadline") : null,
        };
        if (status == "UNSUPPORTED")
        {
            body["errorMessage"] = $"App version {version} is no longer supported";
        }
        return Json(body, status == "UNSUPPORTED" ? 412 : 200);
    }

    // The device id of a Basic deviceId:passphrase header that matches an issued passphrase whose
    // token is still in depot.json (a token taken out of it removes the device's association).
    public string Authorised(string header)
    {
        if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        string credentials;
        try
        {
            credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
        }
        catch (FormatException)
        {
            return null;
        }
        var colon = credentials.IndexOf(':');
        if (colon <= 0)
        {
            return null;
        }
        var deviceId = credentials.Substring(0, colon);
        var issued = Text(Child(state, "devices")[deviceId], "passphrase");
        return issued != null && issued == credentials.Substring(colon + 1) && Token(deviceId) != null ? deviceId : null;
    }

    JsonObject Token(string deviceId) =>
        Data["authorisationTokens"].AsArray().FirstOrDefault(t => Text(t, "token") == Text(Child(state, "devices")[deviceId], "token"))?.AsObject();

    long? DeviceVehicleId(string deviceId)
    {
        var rego = Text(Child(state, "devices")[deviceId], "vehicleRego");
        var vehicle = Data["vehicles"].AsArray().FirstOrDefault(v => string.Equals(Text(v, "registration"), rego, StringComparison.OrdinalIgnoreCase));
        return vehicle != null ? Long(vehicle, "id") : Long(Token(deviceId), "vehicleId");
    }

    JsonObject Activation(string deviceId)
    {
        var token = Token(deviceId);
        return new JsonObject
        {
            ["orgId"] = Text(Org, "id"),
            ["orgName"] = Text(Org, "name"),
            ["depotId"] = Text(Org, "depotId"),
            ["locale"] = Text(Org, "locale"),
            ["modules"] = Copy(Field(token, "modules")) ?? new JsonArray(),
            ["vehicleId"] = DeviceVehicleId(deviceId),
        };
    }

    // POST mobiledevice: the body names the device and carries an authorisation token from depot.json.
    public async Task<IResult> AuthoriseDevice(HttpContext ctx)
    {
        var body = await Body(ctx);
        var deviceId = Text(body, "deviceId", "deviceID");
        var tokenText = Text(body, "authCode", "authToken", "authenticationToken", "token");
        var token = Data["authorisationTokens"].AsArray().FirstOrDefault(t => Text(t, "token") == tokenText);
        if (string.IsNullOrEmpty(deviceId) || deviceId.Contains(':'))
        {
            return Error(400, "A device id without ':' is required");
        }
        if (token == null)
        {
            return Error(401, "Unknown authorisation token");
        }
        var passphrase = Convert.ToBase64String(RandomNumberGenerator.GetBytes(18)).Replace('+', '-').Replace('/', '_');
        Child(state, "devices")[deviceId] = new JsonObject
        {
            ["passphrase"] = passphrase,
            ["token"] = tokenText,
            ["deviceMake"] = Text(body, "deviceMake"),
            ["deviceModel"] = Text(body, "deviceModelType", "deviceModel"),
            ["authorised"] = Iso(DateTime.UtcNow),
        };
        var reply = Activation(deviceId);
        reply["passphrase"] = passphrase;
        reply["url"] = $"{ctx.Request.Scheme}://{ctx.Request.Host}/DriverNz/";
        return Json(reply);
    }

    public IResult RefreshActivation(HttpContext ctx) => Json(Activation(Device(ctx)));

    // PUT mobiledevice: notificationId, vehicleRego or licenseNo, with make and model headers.
    public async Task<IResult> UpdateDevice(HttpContext ctx)
    {
        var device = Child(state, "devices")[Device(ctx)].AsObject();
        if (await Body(ctx) is JsonObject body)
        {
            foreach (var pair in body.Where(p => p.Key is "notificationId" or "vehicleRego" or "licenseNo"))
            {
                device[pair.Key] = Copy(pair.Value);
            }
        }
        foreach (var header in new[] { "deviceMake", "deviceModel" })
        {
            if (!string.IsNullOrEmpty(ctx.Request.Headers[header]))
            {
                device[header] = ctx.Request.Headers[header].ToString();
            }
        }
        var reply = Activation(Device(ctx));
        reply["deviceId"] = Device(ctx);
        reply["notificationId"] = Text(device, "notificationId");
        reply["vehicleRego"] = Text(device, "vehicleRego");
        reply["licenseNo"] = Text(device, "licenseNo");
        return Json(reply);
    }

    // ---- drivers, vehicles, settings ----

    JsonNode Driver(long? id) => Data["drivers"].AsArray().FirstOrDefault(d => id != null && Long(d, "id") == id);

    static string DriverName(JsonNode d) => $"{Text(d, "givenNames")} {Text(d, "familyName")}";

    bool OtherOrg(HttpContext ctx) => ctx.Request.Query.ContainsKey("orgId") && Query(ctx, "orgId") != Text(Org, "id");

    // GET drivers[?orgId=]: the organisation's active drivers as {"name": id}.
    public IResult AllDrivers(HttpContext ctx)
    {
        if (OtherOrg(ctx))
        {
            return Error(403, "Device belongs to another organisation");
        }
        var names = new JsonObject();
        foreach (var d in Data["drivers"].AsArray().Where(d => Field(d, "active")?.GetValue<bool>() == true))
        {
            names[DriverName(d)] = Long(d, "id");
        }
        return Json(names);
    }

    // GET drivers/{id}: the driver record; the app keeps pin_hash as the driver's PIN.
    public IResult SingleDriver(HttpContext ctx, long driverId)
    {
        var d = Driver(driverId);
        if (d == null)
        {
            return Error(404, $"No driver {driverId}");
        }
        var tz = Text(Org, "timezone");
        return Json(new JsonObject
        {
            ["driver"] = new JsonObject
            {
                ["driver_identifier"] = driverId,
                ["associated"] = Field(d, "logbookUser")?.GetValue<bool>() == true,
                ["license_number"] = Text(d, "licence"),
                ["issuing_country"] = Text(d, "issuingCountry"),
                ["given_names"] = Text(d, "givenNames"),
                ["family_name"] = Text(d, "familyName"),
                ["pin_hash"] = Text(d, "pin"),
                ["active"] = Field(d, "active")?.GetValue<bool>() == true,
            },
            ["settings"] = new JsonObject { ["timeZoneId"] = tz },
            ["rule_set_setting"] = new JsonObject { ["timezone"] = tz },
        });
    }

    // The hubo reading is the data file's, or the highest odometer reading pushed for that registration.
    JsonObject Vehicle(JsonNode v)
    {
        var hubo = Field(v, "hubo");
        var pushed = Field(Child(state, "odometers")[Text(v, "registration").ToUpperInvariant()], "reading")?.GetValue<double>() ?? 0;
        var reading = Math.Max(Number(hubo, "reading") ?? 0, pushed);
        return new JsonObject
        {
            ["id"] = Long(v, "id"),
            ["registrationPlate"] = Text(v, "registration"),
            ["displayName"] = Text(v, "displayName"),
            ["make"] = Text(v, "make"),
            ["model"] = Text(v, "model"),
            ["hubo"] = new JsonObject
            {
                ["id"] = Long(hubo, "id"),
                ["active"] = Field(hubo, "active")?.GetValue<bool>() == true,
                ["created"] = Text(hubo, "created"),
                ["huboType"] = Text(hubo, "type"),
                ["lastModified"] = pushed > (Number(hubo, "reading") ?? 0) ? Text(Child(state, "odometers")[Text(v, "registration").ToUpperInvariant()], "at") : Text(hubo, "created"),
                ["machine"] = Text(hubo, "machine"),
                ["ownerName"] = Text(Org, "name"),
                ["reading"] = reading,
                ["ruchoRequired"] = Field(hubo, "ruchoRequired")?.GetValue<bool>() == true,
                ["serialNumber"] = Text(hubo, "serialNumber"),
            },
        };
    }

    // GET vehicles?orgId=[&vehicleId=]
    public IResult Vehicles(HttpContext ctx)
    {
        if (Query(ctx, "orgId") != Text(Org, "id"))
        {
            return Error(403, "Device belongs to another organisation");
        }
        var wanted = long.TryParse(Query(ctx, "vehicleId"), out var id) ? id : (long?)null;
        var results = new JsonArray(Data["vehicles"].AsArray().Where(v => wanted == null || Long(v, "id") == wanted).Select(v => (JsonNode)Vehicle(v)).ToArray());
        if (wanted != null && results.Count == 0)
        {
            return Error(404, $"No vehicle {wanted}");
        }
        return Json(new JsonObject { ["totalResultCount"] = results.Count, ["results"] = results });
    }

    // GET settings: quick messages, the device's friendly name, logbook registration and organisation details.
    public IResult Settings(HttpContext ctx) => Json(new JsonObject
    {
        ["quickMessage"] = new JsonArray(Data["quickMessages"].AsArray().OrderBy(q => Long(q, "orderNumber")).Select(q => Copy(q)).ToArray()),
        ["friendlyName"] = Text(Token(Device(ctx)), "friendlyName"),
        ["logbookSettings"] = new JsonObject { ["logbookRegistrationNumber"] = Text(Org, "logbookRegistrationNumber") },
        ["orgDetails"] = new JsonObject { ["orgName"] = Text(Org, "name"), ["orgAddress"] = Copy(Org["address"]) },
    });

    // ---- login sessions ----

    // POST loginsession?driverId=&forcedLogin=: 409 with the other device unless forced.
    public IResult Login(HttpContext ctx)
    {
        var driverId = long.TryParse(Query(ctx, "driverId"), out var id) ? id : (long?)null;
        var driver = Driver(driverId);
        if (driver == null || Field(driver, "active")?.GetValue<bool>() != true)
        {
            return Error(404, $"No active driver {Query(ctx, "driverId")}");
        }
        var sessions = Child(state, "sessions");
        var holder = Text(sessions[id.ToString()], "deviceId");
        var forced = string.Equals(Query(ctx, "forcedLogin"), "true", StringComparison.OrdinalIgnoreCase);
        if (holder != null && holder != Device(ctx))
        {
            if (!forced)
            {
                return Json(new JsonObject { ["loggedInDevice"] = holder, ["errorMessage"] = $"Driver {id} is logged in on another device" }, 409);
            }
            Child(state, "endedSessions")[$"{id}@{holder}"] = Iso(DateTime.UtcNow);
        }
        var session = holder == Device(ctx) ? sessions[id.ToString()].AsObject() : new JsonObject
        {
            ["deviceId"] = Device(ctx),
            ["sessionToken"] = Guid.NewGuid().ToString("N"),
            ["since"] = Iso(DateTime.UtcNow),
        };
        sessions[id.ToString()] = session;
        return Json(new JsonObject { ["sessionToken"] = Text(session, "sessionToken"), ["loggedInDevice"] = Device(ctx) });
    }

    // GET loginsession?driverId=: whether the driver is logged in on this device.
    public IResult LoginStatus(HttpContext ctx)
    {
        var id = Query(ctx, "driverId");
        if (Driver(long.TryParse(id, out var driverId) ? driverId : null) == null)
        {
            return Error(404, $"No driver {id}");
        }
        var holder = Text(Child(state, "sessions")[id], "deviceId");
        return Json(new JsonObject
        {
            ["logggedIn"] = holder == Device(ctx),
            ["driverId"] = driverId,
            ["deviceIdentifier"] = holder,
            ["wasValidUntil"] = holder == Device(ctx) ? null : Text(Child(state, "endedSessions"), $"{id}@{Device(ctx)}"),
        });
    }

    // DELETE loginsession?driverId=: ends this device's session of the driver.
    public IResult Logout(HttpContext ctx)
    {
        var id = Query(ctx, "driverId");
        var sessions = Child(state, "sessions");
        var mine = Text(sessions[id], "deviceId") == Device(ctx);
        if (mine)
        {
            sessions.Remove(id);
            Child(state, "endedSessions")[$"{id}@{Device(ctx)}"] = Iso(DateTime.UtcNow);
        }
        return Json(new JsonObject { ["driverId"] = long.TryParse(id, out var driverId) ? driverId : null, ["loggedOut"] = mine });
    }

    // ---- logbook sync ----

    static readonly string[] PeriodKeys = { "periodGid", "periodId", "period" };

    static string Gid(JsonNode item) => Text(item, "gid", "id");

    static DateTime? Start(JsonNode period) => Date(Text(period, "startDate", "startTime", "start"));

    // POST drivers/{id}/syncs: stores periods, entries and violations by gid and returns those it
    // refused: no gid, a period held by another driver, or an entry or violation of a period
    // this driver never sent.
    public async Task<IResult> Sync(HttpContext ctx, long driverId)
    {
        if (Driver(driverId) == null)
        {
            return Error(404, $"No driver {driverId}");
        }
        if (await Body(ctx) is not JsonObject body)
        {
            return Error(400, "A JSON object with periods, entries or violations is required");
        }
        var key = driverId.ToString(CultureInfo.InvariantCulture);
        var reply = new JsonObject { ["id"] = (Long(state, "syncs") ?? 0) + 1 };
        state["syncs"] = reply["id"].GetValue<long>();
        foreach (var (kind, failed) in new[] { ("periods", "failedPeriods"), ("entries", "failedEntries"), ("violations", "failedViolations") })
        {
            var store = Child(Child(state, kind), key);
            var refused = new JsonArray();
            foreach (var item in (Field(body, kind) as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                var gid = Gid(item);
                var period = Text(item, PeriodKeys);
                var reason = gid == null ? "missing gid"
                    : kind == "periods" && Child(state, "periods").Any(p => p.Key != key && p.Value.AsObject().ContainsKey(gid)) ? "period belongs to another driver"
                    : kind != "periods" && (period == null || !Child(Child(state, "periods"), key).ContainsKey(period)) ? "unknown period"
                    : null;
                if (reason != null)
                {
                    refused.Add(new JsonObject { ["gid"] = gid, ["message"] = reason });
                    continue;
                }
                store[gid] = Copy(item);
                if (kind == "entries")
                {
                    NoteOdometer(item);
                }
            }
            reply[failed] = refused;
        }
        return Json(reply);
    }

    void NoteOdometer(JsonNode entry)
    {
        var rego = Text(entry, "vehicleReg")?.ToUpperInvariant();
        var reading = Number(entry, "odometerReading");
        var odometers = Child(state, "odometers");
        if (rego != null && reading != null && reading > (Number(odometers[rego], "reading") ?? 0))
        {
            odometers[rego] = new JsonObject { ["reading"] = reading, ["at"] = Text(entry, "startTime") ?? Iso(DateTime.UtcNow) };
        }
    }

    // GET logbookperiod?driverId=[&periodStartDate=]: the period starting then, else the latest
    // one without an end; 404 with no body when there is none.
    public IResult GetPeriod(HttpContext ctx)
    {
        var periods = Child(Child(state, "periods"), Query(ctx, "driverId")).Select(p => p.Value);
        var start = Date(Query(ctx, "periodStartDate"));
        var found = start != null
            ? periods.FirstOrDefault(p => Start(p) is DateTime s && Math.Abs((s - start.Value).TotalSeconds) < 1)
            : periods.Where(p => Field(p, "endDate", "endTime", "end") == null).OrderByDescending(Start).FirstOrDefault();
        return found == null ? Results.StatusCode(404) : Json(Copy(found));
    }

    // GET logbookentry|logbookviolation?driverId=&periodId=
    public IResult GetPeriodItems(HttpContext ctx, string kind)
    {
        var periodId = Query(ctx, "periodId");
        var items = Child(Child(state, kind), Query(ctx, "driverId")).Select(p => p.Value).Where(i => Text(i, PeriodKeys) == periodId);
        return Json(new JsonObject { [kind] = new JsonArray(items.Select(Copy).ToArray()) });
    }

    // ---- snapshots, inspections, exported databases ----

    // POST logbooksnapshot: either a snapshot to keep (by its id) or a request to e-mail one.
    public async Task<IResult> PostSnapshot(HttpContext ctx)
    {
        var body = await Body(ctx) as JsonObject;
        var id = Gid(body);
        if (id == null)
        {
            return Error(400, "Snapshot id missing");
        }
        if (body.ContainsKey("recipientEmail"))
        {
            body["snapshotKnown"] = Child(state, "snapshots").ContainsKey(id);
            body["received"] = Iso(DateTime.UtcNow);
            Child(state, "snapshotRequests")[id] = body;
            return Json(Copy(body));
        }
        Child(state, "snapshots")[id] = body;
        return Json(Summary(body));
    }

    // PUT logbooksnapshot: updates a kept snapshot, adding or replacing its activities by id.
    public async Task<IResult> PutSnapshot(HttpContext ctx)
    {
        var body = await Body(ctx) as JsonObject;
        var id = Gid(body);
        if (id == null || Child(state, "snapshots")[id] is not JsonObject kept)
        {
            return Error(404, $"No snapshot {id}");
        }
        var activities = (Field(kept, "activities") as JsonArray ?? new JsonArray()).ToList();
        foreach (var activity in Field(body, "activities") as JsonArray ?? new JsonArray())
        {
            activities.RemoveAll(a => Gid(a) != null && Gid(a) == Gid(activity));
            activities.Add(activity);
        }
        body["activities"] = new JsonArray(activities.Select(Copy).ToArray());
        Child(state, "snapshots")[id] = Copy(body);
        return Json(Summary(body));
    }

    static JsonObject Summary(JsonObject snapshot) => new JsonObject
    {
        ["id"] = Gid(snapshot),
        ["activityCount"] = (Field(snapshot, "activities") as JsonArray)?.Count ?? 0,
    };

    // POST vehicleInspection: kept by gid.
    public async Task<IResult> Inspection(HttpContext ctx)
    {
        var body = await Body(ctx);
        var gid = Gid(body);
        if (gid == null)
        {
            return Error(400, "Inspection gid missing");
        }
        body["deviceId"] = Device(ctx);
        Child(state, "inspections")[gid] = body;
        return Json(new JsonObject { ["gid"] = gid, ["itemCount"] = (Field(body, "items") as JsonArray)?.Count ?? 0, ["overallResult"] = Copy(Field(body, "overallResult")) });
    }

    // POST exportdb: the Base64 content is written to a file beside the state file.
    public async Task<IResult> ExportDb(HttpContext ctx)
    {
        var body = await Body(ctx);
        byte[] content;
        try
        {
            content = Convert.FromBase64String(Text(body, "content") ?? "");
        }
        catch (FormatException)
        {
            return Error(400, "Content is not Base64");
        }
        var dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(statePath)), "exports");
        Directory.CreateDirectory(dir);
        var name = $"{string.Concat((Text(body, "deviceId") ?? Device(ctx)).Where(char.IsLetterOrDigit))}-{DateTime.UtcNow:yyyyMMddHHmmssfff}.db";
        await File.WriteAllBytesAsync(Path.Combine(dir, name), content);
        var record = new JsonObject { ["file"] = name, ["bytes"] = content.Length, ["emailTo"] = Text(body, "emailTo"), ["deviceId"] = Device(ctx) };
        (state["exports"] ??= new JsonArray()).AsArray().Add(Copy(record));
        return Json(record);
    }

    // ---- messages ----

    // Depot messages from depot.json go to their driver (while logged in on the device), to the
    // devices of their vehicle, or to every device when broadcast; a broadcast's status is kept per device.
    IEnumerable<JsonObject> Messages(string deviceId)
    {
        var drivers = Child(state, "sessions").Where(s => Text(s.Value, "deviceId") == deviceId).Select(s => s.Key).ToHashSet();
        var vehicle = DeviceVehicleId(deviceId)?.ToString(CultureInfo.InvariantCulture);
        foreach (var m in Data["messages"].AsArray())
        {
            var broadcast = Field(m, "broadcast")?.GetValue<bool>() == true;
            var toVehicle = Data["vehicles"].AsArray().FirstOrDefault(v => Text(v, "id") == Text(m, "toVehicleId"));
            if (!broadcast && !drivers.Contains(Text(m, "toDriverId") ?? "") && (toVehicle == null || Text(toVehicle, "id") != vehicle))
            {
                continue;
            }
            var status = Child(state, "messageStatus")[broadcast ? $"{Long(m, "id")}@{deviceId}" : $"{Long(m, "id")}"];
            var created = Text(m, "created");
            var message = new JsonObject
            {
                ["id"] = Long(m, "id"),
                ["serverOriginated"] = true,
                ["body"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(Text(m, "body") ?? "")),
                ["fromAlias"] = Text(m, "fromAlias"),
                ["toAlias"] = broadcast ? "All drivers" : toVehicle != null ? Text(toVehicle, "displayName") : DriverName(Driver(Long(m, "toDriverId"))),
                ["organisationCommonId"] = Text(Org, "id"),
                ["userCommonId"] = Text(m, "toDriverId") ?? "",
                ["attachment"] = Text(m, "attachment"),
                ["originalMessageId"] = Long(m, "originalMessageId"),
                ["externalReference"] = Text(m, "externalReference") ?? "",
                ["broadcast"] = broadcast,
                ["createdDate"] = created,
                ["sendTimestamp"] = created,
                ["modifiedDate"] = Text(status, "modifiedDate") ?? created,
                ["status"] = Text(status, "status") ?? "SENT",
                ["receiveTimestamp"] = Text(status, "receiveTimestamp"),
            };
            if (Text(m, "address") != null)
            {
                message["address"] = Text(m, "address");
                message["coordinate"] = new JsonObject { ["latitude"] = Number(m, "latitude"), ["longitude"] = Number(m, "longitude") };
            }
            yield return message;
        }
        foreach (var sent in Child(state, "messages").Select(p => p.Value.AsObject()).Where(m => Text(m, "deviceId") == deviceId))
        {
            var message = (JsonObject)Copy(sent);
            message.Remove("deviceId");
            message.Remove("mobileMsgId");
            yield return message;
        }
    }

    // GET message?startDate= (changed since) or ?status=
    public IResult GetMessages(HttpContext ctx)
    {
        var since = Date(Query(ctx, "startDate"));
        var status = Query(ctx, "status");
        var results = Messages(Device(ctx))
            .Where(m => since == null || Date(Text(m, "modifiedDate")) >= since)
            .Where(m => status == "" || Text(m, "status") == status)
            .ToArray();
        return Json(new JsonObject { ["totalResultCount"] = results.Length, ["results"] = new JsonArray(results) });
    }

    // POST message {"messages":[...]}: each kept once per device and mobile id, as RECEIVED.
    public async Task<IResult> SendMessages(HttpContext ctx)
    {
        var stored = Child(state, "messages");
        var results = new JsonArray();
        foreach (var m in (Field(await Body(ctx), "messages") as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            var mobileId = Long(m, "id");
            var kept = stored.Select(p => p.Value.AsObject()).FirstOrDefault(s => Text(s, "deviceId") == Device(ctx) && Long(s, "mobileMsgId") == mobileId);
            if (kept == null)
            {
                var depotId = Math.Max(Long(state, "lastMessageId") ?? 0, Data["messages"].AsArray().Max(d => Long(d, "id")) ?? 0) + 1;
                state["lastMessageId"] = depotId;
                var now = Iso(DateTime.UtcNow);
                kept = new JsonObject
                {
                    ["id"] = depotId,
                    ["deviceId"] = Device(ctx),
                    ["mobileMsgId"] = mobileId,
                    ["serverOriginated"] = false,
                    ["body"] = Text(m, "body"),
                    ["fromAlias"] = Text(m, "fromAlias"),
                    ["toAlias"] = Text(m, "toAlias"),
                    ["organisationCommonId"] = Text(m, "organisationCommonId"),
                    ["userCommonId"] = Text(m, "userCommonId") ?? "",
                    ["attachment"] = Text(m, "attachment"),
                    ["originalMessageId"] = Long(m, "originalMessageId"),
                    ["externalReference"] = Text(m, "externalReference") ?? "",
                    ["broadcast"] = false,
                    ["createdDate"] = Text(m, "createdDate"),
                    ["sendTimestamp"] = Text(m, "sendTimestamp"),
                    ["modifiedDate"] = now,
                    ["status"] = "RECEIVED",
                    ["receiveTimestamp"] = now,
                };
                stored[depotId.ToString()] = kept;
            }
            results.Add(new JsonObject { ["mobileMsgId"] = mobileId, ["depotMsgId"] = Long(kept, "id"), ["status"] = Text(kept, "status") });
        }
        return Json(new JsonObject { ["totalResultCount"] = results.Count, ["results"] = results });
    }

    // PUT message {"input":[{"mobileMsgId","depotMsgId","status"}]}: the device's receipt of depot messages.
    public async Task<IResult> UpdateMessageStatus(HttpContext ctx)
    {
        var mine = Messages(Device(ctx)).Where(m => Field(m, "serverOriginated").GetValue<bool>()).ToDictionary(m => Long(m, "id"));
        var results = new JsonArray();
        foreach (var input in (Field(await Body(ctx), "input") as JsonArray ?? new JsonArray()).OfType<JsonObject>())
        {
            var id = Long(input, "depotMsgId");
            var status = Text(input, "status");
            if (id == null || !mine.TryGetValue(id, out var message) || status is not ("RECEIVED" or "READ"))
            {
                continue;
            }
            var now = Iso(DateTime.UtcNow);
            Child(state, "messageStatus")[Field(message, "broadcast").GetValue<bool>() ? $"{id}@{Device(ctx)}" : $"{id}"] = new JsonObject
            {
                ["status"] = status,
                ["receiveTimestamp"] = Text(message, "receiveTimestamp") ?? now,
                ["modifiedDate"] = now,
            };
            results.Add(new JsonObject { ["mobileMsgId"] = Copy(Field(input, "mobileMsgId")), ["depotMsgId"] = id, ["status"] = status });
        }
        return Json(new JsonObject { ["totalResultCount"] = results.Count, ["results"] = results });
    }

    // ---- reverse geocoding: the nearest place of places.json within 50 km ----

    JsonNode Nearest(double lat, double lon)
    {
        double Km(JsonNode p)
        {
            double Rad(double deg) => deg * Math.PI / 180;
            var dLat = Rad(Number(p, "lat").Value - lat);
            var dLon = Rad(Number(p, "lon").Value - lon);
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Rad(lat)) * Math.Cos(Rad(Number(p, "lat").Value)) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }
        var nearest = JsonNode.Parse(File.ReadAllText(placesPath)).AsArray().OrderBy(Km).FirstOrDefault();
        if (nearest == null || Km(nearest) > 50)
        {
            return null;
        }
        nearest["distanceMetres"] = Math.Round(Km(nearest) * 1000);
        return nearest;
    }

    static bool LatLon(string text, out double lat, out double lon)
    {
        var parts = (text ?? "").Split(',');
        lat = lon = 0;
        return parts.Length >= 2 && double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
            && double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lon);
    }

    // GET 6.2/reversegeocode.json?prox=LAT,LON,RADIUS&app_id=&app_code=
    public IResult HereReverseGeocode(HttpContext ctx)
    {
        // Any non-empty app_id and app_code are accepted here, whereas the Here service rejects
        // credentials it does not know with this PermissionError.
        if (string.IsNullOrEmpty(Query(ctx, "app_id")) || string.IsNullOrEmpty(Query(ctx, "app_code")))
        {
            return Json(new JsonObject { ["_type"] = "ns2:Error", ["type"] = "PermissionError", ["subtype"] = "InvalidCredentials" }, 401);
        }
        // The radius in prox is ignored: only the first two numbers are read, and the match always
        // comes from the nearest place of places.json within 50 km, whereas the Here service
        // searches within the given radius.
        if (!LatLon(Query(ctx, "prox"), out var lat, out var lon))
        {
            return Json(new JsonObject { ["type"] = "ApplicationError", ["subtype"] = "InvalidInputData" }, 400);
        }
        var place = Nearest(lat, lon);
        var views = new JsonArray();
        if (place != null)
        {
            // At most one result, always with Relevance 1.0 and MatchLevel district, whereas the
            // Here service can return several results with their own relevance and match level.
            views.Add(new JsonObject
            {
                ["ViewId"] = 0,
                ["Result"] = new JsonArray(new JsonObject
                {
                    ["Relevance"] = 1.0,
                    ["Distance"] = Number(place, "distanceMetres"),
                    ["MatchLevel"] = "district",
                    ["Location"] = new JsonObject
                    {
                        ["LocationId"] = $"{Text(place, "city")}-{Text(place, "district")}",
                        ["LocationType"] = "area",
                        ["DisplayPosition"] = new JsonObject { ["Latitude"] = Number(place, "lat"), ["Longitude"] = Number(place, "lon") },
                        ["Address"] = new JsonObject
                        {
                            ["Label"] = $"{Text(place, "district")}, {Text(place, "city")}, {Text(place, "country")}",
                            ["Country"] = Text(place, "country"),
                            ["State"] = Text(place, "state"),
                            ["County"] = Text(place, "county"),
                            ["City"] = Text(place, "city"),
                            ["District"] = Text(place, "district"),
                            ["PostalCode"] = Text(place, "postcode"),
                            ["AdditionalData"] = new JsonArray(new JsonObject { ["value"] = Text(place, "country"), ["key"] = "CountryName" }),
                        },
                    },
                }),
            });
        }
        return Json(new JsonObject { ["Response"] = new JsonObject { ["MetaInfo"] = new JsonObject { ["Timestamp"] = Iso(DateTime.UtcNow) }, ["View"] = views } });
    }

    // GET maps/api/geocode/json?latlng=LAT,LON
    public IResult GoogleReverseGeocode(HttpContext ctx)
    {
        // No key parameter is required here, whereas the Google Geocoding API answers
        // REQUEST_DENIED to a request without an API key.
        if (!LatLon(Query(ctx, "latlng"), out var lat, out var lon))
        {
            return Json(new JsonObject { ["results"] = new JsonArray(), ["status"] = "INVALID_REQUEST" });
        }
        var place = Nearest(lat, lon);
        if (place == null)
        {
            return Json(new JsonObject { ["results"] = new JsonArray(), ["status"] = "ZERO_RESULTS" });
        }
        JsonObject Part(string key, params string[] types) => new JsonObject
        {
            ["long_name"] = Text(place, key),
            ["short_name"] = key == "country" ? Text(place, "countryCode") : Text(place, key),
            ["types"] = new JsonArray(types.Select(t => (JsonNode)t).ToArray()),
        };
        // A single result of type sublocality is returned, whereas Google's reverse geocoding
        // usually returns several results at different levels, from street address to country.
        return Json(new JsonObject
        {
            ["results"] = new JsonArray(new JsonObject
            {
                ["formatted_address"] = $"{Text(place, "district")}, {Text(place, "city")} {Text(place, "postcode")}, {Text(place, "country")}",
                ["address_components"] = new JsonArray(
                    Part("district", "sublocality", "political"),
                    Part("city", "locality", "political"),
                    Part("state", "administrative_area_level_1", "political"),
                    Part("country", "country", "political"),
                    Part("postcode", "postal_code")),
                ["geometry"] = new JsonObject { ["location"] = new JsonObject { ["lat"] = Number(place, "lat"), ["lng"] = Number(place, "lon") } },
                ["types"] = new JsonArray("sublocality", "political"),
            }),
            ["status"] = "OK",
        });
    }
}
