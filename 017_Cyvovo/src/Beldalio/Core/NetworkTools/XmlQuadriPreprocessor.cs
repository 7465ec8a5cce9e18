using System;
using System.Reflection;
using System.Xml;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Utility class to parse the Quadri project xml file and provide some information
    /// </summary>
    public class XmlQuadriPreprocessor
    {
        /// <summary>
        /// Gets or sets the type id in the Quadri model
        /// </summary>
        public int FeatureTypeId { get; set; }

        private readonly XmlNamespaceManager m_nsMgr = new XmlNamespaceManager(new NameTable());

        /// <summary>
        /// Default constructor
        /// </summary>
        public XmlQuadriPreprocessor()
        {
            // Registers an empty prefix for the empty namespace, so the unprefixed XPath in Parse
            // matches only elements that declare no namespace.
            m_nsMgr.AddNamespace("", "");
        }

        /// <summary>
        /// Parse the Quadri xml input file
        /// </summary>
        /// <param name="xmlFile">The xml file name</param>
        public void Parse(string xmlFile)
        {
            // Reset first, so a missing file, a missing element, a missing attribute or a parse
            // failure all leave the id at 0 rather than at the value from an earlier call.
            FeatureTypeId = 0;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(xmlFile);
                // Only the first Feature directly under the Project root is read; any later
                // Feature elements are ignored.
                if (doc.SelectSingleNode("/Project/Feature", m_nsMgr) is XmlElement feature)
                {
                    if (feature.HasAttribute("typeId"))
                    {
                        // Convert.ToInt32 throws on non-numeric or out-of-range text; the catch
                        // below logs it and the id stays 0.
                        FeatureTypeId = Convert.ToInt32(feature.GetAttribute("typeId"));
                    }        
                }
            }
            catch(Exception ex)
            {
                // Every failure is logged and swallowed, so callers cannot tell a failed parse
                // from a file whose id is really 0.
                log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().Name).Error(ex.Message, ex);
            }
        }
    }
}
