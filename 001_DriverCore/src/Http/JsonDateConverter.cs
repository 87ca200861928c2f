/*
 * Writes DateTime values with ToDepotString and leaves every other value to the ISO date converter
 * this class extends.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Driver.Core.Utils;
using FSharp.Data;
using Driver.Core.Http;

namespace Driver.Core.Http
{
    [Serializable]
    public class JsonDateConverter : IsoDateTimeConverter {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null and non-DateTime values fail this match and go to the base writer.
            if(value is DateTime dt) {
                writer.WriteValue(dt.ToDepotString());
            }
            else{
                base.WriteJson(writer, value, serializer);
            }
        }
    }
}
