/*
 * Horizontal arc segment settings: adds ccwAT and radiusAT integer attributes to those inherited
 * from HLine, each read with 0 as the fallback.
 */
using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for HArc.
	/// </summary>
	public class HArc : HLine
	{
		public HArc(XmlElement xmlNode) : base(xmlNode)
		{
		}

		public int CcwAT
		{
			get{return XmlUtilities.getAttribute(Xml,"ccwAT",0);}
			set{Xml.SetAttribute("ccwAT",value.ToString());}
		}
		public int RadiusAT
		{
			get{return XmlUtilities.getAttribute(Xml,"radiusAT",0);}
			set{Xml.SetAttribute("radiusAT",value.ToString());}
		}
	}
}
