// Stand-in for TextMeshPro's TextMeshProUGUI: nothing is drawn; bounds are measured from the text with a fixed
// line height and character width (one line per <br> or newline, rich-text tags not counted).
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        // Stand-in only: the size of one line and one character, in the RectTransform's local units.
        public const float LineHeight = 50, CharacterWidth = 25;

        static readonly Regex tag = new Regex("<[^<>]*>");

        public string text { get; set; } = "";

        public void SetText(string sourceText) => text = sourceText;

        // Local-space bounds of the text, centred on the RectTransform's pivot.
        public Bounds bounds
        {
            get
            {
                if (string.IsNullOrEmpty(text)) return new Bounds(Vector3.zero, Vector3.zero);
                string[] lines = Regex.Split(text ?? "", "<br>|\r\n|\n|\r", RegexOptions.IgnoreCase);
                int widest = lines.Max(l => tag.Replace(l, "").Length);
                return new Bounds(Vector3.zero, new Vector3(widest * CharacterWidth, lines.Length * LineHeight, 0));
            }
        }
    }
}
