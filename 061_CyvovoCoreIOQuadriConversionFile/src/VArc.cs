/*
 * Vertical arc segment settings: adds radiusAT and convexAT integer attributes to those inherited
 * from VLine, each read with 0 as the fallback.
 */
using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for VArc.
	/// </summary>
	public class VArc : VLine
	{
		public VArc(XmlElement xmlNode) : base(xmlNode)
		{
		}
		public int RadiusAT
		{
			get{return XmlUtilities.getAttribute(Xml,"radiusAT",0);}
			set{Xml.SetAttribute("radiusAT",value.ToString());}
		}
		public int ConvexAT
		{
			get{return XmlUtilities.getAttribute(Xml,"convexAT",0);}
			set{Xml.SetAttribute("convexAT",value.ToString());}
		}
	}
}
