using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for HLine.
	/// </summary>
	public class HLine : HorizontalSegment
	{
		/// <summary>
		/// Adds no attributes of its own beyond the horizontal segment ones.
		/// </summary>
		public HLine(XmlElement xmlNode) : base(xmlNode)
		{
		}
	}
}
