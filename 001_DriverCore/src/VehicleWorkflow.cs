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
    /// <summary>
    /// Serves IVehicleService by chaining Result steps: organisation check, request details, HTTP
    /// call, then parsing. Each failure becomes a VehicleError instead of an exception.
    /// </summary>
    [Serializable]
    public class VehicleWorkflow : IVehicleService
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

        Task<VehiclesResult> IVehicleService.GetVehicles()
        {
            // getVehicles runs the organisation check, passphrase read and request build here on
            // the caller's thread. Only the response and parsing run in the started task. The null
            // option is None, so no id is passed.
            return FSharpAsync.StartAsTask(getVehicles(null), null, null);
        }

        Task<VehicleResult> IVehicleService.GetVehicle(long id)
        {
            return FSharpAsync.StartAsTask(getVehicle(FSharpOption<long>.Some(id)), null, null);
        }

        #region FSharp
        /// <summary>
        /// Never throws. A null or empty organisation id gives VehicleNotAssociated, and any
        /// exception from the association service becomes VehicleMethodException.
        /// </summary>
        internal FSharpResult<string, VehicleError> checkOrganisationId()
        {
            FSharpResult<string, VehicleError> fsharpResult;
            try
            {
                var organisationId =  associationService.GetOrganizationId();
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
            var getPassphraseResult = AuthUtil.GetPassphrase(getValue);
            // A passphrase failure is logged with message and stack trace and reported with
            // reportingData before the error is returned. Callers only wrap it.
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

            // Bind calls createRequestDetails only once an organisation id is present, so an
            // unassociated device never logs or reports a passphrase error.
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
                    var httpRequest = httpService.MakeRequest(isOnline, GetVehicleByIdServicePure.createRequest(vehicleId, requestDetails));
                    // A None option from MakeRequest is treated as the device being offline.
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
                    {
                        // Any non-text body gives Ok with an empty list, not an error.
                        if (response.Body.IsText)
                        {
                            var json = (HttpResponseBody.Text)response.Body;
                            return builder.Return(VehiclesResult.NewOk(JsonConvert.DeserializeObject<
                                FSharpList<VehicleResponseEntry>>(json.Item)));
                        }

                        return builder.Return(VehiclesResult.NewOk(FSharpList<VehicleResponseEntry>.Empty));
                    }))),
                request);

            // Exceptions raised while awaiting the response or deserializing the JSON become
            // VehicleMethodException errors instead of faulting the task.
            var guarded = ResultModule.Map(
                FuncConvert.FromFunc<FSharpAsync<VehiclesResult>, FSharpAsync<VehiclesResult>>(computation =>
                    builder.TryWith(computation, FuncConvert.FromFunc<Exception, FSharpAsync<VehiclesResult>>(exception =>
                        builder.Return(VehiclesResult.NewError(VehicleError.NewVehicleMethodException(exception)))))),
                parsed);

            // Earlier errors are wrapped in an async that returns them at once, so every path has
            // the same async shape.
            return Async.sequenceResult(ResultModule.MapError(
                FuncConvert.FromFunc<VehicleError, FSharpAsync<VehiclesResult>>(error => builder.Return(VehiclesResult.NewError(error))),
                guarded));
        }

        internal FSharpAsync<VehicleResult> getVehicle(FSharpOption<long> vehicleId)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Delay defers getVehicles, so its synchronous steps run when the async starts, not
            // when getVehicle is called. The first list entry is taken as the vehicle.
            return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<VehicleResult>>(_ =>
                builder.Bind(getVehicles(vehicleId), FuncConvert.FromFunc<VehiclesResult, FSharpAsync<VehicleResult>>(response =>
                    builder.Return(ResultModule.Map(FuncConvert.FromFunc<FSharpList<VehicleResponseEntry>, VehicleResponseEntry>(vehicles => vehicles.Head), response))))));
        }
        #endregion
    }
}
