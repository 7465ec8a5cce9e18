using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for VLine.
	/// </summary>
	public class VLine : VerticalSegment
	{
		/// <summary>
		/// Adds no attributes of its own beyond the vertical segment ones.
		/// </summary>
		public VLine(XmlElement xmlNode) : base(xmlNode)
		{
		}
	}
}
