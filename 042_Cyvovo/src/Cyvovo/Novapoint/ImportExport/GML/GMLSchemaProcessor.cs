/*
 * Answers schema questions for a GML import: whether a parsed XML element is a feature, a
 * geometry, a geometry property or an attribute, and whether a schema type is a feature,
 * association, geometry or net element type. Element checks reduce each element to a short name
 * and look up the feature type named by its parent. Type checks compare against marker types held
 * in fields, then climb the supertype chain through FindType until a marker matches or no
 * supertype is found. The marker fields must be filled before the type checks can return true.
 */
using System;
using System.Xml;
using Beldalio.Core.IO.Xsd2FeatureCatalog;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Schema;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Linq;
using System.Diagnostics;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using System.Reflection;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    public partial class GMLSchemaProcessor : GeographicXMLFormatSchemaProcessor
    {
        //Public fields
        public SchemaElement _featureDefinition;  // covers the whole schema input is for

        /// <summary>
        /// Entry in the schemetype vector
        /// </summary>
        private XmlSchemaType _abstractGMLType;
        /// <summary>
        /// The marker types are compared by reference in the isXxxType methods. While a marker is
        /// null, any check that depends on it returns false.
        /// </summary>
        private XmlSchemaType _coreImplicitGeometryType;
        private XmlSchemaType _netElementType;
        private XmlSchemaType _abstractFeatureType = null;
        private XmlSchemaType _abstractFeatureCollectionType = null;
        private XmlSchemaType _abstractGeometryType = null;
        private XmlSchemaType _abstractMemberType = null;
        private XmlSchemaType _associationType = null;
        private XmlSchemaType _featurePropertyType = null;
        private XmlSchemaType _featurePropertyArrayType = null;
        private XmlSchemaType _cityObjectGroupMemberType = null;
        private readonly Stack<string> m_ProcessedGeometryPropertyTypes = new Stack<string>();

        /// <summary>
        /// Passes the format name "GML" to the base processor.
        /// </summary>
        public GMLSchemaProcessor() : base("GML")
        {
            // Console output is redirected to a DebugWriter only while a debugger is attached.
            if (Debugger.IsAttached)
            {
                Console.SetOut(new DebugWriter());
            }
        }

        /// <summary>
        /// Finds the element's schema type from its short name, then asks IsOfType whether the
        /// short name of that type matches elementType. If no type is found, it logs an error
        /// naming the element's path and returns false instead of throwing.
        /// </summary>
        public bool IsElementOfType(XmlElement elem, string elementType)
        {
            IUserLog log = null;

            string prefixedType = null;

            XmlSchemaType foundType = null;

            string elementPath = "";

            XmlNode currentNode = null;

            prefixedType = ToShortName(elem);

            foundType = ParseTimeFindElementType(elem, prefixedType);

            if (null == foundType)
            {
                log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

                currentNode = elem.ParentNode;
                // Builds the ancestor path from the top down and stops before the "#document"
                // node. For an element b inside a, inside root r, the loop gives "r->a->", and the
                // next line appends "b" to make "r->a->b".
                while (currentNode != null)
                {
                    elementPath = currentNode.Name + "->" + elementPath;
                    currentNode = currentNode.ParentNode;
                    if (currentNode != null && currentNode.Name == "#document")
                    {
                        currentNode = null;
                    }
                }
                elementPath = elementPath + elem.Name;

                log.Error(Resources.InputDoNotSuitWithSchema + " " + Resources.InputPath + "'" + elementPath + "'" + Resources._isWrong);
                return false;
            }
            return IsOfType(ToShortName(foundType.QualifiedName), elementType);
        }

        /// <summary>
        /// Only a protected setter is overridden. Any URI whose text contains the GML namespace
        /// string is dropped, and m_Location keeps its earlier value.
        /// </summary>
        public override Uri Location
        {
            protected set
            {
                if (value.ToString().Contains("http://www.opengis.net/gml")) //Contains unquialfied string is faaaaaaaar to deep and fail. It thinks that we refer to http://www.opengis.net/gml/3.2.1. Who know why.
                {
                }
                else
                {
                    this.m_Location = value;
                }
            }
        }

        /// <summary>
        /// An element is a feature when its short name is a key of m_featureTypesByFeatureName.
        /// Null gives false.
        /// </summary>
        public override bool IsFeature(XmlElement element)
        {
            if (null == element)
            {
                return false;
            }
            else
            {
                string name = ToShortName(element);
                return this.m_featureTypesByFeatureName.ContainsKey(name);
            }
        }

        /// <summary>
        /// A geometry element is judged by its parent, which must be a geometry property. If the
        /// parent is not an XmlElement, for example the document node, the cast yields null and the
        /// result is false.
        /// </summary>
        public override bool IsGeometry(XmlElement element)
        {
            if (null == element)
            {
                return false;
            }
            else
            {
                return IsGeometryProperty(element.ParentNode as XmlElement);
            }
        }

        /// <summary>
        /// The element's parent names the feature type. The element counts as a geometry property
        /// if its short name equals a declared or inherited geometry property key, either as the
        /// key stands or after ToUserDefinedPrefixShortNameName converts it. An unknown parent
        /// feature type gives false.
        /// </summary>
        public override bool IsGeometryProperty(XmlElement element)
        {
            string name = null;

            FeatureType fc = null;

            string parentName = null;
            
            
            if (null == element)
            {
                return false;
            }
            else
            {
                name = ToShortName(element);

                parentName = ToShortName(element.ParentNode);

                fc = FindFeatureTypeDefinitionByShortName(parentName);

                if(fc == null)
                {
                    return false;
                }
                
                // Properties declared on the feature type itself are checked first, then those it
                // inherits.
                foreach (KeyValuePair<string, KeyValuePair<GeometryType, XmlSchemaAnnotated>> m in fc.GeometryProperties)
                {
                    if (m.Key == name || ToUserDefinedPrefixShortNameName(m.Key) == name)
                    {
                        return true;
                    }
                }
                foreach (KeyValuePair<string, KeyValuePair<GeometryType, XmlSchemaAnnotated>> m in fc.InheritedGeometryProperties)
                {
                    if (m.Key == name || ToUserDefinedPrefixShortNameName(m.Key) == name)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Works the same way as IsGeometryProperty, but matches against the feature type's
        /// declared and inherited attribute properties.
        /// </summary>
        public override bool IsAttribute(XmlElement element)
        {
            string name = null;

            FeatureType fc = null;

            string parentName = null;


            if (null == element)
            {
                return false;
            }
            else
            {
                name = ToShortName(element);

                parentName = ToShortName(element.ParentNode);

                fc = FindFeatureTypeDefinitionByShortName(parentName);

                if(fc == null)
                {
                    return false;
                }

                foreach (KeyValuePair<string, KeyValuePair<DataType, XmlSchemaAnnotated>> m in fc.AttributeProperties)
                {
                    if (m.Key == name || ToUserDefinedPrefixShortNameName(m.Key) == name)
                    {
                        return true;
                    }
                }
                foreach (KeyValuePair<string, KeyValuePair<DataType, XmlSchemaAnnotated>> m in fc.InheritedAttributeProperties)
                {
                    if (m.Key == name || ToUserDefinedPrefixShortNameName(m.Key) == name)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Compares the element's short name, not its prefixed XML name, with the given name.
        /// </summary>
        public bool IsValidElementNameEqual(XmlElement element, string name)
        {
            if (element == null)
            {
                return false;
            }
            else
            {
                return ToShortName(element) == name;
            }
        }

        public bool IsRefLocation(XmlElement elem)
        {

            // Compares the full prefixed name, so the same local name under another prefix does
            // not match.
            var result = elem.Name.Equals("gml:refLocation") || elem.Name.Equals("lia:referenceLocation");
            return result;
        }

        /// <summary>
        /// Walks up the supertype chain until it reaches the abstract feature type or the abstract
        /// feature collection type. The recursion ends when FindType returns null for a type with
        /// no resolvable supertype.
        /// </summary>
        public override bool isFeatureType(XmlSchemaType xsdType)
        {
            if (null == xsdType)
            {
                return false;
            }
            else if (null == this._abstractFeatureType)
            {
                return false;
            }
            else if (this._abstractFeatureType == xsdType)
            {
                return true;
            }
            else if (this._abstractFeatureCollectionType == xsdType) // workaround because for abstract types neither baseType nor *Type property is set.
            {
                return true;
            }
            else
            {
                return isFeatureType(this.FindType(XsdUtils.ExtractSchemaSuperTypeName(xsdType)));
            }
        }
     
        /// <summary>
        /// Matches any of five association-like marker types, then recurses into the supertype. It
        /// returns false at once when the association, feature property, abstract member and
        /// feature property array markers are all null.
        /// </summary>
        public override bool isAssociationType(XmlSchemaType xsdType)
        {
            if (null == xsdType)
            {
                return false;
            }
            else if (null == this._associationType
                && null == _featurePropertyType
                && null == _abstractMemberType
                && null == _featurePropertyArrayType)
            {
                return false;
            }
            else if (this._associationType    == xsdType
                || this._featurePropertyType  == xsdType
                || this._abstractMemberType   == xsdType
                || this._cityObjectGroupMemberType == xsdType // hack for citygml:CityObjectGroup member elements
                || this._featurePropertyArrayType == xsdType)
            {
                return true;
            }
            else
            {
                return isAssociationType(this.FindType(XsdUtils.ExtractSchemaSuperTypeName(xsdType)));
            }
        }

        /// <summary>
        /// Matches the abstract geometry type or the implicit geometry marker. Otherwise it tests
        /// whether the type wraps exactly one element that is itself geometry-typed, before
        /// climbing to the supertype.
        /// </summary>
        public override bool isGeometryType(XmlSchemaType xsdType)
        {
            if (null == xsdType)
            {
                return false;
            }
            else if (null == _abstractGeometryType)
            {
                return false;
            }
            else if (_abstractGeometryType == xsdType)
            {
                return true;
            }
            else if (null != _coreImplicitGeometryType && xsdType == this._coreImplicitGeometryType) // hack for citygml:Point ...
            {
                return true;
            }
            else
            {
                // for NVDB we detect denormalized geometries within feature types with only optional property tags, so we have to do an additional check:

                List<XmlSchemaAnnotated> parts = XsdUtils.ExtractSchemaTypeMembers(xsdType);
                // Iterates backwards so that removing an item only shifts entries that have
                // already been visited. The exact GetType comparison also drops subclasses of
                // XmlSchemaElement.
                for (int i = parts.Count - 1; i>=0; --i)
                {
                    if (parts[i].GetType() != typeof(XmlSchemaElement))
                        parts.Remove(parts[i]);
                }

                // With exactly one element left, for example a sequence holding one optional
                // geometry property, the type counts as geometry if that element's named type is a
                // geometry property type. It also counts if its anonymous type is a geometry type.
                // A resolved ref is checked the same way.
                if (parts.Count == 1)
                {
                    XmlSchemaElement e = parts[0] as XmlSchemaElement;
                    if (null != e)
                    {
                        XmlSchemaElement eref = ResolveRef(e);

                        if (isGeometryPropertyType(e.SchemaTypeName) || (eref != null && isGeometryPropertyType(eref.SchemaTypeName)))
                            return true;
                        if (isGeometryType(e.SchemaType) || (eref != null && isGeometryType(eref.SchemaType)))
                            return true;
                    }
                }

                return isGeometryType(this.FindType(XsdUtils.ExtractSchemaSuperTypeName(xsdType)));
            }
        }

        /// <summary>
        /// Same supertype walk as isFeatureType, with the net element marker as the only target.
        /// </summary>
        public override bool isNetElementType(XmlSchemaType xsdType)
        {
            if (null == xsdType)
            {
                return false;
            }
            if (null == _netElementType)
            {
                return false;
            }
            else if (_netElementType == xsdType)
            {
                return true;
            }
            else
            {
                return isNetElementType(this.FindType(XsdUtils.ExtractSchemaSuperTypeName(xsdType)));
            }
        }
        
        /// <summary>
        /// After the base parse, a missing target feature type falls back to the feature type
        /// registered for the abstract feature type. The fallback runs only when that marker is
        /// known; otherwise the target can stay null.
        /// </summary>
        public override AssociationType parseAssociationType(XmlSchemaType xsdType, XmlSchema xsd)
        {
            AssociationType assoctype = null;
            assoctype = base.parseAssociationType(xsdType, xsd);
            // Lets try as a fall back to set the Non-empty target feature type to featureType because the default tries to use abstract object name
            // as a key which can't hit as none is a featurename
            if (assoctype.TargetFeatureType == null)
            {
                if (null != _abstractFeatureType)
                {
                    assoctype.TargetFeatureType = m_Xsd2Fc.GetFeatureType(_abstractFeatureType.QualifiedName);
                }
            }
            return assoctype;
        }
        
        /// <summary>
        /// A spatial attribute type already set on the geometry type takes precedence; otherwise
        /// one is derived from its XSD type.
        /// </summary>
        protected override Type ToQuadriSpatialAttributeType(GeometryType geomType)
        {
            if (geomType.QuadriSpatialAttributeType != null)
            {
                return geomType.QuadriSpatialAttributeType;
            }
            else
            {
                return toQuadriSpatialAttributeType(geomType.XsdType);
            }
        }

        protected override Type ToQuadriNetElementType(NetElementType netElemType)
        {
            if (netElemType.QuadriNetElementType != null)
            {
                return netElemType.QuadriNetElementType;
            }
            else
            {
                return toQuadriSpatialAttributeType(netElemType.XsdType);
            }
        }

        /// <summary>
        /// Needed for those schemas with no imports. This is guesswork. All prefixes 
        /// used in all the schemas, since the GML uses a lot of weird formatting stuff 
        /// where the xmlns are within the gml namespaces themselves.
        /// </summary>
        protected override string GuessFromWellKnownPrefixes(string ns)
        {
            // Maps known CityGML 2.0 namespace URIs to fixed prefixes by exact string comparison.
            // Both the base and root CityGML namespaces map to "core". A null or unlisted
            // namespace returns null.
            if (null == ns)
            {
                return null;
            }
            else if (ns == "http://www.opengis.net/citygml/appearance/2.0")
            {
                return "app";
            }
            else if (ns == "http://www.opengis.net/citygml/waterbody/2.0")
            {
                return "wtr";
            }
            else if (ns == "http://www.opengis.net/citygml/generics/2.0")
            {
                return "app";
            }
            else if (ns == "http://www.opengis.net/citygml/landuse/2.0")
            {
                return "luse";
            }
            else if (ns == "http://www.opengis.net/citygml/transportation/2.0")
            {
                return "trans";
            }
            else if (ns == "http://www.opengis.net/citygml/cityfurniture/2.0")
            {
                return "frn";
            }
            else if (ns == "http://www.opengis.net/citygml/vegetation/2.0")
            {
                return "veg";
            }
            else if (ns == "http://www.opengis.net/citygml/tunnel/2.0")
            {
                return "tun";
            }
            else if (ns == "http://www.opengis.net/citygml/textures/2.0")
            {
                return "tex";
            }
            else if (ns == "http://www.opengis.net/citygml/bridge/2.0")
            {
                return "brid";
            }
            else if (ns == "http://www.opengis.net/citygml/base/2.0")
            {
                return "core";
            }
            else if (ns == "http://www.opengis.net/citygml/2.0")
            {
                return "core";
            }
            else if (ns == "http://www.opengis.net/citygml/relief/2.0")
            {
                return "dem";
            }
            else if (ns == "http://www.opengis.net/citygml/building/2.0")
            {
                return "bldg";
            }
            else if (ns == "http://www.opengis.net/citygml/cityobjectgroup/2.0")
            {
                return "grp";
            }
            return null;
        }

        private Type toQuadriNetElementType(XmlSchemaType netElemType)
        {
            XmlQualifiedName name = netElemType.QualifiedName;

            return null;
        }
    }
}
