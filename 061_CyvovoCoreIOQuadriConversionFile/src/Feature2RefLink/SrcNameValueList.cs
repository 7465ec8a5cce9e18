/*
 * Wraps an XML element that holds SrcNameValue children and three integer type ids stored as
 * attributes. Construction wraps each SrcNameValue child, and each of those wraps its own
 * Destination children. AddNameValue appends a new element and its wrapper together. Both remove
 * methods detach the element before dropping the wrapper, which keeps m_items and the XML in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler.Feature2RefLink
{
    public class SrcNameValueList: XmlEntry
    {
        public const String Tag = "SrcNameValueList";
        /// <summary>
        /// Wrappers of SrcNameValue children, in document order at construction and then in the
        /// order they are added.
        /// </summary>
        protected List<SrcNameValue> m_items = new List<SrcNameValue>();

        #region construction

        public SrcNameValueList(XmlElement xmlNode): base(xmlNode)
        {
            // Only direct SrcNameValue children in no namespace are selected.
            XmlNodeList childs = Xml.SelectNodes("SrcNameValue");
            foreach(XmlElement child in childs.OfType<XmlElement>())
            {
                m_items.Add(new SrcNameValue(child));
            }
        }

        #endregion

        #region properties

        public Int32 TypeId
        {
            get
            {
                String strTypeId = Xml.GetAttribute("typeId");
                Int32 typeId;
                // typeId, nameTypeId and valueTypeId each read as 0 when missing or not a valid
                // Int32; for example, "12a" gives 0.
                if (Int32.TryParse(strTypeId, out typeId))
                    return typeId;
                return 0;
            }
            set
            {
                Xml.SetAttribute("typeId", value.ToString());
            }
        }

        public Int32 NameTypeId
        {
            get
            {
                String strTypeId = Xml.GetAttribute("nameTypeId");
                Int32 typeId;
                if (Int32.TryParse(strTypeId, out typeId))
                    return typeId;
                return 0;
            }
            set
            {
                Xml.SetAttribute("nameTypeId", value.ToString());
            }
        }

        public Int32 ValueTypeId
        {
            get
            {
                String strTypeId = Xml.GetAttribute("valueTypeId");
                Int32 typeId;
                if (Int32.TryParse(strTypeId, out typeId))
                    return typeId;
                return 0;
            }
            set
            {
                Xml.SetAttribute("valueTypeId", value.ToString());
            }
        }

        #endregion

        #region NameValue

        public int NumberOfNameValue
        {
            get 
            {
                return m_items.Count;
            }
        }

        public SrcNameValue GetNameValue(int i)
        {
            return m_items[i];
        }

        public SrcNameValue AddNameValue()
        {
            // Created in the owner document so that it can be appended here.
            XmlElement child = Xml.OwnerDocument.CreateElement("SrcNameValue");

            Xml.AppendChild(child);

            SrcNameValue nv = new SrcNameValue(child);

            m_items.Add(nv);

            return nv;
        }

        public void RemoveNameValue(SrcNameValue nv)
        {
            Xml.RemoveChild(nv.Xml);

            m_items.Remove(nv);
        }

        public void RemoveNameValueAt(int i)
        {
            // Fetching the item first makes an out-of-range index throw before the XML changes.
            SrcNameValue nv = m_items[i];
            Xml.RemoveChild(nv.Xml);
        
            m_items.RemoveAt(i);
        }

        #endregion
    }
}
