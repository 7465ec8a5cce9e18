/*
 * Wraps one XML element of a conversion settings document as typed properties. The constructor
 * builds five segment wrappers, one for each of the HLine, HArc, HClothoid, VLine and VArc child
 * elements, each fetched with getChild. Three scalar settings are read and written directly as
 * attributes of the element, and the setters format values with the invariant culture.
 */
using System.Globalization;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for Alignment2SimpleAttributes.
	/// </summary>
	public class Alignment2SimpleAttributes: XmlEntry
	{
		/// <summary>
		/// Each wrapper is created once here and kept in its field, so the segment getters return
		/// the same instance on every call.
		/// </summary>
		public Alignment2SimpleAttributes(XmlElement xml) : base(xml)
		{
			m_hline		=new HLine		(getChild("HLine"));
			m_harc		=new HArc		(getChild("HArc"));
			m_hclothoid	=new HClothoid	(getChild("HClothoid"));
			m_vline		=new VLine		(getChild("VLine"));
			m_varc		=new VArc		(getChild("VArc"));
		}
		
		public bool Convert2SingleRefLinkPart
		{
			// The getter passes true as the fallback value to getAttribute, and IsMakeRefLink does
			// the same.
			get{return XmlUtilities.getAttribute(Xml,"convert2SingleRefLinkPart",true);}
			set{Xml.SetAttribute("convert2SingleRefLinkPart",value.ToString(System.Globalization.CultureInfo.InvariantCulture));}
		}
		
		public bool IsMakeRefLink
		{
			get{return XmlUtilities.getAttribute(Xml,"makeRefLink",true);}
			set{Xml.SetAttribute("makeRefLink",value.ToString(System.Globalization.CultureInfo.InvariantCulture));}
		}

		public int AlignmentFTypeId
		{
			get{return XmlUtilities.getAttribute(Xml,"alignmentFTypeId",0);}
			set{Xml.SetAttribute("alignmentFTypeId",value.ToString(System.Globalization.CultureInfo.InvariantCulture));}
		}

		public HLine Hline{get{return m_hline;} }
		public HArc Harc{get{return m_harc;} }
		public HClothoid Hclothoid{get{return m_hclothoid;} }
		public VLine Vline{get{return m_vline;} }
		public VArc Varc{get{return m_varc;} }
		
		protected HLine m_hline;
		protected HArc m_harc;
		protected HClothoid m_hclothoid;
		protected VLine m_vline;
		protected VArc m_varc;
	}
}
