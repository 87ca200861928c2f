/*
 * Builds, runs and interprets the HTTP requests for all logbook drivers or for a single one,
 * mapping each outcome to an F# Result carrying LogbookDriverError. withRequestDetails feeds
 * allDriverRequest, whose async response parseAllDrivers parses and passAllDriverResponse
 * forwards. handleAllDriversError reports a failure and yields an Error. fetchSingleDriver awaits
 * one request, parses it through parseSingleDriver and routes exceptions to
 * reportSingleDriverException, with all reporting going through webErrorReporter.
 */
namespace Driver.Core
{
    using System;
    using global::FSharp.Data;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using AllDriverResult = Microsoft.FSharp.Core.FSharpResult<Driver.Core.AllDriverResponse, Driver.Core.LogbookDriverError>;
    using SingleDriverResult = Microsoft.FSharp.Core.FSharpResult<Driver.Core.SingleDriverModelResponse, Driver.Core.LogbookDriverError>;

    partial class LogbookDriverService
    {
        internal static Func<string, string, string> keyStoreLookup(IKeyStoreManager keyStore)
        {
            return (key, fallback) => keyStore.GetValue(key, fallback);
        }

        /// <summary>
        /// The returned delegate reads deviceModel.IsOnline on each call, so it reflects the
        /// current state rather than the state when onlineCheck ran.
        /// </summary>
        internal Func<bool> onlineCheck()
        {
            return () => deviceModel.IsOnline;
        }

        /// <summary>
        /// Pairs orgId with fresh request details. When createRequestDetails fails, its exception
        /// becomes a LogbookMethodException error and orgId is dropped.
        /// </summary>
        internal FSharpResult<Tuple<string, Http.RequestDeviceDetails>, LogbookDriverError> withRequestDetails(string orgId)
        {
            FSharpResult<Http.RequestDeviceDetails, Exception> details = createRequestDetails();
            if (details.IsOk)
            {
                return FSharpResult<Tuple<string, Http.RequestDeviceDetails>, LogbookDriverError>.NewOk(new Tuple<string, Http.RequestDeviceDetails>(orgId, details.ResultValue));
            }
            return FSharpResult<Tuple<string, Http.RequestDeviceDetails>, LogbookDriverError>.NewError(LogbookDriverError.NewLogbookMethodException(details.ErrorValue));
        }

        /// <summary>
        /// MakeRequest yields an option: None becomes a LogbookWebError of DeviceOffline, and Some
        /// carries the async response as Ok.
        /// </summary>
        internal FSharpResult<FSharpAsync<HttpResponse>, LogbookDriverError> allDriverRequest(Tuple<string, Http.RequestDeviceDetails> orgAndDetails)
        {
            string orgId = orgAndDetails.Item1;
            Http.RequestDeviceDetails details = orgAndDetails.Item2;
            return Option.toResult<LogbookDriverError, FSharpAsync<HttpResponse>>(
                LogbookDriverError.NewLogbookWebError(Http.WebError.DeviceOffline),
                httpService.MakeRequest(isOnline, LogbookDriverServicePure.createAllDriverRequest(details, orgId)));
        }

        /// <summary>
        /// The request is awaited only when the returned computation runs, and only then is the
        /// response parsed.
        /// </summary>
        internal static FSharpAsync<AllDriverResult> parseAllDrivers(FSharpAsync<HttpResponse> request)
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Bind(request, (HttpResponse response) =>
                    AsyncFlow.Return(LogbookDriverServicePure.parseAllDriverResponse(response))));
        }

        internal static FSharpAsync<AllDriverResult> passAllDriverResponse(FSharpAsync<AllDriverResult> allDriverResponse)
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Bind(allDriverResponse, (AllDriverResult result) =>
                {
                    // Both branches rebuild the result with its own value, so Ok and Error reach
                    // the caller unchanged.
                    if (result.IsError)
                    {
                        return AsyncFlow.Return(AllDriverResult.NewError(result.ErrorValue));
                    }
                    return AsyncFlow.Return(AllDriverResult.NewOk(result.ResultValue));
                }));
        }

        /// <summary>
        /// Always yields an Error. Reporting happens inside Delay, so it fires each time the
        /// computation runs, not when this method is called.
        /// </summary>
        internal FSharpAsync<AllDriverResult> handleAllDriversError(FSharpList<Tuple<string, string>> reportingData, LogbookDriverError e)
        {
            return AsyncFlow.Delay(() =>
            {
                LogbookDriverError error = e;
                if (e is LogbookDriverError.LogbookWebError webError)
                {
                    // Offline failures are only tracked as an event with the reporting data. Other
                    // web errors are reported under the AllLogbookDrivers label.
                    if (webError.Item.IsDeviceOffline)
                    {
                        webErrorReporter.TrackWthArgs("Device Offline - Failed http call", Map.toIDictionary<string, string>(reportingData));
                    }
                    else
                    {
                        webErrorReporter.ReportWebError("AllLogbookDrivers", webError.Item);
                    }
                }
                else if (e is LogbookDriverError.LogbookMethodException methodException)
                {
                    webErrorReporter.Report(methodException.Item, Map.toIDictionary<string, string>(reportingData));
                    // The error is rebuilt around the same exception. Errors of any other case
                    // pass through without being reported.
                    error = LogbookDriverError.NewLogbookMethodException(methodException.Item);
                }
                return AsyncFlow.Return(AllDriverResult.NewError(error));
            });
        }

        /// <summary>
        /// Parses synchronously and returns an already-completed async. A web error is reported as
        /// it is, and any other error is reported as a new malformed-response exception. In both
        /// cases the original error is still what gets returned.
        /// </summary>
        internal FSharpAsync<SingleDriverResult> parseSingleDriver(HttpResponse response, long driverId, FSharpList<Tuple<string, string>> reportingData)
        {
            SingleDriverResult parsed = LogbookDriverServicePure.parseSingleDriverResponse(response, driverId);
            SingleDriverResult result;
            if (parsed.IsError)
            {
                LogbookDriverError error = parsed.ErrorValue;
                if (error is LogbookDriverError.LogbookWebError webError)
                {
                    webErrorReporter.ReportWebError("SingleLogbookDriver", webError.Item);
                }
                else
                {
                    LogbookDriverException malformed = new LogbookDriverException("Malformed response from server");
                    // The raw response text goes in front of the caller's reporting data, so
                    // [("k", "v")] becomes [("Http Response", text); ("k", "v")].
                    var data = Map.toIDictionary<string, string>(FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("Http Response", response.ToString()), reportingData));
                    webErrorReporter.Report(malformed, data);
                }
                result = SingleDriverResult.NewError(error);
            }
            else
            {
                result = SingleDriverResult.NewOk(parsed.ResultValue);
            }
            return AsyncFlow.Return(result);
        }

        internal FSharpAsync<SingleDriverResult> fetchSingleDriver(FSharpAsync<HttpResponse> request, long driverId, FSharpList<Tuple<string, string>> reportingData)
        {
            // The inner Delay places the Bind inside TryWith. An exception raised while awaiting
            // the request or while parsing and reporting the response is then reported and turned
            // into an Error instead of failing the workflow.
            return AsyncFlow.Delay(() =>
                AsyncFlow.TryWith(
                    AsyncFlow.Delay(() => AsyncFlow.Bind(request, (HttpResponse response) => parseSingleDriver(response, driverId, reportingData))),
                    ex => reportSingleDriverException(reportingData, ex)));
        }

        /// <summary>
        /// Reports the exception with the reporting data at once and wraps it as a
        /// LogbookMethodException error.
        /// </summary>
        internal FSharpAsync<SingleDriverResult> reportSingleDriverException(FSharpList<Tuple<string, string>> reportingData, Exception ex)
        {
            webErrorReporter.Report(ex, Map.toIDictionary<string, string>(reportingData));
            return AsyncFlow.Return(SingleDriverResult.NewError(LogbookDriverError.NewLogbookMethodException(ex)));
        }

        internal static FSharpAsync<SingleDriverResult> offlineSingleDriver()
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Return(SingleDriverResult.NewError(LogbookDriverError.NewLogbookWebError(Http.WebError.DeviceOffline))));
        }

        internal static FSharpAsync<SingleDriverResult> singleDriverFailure(Exception e)
        {
            return AsyncFlow.Delay(() =>
                AsyncFlow.Return(SingleDriverResult.NewError(LogbookDriverError.NewLogbookMethodException(e))));
        }
    }
}
