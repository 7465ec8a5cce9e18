using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Core.UI;
using System.Reflection;
using log4net.Config;
using System.Xml;
using Beldalio.Core.IO.Xsd2FeatureCatalog;
using System.Xml.Linq;
using System.Collections;
using System.Diagnostics;
using Cyvovo.Beldalio.ImExBeldalio;

namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// GML import/export adapter. It also supplies the feature catalog through
    /// IDynamicFeatureCatalog, building it from the schemas named in the export settings or in the
    /// files being imported.
    /// </summary>
    public class Adapter : ImExNovapointFormatAdapterBase, IDynamicFeatureCatalog
    {
        #region Member varaibles
        private static log4net.ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private string m_FeatureCatalogFileName;
        private WriteOptions m_WriterOptions;
        #endregion

        #region XML Options
        private static String GML_READER_OPTIONS = "GmlReaderOptions";
        private static String TRUE_VALUE = Boolean.TrueString;
        private static String FALSE_VALUE = Boolean.FalseString;
        #endregion


        public Adapter()
        {
            m_Log.Debug("GML adapter created");
        }



        #region ImExNovapointFormatAdapterBase

        /// <summary>
        /// This method is used to get the format name that the adapter supports.
        /// For example if the adapter is for the LandXml format the return value should be "LandXml".
        /// </summary>
        /// <value></value>
        public override string SupportedFormatName
        {
            get 
            {
                string supportedFormatName = "GML";
                return supportedFormatName;
            }
        }

        /// <summary>
        /// This method is used to get a list of recomended extensions for the adapter.
        /// For example for the LandXml adapter this method would return ".xml;.lxml".
        /// </summary>
        /// <value></value>
        public override List<string> SupportedExtensions
        {
            get 
            {
                List<string> extensions = FormatExtensionsString("gml;xml");
                return extensions;
            }
        }

        /// <summary>
        /// This method indicated if the format support multi-select i.e. import of many files at the same time.
        /// </summary>
        /// <value></value>
        public override bool SupportMultiselect
        {
            get
            {
                // GML files are imported one at a time.
                return false;
            }
        }

        /// <summary>
        /// This method tells if there is a user interface for exporting the format.
        /// </summary>
        /// <returns></returns>
        public override bool HasWriterUserInterface()
        {
            return true;
        }

        /// <summary>
        /// This method tells if there is a user interface for importing the format.
        /// </summary>
        /// <returns></returns>
        public override bool HasReaderUserInterface()
        {
            return true;
        }

        /// <summary>
        /// This method tells if the coordinate reference system can be read before the import.
        /// </summary>
        /// <returns></returns>
        public override bool CanPreReadCrs()
        {
            // The coordinate reference system can be read from the file before import starts.
            return true;
        }


        public override bool HasCrsInFile()
        {
            return true;
        }

        /// <summary>
        /// This method gets called by Novapoint to start up the default user interface 
        /// for reading options. 
        /// If the adapter should use an external user interface - this method should start 
        /// up the external UserControl and immediately return true.
        /// If the adapter should use the options form already prepared in the dll 
        /// (as in the OptionsForm class) - this method should use this for user input 
        /// and return the result of the OptionsForm class ShowDialog method.
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public override bool ShowReaderUserInterface(ImExFormatAdapterOptionsBase options)
        {
            ReadOptions gmlOptions = null;
            GMLReaderSettingsEditor optionsEditor = null;
            GMLPreImport gmlReader = null;
            Exception ex = null;
            ShapeAttributeValueLists lists = null;

            try
            {
                gmlOptions = options as ReadOptions;
                // Attribute origin is forced to FromResource before the dialog opens. The editor
                // may change it, and the chosen value is copied back afterwards.
                gmlOptions.AttributeOrign = ReadOptionsBase.AttributeOrigns.FromResource;
                lists = base.readValueLists();

                if (gmlOptions.SerializedAdapterSpecificOptions != null && gmlOptions.SerializedAdapterSpecificOptions != string.Empty)
                {
                    XmlToAdapterOptions(gmlOptions);
                
                }

                gmlReader = new GMLPreImport();
                // The file's schema is read before the editor is built, so values found in the
                // file are already in the options when the dialog opens.
                gmlReader.ReadSchema(gmlOptions.FileInfo.FullName);

                gmlReader.UpdateDataFromFileToOptions(gmlOptions);
                optionsEditor = new GMLReaderSettingsEditor(gmlOptions, lists);
                if (optionsEditor != null && optionsEditor.ShowDialog() == DialogResult.OK)
                {
                    gmlOptions.FeatureExistance = optionsEditor.GeneralReadOptionsSettings.FeatureExistance;
                    gmlOptions.StartDate = optionsEditor.GeneralReadOptionsSettings.StartDate;
                    gmlOptions.EndDate = optionsEditor.GeneralReadOptionsSettings.EndDate;
                    gmlOptions.UndefinedElevation = optionsEditor.GeneralReadOptionsSettings.UndefinedElevation;
                    gmlOptions.ElevationDelta = optionsEditor.GeneralReadOptionsSettings.ElevationDelta;
                    gmlOptions.AttributeOrign = optionsEditor.GeneralReadOptionsSettings.AttributeOrign;

                    gmlOptions.Medium = optionsEditor.GeneralReadOptionsSettings.Medium;
                    gmlOptions.HeightReference = optionsEditor.GeneralReadOptionsSettings.HeightReference;
                    gmlOptions.HorizontalMeasureMethod = optionsEditor.GeneralReadOptionsSettings.HorizontalMeasureMethod;
                    gmlOptions.HorizontalAccuracy = optionsEditor.GeneralReadOptionsSettings.HorizontalAccuracy;
                    gmlOptions.Visibility = optionsEditor.GeneralReadOptionsSettings.Visibility;
                    gmlOptions.VerticalSameAsHorizontal = optionsEditor.GeneralReadOptionsSettings.VerticalSameAsHorizontal;
                    gmlOptions.VerticalMeasureMethod = optionsEditor.GeneralReadOptionsSettings.VerticalMeasureMethod;
                    gmlOptions.VerticalAccuracy = optionsEditor.GeneralReadOptionsSettings.VerticalAccuracy;
                    gmlOptions.Tolerance = optionsEditor.GeneralReadOptionsSettings.Tolerance;

                    // Settings are stored under the format name "GML". CreateReaderOptions
                    // restores them with GetLastReaderSettings when it gets no serialized string.
                    gmlOptions.StoreReaderSettings(SupportedFormatName);
                    gmlOptions.SerializedAdapterSpecificOptions = AdapterOptionsToXml(gmlOptions);
                    return true;
                }
                // On Cancel nothing is stored and the import does not proceed.
                return false;
            }
            catch (Exception e)
            {
                ex = e;
                Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(Resources.NotValidGMLFormat);
                Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// This method gets called by novapoint to start up the default user interface for exporting.
        /// If the adapter should use an external user interface - this method should start up 
        /// the external UserControl and immediately return true.
        /// If the adapter should use the options form already prepared in the dll 
        /// (as in the OptionsForm class) - this method should use this for user input 
        /// and return the result of the OptionsForm class ShowDialog method.
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public override bool ShowWriterUserInterface(ImExNovapointWriterOptions imExOptions)
        {
            WriteOptions gmlOptions = null;
            bool ret;
            GmlExportOptionsReader reader = null;
            m_Log.InfoFormat("XXX - ShowWriterUserInterface");
            gmlOptions = imExOptions as WriteOptions;
            reader = new GmlExportOptionsReader();

            // Order matters here. Stored settings are deserialized first, then the options file is
            // loaded on top, so the file's values win where both set something.
            if (gmlOptions.SerializedAdapterSpecificOptions != null && gmlOptions.SerializedAdapterSpecificOptions != string.Empty)
            {
                gmlOptions.DeserializeAdapterSpecificOptions();
            }
            if (imExOptions.OptionsFileName != null)
            {
                reader.Load(imExOptions.OptionsFileName, ref gmlOptions);
            }
            // The base class shows the editor that GetImportExportSettingsEditor builds.
            ret = base.ShowWriterUserInterface(imExOptions);
            if (ret)
            {
                m_Log.InfoFormat("GMLWriterSettingsEditor exited with OK");
                // Settings are re-serialized only on OK. On Cancel the serialized string keeps
                // whatever it held before the dialog.
                gmlOptions.SerializeAdapterSpecificOptions();
                m_Log.InfoFormat("SerializedAdapterSpecificOptions - " + gmlOptions.SerializedAdapterSpecificOptions);
            }
            else//return false
            {
                m_Log.InfoFormat("GMLWriterSettingsEditor exited with Cancel");
            }

            return ret;
        }

        /// <summary>
        /// Create a read options object depending on what format we handle.
        /// </summary>
        /// <param name="serializedAdapterOptions">
        /// It is possible to override existing settings for now. Can be removed
        /// _if_ the user interface should not be shown. If serializedAdapterOptions 
        /// equals null we use last savned settings and no other.
        /// </param>
        /// <returns></returns>
        public override ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions)
        {
            ReadOptions options = null;
            options = new ReadOptions();
            // A null or empty string falls back to the last stored reader settings for this
            // format.
            if (serializedAdapterOptions != null && serializedAdapterOptions != "")
            {
                options.SerializedAdapterSpecificOptions = serializedAdapterOptions;
                XmlToAdapterOptions(options);
                // Attribute origin is set after deserializing, so stored options cannot change it.
                options.AttributeOrign = ReadOptionsBase.AttributeOrigns.FromResource;
            }
            else
            {
                options.GetLastReaderSettings(this.SupportedFormatName);
            }
            return options;
        }

        /// <summary>
        /// Create a write options object depending on what format we handle.
        /// </summary>
        /// <param name="serializedAdapterOptions">
        /// We also assume that we have a string serialized xml option 
        /// post serializedAdapterOptions. This we need to read in some cases.
        /// </param>
        /// <returns></returns>
        public override ImExNovapointWriterOptions CreateWriterOptions(string serializedAdapterOptions)
        {
            // One writer options instance is cached per adapter and handed out again on later
            // calls. The caller receives the same object each time, not a copy.
            if (m_WriterOptions == null)
            {
                m_WriterOptions = new WriteOptions();
                m_WriterOptions.SerializedAdapterSpecificOptions = serializedAdapterOptions;
                m_WriterOptions.Deserialize(serializedAdapterOptions);
                m_WriterOptions.DeserializeAdapterSpecificOptions();
            }
            else
            {
                // Reset clears values from the previous export before the new settings are
                // applied. A null string leaves the reset defaults in place.
                m_WriterOptions.Reset();
                m_WriterOptions.SerializedAdapterSpecificOptions = serializedAdapterOptions;
                if (serializedAdapterOptions != null)
                {
                    m_WriterOptions.Deserialize(serializedAdapterOptions);
                    m_WriterOptions.DeserializeAdapterSpecificOptions();
                }
            }
            return m_WriterOptions;
        }
        public override ImExNovapointWriterOptions CreateWriterOptions()
        {
            if (m_WriterOptions == null)
            {
                m_WriterOptions = new WriteOptions();
            }
            // The options file name is refreshed on every call, so ShowWriterUserInterface sees
            // the adapter's current file.
            m_WriterOptions.OptionsFileName = OptionsFileName;

            return m_WriterOptions;
        }
        #endregion

        #region XML Methods
        public void XmlToAdapterOptions(ReadOptions options)
        {
            XmlReader reader = null;
            reader = XmlReader.Create(new StringReader(options.SerializedAdapterSpecificOptions));
        }
        public string AdapterOptionsToXml(ReadOptions options)
        {
            XmlWriter xmlWriter = null;
            StringWriter sw = null;
            string returnString = null;
            sw = new StringWriter();

            xmlWriter = XmlWriter.Create(sw);
            // Only an empty root element is written, giving a string like "<?xml version="1.0"
            // encoding="utf-16"?><GmlReaderOptions />". The encoding shows utf-16 because the
            // target is a StringWriter.
            xmlWriter.WriteStartElement(GML_READER_OPTIONS);

            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
            // Close must come before ToString, or the buffered output may be missing from the
            // string.
            xmlWriter.Close();
            sw.Flush();
            returnString = sw.ToString();
            return returnString;
        }

        #endregion
        #region IDynamicFeatureCatalog Members
        /// <summary>
        /// When used with IDynamicFeatureCatalog the implemented 
        /// importers and exporters themselves knows which feature 
        /// catalog it demands.
        /// </summary>
        public virtual void InstallOrUpdateFeatureCatalog()
        {
            global::Beldalio.Core.IO.Xsd2FeatureCatalog.GeographicXMLFormatSchemaProcessor.FCPidAndPath fcIdAndPath;
            System.Collections.Generic.IEnumerator<FileInfo> enumerator = null;
            GMLSchemaProcessor schemaProcessor = null;
            XmlDocument doc;
            FileInfo gmlFile;

            System.Xml.XmlException xmlException;

            string filename;
            Exception schemaException = null;

            fcIdAndPath = null;

            // With neither writer nor reader options there are no schemas to collect, so the
            // catalog is left as it is.
            if (m_WriterOptions == null && ReaderOptions == null)
                    return;

            schemaProcessor = new GMLSchemaProcessor();
            // add all files that has some schema declarations

            if (m_WriterOptions != null)
            {
                // An export with no schemas returns before the catalog step, so TypeRegistryID and
                // FeatureCatalogFileName keep their previous values.
                if (m_WriterOptions.Schemas == null || m_WriterOptions.Schemas.Count == 0) 
                    return;

                foreach (SchemaHolder thisSchema in m_WriterOptions.Schemas)
                {
                    // new Uri throws on a malformed or relative string. Each schema is tried on
                    // its own, so one bad entry is logged and the others are still added.
                    try
                    {
                        schemaProcessor.AddXsdSchemaLocation(new Uri(thisSchema.Schema));
                    }
                    catch (Exception e)
                    {
                        schemaException = e;
                        m_Log.ErrorFormat(Resources.InvalidSchemaURI + ": " + thisSchema + " exception:" + schemaException);
                    }
                }
            }
            else
            {
                enumerator = ReaderOptions.Files.GetEnumerator();

                using (enumerator)
                {
                    while (enumerator.MoveNext())
                    {
                        gmlFile = enumerator.Current;
                        try
                        {
                            filename = gmlFile.FullName;
                                
                            doc = new XmlDocument();
                            // Without a resolver, loading does not fetch external DTDs or
                            // entities. Schema references are only read from the document, not
                            // resolved here.
                            doc.XmlResolver = null;
                            doc.Load(filename);


                            schemaProcessor.AddSchemasInDocument(doc);
                        }
                        catch (XmlException x)
                        {
                            xmlException = x;
                            m_Log.ErrorFormat(String.Format(Resources.MaybeCorruptedFile, gmlFile.FullName) + ": " + xmlException.Message);
                            continue;
                        }
                    }
                }
            }

            fcIdAndPath = schemaProcessor.InstallOrUpdateFeatureCatalog();
            
            // A null result means no catalog was produced. The current registry id and catalog
            // path are kept.
            if (null == fcIdAndPath)
                return;

            TypeRegistryID = fcIdAndPath.Pid;
            FeatureCatalogFileName = fcIdAndPath.Path;
        }

        public virtual String FeatureCatalogFileName
        {
            get { return m_FeatureCatalogFileName; }
            set { m_FeatureCatalogFileName = value; }
        }
        public virtual string Owner
        {
            // The owner comes from the project default, not from the schemas.
            get { return Cyvovo.Novapoint.Core.QuadriProjectCreateArgs.DefaultOwner; }
        }
        public virtual string Producer
        {
            get { return "GML"; }
        }
        #endregion

        #region ISetting_Editor_Handler initiate

        protected override Cyvovo.Novapoint.Tools.ImExSettingsEditor GetImportExportSettingsEditor(Cyvovo.Novapoint.ImExNovapoint.ImExNovapointWriterOptions options)
        {
            GMLWriterSettingsEditor optionsEditor;
            ShapeAttributeValueLists lists;
            WriteOptions gmlOptions = null;

            lists = null;
            optionsEditor = null;
            gmlOptions = options as WriteOptions;


            lists = base.readValueLists();
            // The editor is only built here, not shown. The caller decides when to display it.
            optionsEditor = new GMLWriterSettingsEditor(gmlOptions, lists);

            return optionsEditor;
        }
        #endregion
    }
}
