/*
 * Describes a ref link type read from configuration and ties it to the NewLinkTool that draws such
 * links. RefLinkTypeTemplateSectionHandler.Read parses a RefLinkType XML element and creates the
 * tool named by its ClassID attribute through reflection. It then builds a RefLinkTypeInfo whose
 * constructors push part type, topology level, geometry type, detailed level, category and lane
 * onto that tool. Write serialises an info back into a RefLinkType element. The info and its tool
 * share these values only at construction; later property setters change the info alone.
 */
using System;
using System.Reflection;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network.Tools;

namespace Cyvovo.Novapoint.Core.Network
{
	public class RefLinkTypeInfo
	{
		NewLinkTool m_Tool;
		string m_Name;
		string m_TooltipTitle;
		string m_TooltipDescription;

		QuadriRefLinkPartType m_RefLinkPartType;
		int m_TopologyLevel;
		int m_GeometryObjectType;
		int m_DetailedLevelTypeId;
		int m_CategoryTypeId;
		string m_Lane;

		/// <summary>
		/// The chained constructor first stores the tool and copies part type, topology level and
		/// geometry type onto it. This body then adds detailed level, category and lane to both the
		/// tool and the info. A null tool throws NullReferenceException at the first tool
		/// assignment.
		/// </summary>
		public RefLinkTypeInfo(NewLinkTool tool, string name, string toolTipTitle, string tooltipDescription,
		                       QuadriRefLinkPartType refLinkPartType, int topologyLevel, int geometryObjectType,
		                       int detailedLevelTypeId, int categoryTypeId, string lane)
			: this(tool, name, toolTipTitle, tooltipDescription, refLinkPartType, topologyLevel, geometryObjectType)
		{
			tool.DetailedLevelTypeId = detailedLevelTypeId;
			tool.CategoryTypeId = categoryTypeId;

			m_DetailedLevelTypeId = detailedLevelTypeId;
			m_CategoryTypeId = categoryTypeId;
			m_Lane = lane;

			tool.Lane = lane;
		}

		/// <summary>
		/// Same as the full constructor but without a lane: Lane on the info stays null and the
		/// tool's lane is left unchanged.
		/// </summary>
		public RefLinkTypeInfo(NewLinkTool tool, string name, string toolTipTitle, string tooltipDescription,
		                       QuadriRefLinkPartType refLinkPartType, int topologyLevel, int geometryObjectType,
		                       int detailedLevelTypeId, int categoryTypeId) :
			this(tool, name, toolTipTitle, tooltipDescription, refLinkPartType, topologyLevel, geometryObjectType)
		{
			tool.DetailedLevelTypeId = detailedLevelTypeId;
			tool.CategoryTypeId = categoryTypeId;

			m_DetailedLevelTypeId = detailedLevelTypeId;
			m_CategoryTypeId = categoryTypeId;
		}

		/// <summary>
		/// Every other overload except the parameterless one chains to this constructor, and it is
		/// the only place the tool field is set from an argument.
		/// </summary>
		public RefLinkTypeInfo(NewLinkTool tool, string name, string toolTipTitle, string tooltipDescription,
		                       QuadriRefLinkPartType refLinkPartType, int topologyLevel, int geometryObjectType)
		{
			m_Tool = tool;
			tool.RefLinkPartType = refLinkPartType;
			tool.TopologyLevel = topologyLevel;
			tool.GeometryObjectType = geometryObjectType;

			m_Name = name;
			m_TooltipTitle = toolTipTitle;
			m_TooltipDescription = tooltipDescription;
			m_RefLinkPartType = refLinkPartType;
			m_TopologyLevel = topologyLevel;
			m_GeometryObjectType = geometryObjectType;
		}

		/// <summary>
		/// Defaults used without configuration. Topology level 0 and geometry object type 7001
		/// match the defaults that Read passes for missing tags.
		/// </summary>
		public RefLinkTypeInfo()
		{
			m_Tool = null;
			m_Name = "RefLink";
			m_RefLinkPartType = QuadriRefLinkPartType.Main;
			m_TopologyLevel = 0;
			m_GeometryObjectType = 7001;
		}

		#region Public properties

		/// <summary>
		/// Assigning a new tool here does not copy the stored values onto it; only the constructors
		/// do that.
		/// </summary>
		public NewLinkTool Tool
		{
			get { return m_Tool; }
			set { m_Tool = value; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public string TooltipTitle
		{
			get { return m_TooltipTitle; }
			set { m_TooltipTitle = value; }
		}

		public string TooltipDescription
		{
			get { return m_TooltipDescription; }
			set { m_TooltipDescription = value; }
		}

		public QuadriRefLinkPartType RefLinkPartType
		{
			get { return m_RefLinkPartType; }
			set{ m_RefLinkPartType = value; }
		}

		public int TopologyLevel
		{
			get { return m_TopologyLevel; }
			set	{ m_TopologyLevel = value; }
		}

		public int GeometryObjectType
		{
			get	{ return m_GeometryObjectType; }
			set	{ m_GeometryObjectType = value; }
		}

		public int DetailedLevelTypeId
		{
			get { return m_DetailedLevelTypeId; }
			set { m_DetailedLevelTypeId = value; }
		}

		public int CategoryTypeId
		{
			get { return m_CategoryTypeId; }
			set	{ m_CategoryTypeId = value; }
		}

		public string Lane
		{
			get	{ return m_Lane; }
			set	{ m_Lane = value; }
		}
		#endregion
	}

	/// <summary>
	/// Reads and writes RefLinkTypeInfo objects as RefLinkType XML elements in a configuration
	/// section. Name and tooltip texts pass through ResourceAssemblyMap.TranslateString before use.
	/// </summary>
	public class RefLinkTypeTemplateSectionHandler : SectionHandlerBase, IConfigurationSectionHandler
	{
		#region Attributes

		ResourceAssemblyMap m_ResourceAssemblyMap;

		#region XML tag literals

		private const string TAG_REFLINKTYPE = "RefLinkType";
		private const string TAG_NAME = "Name";
		private const string TAG_TOOLTIPTITLE = "TooltipTitle";
		private const string TAG_TOOLTIPDESCRIPTION = "TooltipDescription";
		private const string TAG_REFLINKPARTTYPE = "RefLinkPartType";
		private const string TAG_TOPOLOGYLEVEL = "TopologyLevel";
		private const string TAG_GEOMETRYOBJECTTYPE = "GeometryObjectType";
        private const string TAG_DETAILEDLEVELTYPEID = "DetailedLevelTypeId";
		private const string TAG_CATEGORYTYPEID = "CategoryTypeId";
		private const string TAG_LANE = "Lane";

		#endregion

		#endregion


		/// <summary>
		/// Ignores the read arguments and delegates to the single-argument Read.
		/// </summary>
		public override object Read(System.Xml.XmlNode xNode, SectionReadArgs args)
		{
			return Read(xNode);
		}

		public virtual void Read(System.Xml.XmlNode node, string configurationContext)
		{
			
		}
		
		/// <summary>
		/// Throws ArgumentNullException on null input. Throws ArgumentException unless the node is
		/// an element whose LocalName is exactly RefLinkType, compared case-sensitively.
		/// </summary>
		public override object Read(System.Xml.XmlNode xNode)
		{
			if (null == xNode)
				throw new ArgumentNullException("xNode");

			if (xNode.NodeType == System.Xml.XmlNodeType.Element && string.Equals(xNode.LocalName, TAG_REFLINKTYPE))
			{
				// GetAttribute returns an empty string when ClassID is missing.
				string classId = (xNode as System.Xml.XmlElement).GetAttribute("ClassID");
				// Name must be a single unstructured string
				System.Xml.XmlNode nameNode = xNode.SelectSingleNode("./" + TAG_NAME);
				// Only the first Name child is used; without one, name stays null and nothing is
				// translated.
				string name = null != nameNode ? ResourceAssemblyMap.TranslateString(nameNode.InnerText) : null;


				// ToolTipTitle must be a single unstructured string
				System.Xml.XmlNode toolTipTitleNode = xNode.SelectSingleNode("./" + TAG_TOOLTIPTITLE);
				string toolTipTitle = null != toolTipTitleNode ? ResourceAssemblyMap.TranslateString(toolTipTitleNode.InnerText) : null;



				// ToolTipDescription must be a single unstructured string
				System.Xml.XmlNode toolTipDescNode = xNode.SelectSingleNode("./" + TAG_TOOLTIPDESCRIPTION);
				string tooltipDesc = null != toolTipDescNode ? ResourceAssemblyMap.TranslateString(toolTipDescNode.InnerText) : null;

	
				QuadriRefLinkPartType refLinkPartType = QuadriRefLinkPartType.Main;
				System.Xml.XmlNode refLinkPartTypeNode = xNode.SelectSingleNode("./" + TAG_REFLINKPARTTYPE);
				// When the tag is missing or its text does not parse, TryParse returns false and
				// sets the out value to the enum's zero value, replacing the Main set above.
				// Parsing is case-sensitive and also accepts numeric text such as "1".
				Enum.TryParse(refLinkPartTypeNode != null ? refLinkPartTypeNode.InnerText : null, out refLinkPartType);


				// The third argument is the default handed to ConfigurationHelper.GetValue: 0 for
				// topology level, detailed level and category, and 7001 for geometry object type.
				int topologyLevel = ConfigurationHelper.GetValue(xNode, TAG_TOPOLOGYLEVEL, 0);
				int geometryObjectType = ConfigurationHelper.GetValue(xNode, TAG_GEOMETRYOBJECTTYPE, 7001);
                int detailedLevelTypeId = ConfigurationHelper.GetValue(xNode, TAG_DETAILEDLEVELTYPEID, 0);
				int categoryTypeId = ConfigurationHelper.GetValue(xNode, TAG_CATEGORYTYPEID, 0);

				// Lane is taken as raw inner text with no translation and stays null when the tag
				// is missing.
				string lane = null;
				System.Xml.XmlNode laneNode = xNode.SelectSingleNode("./" + TAG_LANE);
				if(null != laneNode)
					lane = laneNode.InnerText;
				
				NewLinkTool tool = null;
				// The type lookup ignores case and returns null instead of throwing when ClassID
				// names no loadable type; in that case tool stays null.
				Type toolType = Type.GetType(classId, false, true);
				if (null != toolType)
				{
					// Both constructor arguments are the translated name, so the created tool's id
					// and mode text are equal. The as cast leaves tool null if the created object
					// is not a NewLinkTool.
					object[] args = new object[2];
					args[0] = name;
					args[1] = name;

					tool = toolType.InvokeMember(null, BindingFlags.CreateInstance, null, null, args) as NewLinkTool;
				}

				// The full constructor stores the parsed values in the info and also pushes them
				// onto the tool.
				return new RefLinkTypeInfo(tool, name, toolTipTitle, tooltipDesc, refLinkPartType,
				                           topologyLevel, geometryObjectType,
				                           detailedLevelTypeId, categoryTypeId, lane);
			}
			throw new ArgumentException("Not a RefLinkType element", "xNode");
		}

		public override void Write(object obj, System.Xml.XmlWriter writer, SectionWriteArgs args)
		{
			Write(obj, writer);
		}

		/// <summary>
		/// Throws on a null writer or a non-RefLinkTypeInfo object. Writes Name, part type,
		/// topology level, geometry type, detailed level and category as child elements; tooltip
		/// texts and ClassID are not written.
		/// </summary>
		public override void Write(object obj, System.Xml.XmlWriter writer)
		{
			if (null == writer)
				throw new ArgumentNullException("writer");

			RefLinkTypeInfo ri = obj as RefLinkTypeInfo;
			if (null == ri)
				throw new ArgumentException("Is not a valid RefLinkTypeInfo object", "obj");

			writer.WriteStartElement(TAG_REFLINKTYPE);

			writer.WriteElementString(TAG_NAME, ri.Name);
			// The enum name written here is a form that TryParse in Read accepts.
			writer.WriteElementString(TAG_REFLINKPARTTYPE, ri.RefLinkPartType.ToString());
			writer.WriteElementString(TAG_TOPOLOGYLEVEL, ri.TopologyLevel.ToString());
			writer.WriteElementString(TAG_GEOMETRYOBJECTTYPE, ri.GeometryObjectType.ToString());
			writer.WriteElementString(TAG_DETAILEDLEVELTYPEID, ri.DetailedLevelTypeId.ToString());
			writer.WriteElementString(TAG_CATEGORYTYPEID, ri.CategoryTypeId.ToString());

			// Lane is written only when non-empty; a missing Lane element reads back as null.
			if (!string.IsNullOrEmpty(ri.Lane))
				writer.WriteElementString(TAG_LANE, ri.Lane);

			writer.WriteEndElement(); // RefLinkType
		}

		#region Public properties

		public virtual ResourceAssemblyMap ResourceAssemblyMap
		{
			get { return m_ResourceAssemblyMap; }
			set { m_ResourceAssemblyMap = value; }
		}

		#endregion

		/// <summary>
		/// RefLinkType is the single tag this handler registers.
		/// </summary>
		protected override void RegisterSupportedTags()
		{
			m_SupportedTags.Add(TAG_REFLINKTYPE);
		}

		protected override void RegisterSupportedObjectTypes()
		{
			m_SupportedObjectTypes.Add(typeof(RefLinkTypeInfo));
		}
	}
}
