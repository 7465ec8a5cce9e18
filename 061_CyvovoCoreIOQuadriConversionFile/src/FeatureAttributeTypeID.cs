/*
 * Wraps elements of a conversion file as typed views: each class holds one XmlElement through its
 * base and reads and writes attributes, inner text or child elements on it directly, so every
 * setter edits the document in place. FeatureAttributeTypeID is the core type: a tag name fixed by
 * each subclass decides which child elements count as its nested members, and the abstract Clone
 * rewraps a found child as that same subclass. FeatureAttributeTypeIdCollection relies on this by
 * holding one instance purely as a factory for tag name and Clone. Id lists are kept either as
 * repeated child elements or as comma-separated attributes. Collections re-run their XPath
 * selection after each add or remove so that index positions keep matching the document.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Typed view over a feature-attribute element: scalar settings live in its own attributes,
    /// while a nested entry is either a child element named by the subclass tag (Member, Members)
    /// or a NameValuePair child, and the setters keep those two apart.
    /// </summary>
    public abstract class FeatureAttributeTypeID : ValueNavigator
    {
        /// <summary>
        /// Lets base-class code such as Member and FeatureAttributeTypeIdCollection wrap a child
        /// element as the caller's concrete type without knowing it; most overrides return their
        /// own type, but KilometricAttributeForAbsoluteLocation returns a generic one.
        /// </summary>
        public abstract FeatureAttributeTypeID Clone(XmlElement xmlNode);

        /// <summary>
        /// strTagName is not the name of xmlNode itself but the element name that nested members of
        /// this entry carry; it is used in hasChild, getChild and SelectNodes lookups below.
        /// </summary>
        public FeatureAttributeTypeID(string strTagName, XmlElement xmlNode)
            : base(xmlNode)
        {
            m_strTagName = strTagName;
        }
        /// <summary>
        /// Always reports attribute, whatever the XML says; the setter is empty, so assigning
        /// another value has no effect.
        /// </summary>
        public override DestinationValueType ValueType
        {
            get
            {
                return DestinationValueType.attribute;
            }
            set
            {
            }
        }
        /// <summary>
        /// Falls back to 0 through getAttribute's default (for example when the attribute is
        /// absent); the setter writes the decimal text, e.g. 42 becomes typeID="42".
        /// </summary>
        public int TypeID
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "typeID", 0);
            }
            set
            {
                Xml.SetAttribute("typeID", value.ToString());
            }
        }



        /// <summary>
        /// XmlElement.GetAttribute returns an empty string, not null, when the attribute is
        /// missing, so callers cannot tell an absent value from an empty one.
        /// </summary>
        public string Value
        {
            get
            {
                return Xml.GetAttribute("value");
            }
            set
            {
                Xml.SetAttribute("value", value);
            }
        }

        public string ValueFormat
        {
            get
            {
                return Xml.GetAttribute("valueFormat");
            }
            set
            {
                Xml.SetAttribute("valueFormat", value);
            }
        }

        /// <summary>
        /// Checks for a direct member child whose name is this entry's tag name; it does not
        /// consider a NameValuePair child.
        /// </summary>
        public bool HasMember
        {
            get {return hasChild(m_strTagName); }
        }

        /// <summary>
        /// Builds a new collection on each call, using this object only as the factory for tag name
        /// and Clone, so repeated calls reflect the children present at that moment.
        /// </summary>
        public FeatureAttributeTypeIdCollection Members
        {
            get
            {
                return new FeatureAttributeTypeIdCollection(this, Xml);
            }
        }

        /// <summary>
        /// Returns the member child rewrapped through Clone, or null when getChild yields nothing.
        /// </summary>
        public FeatureAttributeTypeID Member
        {
            get
            {
                XmlElement xe = getChild(m_strTagName);
                if (xe == null)
                    return null;
                return Clone(xe);
            }

            // Assigning a member always removes any NameValuePair first, so an entry never holds
            // both forms after this setter runs.
            set
            {
                XmlElement xe = getChildWithoutCreated("NameValuePair");
                if (xe != null)
                    Xml.RemoveChild(xe);

                // Null clears the member child as well, leaving the entry with neither a member
                // nor a NameValuePair.
                if (value == null)
                {
                    XmlElement xe2 = getChildWithoutCreated(m_strTagName);
                    if (xe2 != null)
                        Xml.RemoveChild(xe2);
                }
                else if (m_strTagName == value.m_strTagName)
                {
                    // Only a value whose tag name equals this entry's tag is attached; a value
                    // with any other tag leaves the member children as they were, though the
                    // NameValuePair removal above has already happened.
                    XmlElement xe2 = getChild(m_strTagName);
                    // Assigning the wrapper of the element already attached is a no-op, so
                    // reassigning Member to itself does not detach and re-append it.
                    if (!object.Equals(xe2, value.Xml))
                    {
                        if (xe2 != null)
                            Xml.RemoveChild(xe2);
                        // XmlNode.AppendChild moves a node that already has a parent, so value.Xml
                        // is taken out of its old place; a node from another XmlDocument makes
                        // AppendChild throw.
                        Xml.AppendChild(value.Xml);
                    }
                }
            }
        }

        /// <summary>
        /// Counts as valid only when the NameValuePair child exists and carries all three of
        /// typeID, attributeForName and attributeForValue; a missing child gives false rather than
        /// an exception.
        /// </summary>
        public bool IsValidNameValuePair
        {
            get
            {
                XmlElement xml = getChildWithoutCreated("NameValuePair");
                if (xml == null)
                    return false;
                else
                    return xml.HasAttribute("typeID") && xml.HasAttribute("attributeForName") && xml.HasAttribute("attributeForValue");
            }
        }
      
        /// <summary>
        /// Only reports presence; use IsValidNameValuePair to also check the required attributes.
        /// </summary>
        public bool HasNameValuePair
        {
            get { return hasChild("NameValuePair"); }
        }

        /// <summary>
        /// Unlike the NameValuePair getter, which uses getChildWithoutCreated and may return null,
        /// this goes through getChild, the lookup that GetLocalAttrTable uses for its
        /// create-if-missing case.
        /// </summary>
        public NameValuePair EnsureNameValuePair()
        {
            XmlElement xe = getChild("NameValuePair");
            return new NameValuePair(xe);
        }

        public NameValuePair NameValuePair
        {
            get
            {
                XmlElement xe = getChildWithoutCreated("NameValuePair");
                if (xe == null)
                    return null;
                return new NameValuePair(xe);
            }
            // Mirror of the Member setter: a non-null pair first removes any member child so that
            // only one form remains, then replaces the existing pair unless it is already the very
            // same element.
            set
            {
                XmlElement xe = getChild("NameValuePair");
                if (value == null)
                {
                    if (xe != null)
                        Xml.RemoveChild(xe);
                }
                else
                {
                    // remove any fa
                    XmlElement xeFA = getChild(m_strTagName);
                    if (xeFA != null)
                        Xml.RemoveChild(xeFA);
                    // Reference comparison, so reassigning the current pair wrapper keeps the
                    // element in place instead of removing and re-appending it.
                    if (!object.ReferenceEquals(xe, value.Xml))
                    {
                        if (xe != null)
                            Xml.RemoveChild(xe);
                        Xml.AppendChild(value.Xml);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only; fixed for the life of the object because Clone passes it on to every wrapper
        /// it creates.
        /// </summary>
        public string TagName
        {
            get { return m_strTagName; }
        }
        /// <summary>
        /// Set once in the constructor; every member lookup, the collection selection and the
        /// Member tag check depend on it.
        /// </summary>
        private string m_strTagName;
    }

    /// <summary>
    /// Tag name is supplied by the caller, and Clone keeps that same tag for nested members, so one
    /// class serves any element name.
    /// </summary>
    public class GenericFeatureAttributeTypeID : FeatureAttributeTypeID
    {
        public GenericFeatureAttributeTypeID(string tagName, XmlElement xmlEl)
            : base(tagName, xmlEl)
        {
        }
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new GenericFeatureAttributeTypeID(TagName, xmlNode);
        }
    }

    /// <summary>
    /// Source-side entry; besides the common attributes it may hold a FeatureType child that
    /// filters by feature type id and comparison operator.
    /// </summary>
    public class SourceFeatureAttributeTypeId : FeatureAttributeTypeID
    {
        public SourceFeatureAttributeTypeId(XmlElement xmlEl)
            : base("SourceFeatureAttributeTypeId", xmlEl)
        {
        }
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new SourceFeatureAttributeTypeId(xmlNode);
        }
        /// <summary>
        /// Setting false removes every FeatureType child; setting true changes nothing, because the
        /// child only appears when FeatureTypeId or FeatureTypeOperator is assigned.
        /// </summary>
        public bool HasFeatureType
        {
            get
            {
                return hasChild("FeatureType");
            }
            set
            {
                if (!value)
                    removeChildren("FeatureType");
            }
        }

        /// <summary>
        /// Reads 0 when there is no FeatureType child or no typeID on it; assigning 0 removes the
        /// whole child, including any testType, so 0 means no feature-type filter.
        /// </summary>
        public int FeatureTypeId
        {
            get
            {
                XmlElement xFeature = getChildWithoutCreated("FeatureType");
                if (xFeature != null)
                    return XmlUtilities.getAttribute(xFeature, "typeID", 0);
                return 0;
            }
            set
            {
                if (value == 0)
                    removeChildren("FeatureType");
                else
                {
                    XmlElement xl = getChild("FeatureType");
                    xl.SetAttribute("typeID", value.ToString());
                }
            }
        }

        /// <summary>
        /// Defaults to contain when the child or its testType attribute is missing; the setter goes
        /// through getChild and stores the enum name, e.g. contain as testType="contain".
        /// </summary>
        public Operator FeatureTypeOperator
        {
            get
            {
                XmlElement xFeature = getChildWithoutCreated("FeatureType");
                if (xFeature != null)
                    return (Operator)XmlUtilities.getAttribute(xFeature, "testType", typeof(Operator), Operator.contain);
                return Operator.contain;
            }
            set
            {
                XmlElement xFeature = getChild("FeatureType");
                xFeature.SetAttribute("testType", value.ToString());
            }
        }
    }

    /// <summary>
    /// Destination-side counterpart of SourceFeatureAttributeTypeId with no extra settings; nested
    /// members use the DestinationFeatureAttributeTypeId tag.
    /// </summary>
    public class DestinationFeatureAttributeTypeId : FeatureAttributeTypeID
    {
        public DestinationFeatureAttributeTypeId(XmlElement xmlEl)
            : base("DestinationFeatureAttributeTypeId", xmlEl)
        {
        }
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new DestinationFeatureAttributeTypeId(xmlNode);
        }
    }

    /// <summary>
    /// Uses the DestinationFeatureAttributeTypeId tag, so its Member and Members are elements with
    /// that name, and adds a feature-type restriction.
    /// </summary>
    public class DefaultAtributeValue : FeatureAttributeTypeID
    {
        public DefaultAtributeValue(XmlElement xmlEl)
            : base("DestinationFeatureAttributeTypeId", xmlEl)
        {
        }

        /// <summary>
        /// 0 and a missing attribute are equivalent: assigning 0 removes forFeatureTypeID and the
        /// getter falls back to 0, so the round trip holds.
        /// </summary>
        public int ForFeatureTypeID
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "forFeatureTypeID", 0);
            }
            set
            {
                if (value == 0)
                    Xml.RemoveAttribute("forFeatureTypeID");
                else
                    Xml.SetAttribute("forFeatureTypeID", value.ToString());
            }
        }

        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new DefaultAtributeValue(xmlNode);
        }
    }

    public class ParrentFeatureAttributeTypeId : FeatureAttributeTypeID
    {
        public ParrentFeatureAttributeTypeId(XmlElement xmlEl)
            : base("ParrentFeatureAttributeTypeId", xmlEl)
        {
        }
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new ParrentFeatureAttributeTypeId(xmlNode);
        }
    }

    public class ChildFeatureAttributeTypeId : FeatureAttributeTypeID
    {
        public ChildFeatureAttributeTypeId(XmlElement xmlEl)
            : base("ChildFeatureAttributeTypeId", xmlEl)
        {
        }
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new ChildFeatureAttributeTypeId(xmlNode);
        }
    }

    /// <summary>
    /// Indexed list of the direct children of xmlEl that carry the factory's tag name, each
    /// returned wrapped as the factory's concrete type.
    /// </summary>
    public class FeatureAttributeTypeIdCollection : XmlEntry
    {
        private System.Xml.XmlNodeList m_FATypes;
        private FeatureAttributeTypeID m_factoryNode;
        /// <summary>
        /// The factory is used only for TagName and Clone, never for its own element, which is why
        /// KilometricFeatureAttributeTypeID can pass one built over null.
        /// </summary>
        public FeatureAttributeTypeIdCollection(FeatureAttributeTypeID fac, XmlElement xmlEl)
            : base(xmlEl)
        {
            m_factoryNode = fac;
            m_FATypes = xmlEl.SelectNodes(m_factoryNode.TagName);
        }

        public int Count
        {
            get { return m_FATypes.Count; }
        }

        /// <summary>
        /// index is zero-based over the current selection; an index past the end makes
        /// XmlNodeList.Item return null, which is passed to Clone unchanged.
        /// </summary>
        public FeatureAttributeTypeID GetItem(int index)
        {
            return m_factoryNode.Clone((XmlElement)m_FATypes.Item(index));
        }

        /// <summary>
        /// New element is created in the owning document and appended at the end, so it becomes
        /// item Count-1 after the re-selection.
        /// </summary>
        public FeatureAttributeTypeID CreateItem()
        {
            XmlElement xe = Xml.OwnerDocument.CreateElement(m_factoryNode.TagName);
            Xml.AppendChild(xe);
            m_FATypes = Xml.SelectNodes(m_factoryNode.TagName);
            return m_factoryNode.Clone(xe);
        }

        /// <summary>
        /// Removes by position in the current selection, then re-selects so later indexes shift
        /// down by one.
        /// </summary>
        public void RemoveItem(int index)
        {
            Xml.RemoveChild(m_FATypes.Item(index));
            m_FATypes = Xml.SelectNodes(m_factoryNode.TagName);
        }

        /// <summary>
        /// item.Xml must be a direct child of this element, otherwise XmlNode.RemoveChild throws.
        /// </summary>
        public void RemoveItem(FeatureAttributeTypeID item)
        {
            Xml.RemoveChild(item.Xml);
            m_FATypes = Xml.SelectNodes(m_factoryNode.TagName);
        }
    }

    /// <summary>
    /// List of integer ids stored as repeated child elements named m_strTagName, each holding its
    /// id as inner text, e.g. &lt;Tag&gt;5&lt;/Tag&gt;&lt;Tag&gt;9&lt;/Tag&gt;.
    /// </summary>
    public class FeatureTypeIdCollection : XmlEntry
    {
        protected string m_strTagName;

        public FeatureTypeIdCollection(XmlElement xmlEl, string tagName)
            : base(xmlEl)
        {
            m_strTagName = tagName;
        }

        /// <summary>
        /// Builds a new array on each read; Int32.Parse throws on any child whose text is not an
        /// integer, including empty text.
        /// </summary>
        public int[] Items
        {
            get
            {
                System.Xml.XmlNodeList xList = Xml.SelectNodes(m_strTagName);
                int[] lst = new int[xList.Count];
                int index = 0;
                foreach (XmlNode x in xList)
                {
                    lst[index] = Int32.Parse(x.InnerText);
                    index++;
                }
                return lst;
            }
        }

        /// <summary>
        /// Zero-based index over XPath's one-based positions; a missing position reads 0 and a set
        /// on it is silently ignored, so this cannot add items.
        /// </summary>
        public virtual int this[int index]
        {
            get
            {
                // Converts to XPath position: index 0 becomes Tag[1], index 2 becomes Tag[3].
                index++;
                System.Xml.XmlNode xItem = Xml.SelectSingleNode(m_strTagName + "[" + index.ToString() + "]");
                if (xItem != null)
                    return Int32.Parse(xItem.InnerText);
                return 0;
            }
            set
            {
                index++;
                System.Xml.XmlNode xItem = Xml.SelectSingleNode(m_strTagName + "[" + index.ToString() + "]");
                if (xItem != null)
                {
                    xItem.InnerText = value.ToString();
                }
            }
        }

        /// <summary>
        /// Removes only direct children with the tag name; other children of the element stay.
        /// </summary>
        public void RemoveAll()
        {
            System.Xml.XmlNodeList xList = Xml.SelectNodes(m_strTagName);
            foreach (XmlNode x in xList)
                Xml.RemoveChild(x);
        }

        /// <summary>
        /// Appends at the end, so the new id gets the highest index; duplicates are not checked.
        /// </summary>
        public void AddId(int id)
        {
            XmlElement e = Xml.OwnerDocument.CreateElement(m_strTagName);
            e.InnerText = id.ToString();
            Xml.AppendChild(e);
        }
    }

    /// <summary>
    /// One destination feature type plus its per-type options; the id itself can be stored either
    /// as an fTypeId attribute or as plain inner text.
    /// </summary>
    public class DestinationFeatureTypeId : XmlEntry
    {
        public DestinationFeatureTypeId(XmlElement xmlEl)
            : base(xmlEl)
        {
        }

        public int Id
        {
            get
            {
                return TryGetId(Xml);
            }
            set
            {
                TrySetId(Xml, value);
            }
        }

        /// <summary>
        /// Any attribute at all switches to attribute mode: &lt;X&gt;12&lt;/X&gt; yields 12, while
        /// &lt;X featureName="a"&gt;12&lt;/X&gt; yields 0 because fTypeId is absent and the inner
        /// text is then ignored.
        /// </summary>
        public static int TryGetId(XmlElement xml)
        {
            if (xml.HasAttributes)
                return XmlUtilities.getAttribute(xml, "fTypeId", 0);
            return Int32.Parse(xml.InnerText);
        }

        /// <summary>
        /// Always writes the attribute form and leaves inner text untouched, so after a set
        /// TryGetId reads the attribute from then on.
        /// </summary>
        public static void TrySetId(XmlElement xml, int value)
        {
            xml.SetAttribute("fTypeId", value.ToString());
        }

        public string FeatureName
        {
            get
            {
                return Xml.GetAttribute("featureName");
            }
            set
            {
                Xml.SetAttribute("featureName", value);
            }
        }

        public string AlternativeFeatureName
        {
            get
            {
                return Xml.GetAttribute("alternativeFeatureName");
            }
            set
            {
                Xml.SetAttribute("alternativeFeatureName", value);
            }
        }

        /// <summary>
        /// Written as lowercase "true"/"false"; absent reads as false.
        /// </summary>
        public bool UseLocalAttrOnly
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "useLocalAttrOnly", false);
            }
            set
            {
                Xml.SetAttribute("useLocalAttrOnly", value ? "true" : "false");
            }
        }

        public bool UseLocalSpatialOnly
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "useLocalSpatialOnly", false);
            }
            set
            {
                Xml.SetAttribute("useLocalSpatialOnly", value ? "true" : "false");
            }
        }

        public string FeaturePhase
        {
            get
            {
                return Xml.GetAttribute("featurePhase");
            }
            set
            {
                Xml.SetAttribute("featurePhase", value);
            }
        }

        /// <summary>
        /// Cached wrapper for the LocalAttributeTable child; cleared only by DeleteLocalAttrTable.
        /// </summary>
        protected FeatureAttribute2FeatureAttributeTable m_localAttrTable = null;
        /// <summary>
        /// The flag picks getChild or getChildWithoutCreated on the first successful call; a null
        /// result is not cached, but once a wrapper is cached it is returned whatever the flag,
        /// even if the element was later removed by other means.
        /// </summary>
        public FeatureAttribute2FeatureAttributeTable GetLocalAttrTable(bool createNewIfDontHave)
        {
            if (m_localAttrTable == null)
            {
                XmlElement xe = createNewIfDontHave ? getChild("LocalAttributeTable")
                    : getChildWithoutCreated("LocalAttributeTable");
                if (xe == null)
                    return null;
                m_localAttrTable = new FeatureAttribute2FeatureAttributeTable(xe);
            }
            return m_localAttrTable;
        }

        /// <summary>
        /// Clears the cache together with the element so a later GetLocalAttrTable does not hand
        /// back a wrapper over a detached element.
        /// </summary>
        public void DeleteLocalAttrTable()
        {
            removeChildren("LocalAttributeTable");
            m_localAttrTable = null;
        }

        public bool HasLocalSpatialConvertTable
        {
            get { return hasChild("LocalSpatialConvertTable");  }
        }

        protected SpatialAttribute2SpatialAttributeTable m_localSpatialTable = null;
        /// <summary>
        /// Same caching rules as GetLocalAttrTable: null when the child is absent and creation is
        /// not asked for, and the cached wrapper on every later call.
        /// </summary>
        public SpatialAttribute2SpatialAttributeTable GetLocalSpatialConvertTable(bool createNewIfDontHave)
        {
            if (m_localSpatialTable == null)
            {
                XmlElement xe = createNewIfDontHave ? getChild("LocalSpatialConvertTable")
                    : getChildWithoutCreated("LocalSpatialConvertTable");
                if (xe != null)
                    m_localSpatialTable = new SpatialAttribute2SpatialAttributeTable(xe);
            }
            return m_localSpatialTable;
        }

        public void DeleteLocalSpatialConvertTable()
        {
            removeChildren("LocalSpatialConvertTable");
            m_localSpatialTable = null;
        }
    }

    /// <summary>
    /// Ids live in DestinationFeatureTypeId children, which may use the attribute form, so reads
    /// and writes here go through TryGetId and TrySetId.
    /// </summary>
    public class DestinationFeatureTypeIdCollection : FeatureTypeIdCollection
    {
        public DestinationFeatureTypeIdCollection(XmlElement xmlEl)
            : base(xmlEl, "DestinationFeatureTypeId")
        {
        }

        /// <summary>
        /// Hides the base int[] Items rather than overriding it; a caller holding a
        /// FeatureTypeIdCollection reference gets the base version, which parses inner text only.
        /// </summary>
        public new DestinationFeatureTypeId[] Items
        {
            get
            {
                System.Xml.XmlNodeList xList = Xml.SelectNodes(m_strTagName);
                DestinationFeatureTypeId[] lst = new DestinationFeatureTypeId[xList.Count];
                int index = 0;
                foreach (XmlNode x in xList)
                {
                    lst[index] = new DestinationFeatureTypeId((XmlElement)x);
                    index++;
                }
                return lst;
            }
        }

        /// <summary>
        /// Same one-based XPath mapping as the base indexer, but the set writes the fTypeId
        /// attribute, so an item set here reads back through TryGetId even if it held text before.
        /// </summary>
        public override int this[int index]
        {
            get
            {
                index++;
                System.Xml.XmlNode xItem = Xml.SelectSingleNode(m_strTagName + "[" + index.ToString() + "]");
                if (xItem != null)
                    return DestinationFeatureTypeId.TryGetId((XmlElement)xItem);
                return 0;
            }
            set
            {
                index++;
                System.Xml.XmlNode xItem = Xml.SelectSingleNode(m_strTagName + "[" + index.ToString() + "]");
                if (xItem != null)
                {
                    DestinationFeatureTypeId.TrySetId((XmlElement)xItem, value);
                }
            }
        }
    }

    /// <summary>
    /// Merge settings for child features, with id lists kept as comma-separated attributes.
    /// </summary>
    public class MergeChild : XmlEntry
    {
        public MergeChild(XmlElement xml)
            : base(xml)
        {
        }

        /// <summary>
        /// Stored via bool.ToString, i.e. "True" or "False"; absent reads as false.
        /// </summary>
        public bool MergeChildFieldCode
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mergeChildFieldCode", false);
            }
            set
            {
                Xml.SetAttribute("mergeChildFieldCode", value.ToString());
            }
        }

        /// <summary>
        /// Returns null for a missing or blank attribute; otherwise each comma-separated part must
        /// parse, so "3,7" gives [3, 7] while "3,,7" makes Int32.Parse throw on the empty part.
        /// </summary>
        public int[] AssociationTypeIdList
        {
            get
            {
                string str = Xml.GetAttribute("associationAttributeTypeIds");
                if (string.IsNullOrWhiteSpace(str))
                    return null;

                string[] strIds = str.Split(',');
                int[] ids = new int[strIds.Length];
                for (int i = 0; i < strIds.Length; i++)
                    ids[i] = Int32.Parse(strIds[i]);
                return ids;
            }
            set
            {
                // Only null removes the attribute; an empty array writes an empty string, which
                // the getter then reports as null.
                if (value == null)
                    Xml.RemoveAttribute("associationAttributeTypeIds");
                else
                    Xml.SetAttribute("associationAttributeTypeIds", string.Join(",", value));
            }
        }

        public int[] ChildFeatureTypeIdList
        {
            get
            {
                string str = Xml.GetAttribute("childFeatureTypeIds");
                if (string.IsNullOrWhiteSpace(str))
                    return null;

                string[] strIds = str.Split(',');
                int[] ids = new int[strIds.Length];
                for (int i = 0; i < strIds.Length; i++)
                    ids[i] = Int32.Parse(strIds[i]);
                return ids;
            }
            set
            {
                // Null and empty both remove the attribute, so an empty list reads back as null.
                if ((value == null) ||
                    (value.Length == 0))
                    Xml.RemoveAttribute("childFeatureTypeIds");
                else
                    Xml.SetAttribute("childFeatureTypeIds", string.Join(",", value));
            }
        }
    }

    /// <summary>
    /// Merge settings that reach up to ancestor features, by level and by ancestor feature type.
    /// </summary>
    public class MergeAncestor : XmlEntry
    {
        public MergeAncestor(XmlElement xml)
            : base(xml)
        {
        }

        /// <summary>
        /// Defaults to 1 when absent, unlike most counters here, which default to 0.
        /// </summary>
        public int AncestorLevel
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "ancestorLevel", 1);
            }
            set
            {
                Xml.SetAttribute("ancestorLevel", value.ToString());
            }
        }

        /// <summary>
        /// Defaults to true when absent, so only an explicit false turns this off.
        /// </summary>
        public bool StopBranchWhenAncestorMerged
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "stopBranchWhenAncestorMerged", true);
            }
            set
            {
                Xml.SetAttribute("stopBranchWhenAncestorMerged", value.ToString());
            }
        }

        public bool MergeAncestorFieldCode
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mergeAncestorFieldCode", false);
            }
            set
            {
                Xml.SetAttribute("mergeAncestorFieldCode", value.ToString());
            }
        }

        /// <summary>
        /// Same parsing and clearing rules as MergeChild.ChildFeatureTypeIdList.
        /// </summary>
        public int[] AncestorFeatureTypeIdList
        {
            get
            {
                string str = Xml.GetAttribute("ancestorFeatureTypeIds");
                if (string.IsNullOrWhiteSpace(str))
                    return null;

                string[] strIds = str.Split(',');
                int[] ids = new int[strIds.Length];
                for (int i = 0; i < strIds.Length; i++)
                    ids[i] = Int32.Parse(strIds[i]);
                return ids;
            }
            set
            {
                if ((value == null) ||
                    (value.Length == 0))
                    Xml.RemoveAttribute("ancestorFeatureTypeIds");
                else
                    Xml.SetAttribute("ancestorFeatureTypeIds", string.Join(",", value));
            }
        }
    }

    /// <summary>
    /// Merge settings for net elements: which feature types take part, the geometric relation
    /// tested and which properties must match.
    /// </summary>
    public class MergeNetElement : XmlEntry
    {
        public MergeNetElement(XmlElement xml)
            : base(xml)
        {
        }

        public int[] FeatureTypeIds
        {
            get
            {
                string str = Xml.GetAttribute("featureTypeIds");
                if (string.IsNullOrWhiteSpace(str))
                    return null;

                string[] strIds = str.Split(',');
                int[] ids = new int[strIds.Length];
                for (int i = 0; i < strIds.Length; i++)
                    ids[i] = Int32.Parse(strIds[i]);
                return ids;
            }
            set
            {
                if ((value == null) ||
                    (value.Length == 0))
                    Xml.RemoveAttribute("featureTypeIds");
                else
                    Xml.SetAttribute("featureTypeIds", string.Join(",", value));
            }
        }

        public enum OperatorType
        {
            all = 0,
            overlap = 1,
            thisInsideOther = 2,
            otherInsideThis = 3,
            equal = 4,
        }

        /// <summary>
        /// Stored as the enum name in the operation attribute; on read getAttributeAsEnumWithRange
        /// falls back to all.
        /// </summary>
        public OperatorType Operator
        {
            get
            {
                return (OperatorType)XmlUtilities.getAttributeAsEnumWithRange(Xml, "operation",
                        typeof(OperatorType),
                        OperatorType.all);
            }
            set
            {
                Xml.SetAttribute("operation", value.ToString());
            }
        }

        public bool MergeFeatureFieldCode
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mergeFeatureFieldCode", false);
            }
            set
            {
                Xml.SetAttribute("mergeFeatureFieldCode", value.ToString());
            }
        }

        /// <summary>
        /// This and the two flags below all default to false and are written via bool.ToString.
        /// </summary>
        public bool MustSameLaneValue
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mustSameLaneValue", false);
            }
            set
            {
                Xml.SetAttribute("mustSameLaneValue", value.ToString());
            }
        }

        public bool MustSameSidePos
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mustSameSidePos", false);
            }
            set
            {
                Xml.SetAttribute("mustSameSidePos", value.ToString());
            }
        }

        public bool MustSameDirection
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mustSameDirection", false);
            }
            set
            {
                Xml.SetAttribute("mustSameDirection", value.ToString());
            }
        }
    }

    /// <summary>
    /// Merge by a shared attribute value: the current feature's and the merging feature's attribute
    /// are each held in their own child element.
    /// </summary>
    public class MergeByCommonAttr : XmlEntry
    {
        public MergeByCommonAttr(XmlElement xml)
            : base(xml)
        {
        }

        public int[] FeatureTypeIds
        {
            get
            {
                string str = Xml.GetAttribute("featureTypeIds");
                if (string.IsNullOrWhiteSpace(str))
                    return null;

                string[] strIds = str.Split(',');
                int[] ids = new int[strIds.Length];
                for (int i = 0; i < strIds.Length; i++)
                    ids[i] = Int32.Parse(strIds[i]);
                return ids;
            }
            set
            {
                if ((value == null) ||
                    (value.Length == 0))
                    Xml.RemoveAttribute("featureTypeIds");
                else
                    Xml.SetAttribute("featureTypeIds", string.Join(",", value));
            }
        }

        public bool MergeFeatureFieldCode
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "mergeFeatureFieldCode", false);
            }
            set
            {
                Xml.SetAttribute("mergeFeatureFieldCode", value.ToString());
            }
        }

        public bool HasCurrentFeatureAttributeTypeId
        {
            get { return hasChild("CurrentFeatureAttributeTypeId"); }
        }
        /// <summary>
        /// Builds a new wrapper on each call over the child returned by getChild; check
        /// HasCurrentFeatureAttributeTypeId first when the child's presence matters.
        /// </summary>
        public GenericFeatureAttributeTypeID CurrentFeatureAttributeTypeId
        {
            get { return new GenericFeatureAttributeTypeID("CurrentFeatureAttributeTypeId", getChild("CurrentFeatureAttributeTypeId")); }
        }
        public bool HasMergingFeatureAttributeTypeId
        {
            get { return hasChild("MergingFeatureAttributeTypeId"); }
        }

        public GenericFeatureAttributeTypeID MergingFeatureAttributeTypeId
        {
            get { return new GenericFeatureAttributeTypeID("MergingFeatureAttributeTypeId", getChild("MergingFeatureAttributeTypeId")); }
        }
    }

    /// <summary>
    /// Kilometric entry whose References child serves both as a common-value attribute and as the
    /// container of Referencing entries.
    /// </summary>
    public class KilometricFeatureAttributeTypeID : FeatureAttributeTypeID
    {
        public KilometricFeatureAttributeTypeID(string tagName, XmlElement xmlEl)
            : base(tagName, xmlEl)
        {
        }

        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new KilometricFeatureAttributeTypeID(TagName, xmlNode);
        }

        /// <summary>
        /// bool.ToString text; absent reads as false.
        /// </summary>
        public bool UseParent
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "useParent", false);
            }
            set
            {
                Xml.SetAttribute("useParent", value.ToString());
            }
        }

        public bool HasReference
        {
            get
            {
                return getChildWithoutCreated("References") != null;
            }
        }

        /// <summary>
        /// Wraps the References element itself, the same element that Referencings lists children
        /// of, so both views edit one node.
        /// </summary>
        public FeatureAttributeTypeID AttributeForCommonValue
        {
            get
            {
                return new GenericFeatureAttributeTypeID("References", getChild("References"));
            }
        }
        /// <summary>
        /// The factory is built over null because the collection only needs its tag name
        /// "Referencing" and its Clone, which rewraps found elements as ReferencingAttributeTypeId.
        /// </summary>
        public FeatureAttributeTypeIdCollection Referencings
        {
            get
            {
                return new FeatureAttributeTypeIdCollection(new ReferencingAttributeTypeId("Referencing", null), getChild("References"));
            }
        }

    }

    /// <summary>
    /// Referencing entry that also lists the feature type ids it refers to.
    /// </summary>
    public class ReferencingAttributeTypeId : FeatureAttributeTypeID
    {
        public ReferencingAttributeTypeId(string strTagName, XmlElement xmlNode)
            : base(strTagName, xmlNode)
        {
        }

        /// <summary>
        /// A missing attribute reads as empty text and so returns null; empty parts are dropped and
        /// unparseable parts become 0, so "4,,x,9" gives [4, 0, 9].
        /// </summary>
        public int[] ReferencingFTypeIds
        {
            get
            {
                string src = Xml.GetAttribute("referencingFTypeIds");
                string[] items = src.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    return null;
                int[] ids = new int[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    if (!int.TryParse(items[i], out ids[i]))
                        ids[i] = 0;
                }
                return ids;
            }
            set
            {
                // An empty array writes an empty attribute, which the getter turns into null.
                Xml.SetAttribute("referencingFTypeIds", string.Join(",", value));
            }
        }

        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new ReferencingAttributeTypeId(TagName, xmlNode);
        }
    }

    /// <summary>
    /// Adds a child feature type id to the common attributes.
    /// </summary>
    public class KilometricAttributeForAbsoluteLocation : FeatureAttributeTypeID
    {
        public KilometricAttributeForAbsoluteLocation(string tagName, XmlElement xmlEl)
            : base(tagName, xmlEl)
        {
        }

        /// <summary>
        /// Returns a generic wrapper, so Member and Members of this entry lack
        /// FromChildFeatureTypeId.
        /// </summary>
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new GenericFeatureAttributeTypeID(TagName, xmlNode);
        }

        public int FromChildFeatureTypeId
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "fromChildFeatureTypeId", 0);
            }
            set
            {
                Xml.SetAttribute("fromChildFeatureTypeId", value.ToString());
            }
        }
    }

    public class NetElementAttrTypeId : FeatureAttributeTypeID
    {
        public NetElementAttrTypeId(XmlElement xmlEl)
            : base("NetElementAttrTypeId", xmlEl)
        {
        }
        public override FeatureAttributeTypeID Clone(XmlElement xmlNode)
        {
            return new NetElementAttrTypeId(xmlNode);
        }
    }

    /// <summary>
    /// Start and end location of a feature on a net element, each as a relative and an absolute
    /// attribute, for one feature type.
    /// </summary>
    public class LocationOnNetElement : XmlEntry
    {
        public LocationOnNetElement(XmlElement xmlEl)
            : base(xmlEl)
        {
        }

        /// <summary>
        /// Unlike DefaultAtributeValue, 0 is written as "0" rather than removing the attribute.
        /// </summary>
        public int ForFeatureTypeID
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "forFeatureTypeID", 0);
            }
            set
            {
                Xml.SetAttribute("forFeatureTypeID", value.ToString());
            }
        }

        /// <summary>
        /// This and the three properties below each wrap a separate child via getChild, building a
        /// new wrapper per call.
        /// </summary>
        public FeatureAttributeTypeID RelStartLocationAttr
        {
            get
            {
                return new GenericFeatureAttributeTypeID("RelAttributeForStartLocation", getChild("RelAttributeForStartLocation"));
            }
        }
        public FeatureAttributeTypeID AbsStartLocationAttr
        {
            get
            {
                return new GenericFeatureAttributeTypeID("AbsAttributeForStartLocation", getChild("AbsAttributeForStartLocation"));
            }
        }

        public FeatureAttributeTypeID RelEndLocationAttr
        {
            get
            {
                return new GenericFeatureAttributeTypeID("RelAttributeForEndLocation", getChild("RelAttributeForEndLocation"));
            }
        }

        public FeatureAttributeTypeID AbsEndLocationAttr
        {
            get
            {
                return new GenericFeatureAttributeTypeID("AbsAttributeForEndLocation", getChild("AbsAttributeForEndLocation"));
            }
        }
    }
    /// <summary>
    /// Indexed list of LocationOnNetElement children, re-selected after each add or remove.
    /// </summary>
    public class LocationOnNetElementCollection : XmlEntry
    {
        private const string Tag = "LocationOnNetElement";
        private System.Xml.XmlNodeList m_locSet;
        public LocationOnNetElementCollection(XmlElement xmlEl)
            : base(xmlEl)
        {
            m_locSet = xmlEl.SelectNodes(Tag);
        }

        public int Count
        {
            get { return m_locSet.Count; }
        }

        /// <summary>
        /// Zero-based; past the end XmlNodeList.Item returns null, which is wrapped as is.
        /// </summary>
        public LocationOnNetElement this[int index]
        {
            get
            {
                return new LocationOnNetElement((XmlElement)m_locSet.Item(index));
            }
        }

        /// <summary>
        /// Appends a new empty entry at the end and refreshes the selection so Count includes it.
        /// </summary>
        public LocationOnNetElement CreateItem()
        {
            XmlElement xe = Xml.OwnerDocument.CreateElement(Tag);
            Xml.AppendChild(xe);
            m_locSet = Xml.SelectNodes(Tag);
            return new LocationOnNetElement(xe);
        }

        public void RemoveItem(LocationOnNetElement item)
        {
            Xml.RemoveChild(item.Xml);
            m_locSet = Xml.SelectNodes(Tag);
        }
    }

    /// <summary>
    /// Spatial value stored as the element's inner text, with its shape kind in the shapeType
    /// attribute.
    /// </summary>
    public class ShapeValueNavigator : ValueNavigator
    {
        public ShapeValueNavigator(XmlElement el)
            : base(el)
        {
        }

        /// <summary>
        /// Inclusive range test on the enum's numeric values from shapeAttributeGeometryName
        /// through lineShape, so it depends on the shape members being declared consecutively in
        /// that order.
        /// </summary>
        public static bool IsShapeEnum(DestinationValueType type)
        {
            return ((int)type >= (int)DestinationValueType.shapeAttributeGeometryName) &&
                !((int)type > (int)DestinationValueType.lineShape);
        }

        public override DestinationValueType ValueType
        {
            get
            {
                return (DestinationValueType)XmlUtilities.getAttribute(Xml, "shapeType", typeof(DestinationValueType), DestinationValueType.shapeAttributeGeometryName);
            }
            // Rejects any non-shape kind with ArgumentOutOfRangeException, leaving the attribute
            // unchanged.
            set
            {
                if (IsShapeEnum(value))
                {
                    Xml.SetAttribute("shapeType", value.ToString());
                }
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Non-numeric or empty text reads as 0 instead of throwing.
        /// </summary>
        public int SpatialAttributeTypeId
        {
            get
            {
                int value;
                if (Int32.TryParse(Xml.InnerText, out value))
                    return value;
                return 0;
            }
            // 0 is stored as empty text, matching the getter's 0 for empty text.
            set
            {
                if (value == 0)
                    Xml.InnerText = string.Empty;
                else
                    Xml.InnerText = value.ToString();
            }
        }
    }

    /// <summary>
    /// One member of a composite mapping: a destination spatial attribute type id as inner text,
    /// tagged with its composite member type.
    /// </summary>
    public class CompositeMappingEntry : XmlEntry
    {
        public CompositeMappingEntry(XmlElement xmlNode)
            : base(xmlNode)
        {
        }

        /// <summary>
        /// Creates the DestinationSpatialAttributeTypeId element in the parent's document and
        /// appends it at once, so the new entry is part of the XML before the constructor returns.
        /// </summary>
        public CompositeMappingEntry(XmlElement xmlParentNode, long attrTypeId, CompositeMemberType memberType)
            : base(xmlParentNode.OwnerDocument.CreateElement("DestinationSpatialAttributeTypeId"))
        {
            xmlParentNode.AppendChild(Xml);
            Xml.SetAttribute("compositeMemberType", memberType.ToString());
            Xml.InnerText = attrTypeId.ToString();
        }

        /// <summary>
        /// Defaults to point2d when the attribute is missing.
        /// </summary>
        public CompositeMemberType MemberType
        {
            get
            {
                return (CompositeMemberType)XmlUtilities.getAttribute(Xml, "compositeMemberType",
                    typeof(CompositeMemberType),
                    CompositeMemberType.point2d);
            }
            set
            {
                Xml.SetAttribute("compositeMemberType", value.ToString());
            }
        }

        /// <summary>
        /// Blank text reads 0; the constructor accepts a long, but a stored id above int.MaxValue
        /// makes int.Parse throw OverflowException here.
        /// </summary>
        public int DestinationSpatialAttributeTypeId
        {
            get
            {
                string scrIdStr = Xml.InnerText;
                if (string.IsNullOrWhiteSpace(scrIdStr))
                    return 0;
                return int.Parse(scrIdStr);
            }
            set
            {
                Xml.InnerText = value.ToString();
            }
        }
    }

    /// <summary>
    /// Keeps a list of entry wrappers alongside the XML; AddEntry and RemoveEntry update both so
    /// they stay in step.
    /// </summary>
    public class CompositeMapping : XmlEntry
    {
        public CompositeMapping(XmlElement xmlNode)
            : base(xmlNode)
        {
            // GetElementsByTagName searches all descendants, not only direct children, so matching
            // elements nested deeper are also listed.
            System.Xml.XmlNodeList xEntries = Xml.GetElementsByTagName("DestinationSpatialAttributeTypeId");
            foreach (XmlElement xe in xEntries)
                m_entries.Add(new CompositeMappingEntry(xe));
        }

        public CompositeMappingEntry AddEntry(long attrTypeId, CompositeMemberType memberType)
        {
            CompositeMappingEntry entry = new CompositeMappingEntry(Xml, attrTypeId, memberType);
            m_entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Removes from the list first, then from the XML; RemoveChild throws when the entry's
        /// element is not a direct child.
        /// </summary>
        public void RemoveEntry(CompositeMappingEntry entry)
        {
            m_entries.Remove(entry);
            Xml.RemoveChild(entry.Xml);
        }

        /// <summary>
        /// Returns the internal list itself, so adding or removing through it changes only the list
        /// and not the XML.
        /// </summary>
        public System.Collections.Generic.List<CompositeMappingEntry> Entries { get { return m_entries; } }
        protected System.Collections.Generic.List<CompositeMappingEntry> m_entries = new System.Collections.Generic.List<CompositeMappingEntry>();
    }
}
