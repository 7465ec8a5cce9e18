/*
 * Schema item for a net element, holding one geometry property and a supertype.
 * QuadriNetElementType derives a net element type by matching the geometry's spatial type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Schema
{
    public class NetElementType : XsdSchemaItem
    {
        public NetElementType(string longName, string shortName, XmlSchemaType xsdType)
            : base(longName, shortName, xsdType)
        {
        }

        public KeyValuePair<String, KeyValuePair<GeometryType, XmlSchemaAnnotated>>
            GeometryProperty
        {
            get;
            set;
        }

        public NetElementType SuperType
        {
            get;
            set;
        }

        /// <summary>
        /// A default GeometryProperty has a null geometry type and yields null. The match is exact
        /// type equality: Ng_PointType gives Nn_NetNodeType and Ng_CurveType gives Nn_RefLinkType.
        /// Any other type, including a subclass of either, or an unset spatial type gives null.
        /// </summary>
        public virtual Type QuadriNetElementType
        {
            get
            {
                if (GeometryProperty.Value.Key != null)
                {
                    if (GeometryProperty.Value.Key.QuadriSpatialAttributeType != null)
                    {
                        Type t = GeometryProperty.Value.Key.QuadriSpatialAttributeType;

                        if (t == typeof(Cyvovo.Beldalio.Core.IO.Quadri.Ng_PointType))
                        {
                            return typeof(Cyvovo.Beldalio.Core.IO.Quadri.Nn_NetNodeType);
                        }
                        else if (t == typeof(Cyvovo.Beldalio.Core.IO.Quadri.Ng_CurveType))
                        {
                            return typeof(Cyvovo.Beldalio.Core.IO.Quadri.Nn_RefLinkType);
                        }
                    }
                }
                return null;
            }
        }
    }
}
