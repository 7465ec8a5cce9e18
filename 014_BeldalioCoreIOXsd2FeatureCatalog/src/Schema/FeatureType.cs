/*
 * Models a feature type with its own geometry, attribute and association properties, each stored
 * as a name paired with the property's schema type and its schema declaration. The Inherited
 * variants climb the SuperType chain recursively and build fresh lists. Callers can therefore
 * combine own and inherited properties without altering a supertype's stored lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public class FeatureType : XsdSchemaItem
    {
        private List<String> m_GeometryPropertynames = new List<String>();
        /// <summary>
        /// Own properties only, kept in insertion order; nothing here rejects a repeated name.
        /// </summary>
        private List<KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>>
            m_GeometryProperties = new List<KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>>();
        private List<KeyValuePair<String, KeyValuePair<DataType, XmlSchemaAnnotated>>>
            m_AttributeProperties = new List<KeyValuePair<String, KeyValuePair<DataType, XmlSchemaAnnotated>>>();
        private List<KeyValuePair<String, KeyValuePair<AssociationType, XmlSchemaAnnotated>>>
            m_AssociationProperties = new List<KeyValuePair<String, KeyValuePair<AssociationType, XmlSchemaAnnotated>>>();

        public FeatureType(string longName, string shortName, XmlSchemaType xsdType)
            : base(longName, shortName, xsdType)
        {
        }

        public FeatureType SuperType
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the stored list itself, so adding to it changes this feature type.
        /// </summary>
        public List<KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>>
            GeometryProperties
        {
            get
            {
                return m_GeometryProperties;
            }
        }

        /// <summary>
        /// Builds a new list of the parent's own entries followed by the parent's inherited ones,
        /// then reverses it. Example with chain C : B : A, where A owns a1, a2 and B owns b1, b2: B
        /// yields reverse(a1, a2) = a2, a1; C collects b1, b2, a2, a1 and reverses it to a1, a2,
        /// b2, b1. The root ancestor's entries keep declaration order while nearer ancestors'
        /// entries come out reversed. With no SuperType the list is empty, and the SuperType chain
        /// must end, since each level recurses once.
        /// </summary>
        public List<KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>>
            InheritedGeometryProperties
        {
            get
            {
                List<KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>> inheritedGeometryProperties
                         = new List<KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>>();
                if (SuperType != null)
                {
                    inheritedGeometryProperties.AddRange(SuperType.GeometryProperties);
                    inheritedGeometryProperties.AddRange(SuperType.InheritedGeometryProperties);
                }
                inheritedGeometryProperties.Reverse();
                return inheritedGeometryProperties;
            }
        }

        public List<KeyValuePair<String, KeyValuePair<DataType, XmlSchemaAnnotated>>>
            AttributeProperties
        {
            get
            {
                return m_AttributeProperties;
            }
        }

        /// <summary>
        /// Same recursion and reversal as InheritedGeometryProperties, applied to attribute
        /// properties; this type's own attributes are never included.
        /// </summary>
        public List<KeyValuePair<String, KeyValuePair<DataType, XmlSchemaAnnotated>>>
            InheritedAttributeProperties
        {
            get
            {
                List<KeyValuePair<String, KeyValuePair<DataType, XmlSchemaAnnotated>>> inheritedAttributeProperties = new List<KeyValuePair<string, KeyValuePair<DataType, XmlSchemaAnnotated>>>();
                if (SuperType != null)
                {
                    inheritedAttributeProperties.AddRange(SuperType.AttributeProperties);
                    inheritedAttributeProperties.AddRange(SuperType.InheritedAttributeProperties);
                }
                inheritedAttributeProperties.Reverse();
                return inheritedAttributeProperties;
            }
        }


        public List<KeyValuePair<String, KeyValuePair<AssociationType, XmlSchemaAnnotated>>>
            AssociationProperties
        {
            get
            {
                return m_AssociationProperties;
            }
        }

        /// <summary>
        /// Same recursion and reversal as InheritedGeometryProperties, applied to association
        /// properties.
        /// </summary>
        public List<KeyValuePair<String, KeyValuePair<AssociationType, XmlSchemaAnnotated>>>
            InheritedAssociationProperties
        {
            get
            {
                List<KeyValuePair<String, KeyValuePair<AssociationType, XmlSchemaAnnotated>>> inheritedAssociationProperties
                         = new List<KeyValuePair<String, KeyValuePair<AssociationType, XmlSchemaAnnotated>>>();
                if (SuperType != null)
                {
                    inheritedAssociationProperties.AddRange(SuperType.AssociationProperties);
                    inheritedAssociationProperties.AddRange(SuperType.InheritedAssociationProperties);
                }
                inheritedAssociationProperties.Reverse();
                return inheritedAssociationProperties;
            }
        }
    }
}
