/*
 * Fetches vehicle data for the device's organisation from the vehicle service and returns it as F#
 * results wrapped in Tasks. getVehicles chains Result steps: check the organisation id, build
 * request details from the key-store passphrase, make the HTTP request, then parse the response.
 * The first failure short-circuits the rest. Failures are expressed as VehicleError values instead
 * of being thrown, and a final step turns a Result holding an async into an async holding a
 * Result. The lookup delegate, online check and reportingData are set once in the constructor and
 * shared by every call.
 */
using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using VehiclesResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Collections.FSharpList<Driver.Core.VehicleResponseEntry>, Driver.Core.VehicleError>;
using VehicleResult = Microsoft.FSharp.Core.FSharpResult<Driver.Core.VehicleResponseEntry, Driver.Core.VehicleError>;

namespace Driver.Core
{
    [Serializable]
    public partial class VehicleWorkflow : IVehicleService
    {
        internal IWebErrorReporter webErrorReporter;
        internal ILogger logger;
        internal IHttpService httpService;
        internal IEnvironmentManager envManager;
        internal IDeviceModel deviceModel;
        internal IAssociationService associationService;
        internal Func<string, string, string> getValue;
        internal Func<Boolean> isOnline;
        internal FSharpList<Tuple<string,string>> reportingData;

        public VehicleWorkflow(IWebErrorReporter webErrorReporter, ILogger logger, IHttpService httpService, IEnvironmentManager envManager, IDeviceModel deviceModel, IAssociationService associationService, IKeyStoreManager keyStore)
        {
            this.webErrorReporter = webErrorReporter;
            this.logger = logger;
            this.httpService = httpService;
            this.envManager = envManager;
            this.deviceModel = deviceModel;
            this.associationService = associationService;
            getValue = keyStoreLookup(keyStore);
            isOnline = onlineCheck();
            // Built as an F# list of key/value pairs, with the device id read once at
            // construction. It is converted to a dictionary only when an error is reported.
            reportingData = FSharpList<Tuple<string, string>>.Cons(Tuple.Create("resourceRequest", "Vehicle"),
                FSharpList<Tuple<string, string>>.Cons(Tuple.Create("deviceId", deviceModel.DeviceID), FSharpList<Tuple<string, string>>.Empty));
        }

        Task<VehiclesResult> IVehicleService.GetVehicles()
        {
            // Passing null supplies the None option, so the request is built without a vehicle id.
            return FSharpAsync.StartAsTask(getVehicles(null), null, null);
        }

        Task<VehicleResult> IVehicleService.GetVehicle(long id)
        {
            return FSharpAsync.StartAsTask(getVehicle(FSharpOption<long>.Some(id)), null, null);
        }

        #region FSharp
        internal FSharpResult<string, VehicleError> checkOrganisationId()
        {
            FSharpResult<string, VehicleError> fsharpResult;
            try
            {
                var organisationId =  associationService.GetOrganizationId();
                // A null or empty organisation id means the device has no vehicle association and
                // yields VehicleNotAssociated. An exception from the association service is
                // captured as VehicleMethodException instead of propagating.
                fsharpResult = string.IsNullOrEmpty(organisationId) ? FSharpResult<string, VehicleError>.NewError(VehicleError.VehicleNotAssociated) : FSharpResult<string, VehicleError>.NewOk(organisationId);
            }
            catch (Exception ex)
            {
                fsharpResult = FSharpResult<string, VehicleError>.NewError(VehicleError.NewVehicleMethodException(ex));
            }

            return fsharpResult;
        }

        internal FSharpResult<RequestDeviceDetails, Exception> createRequestDetails()
        {
            // Any passphrase read error, including a missing passphrase, is logged, reported and
            // returned as an error. Nothing here treats a missing passphrase as a normal state.
            var getPassphraseResult = AuthUtil.GetPassphrase(getValue);
            if (getPassphraseResult.IsError)
            {
                var exception = getPassphraseResult.ErrorValue;
                var format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string,FSharpFunc<string,string>>>(new PrintfFormat<FSharpFunc<string,FSharpFunc<string,string>>,Unit,string,string, Tuple<string,string>>("Error getting passphrase: %s\n%s"));
                logger.LogMessage(FSharpFunc<string, string>.InvokeFast(format, exception.Message, exception.StackTrace), LogLevel.Error, null);
                var reportingDataAsDotNetDictionary = Map.toIDictionary(reportingData);
                webErrorReporter.Report(exception, reportingDataAsDotNetDictionary);
                return FSharpResult<RequestDeviceDetails, Exception>.NewError(exception);
            }

            var passphrase = getPassphraseResult.ResultValue;
            return FSharpResult<RequestDeviceDetails, Exception>.NewOk(new RequestDeviceDetails(deviceModel.OS, deviceModel.AppVersion, deviceModel.DeviceID, passphrase, envManager.Env()));
        }

        internal FSharpAsync<VehiclesResult> getVehicles(FSharpOption<long> vehicleId)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

            // createRequestDetails runs inside the Bind, so the passphrase is read, and its
            // failure logged and reported, only when the organisation check succeeded. Its
            // Exception error is lifted into VehicleMethodException.
            var requestData = ResultModule.Bind(
                FuncConvert.FromFunc<string, FSharpResult<Tuple<string, RequestDeviceDetails>, VehicleError>>(organisationId =>
                    ResultModule.MapError(
                        FuncConvert.FromFunc<Exception, VehicleError>(VehicleError.NewVehicleMethodException),
                        ResultModule.Map(
                            FuncConvert.FromFunc<RequestDeviceDetails, Tuple<string, RequestDeviceDetails>>(requestDetails => new Tuple<string, RequestDeviceDetails>(organisationId, requestDetails)),
                            createRequestDetails()))),
                checkOrganisationId());

            var request = ResultModule.Bind(
                FuncConvert.FromFunc<Tuple<string, RequestDeviceDetails>, FSharpResult<FSharpAsync<HttpResponse>, VehicleError>>(requestDetails =>
                {
                    // MakeRequest is called here, while the result is built, not when the returned
                    // async runs. A null result becomes a VehicleMethodException carrying an
                    // offline message.
                    var httpRequest = httpService.MakeRequest(isOnline, GetVehicleByIdServicePure.createRequest(vehicleId, requestDetails));
                    if (httpRequest != null)
                    {
                        return FSharpResult<FSharpAsync<HttpResponse>, VehicleError>.NewOk(httpRequest.Value);
                    }

                    return FSharpResult<FSharpAsync<HttpResponse>, VehicleError>.NewError(VehicleError.NewVehicleMethodException(new Exception("Device Offline - Failed http call")));
                }),
                requestData);

            var parsed = ResultModule.Map(
                FuncConvert.FromFunc<FSharpAsync<HttpResponse>, FSharpAsync<VehiclesResult>>(httpResponse =>
                    builder.Bind(httpResponse, FuncConvert.FromFunc<HttpResponse, FSharpAsync<VehiclesResult>>(response =>
                        builder.Return(VehicleServicePure.processGetVehiclesResponse(response))))),
                request);

            // TryWith wraps both the awaited HTTP async and the parsing, so an exception from
            // either surfaces as a VehicleMethodException result instead of a faulted Task.
            var guarded = ResultModule.Map(
                FuncConvert.FromFunc<FSharpAsync<VehiclesResult>, FSharpAsync<VehiclesResult>>(computation =>
                    builder.TryWith(computation, FuncConvert.FromFunc<Exception, FSharpAsync<VehiclesResult>>(exception =>
                        builder.Return(VehiclesResult.NewError(VehicleError.NewVehicleMethodException(exception)))))),
                parsed);

            // An error from any earlier step is wrapped as an async that returns it, so both
            // branches share one async type for sequenceResult to return. For example, an
            // unassociated device yields Error VehicleNotAssociated without any HTTP call.
            return Async.sequenceResult(ResultModule.MapError(
                FuncConvert.FromFunc<VehicleError, FSharpAsync<VehiclesResult>>(error => builder.Return(VehiclesResult.NewError(error))),
                guarded));
        }

        #endregion
    }
}
