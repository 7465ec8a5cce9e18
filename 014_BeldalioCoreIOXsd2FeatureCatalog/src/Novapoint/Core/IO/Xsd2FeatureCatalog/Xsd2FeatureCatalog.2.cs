using System;
using System.Globalization;
using System.Xml.Schema;
using Cyvovo.Beldalio.Core.IO.Quadri;
using Beldalio.Core.IO.Xsd2FeatureCatalog;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Properties;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Schema;

namespace Novapoint.Core.IO.Xsd2FeatureCatalog
{
    /// <summary>
    /// The rest of Xsd2FeatureCatalog: the catalogue's attribute types made from the schema's data and geometry types.
    /// </summary>
    public partial class Xsd2FeatureCatalog
    {
        /// <summary>
        /// The attribute type <paramref name="name"/> of <paramref name="dataType"/>, added to <paramref name="group"/>:
        /// a list of its items when the data type or the member's cardinality is a list, a plain attribute (with its
        /// enumeration values as legal values, also in <paramref name="context"/>) when the type maps to one, a
        /// struct of its members when it is complex; null when it is none of them.
        /// </summary>
        private Nf_AttributeType createAttributeType(string name, DataType dataType, Nf_TypeRegistry registry, Nf_FeatureType featureType,
            Nf_AttributeTypeGroup group, Nf_FeatureTypeGroup featGroup, Nf_Context context, XsdUtils.Cardinality cardinality)
        {
            if (null == dataType)
            {
                return null;
            }

            if (dataType.IsList || (null != cardinality && cardinality.IsList))
            {
                Nf_ListAttributeType listAttrType = new Nf_ListAttributeType();
                Nf_SingleAttributeType item = createListItemsType(name, dataType, ref listAttrType, registry, featureType, featGroup, group, context);
                if (null == item)
                {
                    return null;
                }
                listAttrType.setAttributeType(item);
                listAttrType.setName(name);
                listAttrType.setShortName(name);
                if (0 == listAttrType.getPersistentID())
                {
                    listAttrType.setPersistentID(nameToPersistentID(name));
                }
                group.addAttributeType(listAttrType);
                return listAttrType;
            }

            Nf_AttributeType attr;
            Type quadriType = dataType.QuadriAttributeType
                ?? (null == dataType.XsdType ? null : m_Processor.ToQuadriAttributeType(dataType.XsdType.QualifiedName.ToString()));
            if (null != quadriType)
            {
                attr = Activator.CreateInstance(quadriType) as Nf_AttributeType;
                if (null == attr)
                {
                    return null;
                }
                attr.setName(name);
                Nf_PrimitiveAttributeType primitive = attr as Nf_PrimitiveAttributeType;
                if (dataType.IsEnumeration && null != dataType.EnumerationValues && null != primitive)
                {
                    primitive.setEnumOn(true);
                    foreach (string value in dataType.EnumerationValues)
                    {
                        Nf_EnumPrimitive legalValue = createEnumValue(primitive, value);
                        if (null == legalValue)
                        {
                            log.ErrorFormat(Resources.UnknownOrUnsupportedEnumType, primitive.GetType().Name);
                            break;
                        }
                        legalValue.setNo((int)primitive.numConstraints() + 1);
                        legalValue.setPersistentID(nameToPersistentID(name + ":" + value));
                        legalValue.setShortValue(value);
                        primitive.addConstraint(legalValue);
                        context.addConstraint(legalValue);
                    }
                }
            }
            else if (dataType.XsdType is XmlSchemaComplexType)
            {
                Nf_StructAttributeType structAttrType = new Nf_StructAttributeType();
                attr = structAttrType;
                attr.setName(name);
                populateStructAttribute(dataType, registry, featureType, group, featGroup, name, structAttrType, context);
            }
            else
            {
                return null;
            }
            attr.setShortName(name);
            attr.setPersistentID(nameToPersistentID(name));
            group.addAttributeType(attr);
            return attr;
        }

        /// <summary>
        /// The spatial attribute type <paramref name="name"/> of the geometry type <paramref name="geometryType"/> (or of
        /// the nearest super type the processor mapped), added to <paramref name="group"/>; null when none is mapped.
        /// </summary>
        private Nf_SpatialAttributeType createSpatialAttributeType(string name, GeometryType geometryType, Nf_AttributeTypeGroup group)
        {
            while (null != geometryType && null == geometryType.QuadriSpatialAttributeType)
            {
                geometryType = geometryType.SuperType;
            }
            if (null == geometryType)
            {
                return null;
            }
            Nf_SpatialAttributeType spatialAttrType = Activator.CreateInstance(geometryType.QuadriSpatialAttributeType) as Nf_SpatialAttributeType;
            if (null == spatialAttrType)
            {
                return null;
            }
            spatialAttrType.setName(name);
            spatialAttrType.setShortName(name);
            spatialAttrType.setPersistentID(nameToPersistentID(name));
            group.addAttributeType(spatialAttrType);
            return spatialAttrType;
        }

        /// <summary>
        /// A legal value <paramref name="value"/> (as the schema writes it) of an attribute type of the kind of
        /// <paramref name="attrType"/>; null for a kind that has no enumeration or a value it cannot read.
        /// </summary>
        private static Nf_EnumPrimitive createEnumValue(Nf_PrimitiveAttributeType attrType, string value)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            int integer;
            double real;
            DateTime date;
            if (attrType is Nf_IntegerAttributeType && int.TryParse(value, NumberStyles.Integer, invariant, out integer))
            {
                Nf_EnumIntegerAttribute legalValue = new Nf_EnumIntegerAttribute();
                legalValue.setValue(integer);
                return legalValue;
            }
            if (attrType is Nf_RealAttributeType && double.TryParse(value, NumberStyles.Float, invariant, out real))
            {
                Nf_EnumRealAttribute legalValue = new Nf_EnumRealAttribute();
                legalValue.setValue(real);
                return legalValue;
            }
            if (attrType is Nf_StringAttributeType)
            {
                Nf_EnumStringAttribute legalValue = new Nf_EnumStringAttribute();
                legalValue.setValue(value);
                return legalValue;
            }
            if (attrType is Nf_CharAttributeType && 1 == value.Length)
            {
                Nf_EnumCharAttribute legalValue = new Nf_EnumCharAttribute();
                legalValue.setValue(value[0]);
                return legalValue;
            }
            if (attrType is Nf_DateAttributeType && DateTime.TryParse(value, invariant, DateTimeStyles.None, out date))
            {
                Nf_EnumDateAttribute legalValue = new Nf_EnumDateAttribute();
                legalValue.setValue(date);
                return legalValue;
            }
            if (attrType is Nf_TimeAttributeType && DateTime.TryParse(value, invariant, DateTimeStyles.None, out date))
            {
                Nf_EnumTimeAttribute legalValue = new Nf_EnumTimeAttribute();
                legalValue.setValue(date);
                return legalValue;
            }
            return null;
        }
    }
}
