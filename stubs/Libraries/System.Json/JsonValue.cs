// Stand-in for System.Json (JsonValue, JsonObject, JsonArray, JsonPrimitive), kept over
// System.Text.Json.Nodes: text is parsed and written by System.Text.Json, the values are held in
// System.Json's shapes (JSON null is a C# null, primitives convert explicitly and implicitly).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace System.Json
{
    public enum JsonType
    {
        String,
        Number,
        Object,
        Array,
        Boolean
    }

    public abstract class JsonValue : IEnumerable
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public abstract JsonType JsonType { get; }

        public virtual int Count => throw new InvalidOperationException();

        public virtual JsonValue this[string key]
        {
            get { throw new InvalidOperationException(); }
            set { throw new InvalidOperationException(); }
        }

        public virtual JsonValue this[int index]
        {
            get { throw new InvalidOperationException(); }
            set { throw new InvalidOperationException(); }
        }

        public virtual bool ContainsKey(string key) => throw new InvalidOperationException();

        public static JsonValue Parse(string jsonString) => FromNode(JsonNode.Parse(jsonString));

        public static JsonValue Load(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return Parse(reader.ReadToEnd());
        }

        internal static JsonValue FromNode(JsonNode node)
        {
            if (node == null)
                return null;
            if (node is System.Text.Json.Nodes.JsonObject obj)
                return new JsonObject(obj.Select(p => new KeyValuePair<string, JsonValue>(p.Key, FromNode(p.Value))).ToArray());
            if (node is System.Text.Json.Nodes.JsonArray arr)
                return new JsonArray(arr.Select(FromNode).ToArray());
            var element = node.GetValue<JsonElement>();
            switch (element.ValueKind)
            {
                case JsonValueKind.String: return new JsonPrimitive(element.GetString());
                case JsonValueKind.True: return new JsonPrimitive(true);
                case JsonValueKind.False: return new JsonPrimitive(false);
                case JsonValueKind.Null: return null;
                default:
                    long l;
                    decimal m;
                    if (element.TryGetInt64(out l)) return new JsonPrimitive(l);
                    if (element.TryGetDecimal(out m)) return new JsonPrimitive(m);
                    return new JsonPrimitive(element.GetDouble());
            }
        }

        internal abstract JsonNode ToNode();

        internal static JsonNode ToNode(JsonValue value) => value?.ToNode();

        public override string ToString() => ToNode().ToJsonString(Options);

        IEnumerator IEnumerable.GetEnumerator() => throw new InvalidOperationException();

        static object PrimitiveOf(JsonValue value)
        {
            var primitive = value as JsonPrimitive;
            // A null value ends in InvalidCastException here, where System.Json's explicit
            // conversions throw ArgumentNullException.
            if (primitive == null)
                throw new InvalidCastException("Not a JSON primitive: " + value?.JsonType);
            return primitive.Value;
        }

        /// <summary>
        /// Only these eight implicit conversions exist here; System.Json also converts from byte,
        /// char, short, the unsigned types, DateTimeOffset, Guid, TimeSpan and Uri.
        /// </summary>
        public static implicit operator JsonValue(bool value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(int value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(long value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(float value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(double value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(decimal value) => new JsonPrimitive(value);
        public static implicit operator JsonValue(string value) => value == null ? null : new JsonPrimitive(value);
        public static implicit operator JsonValue(DateTime value) => new JsonPrimitive(value);

        public static explicit operator bool(JsonValue value) => Convert.ToBoolean(PrimitiveOf(value), CultureInfo.InvariantCulture);
        public static explicit operator int(JsonValue value) => Convert.ToInt32(PrimitiveOf(value), CultureInfo.InvariantCulture);
        public static explicit operator long(JsonValue value) => Convert.ToInt64(PrimitiveOf(value), CultureInfo.InvariantCulture);
        public static explicit operator float(JsonValue value) => Convert.ToSingle(PrimitiveOf(value), CultureInfo.InvariantCulture);
        public static explicit operator double(JsonValue value) => Convert.ToDouble(PrimitiveOf(value), CultureInfo.InvariantCulture);
        public static explicit operator decimal(JsonValue value) => Convert.ToDecimal(PrimitiveOf(value), CultureInfo.InvariantCulture);
        public static explicit operator DateTime(JsonValue value) => Convert.ToDateTime(PrimitiveOf(value), CultureInfo.InvariantCulture);

        public static explicit operator string(JsonValue value)
        {
            return value == null ? null : Convert.ToString(PrimitiveOf(value), CultureInfo.InvariantCulture);
        }
    }

    public class JsonPrimitive : JsonValue
    {
        public JsonPrimitive(bool value) { Value = value; }
        public JsonPrimitive(int value) { Value = value; }
        public JsonPrimitive(long value) { Value = value; }
        public JsonPrimitive(float value) { Value = value; }
        public JsonPrimitive(double value) { Value = value; }
        public JsonPrimitive(decimal value) { Value = value; }
        public JsonPrimitive(string value) { Value = value; }
        public JsonPrimitive(DateTime value) { Value = value; }

        public object Value { get; }

        public override JsonType JsonType =>
            Value is bool ? JsonType.Boolean : Value is string || Value is DateTime ? JsonType.String : JsonType.Number;

        internal override JsonNode ToNode()
        {
            switch (Value)
            {
                case bool b: return System.Text.Json.Nodes.JsonValue.Create(b);
                case int i: return System.Text.Json.Nodes.JsonValue.Create(i);
                case long l: return System.Text.Json.Nodes.JsonValue.Create(l);
                case float f: return System.Text.Json.Nodes.JsonValue.Create(f);
                case double d: return System.Text.Json.Nodes.JsonValue.Create(d);
                case decimal m: return System.Text.Json.Nodes.JsonValue.Create(m);
                case DateTime t: return System.Text.Json.Nodes.JsonValue.Create(t);
                default: return System.Text.Json.Nodes.JsonValue.Create((string)Value);
            }
        }
    }

    public class JsonObject : JsonValue, IDictionary<string, JsonValue>
    {
        /// <summary>
        /// A plain Dictionary, so keys are not sorted when enumerated or written by ToString;
        /// System.Json's JsonObject keeps them in a SortedDictionary ordered by key.
        /// </summary>
        readonly Dictionary<string, JsonValue> map = new Dictionary<string, JsonValue>();

        public JsonObject(params KeyValuePair<string, JsonValue>[] items)
        {
            foreach (var item in items)
                map[item.Key] = item.Value;
        }

        public override JsonType JsonType => JsonType.Object;

        public override int Count => map.Count;

        public override JsonValue this[string key]
        {
            get { return map[key]; }
            set { map[key] = value; }
        }

        public override bool ContainsKey(string key) => map.ContainsKey(key);

        public ICollection<string> Keys => map.Keys;

        public ICollection<JsonValue> Values => map.Values;

        public bool IsReadOnly => false;

        public void Add(string key, JsonValue value) => map.Add(key, value);

        public void Add(KeyValuePair<string, JsonValue> item) => map.Add(item.Key, item.Value);

        public bool Remove(string key) => map.Remove(key);

        public bool Remove(KeyValuePair<string, JsonValue> item) => map.Remove(item.Key);

        public bool TryGetValue(string key, out JsonValue value) => map.TryGetValue(key, out value);

        public void Clear() => map.Clear();

        public bool Contains(KeyValuePair<string, JsonValue> item) => ((ICollection<KeyValuePair<string, JsonValue>>)map).Contains(item);

        public void CopyTo(KeyValuePair<string, JsonValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, JsonValue>>)map).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<string, JsonValue>> GetEnumerator() => map.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => map.GetEnumerator();

        internal override JsonNode ToNode()
        {
            var node = new System.Text.Json.Nodes.JsonObject();
            foreach (var item in map)
                node[item.Key] = ToNode(item.Value);
            return node;
        }
    }

    public class JsonArray : JsonValue, IList<JsonValue>
    {
        readonly List<JsonValue> list = new List<JsonValue>();

        public JsonArray(params JsonValue[] items)
        {
            list.AddRange(items);
        }

        public override JsonType JsonType => JsonType.Array;

        public override int Count => list.Count;

        public override JsonValue this[int index]
        {
            get { return list[index]; }
            set { list[index] = value; }
        }

        public bool IsReadOnly => false;

        public void Add(JsonValue item) => list.Add(item);

        public void Clear() => list.Clear();

        public bool Contains(JsonValue item) => list.Contains(item);

        public void CopyTo(JsonValue[] array, int arrayIndex) => list.CopyTo(array, arrayIndex);

        public int IndexOf(JsonValue item) => list.IndexOf(item);

        public void Insert(int index, JsonValue item) => list.Insert(index, item);

        public bool Remove(JsonValue item) => list.Remove(item);

        public void RemoveAt(int index) => list.RemoveAt(index);

        public IEnumerator<JsonValue> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();

        internal override JsonNode ToNode()
        {
            var node = new System.Text.Json.Nodes.JsonArray();
            foreach (var item in list)
                node.Add(ToNode(item));
            return node;
        }
    }
}
