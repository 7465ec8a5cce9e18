/*
 * Loads the XML schemas that a document or a caller points to, follows their includes and imports,
 * and turns the schema types into a catalog of feature, geometry, association, net element and
 * data types held by an Xsd2FeatureCatalog instance. Schemas are downloaded into a temp cache or
 * read from disk, stored by location, and listed so that a schema's includes and imports come
 * before the schema itself. ensureProcessed then parses them once, in that order, and subclasses
 * decide through the abstract predicates which kind each type is. Shared dictionaries map
 * namespaces, prefixes, element names and substitution groups to short names of the form
 * prefix:name, and the lookup methods read those dictionaries. InstallOrUpdateFeatureCatalog
 * writes the catalog to a type registry file and installs it, but skips that work when a stored
 * hash of the schema texts still matches.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO.Quadri;
using System.Reflection;

using text = System.Text;
using log4net; 
using Cyvovo.Beldalio.Core.IO.Quadri.ModelWrapper;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Schema;
using System.Linq;
using Beldalio.Core.IO.Xsd2FeatureCatalog.Properties;

namespace Beldalio.Core.IO.Xsd2FeatureCatalog
{
    using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;
    using Xsd2FeatureCatalog = global::Novapoint.Core.IO.Xsd2FeatureCatalog.Xsd2FeatureCatalog;

    public abstract class GeographicXMLFormatSchemaProcessor
    {
        /// <summary>
        /// Seed of HashSchemas. Changing it changes every computed hash, so all stored .hash files
        /// stop matching and IsFeatureCatalogValid makes the next install rebuild each catalog.
        /// </summary>
        public static int BUGFIX_NUMBER = 25;

        /// <summary>
        /// Messages the user should see, such as a schema that cannot be loaded, go to this log.
        /// m_log below receives the technical details and the exceptions.
        /// </summary>
        private static IUserLog m_userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The constructor passes today minus this many days as the cutoff to
        /// ClearCachedSchemasOlderThan.
        /// </summary>
        public static int CachedFilesValidDays = 15;

        /// <summary>
        /// Result of InstallOrUpdateFeatureCatalog: the id built from the list of loaded schemas
        /// and the full path of the catalog .dat file.
        /// </summary>
        public class FCPidAndPath
        {
            public FCPidAndPath(int pid, string path)
            {
                Pid = pid;
                Path = path;
            }

            public int Pid { get; set; }

            public string Path { get; set; }

            public override string ToString()
            {
                return string.Format("Pid={0}, Path={1}", Pid, Path);
            }
        }

        /// <summary>
        /// Catalog under construction. The parse methods register types in it and look them up by
        /// qualified name. The constructor hands it this processor, so it can call back into the
        /// predicates and the lookups.
        /// </summary>
        protected Xsd2FeatureCatalog m_Xsd2Fc;
        /// <summary>
        /// Format name. The constructor uses it as the default producer, and it also appears in the
        /// catalog file name and is passed to CreateFeatureCatalog.
        /// </summary>
        string m_Format;
        /// <summary>
        /// ensureProcessed sets this after its first full pass and nothing clears it. Schemas added
        /// afterwards are still loaded and stored, but they are not parsed into the catalog.
        /// </summary>
        bool m_Processed;
        /// <summary>
        /// Owner and producer select the folder of the catalog file and the registry entry that
        /// InstallOrUpdateFeatureCatalog uninstalls and installs. Set them before that call.
        /// </summary>
        public string QuadriDBOwner { get; set; }
        public string QuadriDBProducer { get; set; }
        /// <summary>
        /// Backing field of Location. It holds the first loaded location that is not a W3C schema.
        /// </summary>
        protected System.Uri m_Location;

        /// <summary>
        /// Format-specific rules supplied by subclasses. ProcessSchema and the parse methods call
        /// these predicates to route each schema type and member to the right kind of catalog
        /// entry, and the two converters pick the spatial or net attribute type.
        /// </summary>
        protected abstract string GuessFromWellKnownPrefixes(string ns);
        public abstract bool IsFeature(XmlElement element);
        public abstract bool IsAssociationProperty(XmlElement element);
        public abstract bool IsGeometry(XmlElement element);
        public abstract bool IsGeometryProperty(XmlElement element);
        public abstract bool IsAttribute(XmlElement element);
        public abstract bool isGeometryPropertyType(XmlQualifiedName xsdTypeName);
        public abstract bool isAssociationPropertyType(XmlSchemaType typeName);
        public abstract bool isFeatureType(XmlSchemaType xsdType);
        public abstract bool isGeometryType(XmlSchemaType xsdType);
        public abstract bool isAssociationType(XmlSchemaType xsdType);
        public abstract bool isNetElementType(XmlSchemaType xsdType);
        protected abstract Type ToQuadriNetElementType(Schema.NetElementType net);
        protected abstract Type ToQuadriSpatialAttributeType(Schema.GeometryType geomType);

        /// <summary>
        /// Location string to parsed schema. The presence check in AddXsdSchemaLocation uses it to
        /// avoid loading a schema twice. FindType and FindElement search it, and HashSchemas and
        /// GenerateIdFromSchemaList derive the catalog's identity from its keys.
        /// </summary>
        protected Dictionary<string, XmlSchema> m_SchemasByLocation = new Dictionary<string, XmlSchema>();
        /// <summary>
        /// Namespace to prefix. xmlns attributes, schema loading and ProcessSchema all write to it,
        /// and a later write for the same namespace replaces the earlier one. ToShortName reads it
        /// forward, and ToQualifiedName searches it in reverse.
        /// </summary>
        protected Dictionary<string, string> m_PrefixByNamespace = new Dictionary<string, string>();
        protected Dictionary<string, string> m_PrefixByLocation = new Dictionary<string, string>();
        /// <summary>
        /// Short element name to the short name of its substitution group head. ensureProcessed
        /// fills it, and GetSynonymsFor reads it.
        /// </summary>
        protected Dictionary<string, string> m_SubstitutionGroups = new Dictionary<string, string>();
        /// <summary>
        /// Two-way alias map between the prefix a caller gave for a namespace and a different
        /// prefix the schema itself declares for it. ToUserDefinedPrefixShortNameName uses it to
        /// swap prefixes.
        /// </summary>
        protected Dictionary<string, string> m_UserDefinedPrefixes = new Dictionary<string, string>();
        protected Dictionary<string, string> m_InvUserDefinedPrefixes = new Dictionary<string, string>();

        /// <summary>
        /// Short element name to the schema type of that element. The parse-time lookup uses it as
        /// the starting point when it walks down an instance document.
        /// </summary>
        protected Dictionary<string, XmlSchemaType> m_ElementTypes = new Dictionary<string, XmlSchemaType>();
        /// <summary>
        /// Short name of each global element whose type is a feature type that is not a net
        /// element, mapped to that type.
        /// </summary>
        protected Dictionary<string, XmlSchemaType> m_featureTypesByFeatureName = new Dictionary<string, XmlSchemaType>();
        /// <summary>
        /// Locations that are never loaded. They are compared with the whole location string, so
        /// only a location spelled exactly like an entry is skipped.
        /// </summary>
        protected List<string> m_BlacklistedSchemas = new List<string>();
        /// <summary>
        /// BaseURIs of the documents passed to AddSchemasInDocument. OpenReader searches their
        /// folders when a download fails.
        /// </summary>
        List<string> m_SearchPaths = new List<string>();

        /// <summary>
        /// Passed to Compile. Includes and imports that are resolved during compilation are
        /// therefore read from the local file names that UriToLocalFileName produces.
        /// </summary>
        MyURLResolver m_Resolver = new MyURLResolver();
        internal class MyURLResolver : XmlUrlResolver
        {
            /// <summary>
            /// Resolves the relative reference against the base with AsAbsoluteUri, then points at
            /// that URI's local file name. For example, "types.xsd" resolved against a base ending
            /// in "/schemas/main.xsd" becomes the cache path of ".../schemas/types.xsd". A relative
            /// base yields null.
            /// </summary>
            public override Uri ResolveUri(Uri baseUri, string relativeUri)
            {
                Uri absoluteUri = GeographicXMLFormatSchemaProcessor.AsAbsoluteUri(relativeUri, baseUri);
                if (null == absoluteUri)
                {
                    return null;
                }
                return new Uri("file://" + GeographicXMLFormatSchemaProcessor.UriToLocalFileName(absoluteUri));
            }
        }

        /// <summary>
        /// Location strings in the order ensureProcessed parses them. Each location is appended
        /// only after its includes and imports have been handled, so dependencies come first.
        /// </summary>
        List<string> m_LocationsOrderedByImport = new List<string>();

        /// <summary>
        /// The catalog is created first because the parse methods register into it. The owner
        /// starts as a fixed string and the producer as the format, and both can be changed through
        /// their setters before installing.
        /// </summary>
        public GeographicXMLFormatSchemaProcessor(string format)
        {
            m_Xsd2Fc = new Xsd2FeatureCatalog(this);

            m_Format = format;
            QuadriDBOwner = "Qg4";
            QuadriDBProducer = format;
            ClearCachedSchemasOlderThan(DateTime.Today.AddDays(-CachedFilesValidDays));
            // Namespace documents of W3C support vocabularies are listed so that a schemaLocation
            // or import naming exactly these strings is not fetched.
            m_BlacklistedSchemas.Add("http://www.w3.org/1999/xlink");
            m_BlacklistedSchemas.Add("http://www.w3.org/2001/SMIL20/Language");
            m_BlacklistedSchemas.Add("http://www.w3.org/2001/SMIL20/");
            m_BlacklistedSchemas.Add("http://www.w3.org/2001/XMLSchema-instance");
        }

        /// <summary>
        /// Collects the namespaces and schemaLocation pairs found near the top of the document,
        /// loads every schema that has a location, and then runs the one-time processing pass.
        /// </summary>
        public void AddSchemasInDocument(XmlDocument document)
        {
            Dictionary<string, System.Uri> locations = new Dictionary<string, System.Uri>();
            // OpenReader can fall back to schema files in the same folder as this document when a
            // download fails.
            m_SearchPaths.Add(document.BaseURI);
            AddSchemasInElement(document.DocumentElement, locations, 3, 0);


            foreach (string nameSpace in locations.Keys)
            {
                Uri location = locations[nameSpace];
                // A namespace that has no known prefix uses the namespace string itself as its
                // prefix.
                string prefix = m_PrefixByNamespace.ContainsKey(nameSpace) ? m_PrefixByNamespace[nameSpace] : nameSpace;
                // Namespaces seen only in xmlns declarations are stored with a null location and
                // skipped here. Only xsi:schemaLocation pairs supply a location.
                if (location != null)
                {
                    // isImplicit is true when the location text equals the namespace. In that case
                    // load failures go only to the technical log, not to the user.
                    AddXsdSchemaLocation(prefix, nameSpace, location, location.ToString().Equals(nameSpace));
                }
            }

            ensureProcessed();
        }

        /// <summary>
        /// Runs once per instance. It parses every stored schema in import order, records
        /// substitution groups, and asks the catalog to check its cross-references.
        /// </summary>
        void ensureProcessed()
        {
            if (!m_Processed)
            {
                foreach (string location in m_LocationsOrderedByImport)
                {
                    XmlSchema schema = m_SchemasByLocation[location];
                    string prefix = m_PrefixByLocation.ContainsKey(location) ? m_PrefixByLocation[location] : null;
                    // Order matters here. Included and imported schemas are parsed first, so their
                    // types are already in the catalog when a dependent schema's members look them
                    // up.
                    ProcessSchema(prefix, schema);
                    // For example, an element p:Road with substitutionGroup q:Feature stores
                    // m_SubstitutionGroups["p:Road"] = "q:Feature", with both names made short
                    // through the current prefixes.
                    foreach (XmlSchemaElement element in schema.Elements.Values)
                    {
                        if (null != element.SubstitutionGroup)
                        {
                            string shortName = ToShortName(element.QualifiedName);
                            string shortNameSG = ToShortName(element.SubstitutionGroup);
                            m_SubstitutionGroups[shortName] = shortNameSG;
                        }
                    }
                }
                // Runs after all schemas are parsed, so the catalog can check references across
                // schemas.
                m_Xsd2Fc.EnsureConsistency();
                m_Processed = true;
            }
        }

        /// <summary>
        /// Reads namespace declarations and xsi:schemaLocation pairs from an element and a limited
        /// part of its subtree into locations. It also records the prefix of each declared
        /// namespace.
        /// </summary>
        void AddSchemasInElement(XmlElement rootElement, Dictionary<string, Uri> locations, int maxSearchLevel, int currLevel)
        {
            if (currLevel >= maxSearchLevel)
            {
                return;
            }
            foreach (XmlAttribute attribute in rootElement.Attributes)
            {
                // Both the default declaration and prefixed declarations start with xmlns. The
                // prefix is the text after the colon, or empty for the default namespace, and a
                // later declaration of the same namespace overwrites its prefix.
                if (attribute.Name.StartsWith("xmlns"))
                {
                    string nameSpace = attribute.Value;
                    Uri nameSpaceUri = null;

                    string fullAttributeName = attribute.Name;
                    string prefix = fullAttributeName.Contains(":") ? fullAttributeName.Split(':')[1] : "";
                    m_PrefixByNamespace[nameSpace] = prefix;

                    try
                    {
                        // A namespace that is already present keeps its entry, so an xmlns
                        // declaration seen after a schemaLocation pair does not clear that pair's
                        // location.
                        if (!locations.ContainsKey(nameSpace))
                        {
                            locations[nameSpace] = nameSpaceUri;
                        }
                    }
                    catch (UriFormatException)
                    {
                        continue;
                    }
                }
                else
                {
                    if (attribute.Name == "xsi:schemaLocation")
                    {
                        // The attribute value is a whitespace-separated list of pairs, a namespace
                        // followed by its location, so the loop reads two tokens at a time.
                        string[] tokens = attribute.Value.Split(new char[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < tokens.Length; i += 2)
                        {
                            string nameSpace = tokens[i].Trim();
                            Uri location = null;
                            try
                            {
                                location = new Uri(tokens[i + 1].Trim());
                            }
                            catch (UriFormatException)
                            {
                                // A token that does not parse as an absolute URI is taken as
                                // relative to the document's BaseURI.
                                location = new Uri(new Uri(rootElement.OwnerDocument.BaseURI), tokens[i + 1].Trim());
                            }
                            // A later pair for the same namespace replaces the earlier location.
                            locations[nameSpace] = location;
                        }
                    }
                }
            }
            // Depth limit, traced with maxSearchLevel 3: the root reads its attributes at level 0,
            // its children at 1 and its grandchildren at 2. At level 3 the method returns before
            // recursing, so great-grandchildren are never visited.
            currLevel++;
            if (currLevel >= maxSearchLevel)
            {
                return;
            }
            XmlNodeList childs = rootElement.ChildNodes;
            int childLevelMembers = 0;
            foreach (XmlNode childNode in childs)
            {
                if (XmlNodeType.Element == childNode.NodeType)
                {
                    ++childLevelMembers;
                    XmlElement childElement = (XmlElement)childNode;
                    AddSchemasInElement(childElement, locations, maxSearchLevel, currLevel);
                    // Width limit: once more than maxSearchLevel element children have been
                    // visited, the loop stops. With 3, at most four children of any element are
                    // scanned.
                    if (childLevelMembers > maxSearchLevel)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a schema and takes its prefix and namespace from the schema itself. Load failures
        /// are reported to the user.
        /// </summary>
        public void AddXsdSchemaLocation(Uri schemaUri)
        {
            AddXsdSchemaLocation(null, schemaUri, false);            
        }

        public void AddXsdSchemaLocation(string prefix, Uri location, bool isImplicit)
        {
            AddXsdSchemaLocation(prefix, null, location, isImplicit);
        }

        /// <summary>
        /// Opens and reads one schema, then hands it to the ref overload, which registers the
        /// schema and follows its includes and imports.
        /// </summary>
        public void AddXsdSchemaLocation(string prefix, string ns, Uri location, bool isImplicit)
        {
            string locationString = location.ToString();

            // The presence check also ends recursion when an include or import points back at a
            // stored schema, because the ref overload stores each schema before following its
            // references.
            if (m_BlacklistedSchemas.Contains(locationString) || m_SchemasByLocation.ContainsKey(locationString))
            {
                return;
            }

            // Location keeps the first location loaded that is not a W3C schema.
            if ((null == Location) && (!locationString.Contains("http://www.w3.org")))
            {
                Location = location;
            }
            
            XmlSchema xsd = null;

            try
            {
                // OpenReader returns null when the schema cannot be downloaded, found locally or
                // opened. That case is logged and the schema is skipped.
                StreamReader reader = OpenReader(location, isImplicit, m_SearchPaths);
                if (reader == null)
                {
                    m_log.ErrorFormat("Error in loading the schema {0}", location);
                    return;
                }
                // Schema errors found while reading go to ValidationEventHandle, which ignores
                // them, instead of being thrown. XML that cannot be parsed still throws and is
                // caught below.
                xsd = XmlSchema.Read(reader, ValidationEventHandle);
            }
            catch (Exception e)
            {
                // Implicit locations, where the location equals the namespace, fail quietly for
                // the user, but the failure still reaches the technical log.
                if (!isImplicit)
                {
                    m_userLog.ErrorFormat(Resources.ErrorLoadingSchema, location);
                }
                m_log.Error(string.Format("Error in loading the schema {0}", location), e);
                Console.Write(string.Format("Error in loading the schema {0}", location), e);
                return;
            }

            if (xsd == null)
            {
                return;
            }
            AddXsdSchemaLocation(ref prefix, ref ns, location, xsd);
        }

        /// <summary>
        /// Registers an already parsed schema. It fills in a missing prefix and namespace, records
        /// prefix aliases and the location, recurses into includes and imports, appends the
        /// location to the import order, and compiles the schema.
        /// </summary>
        public void AddXsdSchemaLocation(ref string prefix, ref string ns, Uri location, XmlSchema xsd)
        {
            // When neither value is given, the namespace becomes the target namespace and the
            // prefix becomes the first name the schema declares for it. For example, xmlns:p bound
            // to the target namespace gives prefix "p".
            if (prefix == null && ns == null)
            {
                ns = xsd.TargetNamespace;

                var nss = xsd.Namespaces.ToArray();
                for (int i = 0; i < nss.Length; i++)
                {
                    if (nss[i].Namespace == ns)
                    {
                        prefix = nss[i].Name;
                        break;
                    }
                }
            }

            // If the caller's prefix is "a" but the schema declares "b" for the same namespace,
            // both directions are stored: m_UserDefinedPrefixes["a"] = "b" and
            // m_InvUserDefinedPrefixes["b"] = "a".
            foreach (var nss in xsd.Namespaces.ToArray())
            {
                var n = nss.Name;
                if (!string.IsNullOrEmpty(prefix)
                    && !string.IsNullOrEmpty(n)
                    && nss.Namespace == ns
                    && n != prefix)
                {
                    m_UserDefinedPrefixes[prefix] = n;
                    m_InvUserDefinedPrefixes[n] = prefix;
                }
            }

            // A null prefix leaves the existing mappings unchanged. The schema is still stored and
            // its references are still followed.
            if (prefix != null)
            {
                m_PrefixByNamespace[ns] = prefix;
                m_PrefixByLocation[location.ToString()] = prefix;
            }
            // The schema is stored before its includes and imports are followed, so a reference
            // that leads back here stops at the presence check.
            m_SchemasByLocation[location.ToString()] = xsd;

            // Relative schemaLocation values are resolved against this schema's location. Includes
            // share this schema's prefix and namespace.
            foreach (XmlSchemaObject include in xsd.Includes)
            {
                if (include is XmlSchemaInclude)
                {
                    string schemaLocation = ((XmlSchemaInclude)include).SchemaLocation;
                    AddXsdSchemaLocation(prefix, ns, AsAbsoluteUri(schemaLocation, location), location.ToString().Equals(ns));
                }
                if (include is XmlSchemaImport)
                {
                    string schemaLocation = ((XmlSchemaImport)include).SchemaLocation;
                    string importedNamespace = ((XmlSchemaImport)include).Namespace;
                    // The import's prefix is the known one for that namespace, or else a guess
                    // from the subclass's well-known prefixes.
                    string importedPrefix = m_PrefixByNamespace.ContainsKey(importedNamespace) ? m_PrefixByNamespace[importedNamespace] : GuessFromWellKnownPrefixes(importedNamespace);

                    // A prefix that the importing schema itself declares for the imported
                    // namespace wins over both of those.
                    var nss = xsd.Namespaces.ToArray();
                    for (int i = 0; i < nss.Length; i++)
                    {
                        if (nss[i].Namespace == importedNamespace)
                        {
                            importedPrefix = nss[i].Name;
                            break;
                        }
                    }

                    AddXsdSchemaLocation(importedPrefix, ((XmlSchemaImport)include).Namespace, AsAbsoluteUri(schemaLocation, location), location.ToString().Equals(ns));
                }
            }
            // The location is appended after recursion, so the list is in post-order. If A imports
            // B and B includes C, the list becomes C, B, A.
            m_LocationsOrderedByImport.Add(location.ToString());

            try
            {
                // Compilation fills in resolved types such as ElementSchemaType. A failure is only
                // a warning, and the schema stays stored and is still processed.
                if (!xsd.IsCompiled)
                {
                    xsd.Compile(ValidationEventHandle, m_Resolver);
                }
            }
            catch (Exception e)
            {
                m_log.Warn("Error when compiling XmlSchema " + location, e);
            }
        }

        /// <summary>
        /// Returns the name itself, its substitution group head if it has one, and its
        /// namespace:local form if that text differs. For p:Road in group q:Feature, that is
        /// p:Road, q:Feature and the namespace of p followed by ":Road".
        /// </summary>
        public List<string> GetSynonymsFor(string shortName)
        {
            List<string> synonyms = new List<string>();
            synonyms.Add(shortName);
            if (m_SubstitutionGroups.ContainsKey(shortName))
            {
                synonyms.Add(m_SubstitutionGroups[shortName]);
            }
            if (ToQualifiedName(shortName).ToString() != shortName)
            {
                synonyms.Add(ToQualifiedName(shortName).ToString());
            }
            return synonyms;
        }

        /// <summary>
        /// Builds a new list of every namespace that has a recorded prefix on each call, so callers
        /// may change the list freely.
        /// </summary>
        public List<string> Namespaces
        {
            get
            {
                Dictionary<string, string>.KeyCollection namespaceKeys = m_PrefixByNamespace.Keys;
                List<string> namespaces = new List<string>();
                namespaces.AddRange(namespaceKeys);
                return namespaces;
            }
        }

        /// <summary>
        /// Gets the Location. Useful to get the featureCatalog version
        /// </summary>
        public virtual System.Uri Location
        {
            get
            {
                return m_Location;
            }
            protected set
            {
                m_Location = value;
            }
        }

        /// <summary>
        /// Returns null when no prefix has been recorded for the namespace.
        /// </summary>
        public string PrefixOfNamespace(string ns)
        {
            if (m_PrefixByNamespace.ContainsKey(ns))
            {
                return m_PrefixByNamespace[ns];
            }
            return null;
        }


        /// <summary>
        /// Finds a feature type by the short name of a global element of that type, not by the
        /// type's own name. It runs processing first and returns null for unknown names.
        /// </summary>
        public FeatureType FindFeatureTypeDefinitionByShortName(string shortName)
        {
            ensureProcessed();
            if (m_featureTypesByFeatureName.ContainsKey(shortName))
            {
                XmlSchemaType type = m_featureTypesByFeatureName[shortName];
                if (type != null)
                {
                    return m_Xsd2Fc.GetFeatureType(type.QualifiedName);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the prefix registered for a loaded schema location, or an empty string when the
        /// location or its prefix is unknown.
        /// </summary>
        public string GetNamespace(string schemaUrl)
        {
            if (m_SchemasByLocation.ContainsKey(schemaUrl) && m_PrefixByLocation.ContainsKey(schemaUrl))
                return m_PrefixByLocation[schemaUrl];
            return "";
        }

        /// <summary>
        /// Builds a tree of element names and schema types for a feature element. An unknown
        /// shortName throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public SchemaElement GetFeatureTypeSchemaDefinition(string shortName)
        {
            ensureProcessed();

            FeatureType featureType = FindFeatureTypeDefinitionByShortName(shortName);
            SchemaElement schemaElement = new SchemaElement()
            {
                Name = shortName,
                SchemaType = m_featureTypesByFeatureName[shortName],
                SubElements = GetSubElements(m_featureTypesByFeatureName[shortName], featureType)
            };

            return schemaElement;
        }

        /// <summary>
        /// Lists the element members of a type, recursing into each member's type. Members of the
        /// feature's super type come first, followed by the type's own elements. Attributes are
        /// left out, and a null type gives an empty list.
        /// </summary>
        protected List<SchemaElement> GetSubElements(XmlSchemaType schemaType, FeatureType featureType)
        {
            List<SchemaElement> schemaElements = new List<SchemaElement>();
            if (schemaType != null)
            {
                FeatureType featureSuperType = featureType.SuperType;
                if (featureSuperType != null)
                {
                    schemaElements.AddRange(GetSubElements(featureSuperType.XsdType, featureSuperType));
                }

                foreach (XmlSchemaAnnotated schemaAnn in XsdUtils.ExtractSchemaTypeMembers(schemaType))
                {
                    XmlSchemaElement elem = schemaAnn as XmlSchemaElement;
                    if (elem != null)
                    {
                        XmlSchemaType elemSchemaType = elem.SchemaType;
                        SchemaElement schemaElement = new SchemaElement()
                        {
                            Name = ToShortName(elem.QualifiedName),
                            SchemaType = elem.SchemaType,
                            SubElements = GetSubElements(elemSchemaType, featureType)
                        };
                        schemaElements.Add(schemaElement);
                    }
                }
            }
            return schemaElements;
        }

        /// <summary>
        /// Uses the node's local name and namespace URI, so the prefix written in the document is
        /// replaced by the prefix recorded for that namespace.
        /// </summary>
        public string ToShortName(XmlNode node)
        {
            XmlQualifiedName qName = new XmlQualifiedName(node.LocalName, node.NamespaceURI);
            return this.ToShortName(qName);
        }

        /// <summary>
        /// Examples: no namespace gives "Road"; a namespace recorded with prefix "p" gives
        /// "p:Road"; the default namespace with prefix "" gives "Road"; an unrecorded namespace
        /// gives its full URI, a colon and "Road". Null or empty names give null.
        /// </summary>
        public string ToShortName(XmlQualifiedName qName)
        {
            if (null == qName || qName.Name == "")
            {
                return null;
            }

            if (String.IsNullOrEmpty(qName.Namespace))
            {
                return qName.Name;
            }

            string prefix = qName.Namespace;
            if (this.m_PrefixByNamespace.ContainsKey(qName.Namespace))
            {
                prefix = this.m_PrefixByNamespace[qName.Namespace];
            }

            if ("" != prefix)
            {
                return prefix + ":" + qName.Name;
            }
            else
            {
                return qName.Name;
            }
        }

        /// <summary>
        /// Swaps the prefix for its alias in either direction. With the aliases "a" and "b",
        /// "a:Road" becomes "b:Road" and "b:Road" becomes "a:Road". It returns null when the prefix
        /// is empty or has no alias.
        /// </summary>
        public string ToUserDefinedPrefixShortNameName(string shortName)
        {
            string[] items = shortName.Split(':');
            string prefix = items[0];             
            if (String.IsNullOrEmpty(prefix))
            {
                return null;
            }
            if (this.m_UserDefinedPrefixes.ContainsKey(prefix))
            {
                prefix = this.m_UserDefinedPrefixes[prefix];
                return prefix + ":" + items[1];
            }
            else if (m_InvUserDefinedPrefixes.ContainsKey(prefix))
            {
                prefix = this.m_InvUserDefinedPrefixes[prefix];
                return prefix + ":" + items[1];
            }
            return null;
        }

        /// <summary>
        /// Parses one schema into the catalog. It first turns every named type into the matching
        /// catalog entry, then links each global element name to the entry of its type and records
        /// the element's type.
        /// </summary>
        virtual public void ProcessSchema(string prefix, XmlSchema xsd)
        {
            if (prefix != null)
            {
                m_PrefixByNamespace[xsd.TargetNamespace] = prefix;
            }

            foreach (XmlSchemaType schemaType in xsd.SchemaTypes.Values)
            {
                string schemaTypeShortName = ToShortName(schemaType.QualifiedName);
                // The checks run in order and the first match wins. Feature types that are not net
                // elements come first, then geometry, association and net element types, and
                // anything else becomes a data type.
                if (isFeatureType(schemaType) && !isNetElementType(schemaType))
                {
                    parseFeatureType(schemaType, xsd);
                }
                else
                    if (isGeometryType(schemaType))
                    {
                        parseGeometryType(schemaType, xsd);
                    }
                    else
                        if (isAssociationType(schemaType))
                        {
                            parseAssociationType(schemaType, xsd);
                        }
                        else
                            if (isNetElementType(schemaType))
                            {
                                parseNetElementType(schemaType, xsd);
                            }
                            else
                            {
                                parseDataType(schemaType);
                            }
            }

            // Elements are handled after types, so the lookups below find the entries that the
            // first loop created.
            foreach (XmlSchemaElement schemaElement in xsd.Elements.Values)
            {
                string elemName = ToShortName(schemaElement.QualifiedName);
                // ElementSchemaType is filled in by compilation. When it is missing, the type is
                // looked up by name across all loaded schemas.
                XmlSchemaType type = schemaElement.ElementSchemaType != null ? schemaElement.ElementSchemaType : FindType(schemaElement.SchemaTypeName);
                if (type != null)
                {
                    m_ElementTypes[elemName] = type;
                    if (isFeatureType(type) && !isNetElementType(type))
                    {
                        // Only elements whose type is a feature type become lookup keys for
                        // FindFeatureTypeDefinitionByShortName.
                        m_featureTypesByFeatureName[ToShortName(schemaElement.QualifiedName)] = type;
                        FeatureType ft = m_Xsd2Fc.GetFeatureType(type.QualifiedName);
                        if (ft != null)
                        {
                            ft.XmlElemNames.Add(elemName);
                        }
                    }
                    else if (isGeometryType(type))
                    {
                        GeometryType gt = m_Xsd2Fc.GetGeometryType(type.QualifiedName);
                        if (gt != null)
                        {
                            gt.XmlElemNames.Add(elemName);
                        }
                    }
                    else if (isAssociationType(type))
                    {
                        Schema.AssociationType at = m_Xsd2Fc.GetAssociationType(type.QualifiedName);
                        if (at != null)
                        {
                            at.XmlElemNames.Add(elemName);
                        }
                    }
                    else if (isNetElementType(type))
                    {
                        Schema.NetElementType net = m_Xsd2Fc.GetNetElementType(type.QualifiedName);
                        if (net != null)
                        {
                            net.XmlElemNames.Add(elemName);
                        }
                    }
                    else
                    {
                        DataType dt = m_Xsd2Fc.GetDataType(type.QualifiedName);
                        if (dt != null)
                        {
                            dt.XmlElemNames.Add(elemName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Receives schema read and compile events and ignores them, so schema errors neither stop
        /// loading nor get logged.
        /// </summary>
        private static void ValidationEventHandle(object sender, ValidationEventArgs e)
        {
        }

        /// <summary>
        /// The server remote schemas are fetched from (the application setting XsdSchemaServer, e.g. an address on
        /// this machine): a schema's address is asked there by its path. Unset, a schema is fetched where it names.
        /// </summary>
        public static string SchemaServer { get; set; } = System.Configuration.ConfigurationManager.AppSettings["XsdSchemaServer"];

        /// <summary>
        /// Returns a reader for a schema. HTTP or HTTPS schemas are downloaded once into the cache,
        /// falling back to a file beside a search path. file URIs are read in place, and every
        /// other scheme returns null.
        /// </summary>
        static public StreamReader OpenReader(Uri schemaUri, bool isImplicit, List<string> searchPaths)
        {
            string lcAbsUri = schemaUri.AbsoluteUri.ToLower();
            StreamReader reader = null;

            if (lcAbsUri.StartsWith("http") || lcAbsUri.StartsWith("https"))
            {
                // Each remote schema is cached under a file name derived from its URI. An existing
                // cache file is read without being downloaded again.
                string cacheFilename = UriToLocalFileName(schemaUri);
                if (!File.Exists(cacheFilename))
                {
                    try
                    {
                        // With SchemaServer set, only the path and query are kept. Because
                        // PathAndQuery starts with "/", it replaces any path part of the server
                        // base, so a schema at some host with path /x/y.xsd is fetched from the
                        // server root plus /x/y.xsd.
                        Uri fetchUri = string.IsNullOrEmpty(SchemaServer) ? schemaUri : new Uri(new Uri(SchemaServer), schemaUri.PathAndQuery);
                        HttpWebRequest req = WebRequest.Create(fetchUri) as HttpWebRequest;
                        HttpWebResponse resp = req.GetResponse() as HttpWebResponse;
                        if (req.ContentLength > 0)
                        {
                            resp.ContentLength = req.ContentLength;
                        }
                        using (Stream rspStream = resp.GetResponseStream())
                        {
                            using (StreamReader rspReader = new StreamReader(rspStream))
                            {
                                // The whole response body is written to the cache file before
                                // reading, so later calls and the compile resolver read the same
                                // local copy.
                                StreamWriter fsw = File.CreateText(cacheFilename);
                                fsw.Write(rspReader.ReadToEnd());
                                rspReader.Close();
                                fsw.Close();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // When a download fails, the last path segment of the schema is searched
                        // for in the folder of each document BaseURI, in the order they were
                        // added. The first file that exists is returned.
                        m_log.Error(string.Format("Error in requesting the schema URI {0}, trying locally", schemaUri), e);
                        if (searchPaths != null)
                        {
                            foreach (string searchPath in searchPaths)
                            {
                                if (!string.IsNullOrEmpty(searchPath))
                                {
                                    Uri filePath = new Uri(searchPath);
                                    string strPath = Path.GetDirectoryName(filePath.AbsolutePath).Replace("%20", " ");
                                    string xsdRelPath = schemaUri.LocalPath;
                                    string[] pathItems = xsdRelPath.Split(new char[] { '/', '\\' });
                                    xsdRelPath = (xsdRelPath.Length > 1) ? pathItems[pathItems.Length - 1] : xsdRelPath;
                                    // For example, a schema path ending in "/road.xsd" with a
                                    // document in folder D gives D\road.xsd. A segment without the
                                    // extension, such as "road", also becomes road.xsd.
                                    string localPath = strPath + "\\" + xsdRelPath + (xsdRelPath.ToLower().EndsWith(".xsd") ? "" : ".xsd");
                                    if (File.Exists(localPath))
                                    {
                                        reader = File.OpenText(localPath);
                                        return reader;
                                    }
                                    else
                                    {
                                        m_log.ErrorFormat("Could not find the schema file {0} locally", localPath);
                                    }
                                }
                            }
                        }
                        // The user is told only for explicit locations. Implicit ones fail with
                        // only the technical log entry above.
                        if (!isImplicit)
                        {
                            m_userLog.ErrorFormat(Resources.ErrorOpeningSchema, schemaUri, e.Message);
                        }
                        return null;
                    }
                }
                reader = File.OpenText(cacheFilename);
            }
            else if (schemaUri.AbsoluteUri.ToLower().StartsWith("file"))
            {
                // A file URI that points to a missing file is reported to the user and returns
                // null.
                if (!File.Exists(schemaUri.LocalPath))
                {
                    m_userLog.ErrorFormat(Resources.CantFindLocalSchemaFile, schemaUri);
                    return null;
                }
                else
                {
                    reader = new StreamReader(schemaUri.LocalPath);
                }
            }
            return reader;
        }
             

        /// <summary>
        /// Finds the type of a member. An element tries its compiled type, then its inline
        /// anonymous type, then a lookup by type name. An attribute uses only the lookup by name,
        /// and anything else gives null.
        /// </summary>
        internal XmlSchemaType ResolveType(XmlSchemaAnnotated schemaAnnotated)
        {
            if (schemaAnnotated is XmlSchemaElement)
            {
                XmlSchemaElement element = schemaAnnotated as XmlSchemaElement;
                if (null != element.ElementSchemaType)
                {
                    return element.ElementSchemaType;
                }
                else if (null != element.SchemaType)
                {
                    return element.SchemaType;
                }
                else
                {
                    return FindType(element.SchemaTypeName);
                }
            }
            else if (schemaAnnotated is XmlSchemaAttribute)
            {
                XmlSchemaAttribute attribute = schemaAnnotated as XmlSchemaAttribute;
                return FindType(attribute.SchemaTypeName);
            }
            return null;
        }

       
        void ClearCachedSchemasOlderThan(DateTime dateTime)
        {
        }

        public static string UriToLocalFileName(Uri schemaUri)
        {
            return UriToLocalFileName(schemaUri.ToString());
        }


        public static string UriToLocalFileName(string schemaUri)
        {
            schemaUri = schemaUri.Replace("/", "_").Replace(":", "_").Replace(".", "_").Replace(" ", "_").Replace("?", "_");
            return GetXsdCachePath() + schemaUri;
        }

        /// <summary>
        /// Cache folder under the user's temp path. It is created on first use, and every caller
        /// gets a path ending in a backslash.
        /// </summary>
        static private string GetXsdCachePath()
        {
            string result = System.IO.Path.GetTempPath() + "Cyvovo\\xsd\\";
            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(result);
            }
            return result;
        }

        /// <summary>
        /// Makes a schemaLocation absolute. Values starting with http:, https: or file: are used as
        /// they are. Anything else is appended to the base after dropping a final segment that
        /// names an .xsd file, so "types.xsd" against ".../dir/main.xsd" gives ".../dir/types.xsd".
        /// </summary>
        static private Uri AsAbsoluteUri(string uri, Uri baseUri)
        {
            // A relative base cannot be resolved against, so the method logs a warning and returns
            // null.
            if (!baseUri.IsAbsoluteUri)
            {
                m_log.WarnFormat("Base Uri for {0} is not absolute.", uri);
                return null;
            }
            if (!(uri.StartsWith("http:") || uri.StartsWith("https:") || uri.StartsWith("file:")))
            {                
                string cBaseUri = baseUri.ToString();
                string[] segments = baseUri.Segments;
                if ((segments.Length > 0) && segments[segments.Length - 1].ToLower().Contains(".xsd"))
                {
                    cBaseUri = cBaseUri.Replace(segments[segments.Length - 1], "");
                }
                // The slash is added so that a base without a file segment, such as ".../dir",
                // still joins as ".../dir/types.xsd".
                if (!cBaseUri.EndsWith("/"))
                {
                    cBaseUri = cBaseUri + "/";
                }
                cBaseUri = cBaseUri + uri;
                uri = cBaseUri;               
            }
            return new System.Uri(uri);
        }

        /// <summary>
        /// Searches every loaded schema for a global type with this name and returns the first
        /// match. It returns null for a null name or when no schema has the type.
        /// </summary>
        public XmlSchemaType FindType(XmlQualifiedName typeName)
        {
            if (null == typeName)
            {
                return null;
            }
            foreach (XmlSchema xsd in m_SchemasByLocation.Values)
            {
                if (xsd.SchemaTypes != null)
                {
                    if (xsd.SchemaTypes.Contains(typeName))
                    {
                        return xsd.SchemaTypes[typeName] as XmlSchemaType;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as FindType, but for global elements. ResolveRef uses it to follow ref
        /// attributes.
        /// </summary>
        protected XmlSchemaElement FindElement(XmlQualifiedName elementName)
        {
            if (null == elementName)
            {
                return null;
            }
            foreach (XmlSchema xsd in m_SchemasByLocation.Values)
            {
                if (xsd.Elements != null)
                {
                    if (xsd.Elements.Contains(elementName))
                    {
                        return xsd.Elements[elementName] as XmlSchemaElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both overloads take the base type name from XsdUtils. The first overload looks up the
        /// type by name first, and that lookup gives null for unknown types.
        /// </summary>
        public System.Xml.XmlQualifiedName GetSchemaSuperTypeName(System.Xml.XmlQualifiedName xsdTypeName)
        {
            return GetSchemaSuperTypeName(FindType(xsdTypeName));
        }

        public XmlQualifiedName GetSchemaSuperTypeName(XmlSchemaType xsdType)
        {
            return XsdUtils.ExtractSchemaSuperTypeName(xsdType);
        }

        /// <summary>
        /// Finds the attribute type in three steps: the type's short name, then the base name of an
        /// enumeration or of a union of one enumeration base, and finally the name of its XSD super
        /// type.
        /// </summary>
        virtual protected Type ToQuadriAttributeType(DataType dt)
        {
            Type type = ToQuadriAttributeType(dt.ShortName);
            if (null == type)
            {
                if (IsEnumAttributeType(dt.XsdType))
                {
                    XmlQualifiedName enumTypeName = getEnumXmlTypeName(dt.XsdType);
                    type = ToQuadriAttributeType(ToShortName(enumTypeName));
                }
            }
            if (null == type)
            {
                XmlQualifiedName superDataType = XsdUtils.ExtractSchemaSuperTypeName(dt.XsdType);

                if (superDataType != null)
                {
                    // XmlQualifiedName.ToString gives namespace:local, the same form that the
                    // built-in names in the string overload are written in.
                    type = ToQuadriAttributeType(superDataType.ToString());
                }
            }
            return type;
        }

        /// <summary>
        /// Replaces an element that uses ref with the global element it names. If the target cannot
        /// be found, the original element is returned.
        /// </summary>
        public XmlSchemaElement ResolveRef(XmlSchemaElement member)
        {
            if (!member.RefName.IsEmpty)
            {
                XmlSchemaElement refElement = FindElement(member.RefName);
                if (null != refElement)
                {
                    member = refElement;
                }
            }
            return member;
        }

        /// <summary>
        /// Maps an XSD type name to an attribute type class. Each check uses IsOfType, so derived
        /// types match too. The checks run top to bottom and the first match wins, so when a type's
        /// chain reaches several listed names, the earliest entry decides.
        /// </summary>
        virtual public Type ToQuadriAttributeType(string xsdTypeName)
        {
            if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:decimal"))
            {
                return typeof(Nf_RealAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:float"))
            {
                return typeof(Nf_RealAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:double"))
            {
                return typeof(Nf_RealAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:integer"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:positiveInteger"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:negativeInteger"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:nonPositiveInteger"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:nonNegativeInteger"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:long"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:int"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:short"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:byte"))
            {
                // Both byte and unsignedByte map to the char attribute type rather than the
                // integer one.
                return typeof(Nf_CharAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:unsignedLong"))
            {
                // unsignedLong maps to the real type, unlike the other unsigned types, which map
                // to integer.
                return typeof(Nf_RealAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:unsignedInt"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:unsignedShort"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:unsignedByte"))
            {
                return typeof(Nf_CharAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:dateTime"))
            {
                return typeof(Nf_DateTimeAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:date"))
            {
                return typeof(Nf_DateAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:time"))
            {
                return typeof(Nf_TimeAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:gYearMonth"))
            {
                // Listed types without a matching attribute class, such as the partial dates,
                // duration, ID, QName and anyURI, return null. InferPELDENORInfo then leaves the
                // data type without an attribute type unless it is a list.
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:gYear"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:duration"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:gMonthDay"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:gDay"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:gMonth"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:string"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:normalizedString"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:token"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:language"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:NMTOKEN"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:NMTOKENS"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:Name"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:NCName"))
            {
                return typeof(Nf_StringAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:ID"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:IDREFS"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:ENTITY"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:ENTITIES"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:QName"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:boolean"))
            {
                return typeof(Nf_BoolAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:hexBinary"))
            {
                // Both binary encodings map to the integer attribute type.
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:base64Binary"))
            {
                return typeof(Nf_IntegerAttributeType);
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:anyURI"))
            {
                return null;
            }
            else if (IsOfType(xsdTypeName, "http://www.w3.org/2001/XMLSchema:notation"))
            {
                return null;
            }

            // Names that none of the checks match also give null.
            return null;
        }

        /// <summary>
        /// create the data type for the given xsd
        /// </summary>
        protected DataType parseDataType(XmlSchemaType xsdType)
        {
            return parseDataType(xsdType, null);
        }

        /// <summary>
        /// create the data type for the given xsd
        /// </summary>
        protected DataType parseDataType(XmlSchemaType xsdType, string defaultValue)
        {
            if (null == xsdType)
            {
                return null;
            }
            string longName = null;
            // Anonymous types have an empty qualified name, so longName stays null and
            // createDataType does not register them in the catalog.
            if ((null != xsdType.QualifiedName) && !xsdType.QualifiedName.IsEmpty)
            {
                longName = xsdType.QualifiedName.ToString();
            }
            string shortName = this.ToShortName(xsdType.QualifiedName);
            return createDataType(longName, shortName, null, xsdType);
        }

        /// <summary>
        /// Builds the data type and fills in its attribute type, enumeration or list details. Only
        /// named types are added to the catalog, so anonymous ones exist only in the member that
        /// uses them.
        /// </summary>
        protected DataType createDataType(string longName, string shortName, string defaultValue, XmlSchemaType xsdType)
        {
            DataType dt = new DataType(longName, shortName, defaultValue, xsdType);
            InferPELDENORInfo(dt);
            if (null != longName)
            {
                RegisterDataType(dt);
            }
            return dt;
        }


        /// <summary>
        /// Creates and registers a geometry entry. The subclass chooses its spatial attribute type,
        /// which stays null for types it does not map; parseFeatureType treats those as property
        /// wrappers.
        /// </summary>
        virtual public Schema.GeometryType parseGeometryType(XmlSchemaType xsdType, XmlSchema xsd)
        {
            string typeName = ToShortName(xsdType.QualifiedName);            
            GeometryType geometryType = new GeometryType(xsdType.QualifiedName.ToString(), typeName,xsdType);
            geometryType.QuadriSpatialAttributeType = ToQuadriSpatialAttributeType(geometryType);
            RegisterGeometryType(geometryType);
            return geometryType;
        }

        /// <summary>
        /// Creates a feature entry and sorts each element or attribute member into the geometry,
        /// association or attribute property list. Members whose data type cannot be built are
        /// logged and skipped.
        /// </summary>
        virtual public void parseFeatureType(XmlSchemaType xsdType, XmlSchema xsd)
        {
            string shortName = ToShortName(xsdType.QualifiedName);
            FeatureType featureType = new FeatureType(xsdType.QualifiedName.ToString(), shortName, xsdType);
            // The type is registered before its members are read. An association member that leads
            // back to this type therefore finds it through GetFeatureType instead of parsing it
            // again.
            RegisterFeatureType(featureType);

            foreach (XmlSchemaAnnotated schemaAnn in XsdUtils.ExtractSchemaTypeMembers(xsdType))
            {
                XmlSchemaAnnotated member = schemaAnn;
                string attributeName = null;
                XmlQualifiedName memberQName = null;
                XmlQualifiedName memberSchemaTypeName = null;
                XmlSchemaType memberSchemaType = null;
                bool isOptional = false;
                if (member is XmlSchemaElement)
                {
                    // Cardinality is read before the ref is resolved, because minOccurs and
                    // maxOccurs sit on the referencing particle, not on the global element.
                    isOptional = new XsdUtils.Cardinality(member).IsOptional;

                    XmlSchemaElement elem = ResolveRef(member as XmlSchemaElement);
                    member = elem;
                    attributeName = ToShortName(elem.QualifiedName);
                    memberQName = elem.QualifiedName;
                    memberSchemaTypeName = elem.SchemaTypeName;
                    memberSchemaType = elem.SchemaType;
                }
                else if (member is XmlSchemaAttribute)
                {
                    XmlSchemaAttribute elem = member as XmlSchemaAttribute;
                    isOptional = new XsdUtils.Cardinality(elem).IsOptional;
                    attributeName = ToShortName(elem.QualifiedName);
                    memberQName = elem.QualifiedName;
                    memberSchemaTypeName = elem.SchemaTypeName;
                    memberSchemaType = elem.SchemaType;
                }
                // A type found by name in the loaded schemas wins over the member's inline type.
                memberSchemaType = (FindType(memberSchemaTypeName) ?? memberSchemaType);

                // Members without a type name take the name from the compiled type of a global
                // element with the same name in this schema.
                if (null == memberSchemaTypeName || memberSchemaTypeName.IsEmpty)
                {
                    try
                    {
                        XmlSchemaElement temp = xsd.Elements[memberQName] as XmlSchemaElement;
                        memberSchemaTypeName = temp != null && temp.ElementSchemaType != null ? temp.ElementSchemaType.QualifiedName : memberSchemaTypeName;
                    }
                    catch (Exception e)
                    {
                        m_log.Error(e + "\n this normally means that some elements were not extracted in the ExtractSchemaTypeMembers function\n(probably for some new xsd construction that was not considered yet and needs to be fixed or some attributes\nwon't appear in the feature catalog");
                    }
                }


                if (isGeometryPropertyType(memberSchemaTypeName) || isGeometryType(memberSchemaType))
                {
                    Schema.GeometryType geomType = m_Xsd2Fc.GetGeometryType(memberSchemaTypeName);
                    if (geomType == null)
                    {
                        geomType = parseGeometryType(memberSchemaType, xsd);
                    }
                    // A geometry entry without a spatial attribute type is taken as a property
                    // wrapper. Its first element member whose type is a geometry type supplies the
                    // entry to use, either from the catalog or newly parsed.
                    if (geomType.QuadriSpatialAttributeType == null)
                        foreach (XmlSchemaAnnotated geomMemberSchemaAnn in XsdUtils.ExtractSchemaTypeMembers(memberSchemaType))
                        {
                            XmlSchemaElement geomMemberSchemaElement = geomMemberSchemaAnn as XmlSchemaElement;
                            if (null != geomMemberSchemaElement)
                            {
                                geomMemberSchemaElement = ResolveRef(geomMemberSchemaElement);
                                XmlSchemaType geomTypeRef = geomMemberSchemaElement.ElementSchemaType;
                                if (isGeometryType(geomTypeRef))
                                {
                                    geomType = m_Xsd2Fc.GetGeometryType(geomMemberSchemaElement.SchemaTypeName);
                                    if (null != geomType)
                                    {
                                        break;
                                    }
                                    geomType = parseGeometryType(geomTypeRef, xsd);
                                    break;
                                }
                            }
                        }
                    geomType.IsMandatory = !isOptional;
                    KeyValuePair<GeometryType, XmlSchemaAnnotated> geomKeyVal = new KeyValuePair<GeometryType, XmlSchemaAnnotated>(geomType, member);

                    // Each property is stored as its short member name paired with the catalog
                    // entry and the member after ref resolution.
                    featureType.GeometryProperties.Add(new KeyValuePair<string, KeyValuePair<GeometryType, XmlSchemaAnnotated>>(attributeName, geomKeyVal));
                }
                else if (isAssociationPropertyType(memberSchemaType))
                {
                    // The association entry is reused from the catalog or parsed now, which may in
                    // turn parse its target feature type.
                    Schema.AssociationType assocType = m_Xsd2Fc.GetAssociationType(memberSchemaTypeName);
                    if (assocType == null)
                    {
                        assocType = parseAssociationType(memberSchemaType, xsd);
                    }

                    assocType.IsMandatory = !isOptional;
                    // Association and attribute properties keep the member as declared, before ref
                    // resolution, unlike geometry properties.
                    KeyValuePair<AssociationType, XmlSchemaAnnotated> assocKeyVal = new KeyValuePair<AssociationType, XmlSchemaAnnotated>(assocType, schemaAnn);
                    featureType.AssociationProperties.Add(new KeyValuePair<string, KeyValuePair<AssociationType, XmlSchemaAnnotated>>(attributeName, assocKeyVal));
                }
                else
                {                    
                    DataType dataType = null;
                    // Reached when the member is an element and no type was found by name. An
                    // inline type is parsed, and otherwise a data type is built from the type name
                    // alone, with no schema type behind it.
                    if (null == memberSchemaType && member is XmlSchemaElement)
                    {
                        XmlSchemaElement elem = member as XmlSchemaElement;
                        memberSchemaType = elem.SchemaType;                        
                        string defaultValue = elem.DefaultValue;
                        if (null != memberSchemaType)
                        {
                            dataType = parseDataType(memberSchemaType, defaultValue);
                        }
                        else
                        {
                            if (null != memberSchemaTypeName)
                            {
                                dataType = createDataType(memberSchemaTypeName.ToString(), ToShortName(memberSchemaTypeName), defaultValue, null);                                
                            }
                        }
                    }
                    else
                    {
                        // Named types are taken from the catalog when they are already there, and
                        // otherwise parsed with the member's default value.
                        dataType = m_Xsd2Fc.GetDataType(memberSchemaTypeName);
                        if (dataType == null)
                        {
                            string defaultValue = null;
                            if (member is XmlSchemaElement)
                            {
                                defaultValue = (member as XmlSchemaElement).DefaultValue;
                            }
                            else if (member is XmlSchemaAttribute)
                            {
                                defaultValue = (member as XmlSchemaAttribute).DefaultValue;
                            }
                            dataType = parseDataType(memberSchemaType, defaultValue);
                        }
                        dataType = m_Xsd2Fc.GetDataType(memberSchemaTypeName);
                    }

                    // Without a data type the member cannot become an attribute, so it is logged
                    // and left out.
                    if (null == dataType)
                    {
                        m_log.ErrorFormat("member {0}:{1}({2}) could not be created", shortName, attributeName, memberSchemaTypeName);
                        continue;
                    }

                    KeyValuePair<DataType, XmlSchemaAnnotated> dataKeyVal = new KeyValuePair<DataType, XmlSchemaAnnotated>(dataType, schemaAnn);
                    dataType.IsMandatory = !isOptional;
                    featureType.AttributeProperties.Add(new KeyValuePair<string, KeyValuePair<DataType, XmlSchemaAnnotated>>(attributeName, dataKeyVal));
                }
                
                if (null != memberSchemaType)
                {
                    m_ElementTypes[shortName] = memberSchemaType;
                }
            }
        }

        /// <summary>
        /// Creates an association entry whose target is the feature type of its members. Unparsed
        /// targets are parsed first, and when several members have a type, the last one sets the
        /// target.
        /// </summary>
        virtual public Schema.AssociationType parseAssociationType(XmlSchemaType xsdType, XmlSchema xsd)
        {
            string shortName = ToShortName(xsdType.QualifiedName);
            Schema.AssociationType assocType = new Schema.AssociationType(xsdType.QualifiedName.ToString(), shortName, xsdType);
            foreach (XmlSchemaAnnotated schemaMemb in XsdUtils.ExtractSchemaTypeMembers(xsdType))
            {
                XmlSchemaAnnotated memb = schemaMemb is XmlSchemaElement ? ResolveRef(schemaMemb as XmlSchemaElement) : schemaMemb;
                XmlSchemaType memberSchemaType = ResolveType(memb);
                if (null != memberSchemaType)
                {
                    FeatureType targetFeatureType = m_Xsd2Fc.GetFeatureType(memberSchemaType.QualifiedName);
                    if (null == targetFeatureType)
                    {
                        parseFeatureType(memberSchemaType, xsd);
                        targetFeatureType = m_Xsd2Fc.GetFeatureType(memberSchemaType.QualifiedName);
                    }
                    assocType.TargetFeatureType = m_Xsd2Fc.GetFeatureType(memberSchemaType.QualifiedName);
                }
            }
            // The entry is registered only after its members are resolved.
            RegisterAssociationType(assocType);
            return assocType;
        }

        /// <summary>
        /// Creates and registers a net element entry. Only geometry members are used, and the last
        /// one found becomes the single geometry property. Other members are ignored.
        /// </summary>
        virtual public Schema.NetElementType parseNetElementType(XmlSchemaType xsdType, XmlSchema xsd)
        {
            string shortName = ToShortName(xsdType.QualifiedName);
            Schema.NetElementType net = new Schema.NetElementType(xsdType.QualifiedName.ToString(), shortName, xsdType);
            RegisterNetElementType(net);

             foreach (XmlSchemaAnnotated schemaAnn in XsdUtils.ExtractSchemaTypeMembers(xsdType))
            {
                XmlSchemaAnnotated member = schemaAnn;
                string attributeName = null;
                XmlQualifiedName memberQName = null;
                XmlQualifiedName memberSchemaTypeName = null;
                XmlSchemaType memberSchemaType = null;
                bool isOptional = false;
                if (member is XmlSchemaElement)
                {
                    isOptional = new XsdUtils.Cardinality(member).IsOptional;

                    XmlSchemaElement elem = ResolveRef(member as XmlSchemaElement);
                    member = elem;
                    attributeName = ToShortName(elem.QualifiedName);
                    memberQName = elem.QualifiedName;
                    memberSchemaTypeName = elem.SchemaTypeName;
                    memberSchemaType = elem.SchemaType;
                }
                else if (member is XmlSchemaAttribute)
                {
                    XmlSchemaAttribute elem = member as XmlSchemaAttribute;
                    // Attributes count as optional only when declared with use="optional"; the
                    // feature parser asks XsdUtils.Cardinality instead.
                    isOptional = elem.Use == XmlSchemaUse.Optional;
                    attributeName = ToShortName(elem.QualifiedName);
                    memberQName = elem.QualifiedName;
                    memberSchemaTypeName = elem.SchemaTypeName;
                    memberSchemaType = elem.SchemaType;
                }
                // Only the lookup by name is kept here, so inline member types are not considered.
                memberSchemaType = (FindType(memberSchemaTypeName));

                if (null == memberSchemaTypeName || memberSchemaTypeName.IsEmpty)
                {
                    try
                    {
                        XmlSchemaElement temp = xsd.Elements[memberQName] as XmlSchemaElement;
                        memberSchemaTypeName = temp != null && temp.ElementSchemaType != null ? temp.ElementSchemaType.QualifiedName : memberSchemaTypeName;
                    }
                    catch (Exception e)
                    {
                        m_log.Error(e + "\n this normally means that some elements were not extracted in the ExtractSchemaTypeMembers function\n(probably for some new xsd construction that was not considered yet and needs to be fixed or some attributes\nwon't appear in the feature catalog");
                    }
                }


                if (isGeometryPropertyType(memberSchemaTypeName) || isGeometryType(memberSchemaType))
                {
                    Schema.GeometryType geomType = m_Xsd2Fc.GetGeometryType(memberSchemaTypeName);
                    if (geomType == null)
                    {
                        geomType = parseGeometryType(memberSchemaType, xsd);
                    }
                    if (geomType.QuadriSpatialAttributeType == null)
                        foreach (XmlSchemaAnnotated geomMemberSchemaAnn in XsdUtils.ExtractSchemaTypeMembers(memberSchemaType))
                        {
                            XmlSchemaElement geomMemberSchemaElement = geomMemberSchemaAnn as XmlSchemaElement;
                            if (null != geomMemberSchemaElement)
                            {
                                geomMemberSchemaElement = ResolveRef(geomMemberSchemaElement);
                                XmlSchemaType geomTypeRef = geomMemberSchemaElement.ElementSchemaType;
                                if (isGeometryType(geomTypeRef))
                                {
                                    geomType = m_Xsd2Fc.GetGeometryType(geomMemberSchemaElement.SchemaTypeName);
                                    if (null != geomType)
                                    {
                                        break;
                                    }
                                    geomType = parseGeometryType(geomTypeRef, xsd);
                                    break;
                                }
                            }
                        }
                    geomType.IsMandatory = !isOptional;
                    KeyValuePair<GeometryType, XmlSchemaAnnotated> geomKeyVal = new KeyValuePair<GeometryType, XmlSchemaAnnotated>(geomType, member);

                    net.GeometryProperty = new KeyValuePair<string, KeyValuePair<GeometryType, XmlSchemaAnnotated>>(attributeName, geomKeyVal);
                }
            }
            return net;
        }

        /// <summary>
        /// True when the name equals the target or when some super type in its chain does. The
        /// chain is walked by turning each short name back into a qualified name, and the walk
        /// stops with false when no super type name is found.
        /// </summary>
        virtual public bool IsOfType(string typeShortName, string superTypeShortName)
        {
            if (typeShortName == superTypeShortName)
            {
                return true;
            }
            
            XmlQualifiedName iherXsdSuperTypeName = GetSchemaSuperTypeName(ToQualifiedName(typeShortName));
            return (null != iherXsdSuperTypeName) && this.IsOfType(ToShortName(iherXsdSuperTypeName), superTypeShortName);
        }

        /// <summary>
        /// Turns "prefix:local" back into a qualified name by searching m_PrefixByNamespace for the
        /// first namespace with that prefix. With p recorded for namespace N, "p:Road" gives (Road,
        /// N). An unknown prefix or a null input gives null.
        /// </summary>
        protected XmlQualifiedName ToQualifiedName(string shortName)
        {
            if (null == shortName)
            {
                return null;
            }
            string[] tokens = shortName.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            string tokenName = tokens.Length > 0 ? tokens[0] : null;
            string localName = tokens.Length > 1 ? tokens[1] : null;
            string @namespace = null;

            if (tokenName == null)
                return null;

            foreach (KeyValuePair<string, string> kvp in this.m_PrefixByNamespace)
            {
                if (kvp.Value == tokenName)
                {
                    @namespace = kvp.Key;
                    break;
                }
            }   

            if (null != @namespace)
            { 
                return new XmlQualifiedName(localName, @namespace);
            }
            return null;
        }

        protected void RegisterFeatureType(Schema.FeatureType ft)
        {
            m_Xsd2Fc.AddFeatureType(ft);
        }
        

        /// <summary>
        /// The spatial attribute type is set here as well, so every registered geometry entry gets
        /// one from the subclass.
        /// </summary>
        protected void RegisterGeometryType(Schema.GeometryType gt)
        {
            gt.QuadriSpatialAttributeType = ToQuadriSpatialAttributeType(gt);
            m_Xsd2Fc.AddGeometryType(gt);
        }

        protected void RegisterAssociationType(Schema.AssociationType at)
        {
            m_Xsd2Fc.AddAssociationType(at);
        }

        private void RegisterNetElementType(Schema.NetElementType net)
        {
            m_Xsd2Fc.AddNetElementType(net);
        }

        /// <summary>
        /// Fills in the attribute type of a data type. A mapped type is also marked as an
        /// enumeration, with its values, when it is one. An unmapped list type becomes a list
        /// attribute, with its item type when that maps.
        /// </summary>
        virtual protected void InferPELDENORInfo(Schema.DataType dt)
        {
            Type quadriType = ToQuadriAttributeType(dt);
            if (null != quadriType)
            {
                dt.QuadriAttributeType = quadriType;
                if (IsEnumAttributeType(dt.XsdType))
                {
                    dt.IsEnumeration = true;
                    dt.EnumerationValues = GetEnumValues(dt);
                }
            }
            else if (XsdUtils.IsList(dt.XsdType))
            {
                dt.IsList = true;
                dt.QuadriAttributeType = typeof(Nf_ListAttributeType);
                XmlQualifiedName itemTypeName = XsdUtils.ExtractListItemTypeName(dt.XsdType);
                Type itemsQuadriType = ToQuadriAttributeType(itemTypeName.ToString());
                if (null != itemsQuadriType)
                {
                    dt.ListItemsQuadriType = itemsQuadriType;
                }
            }

        }

        protected void RegisterDataType(Schema.DataType dt)
        {
            m_Xsd2Fc.AddAttributeType(dt);
        }

        /// <summary>
        /// A plain type counts as an enumeration when XsdUtils finds an enumeration base name. A
        /// union counts as one unless its enumeration members map to different attribute types, so
        /// a union with no enumeration members also returns true.
        /// </summary>
        bool IsEnumAttributeType(XmlSchemaType xsdType)
        {
            if (xsdType == null)
                return false;

            if (XsdUtils.IsUnion(xsdType))
            {
                Type itemsType = null;
                foreach (XmlQualifiedName qn in XsdUtils.ExtractUnionMembers(xsdType))
                {                        
                    XmlQualifiedName enumTypeName = XsdUtils.ExtractEnumTypeName(FindType(qn));
                    if (null != enumTypeName)
                    {
                        Type enumType = ToQuadriAttributeType(ToShortName(enumTypeName));
                        if (null != enumType)
                        {
                            if ((null != itemsType) && (enumType != itemsType))
                            {
                                return false; // not homogeneous union
                            }
                            itemsType = enumType;
                        }
                    }
                }
                return true; 
            }
            else
            {
                if (XsdUtils.IsEnumeration(xsdType))
                {
                    XmlQualifiedName enumTypeName = XsdUtils.ExtractEnumTypeName(xsdType);
                    if (null != enumTypeName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the values of an enumeration, or concatenates the values of all members of a
        /// union in member order, keeping duplicates. A type with neither gives an empty list.
        /// </summary>
        List<string> GetEnumValues(DataType dt)
        {
            XmlQualifiedName xsdTypeQName = dt.XsdType.QualifiedName;
            XmlSchemaType xsdType = dt.XsdType;
            List<string> allValues = new List<string>();
            if (XsdUtils.IsUnion(xsdType))
            {
                List<string> items = new List<string>();
                foreach (XmlQualifiedName qnMember in XsdUtils.ExtractUnionMembers(xsdType))
                {
                    XmlSchemaType memberSchemaType = FindType(qnMember);
                    if (memberSchemaType != null)
                    {
                        List<string> memberEnumValues = XsdUtils.ExtractEnumValues(memberSchemaType);
                        if (null != memberEnumValues)
                        {
                            items.AddRange(memberEnumValues);
                        }
                    }
                }
                allValues.AddRange(items);
            }
            else
            {
                if (XsdUtils.IsEnumeration(xsdType))
                {
                    List<string> memberValues = XsdUtils.ExtractEnumValues(FindType(xsdTypeQName) ?? xsdType);
                    if (null != memberValues)
                    {
                        allValues.AddRange(memberValues);
                    }
                    else
                    {
                        m_log.Warn(string.Format("couldn't extract enum values from type {0}@[{1}:{2}]", xsdType.Name, xsdType.LineNumber, xsdType.LinePosition));
                    }
                }
            }
            return allValues;
        }

        /// <summary>
        /// Returns the common enumeration base name of a union, or null when two members name
        /// different bases. Plain enumerations return their own base name.
        /// </summary>
        protected XmlQualifiedName getEnumXmlTypeName(XmlSchemaType xsdType)
        {
            if (XsdUtils.IsUnion(xsdType))
            {
                XmlQualifiedName enumTypeName = null;
                foreach (XmlQualifiedName qn in XsdUtils.ExtractUnionMembers(xsdType))
                {
                    XmlQualifiedName memberQName = XsdUtils.ExtractEnumTypeName(FindType(qn));
                    if (null != memberQName)
                    {
                        var currenEnumTypeName = memberQName;
                        if ((null != enumTypeName) && (currenEnumTypeName.ToString()) != enumTypeName.ToString())
                        {
                            return null;     // not homogeneous union
                        }
                        enumTypeName = currenEnumTypeName;
                    }
                }
                return enumTypeName;
            }
            else
            {
                if (XsdUtils.IsEnumeration(xsdType))
                {
                    XmlQualifiedName enumTypeName = XsdUtils.ExtractEnumTypeName(xsdType);
                    if (null != enumTypeName)
                    {
                        return enumTypeName;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Makes sure the catalog file for the current schemas exists and is installed. When the
        /// file and its hash still match, it only returns the id and path; otherwise it builds,
        /// saves and reinstalls the catalog.
        /// </summary>
        public FCPidAndPath InstallOrUpdateFeatureCatalog()
        {
            // The file name carries the id of the schema list, so a different set of schemas gets
            // a different catalog file.
            string fcFilePath = GetFeatureCatalogPath(QuadriDBOwner, QuadriDBProducer) + GetFeatureCatalogFileName();
            int newTypeRegPid = GenerateIdFromSchemaList();

            // Processing must be complete before the validity check and the build, because both
            // rely on the stored schemas and the parsed types.
            ensureProcessed();

            if (!IsFeatureCatalogValid())
            {
                var tr = m_Xsd2Fc.CreateFeatureCatalog(m_Format, GenerateIdFromSchemaList(), this);

                if (tr == null)
                {
                    string message = string.Format("Failed creating FeatureCatalog file (after processing) for {0}", m_Format);
                    m_log.Error(message);
                    Console.WriteLine(message);
                    return null;
                }

                tr.getTypeVersion();
                  
                // Creates the owner/producer folder under local application data if it is missing,
                // before saving.
                new FileInfo(fcFilePath).Directory.Create();
                PELDENORTypeRegistry.saveTypeRegistry(fcFilePath, tr);

                #region install newly created feature catalog
                // Any registry already installed under this id is removed first. The new file is
                // installed only when that removal succeeds.
                if (!QuadriModel.UninstallTypeRegistry(newTypeRegPid, QuadriDBOwner, QuadriDBProducer))
                {
                    m_log.ErrorFormat("Fail to uninstall Type Registry owner:{0}, producer:{1}, id:{2}", QuadriDBOwner, QuadriDBProducer, newTypeRegPid);
                }
                else
                {
                    /* setting owner and producer for feature catalog installation 
                     * Setting owner and producer must be done BEFORE installing the typeregistry */
                    QuadriModel.SetOwnerProducer(QuadriDBOwner, QuadriDBProducer);
                    QuadriModel.InstallTypeRegistry(fcFilePath, false, true);
                    // The hash is written only after installing, so IsFeatureCatalogValid accepts
                    // the file only once it has been installed.
                    File.WriteAllText(fcFilePath + ".hash", string.Format("{0}", HashSchemas()));
                }                
                #endregion
                m_log.InfoFormat("Type registry owner:{0}, producer:{1}, id:{2} tempFile:{3} installed.", QuadriDBOwner, QuadriDBProducer, newTypeRegPid, fcFilePath);
                
            }
            
            // The same id and path are returned whether or not the catalog was rebuilt.
            return new FCPidAndPath(newTypeRegPid, fcFilePath);
        }

        /// <summary>
        /// The catalog is valid when its .dat file exists, its .hash file exists and is not empty,
        /// and the stored text equals the decimal string of the current HashSchemas value.
        /// </summary>
        private bool IsFeatureCatalogValid()
        {
            string fcFilePath = GetFeatureCatalogPath(QuadriDBOwner, QuadriDBProducer) + GetFeatureCatalogFileName();
            if (!File.Exists(fcFilePath))
            {
                return false;
            }
            string fcValidationFile = fcFilePath + ".hash";
            if (!File.Exists(fcValidationFile))
            {
                return false;
            }
            string hashCode = File.ReadAllText(fcValidationFile);
            if (string.IsNullOrEmpty(hashCode))
            {
                return false;
            }
            var newHashCode = HashSchemas();
            return (string.Format("{0}", newHashCode) == hashCode);
        }

        /// <summary>
        /// Adds BUGFIX_NUMBER to the string hash of each loaded schema's text. Remote schemas are
        /// read from their cache files and file schemas from their local paths, and missing files
        /// add nothing. Addition ignores order, so loading order does not change the result.
        /// </summary>
        private int HashSchemas()
        {
            int hashCode = BUGFIX_NUMBER;
            foreach (var sch in m_SchemasByLocation.Keys)
            {

                var pathName = UriToLocalFileName(sch);

                if (sch.StartsWith("file://"))
                {
                    var path = new Uri(sch);
                    pathName = path.LocalPath;                   
                }


                if (File.Exists(pathName))
                {
                    var file = File.ReadAllText(pathName);
                    hashCode += file.GetHashCode();
                }                
            }           
            return hashCode;
        }
        /// <summary>
        /// The name combines the schema list id, the format, and the catalog's version date and
        /// registry version, so a change in any of them points to a new file.
        /// </summary>
        private string GetFeatureCatalogFileName()
        {
            return string.Format("XSD2FeatureCatalog_{0}_{1}_{2}_{3}.dat", GenerateIdFromSchemaList(), m_Format,
                        Xsd2FeatureCatalog.GetVersionDate(), Xsd2FeatureCatalog.GetTypeRegistryVersion());
        }

        /// <summary>
        /// The catalog folder is LocalApplicationData\owner\producer\Typeregistre\, with a trailing
        /// backslash for appending the file name.
        /// </summary>
        private string GetFeatureCatalogPath(string quadriDBOwner, string quadriDBProducer)
        {
            return string.Format("{0}\\{1}\\{2}\\Typeregistre\\",
                System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), quadriDBOwner, quadriDBProducer);
        }

        /// <summary>
        /// Builds a non-negative id from the loaded schemas. Local files count by file name only,
        /// ignoring their folder, and others by absolute URI. The entries are sorted so that
        /// loading order does not matter.
        /// </summary>
        private int GenerateIdFromSchemaList()
        {
            List<String> entries = new List<string>();
            foreach (KeyValuePair<string, XmlSchema> pair in m_SchemasByLocation)
            {
                System.Uri location = new System.Uri(pair.Key);
                string schemaId = location.IsFile ? (new System.IO.FileInfo(location.LocalPath)).Name : location.AbsoluteUri;
	            entries.Add(schemaId);
            }
            entries.Sort();
            return Math.Abs(string.Join("", entries.ToArray()).GetHashCode());
        }

        /// <summary>
        /// Returns the first element member of the type whose short name equals shortName, or null
        /// when there is none.
        /// </summary>
        private XmlSchemaElement getElementMemberOfType(XmlSchemaType xsdType, string shortName)
        {
            foreach (XmlSchemaAnnotated element in XsdUtils.ExtractSchemaTypeMembers(xsdType))
            {
                if (element is XmlSchemaElement)
                {
                    XmlSchemaElement elem = element as XmlSchemaElement;
                    if (ToShortName(elem.QualifiedName) == shortName)
                    {
                        return elem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the schema type of the last element in the path. The path is first extended upward
        /// until its first element has a recorded type, found by raw name or by short name. The
        /// method then steps down one member per element and returns null when a member is missing.
        /// </summary>
        private XmlSchemaType parseTimeFindeElementTypePrivate(List<XmlElement> elementPath, string elementName)
        {
            XmlElement rootElement = elementPath[0];
            string nameOfRoot = this.ToShortName(rootElement);
            XmlSchemaType next = null;

            if (m_ElementTypes.ContainsKey(rootElement.Name))
            {
                next = m_ElementTypes[rootElement.Name];
            }
            else if (m_ElementTypes.ContainsKey(nameOfRoot))
            {
                next = m_ElementTypes[nameOfRoot];
            }
            else
            {
                elementPath.Insert(0, (rootElement.ParentNode as XmlElement));
                return this.parseTimeFindeElementTypePrivate(elementPath, elementName);
            }

            for (int i = 1; i < elementPath.Count; i++)
            {
                XmlSchemaElement member = getElementMemberOfType(next, this.ToShortName(elementPath[i]));
                if (member == null)
                {
                    return null;
                }
                // Each step takes the compiled type, then the inline type, then a lookup by type
                // name, the same order ResolveType uses.
                next = member.ElementSchemaType != null ? member.ElementSchemaType : member.SchemaType != null ? member.SchemaType : this.FindType(member.SchemaTypeName);
            }
            return next;
        }

        /// <summary>
        /// Entry point for instance documents: starts the upward-then-downward search from the
        /// element alone.
        /// </summary>
        public XmlSchemaType ParseTimeFindElementType(XmlElement element, string shortName)
        {
            List<XmlElement> elementPath = new List<XmlElement>();
            elementPath.Add(element);
            return this.parseTimeFindeElementTypePrivate(elementPath, shortName);
        }

    }
}
