/*
 * Turns a device activation JSON object into a DeviceActivationModel, and the reverse direction
 * throws NotImplementedException. fromJson visits every key once and copies the string fields
 * through JsonHelper. It converts the vehicle id and scans the modules array to switch on feature
 * flags. Keys it does not recognise fall to the default case and are ignored.
 */
using System;
using System.Json;
using MelreNex.Core.Shared.Managers.Converters;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Utils;

namespace MelreNex.Core.NZ.Managers.Converters
{
    public class ActivationModelJsonConverter : IJsonObjectConverter<DeviceActivationModel>
    {
        public JsonObject toJson(DeviceActivationModel model)
        {
            throw new NotImplementedException("Only conversion form JSON to DeviceActivationModel is currently supported.");
        }

        public DeviceActivationModel fromJson(JsonObject jsonData)
        {
            // A null input yields null rather than an empty model.
            if (jsonData == null)
            {
                return null;
            }

            DeviceActivationModel model = new DeviceActivationModel();

            foreach (string key in jsonData.Keys)
            {
                // Keys holding a null value are skipped, so that property keeps whatever value the
                // model was constructed with, and continue moves the foreach on to the next key.
                if (jsonData[key] == null)
                {
                    continue;
                }

                switch (key)
                {
                    case "passphrase":
                        model.Passphrase = JsonHelper.GetJsonString(jsonData, key);
                        break;

                    case "locale":
                        model.Locale = JsonHelper.GetJsonString(jsonData, key);
                        break;

                    case "orgId":
                        model.OrganisationId = JsonHelper.GetJsonString(jsonData, key);
                        break;

                    case "orgName":
                        model.OrganisationName = JsonHelper.GetJsonString(jsonData, key);
                        break;

                    case "vehicleId":
                        JsonValue vehicleId = jsonData[key];
                        if (vehicleId == null)
                        {
                            continue;
                        }
                        // This explicit JsonValue conversion expects a numeric value.
                        model.AssociatedVehicleId = (long)vehicleId;
                        break;

                    case "modules":
                        // The value must be a JSON array, because any other JSON type makes this
                        // cast throw InvalidCastException.
                        JsonArray modules = (JsonArray)jsonData[key];
                        if (modules == null)
                        {
                            continue;
                        }

                        // Module names are compared as serialized JSON text, so each constant is
                        // wrapped in a JsonPrimitive to give it the same quoted form that a string
                        // element's ToString produces, for example "LOGBOOK" including its quotes.
                        string logbook = new JsonPrimitive("LOGBOOK").ToString();
                        string messaging = new JsonPrimitive("MESSAGING").ToString();
                        string casualUser = new JsonPrimitive("CASUAL_USER").ToString();
                        string vehicleMessaging = new JsonPrimitive("VEHICLE_MESSAGING").ToString();

                        // Each recognised name only ever sets its flag to true, so duplicates are
                        // harmless, and unknown names or non-string elements change nothing. A
                        // module absent from the array does not clear its flag here.
                        for (int i = 0; i < modules.Count; i++)
                        {
                            if (modules[i].ToString().Equals(messaging))
                            {
                                model.IsMessagingEnabled = true;
                            }
                            else if (modules[i].ToString().Equals(logbook))
                            {
                                model.IsLogbookEnabled = true;
                            }
                            else if (modules[i].ToString().Equals(casualUser))
                            {
                                model.IsCasualUser = true;
                            }
                            else if (modules[i].ToString().Equals(vehicleMessaging))
                            {
                                model.IsVehicleMessaging = true;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }

            return model;
        }
    }
}
