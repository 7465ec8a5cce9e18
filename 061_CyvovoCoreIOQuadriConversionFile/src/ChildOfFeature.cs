/*
 * Wraps one Feature entry of a ChildOf condition: a typeId attribute defaulting to 0, a
 * srcAttrOperator enum defaulting to and, and a collection of source attribute-type ids built over
 * the same element on each access.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for ChildOfFeature.
	/// </summary>
	public class ChildOfFeature : BaseTableEntry
	{
		public ChildOfFeature(BaseTable table, XmlElement xmlNode) : base(table, xmlNode)
		{
		}
		
		public int TypeId
		{
			get{return XmlUtilities.getAttribute(Xml,"typeId",0);}
			set{Xml.SetAttribute("typeId",value.ToString());}
		}

		public Operator SrcAttrOperator
		{
			get{return (Operator)XmlUtilities.getAttribute(Xml,"srcAttrOperator",typeof(Operator),Operator.and);}
			set{Xml.SetAttribute("srcAttrOperator",value.ToString());}
		}

		public FeatureAttributeTypeIdCollection SourceFeatureAttributeTypeIds
		{
			get{return new FeatureAttributeTypeIdCollection(new SourceFeatureAttributeTypeId(null),Xml); }
		}
	}
}
