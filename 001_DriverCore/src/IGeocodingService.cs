/*
 * Contract for turning a position into an address, either through Google or through HERE Maps with
 * credentials; each returns an async optional address.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Plugin.Geolocator.Abstractions;

namespace Driver.Core
{
    public interface IGeocodingService
    {
        FSharpAsync<FSharpOption<Address>> ReverseGeocodeWithGoogle(Position position);
        FSharpAsync<FSharpOption<Address>> ReverseGeocodeWithHereMaps(HereMapsCredentials credentials, Position position);
    }
}
