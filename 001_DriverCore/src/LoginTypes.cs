/*
 * Types and small helpers for driver login, logout and settings. DriverLoginStatus is a six-case
 * union of shared instances compared by Tag. LoginStatus is a three-case union whose cases carry a
 * session response or a string. DepotLogoutService stores its dependencies and prepares its
 * reporting data at construction; doHandleLogout then waits for the reply, parses it and reports
 * any failure before finishing. Each deserialize helper hands a body to HttpUtil.DeserializeTo for
 * one response type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Driver.Core.Http;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>Whether the current driver is logged in at the depot, as the app must act on it.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class DriverLoginStatus : IEquatable<DriverLoginStatus>
    {
        /// <summary>
        /// The values index the name array in ToString and also serve as the hash code, so they
        /// must stay 0 to 5 in this order.
        /// </summary>
        public static class Tags
        {
            public const int LoggedIn = 0;
            public const int LoggedOut = 1;
            public const int IsNotShared = 2;
            public const int IsNotLoggedIn = 3;
            public const int ShouldForceLogout = 4;
            public const int Error = 5;
        }

        /// <summary>
        /// Private, so the six static instances below are the only values.
        /// </summary>
        DriverLoginStatus(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        public static DriverLoginStatus LoggedIn { get; } = new DriverLoginStatus(Tags.LoggedIn);
        public static DriverLoginStatus LoggedOut { get; } = new DriverLoginStatus(Tags.LoggedOut);
        public static DriverLoginStatus IsNotShared { get; } = new DriverLoginStatus(Tags.IsNotShared);
        public static DriverLoginStatus IsNotLoggedIn { get; } = new DriverLoginStatus(Tags.IsNotLoggedIn);
        public static DriverLoginStatus ShouldForceLogout { get; } = new DriverLoginStatus(Tags.ShouldForceLogout);
        public static DriverLoginStatus Error { get; } = new DriverLoginStatus(Tags.Error);

        public bool IsLoggedIn => Tag == Tags.LoggedIn;
        public bool IsLoggedOut => Tag == Tags.LoggedOut;
        public bool IsIsNotShared => Tag == Tags.IsNotShared;
        public bool IsIsNotLoggedIn => Tag == Tags.IsNotLoggedIn;
        public bool IsShouldForceLogout => Tag == Tags.ShouldForceLogout;
        public bool IsError => Tag == Tags.Error;

        /// <summary>
        /// Compares Tag only. A null argument gives false.
        /// </summary>
        public bool Equals(DriverLoginStatus obj) => obj != null && Tag == obj.Tag;

        public override bool Equals(object obj) => Equals(obj as DriverLoginStatus);

        public override int GetHashCode() => Tag;

        /// <summary>
        /// Indexes the array by Tag: ShouldForceLogout, with tag 4, gives "ShouldForceLogout".
        /// </summary>
        public override string ToString() => new[] { "LoggedIn", "LoggedOut", "IsNotShared", "IsNotLoggedIn", "ShouldForceLogout", "Error" }[Tag];
    }

    /// <summary>The outcome of a driver login: a session, the device the driver is logged in on, or an API failure.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class LoginStatus
    {
        public static class Tags
        {
            public const int Success = 0;
            public const int DriverAlreadyLoggedIn = 1;
            public const int ApiError = 2;
        }

        /// <summary>
        /// Internal, so only the nested Success, DriverAlreadyLoggedIn and ApiError classes derive
        /// from it, each passing its own tag.
        /// </summary>
        internal LoginStatus(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        /// <summary>
        /// LoginStatus overrides neither Equals nor ToString, so two results with the same content
        /// are unequal by reference.
        /// </summary>
        public static LoginStatus NewSuccess(DriverLoginResponse item) => new Success(item);
        public static LoginStatus NewDriverAlreadyLoggedIn(string item) => new DriverAlreadyLoggedIn(item);
        public static LoginStatus NewApiError(string item) => new ApiError(item);

        public bool IsSuccess => Tag == Tags.Success;
        public bool IsDriverAlreadyLoggedIn => Tag == Tags.DriverAlreadyLoggedIn;
        public bool IsApiError => Tag == Tags.ApiError;

        [Serializable]
        public sealed class Success : LoginStatus
        {
            internal readonly DriverLoginResponse item;
            internal Success(DriverLoginResponse item) : base(Tags.Success) { this.item = item; }
            public DriverLoginResponse Item => item;
        }

        [Serializable]
        public sealed class DriverAlreadyLoggedIn : LoginStatus
        {
            internal readonly string item;
            internal DriverAlreadyLoggedIn(string item) : base(Tags.DriverAlreadyLoggedIn) { this.item = item; }
            public string Item => item;
        }

        [Serializable]
        public sealed class ApiError : LoginStatus
        {
            internal readonly string item;
            internal ApiError(string item) : base(Tags.ApiError) { this.item = item; }
            public string Item => item;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LoginRequest
    {
        /// <summary>
        /// Equality is not overridden, so two requests with the same driver and flag are still
        /// different objects to Equals.
        /// </summary>
        public LoginRequest(long driverId, bool forcedLogin)
        {
            DriverId = driverId;
            ForcedLogin = forcedLogin;
        }

        public long DriverId { get; }
        public bool ForcedLogin { get; }
    }

    /// <summary>The depot's reply to a login: the session, or on a conflict the device the driver is logged in on.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class DriverLoginServerResponse
    {
        /// <summary>
        /// Public setters let the deserializer fill these from the reply body.
        /// </summary>
        public string SessionToken { get; set; }
        public string LoggedInDevice { get; set; }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DriverLoginResponse
    {
        public DriverLoginResponse(string sessionToken)
        {
            SessionToken = sessionToken;
        }

        public string SessionToken { get; }
    }

    public static partial class LoginServicePure
    {
        /// <summary>
        /// Passes the raw body unchanged to HttpUtil.DeserializeTo and returns its Ok value or its
        /// WebError. processLoginResponse runs the parsing on a thread-pool thread through
        /// Task.Run.
        /// </summary>
        internal static FSharpResult<DriverLoginServerResponse, WebError> deserializeLoginServerResponse(string body) => HttpUtil.DeserializeTo<DriverLoginServerResponse>(body);

        /// <summary>Parses the login reply off the calling thread; a parser failure faults the task.</summary>
        public static Task<FSharpResult<LoginStatus, WebError>> processLoginResponse(global::FSharp.Data.HttpResponse response) => Task.Run(() => parseLoginResponse(response));
    }

    public static partial class LogoutServicePure
    {
        internal static FSharpResult<LogoutResponse, WebError> deserializeLogoutResponse(string body) => HttpUtil.DeserializeTo<LogoutResponse>(body);
    }

    public partial class DepotLogoutService
    {
        /// <summary>
        /// isOnline reads deviceModel.IsOnline on every call, so it follows the live connection
        /// state. reportingData reads DeviceID only once, here, so a later change of id does not
        /// show in reports.
        /// </summary>
        public DepotLogoutService(IWebErrorReporter webErrorReporter, IKeyStoreManager keyStoreManager, IHttpService httpService, IEnvironmentManager envManager, ICurrentDriver driverManager, IDeviceModel deviceModel)
        {
            this.webErrorReporter = webErrorReporter;
            this.keyStoreManager = keyStoreManager;
            this.httpService = httpService;
            this.envManager = envManager;
            this.driverManager = driverManager;
            this.deviceModel = deviceModel;
            isOnline = () => deviceModel.IsOnline;
            reportingData = new Dictionary<string, string> { { "resourceRequest", "Logout" }, { "deviceId", deviceModel.DeviceID } };
        }

        /// <summary>Waits for the logout reply; a failed one is reported, and the logout ends either way.</summary>
        internal FSharpAsync<Unit> doHandleLogout(FSharpAsync<global::FSharp.Data.HttpResponse> response)
        {
            // Bind waits for the response before parsing it. An error goes to handleError, whose
            // result is discarded. Both paths return unit, which F# represents as null in C#, so
            // callers see the logout complete whether or not it failed.
            return AsyncFlow.Bind(response, (global::FSharp.Data.HttpResponse r) =>
            {
                var parsed = LogoutServicePure.parseLogoutResponse(r);
                if (parsed.IsError)
                    handleError(parsed.ErrorValue);
                return AsyncFlow.Return<Unit>(null);
            });
        }
    }

    public static partial class DepotSettingsService
    {
        /// <summary>GET settings: the organisation's settings and quick messages for this device.</summary>
        public static HttpServiceRequest createUpdateSettingsRequst(RequestDeviceDetails details) =>
            HttpServiceRequestUtil.makeGetRequest(new DepotRequest(details.OS, details.AppVersion, details.ServerEnvironment, "settings", AuthUtil.authDetails(details.Passphrase, details.DeviceId)));

        /// <summary>
        /// Follows the same pattern as the login and logout helpers, here for SettingsModel.
        /// </summary>
        internal static FSharpResult<SettingsModel, WebError> deserializeSettings(string body) => HttpUtil.DeserializeTo<SettingsModel>(body);
    }
}
