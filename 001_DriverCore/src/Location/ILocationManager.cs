/*
 * Contract for location work: a GPS fix by accuracy flag and caller name, a current location
 * string, GPS tracking properties, setup and priming, and all positions.
 */
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Segment.Model;

namespace Driver.Core.Location
{
    public interface ILocationManager
    {
        Task<DeviceLocation> GetGpsLocation(bool isHighAccuracy, string methodName);
        Task<string> GetCurrentLocation();
        void SendSegmentTrackGps(Properties p);
        void Init();
        void PrimeLocation();
        FSharpAsync<FSharpList<Position>> GetAllPositions();
    }
}
