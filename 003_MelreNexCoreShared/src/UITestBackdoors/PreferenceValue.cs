/*
 * Holds named preference values of five kinds as JSON-serializable objects, plus a list wrapper
 * for carrying several at once. Each typed constructor sets the name, a Type tag and only the
 * matching value field. The other value fields keep their defaults, so readers must switch on Type
 * to know which field counts.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.UITestBackdoors
{
    public class PreferenceValue
    {
        public PreferenceValue(string name, float value)
        {
            Name = name;
            Type = PreferenceType.Float;
            FloatValue = value;
        }
        public PreferenceValue(string name, long value)
        {
            Name = name;
            Type = PreferenceType.Long;
            LongValue = value;
        }
        public PreferenceValue(string name, string value)
        {
            Name = name;
            Type = PreferenceType.String;
            StringValue = value;
        }
        public PreferenceValue(string name, bool value)
        {
            Name = name;
            Type = PreferenceType.Boolean;
            BooleanValue = value;
        }
        public PreferenceValue(string name, int value)
        {
            Name = name;
            Type = PreferenceType.Int;
            IntValue = value;
        }

        /// <summary>
        /// Newtonsoft.Json uses this empty constructor and then fills properties through their
        /// setters, so the tag and fields come only from the JSON.
        /// </summary>
        [JsonConstructor]
        public PreferenceValue()
        {
        }

        public string Name { get; set; }
        public PreferenceType Type { get; set; }
        public float FloatValue { get; set; }
        public long LongValue { get; set; }
        public string StringValue { get; set; }
        public bool BooleanValue { get; set; }
        public int IntValue { get; set; }
    }
    public class PreferenceValues
    {
        public PreferenceValues(IEnumerable<PreferenceValue> values)
        {
            // ToList copies the sequence once, so later changes to the source do not reach Values;
            // a null argument throws.
            Values = values.ToList();
        }

        [JsonConstructor]
        public PreferenceValues()
        {
        }

        public List<PreferenceValue> Values { get; set; }
    }
}
