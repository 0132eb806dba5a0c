using System.Xml.Serialization;

namespace BrivaRex.MoreApps
{
	public class XmlContentBottom
	{
		public string buttonDownloadLink, buttonClickLink;

		/// <summary>
		/// Null links print as empty text, since string concatenation treats null as empty.
		/// </summary>
		public override string ToString ()
		{
			return "button = "+buttonDownloadLink+" click = "+buttonClickLink;
		}
	}
}
