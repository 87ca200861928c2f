/*
 * Fetches device settings from the API, saves them, and reports success as a Task<bool>.
 * RetrieveSettings runs the work on the thread pool and turns any exception into a report, tagged
 * with device identifiers gathered at construction, and a false result. Only a device with an
 * active association makes a request; any other device counts as success straight away. The
 * response goes through a shared parser: errors are routed to handleError and become None, hence
 * false. A parsed model is passed to the injected settings service's Save, hence true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Driver.Core.Exceptions;
using Driver.Core.Http;
using static Driver.Core.Http.HttpServiceResponseUtil;
using Microsoft.FSharp.Control;
using FSharp.Data;
using System.Net.Http;
using Microsoft.FSharp.Core;
using System.Net;
using Driver.Core.Results;
using Driver.Services.ApiV2.Sanitation;
using Microsoft.FSharp.Collections;

namespace Driver.Core {
    public partial class SettingsService {
        internal readonly IAppCenterTrackUtils appCenterUtils;
        /// <summary>
        /// Values are read from the device model once, in the constructor, so later changes to
        /// those properties are not reflected in reports.
        /// </summary>
        internal readonly Dictionary<string, string> reportingData;
        internal readonly IKeyStoreManager keyStoreManager;
        private readonly ILogger logger;
        private readonly IDeviceModel deviceModel;
        private readonly IAssociationService associationService;
        private readonly ISettingsService settingsService;

        /// <summary>
        /// Static and shared by all instances: it parses a response string with jsonSettings into a
        /// Result of SettingsModel or WebError.
        /// </summary>
        private static readonly FSharpFunc<string, FSharpResult<SettingsModel, WebError>> settingsParser =
            FSharpFunc<string, FSharpResult<SettingsModel, WebError>>.FromConverter(response => parseResponse<SettingsModel>(jsonSettings, response));

        public SettingsService(
            ILogger logger,
            IKeyStoreManager keyStoreManager,
            IAppCenterTrackUtils appCenterUtils,
            IDeviceModel deviceModel,
            IAssociationService associationService,
            ISettingsService settingsService) {
            this.deviceModel = deviceModel;
            this.associationService = associationService;
            this.logger = logger;
            this.keyStoreManager = keyStoreManager;
            this.appCenterUtils = appCenterUtils;
            this.settingsService = settingsService;
            this.reportingData = new Dictionary<string, string>() {
                  { "deviceId", deviceModel.DeviceID},
                  { "modelNumber", deviceModel.ModelNumber},
                  { "serialNumber", deviceModel.SerialNumber},
                  { "manufacturer", deviceModel.Manufacturer },
                };
        }
        async Task<bool> AsyncFalse() {
            return await Task.FromResult(false);
        }

        async Task<bool> AsyncTrue() {
            return await Task.FromResult(true);
        }

        async Task<bool> RetrieveSettings() {
            // The try sits inside the lambda, so a failure in any step, including Save, is
            // reported and becomes false rather than a faulted task.
            return await Task.Run(async () => {
                try {
                    return await RetrieveSettingsPrivate();
                }
                catch (Exception e) {
                    appCenterUtils.Report(e, reportingData);
                    return false;
                }
            });
        }

        async Task<bool> RetrieveSettingsPrivate() {
            // A device without an active association skips fetching, and the call returns true.
            var isAssociatedDriver = associationService.HasActiveAssociation(deviceModel.DeviceID);
            if (isAssociatedDriver) {
                logger.LogMessage("Attempting to get new settings from depot", LogLevel.Debug);
                // Passing null for both optional arguments means None, so the task uses default
                // creation options and no cancellation token.
                var possibleSettingsOpt = await FSharpAsync.StartAsTask(getSettings(), null, null);
                return await HandlePossibleSettings(possibleSettingsOpt);
            }
            else {
                return await AsyncTrue();
            }
        }

        FSharpAsync<FSharpOption<SettingsModel>> getSettings() {
            // The request async is created when getSettings is called; Delay only defers binding
            // it until the result is run.
            var request = nzApiClientService.GetSettings();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FSharpFunc<Unit, FSharpAsync<FSharpOption<SettingsModel>>>.FromConverter(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(request, GetSettingsOnSuccess)));
        }

        /// <summary>
        /// Despite its name, this handles both outcomes, and as a property it builds a new function
        /// on each access.
        /// </summary>
        FSharpFunc<HttpResponse, FSharpAsync<FSharpOption<SettingsModel>>> GetSettingsOnSuccess
            => FSharpFunc<HttpResponse, FSharpAsync<FSharpOption<SettingsModel>>>.FromConverter(response => {
                var result = processResponseInternal<SettingsModel>(settingsParser, response);
                if (result.IsError) {
                    var webError = result.ErrorValue;
                    handleError(webError);
                    // null is the C# form of None, which HandlePossibleSettings turns into false.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<FSharpOption<SettingsModel>>(null);
                }
                var settings = result.ResultValue;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpOption<SettingsModel>.Some(settings));
            });

        async Task<bool> HandlePossibleSettings(FSharpOption<SettingsModel> possibleSettingsOpt) {
            switch (possibleSettingsOpt) {
                // A None option is null in C#, so this case catches every failed fetch.
                case null:
                    return await AsyncFalse();
                default:
                    var possibleSettings_ = possibleSettingsOpt;
                    var settings = possibleSettings_.Value;
                    settingsService.Save(settings);
                    return await AsyncTrue();
            }
        }

        /// <summary>
        /// Maps a WebError to an ErrorResult. A 401 becomes Unauthorised and posts SETTINGS_ERROR.
        /// Any other status becomes Fail with the code and the request text. Exceptions become Fail
        /// with their message, prefixed differently for HttpRequestException. A timeout becomes
        /// Offline and posts SETTINGS_OFFLINE. Other WebError cases fall to the default branch,
        /// which does nothing.
        /// </summary>
        private void handleError(WebError error) {
            ErrorResult errorResult;
            switch (error) {
                case WebError.HttpStatus httpStatus:
                    // The HttpStatus case carries a tuple of status code (Item1) and request
                    // message (Item2).
                    HttpRequestMessage httpRequestMessage = httpStatus.item.Item2;
                    HttpStatusCode httpStatusCode = httpStatus.item.Item1;
                    switch (httpStatusCode) {
                        case HttpStatusCode.Unauthorized:
                            errorResult = new ErrorResult.Unauthorised("Request unauthorized");
                            EventHub.Post(Constants.SETTINGS_ERROR);
                            break;
                        default:
                            errorResult = new ErrorResult.Fail($"HttpStatus:{httpStatusCode} {httpRequestMessage.ToString()}");
                            break;
                    }
                    break;
                case WebError.FromException fromException:
                    Exception exception = fromException.item;
                    if (exception is HttpRequestException httpRequestError) {
                        errorResult = new ErrorResult.Fail($"HttpRequestError: {httpRequestError.Message}");
                    }
                    else {
                        errorResult = new ErrorResult.Fail($"HttpStatus: {exception.Message}");
                    }
                    break;
                case WebError.RequestTimedOut requestTimeOut:
                    // The carried integer is written into the message as a number of seconds.
                    int timeedOut = requestTimeOut.item;
                    errorResult = new ErrorResult.Offline($"Timed out after: {timeedOut} seconds");
                    EventHub.Post(Constants.SETTINGS_OFFLINE);
                    break;
                default:
                    break;
            }
        }
    }
}
