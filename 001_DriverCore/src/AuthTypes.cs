/*
 * Defines the possible results of device authorisation, the request that starts it and the depot's
 * reply. AuthServicePure.createAuthRequest wraps an AuthRequestInfo in a POST that carries no auth
 * header. handleAuthResponse takes the HTTP response through AuthServicePure.parseAuthResponse,
 * which yields either a pair of the authorisation and the passphrase, or an AuthError. On success
 * the passphrase goes to the key store first and the rest of the authorisation is then saved
 * through ISaveAuth. On failure the error is reported, and any exception along the way becomes a
 * MethodException error instead of escaping the async.
 */
using System;
using Driver.Core.Http;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>Why the device could not be authorised.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class AuthError
    {
        /// <summary>
        /// Tag numbers of the eight cases. ToString indexes its name array by Tag for the six cases
        /// without data, so tags 0 to 5 must stay in the same order as that array.
        /// </summary>
        public static class Tags
        {
            public const int Unauthorized = 0;
            public const int NoLocalCopyAndServiceNotAvailable = 1;
            public const int PassphraseValidation = 2;
            public const int ModulesValidation = 3;
            public const int OrgNameValidation = 4;
            public const int OrgIdValidation = 5;
            public const int MethodException = 6;
            public const int OfWebError = 7;
        }

        /// <summary>
        /// Internal, so only the case classes nested here can derive from this type; each one
        /// passes its own tag to the base.
        /// </summary>
        internal AuthError(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        /// <summary>
        /// One class serves all six cases that carry no data, and they differ only by tag. Each is
        /// created once by the static properties below, so every read of a property returns the
        /// same instance.
        /// </summary>
        sealed class Simple : AuthError
        {
            internal Simple(int tag) : base(tag) { }
        }

        public static AuthError Unauthorized { get; } = new Simple(Tags.Unauthorized);
        public static AuthError NoLocalCopyAndServiceNotAvailable { get; } = new Simple(Tags.NoLocalCopyAndServiceNotAvailable);
        public static AuthError PassphraseValidation { get; } = new Simple(Tags.PassphraseValidation);
        public static AuthError ModulesValidation { get; } = new Simple(Tags.ModulesValidation);
        public static AuthError OrgNameValidation { get; } = new Simple(Tags.OrgNameValidation);
        public static AuthError OrgIdValidation { get; } = new Simple(Tags.OrgIdValidation);

        /// <summary>
        /// The two cases that carry data get a new object on each call, unlike the shared instances
        /// above.
        /// </summary>
        public static AuthError NewMethodException(Exception item) => new MethodException(item);
        public static AuthError NewOfWebError(WebError item) => new OfWebError(item);

        /// <summary>
        /// These checks go by Tag and not by type, because all six cases without data share the
        /// Simple class.
        /// </summary>
        public bool IsUnauthorized => Tag == Tags.Unauthorized;
        public bool IsNoLocalCopyAndServiceNotAvailable => Tag == Tags.NoLocalCopyAndServiceNotAvailable;
        public bool IsPassphraseValidation => Tag == Tags.PassphraseValidation;
        public bool IsModulesValidation => Tag == Tags.ModulesValidation;
        public bool IsOrgNameValidation => Tag == Tags.OrgNameValidation;
        public bool IsOrgIdValidation => Tag == Tags.OrgIdValidation;
        public bool IsMethodException => Tag == Tags.MethodException;
        public bool IsOfWebError => Tag == Tags.OfWebError;

        [Serializable]
        public sealed class MethodException : AuthError
        {
            internal readonly Exception item;
            internal MethodException(Exception item) : base(Tags.MethodException) { this.item = item; }
            public Exception Item => item;
        }

        [Serializable]
        public sealed class OfWebError : AuthError
        {
            internal readonly WebError item;
            internal OfWebError(WebError item) : base(Tags.OfWebError) { this.item = item; }
            public WebError Item => item;
        }

        /// <summary>
        /// The two data cases are matched by type first. For the rest, Tag indexes the name array:
        /// OrgNameValidation has tag 4 and gives "OrgNameValidation".
        /// </summary>
        public override string ToString() =>
            this is MethodException m ? "MethodException " + m.item.Message
            : this is OfWebError w ? "OfWebError " + w.item
            : new[] { "Unauthorized", "NoLocalCopyAndServiceNotAvailable", "PassphraseValidation", "ModulesValidation", "OrgNameValidation", "OrgIdValidation" }[Tag];
    }

    /// <summary>The device's authorisation as the app keeps it.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AuthResponse
    {
        internal string locale;
        internal FSharpList<string> modules;
        internal string orgId;
        internal string orgName;
        /// <summary>
        /// VehicleId is an F# option, so None is null at run time and Some wraps the id.
        /// </summary>
        internal FSharpOption<long> vehicleId;

        public AuthResponse(string locale, FSharpList<string> modules, string orgId, string orgName, FSharpOption<long> vehicleId)
        {
            this.locale = locale;
            this.modules = modules;
            this.orgId = orgId;
            this.orgName = orgName;
            this.vehicleId = vehicleId;
        }

        public string Locale => locale;
        public FSharpList<string> Modules => modules;
        public string OrgId => orgId;
        public string OrgName => orgName;
        public FSharpOption<long> VehicleId => vehicleId;
    }

    /// <summary>The depot's reply to a device authorisation.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class AuthServerResponse
    {
        /// <summary>
        /// Settable properties and a parameterless constructor let a deserializer fill this reply.
        /// Modules starts as the empty list, so a reply that leaves it out gives an empty list and
        /// not null.
        /// </summary>
        public string Passphrase { get; set; }
        public FSharpList<string> Modules { get; set; } = FSharpList<string>.Empty;
        public string OrgId { get; set; }
        public string OrgName { get; set; }
        public string DepotId { get; set; }
        public string Url { get; set; }
    }

    /// <summary>What the device sends to be authorised: its id, make and model, and the code the depot gave.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AuthRequestInfo
    {
        internal string deviceId;
        internal string deviceMake;
        internal string deviceModel;
        internal string authCode;

        public AuthRequestInfo(string deviceId, string deviceMake, string deviceModel, string authCode)
        {
            this.deviceId = deviceId;
            this.deviceMake = deviceMake;
            this.deviceModel = deviceModel;
            this.authCode = authCode;
        }

        public string DeviceId => deviceId;
        public string DeviceMake => deviceMake;
        public string DeviceModel => deviceModel;
        public string AuthCode => authCode;
    }

    public static partial class AuthServicePure
    {
        /// <summary>POST mobiledevice with the device details, without auth (the device has no passphrase yet).</summary>
        public static HttpServiceRequest createAuthRequest(OS os, AppVersion appVersion, ServerEnvironment env, AuthRequestInfo info) =>
            HttpServiceRequest.NewPost(HttpServiceRequestUtil.makeUnAuthBodyRequest(new DepotRequestUnAuth(os, appVersion, env, "mobiledevice"), info));

        /// <summary>
        /// Gives Ok with the reply object, or Error with a WebError when the body cannot be read as
        /// this type.
        /// </summary>
        internal static FSharpResult<AuthServerResponse, WebError> deserializeAuthServerResponse(string body) => HttpUtil.DeserializeTo<AuthServerResponse>(body);
    }

    public partial class AuthService
    {
        /// <summary>
        /// isOnline reads deviceModel.IsOnline at each call and not once here, so it follows the
        /// connection's current state.
        /// </summary>
        public AuthService(IWebErrorReporter webErrorReporter, IKeyStoreManager keyStore, IHttpService httpService, IEnvironmentManager envManager, IDeviceModel deviceModel, ISaveAuth authSave)
        {
            this.webErrorReporter = webErrorReporter;
            this.keyStore = keyStore;
            this.httpService = httpService;
            this.envManager = envManager;
            this.deviceModel = deviceModel;
            this.authSave = authSave;
            isOnline = () => deviceModel.IsOnline;
        }

        /// <summary>
        /// Keeps a valid authorisation: the passphrase goes to the key store and the rest to the app.
        /// </summary>
        internal FSharpAsync<FSharpResult<AuthResponse, AuthError>> handleAuthResponse(FSharpList<Tuple<string, string>> param, FSharpAsync<global::FSharp.Data.HttpResponse> request)
        {
            // Delay defers the whole flow until the async is run, so nothing is sent or handled
            // while the value is being built. TryWith then covers exceptions from the request
            // itself as well as from the steps inside Bind.
            return AsyncFlow.Delay(() => AsyncFlow.TryWith(
                AsyncFlow.Bind(request, (global::FSharp.Data.HttpResponse response) =>
                {
                    var parsed = AuthServicePure.parseAuthResponse(response);
                    if (parsed.IsError)
                    {
                        var error = parsed.ErrorValue;
                        // Web errors go to ReportWebError under "Auth". Every other error is
                        // tracked as a validation error together with the request parameters,
                        // which Map.toIDictionary turns into a dictionary where a repeated key
                        // keeps its last value.
                        if (error is AuthError.OfWebError webError)
                            webErrorReporter.ReportWebError("Auth", webError.Item);
                        else
                            webErrorReporter.TrackWthArgs("Validation Error - " + error, Map.toIDictionary(param));
                        return AsyncFlow.Return(FSharpResult<AuthResponse, AuthError>.NewError(error));
                    }
                    // The passphrase is stored before the authorisation is saved. If the insert
                    // throws, nothing is saved and the handler below returns a MethodException.
                    keyStore.InsertKeyValue(AuthUtil.KEY_PASSPHRASE, parsed.ResultValue.Item2);
                    authSave.SaveAuthorization(parsed.ResultValue.Item1);
                    return AsyncFlow.Return(FSharpResult<AuthResponse, AuthError>.NewOk(parsed.ResultValue.Item1));
                }),
                e =>
                {
                    // The exception is reported with the parameters and returned as an error
                    // value, so callers always get a Result back.
                    webErrorReporter.Report(e, Map.toIDictionary(param));
                    return AsyncFlow.Return(FSharpResult<AuthResponse, AuthError>.NewError(AuthError.NewMethodException(e)));
                }));
        }
    }
}
