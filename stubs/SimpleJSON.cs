// Stand-in for the SimpleJSON parser's JSONNode (the game's SimpleJSON.JSON calls it): Parse hands on to System.Text.Json
// and throws on broken text; nothing in the game reads the node.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument.Parse(aJSON)) return new JSONNode();
        }
    }
}
