/*
 * Wraps an XML element whose direct children may be further elements of the same tag or
 * Destination elements, and keeps a separate wrapper list for each kind. The constructor wraps
 * nested same-tag children through new instances, so the whole subtree is wrapped when the root is
 * built. Add methods create a child in the same document, append it last and then wrap it. Remove
 * methods detach the child element first and then drop its wrapper. List indices match element
 * order only while edits go through these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler.Feature2RefLink
{
    public class SrcAttributeType: XmlEntry, IEntryHasDestination
    {
        public const String Tag = "SrcAttributeType";

        /// <summary>
        /// Wrappers of same-tag children in the order they were read or added; each wraps an
        /// element held under Xml.
        /// </summary>
        protected List<SrcAttributeType> m_members = new List<SrcAttributeType>();
        protected List<Destination> m_destinations = new List<Destination>();

        #region construction

        public SrcAttributeType(XmlElement xmlNode): base(xmlNode)
        {
            XmlNodeList childs = Xml.ChildNodes;
            // OfType skips text and comment nodes, and children with any other local name are
            // ignored.
            foreach(XmlElement child in childs.OfType<XmlElement>())
            {
                if ("Destination" == child.LocalName)
                    m_destinations.Add(new Destination(child));
                else if(Tag == child.LocalName)
                    m_members.Add(new SrcAttributeType(child));
            }
        }

        #endregion

        #region property

        public int TypeId
        {
            get
            {
                String strTypeId = Xml.GetAttribute("typeId");
                Int32 typeId;
                // A missing or non-numeric typeId reads as 0, so a value of 0 can't be told apart
                // from an absent attribute.
                if (Int32.TryParse(strTypeId, out typeId))
                    return typeId;
                return 0;
            }
            set
            {
                Xml.SetAttribute("typeId", value.ToString());
            }
        }

        #endregion

        #region SrcAttributeType

        public int NumberOfMember
        {
            get
            {
                return m_members.Count;
            }
        }

        public SrcAttributeType GetMember(int i)
        {
            return m_members[i];
        }

        public SrcAttributeType AddMember()
        {
            // Created in this element's own document, since AppendChild rejects a node that
            // belongs to another document.
            XmlElement child = Xml.OwnerDocument.CreateElement(Tag);

            Xml.AppendChild(child);

            SrcAttributeType member = new SrcAttributeType(child);

            m_members.Add(member);

            return member;
        }

        public void RemoveMember(SrcAttributeType m)
        {
            // If m.Xml isn't a child of this element, RemoveChild throws and m stays in the list.
            Xml.RemoveChild(m.Xml);
            m_members.Remove(m);
        }

        public void RemoveMemberAt(int i)
        {
            Xml.RemoveChild(m_members[i].Xml);
            m_members.RemoveAt(i);
        }

        #endregion

        #region Destination

        public int NumberOfDestination
        {
            get
            {
                return m_destinations.Count;
            }
        }

        public Destination GetDestination(int i)
        {
            return m_destinations[i];
        }

        public void RemoveDestination(Destination des)
        {
            Xml.RemoveChild(des.Xml);

            m_destinations.Remove(des);
        }

        public void RemoveDestinationAt(int i)
        {
            Xml.RemoveChild(m_destinations[i].Xml);

            m_destinations.RemoveAt(i);
        }

        public Destination AddDestination()
        {
            XmlElement child = Xml.OwnerDocument.CreateElement("Destination");

            Xml.AppendChild(child);

            Destination des = new Destination(child);

            m_destinations.Add(des);

            return des;
        }

        #endregion
    }
}
