/*
 * Wraps one Association element, whose relation is described either by Common pairs or by a
 * NetElement child carrying path attributes and an offset. Getters for NetElement values use
 * getChildWithoutCreated and return null or a default when that child is absent, while setters go
 * through getChild. Integer paths are read and written through XmlUtilities.GetAttributePath and
 * SetAttributePath.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Summary description for AssociationInfomation.
    /// </summary>
    public class AssociationInfomation : BaseTableEntry
    {
        public AssociationInfomation(BaseTable table, XmlElement xmlEl)
            : base(table, xmlEl)
        {
        }

        /// <summary>
        /// Stored as one path attribute on the Association element itself, not on a child.
        /// </summary>
        public int[] ParentAssocAttributeTypeIds
        {
            get { return XmlUtilities.GetAttributePath(Xml, "parentAssocTypeId"); }
            set { XmlUtilities.SetAttributePath(Xml, "parentAssocTypeId", value); }
        }

        public bool HasCommonPair
        {
            get { return hasChild("Common"); }
        }

        public AssocCommonPairCollection CommonPairCollection
        {
            // A new collection is built on every access and re-reads the Pair children, so two
            // instances share state only through the XML.
            get { return new AssocCommonPairCollection(getChild("Common")); }
        }
        public bool IsSameNetElement
        {
            get { return hasChild("NetElement"); }
            // Setting true removes the Common children before getChild is called for NetElement.
            // Setting false removes the NetElement child, after which the getter reports false.
            set
            {
                if (value)
                {
                    removeChildren("Common");
                    getChild("NetElement");
                }
                else
                    removeChildren("NetElement");
            }
        }

        public int[] NetElementRelStartAtID
        {
            get
            {
                // Reading never adds a NetElement child, and without one the result is null rather
                // than an empty array. The other NetElement path getters follow the same pattern.
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                if (xmlEl != null) return XmlUtilities.GetAttributePath(xmlEl, "relStartAtID");
                return null;
            }
            set { XmlUtilities.SetAttributePath(getChild("NetElement"), "relStartAtID", value); }
        }

        public int[] NetElementRelEndAtID
        {
            get
            {
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                if (xmlEl != null) return XmlUtilities.GetAttributePath(xmlEl, "relEndAtID");
                return null;
            }
            set { XmlUtilities.SetAttributePath(getChild("NetElement"), "relEndAtID", value); }
        }

        public int[] NetElementAbsStartAtID
        {
            get
            {
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                if (xmlEl != null) return XmlUtilities.GetAttributePath(xmlEl, "absStartAtID");
                return null;
            }
            set { XmlUtilities.SetAttributePath(getChild("NetElement"), "absStartAtID", value); }
        }

        public int[] NetElementAbsEndAtID
        {
            get
            {
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                if (xmlEl != null) return XmlUtilities.GetAttributePath(xmlEl, "absEndAtID");
                return null;
            }
            set { XmlUtilities.SetAttributePath(getChild("NetElement"), "absEndAtID", value); }
        }

        public NetElementOffsetType NetElementOffsetType
        {
            get
            {
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                // A missing NetElement child or a missing offsetType attribute gives constance.
                // The string comparisons are case-sensitive, so any unmatched text also falls
                // through to constance.
                if (xmlEl != null && xmlEl.HasAttribute("offsetType"))
                {
                    string offsetType = xmlEl.GetAttribute("offsetType");
                    if (string.Compare(offsetType, "startOfDesignCurve") == 0)
                        return NetElementOffsetType.startOfDesignCurve;
                    if (string.Compare(offsetType, "attribute") == 0)
                        return NetElementOffsetType.startOfDesignCurve;
                }
                return NetElementOffsetType.constance;
            }
        }

        public double NetElementOffsetConstance
        {
            get
            {
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                // Reads the offsetType attribute as a number. Text that does not parse as a double
                // gives 0.0, as does a missing NetElement child or attribute.
                if (xmlEl != null && xmlEl.HasAttribute("offsetType"))
                {
                    double offset;
                    if (double.TryParse(xmlEl.GetAttribute("offsetType"), out offset))
                        return offset;
                }
                return 0.0;
            }
            set
            {
                // Zero is stored by removing the attribute, which the getter reads back as 0.0,
                // and this branch never creates a NetElement child. Any other value, for example
                // 2.5, is written as "2.5" using the invariant culture, through getChild.
                if (0.0 == value)
                {
                    XmlElement xmlEl = getChildWithoutCreated("NetElement");
                    if (xmlEl != null)
                        xmlEl.RemoveAttribute("offsetType");
                }
                else
                    getChild("NetElement").SetAttribute("offsetType", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public int[] NetElementOffsetAtID
        {
            get
            {
                XmlElement xmlEl = getChildWithoutCreated("NetElement");
                if (xmlEl != null) return XmlUtilities.GetAttributePath(xmlEl, "offsetAtID");
                return null;
            }
            set { XmlUtilities.SetAttributePath(getChild("NetElement"), "offsetAtID", value); }
        }

        public int[] ChildFeatureTypeIds
        {
            get
            {
                // Returns null when the ChildFeatureTypeId child is absent or no FeatureType nodes
                // are found. Each node's text goes to int.Parse, so non-numeric text throws
                // FormatException.
                if (hasChild("ChildFeatureTypeId"))
                {
                    XmlNodeList xmlFList = Xml.SelectNodes("FeatureType");
                    if (xmlFList.Count > 0)
                    {
                        int[] ids = new int[xmlFList.Count];
                        int j = 0;
                        foreach (XmlNode xmlNode in xmlFList)
                        {
                            ids[j++] = int.Parse(xmlNode.InnerText);
                        }
                        return ids;
                    }
                }
                return null;
            }
            set
            {
                int num = (value == null) ? 0 : value.Length;
                XmlElement xmlEl = getChild("ChildFeatureTypeId");
                XmlNodeList childList = xmlEl.SelectNodes("FeatureType");
                int j = 0;
                for (; j < num; j++)
                {
                    if (j < childList.Count)
                        childList[j].InnerText = value[j].ToString();
                    else
                    {
                        XmlElement xmlElj = Xml.OwnerDocument.CreateElement("FeatureType");
                        Xml.AppendChild(xmlElj);
                        xmlElj.InnerText = value[j].ToString();
                    }
                }
                for (; j < childList.Count; j++)
                    Xml.RemoveChild(childList[j]);
            }
        }
    }
}
