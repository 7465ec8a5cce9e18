// Stand-in for the native model engine (nvdb): the content of a type registry (feature catalogue), read from its file.

namespace nvdb
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// A type registry: its identity (id, owner, producer, standard and version) and its feature types.
    /// Its file is XML: a TypeRegistry element with those attributes, holding FeatureType elements
    /// (id, name, description, superType, abstract, derived, category) that hold AttributeType elements (id, name, valueType, spatialType, list, decimals, unit, format, minValue, maxValue,
    /// associatedFeatureType, affiliation), which may hold LegalValue
    /// elements (id, text) and, for a struct, AttributeType elements of their own; and FeatureTypeGroup elements (id,
    /// name) holding Member elements (the id of a feature type), and AttributeTypeGroup elements (id, name) holding Member
    /// elements (the id of an attribute type); AttributeType elements of the registry itself, with a
    /// shape attribute (the kind, e.g. MEDIUM), are the shape attribute types every feature has. A FeatureType may also
    /// hold LocationalAttributeType elements (id, name, extent: Point, Line, List, NetNode or Turn; a List holds those
    /// it may contain); NetElementType elements (id, name, node) are the net element types, and RefLinkPartType
    /// elements (id, name, kind: the number of the kind of part) holding AttributeType elements the reference link
    /// part types.
    /// </summary>
    public sealed class TypeRegistryData
    {
        public int Id;
        public string Name = string.Empty;
        public string Standard = string.Empty;
        public string Version = "1.0";
        public DateTime Date;
        public string Owner = string.Empty;
        public string Producer = string.Empty;
        public string FileName;
        public readonly SortedDictionary<int, FeatureTypeData> FeatureTypes = new SortedDictionary<int, FeatureTypeData>();
        public readonly SortedDictionary<string, AttributeTypeData> ShapeAttributeTypes = new SortedDictionary<string, AttributeTypeData>();
        public readonly SortedDictionary<int, KeyValuePair<string, List<int>>> FeatureTypeGroups = new SortedDictionary<int, KeyValuePair<string, List<int>>>();
        public readonly SortedDictionary<int, KeyValuePair<string, List<int>>> AttributeTypeGroups = new SortedDictionary<int, KeyValuePair<string, List<int>>>();
        /// <summary>What the catalogue tells of its attribute type groups, by group id (those it tells of).</summary>
        public readonly SortedDictionary<int, string> AttributeTypeGroupDescriptions = new SortedDictionary<int, string>();
        public readonly SortedDictionary<int, NetElementTypeData> NetElementTypes = new SortedDictionary<int, NetElementTypeData>();
        public readonly SortedDictionary<int, RefLinkPartTypeData> RefLinkPartTypes = new SortedDictionary<int, RefLinkPartTypeData>();

        /// <summary>Reads a type registry file.</summary>
        public static TypeRegistryData Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            if (root == null || root.Name != "TypeRegistry")
                throw new XmlException(string.Format("'{0}' is not a type registry", fileName));

            TypeRegistryData registry = new TypeRegistryData();
            registry.FileName = fileName;
            registry.Id = int.Parse(root.GetAttribute("id"), CultureInfo.InvariantCulture);
            registry.Name = root.GetAttribute("name");
            registry.Standard = root.GetAttribute("standard");
            registry.Version = root.HasAttribute("version") ? root.GetAttribute("version") : "1.0";
            registry.Owner = root.GetAttribute("owner");
            registry.Producer = root.GetAttribute("producer");
            registry.Date = root.HasAttribute("date") ? DateTime.Parse(root.GetAttribute("date"), CultureInfo.InvariantCulture) : DateTime.MinValue;
            foreach (XmlElement featureTypeElement in root.SelectNodes("FeatureType"))
            {
                FeatureTypeData featureType = new FeatureTypeData();
                featureType.Id = int.Parse(featureTypeElement.GetAttribute("id"), CultureInfo.InvariantCulture);
                featureType.Name = featureTypeElement.GetAttribute("name");
                featureType.Description = featureTypeElement.GetAttribute("description");
                featureType.IsDerived = featureTypeElement.GetAttribute("derived") == "true";
                featureType.IsAbstract = featureTypeElement.GetAttribute("abstract") == "true";
                featureType.IsReadOnly = featureTypeElement.GetAttribute("readOnly") == "true";
                featureType.IsSimpleVersionOn = featureTypeElement.GetAttribute("simpleVersion") == "true";
                if (featureTypeElement.HasAttribute("superType"))
                    featureType.SuperTypeId = int.Parse(featureTypeElement.GetAttribute("superType"), CultureInfo.InvariantCulture);
                if (featureTypeElement.HasAttribute("category"))
                    featureType.Category = int.Parse(featureTypeElement.GetAttribute("category"), CultureInfo.InvariantCulture);
                ReadAttributeTypes(featureTypeElement, featureType.AttributeTypes);
                ReadLocationalAttributeTypes(featureTypeElement, featureType.LocationalAttributeTypes);
                registry.FeatureTypes.Add(featureType.Id, featureType);
            }
            SortedDictionary<int, AttributeTypeData> shapeAttributeTypes = new SortedDictionary<int, AttributeTypeData>();
            ReadAttributeTypes(root, shapeAttributeTypes);
            foreach (XmlElement shapeElement in root.SelectNodes("AttributeType[@shape]"))
                registry.ShapeAttributeTypes.Add(shapeElement.GetAttribute("shape"), shapeAttributeTypes[int.Parse(shapeElement.GetAttribute("id"), CultureInfo.InvariantCulture)]);
            ReadGroups(root, "FeatureTypeGroup", registry.FeatureTypeGroups);
            ReadGroups(root, "AttributeTypeGroup", registry.AttributeTypeGroups);
            foreach (XmlElement groupElement in root.SelectNodes("AttributeTypeGroup[@description]"))
                registry.AttributeTypeGroupDescriptions[int.Parse(groupElement.GetAttribute("id"), CultureInfo.InvariantCulture)] = groupElement.GetAttribute("description");
            foreach (XmlElement netElementTypeElement in root.SelectNodes("NetElementType"))
            {
                NetElementTypeData netElementType = new NetElementTypeData();
                netElementType.Id = int.Parse(netElementTypeElement.GetAttribute("id"), CultureInfo.InvariantCulture);
                netElementType.Name = netElementTypeElement.GetAttribute("name");
                netElementType.IsNode = netElementTypeElement.GetAttribute("node") == "true";
                registry.NetElementTypes.Add(netElementType.Id, netElementType);
            }
            foreach (XmlElement partTypeElement in root.SelectNodes("RefLinkPartType"))
            {
                RefLinkPartTypeData partType = new RefLinkPartTypeData();
                partType.Id = int.Parse(partTypeElement.GetAttribute("id"), CultureInfo.InvariantCulture);
                partType.Name = partTypeElement.GetAttribute("name");
                if (partTypeElement.HasAttribute("kind"))
                    partType.PartKind = int.Parse(partTypeElement.GetAttribute("kind"), CultureInfo.InvariantCulture);
                ReadAttributeTypes(partTypeElement, partType.AttributeTypes);
                registry.RefLinkPartTypes.Add(partType.Id, partType);
            }
            return registry;
        }

        private static void ReadGroups(XmlElement parent, string elementName, SortedDictionary<int, KeyValuePair<string, List<int>>> groups)
        {
            foreach (XmlElement groupElement in parent.SelectNodes(elementName))
            {
                List<int> members = new List<int>();
                foreach (XmlElement memberElement in groupElement.SelectNodes("Member"))
                    members.Add(int.Parse(memberElement.GetAttribute("id"), CultureInfo.InvariantCulture));
                groups.Add(int.Parse(groupElement.GetAttribute("id"), CultureInfo.InvariantCulture),
                    new KeyValuePair<string, List<int>>(groupElement.GetAttribute("name"), members));
            }
        }

        private static void ReadLocationalAttributeTypes(XmlElement parent, SortedDictionary<int, LocationalAttributeTypeData> locationalAttributeTypes)
        {
            foreach (XmlElement typeElement in parent.SelectNodes("LocationalAttributeType"))
            {
                LocationalAttributeTypeData locationalAttributeType = new LocationalAttributeTypeData();
                locationalAttributeType.Id = int.Parse(typeElement.GetAttribute("id"), CultureInfo.InvariantCulture);
                locationalAttributeType.Name = typeElement.GetAttribute("name");
                locationalAttributeType.ExtentType = (ExtentType)Enum.Parse(typeof(ExtentType), typeElement.GetAttribute("extent"));
                ReadLocationalAttributeTypes(typeElement, locationalAttributeType.SubTypes);
                locationalAttributeTypes.Add(locationalAttributeType.Id, locationalAttributeType);
            }
        }

        private static void ReadAttributeTypes(XmlElement parent, SortedDictionary<int, AttributeTypeData> attributeTypes)
        {
            foreach (XmlElement attributeTypeElement in parent.SelectNodes("AttributeType"))
            {
                AttributeTypeData attributeType = new AttributeTypeData();
                attributeType.Id = int.Parse(attributeTypeElement.GetAttribute("id"), CultureInfo.InvariantCulture);
                attributeType.Name = attributeTypeElement.GetAttribute("name");
                attributeType.Description = attributeTypeElement.GetAttribute("description");
                if (attributeTypeElement.HasAttribute("valueType"))
                    attributeType.ValueType = (ValueType)Enum.Parse(typeof(ValueType), attributeTypeElement.GetAttribute("valueType"));
                if (attributeTypeElement.HasAttribute("spatialType"))
                    attributeType.SpatialType = int.Parse(attributeTypeElement.GetAttribute("spatialType"), CultureInfo.InvariantCulture);
                if (attributeTypeElement.HasAttribute("decimals"))
                    attributeType.Decimals = int.Parse(attributeTypeElement.GetAttribute("decimals"), CultureInfo.InvariantCulture);
                attributeType.IsList = attributeTypeElement.GetAttribute("list") == "true";
                attributeType.Unit = attributeTypeElement.GetAttribute("unit");
                attributeType.Format = attributeTypeElement.GetAttribute("format");
                if (attributeTypeElement.HasAttribute("associatedFeatureType"))
                    attributeType.AssociatedFeatureTypeId = int.Parse(attributeTypeElement.GetAttribute("associatedFeatureType"), CultureInfo.InvariantCulture);
                attributeType.Affiliation = attributeTypeElement.GetAttribute("affiliation");
                if (attributeTypeElement.HasAttribute("minValue"))
                    attributeType.MinLimit = double.Parse(attributeTypeElement.GetAttribute("minValue"), CultureInfo.InvariantCulture);
                if (attributeTypeElement.HasAttribute("maxValue"))
                {
                    attributeType.MaxLimit = double.Parse(attributeTypeElement.GetAttribute("maxValue"), CultureInfo.InvariantCulture);
                    int maxValue;
                    if (int.TryParse(attributeTypeElement.GetAttribute("maxValue"), NumberStyles.Integer, CultureInfo.InvariantCulture, out maxValue))
                        attributeType.MaxValue = maxValue;
                }
                foreach (XmlElement legalValueElement in attributeTypeElement.SelectNodes("LegalValue"))
                    attributeType.LegalValues.Add(int.Parse(legalValueElement.GetAttribute("id"), CultureInfo.InvariantCulture), legalValueElement.InnerText);
                ReadAttributeTypes(attributeTypeElement, attributeType.SubTypes);
                attributeTypes.Add(attributeType.Id, attributeType);
            }
        }
    }
}
