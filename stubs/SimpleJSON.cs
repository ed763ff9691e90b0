// Stand-in for SimpleJSON, the JSON library that GameManager and RankManager call: a small node
// tree whose parsing and writing hand on to System.Text.Json. A missing key or index gives an
// empty node. Numbers are read and written culture-invariant.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
                return JSONNode.From(doc.RootElement);
        }
    }

    /// <summary>
    /// A plain JSONNode is the empty node: Value "", numbers 0, Count 0, AsArray an empty array.
    /// </summary>
    public class JSONNode
    {
        public virtual JSONNode this[string aKey] { get { return new JSONNode(); } }
        public virtual JSONNode this[int aIndex] { get { return new JSONNode(); } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return string.Empty; } }
        public virtual JSONArray AsArray { get { return new JSONArray(); } }

        public int AsInt { get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; } }
        public float AsFloat { get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f; } }
        public double AsDouble { get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0d; } }
        /// <summary>
        /// Only the text "true" gives true here, unlike SimpleJSON, whose AsBool also gives true
        /// for any non-empty value that is not "true" or "false".
        /// </summary>
        public bool AsBool { get { return bool.TryParse(Value, out bool v) && v; } }

        public virtual void Add(string aKey, JSONNode aItem) { }
        public void Add(JSONNode aItem) { Add(null, aItem); }

        public static implicit operator JSONNode(string s) { return new JSONData(s, true); }

        /// <summary>The node as JSON text.</summary>
        public override string ToString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) Write(writer);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        internal virtual void Write(Utf8JsonWriter writer) { writer.WriteNullValue(); }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass c = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject()) c.Add(p.Name, From(p.Value));
                    return c;
                case JsonValueKind.Array:
                    JSONArray a = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray()) a.Add(From(item));
                    return a;
                case JsonValueKind.String:
                    return new JSONData(e.GetString(), true);
                case JsonValueKind.Null:
                    return new JSONNode();
                default:
                    return new JSONData(e.GetRawText(), false);
            }
        }
    }

    /// <summary>
    /// A string, or a number or true/false kept as its JSON text.
    /// </summary>
    public class JSONData : JSONNode
    {
        readonly string value;
        readonly bool isString;

        public JSONData(string value, bool isString) { this.value = value; this.isString = isString; }

        public override string Value { get { return value; } }

        internal override void Write(Utf8JsonWriter writer)
        {
            if (isString) writer.WriteStringValue(value); else writer.WriteRawValue(value);
        }
    }

    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string aKey] { get { return items.Where(p => p.Key == aKey).Select(p => p.Value).FirstOrDefault() ?? new JSONNode(); } }
        public override int Count { get { return items.Count; } }

        public override void Add(string aKey, JSONNode aItem)
        {
            // Adding a key that is already present moves it to the end here, while SimpleJSON
            // keeps it in its place. A null key, as Add(item) passes, replaces the earlier
            // null-keyed item, while SimpleJSON stores each one under a new generated key.
            items.RemoveAll(p => p.Key == aKey);
            items.Add(new KeyValuePair<string, JSONNode>(aKey, aItem));
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, JSONNode> p in items)
            {
                writer.WritePropertyName(p.Key);
                p.Value.Write(writer);
            }
            writer.WriteEndObject();
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : new JSONNode(); } }
        public override int Count { get { return items.Count; } }
        public override JSONArray AsArray { get { return this; } }

        public override void Add(string aKey, JSONNode aItem) { items.Add(aItem); }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (JSONNode item in items) item.Write(writer);
            writer.WriteEndArray();
        }
    }
}
