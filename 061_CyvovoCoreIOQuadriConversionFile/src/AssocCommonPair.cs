/*
 * One Pair entry of an association's common-pair table, giving access to its parent and child
 * attribute-type-id child elements.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for AssocCommonPair.
	/// </summary>
	public class AssocCommonPair : BaseTableEntry
	{

		public AssocCommonPair(BaseTable table, XmlElement xmlEl): base(table,xmlEl)
		{
		}

		public bool HasParentAttrId
		{
			// Both spellings of the parent element name are passed, so either name in the file is
			// recognised. ParentAttrId passes the same two names to getChild.
			get{return hasChild("ParentFeatureAttributeTypeId","ParrentFeatureAttributeTypeId");}
		}

		public ParrentFeatureAttributeTypeId ParentAttrId
		{
			get{return new ParrentFeatureAttributeTypeId(getChild("ParentFeatureAttributeTypeId","ParrentFeatureAttributeTypeId"));}
		}

		public bool HasChildAttrId
		{
			get{return hasChild("ChildFeatureAttributeTypeId");}
		}

		public ChildFeatureAttributeTypeId ChildAttrId
		{
			get{return new ChildFeatureAttributeTypeId(getChild("ChildFeatureAttributeTypeId"));}
		}
		
	}
}
