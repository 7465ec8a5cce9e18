/*
 * Schema item for a geometry type, with an optional geometry supertype and a settable .NET type
 * that NetElementType compares to choose a net element type.
 */
using System;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public class GeometryType : XsdSchemaItem
    {
        public GeometryType(string longName, string shortName, XmlSchemaType xsdType)
            : base(longName, shortName, xsdType)
        {
        }

        public GeometryType SuperType
        {
            get;
            set;
        }

        public virtual Type QuadriSpatialAttributeType
        {
            get;
            set;
        }
    }
}
