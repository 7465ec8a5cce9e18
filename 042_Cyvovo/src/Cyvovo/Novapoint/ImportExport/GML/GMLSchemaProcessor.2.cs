using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Schema;
using Cyvovo.Beldalio.Core.IO.Quadri;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The half of the GML schema processor that knows GML itself (the other half, in the tree, judges the elements
    /// of a file by the types found here): the abstract GML types that feature, geometry and association types of an
    /// application schema derive from, taken from the GML schema as it is processed (GML 3.1 and 3.2 namespaces); the
    /// geometry and association property types; the spatial attribute type a geometry type becomes (points and curves:
    /// the catalogue has no surface attribute type).
    /// </summary>
    public partial class GMLSchemaProcessor
    {
        /// <summary>The geometry property types of GML that a feature's geometry property may have.</summary>
        private static readonly HashSet<string> GeometryPropertyTypes = new HashSet<string>
        {
            "GeometryPropertyType", "PointPropertyType", "CurvePropertyType", "LineStringPropertyType", "SurfacePropertyType",
            "PolygonPropertyType", "MultiPointPropertyType", "MultiCurvePropertyType", "MultiSurfacePropertyType",
            "MultiGeometryPropertyType", "GeometricPrimitivePropertyType", "SolidPropertyType",
        };

        /// <summary>Tells whether the namespace is one of GML's (3.1: http://www.opengis.net/gml, 3.2: .../gml/3.2).</summary>
        private static bool IsGmlNamespace(string ns)
        {
            return ns != null && (ns == "http://www.opengis.net/gml" || ns.StartsWith("http://www.opengis.net/gml/", StringComparison.Ordinal));
        }

        /// <summary>
        /// Takes GML's abstract types from the GML schema before its types are judged, then processes the schema.
        /// </summary>
        public override void ProcessSchema(string prefix, XmlSchema xsd)
        {
            if (IsGmlNamespace(xsd.TargetNamespace))
            {
                XmlSchemaType Gml(string name) => xsd.SchemaTypes[new XmlQualifiedName(name, xsd.TargetNamespace)] as XmlSchemaType;
                _abstractGMLType = Gml("AbstractGMLType") ?? _abstractGMLType;
                _abstractFeatureType = Gml("AbstractFeatureType") ?? _abstractFeatureType;
                _abstractFeatureCollectionType = Gml("AbstractFeatureCollectionType") ?? _abstractFeatureCollectionType;
                _abstractGeometryType = Gml("AbstractGeometryType") ?? _abstractGeometryType;
                _associationType = Gml("AssociationRoleType") ?? Gml("AssociationType") ?? _associationType;
                _featurePropertyType = Gml("FeaturePropertyType") ?? _featurePropertyType;
                _featurePropertyArrayType = Gml("FeatureArrayPropertyType") ?? _featurePropertyArrayType;
                _abstractMemberType = Gml("AbstractMemberType") ?? _abstractMemberType;
            }
            base.ProcessSchema(prefix, xsd);
        }

        /// <summary>An element is an association property when its feature type (its parent's) has it as one.</summary>
        public override bool IsAssociationProperty(XmlElement element)
        {
            if (null == element || !(element.ParentNode is XmlElement))
                return false;

            string name = ToShortName(element);
            FeatureType fc = FindFeatureTypeDefinitionByShortName(ToShortName(element.ParentNode));
            return fc != null && fc.AssociationProperties.Concat(fc.InheritedAssociationProperties)
                .Any(m => m.Key == name || ToUserDefinedPrefixShortNameName(m.Key) == name);
        }

        public override bool isGeometryPropertyType(XmlQualifiedName xsdTypeName)
        {
            return null != xsdTypeName && IsGmlNamespace(xsdTypeName.Namespace) && GeometryPropertyTypes.Contains(xsdTypeName.Name);
        }

        public override bool isAssociationPropertyType(XmlSchemaType typeName)
        {
            return null != typeName && (typeName == _featurePropertyType || typeName == _featurePropertyArrayType || typeName == _associationType
                || (IsGmlNamespace(typeName.QualifiedName.Namespace) && typeName.QualifiedName.Name == "ReferenceType"));
        }

        /// <summary>
        /// The type of an element met while a file is read: the type of its element declaration, or of the feature of
        /// that name; null when the schemas declare no such element.
        /// </summary>
        private XmlSchemaType ParseTimeFindElementType(XmlElement elem, string prefixedType)
        {
            XmlSchemaType type;
            if (prefixedType == null)
                return null;
            if (m_ElementTypes.TryGetValue(prefixedType, out type) || m_featureTypesByFeatureName.TryGetValue(prefixedType, out type))
                return type;
            string userDefined = prefixedType.Contains(":") ? ToUserDefinedPrefixShortNameName(prefixedType) : null;
            if (userDefined != null && m_ElementTypes.TryGetValue(userDefined, out type))
                return type;
            return FindElement(new XmlQualifiedName(elem.LocalName, elem.NamespaceURI))?.ElementSchemaType;
        }

        /// <summary>
        /// The spatial attribute type of a geometry type, by the GML type it is or derives from: points give point
        /// attributes, curves and line strings curve attributes; other geometries none.
        /// </summary>
        private Type toQuadriSpatialAttributeType(XmlSchemaType geometryType)
        {
            for (XmlSchemaType type = geometryType; type != null; type = type.BaseXmlSchemaType ?? FindType(global::Beldalio.Core.IO.Xsd2FeatureCatalog.XsdUtils.ExtractSchemaSuperTypeName(type)))
            {
                string name = type.QualifiedName.Name;
                if (name == "PointType" || name == "MultiPointType")
                    return typeof(Ng_PointType);
                if (name == "CurveType" || name == "LineStringType" || name == "AbstractCurveType" || name == "MultiCurveType")
                    return typeof(Ng_CurveType);
                if (type == _abstractGeometryType)
                    return null;
            }
            return null;
        }
    }
}
