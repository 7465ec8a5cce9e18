// Stand-in for the native model engine's feature catalogue API: saves a catalogue built as objects as a type registry file.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Cyvovo.Beldalio.Core.IO.Quadri.ModelWrapper
{
    /// <summary>
    /// Writes a feature catalogue (<see cref="Nf_TypeRegistry"/>) as the type registry file the engine installs and
    /// reads (see nvdb.TypeRegistryData): its feature types with their attribute types, the groups and the net
    /// element types.
    /// </summary>
    public static class PELDENORTypeRegistry
    {
        public static void saveTypeRegistry(string fileName, Nf_TypeRegistry typeRegistry)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                Nf_TypeVersion version = typeRegistry.getTypeVersion();
                writer.WriteStartElement("TypeRegistry");
                writer.WriteAttributeString("id", Text(version.getPersistentID()));
                writer.WriteAttributeString("name", typeRegistry.getName());
                writer.WriteAttributeString("standard", typeRegistry.getStandard());
                writer.WriteAttributeString("version", version.getTypeRegistryVersion());
                int date = version.getVersionDate();
                if (date > 0)
                {
                    writer.WriteAttributeString("date", string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}-{2:00}", date / 10000, date / 100 % 100, date % 100));
                }
                writer.WriteAttributeString("owner", string.Empty);
                writer.WriteAttributeString("producer", string.Empty);
                foreach (Nf_FeatureType featureType in typeRegistry.FeatureTypes)
                {
                    writer.WriteStartElement("FeatureType");
                    writer.WriteAttributeString("id", Text(featureType.getPersistentID()));
                    writer.WriteAttributeString("name", featureType.getName());
                    if (null != featureType.getSuperType())
                    {
                        writer.WriteAttributeString("superType", Text(featureType.getSuperType().getPersistentID()));
                    }
                    if (featureType.isAbstract())
                    {
                        writer.WriteAttributeString("abstract", "true");
                    }
                    for (int i = 0; i < featureType.AttributeTypes.Count; i++)
                    {
                        WriteAttributeType(writer, featureType.AttributeTypes[i], featureType.Contexts[i]);
                    }
                    writer.WriteEndElement();
                }
                foreach (Nf_FeatureTypeGroup group in typeRegistry.FeatureTypeGroups)
                {
                    WriteGroup(writer, "FeatureTypeGroup", group, group.FeatureTypes);
                }
                foreach (Nf_AttributeTypeGroup group in typeRegistry.AttributeTypeGroups)
                {
                    WriteGroup(writer, "AttributeTypeGroup", group, group.AttributeTypes);
                }
                foreach (Nn_NetElementType netElementType in typeRegistry.NetElementTypes)
                {
                    writer.WriteStartElement("NetElementType");
                    writer.WriteAttributeString("id", Text(netElementType.getPersistentID()));
                    writer.WriteAttributeString("name", netElementType.getName());
                    writer.WriteAttributeString("node", netElementType.IsNode ? "true" : "false");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteGroup(XmlWriter writer, string elementName, Nf_Object group, IEnumerable<Nf_Object> members)
        {
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("id", Text(group.getPersistentID()));
            writer.WriteAttributeString("name", group.getName());
            foreach (int id in members.Select(m => m.getPersistentID()).Distinct())
            {
                writer.WriteStartElement("Member");
                writer.WriteAttributeString("id", Text(id));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// An attribute type: a list as its item type marked as a list, a struct with its members inside, an
        /// enumeration with its legal values (those of the attribute type and of its context in the feature type).
        /// </summary>
        private static void WriteAttributeType(XmlWriter writer, Nf_AttributeType attributeType, Nf_Context context)
        {
            Nf_ListAttributeType list = attributeType as Nf_ListAttributeType;
            Nf_AttributeType valueType = null == list || null == list.getAttributeType() ? attributeType : list.getAttributeType();
            writer.WriteStartElement("AttributeType");
            writer.WriteAttributeString("id", Text(attributeType.getPersistentID()));
            writer.WriteAttributeString("name", attributeType.getName());
            if (null != list)
            {
                writer.WriteAttributeString("list", "true");
            }
            List<Nf_EnumPrimitive> legalValues = new List<Nf_EnumPrimitive>();
            for (uint i = 0; i < valueType.numConstraints(); i++)
            {
                legalValues.Add(valueType.getConstraint(i) as Nf_EnumPrimitive);
            }
            if (null != context)
            {
                legalValues.AddRange(context.Constraints.OfType<Nf_EnumPrimitive>());
            }
            legalValues = legalValues.Where(v => null != v).GroupBy(v => v.ValueText).Select(g => g.First()).ToList();

            Nf_PrimitiveAttributeType primitive = valueType as Nf_PrimitiveAttributeType;
            Nf_SpatialAttributeType spatial = valueType as Nf_SpatialAttributeType;
            Nf_AssociationRoleType association = valueType as Nf_AssociationRoleType;
            Nf_StructAttributeType structure = valueType as Nf_StructAttributeType;
            if (null != primitive)
            {
                bool enumerated = primitive.isEnumOn() && legalValues.Count > 0;
                writer.WriteAttributeString("valueType", (enumerated ? nvdb.ValueType.VALUE_ENUM_T : primitive.ValueType).ToString());
                if (enumerated)
                {
                    HashSet<int> ids = new HashSet<int>();
                    foreach (Nf_EnumPrimitive legalValue in legalValues)
                    {
                        Nf_EnumIntegerAttribute number = legalValue as Nf_EnumIntegerAttribute;
                        int id = null != number && !ids.Contains(number.getValue()) ? number.getValue() : ids.Count + 1;
                        while (!ids.Add(id))
                        {
                            id++;
                        }
                        writer.WriteStartElement("LegalValue");
                        writer.WriteAttributeString("id", Text(id));
                        writer.WriteString(legalValue.ValueText);
                        writer.WriteEndElement();
                    }
                }
            }
            else if (null != spatial)
            {
                writer.WriteAttributeString("spatialType", Text(spatial.SpatialType));
            }
            else if (null != association)
            {
                writer.WriteAttributeString("valueType", nvdb.ValueType.VALUE_INT_T.ToString());
                if (null != association.getFeatureType())
                {
                    writer.WriteAttributeString("associatedFeatureType", Text(association.getFeatureType().getPersistentID()));
                }
            }
            else if (null != structure)
            {
                for (uint i = 0; i < structure.numAttributeTypes(); i++)
                {
                    WriteAttributeType(writer, structure.getAttributeType(i), null);
                }
            }
            writer.WriteEndElement();
        }

        private static string Text(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
