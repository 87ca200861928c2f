/*
 * Logs a driver in to a depot service and returns the outcome to .NET callers as a task of an F#
 * Result. Both interface entry points go through login, which reads a passphrase from the key
 * store through getValue and then defers to handleLogin. handleLogin builds a request from device
 * details and the current environment, and passes it to the HTTP service with the isOnline check.
 * When the HTTP service gives back no call, the login is treated as offline. Otherwise the
 * success, exception and cancellation outcomes of the HTTP workflow are all delivered as a Result
 * through one continuation, with errors logged or reported first.
 */
namespace Driver.Core
{
    using Driver.Core.Http;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    [Serializable]
    public class DepotLoginService : IDepotLoginService
    {
        internal IWebErrorReporter webErrorReporter;
        internal ILogger logger;
        internal IHttpService httpService;
        internal IEnvironmentManager envManager;
        internal IDeviceModel deviceModel;
        /// <summary>
        /// Captures the key store in a closure instead of a field; called with a key and a fallback
        /// value.
        /// </summary>
        internal Func<string, string, string> getValue;
        /// <summary>
        /// Sent with offline tracking and passphrase error reports; DeviceID is read once here, so
        /// later changes on the device model are not reflected.
        /// </summary>
        internal Dictionary<string, string> reportingData;
        /// <summary>
        /// Reads deviceModel.IsOnline on every call, so the HTTP service sees connectivity at
        /// request time rather than at construction.
        /// </summary>
        internal Func<bool> isOnline;

        public DepotLoginService(IWebErrorReporter webErrorReporter, ILogger logger, IHttpService httpService, IEnvironmentManager envManager, IDeviceModel deviceModel, IKeyStoreManager keyStore)
        {
            this.webErrorReporter = webErrorReporter;
            this.logger = logger;
            this.httpService = httpService;
            this.envManager = envManager;
            this.deviceModel = deviceModel;
            getValue = (key, fallback) => keyStore.GetValue(key, fallback);
            reportingData = new Dictionary<string, string> { { "resourceRequest", "Login" }, { "deviceId", deviceModel.DeviceID } };
            isOnline = () => deviceModel.IsOnline;
        }

        Task<FSharpResult<LoginStatus, WebError>> IDepotLoginService.Login(long driverId)
        {
            var loginAsync = this.login(driverId, forceLogin: false);

            // Null options and a null cancellation token mean the task starts with default
            // settings and callers have no token to cancel it.
            return FSharpAsync.StartAsTask(loginAsync, null, null);
        }

        Task<FSharpResult<LoginStatus, WebError>> IDepotLoginService.LoginForce(long driverId)
        {
            // Identical to Login except that forceLogin is true, which is carried into the
            // LoginRequest.
            var loginAsync = this.login(driverId, forceLogin: true);

            return FSharpAsync.StartAsTask(loginAsync, null, null);
        }

        internal FSharpAsync<FSharpResult<LoginStatus, WebError>> handleLogin(long driverId, bool forceLogin, AuthUtil.Passphrase passphrase)
        {
            var deviceDetails = new RequestDeviceDetails(
                this.deviceModel.OS,
                this.deviceModel.AppVersion,
                this.deviceModel.DeviceID,
                passphrase,
                envManager.Env());

            var request = LoginServicePure.createLoginRequest(deviceDetails, new LoginRequest(driverId, forceLogin));

            // An F# option whose None value appears as null in C#, so null here means the service
            // made no call.
            FSharpOption<FSharpAsync<global::FSharp.Data.HttpResponse>> responseCall = httpService.MakeRequest(isOnline, request);

            if (responseCall != null)
            {
                var responseCallValue = responseCall.Value;

                // Delay keeps the request from starting until the returned workflow runs, and
                // FromContinuations turns the callback-based HTTP result into an async value.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<LoginStatus, WebError>>>(_ =>
                    FSharpAsync.FromContinuations(FuncConvert.FromAction<Tuple<FSharpFunc<FSharpResult<LoginStatus, WebError>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>>(continuation =>
                    {
                        // Only the success continuation is used; every outcome, including
                        // failures, is passed as a Result, so the task returned by Login completes
                        // instead of faulting on these paths.
                        var cont = continuation.Item1;

                        FSharpAsync.StartWithContinuations(responseCallValue, FuncConvert.FromAction<global::FSharp.Data.HttpResponse>(x =>
                        {
                            // Check for and handle server side response types first
                            var serverResponseTask = LoginServicePure.processLoginResponse(x);

                            // ContinueWith runs whether processLoginResponse succeeded or faulted,
                            // so the fault has to be detected by hand below.
                            serverResponseTask.ContinueWith(serverTask =>
                            {
                                if (serverTask.Exception != null)
                                {
                                    var aggregateException = serverTask.Exception;

                                    var innerException = aggregateException.InnerException;

                                    // The inner exception is logged because the task wraps the
                                    // real failure in an AggregateException.
                                    this.logger.LogMessage(innerException.Message + innerException.StackTrace, LogLevel.Error, null);

                                    // Report Error
                                    var serverError = WebError.NewUnknownWebError(DateTime.Now, x.Body.ToString(), innerException);

                                    this.webErrorReporter.ReportWebError("Login", serverError);

                                    cont.Invoke(FSharpResult<LoginStatus, WebError>.NewError(serverError));
                                    return;
                                }

                                // On success the Result produced by processLoginResponse is passed
                                // on unchanged.
                                cont.Invoke(serverTask.Result);
                            });
                        }), FuncConvert.FromAction<Exception>(ex =>
                        {
                            // Report the exception
                            var webError = WebError.NewUnknownWebError(DateTime.Now, "", ex);

                            this.webErrorReporter.ReportWebError("Login", webError);

                            cont.Invoke(FSharpResult<LoginStatus, WebError>.NewError(webError));
                        }), FuncConvert.FromAction<OperationCanceledException>(oc =>
                        {
                            // The cancellation exception is replaced with a generic exception
                            // carrying a fixed message.
                            var webError = WebError.NewUnknownWebError(DateTime.Now, "", new Exception("Login API request was cancelled"));

                            this.webErrorReporter.ReportWebError("Login", webError);

                            cont.Invoke(FSharpResult<LoginStatus, WebError>.NewError(webError));
                        }), null);
                    }))));
            }
            else
            {
                // The offline case is tracked as an event and not reported as a web error.
                this.webErrorReporter.TrackWthArgs("Device Offline - Failed http call", reportingData);

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<LoginStatus, WebError>>>(_ =>
                {
                    // No error supplied here so that login failure error message is not shown
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpResult<LoginStatus, WebError>.NewOk(LoginStatus.NewApiError(null)));
                }));
            }
        }

        internal FSharpAsync<FSharpResult<LoginStatus, WebError>> login(long driverId, bool forceLogin)
        {
            // Runs as soon as login is called, not when the returned workflow starts.
            FSharpResult<AuthUtil.Passphrase, Exception> passphraseSource = AuthUtil.GetPassphrase(this.getValue);

            if (passphraseSource.IsError)
            {
                var ex = passphraseSource.ErrorValue;

                logger.LogMessage($"Error getting passphrase: {ex.Message}\n{ex.StackTrace}", LogLevel.Error, null);
                webErrorReporter.Report(ex, reportingData);
                // Returns the same Ok ApiError(null) result as the offline path, so callers cannot
                // tell a passphrase failure from a missing connection.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<LoginStatus, WebError>>>(_ =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpResult<LoginStatus, WebError>.NewOk(LoginStatus.NewApiError(null)))));
            }

            var passphrase = passphraseSource.ResultValue;

            // Delay means the request and its HTTP call are built only when the workflow is
            // started, for example by StartAsTask.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<LoginStatus, WebError>>>(_ => this.handleLogin(driverId, forceLogin, passphrase)));
        }
    }
}
