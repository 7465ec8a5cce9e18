/*
 * Holds the Geopackage export settings: the target feature catalog, given either as an installed
 * catalog or as a template Geopackage to install, plus the wrapper options handed to the writer.
 * The settings round-trip through a small XML string that stores the catalog by its persistent id,
 * or the template by its path. Reset and Deserialize look up the installed catalogs through
 * GlobalSettings, so their results depend on which catalogs are installed at the time they run.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using Cyvovo.Novapoint.Core;
using ImExBeldalioWriterOptions = Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    /// <summary>
    /// Options for the Geopackage writer
    /// </summary>
    public class WriteOptions : ImExBeldalioWriterOptions
    {
        #region  Construction/Destroying
        public override void Dispose()
        {
        }
        #endregion

        #region Operations
        /// <summary>
        /// Sets all settings to default values
        /// </summary>
        public override void Reset()
        {
            // Defaults are the first installed catalog for this owner and producer and no
            // template; an empty or null list leaves no catalog selected.
            base.Reset();
            var list = GlobalSettings.GetAvailableTypeRegistries();
            SelectedFeatureCatalog = list?.FirstOrDefault();
            TemplateGpkgFile = null;
        }
        #endregion

        #region Properties
        protected WriteOptionsWrapper m_gpkgOptions = new WriteOptionsWrapper();
        public WriteOptionsWrapper GpkgOptions => m_gpkgOptions;

        /// <summary>
        /// Target feature schema selected by the user
        /// </summary>
        public FeatureCatalogueInfo SelectedFeatureCatalog { get; set; }
        /// <summary>
        /// Geopackage file that has to be installed as feature schema
        /// </summary>
        public string TemplateGpkgFile { get; set; }

        /// <summary>
        /// Returns true if required settings are specified, else False.
        /// </summary>
        public override bool IsSettingsOk
        {
            get
            {
                // The settings are valid only if the base check passes and a target is known: a
                // selected catalog, or a template path that exists, so a template pointing at a
                // deleted file with no catalog gives false.
                if (base.IsSettingsOk)
                {
                    if (SelectedFeatureCatalog != null)
                        return true;
                    else if (!string.IsNullOrEmpty(TemplateGpkgFile) && System.IO.File.Exists(TemplateGpkgFile))
                        return true;
                }
                return false;
            }
        }
        #endregion

        #region Serialization and deserialization
        /// <summary>
        /// Serializes write options to XML format.
        /// </summary>
        /// <returns>Write options in XML format.</returns>
        public override string Serialize()
        {
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    xw.WriteStartElement("Gpkg");  //Gpkg root element
                    xw.WriteStartElement("FeatureCatalog");
                    // At most one attribute is written, and a selected catalog takes precedence;
                    // with neither set the FeatureCatalog element is written empty.
                    if (SelectedFeatureCatalog != null)
                    {
                        // The id is written as text and read back with int.TryParse in
                        // Deserialize.
                        xw.WriteAttributeString("fcId", SelectedFeatureCatalog.PersistentId.ToString());
                    }
                    else if (!string.IsNullOrEmpty(TemplateGpkgFile))
                    {
                        xw.WriteAttributeString("template", TemplateGpkgFile);
                    }
                    xw.WriteEndElement();  //FeatureCatalog
                    xw.WriteEndElement();  // Gpkg
                    xw.Close();
                }
                sw.Flush();
                return sw.ToString();
            }
        }

        /// <summary>
        /// Read the options from an XMl string
        /// </summary>
        /// <param name="s">Options in XML format</param>
        /// <returns>Success</returns>
        public override bool Deserialize(string s)
        {
            // A blank string resets to the defaults and returns false, even when those defaults
            // would pass IsSettingsOk.
            if (string.IsNullOrWhiteSpace(s))
            {
                Reset();
                return false;
            }
            var sr = new StringReader(s);
            var rd = XmlReader.Create(sr);
            // The catalog is cleared before parsing, so a string without a usable fcId leaves none
            // selected; TemplateGpkgFile is not cleared and keeps its earlier value unless a
            // template attribute replaces it.
            SelectedFeatureCatalog = null;
            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element && "FeatureCatalog" == rd.Name && rd.HasAttributes)
                {
                    for (int i = 0; i < rd.AttributeCount; i++)
                    {
                        rd.MoveToAttribute(i);
                        switch (rd.Name)
                        {
                            case "fcId":
                                int id = 0;
                                // An id that is not an integer skips to the next attribute, and
                                // the catalog stays null.
                                if (!int.TryParse(rd.Value, out id))
                                    continue;
                                // An id that matches no installed catalog leaves the selection
                                // null and keeps the template; a match clears any template.
                                SelectedFeatureCatalog = GlobalSettings.GetAvailableTypeRegistries()?.FirstOrDefault(fc => fc.PersistentId == id);
                                if (SelectedFeatureCatalog != null)
                                    TemplateGpkgFile = null;
                                break;
                            case "template":
                                TemplateGpkgFile = rd.Value;
                                break;
                        }
                    }
                    // Returns the reader from the attributes to the element, so the Read loop goes
                    // on from the right node.
                    rd.MoveToElement();
                }
            }
            // The result is the validation outcome, so well-formed XML naming a catalog that is no
            // longer installed returns false.
            return IsSettingsOk;
        }
        #endregion
    }
}
