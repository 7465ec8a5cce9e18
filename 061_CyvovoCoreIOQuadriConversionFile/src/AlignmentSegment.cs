/*
 * Base wrapper for alignment segment elements that adds a featureTypeId attribute, read with 0 as
 * the fallback and written with plain ToString.
 */
using System.Xml;
using Cyvovo.Core.IO.Quadri;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for AlignmentSegment.
	/// </summary>
	public class AlignmentSegment : XmlEntry
	{
		public AlignmentSegment(System.Xml.XmlElement xmlNode) : base(xmlNode){}

		public int FeatureTypeId
		{
			get{return XmlUtilities.getAttribute(Xml,"featureTypeId",0);}
			set{Xml.SetAttribute("featureTypeId",value.ToString());}
		}

	}
}
