/*
 * Plugs Geopackage import and export into the import/export framework. It builds reader and writer
 * options from serialized strings, shows the settings dialogs, and decides which feature catalog
 * becomes the type registry. CreateWriterOptions keeps the writer options it builds, so
 * InstallOrUpdateFeatureCatalog can fall back on them when no reader options are set. Reader
 * options win: each input file is turned into an installed catalog. Otherwise the writer's
 * selected catalog or its template Geopackage decides. Catalogs are installed and looked up under
 * the owner and producer taken from GlobalSettings.
 */
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO.Geopackage;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using log4net;
using Cyvovo.Beldalio.ImportExport.GPKG.Properties;
using Cyvovo.Beldalio.Tools;
using Cyvovo.Beldalio.ImExBeldalio;
using Cyvovo.Novapoint.Tools;
using ImExBeldalioFormatAdapterBase = Cyvovo.Novapoint.ImExNovapoint.ImExNovapointFormatAdapterBase;
using ImExBeldalioWriterOptions = Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions;

namespace Cyvovo.Beldalio.ImportExport.GPKG
{
    #region Adapter
    public class Adapter : ImExBeldalioFormatAdapterBase, IDynamicFeatureCatalog
    {
        #region Construction
        public Adapter() : base()
        {
            // Library initialisation runs on every construction, before any other member of the
            // adapter can be used.
            InitLibrary.EnsureInit();
        }
        #endregion

        #region Properties
        public override string SupportedFormatName => "Geopackage";
        public override List<string> SupportedExtensions => FormatExtensionsString("gpkg");

        protected string m_fcFileName;                              // File name of feature catalog (full path)
        public string FeatureCatalogFileName
        {
            get
            {
                return m_fcFileName;
            }
            set
            {
                m_fcFileName = value;
            }
        }
        /// <summary>
        /// Set only by CreateWriterOptions and null until then, in which case
        /// InstallOrUpdateFeatureCatalog has no writer branch to take.
        /// </summary>
        private WriteOptions m_writerOptions;

        /// <summary>
        /// Owner and Producer together name the place where catalogs are installed, and both are
        /// passed to every install and directory lookup below.
        /// </summary>
        public string Owner => GlobalSettings.Owner;
        public string Producer => GlobalSettings.Producer;
        #endregion

        #region Operations
        /// <summary>
        /// The raw string is kept alongside the parsed values; a blank string makes Deserialize
        /// return false and leaves the GPKG reader defaults untouched.
        /// </summary>
        public override ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions = "")
        {
            var options = new ReadOptions();
            options.SerializedAdapterSpecificOptions = serializedAdapterOptions;
            options.Deserialize(serializedAdapterOptions);
            return options;
        }

        public void InstallOrUpdateFeatureCatalog()
        {
            if (ReaderOptions != null)
            {
                var readoptions = (ReadOptions)ReaderOptions;
                // Each input file is converted and installed in turn, overwriting TypeRegistryID
                // and FeatureCatalogFileName, so with several files the values of the last file
                // remain.
                foreach (var inFileInfo in ReaderOptions.Files)
                {
                    var wrapper = new FeatureCatalogWrapper();
                    string fcFileName = null;
                    // The wrapper reports the installed catalog's file name back through the ref
                    // argument.
                    TypeRegistryID = wrapper.MakeFeatureCatalogFromGeopackageAndInstall(inFileInfo.FullName, Owner, Producer, readoptions.GpkgOptions, ref fcFileName);
                    FeatureCatalogFileName = fcFileName;
                }
            }
            else if (m_writerOptions != null)
            {
                // A selected catalog takes precedence over a template; its file name is built as
                // its Name inside the installed directory for this owner and producer.
                if (m_writerOptions.SelectedFeatureCatalog != null)
                {
                    TypeRegistryID = m_writerOptions.SelectedFeatureCatalog.PersistentId;
                    var dir = FeatureCatalogWrapper.GetInstalledDir(Owner, Producer);
                    FeatureCatalogFileName = System.IO.Path.Combine(dir, m_writerOptions.SelectedFeatureCatalog.Name);
                }
                else if (!string.IsNullOrEmpty(m_writerOptions.TemplateGpkgFile) && System.IO.File.Exists(m_writerOptions.TemplateGpkgFile))
                {
                    string fcFileName = null;
                    var wrapper = new FeatureCatalogWrapper();
                    TypeRegistryID = wrapper.MakeFeatureCatalogFromGeopackageAndInstall(m_writerOptions.TemplateGpkgFile, Owner, Producer, m_writerOptions.GpkgOptions, ref fcFileName);
                    FeatureCatalogFileName = fcFileName;
                }
            }
        }

        public override bool HasWriterUserInterface()
        {
            return true;
        }
        public override bool HasReaderUserInterface()
        {
            return true;
        }
        public override bool CanPreReadCrs()
        {
            return true;
        }

        public override bool HasCrsInFile()
        {
            return true;
        }
        /// <summary>
        /// Show exporter settings dialog.
        /// </summary>
        /// <param name="options">Exporter settings.</param>
        /// <returns>True if OK, else False.</returns>
        public override bool ShowWriterUserInterface(ImExBeldalioWriterOptions options)
        {
            // The dialog receives this same WriteOptions instance; only on OK is the serialized
            // string refreshed, so Cancel leaves SerializedAdapterSpecificOptions as it was.
            var writerOptions = (WriteOptions)options;
            var dialog = new WriterSettingsEditor(writerOptions);
            if (dialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                options.SerializedAdapterSpecificOptions = writerOptions.Serialize();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Show the  importer settings dialog.
        /// </summary>
        /// <param name="options">Importer settings.</param>
        /// <returns>True if OK, else False.</returns>
        public override bool ShowReaderUserInterface(ImExFormatAdapterOptionsBase options)
        {
            var valueList = readValueLists();
            ReadOptions readOptions = options as ReadOptions;
            var dialog = new ReaderSettingEditor(readOptions, valueList);
            if (dialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                // On OK the options are serialized and also stored under the format name
                // "Geopackage".
                readOptions.SerializedAdapterSpecificOptions = readOptions.Serialize();
                readOptions.StoreReaderSettings(SupportedFormatName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty string means no saved settings, so the reader options keep their defaults.
        /// </summary>
        public override ImExFormatAdapterOptionsBase CreateReaderOptions()
        {
            return CreateReaderOptions(string.Empty);
        }

        /// <summary>
        /// An empty string makes WriteOptions.Deserialize call Reset, which selects the first
        /// installed catalog, if there is one.
        /// </summary>
        public override ImExBeldalioWriterOptions CreateWriterOptions()
        {
            return CreateWriterOptions(string.Empty);
        }

        public override ImExBeldalioWriterOptions CreateWriterOptions(string serializedAdapterOptions)
        {
            // Each call replaces the cached instance, so InstallOrUpdateFeatureCatalog later works
            // with the most recently created writer options.
            m_writerOptions = new WriteOptions();
            m_writerOptions.SerializedAdapterSpecificOptions = serializedAdapterOptions;
            m_writerOptions.Deserialize(serializedAdapterOptions);
            return m_writerOptions;
        }
        #endregion
    }
    #endregion
}
