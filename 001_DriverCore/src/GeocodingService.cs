/*
 * Reverse geocoding through two providers sits behind IGeocodingService, and each provider returns
 * an F# async that yields an optional Address. The Google path reuses one function object built in
 * the constructor, which holds a reference back to this instance. The HERE Maps path builds a new
 * function from the supplied credentials on every call. The generic reverseGeocode helper packs a
 * request builder, a response parser and a position into a delayed async, so no work starts until
 * the caller runs it.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Driver.Core.Http;
using FSharp.Data;
using Plugin.Geolocator.Abstractions;
using Address = Plugin.Geolocator.Abstractions.Address;

namespace Driver.Core
{
  [Serializable]
  public class GeocodingService : IGeocodingService
  {
    internal ILogger logger;
    internal IHttpService httpService;
    internal IDeviceModel deviceModel;
    internal IAppCenterTrackUtils appCenter;
    /// <summary>
    /// Built once in the constructor and reused for every Google lookup.
    /// </summary>
    internal FSharpFunc<Position, FSharpAsync<FSharpOption<Address>>> googleReverseGeocode;

    public GeocodingService(ILogger logger, IHttpService httpService, IDeviceModel deviceModel, IAppCenterTrackUtils appCenter)
    {
      this.logger = logger;
      this.httpService = httpService;
      this.deviceModel = deviceModel;
      this.appCenter = appCenter;
      // Assigned last, after the four dependencies, so every field is already set when the closure
      // that holds this instance is created.
      googleReverseGeocode = new Startup.GeocodingServiceClosures.GoogleReverseGeocode { @this = this };
    }

    FSharpAsync<FSharpOption<Address>> IGeocodingService.ReverseGeocodeWithGoogle(
      Position position)
    {
      return googleReverseGeocode.Invoke(position);
    }

    FSharpAsync<FSharpOption<Address>> IGeocodingService.ReverseGeocodeWithHereMaps(
      HereMapsCredentials credentials,
      Position position)
    {
      // The credentials arrive with each call, so a new request builder and closure are made every
      // time and then applied to the position.
      return hereMapsReverseGeocode(credentials).Invoke(position);
    }

    /// <summary>
    /// Builds a one-entry dictionary under the key "source" by way of an F# Map. For example, a
    /// value v gives {"source": v}.
    /// </summary>
    internal Dictionary<string, TValue> dictWithDetails<TValue>(
      TValue source)
    {
      return new Dictionary<string, TValue>(MapModule.OfArray(new [] { new Tuple<string, TValue>("source",
          source) }));
    }

    /// <summary>
    /// Sends the "reverseGeocodeRequest" event with one "source" detail set to the given string.
    /// </summary>
    internal void trackUsage(
      string source)
    {
      appCenter.TrackWthArgs("reverseGeocodeRequest", new Dictionary<string, string>(MapModule.OfArray(new [] { new Tuple<string, string>("source",
            source) })));
    }

    /// <summary>
    /// TError must derive from Exception. parseRequest turns a response into either a TResult or an
    /// optional error. createRequest is curried and takes its two doubles one at a time.
    /// </summary>
    internal FSharpAsync<FSharpOption<TResult>> reverseGeocode<
      TResult,
      TError>(
      string source,
      FSharpFunc<double, FSharpFunc<double, HttpServiceRequest>> createRequest,
      FSharpFunc<HttpResponse, FSharpResult<TResult, FSharpOption<TError>>> parseRequest,
      Position position) where TError: Exception
    {
      // Delay holds back the body, which captures all five inputs plus this. Each start of the
      // returned async runs that body anew.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<TResult>>(
        new Startup.GeocodingServiceClosures.ReverseGeocodeBody<TResult, TError> { @this = this, source = source, createRequest = createRequest, parseRequest = parseRequest, position = position });
    }

    internal FSharpFunc<Position, FSharpAsync<FSharpOption<Address>>> hereMapsReverseGeocode(
        HereMapsCredentials credentials)
    {
      FSharpFunc<double, FSharpFunc<double, HttpServiceRequest>> hereMapsFetchRequest =
        new Startup.GeocodingServiceClosures.HereMapsCreateRequest(credentials);
      return new Startup.GeocodingServiceClosures.HereMapsReverseGeocode { @this = this, createRequest = hereMapsFetchRequest };
    }
  }
}
