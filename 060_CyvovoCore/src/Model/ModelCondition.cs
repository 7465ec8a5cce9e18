using System;
using System.Xml;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Conditions that always is true if the IObjectItem has the same IModel.
	/// </summary>
	public class ModelCondition : BaseCondition
	{
		private Guid m_ModelId;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelCondition"/> class.
		/// </summary>
		public ModelCondition()
		{
			// An empty id matches only items whose model id is Guid.Empty.
			m_ModelId = Guid.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelCondition"/> class.
		/// </summary>
		/// <param name="modelId">The model id.</param>
		public ModelCondition(Guid modelId)
		{
			m_ModelId = modelId;
		}

		/// <summary>
		/// Matches the specified object.
		/// </summary>
		/// <param name="item">Item to match.</param>
		/// <returns>True if the IObjectItem has the same IModel.</returns>
		public override bool Match(object item)
		{
			bool match = false;
			IObjectItem objItem = item as IObjectItem;
			if (objItem != null && objItem.Model != null
				&& objItem.Model.ModelId == ModelId)
			{
				match = true;
			}

			return match;
		}

		/// <summary>
		/// Description of the rule.
		/// </summary>
		public override string Description
		{
			get
			{
				return string.Format("Model id equals '{0}'", m_ModelId);
			}
		}

		/// <summary>
		/// Id of the model.
		/// </summary>
		public Guid ModelId
		{
			get
			{
				return m_ModelId;
			}

			set
			{
				if (m_ModelId != value)
				{
					m_ModelId = value;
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
			xmlWriter.WriteStartElement("ModelId");
			xmlWriter.WriteString(m_ModelId.ToString());
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads from xml.
		/// </summary>
		/// <param name="xmlNode">The node to read from</param>
		public override void ReadFromXML(XmlNode xmlNode)
		{
			// An unparsable value leaves m_ModelId as Guid.Empty, since TryParse sets the out
			// value to empty on failure.
			Guid.TryParse(xmlNode.InnerText, out m_ModelId);
		}
	}
}
