/*
 * Fetches logbook drivers for the device's organisation over HTTP and returns them as F# results:
 * either the whole organisation's list or one driver by id. Both paths build request details from
 * the device model, the environment and a passphrase read through the key store lookup. They send
 * the request through the HTTP service and parse the reply into a success or a LogbookDriverError.
 * The all-drivers workflow is built once in the constructor and rerun on every call, while the
 * single-driver workflow is built anew for each driver id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    [Serializable]
    public partial class LogbookDriverService : ILogbookDriverService
    {
        internal IWebErrorReporter webErrorReporter;
        internal ILogger logger;
        internal IHttpService httpService;
        internal IEnvironmentManager envManager;
        internal IDeviceModel deviceModel;
        internal IAssociationService associationService;
        /// <summary>
        /// Key store lookup built from the constructor's key store; after construction it is the
        /// only route to the key store, and AuthUtil.GetPassphrase reads the passphrase through it.
        /// </summary>
        internal Func<string, string, string> getValue;
        /// <summary>
        /// Not evaluated here; it is handed to the HTTP service with each request.
        /// </summary>
        internal Func<bool> isOnline;
        /// <summary>
        /// Sent with every error reported from createRequestDetails; it carries the device id,
        /// which the list used for the all-drivers error path leaves out.
        /// </summary>
        internal Dictionary<string, string> reportingData;
        /// <summary>
        /// A cold workflow: each start reruns the organisation check, the request and the parse, so
        /// no result is ever cached between calls.
        /// </summary>
        internal FSharpAsync<FSharpResult<AllDriverResponse, LogbookDriverError>> requestAllDriversInOrg;

        public LogbookDriverService(IWebErrorReporter webErrorReporter, ILogger logger, IHttpService httpService, IEnvironmentManager envManager, IDeviceModel deviceModel, IAssociationService associationService, IKeyStoreManager keyStore)
        {
            this.webErrorReporter = webErrorReporter;
            this.logger = logger;
            this.httpService = httpService;
            this.envManager = envManager;
            this.deviceModel = deviceModel;
            this.associationService = associationService;
            getValue = keyStoreLookup(keyStore);
            isOnline = onlineCheck();
            reportingData = new Dictionary<string, string> { { "resourceRequest", "AllLogbookDrivers" }, { "deviceId", deviceModel.DeviceID } };
            var reportingList = FSharpList<Tuple<string, string>>.Cons(Tuple.Create("resourceRequest", "AllLogbookDrivers"), FSharpList<Tuple<string, string>>.Empty);
            // Each run checks the association, builds the request and parses the reply; a failure
            // at any step is reported and returned.
            requestAllDriversInOrg = AsyncFlow.Delay(() =>
            {
                // Bind chains the steps so the first error skips the rest: the organisation id
                // feeds withRequestDetails, and its pair feeds allDriverRequest. For example, an
                // empty organisation id yields NotAssociated, and no request is built.
                var request = ResultModule.Bind(FSharpFunc<Tuple<string, RequestDeviceDetails>, FSharpResult<FSharpAsync<HttpResponse>, LogbookDriverError>>.FromConverter(allDriverRequest),
                    ResultModule.Bind(FSharpFunc<string, FSharpResult<Tuple<string, RequestDeviceDetails>, LogbookDriverError>>.FromConverter(withRequestDetails), checkOrganisationId()));
                if (request.IsError)
                    return handleAllDriversError(reportingList, request.ErrorValue);
                // Runs once the HTTP reply is parsed; only an error result goes to the error
                // handler, and an Ok result is returned unchanged.
                return AsyncFlow.Bind(passAllDriverResponse(parseAllDrivers(request.ResultValue)), (FSharpResult<AllDriverResponse, LogbookDriverError> result) =>
                    result.IsError ? handleAllDriversError(reportingList, result.ErrorValue) : AsyncFlow.Return(result));
            });
        }

        Task<FSharpResult<AllDriverResponse, LogbookDriverError>> ILogbookDriverService.AllOrganizationDrivers()
        {
            // Null options and a null token start the workflow with the default task settings and
            // no cancellation.
            return FSharpAsync.StartAsTask(requestAllDriversInOrg, null, null);
        }

        Task<FSharpResult<SingleDriverModelResponse, LogbookDriverError>> ILogbookDriverService.SingleOrganizationDriver(long driverId)
        {
            var act = requestSingleDriverInOrg(driverId);
            return FSharpAsync.StartAsTask(act, null, null);
        }

        /// <summary>
        /// On a passphrase failure it logs the message and stack trace and reports to the web error
        /// reporter before returning the exception, so callers need not report it again.
        /// </summary>
        internal FSharpResult<RequestDeviceDetails, Exception> createRequestDetails()
        {
            var passphraseResult = AuthUtil.GetPassphrase(getValue);
            if (passphraseResult.IsError)
            {
                var e = passphraseResult.ErrorValue;
                logger.LogMessage($"Error getting passphrase: {e.Message}\n{e.StackTrace}", LogLevel.Error, null);
                webErrorReporter.Report(e, reportingData);
                return FSharpResult<RequestDeviceDetails, Exception>.NewError(e);
            }

            var passphrase = passphraseResult.ResultValue;
            var requestObj = new RequestDeviceDetails(
                deviceModel.OS,
                deviceModel.AppVersion,
                deviceModel.DeviceID,
                passphrase,
                envManager.Env());
            return FSharpResult<RequestDeviceDetails, Exception>.NewOk(requestObj);
        }

        /// <summary>
        /// A null or empty organisation id counts as not associated, and any exception from the
        /// association service is wrapped as LogbookMethodException instead of escaping.
        /// </summary>
        internal FSharpResult<string, LogbookDriverError> checkOrganisationId()
        {
            try
            {
                var orgId = associationService.GetOrganizationId();
                return string.IsNullOrEmpty(orgId)
                    ? FSharpResult<string, LogbookDriverError>.NewError(LogbookDriverError.NotAssociated)
                    : FSharpResult<string, LogbookDriverError>.NewOk(orgId);
            }
            catch (Exception x)
            {
                return FSharpResult<string, LogbookDriverError>.NewError(LogbookDriverError.NewLogbookMethodException(x));
            }
        }

        /// <summary>
        /// The request details are created and the HTTP request is made when this method is called,
        /// not when the returned workflow runs; only awaiting and handling the response is
        /// deferred.
        /// </summary>
        internal FSharpAsync<FSharpResult<SingleDriverModelResponse, LogbookDriverError>> requestSingleDriverInOrg(long driverId)
        {
            var reqQuery = FSharpList<Tuple<string, string>>.Cons(
                Tuple.Create("resourceRequest", "SingleLogbookDriver"),
                FSharpList<Tuple<string, string>>.Empty);

            var requestDetails = createRequestDetails();
            if (requestDetails.IsError)
            {
                var e = requestDetails.ErrorValue;
                // The exception is thrown only when the returned workflow runs, so the caller's
                // task faults instead of this method throwing.
                return deferSingleDriver(() => throw e);
            }

            var requestDevice = requestDetails.ResultValue;
            var pendingRequest = httpService.MakeRequest(isOnline, LogbookDriverServicePure.createSingleDriverRequest(requestDevice, driverId));
            // MakeRequest returns an F# option, and None arrives here as null; that case is
            // tracked as a failed offline call and returns DeviceOffline.
            if (pendingRequest == null)
            {
                webErrorReporter.TrackWthArgs("Device Offline - Failed http call", Map.toIDictionary<string, string>(reqQuery));
                return deferSingleDriver(() => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(
                    FSharpResult<SingleDriverModelResponse, LogbookDriverError>.NewError(LogbookDriverError.DeviceOffline)));
            }

            var pending = pendingRequest.Value;
            return deferSingleDriver(() => FSharpAsync.AwaitTask(handleSingleDriverResponse(pending, driverId)));
        }

        private async Task<FSharpResult<SingleDriverModelResponse, LogbookDriverError>> handleSingleDriverResponse(FSharpAsync<HttpResponse> pending, long driverId)
        {
            var response = await FSharpAsync.StartAsTask(pending, null, null);
            var parsedRes = LogbookDriverServicePure.parseSingleDriverResponse(response, driverId);
            // A company failure makes the device disassociate before the same failure is returned;
            // every other result, Ok or error, passes through untouched.
            if (parsedRes.IsError && parsedRes.ErrorValue.IsLogbookDriverCompanyFail)
            {
                var failure = (LogbookDriverError.LogbookDriverCompanyFail)parsedRes.ErrorValue;
                logger.LogMessage(
                    "Device Online, Association with Driver failed, disassociating, likely order of processes is out of whack: " + failure.Item.Message,
                    LogLevel.Info,
                    null);
                // Awaited so that disassociation completes before the caller sees the error.
                await FSharpAsync.StartAsTask(associationService.Disassociate(), null, null);
                return FSharpResult<SingleDriverModelResponse, LogbookDriverError>.NewError(
                    LogbookDriverError.NewLogbookDriverCompanyFail(failure.Item));
            }

            return parsedRes;
        }

        /// <summary>
        /// Delay defers the body, so it runs on each start of the workflow rather than when this
        /// wrapper is created.
        /// </summary>
        private static FSharpAsync<FSharpResult<SingleDriverModelResponse, LogbookDriverError>> deferSingleDriver(
            Func<FSharpAsync<FSharpResult<SingleDriverModelResponse, LogbookDriverError>>> body)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<SingleDriverModelResponse, LogbookDriverError>>>(_ => body()));
        }
    }
}
