/*
 * Horizontal clothoid segment settings built on HLine. It adds ccwAT, aAT, horizontalLengthAT,
 * startRadiusAT and endRadiusAT integer attributes. Each is read with 0 as the fallback and
 * written with ToString, so a missing attribute and a stored 0 read the same.
 */
using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for HClothoid.
	/// </summary>
	public class HClothoid : HLine
	{
		public HClothoid(XmlElement xmlNode) : base(xmlNode)
		{
		}

		public int CcwAT
		{
			get{return XmlUtilities.getAttribute(Xml,"ccwAT",0);}
			set{Xml.SetAttribute("ccwAT",value.ToString());}
		}
		public int AAT
		{
			get{return XmlUtilities.getAttribute(Xml,"aAT",0);}
			set{Xml.SetAttribute("aAT",value.ToString());}
		}

		public int HorizontalLengthAT
		{
			get{return XmlUtilities.getAttribute(Xml,"horizontalLengthAT",0);}
			set{Xml.SetAttribute("horizontalLengthAT",value.ToString());}
		}

		public int StartRadiusAT
		{
			get{return XmlUtilities.getAttribute(Xml,"startRadiusAT",0);}
			set{Xml.SetAttribute("startRadiusAT",value.ToString());}
		}

		public int EndRadiusAT
		{
			get{return XmlUtilities.getAttribute(Xml,"endRadiusAT",0);}
			set{Xml.SetAttribute("endRadiusAT",value.ToString());}
		}
	}
}
