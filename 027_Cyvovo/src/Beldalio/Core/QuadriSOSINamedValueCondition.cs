using System.Xml;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    /// <summary>
    /// Condition on during a Traversal Task is filtering Document Items and
    /// only stepping into items of a particular dataclass.
    /// </summary>
    public class QuadriSOSINamedValueCondition : QuadriBaseCondition
    {
        private string m_AttributeName = "";
        private string m_AttributeValue = "";

        /// <summary>
        /// Either argument can be null here. The property setters also accept null.
        /// </summary>
        public QuadriSOSINamedValueCondition(string attributeName, string attributeValue)
        {
            m_AttributeName = attributeName;
            m_AttributeValue = attributeValue;
        }
        public QuadriSOSINamedValueCondition()
        {

        }

        /// <summary>
        /// True for a feature whose generic (SOSI) name and value list holds the name and value of the condition.
        /// </summary>
        public override bool Match(object item)
        {
            return QuadriNamedValueCondition.HasNamedValue(item as QuadriFeatureItem, 1000447, 1000451, 1000450, m_AttributeName, m_AttributeValue);
        }

        public string AttributeName
        {
            get { return m_AttributeName;}
            set
            {
                if (m_AttributeName != value)
                {
                    m_AttributeName = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.KeySensitive);
                }
            }
        }

        public string AttributeValue
        {
            get { return m_AttributeValue; }
            set
            {
                if (m_AttributeValue != value)
                {
                    m_AttributeValue = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.KeySensitive);
                }
            }
        }

        /// <summary>
        /// Descriptive string to be shown to the user.
        /// </summary>
        public override string Description
        {
            get
            {
                return string.Format(ResourceManager.GetString("QuadriSOSINamedValueCondition"), this.m_AttributeName, this.m_AttributeValue);
            }
        }
        
        /// <summary>
        /// Writes the current properties of this condition to an XmlWriter
        /// </summary>
        /// <param name="xmlWriter">the XmlWriter previously opened</param>
        public override void WriteToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("AttributeName");
            // A null name or value writes an empty element, so it reads back as an empty string.
            xmlWriter.WriteString(m_AttributeName);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("AttributeValue");
            xmlWriter.WriteString(m_AttributeValue);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the current properties of this condition from the given XmlNode
        /// </summary>
        /// <param name="xmlNode">the node that should contain this condition</param>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            string attributeValue = "";
            string attributeName = "";

            // Only the last AttributeName and the last AttributeValue child count; other children
            // are ignored.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.LocalName == "AttributeName")
                {
                    attributeName = node.InnerText;
                }
                else
                {
                    if (node.LocalName == "AttributeValue")
                    {
                        attributeValue = node.InnerText;
                    }
                }

            }
            // Fields are set directly, so loading raises no change notification, and an absent
            // element resets that field to an empty string.
            m_AttributeName = attributeName;
            m_AttributeValue = attributeValue;
        }
    }
}
