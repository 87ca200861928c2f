/*
 * Builds, runs and interprets the HTTP request that lists vehicles, optionally for one vehicle id,
 * and maps each outcome to an F# Result carrying VehicleError. withRequestDetails and
 * vehicleRequest prepare the call, and parseVehicles and passVehiclesResponse parse and forward
 * the response. handleVehicleError reports a failure through webErrorReporter with the shared
 * reportingData member before returning it. getVehicle narrows a list result to its first entry.
 */
namespace Driver.Core
{
    using System;
    using global::FSharp.Data;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using VehicleListResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Collections.FSharpList<Driver.Core.VehicleResponseEntry>, Driver.Core.VehicleError>;
    using VehicleEntryResult = Microsoft.FSharp.Core.FSharpResult<Driver.Core.VehicleResponseEntry, Driver.Core.VehicleError>;

    partial class VehicleWorkflow
    {
        internal static Func<string, string, string> keyStoreLookup(IKeyStoreManager keyStore)
        {
            return (key, fallback) => keyStore.GetValue(key, fallback);
        }

        internal Func<bool> onlineCheck()
        {
            return () => deviceModel.IsOnline;
        }

        /// <summary>
        /// When createRequestDetails fails, its exception becomes a VehicleMethodException error.
        /// Otherwise orgId is paired with the details.
        /// </summary>
        internal FSharpResult<Tuple<string, Http.RequestDeviceDetails>, VehicleError> withRequestDetails(string orgId)
        {
            FSharpResult<Http.RequestDeviceDetails, Exception> details = createRequestDetails();
            if (details.IsOk)
            {
                return FSharpResult<Tuple<string, Http.RequestDeviceDetails>, VehicleError>.NewOk(new Tuple<string, Http.RequestDeviceDetails>(orgId, details.ResultValue));
            }
            return FSharpResult<Tuple<string, Http.RequestDeviceDetails>, VehicleError>.NewError(VehicleError.NewVehicleMethodException(details.ErrorValue));
        }

        /// <summary>
        /// vehicleId is passed unchanged to createVehicleRequest. A None from MakeRequest becomes a
        /// VehicleWebError of DeviceOffline.
        /// </summary>
        internal FSharpResult<FSharpAsync<HttpResponse>, VehicleError> vehicleRequest(Tuple<string, Http.RequestDeviceDetails> orgAndDetails, FSharpOption<long> vehicleId)
        {
            string orgId = orgAndDetails.Item1;
            Http.RequestDeviceDetails details = orgAndDetails.Item2;
            return Option.toResult<VehicleError, FSharpAsync<HttpResponse>>(
                VehicleError.NewVehicleWebError(Http.WebError.DeviceOffline),
                httpService.MakeRequest(isOnline, VehicleServicePure.createVehicleRequest(details, orgId, vehicleId)));
        }

        internal static FSharpAsync<VehicleListResult> parseVehicles(FSharpAsync<HttpResponse> request)
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Bind(request, (HttpResponse response) =>
                    AsyncFlow.Return(VehicleServicePure.processGetVehiclesResponse(response))));
        }

        /// <summary>
        /// Re-wraps Ok and Error with their own values, so the result is forwarded unchanged once
        /// the inner computation completes.
        /// </summary>
        internal static FSharpAsync<VehicleListResult> passVehiclesResponse(FSharpAsync<VehicleListResult> response)
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Bind(response, (VehicleListResult result) =>
                {
                    if (result.IsOk)
                    {
                        return AsyncFlow.Return(VehicleListResult.NewOk(result.ResultValue));
                    }
                    return AsyncFlow.Return(VehicleListResult.NewError(result.ErrorValue));
                }));
        }

        /// <summary>
        /// Reports inside Delay and always returns the same error e as an Error. The reporting data
        /// comes from the reportingData member rather than from a parameter.
        /// </summary>
        internal FSharpAsync<VehicleListResult> handleVehicleError(VehicleError e)
        {
            return AsyncFlow.Delay(() =>
            {
                if (e is VehicleError.VehicleWebError webError)
                {
                    // Offline is only tracked as an event. Other web errors are reported under the
                    // Vehicle label.
                    if (webError.Item.IsDeviceOffline)
                    {
                        webErrorReporter.TrackWthArgs("Device Offline - Failed http call", Map.toIDictionary<string, string>(reportingData));
                    }
                    else
                    {
                        webErrorReporter.ReportWebError("Vehicle", webError.Item);
                    }
                }
                else if (e is VehicleError.VehicleMethodException methodException)
                {
                    webErrorReporter.Report(methodException.Item, Map.toIDictionary<string, string>(reportingData));
                }
                else if (e.IsVehicleNotAuthenticated)
                {
                    // An unauthenticated error is reported as a new exception describing an
                    // invalid app state.
                    VehicleException unauthenticated = new VehicleException("Vehicle request from unauthenticated App - invalid state");
                    webErrorReporter.Report(unauthenticated, Map.toIDictionary<string, string>(reportingData));
                }
                else
                {
                    // Every remaining error case is reported as a malformed-response exception.
                    VehicleException malformed = new VehicleException("Malformed response from server");
                    webErrorReporter.Report(malformed, Map.toIDictionary<string, string>(reportingData));
                }
                return AsyncFlow.Return(VehicleListResult.NewError(e));
            });
        }

        /// <summary>
        /// Picks the head of the list: [a; b; c] gives Ok a, and an empty list gives a
        /// VehicleResponseValidation error.
        /// </summary>
        internal static VehicleEntryResult firstVehicle(FSharpList<VehicleResponseEntry> vehicles)
        {
            if (vehicles.IsEmpty)
            {
                return VehicleEntryResult.NewError(VehicleError.VehicleResponseValidation);
            }
            return VehicleEntryResult.NewOk(vehicles.Head);
        }

        /// <summary>
        /// Runs getVehicles with the same id only when the computation runs. An Error list result
        /// passes through ResultModule.Bind unchanged, while an Ok list is narrowed by
        /// firstVehicle, so an empty list ends as VehicleResponseValidation.
        /// </summary>
        internal FSharpAsync<VehicleEntryResult> getVehicle(FSharpOption<long> vehicleId)
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Bind(getVehicles(vehicleId), (VehicleListResult vehicles) =>
                    AsyncFlow.Return(ResultModule.Bind(FSharpFunc<FSharpList<VehicleResponseEntry>, VehicleEntryResult>.FromConverter(firstVehicle), vehicles))));
        }
    }
}
