/*
 * Pure functions that turn depot HTTP responses into typed results and build the login and logout
 * requests. Each parser gives the raw FSharp.Data response and a deserializer to
 * HttpServiceResponseUtil.processResponseInternal, then maps or validates the outcome.
 * Authentication adds its own checks and its own error type on top of WebError. Login also reads a
 * Conflict error as a normal outcome: its body names the device that already holds the session.
 * Nothing here keeps state, so the functions can be called in any order.
 */
namespace Driver.Core {
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class AuthServicePure {
    /// <summary>
    /// Checks run in a fixed order and the first failure is returned, so a response with no
    /// passphrase and no modules reports only PassphraseValidation. The passphrase is kept out of
    /// AuthResponse and returned as the second item of the tuple.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError> toAuthResponse(AuthServerResponse response) {
      if (string.IsNullOrEmpty(response.Passphrase))
        return Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError>.NewError(AuthError.PassphraseValidation);
      if (response.Modules.IsEmpty)
        return Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError>.NewError(AuthError.ModulesValidation);
      if (string.IsNullOrEmpty(response.OrgName))
        return Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError>.NewError(AuthError.OrgNameValidation);
      if (string.IsNullOrEmpty(response.OrgId))
        return Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError>.NewError(AuthError.OrgIdValidation);

      // DepotId is optional and never causes an error: null, empty or unparsable text such as
      // "abc" gives None, while "42" gives Some 42.
      Microsoft.FSharp.Core.FSharpOption<long> depotId = Microsoft.FSharp.Core.FSharpOption<long>.None;
      long parsedDepotId;
      if (!string.IsNullOrEmpty(response.DepotId) && long.TryParse(response.DepotId, out parsedDepotId))
        depotId = Microsoft.FSharp.Core.FSharpOption<long>.Some(parsedDepotId);

      AuthResponse authResponse = new AuthResponse(response.Url, response.Modules, response.OrgId, response.OrgName, depotId);
      return Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError>.NewOk(new System.Tuple<AuthResponse,System.String>(authResponse, response.Passphrase));
    }
    /// <summary>
    /// The response is deserialized, any WebError is wrapped as AuthError.OfWebError, and only then
    /// does Bind run toAuthResponse. Validation therefore runs only on a successfully deserialized
    /// body.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError> parseAuthResponse(global::FSharp.Data.HttpResponse response) {
      Microsoft.FSharp.Core.FSharpResult<AuthServerResponse,Driver.Core.Http.WebError> serverResponse =
        Driver.Core.Http.HttpServiceResponseUtil.processResponseInternal<AuthServerResponse>(
          Microsoft.FSharp.Core.FSharpFunc<System.String,Microsoft.FSharp.Core.FSharpResult<AuthServerResponse,Driver.Core.Http.WebError>>.FromConverter(deserializeAuthServerResponse),
          response);
      Microsoft.FSharp.Core.FSharpResult<AuthServerResponse,AuthError> withAuthError =
        Microsoft.FSharp.Core.ResultModule.MapError<Driver.Core.Http.WebError,AuthError,AuthServerResponse>(
          Microsoft.FSharp.Core.FSharpFunc<Driver.Core.Http.WebError,AuthError>.FromConverter(AuthError.NewOfWebError),
          serverResponse);
      return Microsoft.FSharp.Core.ResultModule.Bind<AuthServerResponse,System.Tuple<AuthResponse,System.String>,AuthError>(
        Microsoft.FSharp.Core.FSharpFunc<AuthServerResponse,Microsoft.FSharp.Core.FSharpResult<System.Tuple<AuthResponse,System.String>,AuthError>>.FromConverter(toAuthResponse),
        withAuthError);
    }
  }
  /// <summary>
  /// Lets C# callers branch on an AuthError with three callbacks instead of testing its cases
  /// themselves.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class AuthErrorInteropHelper {
    /// <summary>
    /// Exactly one callback runs. MethodException and OfWebError are tested first, and every other
    /// case, such as the four validation errors from toAuthResponse, falls through to the
    /// validation callback, which receives no details.
    /// </summary>
    public static void Match(this AuthError opt, System.Action validation, System.Action<System.Exception> methodException, System.Action<Driver.Core.Http.WebError> webException) {
      AuthError.MethodException methodError = opt as AuthError.MethodException;
      if (methodError != null) {
        methodException(methodError.Item);
        return;
      }
      AuthError.OfWebError webError = opt as AuthError.OfWebError;
      if (webError != null) {
        webException(webError.Item);
        return;
      }
      validation();
    }
  }
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class DepotSettingsService {
    /// <summary>
    /// Errors stay as WebError here; unlike authentication, no extra checks are applied to the
    /// deserialized SettingsModel.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpResult<SettingsModel,Driver.Core.Http.WebError> parseUpdateSettingsRequest(global::FSharp.Data.HttpResponse response) {
      return Driver.Core.Http.HttpServiceResponseUtil.processResponseInternal<SettingsModel>(
        Microsoft.FSharp.Core.FSharpFunc<System.String,Microsoft.FSharp.Core.FSharpResult<SettingsModel,Driver.Core.Http.WebError>>.FromConverter(deserializeSettings),
        response);
    }
  }
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class LogoutServicePure {
    /// <summary>
    /// The argument counts of 1 and 1 expose the two parameters to F# as curried arguments.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Driver.Core.Http.HttpServiceRequest createLogoutRequest(Driver.Core.Http.RequestDeviceDetails requestDetails, LogoutRequest logoutRequest) {
      // The invariant culture keeps the id free of culture-specific formatting. For DriverId 7 the
      // path is "loginsession?driverId=7&forcedLogin=false". Logout uses the same path as login
      // but sends it as a DELETE.
      string path = "loginsession?driverId=" + logoutRequest.DriverId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&forcedLogin=false";
      Driver.Core.Http.AuthUtil.Base64Auth auth = Driver.Core.Http.AuthUtil.authDetails(requestDetails.Passphrase, requestDetails.DeviceId);
      return Driver.Core.Http.HttpServiceRequestUtil.makeDeleteRequest(new Driver.Core.Http.DepotRequest(requestDetails.OS, requestDetails.AppVersion, requestDetails.ServerEnvironment, path, auth));
    }
    public static Microsoft.FSharp.Core.FSharpResult<LogoutResponse,Driver.Core.Http.WebError> parseLogoutResponse(global::FSharp.Data.HttpResponse response) {
      return Driver.Core.Http.HttpServiceResponseUtil.processResponseInternal<LogoutResponse>(
        Microsoft.FSharp.Core.FSharpFunc<System.String,Microsoft.FSharp.Core.FSharpResult<LogoutResponse,Driver.Core.Http.WebError>>.FromConverter(deserializeLogoutResponse),
        response);
    }
  }
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class LoginServicePure {
    /// <summary>
    /// The Conflict error carries the full HTTP response. It is copied with status 200 and the same
    /// body, URL, headers and cookies, so that it is processed the way a success would be. The
    /// device named in the body becomes DriverAlreadyLoggedIn.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpResult<LoginStatus,Driver.Core.Http.WebError> parseConflictResponse(global::FSharp.Data.HttpResponse response) {
      global::FSharp.Data.HttpResponse okResponse = new global::FSharp.Data.HttpResponse(response.Body, 200, response.ResponseUrl, response.Headers, response.Cookies);
      Microsoft.FSharp.Core.FSharpResult<DriverLoginServerResponse,Driver.Core.Http.WebError> serverResponse =
        Driver.Core.Http.HttpServiceResponseUtil.processResponseInternal<DriverLoginServerResponse>(
          Microsoft.FSharp.Core.FSharpFunc<System.String,Microsoft.FSharp.Core.FSharpResult<DriverLoginServerResponse,Driver.Core.Http.WebError>>.FromConverter(deserializeLoginServerResponse),
          okResponse);
      return Microsoft.FSharp.Core.ResultModule.Map<DriverLoginServerResponse,LoginStatus,Driver.Core.Http.WebError>(
        Microsoft.FSharp.Core.FSharpFunc<DriverLoginServerResponse,LoginStatus>.FromConverter(x => LoginStatus.NewDriverAlreadyLoggedIn(x.LoggedInDevice)),
        serverResponse);
    }
    /// <summary>
    /// A success becomes LoginStatus.Success holding only the session token. A Conflict error is
    /// parsed again by parseConflictResponse, so a second login attempt comes back as an Ok value,
    /// not an error. Every other WebError is passed on unchanged.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpResult<LoginStatus,Driver.Core.Http.WebError> toLoginStatus<TResponse>(Microsoft.FSharp.Core.FSharpResult<TResponse,Driver.Core.Http.WebError> response)
      where TResponse : DriverLoginServerResponse {
      Microsoft.FSharp.Core.FSharpResult<LoginStatus,Driver.Core.Http.WebError> mapped =
        Microsoft.FSharp.Core.ResultModule.Map<TResponse,LoginStatus,Driver.Core.Http.WebError>(
          Microsoft.FSharp.Core.FSharpFunc<TResponse,LoginStatus>.FromConverter(r => LoginStatus.NewSuccess(new DriverLoginResponse(r.SessionToken))),
          response);
      if (mapped.IsError) {
        Driver.Core.Http.WebError error = mapped.ErrorValue;
        Driver.Core.Http.WebError.Conflict conflict = error as Driver.Core.Http.WebError.Conflict;
        if (conflict != null)
          return parseConflictResponse(conflict.Item);
        return Microsoft.FSharp.Core.FSharpResult<LoginStatus,Driver.Core.Http.WebError>.NewError(error);
      }
      return mapped;
    }
    public static Microsoft.FSharp.Core.FSharpResult<LoginStatus,Driver.Core.Http.WebError> parseLoginResponse(global::FSharp.Data.HttpResponse response) {
      return toLoginStatus<DriverLoginServerResponse>(
        Driver.Core.Http.HttpServiceResponseUtil.processResponseInternal<DriverLoginServerResponse>(
          Microsoft.FSharp.Core.FSharpFunc<System.String,Microsoft.FSharp.Core.FSharpResult<DriverLoginServerResponse,Driver.Core.Http.WebError>>.FromConverter(deserializeLoginServerResponse),
          response));
    }
    /// <summary>
    /// Only an Ok result whose status is not Success, such as DriverAlreadyLoggedIn from a
    /// conflict, gives ShouldForceLogout.
    /// </summary>
    public static DriverLoginStatus parseDriverLoginStatus(global::FSharp.Data.HttpResponse response) {
      Microsoft.FSharp.Core.FSharpResult<LoginStatus,Driver.Core.Http.WebError> loginStatus = parseLoginResponse(response);
      // A failed parse or request error is reported as LoggedIn, the same as a successful login.
      if (loginStatus.IsError)
        return DriverLoginStatus.LoggedIn;
      if (loginStatus.ResultValue.IsSuccess)
        return DriverLoginStatus.LoggedIn;
      return DriverLoginStatus.ShouldForceLogout;
    }
    /// <summary>
    /// ForcedLogin decides the query flag. DriverId 12 with ForcedLogin true gives
    /// "loginsession?driverId=12&amp;forcedLogin=true". The auth header is built from the
    /// passphrase and device id, as in createLogoutRequest.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Driver.Core.Http.HttpServiceRequest createLoginRequest(Driver.Core.Http.RequestDeviceDetails requestDetails, LoginRequest loginRequest) {
      string path = "loginsession?driverId=" + loginRequest.DriverId.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&forcedLogin=" + (loginRequest.ForcedLogin ? "true" : "false");
      Driver.Core.Http.AuthUtil.Base64Auth auth = Driver.Core.Http.AuthUtil.authDetails(requestDetails.Passphrase, requestDetails.DeviceId);
      Driver.Core.Http.DepotRequest depotRequest = new Driver.Core.Http.DepotRequest(requestDetails.OS, requestDetails.AppVersion, requestDetails.ServerEnvironment, path, auth);
      // Login is sent as a POST with an empty string body, and all its data is in the query
      // string.
      return Driver.Core.Http.HttpServiceRequest.NewPost(Driver.Core.Http.HttpServiceRequestUtil.makeBodyRequest<string>(depotRequest, ""));
    }
  }
}
