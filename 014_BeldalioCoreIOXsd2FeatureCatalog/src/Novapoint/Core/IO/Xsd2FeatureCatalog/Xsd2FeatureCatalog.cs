/*
 * Builds a feature catalogue (an Nf_TypeRegistry) from the feature, data, association, net-element
 * and geometry types gathered while reading an XSD schema set. Callers register types through the
 * Add methods, which key them by long name and try to link each to its schema supertype; the
 * public dictionary properties redo that linking on every read, so types added in any order end up
 * linked. CreateFeatureCatalog then resets the per-build ID and name tables, converts each
 * net-element and feature type once per XML element name, and may add a metadata group recording
 * the schema location. Converting a feature type creates attribute, association and spatial
 * attribute groups, and struct data types are expanded recursively, with name-keyed caches that
 * stop cycles and reuse attributes already built. Persistent IDs are hashes of names, kept unique
 * within one build.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core.IO.Quadri;
using Beldalio.Core.IO.Xsd2FeatureCatalog;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Properties;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Schema;
namespace Novapoint.Core.IO.Xsd2FeatureCatalog
{
    /// <summary>
    /// Retrieves Quadri's FeatureCatalog Object from a XSD-Schema
    /// </summary>
    public partial class Xsd2FeatureCatalog
    {
        /// <summary>
        /// Schema processor used during conversion to resolve element refs, find types by name,
        /// make short names, parse types met inside structs and map XSD type names to Quadri
        /// attribute classes. Only the constructor sets it.
        /// </summary>
        private GeographicXMLFormatSchemaProcessor m_Processor;
        /// <summary>
        /// Source-side type tables keyed by LongName. The Get methods look up by
        /// XmlQualifiedName.ToString(), so a lookup only hits when LongName is written the same
        /// way, e.g. namespace "urn:x" and name "Road" give the key "urn:x:Road". Adding a type
        /// whose long name is already present replaces the earlier entry.
        /// </summary>
        private Dictionary<string, FeatureType> m_FeatureTypes = new Dictionary<string, FeatureType>();
        private Dictionary<string, DataType> m_DataTypes = new Dictionary<string, DataType>();
        private Dictionary<string, AssociationType> m_AssociationTypes = new Dictionary<string, AssociationType>();
        private Dictionary<string, NetElementType> m_NetElementTypes = new Dictionary<string, NetElementType>();
        private Dictionary<string, GeometryType> m_GeometryTypes = new Dictionary<string, GeometryType>();

        /// <summary>
        /// Every read runs the full linking pass over all five tables first, so a supertype
        /// registered after its subtype still gets linked. The live internal dictionary is
        /// returned, so callers see and can change later additions.
        /// </summary>
        public Dictionary<string, FeatureType> FeatureTypes
        {
            get
            {
                ensureConsistency();
                return m_FeatureTypes;
            }
        }

        public Dictionary<string, DataType> DataTypes
        {
            get
            {
                ensureConsistency();
                return m_DataTypes;
            }
        }
        /// <summary>
        /// Same relinking pass as FeatureTypes; geometry types are linked only to other geometry
        /// types.
        /// </summary>
        public Dictionary<string, GeometryType> GeometryTypes
        {
            get
            {
                ensureConsistency();
                return m_GeometryTypes;
            }
        }

        /// <summary>
        /// CreateFeatureCatalog iterates this property, so the linking pass runs once more at that
        /// point.
        /// </summary>
        public Dictionary<string, NetElementType> NetElementTypes
        {
            get
            {
                ensureConsistency();
                return m_NetElementTypes;
            }
        }

        /// <summary>
        /// Basic constructor
        /// </summary>
        /// <param name="geographicXMLFormatSchemaProcessor">Schema processor where types for FeatureCatalog are to be found</param>
        public Xsd2FeatureCatalog(GeographicXMLFormatSchemaProcessor geographicXMLFormatSchemaProcessor)
        {
            // Stored as given, with no null check; the conversion code calls into it from many
            // places, so it must be non-null before CreateFeatureCatalog runs.
            m_Processor = geographicXMLFormatSchemaProcessor;
        }

        /// <summary>
        /// Adds a feature type to the internal dictionary, so that when creating a Netpoint FeatureType it will explicit all
        /// attributes defined in schema
        /// </summary>
        /// <param name="featureType">Instance of Feature</param>
        public void AddFeatureType(FeatureType featureType)
        {
            // Linking right after insertion only succeeds if the supertype is already in
            // m_FeatureTypes; otherwise SuperType stays null until a later pass from a property
            // getter or CreateFeatureCatalog picks it up.
            m_FeatureTypes[featureType.LongName] = featureType;
            ensureConsistency(featureType);
        }

        /// <summary>
        /// Adds an attribute type to the internal dictionary, which is where ALL types are buffered
        /// </summary>
        /// <param name="attributeType">Attribute Type</param>
        public void AddAttributeType(DataType attributeType)
        {
            // For data types the per-type pass also tries to resolve the list item data type of
            // list types, with the same dependence on what has been registered so far.
            m_DataTypes[attributeType.LongName] = attributeType;
            ensureConsistency(attributeType);
        }

        /// <summary>
        /// Association Types. These are not truly first-class citizen in Quadri or GeoExchange schema standard, so we convert
        /// them to Nf_AssociationAttributeType
        /// </summary>
        /// <param name="associationType">AssociationType</param>
        public void AddAssociationType(AssociationType associationType)
        {
            // populateStructAttribute also writes into this table, under a name made from a struct
            // member, when it meets an association property type inside a struct.
            m_AssociationTypes[associationType.LongName] = associationType;
            ensureConsistency(associationType);
        }

        /// <summary>
        /// Adds a new NetElementType that has been found while iterating schemaset
        /// </summary>
        /// <param name="netElementType">NetElementType</param>
        public void AddNetElementType(NetElementType netElementType)
        {
            // Net-element types are linked only to net-element supertypes found in the same table.
            m_NetElementTypes[netElementType.LongName] = netElementType;
            ensureConsistency(netElementType);
        }

        /// <summary>
        /// Each Get method gives null for a null or empty name and for a name that is not
        /// registered, instead of throwing. The key is XmlQualifiedName.ToString(), which is
        /// "namespace:name", or just the name when the namespace is empty.
        /// </summary>
        public FeatureType GetFeatureType(XmlQualifiedName qName)
        {
            if (qName == null || qName.IsEmpty) return null;
            string key = qName.ToString();
            if (m_FeatureTypes.ContainsKey(key))
                return m_FeatureTypes[key];
            return null;
        }

        public NetElementType GetNetElementType(XmlQualifiedName qName)
        {
            if (qName == null || qName.IsEmpty) return null;
            string key = qName.ToString();
            if (m_NetElementTypes.ContainsKey(key))
                return m_NetElementTypes[key];
            return null;
        }

        public DataType GetDataType(XmlQualifiedName qName)
        {
            if (qName == null || qName.IsEmpty) return null;
            string key = qName.ToString();
            if (m_DataTypes.ContainsKey(key))
                return m_DataTypes[key];
            return null;
        }

        public AssociationType GetAssociationType(XmlQualifiedName qName)
        {
            if (qName == null || qName.IsEmpty) return null;
            string key = qName.ToString();
            if (m_AssociationTypes.ContainsKey(key))
                return m_AssociationTypes[key];
            return null;
        }

        public GeometryType GetGeometryType(XmlQualifiedName qName)
        {
            if (qName == null || qName.IsEmpty) return null;
            string key = qName.ToString();
            if (m_GeometryTypes.ContainsKey(key))
                return m_GeometryTypes[key];
            return null;
        }

        /// <summary>
        /// Keyed by LongName like the other Add methods; linking right away only finds a geometry
        /// supertype that is already registered.
        /// </summary>
        public void AddGeometryType(GeometryType geometryType)
        {
            m_GeometryTypes[geometryType.LongName] = geometryType;
            ensureConsistency(geometryType);
        }

        /// <summary>
        /// Full linking pass: features, data types, net elements, geometry, then associations. Each
        /// per-type method acts only while SuperType is still null, so repeated passes never
        /// overwrite a link once it is found, and a supertype that is still missing is simply
        /// retried on the next pass.
        /// </summary>
        private void ensureConsistency()
        {
            foreach (KeyValuePair<string, FeatureType> kvp in m_FeatureTypes)
            {
                FeatureType ft = kvp.Value;
                ensureConsistency(ft);
            }
            foreach (KeyValuePair<string, DataType> kvp in m_DataTypes)
            {
                DataType dt = kvp.Value;
                ensureConsistency(dt);
            }
            foreach (KeyValuePair<string, NetElementType> kvp in m_NetElementTypes)
            {
                NetElementType met = kvp.Value;
                ensureConsistency(met);
            }
            foreach (KeyValuePair<string, GeometryType> kvp in m_GeometryTypes)
            {
                GeometryType gt = kvp.Value;
                ensureConsistency(gt);
            }
            foreach (KeyValuePair<string, AssociationType> kvp in m_AssociationTypes)
            {
                AssociationType at = kvp.Value;
                ensureConsistency(at);
            }
        }

        /// <summary>
        /// Asks XsdUtils for the base type name of the XSD type and looks it up in the same table
        /// only, so an association type whose base sits in another table keeps a null SuperType.
        /// When no base name comes back, nothing changes.
        /// </summary>
        private void ensureConsistency(AssociationType at)
        {
            if (at.SuperType == null)
            {
                XmlQualifiedName qSuperTypeName = XsdUtils.ExtractSchemaSuperTypeName(at.XsdType);
                if (null != qSuperTypeName)
                {
                    at.SuperType =
                        m_AssociationTypes.ContainsKey(qSuperTypeName.ToString()) ?
                        m_AssociationTypes[qSuperTypeName.ToString()] : null;
                }
            }
        }

        /// <summary>
        /// Same lookup as for associations, within m_GeometryTypes only.
        /// </summary>
        private void ensureConsistency(GeometryType gt)
        {
            if (gt.SuperType == null)
            {
                XmlQualifiedName qSuperTypeName = XsdUtils.ExtractSchemaSuperTypeName(gt.XsdType);
                if (null != qSuperTypeName)
                {
                    gt.SuperType =
                        m_GeometryTypes.ContainsKey(qSuperTypeName.ToString()) ?
                        m_GeometryTypes[qSuperTypeName.ToString()] : null;
                }
            }
        }

        /// <summary>
        /// Same lookup as for associations, within m_NetElementTypes only.
        /// </summary>
        private void ensureConsistency(NetElementType net)
        {
            if (net.SuperType == null)
            {
                XmlQualifiedName qSuperTypeName = XsdUtils.ExtractSchemaSuperTypeName(net.XsdType);
                if (null != qSuperTypeName)
                {
                    net.SuperType =
                        m_NetElementTypes.ContainsKey(qSuperTypeName.ToString()) ?
                        m_NetElementTypes[qSuperTypeName.ToString()] : null;
                }
            }
        }

        /// <summary>
        /// Links the supertype like the other kinds, then does the extra list item resolution
        /// below.
        /// </summary>
        private void ensureConsistency(DataType dt)
        {
            if (dt.SuperType == null)
            {
                XmlQualifiedName qSuperTypeName = XsdUtils.ExtractSchemaSuperTypeName(dt.XsdType);
                if (null != qSuperTypeName)
                {
                    dt.SuperType =
                        m_DataTypes.ContainsKey(qSuperTypeName.ToString()) ?
                        m_DataTypes[qSuperTypeName.ToString()] : null;
                }
            }
            // Only list types that have neither a Quadri item class nor a linked item data type
            // are resolved here. The item type name taken from the XSD is looked up in
            // m_DataTypes; on a miss, ListDataType stays null and createListItemsType falls
            // through to its other branches.
            if (dt.IsList && dt.ListItemsQuadriType == null && dt.ListDataType == null)
            {
                XmlQualifiedName qListItemType = XsdUtils.ExtractListItemTypeName(dt.XsdType);
                if (m_DataTypes.ContainsKey(qListItemType.ToString()))
                {
                    dt.ListDataType = m_DataTypes[qListItemType.ToString()];
                }
            }
        }

        /// <summary>
        /// Links within m_FeatureTypes only. process() relies on this link to convert supertypes
        /// before the subtype sets its supertype.
        /// </summary>
        private void ensureConsistency(FeatureType ft)
        {
            if (ft.SuperType == null)
            {
                XmlQualifiedName qSuperTypeName = XsdUtils.ExtractSchemaSuperTypeName(ft.XsdType);
                if (null != qSuperTypeName)
                {
                    ft.SuperType =
                        m_FeatureTypes.ContainsKey(qSuperTypeName.ToString()) ?
                        m_FeatureTypes[qSuperTypeName.ToString()] : null;
                }
            }
        }

        /// <summary>
        /// shouldn't be necessary, but to make sure
        /// </summary>
        private void clear()
        {
            // Runs at the start of each build. Without it, a second build would find every feature
            // type already in _featureTypesByName and skip it, and IDs would carry on from the
            // first build's set. _attributeTypes and _netElementTypesByName are left in place.
            _uniqueIDs.Clear();
            _featureTypesByName.Clear();
            _attributeTypeGroups.Clear();
        }

        /// <summary>
        /// Convenience overload: the location for the metadata group comes from the given
        /// processor, while conversion itself still uses m_Processor from the constructor.
        /// </summary>
        public Nf_TypeRegistry CreateFeatureCatalog(string standardName, int id, GeographicXMLFormatSchemaProcessor processor)
        {
            return CreateFeatureCatalog(standardName, id, processor.Location);
        }
        /// <summary>
        /// Builds one registry per call: version info, one feature-type group named after the
        /// standard, the converted net-element and feature types, and an optional metadata group
        /// when location is not null.
        /// </summary>
        public Nf_TypeRegistry CreateFeatureCatalog(string standardName, int id, Uri location)
        {
            // An empty feature table only logs a warning to the user logger; the build goes on and
            // gives a registry with the standard's group and perhaps the metadata group.
            if (m_FeatureTypes.Count == 0)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Resources.SchemaSetIsEmpty);
            }
            // Linking runs before any conversion so that process() sees SuperType and ListDataType
            // already set.
            ensureConsistency();
            // Must come before the first nameToPersistentID call below, so that IDs for this build
            // start from an empty set and come out in this build's order.
            clear();
            Nf_TypeRegistry result = new Nf_TypeRegistry();
            Nf_TypeVersion typeVersion = new Nf_TypeVersion();
            typeVersion.setPersistentID(id);
            // Both the version string and the version date are fixed values returned by the static
            // methods below, the same for every catalogue.
            typeVersion.setTypeRegistryVersion(GetTypeRegistryVersion());
            typeVersion.setVersionDate(GetVersionDate());
            result.setTypeVersion(typeVersion);
            result.setName("XSD2FeatureCatalog");
            result.setStandard(standardName);

            // The group ID is requested first, before any type ID, so it is taken from the first
            // free hash of standardName.
            Nf_FeatureTypeGroup group = new Nf_FeatureTypeGroup();
            group.setPersistentID(nameToPersistentID(standardName));
            group.setName(standardName);
            result.addFeatureTypeGroup(group);

            // Net-element types go first. One Quadri net-element type is made per XML element
            // name, and names already converted are skipped.
            foreach (KeyValuePair<string, NetElementType> kvp in NetElementTypes)
            {
                foreach (string netElementType in kvp.Value.XmlElemNames)
                {
                    process(netElementType, kvp.Value, result);
                }
            }

            // One Nf_FeatureType is made per XML element name of each feature type, all placed in
            // the single standard group. Supertypes are converted when first needed, so the order
            // of the dictionary does not matter for linking.
            foreach (KeyValuePair<string, FeatureType> kvp in FeatureTypes)
            {
                foreach (string ft in kvp.Value.XmlElemNames)
                {
                    process(ft, kvp.Value, group, result);
                }
            }

            if (null != location)
            {
                string source = location.ToString();
                Nf_FeatureTypeGroup metadata = new Nf_FeatureTypeGroup();
                string name = "_____metadata_____";
                metadata.setPersistentID(nameToPersistentID(name));
                metadata.setName(name);
                result.addFeatureTypeGroup(metadata);
                string ftName = "_____CatalogueSource: " + source;
                // Long name and short name are the same string, so the attribute groups of this
                // type are named ftName + "AttrTypes" and so on.
                FeatureType metaFeatureType = new FeatureType(ftName, ftName, null);
                process(ftName, metaFeatureType, metadata, result);
            }
            return result;
        }

        /// <summary>
        /// Fixed version date, an integer in year-month-day digit order, written into every
        /// catalogue's type version.
        /// </summary>
        public static int GetVersionDate()
        {
            return 20150119;
        }

        /// <summary>
        /// Fixed registry version string written into every catalogue.
        /// </summary>
        public static string GetTypeRegistryVersion()
        {
            return "1.00";
        }

        /// <summary>
        /// Converts one XML element name of a net-element type. An element name already converted
        /// is skipped, and so is a type without a Quadri net-element class. The class is made
        /// through reflection, so it needs a public parameterless constructor.
        /// </summary>
        private void process(string name, NetElementType netElementType, Nf_TypeRegistry typeRegistry)
        {
            string shortName = netElementType.ShortName;
            if (_netElementTypesByName.ContainsKey(name))
            {
                return;
            }
            Type quadriNetElementType = netElementType.QuadriNetElementType;
            if (null == quadriNetElementType)
            {
                return;
            }
            Nn_NetElementType feType = Activator.CreateInstance(quadriNetElementType) as Nn_NetElementType;
            // The map entry is stored before the ID and the rest of the setup, so a repeat call
            // with the same element name returns early.
            _netElementTypesByName[name] = feType;
            int id = nameToPersistentID(name);
            feType.setPersistentID(id);
            typeRegistry.addNetElementType(feType);
            feType.setName(name);
            feType.setShortName(shortName);
            Nf_Context context0 = new Nf_Context();
            Nf_AttributeTypeGroup atgSpatialAttrs = new Nf_AttributeTypeGroup();
            // The spatial group is named from the short name, e.g. "Link" gives
            // "LinkSpatialAttrTypes"; its ID is taken even when no spatial attribute comes out.
            atgSpatialAttrs.setName(netElementType.ShortName + "SpatialAttrTypes");
            atgSpatialAttrs.setPersistentID(nameToPersistentID(atgSpatialAttrs.getName()));
            // GeometryProperty pairs the property name with a (GeometryType, schema item) pair;
            // only the name and the geometry type are used.
            Nf_SpatialAttributeType newSpatialAttribute = createSpatialAttributeType(netElementType.GeometryProperty.Key,
                                                                          netElementType.GeometryProperty.Value.Key, atgSpatialAttrs);
            // The group is added to the registry, and the spatial type set, only when a spatial
            // attribute was actually made.
            if (null != newSpatialAttribute)
            {
                typeRegistry.addAttributeTypeGroup(atgSpatialAttrs);
                feType.setSpatialAttributeType(newSpatialAttribute);
            }
        }

        /// <summary>
        /// Converts one XML element name of a feature type into an Nf_FeatureType in the given
        /// group. Its supertype is converted first when needed, then its plain, association and
        /// spatial attributes go into groups of their own.
        /// </summary>
        private void process(string name, FeatureType ft, Nf_FeatureTypeGroup group, Nf_TypeRegistry registry)
        {
            string shortName = ft.ShortName;
            // Makes each element name convert at most once per build; this also ends recursion
            // when supertype or attribute conversion comes back to this element name.
            if (_featureTypesByName.ContainsKey(name))
            {
                return;
            }

            Nf_FeatureType featureType = new Nf_FeatureType();
            // Registering before the supertype and attribute work means a struct member or
            // association that points back to this element name finds this entry instead of
            // converting it again.
            _featureTypesByName[name] = featureType;
            featureType.setPersistentID(nameToPersistentID(name));
            // The connection ID is hashed from "conn:" + name, so it does not compete with the
            // type's own ID for the same input string.
            Nf_FeatureTypeConnection connection = new Nf_FeatureTypeConnection(true, nameToPersistentID("conn:" + name));
            group.addFeatureType(featureType, connection);

            registry.addFeatureType(featureType);
            featureType.setName(name);
            featureType.setShortName(shortName);
            featureType.setAbstract(ft.IsAbstract);
            // setSuperType is called once for each XML element name of the supertype, after making
            // sure that name has been converted.
            FeatureType super = ft.SuperType;
            if (null != super)
            {
                foreach (string xmlElemName in super.XmlElemNames)
                {
                    if (!_featureTypesByName.ContainsKey(xmlElemName))
                    {
                        // SuperType was taken from m_FeatureTypes by ensureConsistency, so this
                        // lookup by LongName finds the table's current entry for it.
                        FeatureType superSchemaDef = m_FeatureTypes[super.LongName];
                        // Converts all element names of the supertype, not just the missing one;
                        // names already converted return at once.
                        foreach (string xmlElemSuperName in super.XmlElemNames)
                        {
                            process(xmlElemSuperName, superSchemaDef, group, registry);
                        }
                    }
                    Nf_FeatureType quadriSuper = _featureTypesByName[xmlElemName];
                    featureType.setSuperType(quadriSuper);
                }
            }

            // Three groups per element name are named from the short name, e.g. "Road" gives
            // "RoadAttrTypes", "RoadSpatialAttrTypes" and "RoadLocationalAttrTypes". Two element
            // names with the same short name give groups with the same name, but
            // nameToPersistentID still hands out different IDs.
            Nf_AttributeTypeGroup group0 = new Nf_AttributeTypeGroup();
            group0.setName(ft.ShortName + "AttrTypes");
            group0.setPersistentID(nameToPersistentID(group0.getName()));
            registry.addAttributeTypeGroup(group0);
            // Plain attributes and association attributes share group0; attributes are done first,
            // so they take their IDs before the association IDs.
            processAttributes(ft, featureType, registry, group0, group);
            processAssociations(ft, featureType, group0, registry);

            Nf_AttributeTypeGroup group1 = new Nf_AttributeTypeGroup();
            group1.setName(ft.ShortName + "SpatialAttrTypes");
            group1.setPersistentID(nameToPersistentID(group1.getName()));
            registry.addAttributeTypeGroup(group1);
            processSpatialAttributes(ft, featureType, group1, registry);

            // The locational group also takes an ID from _uniqueIDs. Since IDs depend on the order
            // in which names are requested, changing this order shifts the IDs of every later name
            // that would collide.
            Nf_AttributeTypeGroup group2 = new Nf_AttributeTypeGroup();
            group2.setName(ft.ShortName + "LocationalAttrTypes");
            group2.setPersistentID(nameToPersistentID(group2.getName()));
            processLocationalAttributes(ft, featureType, group2, registry);
        }

        /// <summary>
        /// Linking pass that runs data, geometry, net-element and feature types, in that order, and
        /// does not touch association types.
        /// </summary>
        internal void EnsureConsistency()
        {
            foreach (KeyValuePair<string, DataType> kvp in m_DataTypes)
            {
                ensureConsistency(kvp.Value);
            }
            foreach (KeyValuePair<string, GeometryType> kvp in m_GeometryTypes)
            {
                ensureConsistency(kvp.Value);
            }
            foreach (KeyValuePair<string, NetElementType> kvp in m_NetElementTypes)
            {
                ensureConsistency(kvp.Value);
            }
            foreach (KeyValuePair<string, FeatureType> kvp in m_FeatureTypes)
            {
                ensureConsistency(kvp.Value);
            }
        }

        /// <summary>
        /// Each entry of AttributeProperties pairs an attribute name with a (DataType, schema item)
        /// pair; the schema item supplies the cardinality. An attribute that cannot be built is
        /// logged and skipped, so one bad attribute does not stop the others. Each attribute gets
        /// its own fresh context.
        /// </summary>
        private void processAttributes(FeatureType ft, Nf_FeatureType featureType, Nf_TypeRegistry registry, Nf_AttributeTypeGroup group, Nf_FeatureTypeGroup featGroup)
        {
            if (ft.AttributeProperties.Count == 0)
            {
                return;
            }
            for (int i = 0; i < ft.AttributeProperties.Count; ++i)
            {
                string name = ft.AttributeProperties[i].Key;
                DataType dataType = ft.AttributeProperties[i].Value.Key;
                Nf_Context context = new Nf_Context();
                XsdUtils.Cardinality cardinality = new XsdUtils.Cardinality(ft.AttributeProperties[i].Value.Value);
                Nf_AttributeType attr = createAttributeType(name, dataType, registry, featureType, group, featGroup, context, cardinality);
                if (null == attr)
                {
                    log.ErrorFormat(Resources.FailedToParseAttributeTypeOfFeatureType, name, featureType.getShortName());
                    continue;
                }
                featureType.addAttributeType(attr, context);
            }
        }

        /// <summary>
        /// Every geometry property becomes a spatial attribute in the spatial group. Properties for
        /// which no spatial attribute is made are skipped without a log entry.
        /// </summary>
        private void processSpatialAttributes(FeatureType ft, Nf_FeatureType featureType, Nf_AttributeTypeGroup group, Nf_TypeRegistry registry)
        {
            if (ft.GeometryProperties.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, KeyValuePair<GeometryType, XmlSchemaAnnotated>> kvp in ft.GeometryProperties)
            {
                Nf_Context context = new Nf_Context();
                GeometryType geomType = kvp.Value.Key;
                Nf_SpatialAttributeType spatialAttrType = createSpatialAttributeType(kvp.Key, geomType, group);
                if (null == spatialAttrType)
                    continue;
                featureType.addAttributeType(spatialAttrType, context);
            }
        }

        private void processLocationalAttributes(FeatureType ft, Nf_FeatureType featureTYpe, Nf_AttributeTypeGroup group, Nf_TypeRegistry registry)
        {
        }

        /// <summary>
        /// Each association property becomes one attribute for every XML element name of its target
        /// feature type, all with the same attribute name. For example, a target with element names
        /// A and B gives two attributes; the second one's ID comes from "name$1", because "name$0"
        /// is already taken.
        /// </summary>
        private void processAssociations(FeatureType ft, Nf_FeatureType featureType, Nf_AttributeTypeGroup group, Nf_TypeRegistry registry)
        {
            if (ft.AssociationProperties.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, KeyValuePair<AssociationType, XmlSchemaAnnotated>> kvp in ft.AssociationProperties)
            {
                string name = kvp.Key;
                AssociationType associationType = kvp.Value.Key;
                XsdUtils.Cardinality cardinality = new XsdUtils.Cardinality(kvp.Value.Value);

                // With no target feature type there is nothing to point the role at, so it is
                // logged and skipped.
                if (associationType.TargetFeatureType == null)
                {
                    log.ErrorFormat(Resources.AssociationAttributeOfFeatureDoesNotDefineTargetFeatureType,
                        name, featureType.getShortName());
                    continue;
                }
                foreach (string targetFeature in associationType.TargetFeatureType.XmlElemNames)
                {
                    Nf_Context context = new Nf_Context();
                    Nf_AttributeType attrType = createAssociationAttributeType(group, name, cardinality, targetFeature);
                    if (attrType == null)
                    {
                        attrType = createAssociationAttributeType(group, name, cardinality, targetFeature);
                    }
                    if (null != attrType)
                    {
                        featureType.addAttributeType(attrType, context);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an association role pointing at the converted feature type of targetFeature. A
        /// list cardinality wraps the role in an Nf_ListAttributeType, with the role named name +
        /// "ListItem"; otherwise the role itself is the attribute. Null is returned when the target
        /// has not been converted yet, so callers convert the target first where they can.
        /// </summary>
        private Nf_AttributeType createAssociationAttributeType(Nf_AttributeTypeGroup group, string name, XsdUtils.Cardinality cardinality, string targetFeature)
        {
            Nf_AttributeType attrType = null;
            Nf_AssociationRoleType associationRoleType = null;
            if (cardinality != null && cardinality.IsList)
            {
                Nf_ListAttributeType listAttrType = new Nf_ListAttributeType();
                attrType = listAttrType;
                associationRoleType = new Nf_AssociationRoleType();
                listAttrType.setAttributeType(associationRoleType);
                group.addAttributeType(associationRoleType);
                associationRoleType.setName(name + "ListItem");
                associationRoleType.setPersistentID(nameToPersistentID(name + "ListItem"));
            }
            else
            {
                associationRoleType = new Nf_AssociationRoleType();
                attrType = associationRoleType;
            }
            attrType.setName(name);
            attrType.setPersistentID(nameToPersistentID(name));
            // The fast path looks up the element name key; the fallback compares targetFeature
            // against the name set on each converted type.
            Nf_FeatureType quadriTargetType = _featureTypesByName.ContainsKey(targetFeature) ? _featureTypesByName[targetFeature] : null;
            if (null == quadriTargetType)
            {
                foreach (Nf_FeatureType ft in _featureTypesByName.Values)
                {
                    if (ft.getName() == targetFeature)
                    {
                        quadriTargetType = ft;
                        break;
                    }
                }
                if (null == quadriTargetType)
                {
                    return null;
                }
            }
            associationRoleType.setFeatureType(quadriTargetType);
            group.addAttributeType(attrType);
            return attrType;
        }

        /// <param name="listAttrType">Holder for list items. The output value of this method is retuned via ref parameter</param>
        private Nf_SingleAttributeType createListItemsType(string name, DataType dataType, ref Nf_ListAttributeType listAttrType, Nf_TypeRegistry typeRegistry,
            Nf_FeatureType featureType, Nf_FeatureTypeGroup featGroup, Nf_AttributeTypeGroup group,
                                                                Nf_Context context)
        {
            // The item name prefers the qualified name of the XSD type over LongName when an XSD
            // type is present.
            string dataTypeName = dataType.LongName;
            XmlSchemaType xsdDataType = dataType.XsdType;

            if (xsdDataType != null)
                dataTypeName = xsdDataType.QualifiedName.ToString();

            Nf_SingleAttributeType singleAttribute = null;

            // Three sources are tried in order: an explicit Quadri item class, an item data type
            // already converted in _attributeTypes, or else a class mapped from the type name or a
            // new struct.
            if (dataType.ListItemsQuadriType != null)
            {
                singleAttribute = Activator.CreateInstance(dataType.ListItemsQuadriType) as Nf_SingleAttributeType;

                // For example, the data type name "urn:x:Codes" gives the item name
                // "urn:x:CodesListItem". This branch writes to listAttrType without creating it,
                // so the caller must pass a non-null holder here.
                string n = dataTypeName + "ListItem";
                singleAttribute.setName(n);
                singleAttribute.setPersistentID(nameToPersistentID(n));
                group.addAttributeType(singleAttribute);
                listAttrType.setPersistentID(nameToPersistentID(dataTypeName + "ListItem"));
            }
            else if (dataType.ListDataType != null)
            {
                // Only reuses an attribute already in _attributeTypes, keyed by the item type's
                // qualified name; it never builds one, so an item type not yet converted is logged
                // and null is returned.
                string listDataType = dataType.ListDataType.XsdType.QualifiedName.ToString();
                if (_attributeTypes.ContainsKey(listDataType))
                {
                    singleAttribute = _attributeTypes[listDataType] as Nf_SingleAttributeType;
                }
                else
                {
                    log.ErrorFormat(Resources.DataTypeOfListAttributeWasInferredButNotFound, dataTypeName);
                }
            }
            else
            {
                // An explicit Quadri class on the data type wins over the processor's mapping of
                // the type name.
                Type quadriAttrType = dataType.QuadriAttributeType ?? m_Processor.ToQuadriAttributeType(dataTypeName);
                if (null != quadriAttrType)
                {
                    singleAttribute = Activator.CreateInstance(quadriAttrType) as Nf_SingleAttributeType;

                    string n = name + "ListItem";
                    singleAttribute.setName(n);
                    singleAttribute.setPersistentID(nameToPersistentID(n));
                    group.addAttributeType(singleAttribute);

                    // This is the only branch that creates the holder; the ref parameter hands it
                    // back to the caller. Its ID here comes from name, while the first branch uses
                    // dataTypeName + "ListItem".
                    if (listAttrType == null)
                        listAttrType = new Nf_ListAttributeType();
                    listAttrType.setPersistentID(nameToPersistentID(name));
                }
                else if (xsdDataType is XmlSchemaComplexType)
                {
                    Nf_StructAttributeType structAttrType = new Nf_StructAttributeType();
                    singleAttribute = structAttrType;
                    string n = name + "ListItem";
                    singleAttribute.setName(n);
                    singleAttribute.setPersistentID(nameToPersistentID(n));
                    group.addAttributeType(structAttrType);
                    populateStructAttribute(dataType, typeRegistry, featureType, group, featGroup, name, structAttrType, context);
                }
                else
                {
                    log.ErrorFormat(Resources.DataTypeOfListAttributeCouldntBeInferred, dataTypeName);
                }
            }
            // Null means no item type could be found; the two failing branches have already logged
            // why.
            return singleAttribute;
        }

        /// <summary>
        /// Fills a struct attribute from the members of dataType's XSD type, groups included. Each
        /// member becomes an association, a spatial attribute hoisted to the feature's root, a
        /// nested data type (recursive, through the _attributeTypes cache with a cycle guard), a
        /// feature reference, or a mapped primitive. Members of supertypes are added last by the
        /// recursion at the end, and names already in the struct are skipped, so a subtype's own
        /// member wins over an inherited one with the same name.
        /// </summary>
        private void populateStructAttribute(DataType dataType, Nf_TypeRegistry registry,
            Nf_FeatureType featureType, Nf_AttributeTypeGroup group, Nf_FeatureTypeGroup featGroup,
            String name, Nf_StructAttributeType structAttrType, Nf_Context context)
        {
            if (dataType == null)
                return;

            List<XmlSchemaAnnotated> members = XsdUtils.ExtractSchemaTypeMembers(dataType.XsdType);
            // The cardinality begins from the type itself and is updated through ref by
            // ExplodeGroup and ExtractMemberData as members are walked.
            XsdUtils.Cardinality cardinality = new XsdUtils.Cardinality(dataType.XsdType);
            foreach (XmlSchemaAnnotated annotated in members)
            {
                var annotations = XsdUtils.ExplodeGroup(ref cardinality, annotated);
                foreach (XmlSchemaAnnotated anno in annotations)
                {
                    var member = anno;
                    string memberName = null;
                    XmlQualifiedName memberQName = null;
                    XmlQualifiedName memberTypeName = null;
                    XmlSchemaType memberType = null;
                    string defaultValue = null;
                    bool optional = false;
                    // Resolves element refs (replacing member with the referenced element) and
                    // fills in the name, type name, inline or looked-up type, default value and
                    // optional flag.
                    ExtractMemberData(ref cardinality, ref member, out memberName, out memberQName, out memberTypeName, out memberType, out defaultValue, out optional);

                    string attrName = memberName;
                    // An anonymous inline type has XmlQualifiedName.Empty as its type name, whose
                    // ToString() is an empty string; the check below relies on this.
                    string attrTypeName = memberTypeName.ToString();
                    if (null == memberType)
                    {
                        memberType = m_Processor.FindType(memberTypeName);
                    }
                    Nf_AttributeType attr = null;
                    // An anonymous complex member gets a name made from the member name plus
                    // "Type" in the member's namespace, e.g. member "address" in "urn:x" gives
                    // "urn:x:addressType".
                    if (null != memberType && string.IsNullOrEmpty(attrTypeName) && memberType is XmlSchemaComplexType)
                    {
                        memberTypeName = new XmlQualifiedName(memberQName.Name + "Type", memberQName.Namespace);
                        attrTypeName = memberTypeName.ToString();
                        // An association property type is parsed and stored under the made-up
                        // name. The first of its member elements whose type is a feature type
                        // becomes the target: that feature is converted if needed, and the
                        // association attribute is built to it. The found flag stops both loops at
                        // the first target.
                        if (m_Processor.isAssociationPropertyType(memberType))
                        {
                            AssociationType associationType = m_Processor.parseAssociationType(memberType, null);
                            m_AssociationTypes[attrTypeName] = associationType; //save this instance for further reference
                            XsdUtils.Cardinality associationCardinality = null;
                            foreach (XmlSchemaAnnotated xmlAnnotation in XsdUtils.ExtractSchemaTypeMembers(memberType))
                            {
                                bool found = false;
                                foreach (XmlSchemaAnnotated xmlSchemaAnnotated in XsdUtils.ExplodeGroup(ref associationCardinality, xmlAnnotation))
                                {
                                    XmlSchemaElement targetFeatureElement = m_Processor.ResolveRef(xmlSchemaAnnotated as XmlSchemaElement);
                                    string targetName = m_Processor.ToShortName(targetFeatureElement.QualifiedName);
                                    XmlSchemaType targetFeatureType = targetFeatureElement.ElementSchemaType;
                                    if (m_Processor.isFeatureType(targetFeatureType))
                                    {
                                        string typeName = targetFeatureType.QualifiedName.ToString();
                                        if (!_featureTypesByName.ContainsKey(targetName))
                                        {
                                            if (!m_FeatureTypes.ContainsKey(typeName))
                                            {
                                                // The lookup right after expects parsing to have put
                                                // the type into m_FeatureTypes under typeName.
                                                m_Processor.parseFeatureType(targetFeatureType, null);
                                            }
                                            FeatureType foundFeatureType = m_FeatureTypes[typeName];
                                            process(targetName, foundFeatureType, featGroup, registry);
                                        }
                                        //we're dealing with a complex attribute of a feature type, we'll explode it as it were a Quadri Association
                                        attr = createAssociationAttributeType(group, attrName, cardinality,
                                            targetName);
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Any other anonymous complex type is registered as a new DataType
                            // under the made-up name, so the known data type branch below converts
                            // it as a nested struct.
                            DataType newDataType = new DataType(attrTypeName, m_Processor.ToShortName(memberTypeName), defaultValue, memberType);
                            newDataType.IsList = cardinality.IsList;
                            m_DataTypes[attrTypeName] = newDataType;
                        }
                    }
                    // Still unclassified members are tried in order: geometry, known data type,
                    // known association type, a feature whose short name equals the member name,
                    // then a mapped class or an ad hoc complex type.
                    if (null == attr && memberTypeName != null && !memberTypeName.IsEmpty)
                    {
                        // Struct attributes cannot hold spatial attributes, so the geometry is
                        // added straight to the feature with a warning description, and attr stays
                        // null so the struct gets nothing. A geometry type known by type name uses
                        // the member name; otherwise the struct's own name is used.
                        if (m_GeometryTypes.ContainsKey(attrTypeName) || m_Processor.isGeometryPropertyType(memberTypeName))
                        {
                            log.Info("Detected geometry inside a struct attribute");
                            string geomName = m_GeometryTypes.ContainsKey(attrTypeName) ? attrName : name;
                            GeometryType gt = m_GeometryTypes.ContainsKey(attrTypeName) ? m_GeometryTypes[attrTypeName] : m_Processor.parseGeometryType(memberType, null);
                            Nf_SpatialAttributeType spatialAttr = createSpatialAttributeType(geomName, gt, group);
                            if (null != spatialAttr)
                            {
                                spatialAttr.setDescription(string.Format("WARNING! this Spatial Attribute is supposed to exist inside the {0} StructAttribute, but as composing a StructAttribute with SpatialAttributes is not possible it is located at Feature's root level", name));
                                spatialAttr.setMandatory(!optional);
                                featureType.addAttributeType(spatialAttr, new Nf_Context());
                            }
                        }
                        else if (m_DataTypes.ContainsKey(attrTypeName))
                        {
                            // this requires recursion
                            DataType recursiveDataType = m_DataTypes[attrTypeName];
                            // _attributeTypes caches converted types by type name. A cached
                            // attribute is cloned below under this member's name, so each struct
                            // gets its own copy. A key that is present with a null value means
                            // that type is still being converted further up the stack: a cycle,
                            // which is logged and skipped.
                            attr = _attributeTypes.ContainsKey(attrTypeName) ? _attributeTypes[attrTypeName] : null;
                            if (null == attr)
                            {
                                if (!_attributeTypes.ContainsKey(attrTypeName))
                                {
                                    // The null placeholder marks the type as in progress before
                                    // the recursive call, so a member that leads back to this type
                                    // reaches the cycle warning instead of recursing without end.
                                    _attributeTypes[attrTypeName] = attr = null; // avoid cycles
                                    attr = createAttributeType(attrName, recursiveDataType, registry, featureType, group, featGroup, context, cardinality);
                                    _attributeTypes[attrTypeName] = attr;

                                    if (null != attr)
                                    {
                                        // After the type is built, all its transitive subtypes
                                        // (except the struct's own data type) are added to this
                                        // struct as extra attributes, one per XML element name.
                                        // Each subtype is converted once through the same
                                        // placeholder guard, and these skip the name and mandatory
                                        // handling at the end of the loop.
                                        HashSet<DataType> subtypes = computeSubstitutableDataTypes(recursiveDataType);
                                        List<string> uniqueNames = new List<string>();
                                        foreach (DataType subDataType in subtypes)
                                        {
                                            if (subDataType != dataType)
                                            {
                                                foreach (string className in subDataType.XmlElemNames)
                                                {
                                                    if (!uniqueNames.Contains(className)) //avoid (endless?) cycles
                                                    {
                                                        uniqueNames.Add(className);
                                                        if (!_attributeTypes.ContainsKey(subDataType.LongName))
                                                        {
                                                            _attributeTypes[subDataType.LongName] = null;
                                                            Nf_AttributeType sAttr = createAttributeType(className, subDataType, registry, featureType, group, featGroup, context, null);
                                                            if (sAttr != null)
                                                            {
                                                                _attributeTypes[subDataType.LongName] = sAttr;
                                                                structAttrType.addAttributeType(sAttr);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    log.WarnFormat(Resources.CycleDetectedAttributeSubattributeOf, attrName, name);
                                }
                            }
                            else
                            {
                                // Clones the cached attribute under attrName, with a new ID, into
                                // the same group.
                                attr = cloneAttr(attrName, attr, group, context, 0);
                            }
                        }
                        else
                        {
                            // For a known association type, the target is matched by short name
                            // among the feature types already converted, and the first match wins;
                            // with no match attr stays null and nothing is added.
                            if (m_AssociationTypes.ContainsKey(attrTypeName))
                            {
                                AssociationType assoc = m_AssociationTypes[attrTypeName];
                                foreach (Nf_FeatureType value in _featureTypesByName.Values)
                                {
                                    if (value.getShortName() == assoc.TargetFeatureType.ShortName)
                                    {
                                        attr = createAssociationAttributeType(group, attrName, cardinality, value.getName());
                                        break;
                                    }
                                }
                            }
                            else if (null != m_Processor.FindFeatureTypeDefinitionByShortName(attrName))
                            {
                                // The feature is converted first only when its type name is in
                                // m_FeatureTypes; the association is then built with the member
                                // name as the target element name.
                                if (m_FeatureTypes.ContainsKey(attrTypeName))
                                {
                                    FeatureType foundFeatureType = m_Processor.FindFeatureTypeDefinitionByShortName(attrName);
                                    process(attrName, foundFeatureType, featGroup, registry);
                                }
                                attr = createAssociationAttributeType(group, attrName, cardinality, attrName);
                            }
                            else
                            {
                                // The last fallback maps the type name to a Quadri class. With no
                                // mapping, only a complex type is kept, as an ad hoc data type; a
                                // simple type with no mapping is dropped.
                                Type quadriAttributeType = m_Processor.ToQuadriAttributeType(attrTypeName);
                                if (null == quadriAttributeType)
                                {
                                    if( (memberType as XmlSchemaComplexType) != null)
                                    {
                                        DataType depthDataType = new DataType(attrTypeName, attrTypeName, defaultValue, memberType);
                                        attr = createAttributeType(attrName, depthDataType, registry, featureType, group, featGroup, context, null);
                                    }
                                }
                                else
                                {
                                    DataType depthDataType = new DataType(attrTypeName, attrTypeName, defaultValue,memberType);
                                    depthDataType.QuadriAttributeType = quadriAttributeType;
                                    attr = createAttributeType(attrName, depthDataType, registry, featureType, group, featGroup, context, null);
                                }
                            }
                        }
                    }
                    // Mandatory is the inverse of the member's optional flag. The name check keeps
                    // the first member with a given name, which matters because supertype members
                    // come later.
                    if (null != attr && !structHasAttributeWithName(structAttrType, attr.getName()))
                    {
                        attr.setMandatory(!optional);
                        structAttrType.addAttributeType(attr);
                    }
                }
            }
            // Walks up the supertype chain into the same struct, under the same name, until a data
            // type has no SuperType.
            if (dataType.SuperType != null)
            {
                populateStructAttribute(dataType.SuperType, registry, featureType, group, featGroup, name, structAttrType, context);
            }
        }

        /// <summary>
        /// For elements, refs are resolved to the referenced element, and the member counts as
        /// optional when it is nillable or its minOccurs is written as "0"; an unset minOccurs
        /// leaves MinOccursString null, so it is not optional. For attributes, only an explicit
        /// use="optional" counts, since an attribute with no use setting has Use None.
        /// </summary>
        private void ExtractMemberData(ref XsdUtils.Cardinality cardinality, ref XmlSchemaAnnotated member,
            out string memberName, out XmlQualifiedName memberQName,
            out XmlQualifiedName memberTypeName, out XmlSchemaType memberType, out String defaultValue,
            out bool optional)
        {
            memberName = null; memberQName = null; memberTypeName = null; memberType = null; defaultValue = null; optional = false;
            if (member is XmlSchemaElement)
            {
                XmlSchemaElement element = m_Processor.ResolveRef(member as XmlSchemaElement);
                optional = element.IsNillable || element.MinOccursString == "0";
                // Replacing member through ref lets the caller go on with the resolved element
                // instead of the ref.
                member = element;
                memberName = m_Processor.ToShortName(element.QualifiedName);
                memberQName = element.QualifiedName;
                memberTypeName = element.SchemaTypeName;
                memberType = element.SchemaType;
                defaultValue = element.DefaultValue;
                // Only element members reset the cardinality; attribute members leave it as it
                // was.
                cardinality = new XsdUtils.Cardinality(element);
            }
            else if (member is XmlSchemaAttribute)
            {
                XmlSchemaAttribute attr = member as XmlSchemaAttribute;
                optional = attr.Use == XmlSchemaUse.Optional;
                memberName = m_Processor.ToShortName(attr.QualifiedName);
                memberQName = attr.QualifiedName;
                memberTypeName = attr.SchemaTypeName;
                memberType = attr.SchemaType;
                defaultValue = attr.DefaultValue;

            }
            // When there is no inline type but a type name exists, the processor looks the type up
            // by name.
            if (null == memberType && null != memberTypeName)
            {
                memberType = m_Processor.FindType(memberTypeName);
            }
        }

        /// <summary>
        /// Linear scan by name over the struct's current members; indexes are uint because
        /// numAttributeTypes and getAttributeType use them.
        /// </summary>
        private bool structHasAttributeWithName(Nf_StructAttributeType structAttrType, string attrName)
        {
            for (uint i = 0; i < structAttrType.numAttributeTypes(); i++)
            {
                string innerAttrName = structAttrType.getAttributeType(i).getName();
                if (attrName == innerAttrName) return true;
            }
            return false;
        }

        /// <summary>
        /// Deep-copies an attribute by building a new instance of the same runtime type through
        /// reflection, so each type needs a parameterless constructor. The copy is added to the
        /// group and gets a new ID from its name. At MaxRecursionDepth null is returned: struct
        /// members that come back null are dropped, while a list whose item comes back null makes
        /// the whole list clone null. With a depth of 10, levels 0 to 9 are copied.
        /// </summary>
        private Nf_AttributeType cloneAttr(string name, Nf_AttributeType attr, Nf_AttributeTypeGroup group, Nf_Context context, int recursionLevel)
        {
            if (recursionLevel >= MaxRecursionDepth)
            {
                return null;
            }
            var newAttr = Activator.CreateInstance(attr.GetType()) as Nf_AttributeType;
            group.addAttributeType(newAttr);
            newAttr.setName(name);
            newAttr.setPersistentID(nameToPersistentID(name));
            newAttr.setShortName(name);
            newAttr.setCaption(attr.getCaption());
            // Constraints are copied in index order, each one through cloneConstraint with the
            // same context.
            long constraints = attr.numConstraints();
            for (uint i = 0; i < constraints; ++i)
            {
                newAttr.addConstraint(cloneConstraint(newAttr, attr.getConstraint(i), context));
            }
            newAttr.setDerived(attr.isDerived());
            newAttr.setDescription(attr.getDescription());
            newAttr.setMandatory(attr.isMandatory());
            newAttr.setNo(attr.getNo());
            newAttr.setReadOnly(attr.isReadOnly());
            if (newAttr is Nf_StructAttributeType)
            {
                Nf_StructAttributeType me = newAttr as Nf_StructAttributeType;
                Nf_StructAttributeType other = attr as Nf_StructAttributeType;
                for (uint i = 0; i < other.numAttributeTypes(); ++i)
                {
                    Nf_AttributeType attrType = other.getAttributeType(i);
                    Nf_AttributeType newInnerAttr = cloneAttr(attrType.getName(), attrType, group, context, recursionLevel + 1);
                    if (newInnerAttr != null)
                    {
                        me.addAttributeType(newInnerAttr);
                    }
                }
            }
            else if (newAttr is Nf_ListAttributeType)
            {
                Nf_ListAttributeType me = newAttr as Nf_ListAttributeType;
                Nf_SingleAttributeType innerAttr = (attr as Nf_ListAttributeType).getAttributeType();
                Nf_SingleAttributeType newInnerAttr = cloneAttr(innerAttr.getName(), innerAttr, group, context, recursionLevel + 1) as Nf_SingleAttributeType;
                if (newInnerAttr == null)
                {
                    return null;
                }
                me.setAttributeType(newInnerAttr);
            }
            return newAttr;
        }

        /// <summary>
        /// Copies a constraint's dates and number into a new instance of the same type; its ID is
        /// hashed from a fixed string, so each call gets the next free variant. For enum
        /// constraints, a copy built in the switch is also attached to attrType and to the context
        /// and marks attrType as enum-on, while the caller adds the returned instance.
        /// </summary>
        private Nf_Constraint cloneConstraint(Nf_AttributeType attrType, Nf_Constraint constraint, Nf_Context context)
        {
            Nf_Constraint newConstraint = Activator.CreateInstance(constraint.GetType()) as Nf_Constraint;
            newConstraint.setEndDate(constraint.getEndDate());
            newConstraint.setNo(constraint.getNo());
            newConstraint.setStartDate(constraint.getStartDate());
            newConstraint.setPersistentID(nameToPersistentID("aClonedConstraint"));
            Nf_EnumPrimitive enumPrimitive = null;
            // The match is on the simple class name, so any enum class not listed goes to the
            // default, which logs and leaves enumPrimitive null.
            switch (constraint.GetType().Name)
            {
                case "Nf_EnumIntegerAttribute":
                    Nf_EnumIntegerAttribute ei = constraint as Nf_EnumIntegerAttribute;
                    Nf_EnumIntegerAttribute ni = new Nf_EnumIntegerAttribute();
                    enumPrimitive = ni;
                    ni.setValue(ei.getValue());
                    break;
                case "Nf_EnumRealAttribute":
                    Nf_EnumRealAttribute er = constraint as Nf_EnumRealAttribute;
                    Nf_EnumRealAttribute nr = new Nf_EnumRealAttribute();
                    enumPrimitive = nr;
                    nr.setValue(er.getValue());
                    break;
                case "Nf_EnumStringAttribute":
                    Nf_EnumStringAttribute es = constraint as Nf_EnumStringAttribute;
                    Nf_EnumStringAttribute ns = new Nf_EnumStringAttribute();
                    enumPrimitive = ns;
                    ns.setValue(es.getValue());
                    break;
                case "Nf_EnumWStringAttribute":
                    Nf_EnumWStringAttribute ews = constraint as Nf_EnumWStringAttribute;
                    Nf_EnumWStringAttribute nws = new Nf_EnumWStringAttribute();
                    enumPrimitive = nws;
                    nws.setValue(ews.getValue());
                    break;
                case "Nf_EnumCharAttribute":
                    Nf_EnumCharAttribute ec = constraint as Nf_EnumCharAttribute;
                    Nf_EnumCharAttribute nc = new Nf_EnumCharAttribute();
                    enumPrimitive = nc;
                    nc.setValue(ec.getValue());
                    break;
                case "Nf_EnumDateAttribute":
                    Nf_EnumDateAttribute ed = constraint as Nf_EnumDateAttribute;
                    Nf_EnumDateAttribute nd = new Nf_EnumDateAttribute();
                    enumPrimitive = nd;
                    nd.setValue(ed.getValue());
                    break;
                case "Nf_EnumShortDateAttribute":
                    Nf_EnumShortDateAttribute esd = constraint as Nf_EnumShortDateAttribute;
                    Nf_EnumShortDateAttribute nsd = new Nf_EnumShortDateAttribute();
                    enumPrimitive = nsd;
                    nsd.setValue(esd.getValue());
                    break;
                case "Nf_EnumTimeAttribute":
                    Nf_EnumTimeAttribute et = constraint as Nf_EnumTimeAttribute;
                    Nf_EnumTimeAttribute nt = new Nf_EnumTimeAttribute();
                    enumPrimitive = nt;
                    nt.setValue(et.getValue());
                    break;
                default:
                    log.ErrorFormat(Resources.UnknownOrUnsupportedEnumType, constraint.GetType().Name);
                    break;
            }
            if (constraint is Nf_EnumPrimitive)
            {
                Nf_EnumPrimitive ec = constraint as Nf_EnumPrimitive;
                (attrType as Nf_PrimitiveAttributeType).setEnumOn(true);
                enumPrimitive.setShortValue(ec.getShortValue());
                enumPrimitive.setShortValueUsable(ec.isShortValueUsable());
                attrType.addConstraint(enumPrimitive);
                context.addConstraint(enumPrimitive);
                context.setNo(1);
                context.addConstraint(enumPrimitive);
            }
            return newConstraint;
        }

        /// <summary>
        /// Depth-first closure over SubTypes, not including dt itself; for example A with sub B and
        /// B with sub C gives {B, C}. The HashSet drops a type that is reached along two paths.
        /// </summary>
        private HashSet<DataType> computeSubstitutableDataTypes(DataType dt)
        {
            HashSet<DataType> allSubtypesOfDt = new HashSet<DataType>();
            foreach (DataType subType in dt.SubTypes)
            {
                allSubtypesOfDt.Add(subType);
                foreach (DataType nestedType in computeSubstitutableDataTypes(subType))
                {
                    allSubtypesOfDt.Add(nestedType);
                }
            }
            return allSubtypesOfDt;
        }

        /// <summary>
        /// Method for generation of (hopefully) unique PersistentIDs
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private int nameToPersistentID(string name)
        {
            // Hashes "name$n" for n = 0, 1, 2 and so on until the hash is positive and unused in
            // this build. For example, asking for "Road" twice gives the hash of "Road$0" and
            // then, since that one is taken, the hash of "Road$1". IDs therefore depend on the
            // order in which names are requested, and on string.GetHashCode of the running
            // runtime.
            int id;
            int n = 0;
            do
            {
                id = string.Format("{0}${1}", name, n++).GetHashCode();
            }
            while (id < 1 || _uniqueIDs.Contains(id));
            _uniqueIDs.Add(id);
            return id;
        }

        /// <summary>
        /// Depth limit for cloneAttr; no other shown method reads it.
        /// </summary>
        private static readonly int MaxRecursionDepth = 10;
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// IDs already handed out in the current build; cleared by clear() at the start of each
        /// CreateFeatureCatalog.
        /// </summary>
        private HashSet<int> _uniqueIDs = new HashSet<int>();
        /// <summary>
        /// Converted feature types keyed by XML element name; used to skip repeats and to find
        /// supertypes and association targets.
        /// </summary>
        private Dictionary<string, Nf_FeatureType> _featureTypesByName = new Dictionary<string, Nf_FeatureType>();
        private Dictionary<string, Nf_AttributeTypeGroup> _attributeTypeGroups = new Dictionary<string, Nf_AttributeTypeGroup>();
        /// <summary>
        /// Converted attribute types keyed by type name; a key with a null value marks a type that
        /// is still being converted, and populateStructAttribute treats it as a cycle.
        /// </summary>
        private Dictionary<string, Nf_AttributeType> _attributeTypes = new Dictionary<string, Nf_AttributeType>();
        /// <summary>
        /// Converted net-element types keyed by XML element name, so each name is converted at most
        /// once.
        /// </summary>
        private Dictionary<string, Nn_NetElementType> _netElementTypesByName = new Dictionary<string, Nn_NetElementType>();
    }
}
