// Stand-in for the SimpleJSON parser's JSONNode (the game's SimpleJSON.JSON extends it): Parse hands on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;

        JSONNode(JsonElement element) { this.element = element; }

        public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement.Clone());

        public JSONNode this[string aKey] =>
            element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out var v) ? new JSONNode(v) : null;

        public JSONNode this[int aIndex] =>
            element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.GetArrayLength() ? new JSONNode(element[aIndex]) : null;

        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Object:
                    case JsonValueKind.Array: return "";
                    default: return element.GetRawText();
                }
            }
        }
    }
}
