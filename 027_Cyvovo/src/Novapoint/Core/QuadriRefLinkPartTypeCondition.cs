/*
 * Matches reference link parts whose part type is one of a configured set; a reference link is
 * judged by its first part. It stores that set in XML as one comma-separated element. Match and
 * Description read the array in m_refLinkPartTypes. The RefLinkPartTypes setter raises ChangeData
 * when it receives a different array instance, while ReadFromXML replaces the array directly.
 */
using System;
using System.Xml;
using log4net;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriRefLinkPartTypeCondition : QuadriBaseCondition
    {
        /// <summary>
        /// A null or empty array makes Match return false for every item.
        /// </summary>
        private QuadriRefLinkPartType[] m_refLinkPartTypes;

        public QuadriRefLinkPartTypeCondition(QuadriRefLinkPartType[] refLinkPartTypes)
        {
            m_refLinkPartTypes = refLinkPartTypes;
        }

        public QuadriRefLinkPartTypeCondition()
        {
            m_refLinkPartTypes = null;
        }
        
        public QuadriRefLinkPartType[] RefLinkPartTypes
        {
            get { return m_refLinkPartTypes; }
            set 
            { 
                // The comparison is by reference, so an array with the same contents but a
                // different instance still counts as a change.
                if (value != m_refLinkPartTypes)
                {
                    m_refLinkPartTypes = value;
                    OnChanged(Cyvovo.Core.Model.RuleChangeFlags.ChangeData);
                }
            }
        }

        public override bool Match(object item)
        {
            bool result = false;
            QuadriRefLink refLink = item as QuadriRefLink;
            QuadriRefLinkPart refLinkPart = item as QuadriRefLinkPart;

            // A link with no parts leaves refLinkPart null and does not match. Any item that is
            // neither type gives null from both casts and also does not match.
            if (null != refLink)
            {
                QuadriRefLinkPartSet set = refLink.GetRefLinkParts();
                if (set.Count > 0)
                {
                    refLinkPart = set.GetItem(0);
                }
            }

            if (null != refLinkPart && null != m_refLinkPartTypes)
            {
                // Stops at the first configured type that equals the part's type.
                for (int cnt = 0; cnt < m_refLinkPartTypes.Length && false == result; ++cnt)
                {
                    result = refLinkPart.RefLinkPartType == m_refLinkPartTypes[cnt];
                }
            }
            
            return result;
        }

        public override String Description
        {
            get
            {
                QuadriRefLinkPartType[] types = m_refLinkPartTypes;
                // The text starts with a space, and the types follow comma-separated. For example,
                // two types give " A, B" with their localized names. With no types, only the space
                // is passed to the format.
                string typeString = " ";

                if (types != null && types.Length > 0)
                {
                    for (int cnt = 0; cnt < types.Length; ++cnt)
                    {
                        if (0 == cnt)
                        {
                            typeString += QuadriRefLinkPart.GetLocalizedRefLinkPartType(types[cnt]);
                        }
                        else 
                        {
                            typeString += ", " + QuadriRefLinkPart.GetLocalizedRefLinkPartType(types[cnt]);                            
                        }
                    }
                }

                return string.Format(QuadriRefLinkPartTypeCondition.ResourceManager.GetString("QuadriRefLinkPartTypeCondition"), typeString);
            }
        }
        
        public override void WriteToXML(System.Xml.XmlWriter xmlWriter)
        {
            // Nothing is written when there are no types, and ReadFromXML then reads back a null
            // array.
            if (null != m_refLinkPartTypes && m_refLinkPartTypes.Length > 0)
            {
                xmlWriter.WriteStartElement("RefLinkPartTypeId");
                for (int cnt = 0; cnt < m_refLinkPartTypes.Length; ++cnt)
                {
                    // Each type is written by its enum name, with a comma between entries and none
                    // after the last.
                    xmlWriter.WriteValue(((QuadriRefLinkPartType)m_refLinkPartTypes[cnt]).ToString());
                    if (cnt < m_refLinkPartTypes.Length - 1)
                    {
                        xmlWriter.WriteValue(",");
                    }
                }
                xmlWriter.WriteEndElement();
            }
        }

        public override void ReadFromXML(System.Xml.XmlNode xmlNode)
        {
            if (null == xmlNode)
            {
                throw new ArgumentNullException("xmlNode");
            }

            QuadriRefLinkPartType[] refLinkPartTypes = null;

            // The element name match is case-sensitive. If several RefLinkPartTypeId elements
            // exist, the last one wins.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.LocalName == "RefLinkPartTypeId")
                {
                    string types = node.InnerText;
                    // Empty entries from doubled or trailing commas are dropped, so "X,,Y," yields
                    // two entries.
                    string[] refLinkPartTypesString = types.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    refLinkPartTypes = new QuadriRefLinkPartType[refLinkPartTypesString.Length];

                    for (Int32 cnt = 0; cnt < refLinkPartTypesString.Length; ++cnt)
                    {
                        string refLinkPartType = refLinkPartTypesString[cnt];
                        try
                        {
                            // Names are trimmed and parsed case-sensitively. A name that fails to
                            // parse is logged, and the loop moves on to the next entry.
                            QuadriRefLinkPartType refLinkEnumValue = (QuadriRefLinkPartType)Enum.Parse(typeof(QuadriRefLinkPartType), refLinkPartType.Trim());
                            refLinkPartTypes[cnt] = refLinkEnumValue;
                        }
                        catch (ArgumentException)
                        {
                            m_Log.ErrorFormat("{0} is not a valid value for QuadriRefLinkPartType", refLinkPartType);
                        }
                    }
                }
            }

            // Assigned directly rather than through RefLinkPartTypes, so reading raises no
            // ChangeData notification.
            m_refLinkPartTypes = refLinkPartTypes;
        }

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriRefLinkPartTypeCondition));
    }
}
