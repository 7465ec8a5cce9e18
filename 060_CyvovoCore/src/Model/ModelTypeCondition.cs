using Cyvovo.Core.Properties;
using System;
using System.Xml;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Rule that is true only if the IObjectItem is from an IModel of the specified type.
	/// </summary>
	public class ModelTypeCondition : BaseCondition
	{
		private Type m_ModelType;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelTypeCondition"/> class.
		/// </summary>
		public ModelTypeCondition()
		{
			// With a null type, Match still needs ModelType to equal null, so only items whose
			// model reports a null ModelType match.
			m_ModelType = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelTypeCondition"/> class.
		/// </summary>
		/// <param name="modelType">Type of the model.</param>
		public ModelTypeCondition(Type modelType)
		{
			m_ModelType = modelType;
		}

		/// <summary>
		/// Matches the specified object.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <returns>True if the matches.</returns>
		public override bool Match(object item)
		{
			var match = false;
			var objItem = item as IObjectItem;
			if (objItem?.Model != null
				&& objItem.Model.ModelType == m_ModelType)
			{
				match = true;
			}

			return match;
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public override string Description
		{
			get
			{
				string desc;
				if (null != m_ModelType)
				{
					desc = string.Format("Model type equals '{0}'", m_ModelType.ToString());
				}
				else
				{
					desc = string.Format("Model type equals <unspecified>");
				}

				return desc;
			}
		}

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>Short description of condition. Fits in the rule tree node description.</returns>
		public override string ToString()
		{
			// Returns the short resource text instead of Description; this text does not include
			// the type.
			return Resources.ResourceManager.GetString("ModelTypeConditionShort");
		}

		/// <summary>
		/// Gets or sets the type of the model.
		/// </summary>
		/// <value>
		/// The type of the model.
		/// </value>
		public Type ModelType
		{
			get
			{
				return m_ModelType;
			}

			set
			{
				if (m_ModelType != value)
				{
					m_ModelType = value;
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
			xmlWriter.WriteStartElement("ModelType");
			// Writes only the full type name and simple assembly name, without version or key, so
			// loading does not depend on the assembly version.
			var assembly = m_ModelType.Assembly.GetName();
			xmlWriter.WriteString(m_ModelType.FullName + ", " + assembly.Name);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads from xml.
		/// </summary>
		/// <param name="xmlNode">The node to read from</param>
		public override void ReadFromXML(XmlNode xmlNode)
		{
			string val = xmlNode.InnerText;

			// Hack to make it backwards compatible
			if (val.Equals("Cyvovo.Novapoint.Wms.WmsModel, Novapoint.WMS"))
			{
				val = "Cyvovo.Novapoint.Terrain.Wms.WmsModel, Novapoint.Terrain";
			}

			// Throws on an unknown type, so a bad value stops the load unless a caller catches it.
			m_ModelType = Type.GetType(val, throwOnError: true, ignoreCase: true);
		}
	}
}
