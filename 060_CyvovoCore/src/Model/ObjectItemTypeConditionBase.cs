using System;
using System.Xml;
using Microsoft.CSharp;
using System.Reflection;
using log4net;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Base class for <see cref="ObjectItemTypeCondition"/> and <see cref="ObjectItemInheritsFromTypeCondition"/>
	/// </summary>
	public abstract class ObjectItemTypeConditionBase : BaseCondition
	{
		private Type m_ObjectItemType;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectItemTypeConditionBase"/> class.
		/// </summary>
		/// <param name="objectItemType">Type of the object item to evaluate.</param>
		protected ObjectItemTypeConditionBase(Type objectItemType)
		{
			m_ObjectItemType = objectItemType;
		}

		/// <summary>
		/// Gets or sets the type of the object item.
		/// </summary>
		/// <value>
		/// The type of the object item.
		/// </value>
		public Type ObjectItemType
		{
			get
			{
				return m_ObjectItemType;
			}

			set
			{
				if (m_ObjectItemType != value)
				{
					m_ObjectItemType = value;
					OnChanged(RuleChangeFlags.Condition);
				}
			}
		}

		/// <summary>
		/// Writes to xml.
		/// </summary>
		/// <param name="xmlWriter">The XML writer.</param>
		public override void WriteToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("ObjectItemType");
			// Throws NullReferenceException if no type is set, so a condition without a type
			// cannot be written.
			var assembly = m_ObjectItemType.Assembly.GetName();
			xmlWriter.WriteString(m_ObjectItemType.FullName + ", " + assembly.Name);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads from xml.
		/// </summary>
		/// <param name="xmlNode">The node to read from</param>
		public override void ReadFromXML(XmlNode xmlNode)
		{
			// Trimmed because indented XML can add whitespace around the type name.
			string val = xmlNode.InnerText.Trim();
			// Maps an old type name to its current one and logs a warning so the stored rule can
			// be updated.
			if (val == "Novapoint.Core.UI.DiagramControl.BaseLineObjectItem, Novapoint.Core.UI.DiagramControl.Data")
			{
				// Hack that exists only for supporting old customer settings which references the wrong assembly.
				val = "Cyvovo.Novapoint.Core.UI.BaseLineObjectItem, Novapoint.Core.UI.RenderPlugin";
				var log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
				log.Warn("This condition is outdated. Please replace 'Novapoint.Core.UI.DiagramControl.BaseLineObjectItem, Novapoint.Core.UI.DiagramControl.Data' by 'Cyvovo.Novapoint.Core.UI.BaseLineObjectItem, Novapoint.Core.UI.RenderPlugin' in the drawing rule");
			}

			m_ObjectItemType = Type.GetType(val, throwOnError: true, ignoreCase: true);
		}
	}
}
