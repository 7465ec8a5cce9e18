/*
 * Finds conversion files between model formats, lets the user pick one and applies it. Callers set
 * FileType or pass metadata, then call GetAvailableEncodings or GetAvailableEncodingsForModel.
 * These rebuild Encodings from the default conversion file first and then from the configured
 * files, skipping paths that are missing or already listed. SelectEncoding shows a modal dialog
 * and stores the picked path in SelectedEncoding, and ConvertObjectModel runs the chosen file
 * through a QuadriConverter and reports counts to the user. Source format, version, destination
 * format and the encoding list are instance state shared between these calls, so the order of
 * calls matters.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.IO;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    public class ConversionToolkit
    {
        /// <summary>
        /// Null when the args passed in are not ConversionArgs.
        /// </summary>
        private ConversionArgs m_ProcessArgs;
        /// <summary>
        /// Created with the user-defined conversion folder, which is null when that folder does not
        /// exist.
        /// </summary>
        private readonly ConversionFileManager m_ConversionFileManager;
        private string m_FileType;
        private string m_FileVersion;
        private string m_SourceFormat;
        private string m_DestinationFormat;
        /// <summary>
        /// Null until one of the search methods runs; GetDefaultEncoding clears this list, so it
        /// needs a search to have run first.
        /// </summary>
        private List<string> m_Encodings;
        /// <summary>
        /// Written only by SelectEncoding when a file was chosen, so it keeps the last chosen path
        /// through later searches.
        /// </summary>
        private string m_SelectedEncoding = "";

        // ReSharper disable once InconsistentNaming
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ConversionToolkit(IProcessArgs processArgs)
        {
            m_ProcessArgs = processArgs as ConversionArgs;
            // The static PrivateConversionFilesPath is read here, so the folder's existence is
            // checked once for each toolkit.
            m_ConversionFileManager=new ConversionFileManager{ MyConfigFilesFolder = PrivateConversionFilesPath };
        }

        /// <summary>
        /// Rebuilds Encodings for an import and returns whether any file was found;
        /// destinationFormat defaults to empty, which is how AutoselectConversionFile calls it.
        /// </summary>
        public bool GetAvailableEncodings(ImExMetadata metaData, string destinationFormat="")
        {
            // The road model file type keeps its fixed source format and version; any other type
            // is replaced by the metadata's format and version, so setting FileType beforehand
            // only matters in this case.
            if (m_FileType != null && m_FileType.ToUpper() == "NOVAPOINT ROAD MODEL")
            {
                m_SourceFormat = "NPGEN";
                m_FileVersion = "NP 17.10";
            }
            else
            {
                m_FileType = metaData.Format;
                m_FileVersion = metaData.Version;
                m_SourceFormat = m_FileType;
            }
            m_DestinationFormat = destinationFormat;
            m_Encodings = new List<string>();
            // The default file goes in first, so callers that take the first entry prefer it.
            AddDefaultEncoding();
            // Metadata format QUADRIG1, in any case, takes the TMG path, which may adjust source
            // format and version and keeps only files whose path contains the version.
            if (metaData.Format.ToUpper() == "QUADRIG1")
            {
                AddFormatEncodingForTMG();
            }
            else
            {
                AddFormatEncoding();
            }
            return m_Encodings.Count>0;
        }

        private void AddFormatEncoding()
        {
            ConversionFileFilter selectedConversionFile = new ConversionFileFilter(m_SourceFormat, m_DestinationFormat, m_FileVersion, null);
            var confFiles = NovapointConfiguration.GetConversionFiles(selectedConversionFile, false);
            if (!confFiles.Any())
            {
                m_Log.Debug($"No conversion files found for format {m_SourceFormat} and version {m_FileVersion}.");
            }
            // Adds each configured file that exists on disk and is not yet listed, comparing paths
            // case-insensitively; LINQ runs lazily, so each file is checked after earlier ones
            // were added and duplicates within confFiles are skipped too.
            foreach (var file in confFiles.Select(conversionFile => new {conversionFile, fileNotInList = !FileIsInList(conversionFile, m_Encodings)}).Where(a => File.Exists(a.conversionFile) && a.fileNotInList).Select(a => a.conversionFile))
            {
                m_Encodings.Add(file);
            }
        }

        private void AddFormatEncodingForTMG()
        {
            // Both values are passed by ref, so the helper may rewrite the source format and
            // version before the filter is built.
            ConversionFilesForm.TemporarySolutionForSettingTmgFormatAndVersion(ref m_SourceFormat, ref m_FileVersion);
            ConversionFileFilter selectedConversionFile = new ConversionFileFilter(m_SourceFormat, m_DestinationFormat, m_FileVersion, null);
            var confFiles = NovapointConfiguration.GetConversionFiles(selectedConversionFile, false);
            if (!confFiles.Any())
            {
                m_Log.Debug($"No conversion files found for format {m_SourceFormat} and version {m_FileVersion}.");
            }
            foreach (var file in confFiles.Select(conversionFile => new { conversionFile, fileNotInList = !FileIsInList(conversionFile, m_Encodings) }).Where(a => File.Exists(a.conversionFile) && a.fileNotInList).Select(a => a.conversionFile))
            {
                // A plain case-sensitive substring test on the whole path; with an empty version
                // every file passes.
                if (file.Contains(m_FileVersion))
                {
                    m_Encodings.Add(file);  
                }
            }
        }

        private void AddDefaultEncoding()
        {
            // The default may be null, and a path that is not on disk is also skipped.
            string defConvFile = m_ConversionFileManager.GetDefaultConversionFile(m_SourceFormat, m_DestinationFormat, m_FileVersion);
            if (defConvFile != null && File.Exists(defConvFile))
            {
                m_Encodings.Add(defConvFile);
            }
        }

        /// <summary>
        /// Used for model-to-model conversion: the version is cleared and the formats come from the
        /// arguments, leaving the stored source and destination formats unchanged.
        /// </summary>
        public bool GetAvailableEncodingsForModel(string sourceFormat, string destinationFormat, int typeregistryId)
        {
            m_FileVersion = "";
            m_Encodings = new List<string>();
            string defConvFile = m_ConversionFileManager.GetDefaultConversionFile(sourceFormat, destinationFormat, m_FileVersion);
            if (defConvFile != null && File.Exists(defConvFile))
            {
                m_Encodings.Add(defConvFile);
            }
            
            ConversionFileFilter selectedConversionFile = new ConversionFileFilter(sourceFormat, destinationFormat, m_FileVersion, null);
            List<string> confFiles = NovapointConfiguration.GetConversionFiles(selectedConversionFile, false);
            // Contains is case-sensitive and FileIsInList is case-insensitive; together they drop
            // any path already listed, whatever its case.
            foreach (string file in confFiles.Where(file => !m_Encodings.Contains(file) && File.Exists(file) && !FileIsInList(file, m_Encodings)))
            {
                m_Encodings.Add(file);
            }

            return m_Encodings.Count > 0;
        }

        private static bool FileIsInList(string fileToCheck, IEnumerable<string> files)
        {
            // An ordinal, case-insensitive match on the full path string, with no normalising of
            // separators or relative parts.
            return files.Any(file => fileToCheck.Equals(file, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Maps the extension case-insensitively: .sos or .SOSI gives SOSI, .dwg gives DWG, .gdd or
        /// .tmg gives Quadri; a null name, no extension or any other extension gives an empty
        /// string.
        /// </summary>
        public string GetFormat(string fileName)
        {
            if (fileName != null)
            {
                string extension = Path.GetExtension(fileName);
                if (extension != null)
                {
                    switch (extension.ToUpper())
                    {
                        case ".SOSI":
                        case ".SOS":
                            return "SOSI";
                        case ".DWG":
                            return "DWG";
                        case ".GDD":
                        case ".TMG":
                            return "Quadri";
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Shows the dialog modally over the main form and returns its result; SelectedEncoding
        /// changes only on OK with a selection, so callers check both.
        /// </summary>
        public DialogResult SelectEncoding(List<string> conversionFiles)
        {
            List<ConversionFileInfo> fileItemList = ConversionFileInfo.GetConversionFileInfo(conversionFiles);

            NewConversionFilesForm npConversionFileForm = new NewConversionFilesForm(fileItemList);
            // Show the window
            var v = npConversionFileForm.ShowDialog(ApplicationBase.Instance.MainForm);
            ConversionFileInfo chosenCf = null;
            if (v == DialogResult.OK)
            {
                chosenCf = npConversionFileForm.SelectedConversionFile;
            }
            if (chosenCf != null)
            {
                m_SelectedEncoding = chosenCf.FullFilename;
            }
            return v;
        }

        /// <summary>
        /// Replaces Encodings with just the default file for the stored formats and version; it
        /// returns false and leaves the list empty when there is no default.
        /// </summary>
        public bool GetDefaultEncoding()
        {
            m_Encodings.Clear();
            string defConvFile = m_ConversionFileManager.GetDefaultConversionFile(m_SourceFormat, m_DestinationFormat, m_FileVersion);
            if (defConvFile != null && File.Exists(defConvFile))
            {
                m_Encodings.Add(defConvFile);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first candidate, which is the default file when one exists, or null when
        /// none is found; no destination format is passed, so the search uses an empty one.
        /// </summary>
        public string AutoselectConversionFile(ImExMetadata metaData)
        {
            m_SourceFormat = metaData.Format;
            m_FileVersion = metaData.Version;

            if (GetAvailableEncodings(metaData)==false)
            {
                return null;
            }

            if (m_Encodings.Count <= 0)
            {
                return null;
            }
            
            return Encodings[0];
        }

        /// <summary>
        /// Returns false when the conversion file is missing or the conversion throws, and returns
        /// true without converting when either model is not a QuadriModel.
        /// </summary>
        public bool ConvertObjectModel(string conversionFile, ObjectModel sourceModel, ObjectModel destinationModel, bool autoDelete)
        {
            try
            {
                QuadriConverter conv = new QuadriConverter();
                QuadriConverterArgs args = new QuadriConverterArgs(conversionFile, autoDelete);
                args.ConversionFile = conversionFile;
                if (File.Exists(args.ConversionFile))
                {
                    QuadriModel source = sourceModel as QuadriModel;
                    QuadriModel dest = destinationModel as QuadriModel;
                    if (source != null)
                    {
                        // Feature counts are taken before Convert, so ReportConversionResult can
                        // work out how many features were added.
                        int origSourceFeaturesCount = source.Project.GetFeatureCount();
                        if (dest != null)
                        {
                            int origDestFeaturesCount = dest.Project.GetFeatureCount();
                            conv.Convert(sourceModel, destinationModel, args);
                            ReportConversionResult(sourceModel, destinationModel, origSourceFeaturesCount,
                                origDestFeaturesCount);
                        }
                    }
                }
                else
                {
                    m_Log.ErrorFormat("Conversion file '{0}' not found!", args.ConversionFile);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged to the user log with the file name and to the debug log
                // with its details, then swallowed.
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(string.Format(Resources.FailedToConvert, conversionFile));
                m_Log.Error($"{Resources.FailedToConvert}", ex);
                return false;
            }
            return true;
        }

        private static void ReportConversionResult(ObjectModel sourceModel,
            ObjectModel destinationModel, int originalSourceFeatures, int originalDestinationFeatures)
        {
            QuadriModel destModel = destinationModel as QuadriModel;
            QuadriModel srcModel = sourceModel as QuadriModel;
            if (destModel == null)
            {
                return;
            }

            if (srcModel == null)
            {
                return;
            }

            // Added features count as converted and the rest of the source as not converted; for
            // example, a source of 10 and a destination going from 5 to 12 gives 7 converted and 3
            // not converted.
            int numberOfSuccessfullyConvertedObjects = destModel.Project.GetFeatureCount() - originalDestinationFeatures;
            int numberOfNonConvertedObjects = originalSourceFeatures - numberOfSuccessfullyConvertedObjects;

            UiStatusbar statusBar = ApplicationBase.Instance.UI.StatusbarManager.Statusbar;
            // Only a positive gain shows the success text; zero or a negative gain shows the
            // failure text.
            statusBar.Text = numberOfSuccessfullyConvertedObjects > 0 ? Resources.Conversion_successful : Resources.Conversion_failed;

            // A negative gain logs nothing here, because none of the three branches matches it.
            if (numberOfSuccessfullyConvertedObjects == 0)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(Resources.No_objects_were_converted);
            }
            else if (numberOfSuccessfullyConvertedObjects == 1)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(Resources.one_object_was_successfully_converted);
            }
            else if (numberOfSuccessfullyConvertedObjects > 0)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(
                    string.Format(Resources.Objects_were_successfully_converted, numberOfSuccessfullyConvertedObjects));
            }

            // if the source model is writable always report on the non converted objects
            if (srcModel.Project.IsWriteable() && numberOfNonConvertedObjects == 1)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(Resources.one_object_was_not_converted);
            }
            else if (srcModel.Project.IsWriteable() && numberOfNonConvertedObjects > 0)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(
                    string.Format(Resources.Objects_were_not_converted, numberOfNonConvertedObjects));
            }
        }

        public void UpdateTasksWithSelectedEncoding(string selectedEncoding, ObjectModel model)
        {
        }

        public string FileType
        {
            get { return m_FileType;}
            // Uppercases the value and derives source format and version: "sos" gives SOSI with an
            // empty version, the road model type gives NPGEN with its fixed version, and anything
            // else becomes its own source format; a null value throws on ToUpper.
            set 
            {
                m_FileType = value.ToUpper();
                if (m_FileType == "NOVAPOINT ROAD MODEL")
                {
                    m_SourceFormat = "NPGEN";
                    m_FileVersion = "NP 17.10";
                }
                else if (m_FileType == "SOS")
                {
                    m_SourceFormat = "SOSI";
                    m_FileVersion = "";
                }
                else
                {
                    m_SourceFormat = m_FileType;
                    m_FileVersion = "";
                }
            }
        }

        public List<String> Encodings
        {
            get { return m_Encodings; }
            // The setter replaces the list reference, and the search methods replace it again with
            // a fresh list.
            set { m_Encodings = value; }
        }

        public string SelectedEncoding
        {
            get
            {
                return m_SelectedEncoding;
            }
        }

        /// <summary>
        /// Returns the user-defined conversion folder only if it exists; when it does not, or when
        /// the path helper throws, it logs and returns null.
        /// </summary>
        private static string PrivateConversionFilesPath
        {
            get
            {
                try
                {
                    string folder = FilePathHelper.PathFeatureConversionUserDefined();
                    if (Directory.Exists(folder))
                    {
                        return folder;
                    }
                    else
                    {
                        m_Log.Debug("Userdefined conversion folder don't exist! " + folder);
                    }
                }
                catch (Exception)
                {
                    m_Log.Warn("FilePathHelper not initialized. Unless you are in a unit test, this is a problem.");
                }
                return null;
            }
        }

    }
}
