/*
 * Chooses which conversion file to apply when a model is converted, imported or exported, and
 * wraps a ConversionToolkit that is built once for each instance. The constructor builds
 * ConversionArgs from the service manager and passes them to a new toolkit, so both share one user
 * logger, options manager and data manager. Each policy derives the active model's format name
 * from its feature catalogue and asks the toolkit to refill its Encodings list. It then takes the
 * single match, opens the toolkit's selection dialog when there are several, or logs an error when
 * there are none. The toolkit holds Encodings, FileType and the selected file as state, so each
 * policy refreshes them before reading them.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.UI;
using log4net;
using Cyvovo.Novapoint.Properties;
using static Cyvovo.Novapoint.Tools.ConvertModelTool;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    public class ConversionPolicies
    {
        #region CLASS MEMBERS
        // ReSharper disable once InconsistentNaming
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 
        #endregion CLASS MEMBERS

        private readonly IServiceManager m_ServiceManager;
        private readonly ConversionToolkit m_ConvToolkit;
        private readonly ConversionArgs m_ConvArgs;
        
        public ConversionPolicies(IServiceManager serviceManager)
        {
            if (serviceManager == null)
            {
                throw new ArgumentNullException("serviceManager");
            }
            m_ServiceManager = serviceManager;
            // The args must exist before the toolkit is made, because CreateConversionToolkit
            // receives them through the ConvArgs property, which reads m_ConvArgs.
            m_ConvArgs = CreateConversionArgs(serviceManager);
            m_ConvToolkit = CreateConversionToolkit(ConvArgs);
        }

        public ConversionToolkit ConvToolkit
        {
            get { return m_ConvToolkit; }
        }

        public ConversionArgs ConvArgs
        {
            get { return m_ConvArgs; }
        }

        #region conversion policies
        /// <summary>
        /// A policy for selecting an encoding for the target conversion model.
        /// This policy relies on getting conversion formats from toolkit.   
        /// </summary>
        public string SelectConversionModelPolicy(string destinationFormat)
        {
            // An empty result means no file was chosen; callers get it on cancel, when nothing
            // matches, and on OK without a selection.
            string conversionFile = string.Empty;
            // This is the source format here; when no QuadriModel is active it is an empty string,
            // and that is still passed on to the toolkit.
            string sourceFormat = GetActiveQuadriModelFormatName();
            // Refills ConvToolkit.Encodings with the default file for this format pair, then the
            // configured files, with the version cleared; 0 is passed as the registry id argument.
            ConvToolkit.GetAvailableEncodingsForModel(sourceFormat, destinationFormat, 0);
            // Exactly one candidate is taken without asking the user, and the choice is announced
            // in the error log.
            if (ConvToolkit.Encodings.Count == 1)
            {
                conversionFile = ConvToolkit.Encodings[0];
                ShowConversionFileProcessInfo(conversionFile);
            }
            else if (ConvToolkit.Encodings.Count > 0)
            {
                // With several candidates a modal dialog opens; the toolkit writes
                // SelectedEncoding only when the user confirms a file.
                var res = ConvToolkit.SelectEncoding(ConvToolkit.Encodings);
                if (res == DialogResult.Cancel)
                {
                    // Cancel returns the empty string silently, without the error logging of the
                    // other failure branches.
                    return conversionFile;
                }
                // SelectedEncoding keeps the last file chosen in any earlier dialog on this
                // toolkit, because SelectEncoding writes it only when a file was picked.
                if (res == DialogResult.OK && ConvToolkit.SelectedEncoding != null)
                {
                    conversionFile = ConvToolkit.SelectedEncoding;
                    ShowConversionFileProcessInfo(conversionFile);
                }
                else
                {
                    // Reached on any dialog result other than OK or Cancel, or on OK with a null
                    // selection; the message goes to the args' error log and, as Fatal, to the
                    // user logger.
                    ConvArgs.ErrorLog.Error(Resources.ConversionPoliciesNoApplicableConversionFile);
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(Resources.ConversionPoliciesNoApplicableConversionFile);
                }
            }
            else
            {
                // No candidate at all, so the same error and fatal messages are logged and the
                // empty string is returned.
                ConvArgs.ErrorLog.Error(Resources.ConversionPoliciesNoApplicableConversionFile);
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(Resources.ConversionPoliciesNoApplicableConversionFile);
            }
            return conversionFile;
        }

        /// <summary>
        /// A policy for choosing a conversion to apply while importing a source model to NP.
        /// </summary>
        /// <param name="imExMeta">Metadata of the file being imported.</param>
        public string SelectConversionFilePolicy(ImExMetadata imExMeta)
        {
            if (imExMeta == null)
            {
                throw new ArgumentNullException("imExMeta");
            }
            string conversionFile = string.Empty;
            // For an import the active model is the target, so its format name becomes the
            // destination format.
            string destinationFormat = GetActiveQuadriModelFormatName();
            // The toolkit is assigned in the constructor; if it were null, the method would return
            // an empty string without logging anything.
            if (ConvToolkit != null)
            {
                string extension = Path.GetExtension(imExMeta.Filename);
                if (extension != null)
                {
                    // Path.GetExtension keeps the leading dot, so Substring(1) drops it; for
                    // "road.sos" FileType becomes "SOS", which the setter maps to source format
                    // SOSI with an empty version.
                    ConvToolkit.FileType = extension.Substring(1);
                }
                // GetAvailableEncodings overwrites FileType, source format and version from
                // imExMeta unless FileType is the road model type, so the extension only steers
                // that one case.
                ConvToolkit.GetAvailableEncodings(imExMeta, destinationFormat);
                if (ConvToolkit.Encodings.Count == 1)
                {
                    conversionFile = ConvToolkit.Encodings[0];
                    ShowConversionFileProcessInfo(conversionFile);
                    m_Log.DebugFormat("Found 1 conversion file {0}", conversionFile);
                }
                else if (ConvToolkit.Encodings.Count > 0)
                {
                    m_Log.DebugFormat("Found multiple conversion files! See list below..");
                    foreach (string convFile in ConvToolkit.Encodings)
                    {
                        m_Log.DebugFormat("Conversion file {0}", convFile);
                    }
                    // Unlike SelectConversionModelPolicy, a file picked here is not announced
                    // through ShowConversionFileProcessInfo.
                    var res = ConvToolkit.SelectEncoding(ConvToolkit.Encodings);

                    if (res == DialogResult.Cancel)
                    {
                        // A cancel is logged as Info rather than as an error, and the empty string
                        // is returned.
                        ConvArgs.ErrorLog.Info(Resources.ConversionFileSelectionCancelled);
                    }
                    else if (res == DialogResult.OK && ConvToolkit.SelectedEncoding != null)
                    {
                        conversionFile = ConvToolkit.SelectedEncoding;
                    }
                    else 
                    {
                        ConvArgs.ErrorLog.Error(Resources.ConversionPoliciesNoApplicableConversionFile);
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(Resources.ConversionPoliciesNoApplicableConversionFile);
                    }
                }
                else
                {
                    ConvArgs.ErrorLog.Error(Resources.ConversionPoliciesNoApplicableConversionFile);
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(Resources.ConversionPoliciesNoApplicableConversionFile);
                }
            }
            return conversionFile;
        }
        
        /// <summary>
        /// Returns every candidate conversion file without prompting, or an empty collection when
        /// there is no toolkit.
        /// </summary>
        public Collection<string> GetAvailableConversionFilePolicies(ImExMetadata imExMeta, ProcessType mode)
        {
            if (imExMeta == null)
            {
                throw new ArgumentNullException("imExMeta");
            }
            Collection<string> availableConversionFiles = new Collection<string>();
            if (ConvToolkit == null)
            {
                return availableConversionFiles;
            }

            string destinationFormat = string.Empty;
            string sourceFormat = "";
            // On import the active model's format name is the one passed on and the file extension
            // sets FileType; on export the metadata's original format is passed on instead.
            if (mode==ProcessType.Import)
            {
                sourceFormat = GetActiveQuadriModelFormatName();
                string extension = Path.GetExtension(imExMeta.Filename);
                if (extension != null)
                {
                    ConvToolkit.FileType = extension.Substring(1);
                }
            }
            else if (mode==ProcessType.Export)
            {
                sourceFormat = imExMeta.Format;
                // On export the caller's imExMeta.Format is overwritten with the active model's
                // format, so the toolkit treats the active model as the source; FileType gets the
                // same name.
                imExMeta.Format = GetActiveQuadriModelFormatName();
                ConvToolkit.FileType = GetActiveQuadriModelFormatName();
            }
            // The second argument is the toolkit's destination format, so it is the active model
            // on import and the original metadata format on export; any other mode passes an empty
            // string.
            ConvToolkit.GetAvailableEncodings(imExMeta, sourceFormat);
            // The candidates are copied into a new Collection, so the result stays independent of
            // the toolkit's Encodings list when later calls clear or replace it.
            foreach (string encoding in ConvToolkit.Encodings)
            {
                availableConversionFiles.Add(encoding);
            }
            return availableConversionFiles;
        } 
        #endregion //conversion policies

        #region Protected helpers
        protected IServiceManager ServiceManager
        {
            get { return m_ServiceManager; }
        }

        /// <summary>
        /// The options manager is fetched with "as", so it is null when the service returns nothing
        /// or returns another type.
        /// </summary>
        private static ConversionArgs CreateConversionArgs(IServiceSupplier serviceManager)
        {
            // The user logger is keyed by this class, so messages the toolkit writes through
            // ErrorLog also appear under it.
            ConversionArgs convArgs = new ConversionArgs
            {
                ApplicationOptions = serviceManager.GetService(typeof (Core.UI.ApplicationOptionsManager)) as
                    Core.UI.ApplicationOptionsManager,
                ErrorLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType),
                DataManager = ApplicationBase.DataManager
            };
            return convArgs;
        }

        private static ConversionToolkit CreateConversionToolkit(IProcessArgs args)
        {
            ConversionToolkit convToolkit = new ConversionToolkit(args);
            return convToolkit;
        }
        private void ShowConversionFileProcessInfo(string conversionFile)
        {
            // The test is case-insensitive through ToUpper; any path containing SOSI_STANDARD gets
            // the standard message, and any other path is appended to the generic message.
            if (conversionFile.ToUpper().Contains("SOSI_STANDARD"))
            {
                ConvArgs.ErrorLog.Info(Resources.UsingStandardSosiConversionFile);
            }
            else
            {
                ConvArgs.ErrorLog.Info(Resources.UsingConversionFile + ": " + conversionFile);
            }
        } 
        #endregion protected helpers

        #region Private helpers
        /// <summary>
        /// Returns the feature catalogue's Standard when it is set, and an empty string when the
        /// active model is not a QuadriModel.
        /// </summary>
        private static string GetActiveQuadriModelFormatName()
        {
            QuadriModel qm = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (qm != null)
            {
                string standard = qm.Project.FeatureCatalogue.Standard;
                if (!String.IsNullOrEmpty(standard))
                {
                    return standard;
                }

                // Tested in order: ids of 1900 or above return QuadriModel at once and 496 returns
                // Nvdb; for example 2000 gives QuadriModel and 100 falls through to Unknown.
                int persistentId = qm.Project.FeatureCatalogue.PersistentId;
                if (persistentId >= 1900)
                {
                    return "QuadriModel";
                }
                if (persistentId == 496)
                {
                    return "Nvdb";
                }
                if (persistentId == 9001)
                {
                    return "Dwg";
                }
                if (persistentId == 9002)
                {
                    return "KOF";
                }
                if (persistentId == 9003)
                {
                    return "LandXML";
                }
                if (persistentId == 9004)
                {
                    return "Unknown";
                }
                if (persistentId == 9005)
                {
                    return "Sosi";
                }
                if (persistentId == 9006)
                {
                    return "Unknown";
                }
                if (persistentId == 9007)
                {
                    return "DelimitedText";
                }
                if (persistentId == 9008)
                {
                    return "Unknown";
                }
                if (persistentId == 9009)
                {
                    return "Unknown";
                }
                if (persistentId == 9010)
                {
                    return "Unknown";
                }
                if (persistentId == 9011)
                {
                    return "Unknown";
                }
                if (persistentId == 9012)
                {
                    return "Unknown";
                }
                return "Unknown";
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens a window of the given type for the model.</summary>
        public UiWindowBase OpenWindowForModel(ObjectModel model, string windowType, FormOpenEventArgs args)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // The definition is looked up by type name; when none matches, no window is opened and
            // null is returned.
            UiWindowManager windowManager = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition windowDefinition = windowManager.FindWindowDefinitionByType(windowType);
            UiWindowBase createdWindow = null;
            if (windowDefinition != null)
            {
                // When args names a window to sit beside, the new window is placed next to it,
                // otherwise it opens on its own; args is dereferenced without a check, so callers
                // pass a non-null value.
                createdWindow = args.BesideWindow != null ? NovapointCreator.Instance.OpenNewWindowBeside(windowDefinition, model, Resources.PreviewText, args) : NovapointCreator.Instance.OpenNewWindow(windowDefinition, model, Resources.PreviewText);
                // Blocks the calling thread for four seconds after opening, before the window is
                // returned.
                System.Threading.Thread.Sleep(4000);
            }
            return createdWindow;
        }

        /// <summary>
        /// Counts task definitions other than the import process task and the project root; for
        /// example, a tree holding only those two yields false.
        /// </summary>
        public bool HasTasksToConvert(QuadriModel sourceModel)
        {
            long nTasksFound = 0;
            foreach (QuadriTaskType task in sourceModel.TaskTree.TaskIndex.All)
            {
                QuadriTaskDefinition taskDef = task as QuadriTaskDefinition;
                if (taskDef != null && taskDef.TaskTypeTag != "ImportProcessTask" && taskDef.TaskTypeTag != "ProjectRoot")
                {
                    nTasksFound++;
                }
            }
            if (nTasksFound > 0)
            {
                // A true result is also recorded in ConvArgs, and this method never resets the
                // flag to false.
                ConvArgs.HasTasksToConvert = true;
            }
            return nTasksFound > 0;
        }
        #endregion

    }
}
