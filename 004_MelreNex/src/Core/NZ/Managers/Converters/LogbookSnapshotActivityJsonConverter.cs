/*
 * Builds the JsonObject for one snapshot activity in the depot's field names. The identifying and
 * duration fields are always written, even when their value is null. The caller is left to add the
 * activity's notes.
 */
using System.Json;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;

namespace MelreNex.Core.NZ.Managers.Converters
{
    /// <summary>
    /// One activity of a snapshot as the depot takes it; the caller adds its notes.
    /// </summary>
    public class LogbookSnapshotActivityJsonConverter
    {
        /// <summary>
        /// The depot's field names are fixed here, so renaming a key changes what the depot
        /// receives.
        /// </summary>
        public JsonObject toJson(LogbookSnapshotActivityModel model)
        {
            var json = new JsonObject
            {
                ["id"] = model.ID,
                ["eventType"] = model.EventType,
                ["eventSubType"] = model.EventSubType,
                ["entryType"] = model.EntryType,
                ["durationMinutes"] = model.DurationMinutes,
                ["workDurationMinutes"] = model.WorkDurationMinutes,
                ["readableLocation"] = model.ReadableLocation,
                ["readableLocationExtra"] = model.ReadableLocationExtra,
                ["orderHint"] = model.OrderHint,
                ["vehicleReg"] = model.VehicleReg
            };
            // Each optional value is written only when present, so the key is left out entirely
            // rather than sent as null. Times are written as ISO 8601 strings.
            if (model.StartTime.HasValue) json["startTime"] = model.StartTime.Value.ToIso8601Format();
            if (model.EndTime.HasValue) json["endTime"] = model.EndTime.Value.ToIso8601Format();
            if (model.OdometerReading.HasValue) json["odometerReading"] = model.OdometerReading.Value;
            if (model.Latitude.HasValue) json["latitude"] = model.Latitude.Value;
            if (model.Longitude.HasValue) json["longitude"] = model.Longitude.Value;
            return json;
        }
    }
}
