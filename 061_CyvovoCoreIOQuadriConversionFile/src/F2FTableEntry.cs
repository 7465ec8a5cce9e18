/*
 * Treats one XML element of a conversion table as a feature-to-feature entry, reading and writing
 * every setting straight on the Xml element inherited from BaseTableEntry. Simple options are
 * attributes, read with a default when absent and written back with SetAttribute. Richer options
 * are child elements, exposed through small wrapper objects that are built anew on each read. Most
 * child sections follow a Has/get/Create/Delete pattern: Has tests for the child, the getter
 * returns a wrapper or null, Create finds or appends the child, and Delete removes it. FeatureName
 * and FeaturePhase keep a defaultValue attribute and converter children in one container, and
 * their delete and default setters remove the container only when neither remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Core;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Représente un point d'extension de type feature-to-feature
    /// </summary>
    public class F2FTableEntry : BaseTableEntry
    {
        /// <summary>
        /// All state lives in the XML element handed to the base class, so this constructor stores
        /// nothing of its own, and two entries built on the same element see each other's changes.
        /// </summary>
        public F2FTableEntry(BaseTable table, XmlElement xmlNode)
            : base(table, xmlNode)
        {
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// Valeurs valides : false, true.
        /// Indique si l'élément source doit être effacé de la base source.
        /// </summary>
        public bool DeleteSourceFeature
        {
            get
            {
                // A missing attribute reads as false, and the text is lowercased before the
                // comparison, so "True" or "TRUE" both read as true while any other text reads as
                // false.
                return Xml.Attributes["deleteSourceFeature"] != null && Xml.Attributes["deleteSourceFeature"].Value.ToLower() == "true";
            }
            set
            {
                // The attribute is fetched or created by hand here instead of through
                // SetAttribute, but the result is the same: exactly one deleteSourceFeature
                // attribute on the element.
                XmlAttribute attribute = Xml.Attributes["deleteSourceFeature"];
                if (attribute == null)
                {
                    // A new attribute must come from the element's owner document, because XML
                    // nodes cannot be attached to a document other than the one that created them.
                    attribute = Xml.OwnerDocument.CreateAttribute("deleteSourceFeature");
                    Xml.Attributes.Append(attribute);
                }
                // Writes "true" or "false" in lowercase, matching the lowercase comparison in the
                // getter, whereas the bool setters below write value.ToString(), which gives
                // "True" or "False".
                attribute.Value = value.ToString().ToLower();
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// </summary>
        public bool MakeLocationalAttributes
        {
            get
            {
                // XmlUtilities.getAttribute supplies false when the attribute is absent.
                return XmlUtilities.getAttribute(Xml, "makeLocationalAttributes", false);
            }
            set
            {
                // bool.ToString produces a capitalized "True" or "False" here, not the lowercase
                // form written by DeleteSourceFeature and Active.
                Xml.SetAttribute("makeLocationalAttributes", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// </summary>
        public bool MakeLocationalAttributeByKm
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "makeLocationalAttributeByKm", false);
            }
            set
            {
                Xml.SetAttribute("makeLocationalAttributeByKm", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// </summary>
        public bool ComputeKilometric
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "computeKilometric", false);
            }
            set
            {
                Xml.SetAttribute("computeKilometric", value.ToString());
            }
        }

        /// <summary>
        /// String attributes in this class read as string.Empty when absent, and their setters
        /// write the value as given, with no check on its content.
        /// </summary>
        public string AttributeForRelativeAssociation
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "attributeForRelativeAssociation", string.Empty);
            }
            set
            {
                Xml.SetAttribute("attributeForRelativeAssociation", value);
            }
        }

        public string AttributeForRelativeStart
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "attributeForRelativeStart", string.Empty);
            }
            set
            {
                Xml.SetAttribute("attributeForRelativeStart", value);
            }
        }

        public string AttributeForAbsoluteStart
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "attributeForAbsoluteStart", string.Empty);
            }

            set
            {
                Xml.SetAttribute("attributeForAbsoluteStart", value);
            }
        }

        /// <summary>
        /// The absolute start can be given either as the plain attributeForAbsoluteStart attribute
        /// or as an AttributeForAbsoluteStart child element; this tells whether the child form is
        /// present.
        /// </summary>
        public bool HasComplexAttributeForAbsoluteStart
        {
            get
            {
                return hasChild("AttributeForAbsoluteStart");
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// </summary>
        public bool CreateNetElement
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "createNetElement", false);
            }
            set
            {
                Xml.SetAttribute("createNetElement", value.ToString());
            }
        }

        public Feature2RefLink.RefLinkPartTypeEnum RefLinkPartType
        {
            get
            {
                // A missing refLinkPartType attribute reads as RefLinkPartTypeEnum.refLinkPart;
                // the setter writes the enum member's name.
                return (Feature2RefLink.RefLinkPartTypeEnum)XmlUtilities.getAttribute(Xml, "refLinkPartType", typeof(Feature2RefLink.RefLinkPartTypeEnum), Feature2RefLink.RefLinkPartTypeEnum.refLinkPart);
            }
            set
            {
                Xml.SetAttribute("refLinkPartType", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// Valeurs valides : false, true.
        /// Permet la création en base des underConstructionFeature. Cela évite l'obligation de créer des alias de table.
        /// </summary>
        public bool IsUnderConstructionPersistable
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "underConstructionPersistable", false);
            }
            set
            {
                Xml.SetAttribute("underConstructionPersistable", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est 0.
        /// Valeurs valides : -1,0.
        /// Permet de créer également une topologie associée aux tronçons de départ et de fin de la réalisation.
        /// Valeur par défaut = 0; Seul le tronçon candidat se voit associer la topologie.
        /// Valeur = -1; la topologie est crée duis tronçon de début jusqu'au tronçon de fin (si deux tronçons).
        /// </summary>
        public int NetElementTopologyLevel
        {
            get
            {
                // Reads 0 when absent. The setter below accepts any integer, although the summary
                // documents only 0 and -1.
                return XmlUtilities.getAttribute(Xml, "netElementTopologyLevel", 0);
            }
            set
            {
                Xml.SetAttribute("netElementTopologyLevel", value.ToString());
            }
        }

        public bool HasDefaultShapeValues
        {
            get
            {
                return hasChild("DefaultShapeAttrs");
            }
        }

        public DefaultShapeValueList DefaultShapeValues
        {
            get
            {
                // Each read builds a new list object over the DefaultShapeAttrs child; test
                // HasDefaultShapeValues first if the child should not be asked for when it is
                // absent.
                return new DefaultShapeValueList(getChild("DefaultShapeAttrs"));
            }
        }

        public KilometricAttributeForAbsoluteLocation ComplexAttributeForAbsoluteStart
        {
            get
            {
                // Each read wraps the AttributeForAbsoluteStart child in a new object tagged with
                // that element name; HasComplexAttributeForAbsoluteStart tells whether the child
                // exists.
                return new KilometricAttributeForAbsoluteLocation("AttributeForAbsoluteStart", getChild("AttributeForAbsoluteStart"));
            }
            set
            {
                // Only assigning null does anything: it removes the first
                // AttributeForAbsoluteStart child if there is one. A non-null value is not written
                // into the XML.
                if (value == null)
                {
                    XmlNode attribute = Xml.SelectSingleNode("AttributeForAbsoluteStart");
                    if (attribute != null)
                        Xml.RemoveChild(attribute);
                }
            }
        }

        public string AttributeForRelativeEnd
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "attributeForRelativeEnd", string.Empty);
            }
            set
            {
                Xml.SetAttribute("attributeForRelativeEnd", value);
            }
        }

        public string AttributeForAbsoluteEnd
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "attributeForAbsoluteEnd", string.Empty);
            }

            set
            {
                Xml.SetAttribute("attributeForAbsoluteEnd", value);
            }
        }

        public bool HasComplexAttributeForAbsoluteEnd
        {
            get
            {
                return hasChild("AttributeForAbsoluteEnd");
            }
        }

        public KilometricAttributeForAbsoluteLocation ComplexAttributeForAbsoluteEnd
        {
            get
            {
                // Same pattern as the start location: a new wrapper on each read, and only null
                // assignment changes the XML, by removing the AttributeForAbsoluteEnd child.
                return new KilometricAttributeForAbsoluteLocation("AttributeForAbsoluteEnd", getChild("AttributeForAbsoluteEnd"));
            }
            set
            {
                if (value == null)
                {
                    XmlNode attribute = Xml.SelectSingleNode("AttributeForAbsoluteEnd");
                    if (attribute != null)
                        Xml.RemoveChild(attribute);
                }
            }
        }

        public string SrcAttributeForCommonID
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "srcAttributeForCommonID", string.Empty);
            }
            set
            {
                Xml.SetAttribute("srcAttributeForCommonID", value);
            }
        }

        public bool HasComplexSrcAttributeForCommonID
        {
            get
            {
                return hasChild("SrcAttributeForCommonID");
            }
        }

        /// <summary>
        /// The common id can be given as the srcAttributeForCommonID attribute or as a
        /// SrcAttributeForCommonID child; this wraps the child form, and setting null removes it.
        /// </summary>
        public KilometricFeatureAttributeTypeID ComplexSrcAttributeForCommonID
        {
            get
            {
                return new KilometricFeatureAttributeTypeID("SrcAttributeForCommonID", getChild("SrcAttributeForCommonID"));
            }
            set
            {
                if (value == null)
                {
                    XmlNode attribute = Xml.SelectSingleNode("SrcAttributeForCommonID");
                    if (attribute != null)
                        Xml.RemoveChild(attribute);
                }
            }
        }

        public int DesAttributeForAbsuluteStart
        {
            get
            {
                // The des* integer attributes read as 0 when absent, so 0 cannot be told apart
                // from a missing attribute.
                return XmlUtilities.getAttribute(Xml, "desAttributeForAbsuluteStart", 0);
            }
            set
            {
                Xml.SetAttribute("desAttributeForAbsuluteStart", value.ToString());
            }
        }

        public int DesAttributeForAbsuluteEnd
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "desAttributeForAbsuluteEnd", 0);
            }
            set
            {
                Xml.SetAttribute("desAttributeForAbsuluteEnd", value.ToString());
            }
        }

        public int DesAttributeForCommonId
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "desAttributeForCommonId", 0);
            }
            set
            {
                Xml.SetAttribute("desAttributeForCommonId", value.ToString());
            }
        }

        public int DesFeatureTypeId
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "desFeatureTypeId", 0);
            }
            set
            {
                Xml.SetAttribute("desFeatureTypeId", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif . La valeur par défaut est true.
        /// </summary>
        public bool Active
        {
            get
            {
                // GetAttribute returns an empty string for a missing attribute, and the
                // case-insensitive compare is nonzero unless the text is "false". So absent,
                // "true" or "yes" all give true, and only "false" in any case gives false.
                return 0 != string.Compare(Xml.GetAttribute("active"), "false", true);
            }
            set
            {
                // Written lowercase, so a round trip always yields "true" or "false".
                Xml.SetAttribute("active", value.ToString().ToLower());
            }
        }

        /// <summary>
        /// Attribut facultatif.
        /// </summary>
        public int Surface2CurveFeatureType
        {
            get
            {
                // The three surface settings below all parse the same way: empty or whitespace
                // text gives 0, numeric text gives its value (for example "12" gives 12), and
                // anything else, such as "abc", also gives 0 instead of throwing.
                string sValue = Xml.GetAttribute("surface2CurveFeatureType");
                if (string.IsNullOrWhiteSpace(sValue))
                    return 0;
                int iValue;
                if (int.TryParse(sValue, out iValue))
                    return iValue;
                // Reached when the text is present but not an integer, or is too large for an int.
                return 0;
            }
            set
            {
                Xml.SetAttribute("surface2CurveFeatureType", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif.
        /// </summary>
        public int Surface2CurveType
        {
            get
            {
                string sValue = Xml.GetAttribute("surface2CurveType");
                if (string.IsNullOrWhiteSpace(sValue))
                    return 0;
                int iValue;
                if (int.TryParse(sValue, out iValue))
                    return iValue;
                return 0;
            }
            set
            {
                Xml.SetAttribute("surface2CurveType", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif.
        /// </summary>
        public int SplittingSurfaceType
        {
            get
            {
                string sValue = Xml.GetAttribute("splittingSurfaceType");
                if (string.IsNullOrWhiteSpace(sValue))
                    return 0;
                int iValue;
                if (int.TryParse(sValue, out iValue))
                    return iValue;
                return 0;
            }
            set
            {
                Xml.SetAttribute("splittingSurfaceType", value.ToString());
            }
        }

        /// <summary>
        /// Attribut facultatif. La valeur par défaut est false.
        /// </summary>
        public bool MultiGeometry2MultiFeature
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "multiGeometry2MultiFeature", false);
            }
            set
            {
                Xml.SetAttribute("multiGeometry2MultiFeature", value.ToString());
            }
        }

        /// <summary>
        /// The source feature type id is stored as the inner text of a SourceFeatureTypeId child
        /// element, not as an attribute.
        /// </summary>
        public bool HasSourceFeatureTypeId
        {
            get
            {
                return hasChild("SourceFeatureTypeId");
            }
        }

        public int SourceFeatureTypeId
        {
            get
            {
                // Without the child the id reads as 0, the same value the setter treats as "no
                // id".
                XmlNode child = Xml.SelectSingleNode("SourceFeatureTypeId");
                if (child == null)
                    return 0;
                // int.Parse throws if the child's text is empty or not an integer, unlike the
                // TryParse used by the surface settings.
                return int.Parse(child.InnerText);
            }
            set
            {
                // Zero means "no source feature type". Setting 0 removes an existing child, and
                // setting 0 when there is none writes nothing, so a 0 is never stored as text.
                XmlElement child = (XmlElement)Xml.SelectSingleNode("SourceFeatureTypeId");
                if (child != null)
                {
                    if (value == 0)
                    {
                        Xml.RemoveChild(child);
                        return;
                    }
                }
                else
                {
                    // Nothing to remove and nothing to write, so no empty child is created.
                    if (value == 0)
                        return;
                    child = Xml.OwnerDocument.CreateElement("SourceFeatureTypeId");
                    Xml.AppendChild(child);
                }
                // At this point a child exists, either the one found above or the one just
                // appended, and getChild looks it up again to write the text. Trace: no child and
                // value 12 creates the element and sets its text to "12".
                XmlNode appendChild = getChild("SourceFeatureTypeId");
                appendChild.InnerText = value.ToString();
            }
        }


        public bool HasSourceShapeAttributeValue
        {
            get
            {
                return hasChild("SourceShapeAttributeValue");
            }
        }

        public NameValue SourceShapeAttributeValue
        {
            get
            {
                XmlNode child = getChild("SourceShapeAttributeValue");
                // Each read wraps the first SourceShapeAttributeValue child as a NameValue;
                // setting null removes that child, and a non-null value is not written.
                return new NameValue((XmlElement)child);
            }
            set
            {
                if (value == null)
                {
                    XmlNode child = Xml.SelectSingleNode("SourceShapeAttributeValue");
                    if (child != null)
                        Xml.RemoveChild(child);
                }
            }
        }

        public FeatureAttributeTypeIdCollection SourceFeatureAttributeTypeIds
        {
            get
            {
                // The source, destination and net-element attribute collections all use
                // FeatureAttributeTypeIdCollection over this same element; they differ only in the
                // template object passed first, each built with a null node.
                return new FeatureAttributeTypeIdCollection(new SourceFeatureAttributeTypeId(null), Xml);
            }
        }

        #region destinationFeatureTypeId

        public bool HasDestinationFeatureTypeId
        {
            get
            {
                return hasChild("DestinationFeatureTypeId");
            }
        }

        public DestinationFeatureTypeIdCollection DestinationFeatureTypeIds
        {
            get
            {
                // A new collection object over this element on each read; edits made through it go
                // straight to the XML.
                return new DestinationFeatureTypeIdCollection(Xml);
            }
        }

        public bool HasPlugin
        {
            get
            {
                return hasChild("Plugin");
            }
        }

        public string Plugin
        {
            get
            {
                XmlNode child = Xml.SelectSingleNode("Plugin");
                if (child == null)
                    return string.Empty;
                return child.InnerText;
            }
            set
            {
                // Writing a plugin also removes the first DestinationFeatureTypeId child, so
                // setting Plugin replaces a single destination id with the plugin.
                XmlElement child = getChild("Plugin");
                child.InnerText = value;
                XmlNode destFeatureTypeIdNode = Xml.SelectSingleNode("DestinationFeatureTypeId");
                if (destFeatureTypeIdNode != null)
                    Xml.RemoveChild(destFeatureTypeIdNode);
            }

        }

        public bool HasLinks
        {
            get
            {
                return hasChild("Link");
            }
        }

        public LinkCollection Links
        {
            get
            {
                // Built fresh on each read from this element; HasLinks tells whether at least one
                // Link child exists.
                return new LinkCollection(Xml);

            }
        }

        public bool HasDestinationFTIDSwitcher
        {
            get
            {
                return hasChild("SpatialSwitcher");
            }
        }

        public SpatialSwitcher DestinationFTIDSwitcher
        {
            get
            {
                // Returns null when there is no SpatialSwitcher child, so callers can test the
                // result instead of calling HasDestinationFTIDSwitcher first.
                XmlElement child = getChildWithoutCreated("SpatialSwitcher");
                if (child == null)
                    return null;
                return new SpatialSwitcher(child, FTIDSpatialSwitcherCase.Sample);
            }
        }

        public void RemoveDestinationFTIDSwitcher()
        {
            removeChildren("SpatialSwitcherCase");
        }
        #endregion
        #region alignment2ElementAttrs
        public bool HasAlignment2SimpleAttributes
        {
            get
            {
                return hasChild("Alignment2SimpleAttributes");
            }
        }

        public Alignment2SimpleAttributes Alignment2SimpleAttributes
        {
            get
            {
                // Uses getChildWithoutCreated and returns null when it gives null, so reading this
                // property alone yields null for an entry without Alignment2SimpleAttributes.
                XmlElement child = getChildWithoutCreated("Alignment2SimpleAttributes");
                if (child == null)
                    return null;
                return new Alignment2SimpleAttributes(child);
            }
        }

        #endregion
        #region destinationFeatureAttrs

        public FeatureAttributeTypeIdCollection DestinationFeatureAttributeTypeIds
        {
            get
            {
                // Same collection type as SourceFeatureAttributeTypeIds, but built with a
                // DefaultAtributeValue template.
                return new FeatureAttributeTypeIdCollection(new DefaultAtributeValue(null), Xml);
            }
        }
        #endregion

        #region featureName
        public bool HasConvertFeatureName
        {
            get
            {
                // True only when FeatureName holds at least one DestinationFeatureAttributeTypeId
                // child; a FeatureName carrying only a defaultValue or only DestinationShapeValue
                // children reads false.
                return Xml.SelectSingleNode("FeatureName/DestinationFeatureAttributeTypeId") != null;
            }
        }

        public bool HasDefaultFeatureName
        {
            get
            {
                // The default name lives as a defaultValue attribute on the FeatureName container,
                // alongside any converter children.
                XmlElement feature = Xml.SelectSingleNode("FeatureName") as XmlElement;
                if (feature != null)
                    return feature.HasAttribute("defaultValue");
                return false;
            }
        }

        public ValueNavigator[] ConvertFeatureNames
        {
            get
            {
                // Returns null when there is no FeatureName at all, but an empty array when
                // FeatureName exists without converter children.
                XmlElement feature = Xml.SelectSingleNode("FeatureName") as XmlElement;
                if (feature != null)
                {
                    // OfType skips text, comment and whitespace nodes, so only element children
                    // are considered.
                    IEnumerable<XmlElement> children = feature.ChildNodes.OfType<XmlElement>();
                    List<ValueNavigator> list = new List<ValueNavigator>();
                    foreach (XmlElement child in children)
                    {
                        // Only the two converter kinds are kept, in document order; other child
                        // elements are skipped. That order is the index used by
                        // DeleteFeatureNameConverter.
                        if (child.LocalName == "DestinationFeatureAttributeTypeId")
                            list.Add(new DestinationFeatureAttributeTypeId(child));
                        else if (child.LocalName == "DestinationShapeValue")
                            list.Add(new ShapeValueNavigator(child));
                    }
                    return list.ToArray();
                }
                return null;
            }
        }

        public ValueNavigator AppendFeatureNameConverter(DestinationValueType type)
        {
            // Only the attribute type and the shape types accepted by
            // ShapeValueNavigator.IsShapeEnum are supported; any other type returns null and
            // leaves the XML untouched.
            if (type == DestinationValueType.attribute || ShapeValueNavigator.IsShapeEnum(type))
            {
                XmlNode feature = Xml.SelectSingleNode("FeatureName");
                if (feature == null)
                {
                    feature = Xml.OwnerDocument.CreateElement("FeatureName");
                    Xml.AppendChild(feature);
                }
                // Each call appends a new converter element, so repeated calls build a list of
                // converters instead of reusing one.
                if (type == DestinationValueType.attribute)
                {
                    XmlElement fna = Xml.OwnerDocument.CreateElement("DestinationFeatureAttributeTypeId");
                    feature.AppendChild(fna);
                    return new DestinationFeatureAttributeTypeId(fna);
                }
                else
                {
                    XmlElement fna = Xml.OwnerDocument.CreateElement("DestinationShapeValue");
                    feature.AppendChild(fna);
                    return new ShapeValueNavigator(fna);
                }
            }
            return null;
        }

        /// <summary>
        /// The index counts only DestinationFeatureAttributeTypeId and DestinationShapeValue
        /// children, so it matches positions in ConvertFeatureNames. Example: children [attribute,
        /// other, shape] with index 1 remove the shape element. A negative or too large index
        /// removes nothing.
        /// </summary>
        public void DeleteFeatureNameConverter(int index)
        {
            XmlElement feature = Xml.SelectSingleNode("FeatureName") as XmlElement;
            if (feature != null)
            {
                IEnumerable<XmlElement> children = feature.ChildNodes.OfType<XmlElement>(); ;
                List<ValueNavigator> list = new List<ValueNavigator>();
                foreach (XmlElement child in children)
                {
                    if (child.LocalName == "DestinationFeatureAttributeTypeId" ||
                        child.LocalName == "DestinationShapeValue")
                    {
                        // The counter steps down once per converter child, and the child is
                        // removed when it reaches zero.
                        if (index == 0)
                        {
                            feature.RemoveChild(child);
                            // The loop stops right after removing, so the enumeration over the
                            // child list does not continue once that list has changed.
                            break;
                        }
                        index--;
                    }
                }
            }
        }

        public DestinationFeatureAttributeTypeId ConvertFeatureName
        {
            get
            {
                // Only the first DestinationFeatureAttributeTypeId under FeatureName is returned;
                // use ConvertFeatureNames to see all of them.
                XmlElement feature = Xml.SelectSingleNode("FeatureName/DestinationFeatureAttributeTypeId") as XmlElement;
                if (feature != null)
                    return new DestinationFeatureAttributeTypeId(feature);
                return null;
            }
        }

        public DestinationFeatureAttributeTypeId CreateConvertFeatureName()
        {
            // Find-or-create: a second call returns a wrapper over the same element instead of
            // adding another converter, unlike AppendFeatureNameConverter.
            XmlNode feature = Xml.SelectSingleNode("FeatureName");
            if (feature == null)
            {
                feature = Xml.OwnerDocument.CreateElement("FeatureName");
                Xml.AppendChild(feature);
            }

            XmlElement newAttr = feature.SelectSingleNode("DestinationFeatureAttributeTypeId") as XmlElement;
            if (newAttr == null)
            {
                newAttr = Xml.OwnerDocument.CreateElement("DestinationFeatureAttributeTypeId");
                feature.AppendChild(newAttr);
            }
            return new DestinationFeatureAttributeTypeId(newAttr);

        }

        public void DeleteConvertFeatureName()
        {
            XmlElement feature = Xml.SelectSingleNode("FeatureName") as XmlElement;
            if (feature != null)
            {
                // When a default name is set, the container must stay to keep it, so only the
                // attribute converters are removed and any DestinationShapeValue children stay;
                // otherwise the whole FeatureName goes, shape converters included.
                if (feature.HasAttribute("defaultValue"))
                {
                    // SelectNodes collects the matches into a list before any removal, so removing
                    // while looping over that list drops every match.
                    XmlNodeList oldAttrs = feature.SelectNodes("DestinationFeatureAttributeTypeId");
                    foreach (XmlNode attr in oldAttrs)
                        feature.RemoveChild(attr);
                }
                else
                    Xml.RemoveChild(feature);
            }
        }

        public string DefaultFeatureNameValue
        {
            get
            {
                XmlElement feature = Xml.SelectSingleNode("FeatureName") as XmlElement;
                if (feature != null)
                    return feature.GetAttribute("defaultValue");
                return string.Empty;
            }
            set
            {
                // Together with DeleteConvertFeatureName this keeps FeatureName present only while
                // it holds a default or an attribute converter.
                XmlElement feature = Xml.SelectSingleNode("FeatureName") as XmlElement;
                // Null or empty clears the default. If no attribute converter remains, the whole
                // FeatureName is removed, including any DestinationShapeValue children; otherwise
                // only the defaultValue attribute is dropped.
                if (string.IsNullOrEmpty(value))
                {
                    if (feature != null)
                    {
                        if (feature.SelectSingleNode("DestinationFeatureAttributeTypeId") == null)
                            Xml.RemoveChild(feature);
                        else
                            feature.RemoveAttribute("defaultValue");
                    }
                }
                else
                {
                    // A non-empty default creates the container on demand, so a default can exist
                    // without any converter.
                    if (feature == null)
                    {
                        feature = Xml.OwnerDocument.CreateElement("FeatureName");
                        Xml.AppendChild(feature);
                    }
                    feature.SetAttribute("defaultValue", value);
                }
            }
        }
        #endregion
        #region featureAlternativeName

        public bool HasConvertFeatureAlternativeName
        {
            get
            {
                // Unlike HasConvertFeatureName, this only checks that the FeatureAlternativeName
                // container exists, not that it holds an attribute converter.
                return hasChild("FeatureAlternativeName");
            }
        }

        public DestinationFeatureAttributeTypeId ConvertFeatureAlternativeName
        {
            get
            {
                XmlElement feature = Xml.SelectSingleNode("FeatureAlternativeName/DestinationFeatureAttributeTypeId") as XmlElement;
                if (feature != null)
                    return new DestinationFeatureAttributeTypeId(feature);
                return null;
            }
        }

        public DestinationFeatureAttributeTypeId CreateConvertFeatureAlternativeName()
        {
            XmlNode feature = Xml.SelectSingleNode("FeatureAlternativeName");
            if (feature == null)
            {
                feature = Xml.OwnerDocument.CreateElement("FeatureAlternativeName");
                // Find-or-create at both levels, so repeated calls return wrappers over the same
                // DestinationFeatureAttributeTypeId.
                Xml.AppendChild(feature);
            }

            XmlElement newAttr = feature.SelectSingleNode("DestinationFeatureAttributeTypeId") as XmlElement;
            if (newAttr == null)
            {
                newAttr = Xml.OwnerDocument.CreateElement("DestinationFeatureAttributeTypeId");
                feature.AppendChild(newAttr);
            }
            return new DestinationFeatureAttributeTypeId(newAttr);

        }

        public void DeleteConvertFeatureAlternativeName()
        {
            removeChildren("FeatureAlternativeName");
        }
        #endregion
        #region featurePhase

        public bool HasConvertFeaturePhase
        {
            get
            {
                // FeaturePhase follows the FeatureName layout: a defaultValue attribute on the
                // container plus a DestinationFeatureAttributeTypeId child.
                return Xml.SelectSingleNode("FeaturePhase/DestinationFeatureAttributeTypeId") != null;
            }
        }

        public bool HasDefaultFeaturePhase
        {
            get
            {
                XmlElement feature = Xml.SelectSingleNode("FeaturePhase") as XmlElement;
                if (feature != null)
                    return feature.HasAttribute("defaultValue");
                return false;
            }
        }

        public DestinationFeatureAttributeTypeId ConvertFeaturePhase
        {
            get
            {
                XmlElement feature = Xml.SelectSingleNode("FeaturePhase/DestinationFeatureAttributeTypeId") as XmlElement;
                if (feature != null)
                    return new DestinationFeatureAttributeTypeId(feature);
                return null;
            }
        }

        public MappingValueTable ConvertFeaturePhaseMappingTable
        {
            get
            {
                // Returns null until CreateConvertFeaturePhase or other XML has added a
                // MappingValues child under FeaturePhase.
                XmlElement mapping = Xml.SelectSingleNode("FeaturePhase/MappingValues") as XmlElement;
                if (mapping != null)
                    return new MappingValueTable(mapping);
                return null;
            }
        }

        public DestinationFeatureAttributeTypeId CreateConvertFeaturePhase()
        {
            XmlNode feature = Xml.SelectSingleNode("FeaturePhase");
            if (feature == null)
            {
                feature = Xml.OwnerDocument.CreateElement("FeaturePhase");
                Xml.AppendChild(feature);
            }

            XmlElement newAttr = feature.SelectSingleNode("DestinationFeatureAttributeTypeId") as XmlElement;
            if (newAttr == null)
            {
                newAttr = Xml.OwnerDocument.CreateElement("DestinationFeatureAttributeTypeId");
                feature.AppendChild(newAttr);
            }
            // Creating a phase converter also ensures an empty MappingValues table next to it, so
            // ConvertFeaturePhaseMappingTable is non-null afterwards.
            XmlElement newTable = feature.SelectSingleNode("MappingValues") as XmlElement;
            if (newTable == null)
            {
                newTable = Xml.OwnerDocument.CreateElement("MappingValues");
                feature.AppendChild(newTable);
            }

            return new DestinationFeatureAttributeTypeId(newAttr);

        }

        public void DeleteConvertFeaturePhase()
        {
            XmlElement feature = Xml.SelectSingleNode("FeaturePhase") as XmlElement;
            if (feature != null)
            {
                // With a default phase set, only the attribute converters are removed, so the
                // MappingValues table stays in the container; without one, the whole FeaturePhase,
                // table included, is removed.
                if (feature.HasAttribute("defaultValue"))
                {
                    XmlNodeList oldAttrs = feature.SelectNodes("DestinationFeatureAttributeTypeId");
                    foreach (XmlNode attr in oldAttrs)
                        feature.RemoveChild(attr);
                }
                else
                    Xml.RemoveChild(feature);
            }
        }

        public string DefaultFeaturePhaseValue
        {
            get
            {
                XmlElement feature = Xml.SelectSingleNode("FeaturePhase") as XmlElement;
                if (feature != null)
                    return feature.GetAttribute("defaultValue");
                return string.Empty;
            }
            set
            {
                XmlElement feature = Xml.SelectSingleNode("FeaturePhase") as XmlElement;
                // Clearing the default removes the container only when no attribute converter is
                // left; a container with just MappingValues is removed too.
                if (string.IsNullOrEmpty(value))
                {
                    if (feature != null)
                    {
                        if (feature.SelectSingleNode("DestinationFeatureAttributeTypeId") == null)
                            Xml.RemoveChild(feature);
                        else
                            feature.RemoveAttribute("defaultValue");
                    }
                }
                else
                {
                    if (feature == null)
                    {
                        feature = Xml.OwnerDocument.CreateElement("FeaturePhase");
                        Xml.AppendChild(feature);
                    }
                    feature.SetAttribute("defaultValue", value);
                }
            }
        }
        #endregion
        #region featureGuid

        public bool HasConvertFeatureGuid
        {
            get
            {
                return hasChild("FeatureGuid");
            }
        }

        public string ConvertFeatureGuidFormat
        {
            get
            {
                // Without a FeatureGuid child the format reads as empty, and it also reads as
                // empty when the child has no format attribute.
                XmlElement child = getChildWithoutCreated("FeatureGuid");
                if (child == null)
                    return string.Empty;
                return XmlUtilities.getAttribute(child, "format", string.Empty);
            }
            set
            {
                // The setter never creates FeatureGuid, so a format set before
                // CreateConvertFeatureGuid is dropped.
                XmlElement child = getChildWithoutCreated("FeatureGuid");
                if (child != null)
                {
                    // Null removes the format attribute, while an empty string is kept as an empty
                    // attribute.
                    if (value == null)
                        child.RemoveAttribute("format");
                    else
                        child.SetAttribute("format", value);
                }
            }
        }

        public DestinationFeatureAttributeTypeId ConvertFeatureGuid
        {
            get
            {
                XmlElement feature = Xml.SelectSingleNode("FeatureGuid/DestinationFeatureAttributeTypeId") as XmlElement;
                if (feature != null)
                    return new DestinationFeatureAttributeTypeId(feature);
                return null;
            }
        }

        public int FielCodeCount
        {
            // Counts FieldCode children of this element through XmlUtilities.countChild.
            get { return XmlUtilities.countChild(Xml, "FieldCode"); }
        }
        public FieldCodeDestinationPropertyInfo[] ConvertFeatureFieldCodes
        {
            get
            {
                XmlNodeList nodeList = Xml.SelectNodes("FieldCode");
                // The list is sized from the node count, and OfType keeps only element nodes
                // before each one is wrapped.
                var list = new List<FieldCodeDestinationPropertyInfo>(nodeList.Count);
                foreach (XmlElement node in nodeList.OfType<XmlElement>())
                {
                    list.Add(new FieldCodeDestinationPropertyInfo(node));
                }
                // Returns null rather than an empty array when there are no FieldCode elements.
                if (list.Count > 0)
                    return list.ToArray();
                return null;
            }
        }

        public FieldCodeDestinationPropertyInfo CreateFieldCode()
        {
            // Each call appends a new FieldCode, so several field codes can coexist.
            var node = Xml.OwnerDocument.CreateElement("FieldCode");
            Xml.AppendChild(node);
            return new FieldCodeDestinationPropertyInfo(node);
        }

        public void RemoveFieldCode(FieldCodeDestinationPropertyInfo fc)
        {
            // The wrapper's node must be a direct child of this element; XmlNode.RemoveChild
            // throws ArgumentException for a node that is not.
            Xml.RemoveChild(fc.Xml);
        }

        public DestinationFeatureAttributeTypeId CreateConvertFeatureGuid()
        {
            XmlNode feature = Xml.SelectSingleNode("FeatureGuid");
            if (feature == null)
            {
                feature = Xml.OwnerDocument.CreateElement("FeatureGuid");
                Xml.AppendChild(feature);
            }

            XmlElement newAttr = feature.SelectSingleNode("DestinationFeatureAttributeTypeId") as XmlElement;
            if (newAttr == null)
            {
                newAttr = Xml.OwnerDocument.CreateElement("DestinationFeatureAttributeTypeId");
                feature.AppendChild(newAttr);
            }
            return new DestinationFeatureAttributeTypeId(newAttr);
        }

        public void DeleteConvertFeatureGuid()
        {
            removeChildren("FeatureGuid");
        }
        #endregion
        #region spatial attribute search
        public bool HasSourceSpatialAttributeTypeId
        {
            get
            {
                return hasChild("SourceSpatialAttributeTypeId");
            }
        }

        public void DeleteChildOf()
        {
            removeChildren("ChildOf");
        }

        public ChildOfCondition CreateChildOf()
        {
            // Goes through getChild, while the ChildOf getter uses getChildWithoutCreated and
            // returns null when that gives null.
            XmlElement child = getChild("ChildOf");
            return new ChildOfCondition(child);
        }

        public ChildOfCondition ChildOf
        {
            get
            {
                XmlElement child = getChildWithoutCreated("ChildOf");
                if (child == null)
                    return null;
                return new ChildOfCondition(child);
            }
        }
        public SourceSpatialAttributeTypeId SourceSpatialAttributeTypeId
        {
            get
            {
                XmlElement sourceSpatial = Xml.SelectSingleNode("SourceSpatialAttributeTypeId") as XmlElement;
                if (sourceSpatial != null)
                    return new SourceSpatialAttributeTypeId(sourceSpatial);
                return null;
            }
        }

        public SourceSpatialAttributeTypeId CreateSourceSpatialAttributeTypeId()
        {
            // Find-or-create, so there is at most one SourceSpatialAttributeTypeId wrapper target
            // created through this method.
            XmlElement sourceSpatial = Xml.SelectSingleNode("SourceSpatialAttributeTypeId") as XmlElement;
            if (sourceSpatial == null)
            {
                sourceSpatial = Xml.OwnerDocument.CreateElement("SourceSpatialAttributeTypeId");
                Xml.AppendChild(sourceSpatial);
            }
            return new SourceSpatialAttributeTypeId(sourceSpatial);
        }

        public void DeleteSourceSpatialAttributeTypeId()
        {
            removeChildren("SourceSpatialAttributeTypeId");
        }

        /// <summary>
        /// Holds the one wrapper built by LocalSpatialConvertTable; it is the only field in this
        /// class, all other state being read from the XML on each access.
        /// </summary>
        private SpatialAttribute2SpatialAttributeTable m_localSpatialTable;
        public bool HasLocalSpatialConvertTable
        {
            get
            {
                return hasChild("LocalSpatialConvertTable");
            }
        }

        public SpatialAttribute2SpatialAttributeTable LocalSpatialConvertTable
        {
            get
            {
                // The wrapper is built on the first read and the same instance is returned on
                // later reads, without looking at the XML again.
                if (m_localSpatialTable == null)
                {
                    XmlElement localTable = getChild("LocalSpatialConvertTable");
                    if (localTable != null)
                        m_localSpatialTable = new SpatialAttribute2SpatialAttributeTable(localTable);
                }
                return m_localSpatialTable;
            }
        }

        public void DeleteLocalSpatialConvertTable()
        {
            removeChildren("LocalSpatialConvertTable");
        }
        #endregion

        #region mergeChild
        public MergeChild MergeChild
        {
            get
            {
                XmlElement child = getChildWithoutCreated("MergeChild");
                if (child == null)
                    return null;
                return new MergeChild(child);
            }
        }
        public MergeChild CreateMergeChild()
        {
            XmlElement child = getChild("MergeChild");
            // Returns null when getChild gives null; otherwise a wrapper over the MergeChild
            // element. The other merge sections below follow the same Create, get and Delete
            // steps.
            if (child == null)
                return null;
            return new MergeChild(child);
        }
        public void DeleteMergeChild()
        {
            removeChildren("MergeChild");
        }
        #endregion
        #region mergeAncestor
        public MergeAncestor MergeAncestor
        {
            get
            {
                XmlElement child = getChildWithoutCreated("MergeAncestor");
                if (child == null)
                    return null;
                return new MergeAncestor(child);
            }
        }
        public MergeAncestor CreateMergeAncestor()
        {
            XmlElement child = getChild("MergeAncestor");
            if (child == null)
                return null;
            return new MergeAncestor(child);
        }
        public void DeleteMergeAncestor()
        {
            removeChildren("MergeAncestor");
        }
        #endregion
        #region mergeNetElement
        public MergeNetElement MergeNetElement
        {
            get
            {
                XmlElement child = getChildWithoutCreated("MergeNetElement");
                if (child == null)
                    return null;
                return new MergeNetElement(child);
            }
        }
        public MergeNetElement CreateMergeNetElement()
        {
            XmlElement child = getChild("MergeNetElement");
            if (child == null)
                return null;
            return new MergeNetElement(child);
        }
        public void DeleteMergeNetElement()
        {
            removeChildren("MergeNetElement");
        }
        #endregion

        #region mergeByCommonAttr
        public MergeByCommonAttr MergeByCommonAttr
        {
            get
            {
                XmlElement child = getChildWithoutCreated("MergeByCommonAttr");
                if (child == null)
                    return null;
                return new MergeByCommonAttr(child);
            }
        }
        public MergeByCommonAttr CreateMergeByCommonAttr()
        {
            XmlElement child = getChild("MergeByCommonAttr");
            if (child == null)
                return null;
            return new MergeByCommonAttr(child);
        }
        public void DeleteMergeByCommonAttr()
        {
            removeChildren("MergeByCommonAttr");
        }
        #endregion

        public LocationOnNetElementCollection LocationOnNetElements
        {
            get
            {
                // A new collection object over this element on each read, like the other
                // collections in this class.
                return new LocationOnNetElementCollection(Xml);
            }
        }

        public FeatureAttributeTypeIdCollection NetElementAttrTypeIds
        {
            get
            {
                // Same collection type as the source and destination attribute lists, built with a
                // NetElementAttrTypeId template.
                return new FeatureAttributeTypeIdCollection(new NetElementAttrTypeId(null), Xml);
            }
        }
    }
}
