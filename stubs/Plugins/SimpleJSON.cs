// Stand-in for SimpleJSON (reading only), with the parsing handed to System.Text.Json. As in SimpleJSON, values
// are kept as text (AsInt/AsFloat convert, 0 when they can't), a missing key or index gives a node that equals
// null and reads as "", and ToString() gives the node back as JSON text.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

    public class JSONNode
    {
        private readonly string m_Value;
        private readonly bool m_Quoted;

        internal JSONNode(string value, bool quoted)
        {
            m_Value = value;
            m_Quoted = quoted;
        }

        public virtual JSONNode this[int aIndex] { get { return Missing; } }

        public virtual JSONNode this[string aKey] { get { return Missing; } }

        public virtual string Value { get { return m_Value; } }

        public virtual int Count { get { return 0; } }

        public int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
        }

        public float AsFloat
        {
            get
            {
                float v;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
            }
        }

        public JSONArray AsArray { get { return this as JSONArray; } }

        internal static readonly JSONNode Missing = new JSONNode(string.Empty, true);

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null && ReferenceEquals(a, Missing))
            {
                return true;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return m_Quoted ? JsonSerializer.Serialize(m_Value) : m_Value;
        }

        // Empty text parses to null, as in SimpleJSON; text that is not JSON is taken as one plain value.
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                {
                    return From(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return new JSONNode(aJSON.Trim(), true);
            }
        }

        private static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Array:
                    return new JSONArray(e.EnumerateArray().Select(From).ToList());
                case JsonValueKind.Object:
                    Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dict[p.Name] = From(p.Value);
                    }
                    return new JSONClass(dict);
                case JsonValueKind.String:
                    return new JSONNode(e.GetString(), true);
                case JsonValueKind.Null:
                    return Missing;
                default:
                    return new JSONNode(e.GetRawText(), false);
            }
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List;

        internal JSONArray(List<JSONNode> list) : base(string.Empty, false)
        {
            m_List = list;
        }

        public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : Missing; } }

        public override int Count { get { return m_List.Count; } }

        public override string ToString()
        {
            return "[" + string.Join(",", m_List) + "]";
        }
    }

    public class JSONClass : JSONNode
    {
        private readonly Dictionary<string, JSONNode> m_Dict;

        internal JSONClass(Dictionary<string, JSONNode> dict) : base(string.Empty, false)
        {
            m_Dict = dict;
        }

        public override JSONNode this[string aKey] { get { JSONNode n; return m_Dict.TryGetValue(aKey, out n) ? n : Missing; } }

        public override int Count { get { return m_Dict.Count; } }

        public override string ToString()
        {
            return "{" + string.Join(",", m_Dict.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value)) + "}";
        }
    }
}
