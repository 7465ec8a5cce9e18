/*
 * Base for vertical segment settings, extending AlignmentSegment with lengthAT, crsidAT,
 * startHeightAT and endHeightAT integer attributes. Each getter passes 0 as the fallback and each
 * setter writes ToString output, so a missing attribute and a stored 0 read the same.
 */
using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for VerticalSegment.
	/// </summary>
	public class VerticalSegment : AlignmentSegment
	{
		public VerticalSegment(XmlElement xmlNode) : base(xmlNode)
		{
		}
		
		public int LengthAT
		{
			get{return XmlUtilities.getAttribute(Xml,"lengthAT",0);}
			set{Xml.SetAttribute("lengthAT",value.ToString());}
		}
		public int CrsidAT
		{
			get{return XmlUtilities.getAttribute(Xml,"crsidAT",0);}
			set{Xml.SetAttribute("crsidAT",value.ToString());}
		}
		public int StartHeightAT
		{
			get{return XmlUtilities.getAttribute(Xml,"startHeightAT",0);}
			set{Xml.SetAttribute("startHeightAT",value.ToString());}
		}
		public int EndHeightAT
		{
			get{return XmlUtilities.getAttribute(Xml,"endHeightAT",0);}
			set{Xml.SetAttribute("endHeightAT",value.ToString());}
		}
	}
}
