/*
 * Per-driver settings keyed by a string Id that each constructor fills with a new GUID. The JSON
 * carries only timeZoneId and driverId; the Id stays local. TimeZone turns the stored id into a
 * TimeZoneInfo when read.
 */
using MelreNex.Core.Shared.Repository.Attributes;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;
using System;

namespace MelreNex.Core.Shared.Models
{
    public class DriverSettingsModel : IBaseUuidModel
    {
        public DriverSettingsModel()
        {
            // Id is JsonIgnore'd, so an instance built from JSON gets a fresh GUID here rather
            // than one from the payload.
            Id = Guid.NewGuid().ToString();
        }

        public DriverSettingsModel(string timeZoneId, long driverId)
        {
            TimeZoneId = timeZoneId;
            DriverId = driverId;
            Id = Guid.NewGuid().ToString();
        }

        [JsonProperty("timeZoneId")]
        public string TimeZoneId { get; set; }

        [JsonProperty("driverId")]
        public long DriverId { get; set; }

		/// <summary>
		/// Computed on every read and neither stored nor serialised.
		/// </summary>
		[Ignore]
		[JsonIgnore]
        public TimeZoneInfo TimeZone
        {
            get
            {
                // An empty or null id falls back to the device zone; an id the system does not
                // know makes FindSystemTimeZoneById throw TimeZoneNotFoundException.
                if (string.IsNullOrEmpty(TimeZoneId))
                    return TimeZoneInfo.Local;
                else
                    return TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId);
            }
        }

        [JsonIgnore]
        [PrimaryKey]
        public string Id { get; set; }
    }
}
