/*
 * Builds the GET request for a vehicle list and turns its HTTP response into a list of validated
 * vehicle entries or a VehicleError. createVehicleRequest picks the endpoint from the org id and
 * an optional vehicle id. processGetVehiclesResponse parses the body, wraps any WebError as
 * VehicleWebError, and passes a successful parse to toVehicleResponse. toVehicleResponse folds
 * over the server entries with VehicleEntryFolder, which checks each entry and copies it into a
 * UI-facing VehicleResponseEntry. The nested sealed classes are F# function objects that carry
 * these steps.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using FSharp.Data;
using Driver.Core.Http;

namespace Driver.Core
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class VehicleServicePure
    {
        /// <summary>
        /// Holds the second, long-taking stage of the curried printf formatter and forwards each
        /// call to it unchanged.
        /// </summary>
        [Serializable]
        internal sealed class VehicleIdFormatter : FSharpFunc<long, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<long, string> clo2;

            [DebuggerNonUserCode]
            internal VehicleIdFormatter(FSharpFunc<long, string> clo2)
            {
                this.clo2 = clo2;
            }

            public override string Invoke(long arg20)
            {
                return clo2.Invoke(arg20);
            }
        }

        /// <summary>
        /// Wraps the curried printf formatter so that the org id string is applied first and the
        /// vehicle id long second.
        /// </summary>
        [Serializable]
        internal sealed class EndpointFormatter : FSharpFunc<string, FSharpFunc<long, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<long, string>> clo1;

            [DebuggerNonUserCode]
            internal EndpointFormatter(FSharpFunc<string, FSharpFunc<long, string>> clo1)
            {
                this.clo1 = clo1;
            }

            public override FSharpFunc<long, string> Invoke(string arg10)
            {
                // Applying the org id yields a function that still waits for the vehicle id. That
                // function is rewrapped here, not evaluated.
                FSharpFunc<long, string> clo2 = clo1.Invoke(arg10);
                return new VehicleServicePure.VehicleIdFormatter(clo2);
            }
        }

        // convert to UI friendly response
        [Serializable]
        internal sealed class VehicleEntryFolder : OptimizedClosures.FSharpFunc<FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>, VehicleServerResponseEntry, FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>>
        {
            public FSharpList<VehicleServerResponseEntry> serverResults;

            /// <summary>
            /// Both fields are captured once from the response and read on every fold step, so the
            /// count check is repeated for each entry.
            /// </summary>
            public int numResponses;

            [DebuggerNonUserCode]
            internal VehicleEntryFolder(FSharpList<VehicleServerResponseEntry> serverResults, int numResponses)
            {
                this.serverResults = serverResults;
                this.numResponses = numResponses;
            }

            /// <summary>
            /// Validates one entry and extends the accumulator. The checks run in a fixed order:
            /// count, id, registration plate, display name, then hubo active. The first failure
            /// becomes the result. Validation runs before the accumulator is looked at, so a
            /// failing entry replaces any earlier error, while a passing entry keeps an earlier
            /// error. The final error therefore comes from the last failing entry.
            /// </summary>
            public override FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError> Invoke(FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError> acc, VehicleServerResponseEntry vehicleEntry)
            {
                bool countsAgree;
                // Counts agree only when totalResultCount equals the list length and is above
                // zero. For example, a total of 3 with 2 results gives VehicleResponseValidation
                // on the first entry.
                if (numResponses == this.serverResults.Length)
                {
                    countsAgree = numResponses > 0;
                }
                else
                {
                    countsAgree = false;
                }
                bool countMatch = countsAgree;
                bool idOk = vehicleEntry.id > 0L;
                bool rgnOk = !string.IsNullOrEmpty(vehicleEntry.registrationPlate);
                bool dnameOk = !string.IsNullOrEmpty(vehicleEntry.displayName);
                // Only the hubo's active flag is checked. The other hubo settings are copied across
                // unchecked.
                bool huboOk = vehicleEntry.hubo.active;
                if (countMatch)
                {
                    if (idOk)
                    {
                        if (rgnOk)
                        {
                            if (dnameOk)
                            {
                                if (huboOk)
                                {
                                    // Tag 1 is the Error case of FSharpResult, so an earlier
                                    // failure is passed along without adding this entry.
                                    if (acc.Tag == 1)
                                    {
                                        return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewError(acc.ErrorValue);
                                    }
                                    FSharpList<VehicleResponseEntry> vehicleList = acc.ResultValue;
                                    VehicleHubo respHubo = new VehicleHubo(vehicleEntry.hubo.active, vehicleEntry.hubo.created, vehicleEntry.hubo.huboType, vehicleEntry.hubo.id, vehicleEntry.hubo.lastModified, vehicleEntry.hubo.machine, vehicleEntry.hubo.ownerName, vehicleEntry.hubo.reading, vehicleEntry.hubo.ruchoRequired, vehicleEntry.hubo.serialNumber);
                                    VehicleResponseEntry value = new VehicleResponseEntry(vehicleEntry.id, vehicleEntry.registrationPlate, vehicleEntry.displayName, vehicleEntry.make, vehicleEntry.model, respHubo);
                                    // Cons prepends, so the finished list is in reverse server
                                    // order: results [A; B] give [B; A].
                                    return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewOk(FSharpList<VehicleResponseEntry>.Cons(value, vehicleList));
                                }
                                return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewError(VehicleError.VehicleHuboValidation);
                            }
                            return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewError(VehicleError.VehicleDisplayNameValidation);
                        }
                        return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewError(VehicleError.VehicleRegistrationValidation);
                    }
                    return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewError(VehicleError.VehicleIdValidation);
                }
                return FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewError(VehicleError.VehicleResponseValidation);
            }
        }

        /// <summary>
        /// Adapts toVehicleResponse into a function object for ResultModule.Bind.
        /// </summary>
        [Serializable]
        internal sealed class ToVehicleResponseBinder : FSharpFunc<VehicleServerResponse, FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>>
        {
            [DebuggerNonUserCode]
            internal ToVehicleResponseBinder()
            {
            }

            public override FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError> Invoke(VehicleServerResponse serverResponse)
            {
                return VehicleServicePure.toVehicleResponse(serverResponse);
            }
        }

        /// <summary>
        /// Lifts each WebError into the VehicleWebError case, so HTTP and parse failures share the
        /// VehicleError type.
        /// </summary>
        [Serializable]
        internal sealed class VehicleWebErrorMapper : FSharpFunc<WebError, VehicleError>
        {
            [DebuggerNonUserCode]
            internal VehicleWebErrorMapper()
            {
            }

            public override VehicleError Invoke(WebError arg0)
            {
                return VehicleError.NewVehicleWebError(arg0);
            }
        }

        [Serializable]
        internal sealed partial class VehicleResponseParser : FSharpFunc<string, FSharpResult<VehicleServerResponse, WebError>>
        {
            [DebuggerNonUserCode]
            internal VehicleResponseParser()
            {
            }
        }

        /// <summary>
        /// Authentication comes from the device passphrase and device id, whichever endpoint is
        /// chosen.
        /// </summary>
        public static HttpServiceRequest createVehicleRequest(RequestDeviceDetails request, string orgId, FSharpOption<long> vehicleId)
        {
            AuthUtil.Base64Auth authDetails = AuthUtil.authDetails(request.Passphrase, request.DeviceId);
            string endpoint;
            // A null FSharpOption is None, so with no vehicle id every vehicle for the org is
            // requested.
            if (vehicleId == null)
            {
                endpoint = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("vehicles?orgId=%s")).Invoke(orgId);
            }
            else
            {
                FSharpOption<long> someVehicleId = vehicleId;
                long vehicleIdValue = someVehicleId.Value;
                FSharpFunc<string, FSharpFunc<long, string>> format2 = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<long, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<long, string>>, Unit, string, string, Tuple<string, long>>("vehicles?orgId=%s&vehicleId=%d"));
                // InvokeFast applies both arguments in one call. For example, orgId "abc" and
                // vehicle id 42 give "vehicles?orgId=abc&vehicleId=42".
                endpoint = FSharpFunc<string, long>.InvokeFast<string>(new VehicleServicePure.EndpointFormatter(format2), orgId, vehicleIdValue);
            }
            return HttpServiceRequestUtil.makeGetRequest(new DepotRequest(request.OS, request.AppVersion, request.ServerEnvironment, endpoint, authDetails));
        }

        public static FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError> toVehicleResponse(VehicleServerResponse serverResponse)
        {
            FSharpList<VehicleServerResponseEntry> serverResults = serverResponse.results;
            int numResponses = serverResponse.totalResultCount;
            // Starts from Ok of an empty list. With no results the folder never runs, so the count
            // check is skipped and Ok of an empty list comes back even when totalResultCount is
            // nonzero.
            return ListModule.Fold<VehicleServerResponseEntry, FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>>(new VehicleServicePure.VehicleEntryFolder(serverResults, numResponses), FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError>.NewOk(FSharpList<VehicleResponseEntry>.Empty), serverResults);
        }

        public static FSharpResult<FSharpList<VehicleResponseEntry>, VehicleError> processGetVehiclesResponse(HttpResponse response)
        {
            // Runs innermost first: parse the response, map a WebError to VehicleError, then on Ok
            // convert the entries. An Error at any stage skips the later ones.
            return ResultModule.Bind<VehicleServerResponse, FSharpList<VehicleResponseEntry>, VehicleError>(new VehicleServicePure.ToVehicleResponseBinder(), ResultModule.MapError<WebError, VehicleError, VehicleServerResponse>(new VehicleServicePure.VehicleWebErrorMapper(), HttpServiceResponseUtil.processResponseInternal<VehicleServerResponse>(new VehicleServicePure.VehicleResponseParser(), response)));
        }
    }
}
