/*
 * Turns raw HTTP responses from the driver logbook service into F# Result values holding either
 * parsed driver models or a LogbookDriverError. Each public parse method passes the response and a
 * body deserializer to HttpServiceResponseUtil.processResponseInternal. It wraps any WebError as
 * LogbookWebError and binds a successful deserialized value to an internal validation step.
 * toAllDriverResponse folds a name-to-ID dictionary into a list of DriverInfo.
 * toSingleDriverResponse checks one driver record against the requested ID before building the
 * model.
 */
using System;
using System.Collections.Generic;
using FSharp.Data;
using Driver.Core.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Driver.Core.LogbookDriverServicePure;

namespace Driver.Core
{
    public static partial class LogbookDriverServicePure
    {
        internal static FSharpResult<AllDriverResponse, LogbookDriverError>
          toAllDriverResponse(IDictionary <string, long> response)
        {
            // Each entry is checked before the accumulator is looked at. A blank name or an ID
            // that is zero or negative returns a fresh BadDriverEntry even when an earlier entry
            // already failed, so the error that survives is the one for the last bad entry in
            // enumeration order. A valid entry that follows an error just carries that error
            // forward.
            var foldFun = FuncConvert.FromFunc(new Func<FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>, Tuple<string, long>, FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>>((acc, keyValue) =>
            {
                var driverName = keyValue.Item1;
                var driverId = keyValue.Item2;

                if (String.IsNullOrEmpty(driverName))
                {
                    return FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>.NewError(
                      LogbookDriverError.NewBadDriverEntry($"Name: {driverName}; ID: {driverId}"));
                }

                if (driverId <= 0)
                {
                    return FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>.NewError(
                      LogbookDriverError.NewBadDriverEntry($"Name: {driverName}; ID: {driverId}"));
                }

                if (acc.IsOk)
                {
                    var model = acc.ResultValue;
                    // Cons prepends, so the finished list is in reverse enumeration order: entries
                    // A→1 then B→2 yield [B(2); A(1)].
                    return FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>.NewOk(FSharpList<DriverInfo>.Cons(new DriverInfo(driverName, driverId), model));
                }
                else
                {
                    return FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>.NewError(acc.ErrorValue);
                }
            }));

            // Dictionary entries become tuples so the sequence can be turned into an F# list for
            // ListModule.Fold.
            var mapFun = new Func<KeyValuePair<string, long>, Tuple<string, long>>(keyValuePair => new Tuple<string, long>(keyValuePair.Key, keyValuePair.Value));

            var parsedResponse = ListModule.Fold(foldFun,
                                                 FSharpResult<FSharpList<DriverInfo>, LogbookDriverError>.NewOk(FSharpList<DriverInfo>.Empty),
                                                 Microsoft.FSharp.Collections.SeqModule.ToList<Tuple<string, long>>(Microsoft.FSharp.Collections.SeqModule.Map(FuncConvert.FromFunc(mapFun), response)));

            // An empty dictionary folds to Ok of an empty list, which is reported as
            // NoDriversFound rather than as an empty success.
            if (parsedResponse.IsOk && ListModule.IsEmpty(parsedResponse.ResultValue))
            {
                return FSharpResult<AllDriverResponse, LogbookDriverError>.NewError(LogbookDriverError.NoDriversFound);
            }

            if (parsedResponse.IsError)
            {
                return FSharpResult<AllDriverResponse, LogbookDriverError>.NewError(parsedResponse.ErrorValue);
            }

            var validResponse = parsedResponse.ResultValue;
            // Reached only when every entry had a non-empty name and a positive ID.
            return FSharpResult<AllDriverResponse, LogbookDriverError>.NewOk(AllDriverResponse.NewAllDrivers(validResponse));
        }

        public static FSharpResult<AllDriverResponse, LogbookDriverError> parseAllDriverResponse(HttpResponse response)
        {
            // Wraps the internal validator as an F# function for ResultModule.Bind below.
            var processResponseFunc = new Func<IDictionary<string, long>, FSharpResult<AllDriverResponse, LogbookDriverError>>(it => toAllDriverResponse(it));

            // processResponseInternal deserializes the body into a dictionary. Its WebError is
            // lifted into LogbookWebError, and only an Ok dictionary reaches toAllDriverResponse,
            // whose own errors pass through Bind unchanged.
            return ResultModule.Bind(FuncConvert.FromFunc(processResponseFunc),
                                     ResultModule.MapError(FuncConvert.FromFunc<WebError, LogbookDriverError>(error => LogbookDriverError.NewLogbookWebError(error)),
                                                           HttpServiceResponseUtil.processResponseInternal(FuncConvert.FromFunc<string, FSharpResult<IDictionary<string, long>, WebError>>(driversResponse => HttpUtil.DeserializeToDictionary(driversResponse)),
                                                                                                           response)));
        }

        internal static FSharpResult<SingleDriverModelResponse, LogbookDriverError>
          toSingleDriverResponse(long expectedDriverId, SingleDriverServerResponse response)
        {
            // The checks run in a fixed order and the first failure wins. A record with the wrong
            // ID and an empty licence returns InvalidDriverId, not InvalidDriverLicense.
            var responseIdMatchesExpectedDriverId = response.driver.driver_identifier == expectedDriverId;
            if (!responseIdMatchesExpectedDriverId)
            {
                return FSharpResult<SingleDriverModelResponse, LogbookDriverError>
                  .NewError(LogbookDriverError.InvalidDriverId);
            }

            // A null licence number counts as invalid the same as an empty one.
            var validLicense = !String.IsNullOrEmpty(response.driver.license_number);
            if (!validLicense)
            {
                return FSharpResult<SingleDriverModelResponse, LogbookDriverError>
                  .NewError(LogbookDriverError.InvalidDriverLicense);
            }

            // A null or empty pin hash is rejected after the ID and licence have both passed.
            var validPinHash = !String.IsNullOrEmpty(response.driver.pin_hash);
            if (!validPinHash)
            {
                return FSharpResult<SingleDriverModelResponse, LogbookDriverError>
                  .NewError(LogbookDriverError.InvalidPinHash);
            }

            var driverIdentifier = response.driver.driver_identifier;
            var associated = response.driver.associated;
            var licenseNumber = response.driver.license_number;
            var licenseCountry = response.driver.issuing_country;
            var givenNames = response.driver.given_names;
            var familyName = response.driver.family_name;
            var pinHash = response.driver.pin_hash;
            var active = response.driver.active;
            // An empty or null settings.timeZoneId falls back to "Pacific/Auckland".
            var timezone = string.IsNullOrEmpty(response.settings.timeZoneId) ? "Pacific/Auckland" : response.settings.timeZoneId;

            // Arguments are positional, and their order differs from the reads above: familyName
            // comes before givenNames, and the flag passed is the negation of active.
            var validResponse = new SingleDriverModelResponse(driverIdentifier,
                                                              associated,
                                                              licenseNumber,
                                                              familyName,
                                                              givenNames,
                                                              licenseCountry,
                                                              pinHash,
                                                              !active,
                                                              timezone);
            return FSharpResult<SingleDriverModelResponse, LogbookDriverError>.NewOk(validResponse);
        }

        public static FSharpResult<SingleDriverModelResponse, LogbookDriverError>
          parseSingleDriverResponse(HttpResponse response, long driverId)
        {
            // The closure captures driverId so the deserialized record is compared with the ID the
            // caller requested.
            var processResponseFunc = new Func<SingleDriverServerResponse, FSharpResult<SingleDriverModelResponse, LogbookDriverError>>(it => toSingleDriverResponse(driverId, it));

            // This follows the same pipeline as parseAllDriverResponse, except the body is
            // deserialized into SingleDriverServerResponse. Transport or deserialization failures
            // become LogbookWebError, and validation failures come from toSingleDriverResponse.
            return ResultModule.Bind(FuncConvert.FromFunc(processResponseFunc),
                                     ResultModule.MapError(FuncConvert.FromFunc<WebError, LogbookDriverError>(error => LogbookDriverError.NewLogbookWebError(error)),
                                                           HttpServiceResponseUtil.processResponseInternal(FuncConvert.FromFunc<string, FSharpResult<SingleDriverServerResponse, WebError>>(singleDriverResponse => HttpUtil.DeserializeTo<SingleDriverServerResponse>(singleDriverResponse)),
                                                                                                           response)));
        }
    }
}
