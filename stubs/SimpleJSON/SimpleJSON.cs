// Stand-in for the SimpleJSON library (JSON.Parse / JSONNode): a thin node over Newtonsoft's JToken.
// A missing key or index gives an empty node: Value null, AsInt 0, AsBool false, Count 0.
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text)) return new JSONNode(null);
            using var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
            return new JSONNode(JToken.ReadFrom(reader));
        }
    }

    public class JSONNode
    {
        readonly JToken token;

        public JSONNode(JToken token) { this.token = token; }

        public JSONNode this[string key] => new JSONNode((token as JObject)?[key]);

        public JSONNode this[int index] => new JSONNode(token is JArray a && index >= 0 && index < a.Count ? a[index] : null);

        public int Count => token is JContainer c ? c.Count : 0;

        public string Value => token == null || token.Type == JTokenType.Null ? null
            : token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);

        public int AsInt => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;

        /// <summary>
        /// A value that is neither true/false nor a nonzero number gives false, so "yes" or "0"
        /// give false here, while SimpleJSON returns true for any non-empty value it cannot parse
        /// as a bool.
        /// </summary>
        public bool AsBool => bool.TryParse(Value, out bool b) ? b
            : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) && d != 0;

        public static implicit operator string(JSONNode node) => node?.Value;

        public override string ToString() => token?.ToString(Formatting.None) ?? "";
    }
}
