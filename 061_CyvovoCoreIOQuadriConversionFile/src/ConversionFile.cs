/*
 * Holds a conversion file as one XML document and exposes it through typed views. Settings live as
 * attributes on the root element, and each mapping table is wrapped over a child of the root by
 * Init. Init runs both from the constructor, over an empty ConversionFile root, and after Load
 * reads a file. Property setters and table edits change this one DOM, which Save writes back with
 * tab indentation.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Wraps a conversion file's XML document together with the table objects built over it; call
    /// Load, or use the fresh instance, before reading the tables.
    /// </summary>
    public class ConversionFile
    {
        #region members
        /// <summary>
        /// The whole conversion document; every table field below is built from an element obtained
        /// from this document's root, and the guarded properties treat a null DOM or root as "no
        /// value".
        /// </summary>
        protected XmlDocument m_xmlDom;
        protected DefaultAttributeTable m_defAttrTable;
        protected Feature2FeatureTable m_F2FTable;
        protected FA2FeatureWithDeafultValuesTable m_F2FWithDefaultTable;
        protected FeatureAttribute2FeatureAttributeTable m_FA2FATable;
        protected SpatialAttribute2SpatialAttributeTable m_SA2SATable;
        protected LocationalAttribute2LocationalAttributeTable m_LA2LATable;
        protected DefaultFeatureConversion m_DefaultConversion;
        protected AssociationTable m_assocTable;
        protected NetElement2FeatureTable m_netelement2FeatureTable;
        protected string m_sourceFormat;
        #endregion

        #region constructive/destructive methods
        /// <summary>
        /// Initializes a new instance of the ConversionFile class.
        /// </summary>
        public ConversionFile()
        {
            // Starts from a document whose root is an empty ConversionFile element, so Init and
            // the root-attribute properties have a root to work on before any file is loaded.
            m_xmlDom = new XmlDocument();
            m_xmlDom.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<ConversionFile>\n" +
                "</ConversionFile>");
            m_sourceFormat = "generic";
            this.Init();
        }
        /// <summary>
        /// Drops the DOM and most table wrappers; Load calls this first so nothing from an earlier
        /// file survives if the new one fails to load.
        /// </summary>
        public void Clear()
        {
            m_xmlDom = null;
            m_defAttrTable = null;
            m_F2FTable = null;
            m_assocTable = null;
            m_F2FWithDefaultTable = null;
            m_FA2FATable = null;
            m_SA2SATable = null;
            m_DefaultConversion = null;
            m_netelement2FeatureTable = null;
        }
        /// <summary>
        /// Rebuilds the table wrappers from the current root; run after m_xmlDom is replaced,
        /// otherwise the tables would still point into the old document.
        /// </summary>
        protected bool Init()
        {
            XmlEntry xmlE = new XmlEntry(m_xmlDom.DocumentElement);
            m_defAttrTable = new DefaultAttributeTable(xmlE.getChild("DefaultAttributeTable"));
            m_F2FTable = new Feature2FeatureTable(xmlE.getChild("Feature2FeatureTable"));
            m_F2FWithDefaultTable = new FA2FeatureWithDeafultValuesTable(xmlE.getChild("FA2FeatureWithDeafultValuesTable"));
            m_FA2FATable = new FeatureAttribute2FeatureAttributeTable(xmlE.getChild("FeatureAttribute2FeatureAttributeTable"));
            m_SA2SATable = new SpatialAttribute2SpatialAttributeTable(xmlE.getChild("SpatialAttribute2SpatialAttributeTable"));
            m_LA2LATable = new LocationalAttribute2LocationalAttributeTable(xmlE.getChild("LocationalAttribute2LocationalAttributeTable"));
            m_assocTable = new AssociationTable(xmlE.getChild("AssociationTable"));
            m_netelement2FeatureTable = new NetElement2FeatureTable(xmlE.getChild("NetElement2FeatureTable"));
            // The default conversion is wrapped only when the root already has that child, so
            // HasDefaultFeatureConversion tells whether the loaded XML declared one.
            if (xmlE.hasChild("DefaultFeatureConversion"))
                m_DefaultConversion = new DefaultFeatureConversion(xmlE.getChild("DefaultFeatureConversion"));
            return true;
        }
        /// <summary>
        /// Returns false when the file does not exist or cannot be read or parsed, leaving the
        /// state Clear set up; returns Init's result otherwise.
        /// </summary>
        public bool Load(string conversionFile)
        {
            // Clear saved information
            this.Clear();

            if (System.IO.File.Exists(conversionFile) == false)
                return false;

            // Any IO or XML parse exception is caught here and reported as false rather than
            // thrown.
            try
            {
                using (StreamReader sr = File.OpenText(conversionFile))
                {
                    // A new document is created before parsing, so a parse failure leaves an empty
                    // document whose DocumentElement is null.
                    m_xmlDom = new XmlDocument();
                    m_xmlDom.Load(sr);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Load file
            return this.Init();
        }
        #endregion

        #region properties
        /// <summary>
        /// Root-attribute text properties follow one pattern: GetAttribute yields an empty string
        /// when the attribute is absent, and a missing DOM or root also yields empty on get and
        /// makes set do nothing.
        /// </summary>
        public string Description
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("desc");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("desc", value);
                }
            }
        }
        public string Name
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("name");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("name", value);
                }
            }
        }
        public string SourceFeatureCatalog
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("sourceFeatureCatalog");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("sourceFeatureCatalog", value);
                }
            }
        }
        public string DestinationFeatureCatalog
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("destinationFeatureCatalog");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("destinationFeatureCatalog", value);
                }
            }
        }
        public string SourceFormat
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("sourceFormat");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("sourceFormat", value);
                }
            }
        }
        public string SourceVersion
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("sourceVersion");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("sourceVersion", value);
                }
            }
        }
        public string DestinationFormat
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("destinationFormat");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("destinationFormat", value);
                }
            }
        }
        public string DestinationVersion
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return m_xmlDom.DocumentElement.GetAttribute("destinationVersion");
                }
                return string.Empty;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("destinationVersion", value);
                }
            }
        }
        /// <summary>
        /// The flag is true only when the attribute equals "true" ignoring case; the setter writes
        /// bool.ToString(), "True" or "False", which reads back correctly through that
        /// case-insensitive compare.
        /// </summary>
        public bool IsDebug
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return string.Compare("true", m_xmlDom.DocumentElement.GetAttribute("debug"), true) == 0;
                }

                return false;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("debug", value.ToString());
                }
            }
        }
        public bool IsMatchSameTypeId
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return string.Compare("true", m_xmlDom.DocumentElement.GetAttribute("matchSameTypeId"), true) == 0;
                }

                return false;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("matchSameTypeId", value.ToString());
                }
            }
        }
        public bool IsDeleteSourceIfMatchSameTypeId
        {
            get
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    return string.Compare("true", m_xmlDom.DocumentElement.GetAttribute("deleteSourceIfMatchSameTypeId"), true) == 0;
                }

                return false;
            }

            set
            {
                if (m_xmlDom != null && m_xmlDom.DocumentElement != null)
                {
                    m_xmlDom.DocumentElement.SetAttribute("deleteSourceIfMatchSameTypeId", value.ToString());
                }
            }
        }
        /// <summary>
        /// Retrieves the CultureInfo defined in the Conversion File.
        /// Returns the current culture if no locale is defined,
        /// and the invariant culture if the locale is blank or unknown.
        /// </summary>
        public static System.Globalization.CultureInfo FindCulture(System.Xml.XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;

            // Works from the root of the node's owning document, so any node of the conversion
            // document gives the same culture.
            if (doc.DocumentElement.HasAttribute("locale"))
            {
                string localeName = doc.DocumentElement.GetAttribute("locale");

                // A present but blank locale, e.g. locale="  ", selects the invariant culture
                // rather than the current one.
                if (localeName != null && localeName.Trim() == string.Empty)
                {
                    return System.Globalization.CultureInfo.InvariantCulture;
                }

                try
                {
                    // An unknown name throws from GetCultureInfo and is mapped to the invariant
                    // culture below.
                    return System.Globalization.CultureInfo.GetCultureInfo(localeName);
                }
                catch (Exception)
                {
                    return System.Globalization.CultureInfo.InvariantCulture;
                }
            }
            return System.Globalization.CultureInfo.CurrentCulture;
        }
        /// <summary>
        /// Retrieves the CultureInfo defined in the Conversion File.
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                return FindCulture(m_xmlDom.DocumentElement);
            }
            // Null removes the locale, so the getter falls back to the current culture; setting
            // InvariantCulture writes its empty Name, which FindCulture reads back as invariant.
            set
            {
                if (value == null)
                    m_xmlDom.DocumentElement.RemoveAttribute("locale");
                else
                    m_xmlDom.DocumentElement.SetAttribute("locale", value.Name);
            }
        }
        /// <summary>
        /// Reads through XmlUtilities.getAttribute with true as the last argument; the setter
        /// writes "True" or "False" independent of the current culture.
        /// </summary>
        public bool ConvertAllSubmodel
        {
            get
            {
                return XmlUtilities.getAttribute(m_xmlDom.DocumentElement, "convertAllSubmodel", true);
            }
            set
            {
                m_xmlDom.DocumentElement.SetAttribute("convertAllSubmodel", value.ToString(CultureInfo.InvariantCulture));
            }
        }
        /// <summary>
        /// An explicit upgradeCurve2DesignCurve attribute decides when present; otherwise the
        /// answer is derived from DestinationFormat.
        /// </summary>
        public bool UpgradeCurveToDesignCurve
        {
            get
            {
                XmlElement root = m_xmlDom.DocumentElement;
                if (root != null && root.HasAttribute("upgradeCurve2DesignCurve"))
                    return string.Compare(root.GetAttribute("upgradeCurve2DesignCurve"), "true", true) == 0;

                //
                // Ovewrite with format knowledge
                // This won't be saved in the conversion file
                //
                string format = this.DestinationFormat;
                // Case-insensitive match on the listed format names, or any destination format
                // that parses as a GUID: destinationFormat="landxml" gives true, an unlisted name
                // gives false, and an empty format gives false because it matches no name and is
                // not a GUID.
                return string.Compare(format, "QuadriG1", true) == 0
                    || string.Compare(format, "QuadriModel", true) == 0
                    || string.Compare(format, "GENIO", true) == 0
                    || string.Compare(format, "LandXml", true) == 0
                    || string.Compare(format, "IFC", true) == 0
                    || string.Compare(format, "GML", true) == 0
                    || System.Guid.TryParse(format, out Guid _);
            }
            set
            {
                m_xmlDom.DocumentElement.SetAttribute("upgradeCurve2DesignCurve", value.ToString(CultureInfo.InvariantCulture));
            }
        }
        /// <summary>
        /// Comma-separated list on the root; a missing or whitespace-only attribute gives null, not
        /// an empty array.
        /// </summary>
        public string[] EnableEventHandler
        {
            get
            {
                string val = m_xmlDom.DocumentElement.GetAttribute("enableEventHandler");
                if (string.IsNullOrWhiteSpace(val))
                    return null;
                // Items are not trimmed, so "a, b" yields "a" and " b".
                return val.Split(',');
            }
            set
            {
                // Null or empty removes the attribute, matching the getter's null result.
                if (value == null || value.Length == 0)
                    m_xmlDom.DocumentElement.RemoveAttribute("enableEventHandler");
                else
                    m_xmlDom.DocumentElement.SetAttribute("enableEventHandler", string.Join(",", value));
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Writes the current DOM, including edits made through the table wrappers, to the given
        /// path.
        /// </summary>
        public void Save(string conversionFile)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Disabling character checking lets the writer emit text without rejecting characters
            // that are invalid in XML.
            settings.CheckCharacters = false;
            settings.Indent = true;
            settings.IndentChars = "\t";
            // CloseOutput lets Close below release the file stream the writer opened from the
            // path.
            settings.CloseOutput = true;
            // Each attribute goes on its own line, which keeps the many root settings readable in
            // the saved file.
            settings.NewLineOnAttributes = true;

            XmlWriter writer = XmlWriter.Create(conversionFile, settings);
            m_xmlDom.Save(writer);
            writer.Close();
        }
        /// <summary>
        /// The table accessors return the wrappers built by the last Init; they are null after
        /// Clear or a Load that failed before Init.
        /// </summary>
        public Feature2FeatureTable Feature2FeatureTable
        {
            get
            {
                return m_F2FTable;
            }
        }
        public DefaultAttributeTable DefaultAttributeTable
        {
            get
            {
                return m_defAttrTable;
            }
        }
        public FA2FeatureWithDeafultValuesTable FA2FeatureWithDeafultValuesTable
        {
            get
            {
                return m_F2FWithDefaultTable;
            }
        }

        public FeatureAttribute2FeatureAttributeTable FeatureAttribute2FeatureAttributeTable
        {
            get
            {
                return m_FA2FATable;
            }
        }
        public SpatialAttribute2SpatialAttributeTable SpatialAttribute2SpatialAttributeTable
        {
            get
            {
                return m_SA2SATable;
            }
        }
        public LocationalAttribute2LocationalAttributeTable LocationalAttribute2LocationalAttributeTable
        {
            get
            {
                return m_LA2LATable;
            }
        }
        public AssociationTable AssociationTable
        {
            get
            {
                return m_assocTable;
            }
        }
        public NetElement2FeatureTable Netelement2FeatureTable
        {
            get
            {
                return m_netelement2FeatureTable;
            }
        }
        /// <summary>
        /// Specify whether the tag DefaultFeatureConversion is defined or not
        /// </summary>
        public bool HasDefaultFeatureConversion
        {
            get
            {
                return m_DefaultConversion != null;
            }
        }
        /// <summary>
        /// Null unless the loaded XML had the element or CreateDefaultConversion was called.
        /// </summary>
        public DefaultFeatureConversion DefaultFeatureConversion
        {
            get
            {
                return m_DefaultConversion;
            }
        }
        /// <summary>
        /// Reuses an existing default conversion, otherwise wraps the DefaultFeatureConversion
        /// child of the root, then writes both values to it.
        /// </summary>
        public void CreateDefaultConversion(int featureTypeId, bool keepAttributes)
        {
            if (m_DefaultConversion == null)
            {
                XmlEntry xmlE = new XmlEntry(m_xmlDom.DocumentElement);
                m_DefaultConversion = new DefaultFeatureConversion(xmlE.getChild("DefaultFeatureConversion"));
            }
            m_DefaultConversion.FeatureTypeId = featureTypeId;
            m_DefaultConversion.KeepAttributes = keepAttributes;
        }
        /// <summary>
        /// Removes the first DefaultFeatureConversion child of the root and clears the field, so
        /// HasDefaultFeatureConversion turns false.
        /// </summary>
        public void DeleteDefaultConversion()
        {
            System.Xml.XmlNode node = m_xmlDom.DocumentElement.SelectSingleNode("DefaultFeatureConversion");
            if (node != null)
                m_xmlDom.DocumentElement.RemoveChild(node);
            m_DefaultConversion = null;
        }
        #endregion
    }
}
