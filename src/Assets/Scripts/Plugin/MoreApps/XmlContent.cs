using System.Xml.Serialization;

namespace BrivaRex.MoreApps
{
	public class XmlContent
	{
		public int priority;
		public float scale;
		public string align;

		public string buttonDownloadLink, buttonClickLink;

		/// <summary>
		/// Null links print as empty text, since string concatenation treats null as empty.
		/// </summary>
		public override string ToString ()
		{
			return "priority = "+priority+" scale = "+scale+" align = "+align+" button = "+buttonDownloadLink+" click = "+buttonClickLink;
		}
	}
}
