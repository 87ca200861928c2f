/*
 * Authorizes a device with a token through an F# async workflow, which the interface method starts
 * as a Task. An empty token is reported and yields Unauthorized without any HTTP call. Otherwise a
 * request is built from the device model fields, OS, app version and current environment, and sent
 * through the HTTP service along with the isOnline check; a non-null result is passed on to
 * handleAuthResponse.
 */
using System;
using Driver.Core.Http;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    [Serializable]
    public partial class AuthService : IAuthService
    {
        internal IWebErrorReporter webErrorReporter;
        internal IKeyStoreManager keyStore;
        internal IHttpService httpService;
        internal IEnvironmentManager envManager;
        internal IDeviceModel deviceModel;
        internal ISaveAuth authSave;
        internal Func<bool> isOnline;

        Task<FSharpResult<AuthResponse, AuthError>> IAuthService.AuthorizedDevice(string authToken)
        {
            var task = this.authorizeDevice(authToken);
            // Passing null for the task options and the cancellation token lets StartAsTask use
            // its defaults.
            return FSharpAsync.StartAsTask(task, null, null);
        }

        internal FSharpAsync<FSharpResult<AuthResponse, AuthError>> authorizeDevice(string authToken)
        {
            // This single pair, resourceRequest=Auth, tags both error reports and is also passed
            // to handleAuthResponse.
            var param = FSharpList<Tuple<string, string>>.Cons(
                Tuple.Create("resourceRequest", "Auth"),
                FSharpList<Tuple<string, string>>.Empty);

            if (String.IsNullOrEmpty(authToken))
            {
                webErrorReporter.TrackWthArgs("User Error - Empty auth token", Map.toIDictionary(param));
                // The known error is wrapped in an async so that this early exit has the same
                // return type as the request path.
                var response = FSharpAsync.AwaitTask(
                    Task.Factory.StartNew(
                        () => FSharpResult<AuthResponse, AuthError>.NewError(AuthError.Unauthorized)));

                return response;
            }

            var authRequestInfo = new AuthRequestInfo(
                this.deviceModel.DeviceID,
                this.deviceModel.DeviceMake,
                this.deviceModel.DeviceModelType,
                authToken);

            var createdRequest =
                this.httpService.MakeRequest(isOnline, AuthServicePure.createAuthRequest(
                    deviceModel.OS,
                    deviceModel.AppVersion,
                    envManager.Env(),
                    authRequestInfo));

            // A null result from MakeRequest is reported as the device being offline and returns
            // NoLocalCopyAndServiceNotAvailable.
            if (createdRequest != null)
            {
                var request = createdRequest.Value;
                var response = this.handleAuthResponse(param, request);
                return response;
            }

            webErrorReporter.TrackWthArgs("Device Offline - Failed http call", Map.toIDictionary(param));
            return FSharpAsync.AwaitTask(
                Task.Factory.StartNew(
                    () => FSharpResult<AuthResponse, AuthError>.NewError(AuthError.NoLocalCopyAndServiceNotAvailable)));
        }
    }
}
