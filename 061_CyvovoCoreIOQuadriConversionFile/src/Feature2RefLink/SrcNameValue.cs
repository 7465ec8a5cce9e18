/*
 * Wraps an XML element that holds name and value attributes and a list of Destination children.
 * Construction selects the Destination children by XPath and wraps each one. Add and remove then
 * edit the XML and the list together, detaching the element before dropping its wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler.Feature2RefLink
{
    public class SrcNameValue: XmlEntry, IEntryHasDestination
    {
        public const String Tag = "SrcNameValue";

        protected List<Destination> m_destinations = new List<Destination>();

        #region construction

        public SrcNameValue(XmlElement xmlNode): base(xmlNode)
        {
            // A bare XPath name matches only direct children that are in no namespace.
            XmlNodeList childs = Xml.SelectNodes("Destination");
            foreach(XmlElement child in childs.OfType<XmlElement>())
            {
                if("Destination" == child.LocalName)
                    m_destinations.Add(new Destination(child));
            }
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
            // An element that isn't a child here makes RemoveChild throw before the list is
            // touched.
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
            // Appended last, so the new Destination is also last in m_destinations, matching
            // document order.
            XmlElement child = Xml.OwnerDocument.CreateElement("Destination");

            Xml.AppendChild(child);

            Destination des = new Destination(child);

            m_destinations.Add(des);

            return des;
        }

        #endregion

        #region properties

        public String Name
        {
            get
            {
                return Xml.GetAttribute("name");
            }
            set
            {
                Xml.SetAttribute("name", value);
            }
        }

        public String Value
        {
            get
            {
                return Xml.GetAttribute("value");
            }
            set
            {
                // Null removes the attribute instead of writing it, so later reads treat it as
                // unset.
                if (null != value)
                    Xml.SetAttribute("value", value);
                else
                    Xml.RemoveAttribute("value");
            }
        }

        #endregion
    }
}
