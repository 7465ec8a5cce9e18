/*
 * Decides whether a feature's list attribute contains a struct element whose name and value
 * sub-attributes equal a configured pair of strings, and stores that pair with the three attribute
 * type ids as XML. Match hands the configured ids and strings to HasNamedValue, which walks the
 * list and reads each sub-attribute as invariant-culture text through ValueText. Property setters
 * raise a ChangeData notification only when the new value differs. ReadFromXML assigns through
 * those setters, so reading a condition can raise several notifications.
 */
#region Using Directives

using System;
using System.Xml;

#endregion Using Directives

namespace Cyvovo.Novapoint.Core
{
    public class QuadriNamedValueCondition : QuadriBaseCondition
    {
        private const string XML_TAG_NAME = "Name";
        private const string XML_TAG_VALUE = "Value";
        private const string XML_TAG_LIST_ATTRIBUTE_ID = "ListAttributeId";
        private const string XML_TAG_NAME_ATTRIBUTE_ID = "NameAttributeId";
        private const string XML_TAG_VALUE_ATTRIBUTE_ID = "ValueAttributeId";
        #region Public Constructors

        /// <summary>
        /// Takes the name and value to look for; the three ids get the same defaults as the field
        /// initializers.
        /// </summary>
        public QuadriNamedValueCondition(string attributeName, string attributeValue)
        {
            m_AttributeName = attributeName;
            m_AttributeValue = attributeValue;
            m_ListAttributeId = 1000447;
            m_NameAttributeId = 1000451;
            m_ValueAttributeId = 1000450;
        }

        #endregion Public Constructors

        #region Private Fields

        /// <summary>
        /// Compared to sub-attribute text with string.Equals, so matching is ordinal and
        /// case-sensitive.
        /// </summary>
        private string m_AttributeName = "";
        private string m_AttributeValue = "";
        /// <summary>
        /// Id of the list attribute searched on the feature. The name and value ids below address
        /// sub-attributes inside each struct element of that list, not attributes of the feature
        /// itself.
        /// </summary>
        private Int32 m_ListAttributeId = 1000447;
        private Int32 m_NameAttributeId = 1000451;
        private Int32 m_ValueAttributeId = 1000450;

        #endregion Private Fields

        /// <summary>
        /// Keeps the field initializers: empty name and value and the default ids. ReadFromXML then
        /// overwrites these with any elements present.
        /// </summary>
        public QuadriNamedValueCondition()
        {
        }

        #region Public Methods
        /// <summary>
        /// True for a feature whose list attribute holds an element with the name and value of the condition.
        /// </summary>
        public override bool Match(object item)
        {
            // An item that is not a QuadriFeatureItem becomes null through the cast, and
            // HasNamedValue returns false for it.
            return HasNamedValue(item as QuadriFeatureItem, m_ListAttributeId, m_NameAttributeId, m_ValueAttributeId, m_AttributeName, m_AttributeValue);
        }

        /// <summary>
        /// True when <paramref name="feature"/> has the list attribute <paramref name="listAttributeId"/> with an element
        /// whose sub-attribute <paramref name="nameAttributeId"/> reads <paramref name="name"/> and whose
        /// sub-attribute <paramref name="valueAttributeId"/> reads <paramref name="value"/>.
        /// </summary>
        internal static bool HasNamedValue(QuadriFeatureItem feature, Int32 listAttributeId, Int32 nameAttributeId, Int32 valueAttributeId, string name, string value)
        {
            QuadriBaseAttribute attribute;
            // A missing feature or a feature without the list attribute fails here. An attribute
            // with that id that is not a list fails on the next check.
            if (null == feature || !feature.Attributes.TryGetAttribute(listAttributeId, out attribute))
                return false;
            QuadriListAttribute list = attribute as QuadriListAttribute;
            if (null == list)
                return false;
            // Elements that are not struct attributes are skipped. The first element whose name
            // and value texts both match ends the search with true.
            for (int i = 0; i < list.List.Count; i++)
            {
                QuadriStructAttribute element = list.List.GetAttributeAt(i) as QuadriStructAttribute;
                // string.Equals treats two nulls as equal. A null name or value therefore matches
                // an element that lacks that sub-attribute or holds a null value in it.
                if (null != element
                    && string.Equals(name, ValueText(element.SubAttributes, nameAttributeId))
                    && string.Equals(value, ValueText(element.SubAttributes, valueAttributeId)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when the sub-attribute is absent or its value is null. Otherwise it returns
        /// the value as invariant-culture text, so a double 1.5 becomes "1.5" whatever the current
        /// culture is.
        /// </summary>
        private static string ValueText(QuadriAttributeSet attributes, Int32 attributeTypeId)
        {
            QuadriBaseAttribute attribute;
            if (!attributes.TryGetAttribute(attributeTypeId, out attribute))
                return null;
            object value = attribute.GetValue();
            return null == value ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As with the other setters below, assigning the current value again raises no ChangeData
        /// notification.
        /// </summary>
        public string AttributeName
        {
            get { return m_AttributeName; }
            set
            {
                if (value != m_AttributeName)
                {
                    m_AttributeName = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }

        public string AttributeValue
        {
            get { return m_AttributeValue; }
            set
            {
                if (value != m_AttributeValue)
                {
                    m_AttributeValue = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }
        public Int32 ListAttributeId
        {
            get { return m_ListAttributeId; }
            set
            {
                if (value != m_ListAttributeId)
                {
                    m_ListAttributeId = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }
        public Int32 NameAttributeId
        {
            get { return m_NameAttributeId; }
            set
            {
                if (value != m_NameAttributeId)
                {
                    m_NameAttributeId = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }
        public Int32 ValueAttributeId
        {
            get { return m_ValueAttributeId; }
            set
            {
                if (value != m_ValueAttributeId)
                {
                    m_ValueAttributeId = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }
        public override String Description
        {
            get
            {
                // The resource string receives the name as {0} and the value as {1}.
                return string.Format(QuadriNamedValueCondition.ResourceManager.GetString("QuadriNamedValueCondition"), m_AttributeName, m_AttributeValue);
            }
        }
        
        /// <summary>
        /// Writes five child elements in a fixed order inside the element the caller has opened.
        /// Their names are the ones ReadFromXML looks for.
        /// </summary>
        public override void WriteToXML(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_TAG_NAME);
            xmlWriter.WriteString(m_AttributeName);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_TAG_VALUE);
            xmlWriter.WriteString(m_AttributeValue);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_TAG_LIST_ATTRIBUTE_ID);
            xmlWriter.WriteString(m_ListAttributeId.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_TAG_NAME_ATTRIBUTE_ID);
            xmlWriter.WriteString(m_NameAttributeId.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_TAG_VALUE_ATTRIBUTE_ID);
            xmlWriter.WriteString(m_ValueAttributeId.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Child element names are matched case-insensitively and in any order. Unknown elements
        /// are ignored, and missing ones leave the current value in place. Each assignment goes
        /// through a property, so only changed values raise ChangeData.
        /// </summary>
        public override void ReadFromXML(XmlNode xmlNode)
        {
            foreach(XmlNode node in xmlNode.ChildNodes)
            {
                if (string.Equals(node.LocalName, XML_TAG_NAME, StringComparison.OrdinalIgnoreCase))
                {
                    AttributeName = node.InnerText;
                }
                else if (string.Equals(node.LocalName, XML_TAG_VALUE, StringComparison.OrdinalIgnoreCase))
                {
                    AttributeValue = node.InnerText;
                }
                else if (string.Equals(node.LocalName, XML_TAG_LIST_ATTRIBUTE_ID, StringComparison.OrdinalIgnoreCase))
                {
                    // Int32.Parse throws on text that is not an integer, and values read before it
                    // stay applied.
                    ListAttributeId = Int32.Parse(node.InnerText);
                }
                else if (string.Equals(node.LocalName, XML_TAG_NAME_ATTRIBUTE_ID, StringComparison.OrdinalIgnoreCase))
                {
                    NameAttributeId = Int32.Parse(node.InnerText);
                }
                else if (string.Equals(node.LocalName, XML_TAG_VALUE_ATTRIBUTE_ID, StringComparison.OrdinalIgnoreCase))
                {
                    ValueAttributeId = Int32.Parse(node.InnerText);
                }
            }
        }
        #endregion
    }
}
