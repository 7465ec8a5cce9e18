/*
 * Base for horizontal segment settings, extending AlignmentSegment with six integer attributes:
 * crsidAT, lengthAT, starDistAlongAT, endDistAlongAT, startAT and endAT. Each getter passes 0 as
 * the fallback to getAttribute and each setter writes the value with ToString, so a stored 0 and a
 * missing attribute cannot be told apart.
 */
using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for HorizontalSegment.
	/// </summary>
	public class HorizontalSegment : AlignmentSegment
	{
		public HorizontalSegment(XmlElement xmlNode) : base(xmlNode)
		{
		}

		public int CrsidAT
		{
			get{return XmlUtilities.getAttribute(Xml,"crsidAT",0);}
			set{Xml.SetAttribute("crsidAT",value.ToString());}
		}
		public int LengthAT
		{
			get{return XmlUtilities.getAttribute(Xml,"lengthAT",0);}
			set{Xml.SetAttribute("lengthAT",value.ToString());}
		}
		public int StarDistAlongAT
		{
			get{return XmlUtilities.getAttribute(Xml,"starDistAlongAT",0);}
			set{Xml.SetAttribute("starDistAlongAT",value.ToString());}
		}
		public int EndDistAlongAT
		{
			get{return XmlUtilities.getAttribute(Xml,"endDistAlongAT",0);}
			set{Xml.SetAttribute("endDistAlongAT",value.ToString());}
		}
		public int StartAT
		{
			get{return XmlUtilities.getAttribute(Xml,"startAT",0);}
			set{Xml.SetAttribute("startAT",value.ToString());}
		}
		public int EndAT
		{
			get{return XmlUtilities.getAttribute(Xml,"endAT",0);}
			set{Xml.SetAttribute("endAT",value.ToString());}
		}
	}
}
