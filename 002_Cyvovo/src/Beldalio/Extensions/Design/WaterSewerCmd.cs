/*
 * Runs an external support executable found under the application path and reads the XML it
 * produces. With /MAKE_FILE it turns a water and sewer project file into a project-info document
 * in a temporary file. With /PIPE_VOLUME_SUBTRACTION it writes a volume file for one task GUID,
 * which is passed as base64. The project-info document supplies configuration file paths and
 * Trench elements, and each Trench element becomes a trench task. The quantity report path lets
 * the user choose trenches and runs the volume subtraction for each one. It then fills one
 * QuantityReportInfo per trench from a WSQuantityHelper and passes the list to the report builder.
 * The only shared state is the logger and the attribute-name constants.
 */
namespace Cyvovo.Beldalio.Extensions.Design
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using log4net;
    using Cyvovo.Core;
    using Cyvovo.Core.UI.Progress;
    using Cyvovo.Beldalio.Core;
    using Cyvovo.Beldalio.Core.IO;
    using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
    using Cyvovo.Novapoint.Extensions.Design.Handlers;
    using Cyvovo.Beldalio.Extensions.Design.Tools;
    using Cyvovo.Novapoint.Core.IO;
    using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
    using Cyvovo.Novapoint.Extensions.Design.Tools;
    using Cyvovo.Novapoint.Core;
    using AppBase = Cyvovo.Core.Application.ApplicationBase;
    using Beldalio = Cyvovo.Novapoint.Novapoint;

    /// <summary>
    /// Class with functions for the Quadri interface against the WaterSewer dotnet DLL-utility
    /// </summary>
    internal static class WaterSewerCmd
    {
        #region Private static members:
        /// <summary>
        /// Attribute for source files directory
        /// </summary>
        private const string ATTR_SOURCE_DIRECTORY = "sourcedirectorypath";

        /// <summary>
        /// Attribute for name
        /// </summary>
        private const string ATTR_NAME = "name";

        /// <summary>
        /// Attribute for road modelpath
        /// </summary>
        private const string ATTR_ROAD_MODEL = "roadmodel";

        /// <summary>
        /// Attributes names
        /// </summary>
        private const string ATTR_RELATIVE_PATH = "RelativePath";

        /// <summary>
        /// member for holding log4net logger
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets path to WaterSewer application
        /// </summary>
        /// <returns>WaterSewer install path</returns>
        private static string GetWaterSewerExePath()
        {
            // The path is the application path plus a fixed relative path to the support
            // executable; FileInfo only normalises it to a full path, and the file need not exist.
            FileInfo wsDriverInfo = new FileInfo(Path.Combine(Cyvovo.Core.Application.EnvironmentBase.AppPath, "NP_Acad\\Binaries\\NpWsDCMSupport.exe"));
            return wsDriverInfo.FullName;
        }

        #endregion

        /// <summary>
        /// Checks if the WaterSewer utility exe exists
        /// </summary>
        /// <returns>True if it's there</returns>
        public static bool IsWaterSewerExeExist()
        {
            // Checked at call time only; the other methods check again before they use the
            // executable.
            return File.Exists(GetWaterSewerExePath());
        }

        /// <summary>
        /// Checks if a condition is true
        /// </summary>
        /// <param name="taskGUID">The task GUID</param>
        /// <param name="model">The model</param>
        /// <returns>True if a condition is true</returns>
        public static bool IsTrenchCalculated(string taskGUID, QuadriModel model)
        {
            bool res = false;

            // An empty GUID or a null model gives false without any query; taskGUID itself must
            // not be null, because Length is read before any other check.
            if (taskGUID.Length == 0 || model == null)
                return res;

            WSQuantityHelper wsHelper = new WSQuantityHelper();
            wsHelper.Model = model;

            // The returned feature set is scanned below for one specific feature type.
            QuadriFeatureSet featureSet = wsHelper.QueryTrenchAndCalculationBasis(taskGUID);

            for (int i = 0; i < featureSet.Count; i++)
            {
                // The loop stops at the first feature whose type id equals 1750026, so one match
                // is enough for true; an empty feature set leaves the result false.
                if (featureSet.GetItem(i).FeatureTypeId == 1750026)
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Gets XmlDocument containing WaterSewer project info
        /// </summary>
        /// <param name="wsProjectXmlFile">WS project .xml file</param>
        /// <returns>XmlDocument containing WaterSewer project info</returns>
        public static XmlDocument GetExistingWaterSewerProjectInfo(string wsProjectXmlFile)
        {
            if (wsProjectXmlFile == null)
                throw new ArgumentNullException("wsProjectXmlFile");

            // The project file is checked before the executable, so a missing input is reported as
            // an argument error rather than a missing utility.
            if (!File.Exists(wsProjectXmlFile))
                throw new ArgumentException("Water Sewer project file not found", "wsProjectXmlFile");

            string expath = GetWaterSewerExePath();
            // If the executable is missing, the error is logged and then thrown as
            // FileNotFoundException, so the caller never gets a partial result.
            if (!File.Exists(expath))
            {
                m_Log.ErrorFormat("File: {0} doesn't exist!", expath);
                throw new FileNotFoundException("Water Sewer project reader utility not found", expath);
            }

            // GetTempFileName creates an empty file, and the utility writes its output into that
            // file.
            string destination = Path.GetTempFileName();
            // MakeFile blocks until the utility exits and never reads its exit code, so loading
            // the file below is the only check that the run succeeded.
            MakeFile(expath, wsProjectXmlFile, destination);

            XmlDocument existingProjectInfo = new XmlDocument();
            // If the utility left the temporary file empty or malformed, Load throws XmlException
            // and nothing is returned.
            existingProjectInfo.Load(destination);

            if (existingProjectInfo.DocumentElement == null)
                throw new InvalidOperationException("Water Sewer project reader utility didn't make a valid result.");

            return existingProjectInfo;
        }

        /// <summary>
        /// Gets XmlDocument containing WaterSewer project info
        /// </summary>
        /// <param name="wsProjectXmlFile">WS project .xml file</param>
        /// <returns>XmlDocument containing WaterSewer project info</returns>
        public static XmlDocument GetExistingWaterSewerProjectInfoTest(string wsProjectXmlFile)
        {
            if (wsProjectXmlFile == null)
                throw new ArgumentNullException("wsProjectXmlFile");

            if (!File.Exists(wsProjectXmlFile))
                throw new ArgumentException("Water Sewer project file not found", "wsProjectXmlFile");

            XmlDocument existingProjectInfo = new XmlDocument();
            existingProjectInfo.Load("C:\\Data\\TestData\\WS\\KursV2Ws_WsProjectInfo.xml");

            if (existingProjectInfo.DocumentElement == null)
                throw new InvalidOperationException("Water Sewer project reader utility didn't make a valid result.");

            return existingProjectInfo;
        }

        /// <summary>
        /// Gets the miscellaneous WaterSewer project files
        /// </summary>
        /// <param name="existingProjectInfo">Existing project info Xml</param>
        /// <returns>An array of files</returns>
        public static string[] GetMiscProjectFiles(XmlDocument existingProjectInfo)
        {
            if (existingProjectInfo == null)
                throw new ArgumentNullException("existingProjectInfo");

            if (existingProjectInfo.DocumentElement == null)
                throw new ArgumentException("Has no root element", "existingProjectInfo");

            // GetAttribute returns an empty string when the attribute is absent, and Path.Combine
            // then leaves each relative path unchanged.
            string projectSourceDir = existingProjectInfo.DocumentElement.GetAttribute(ATTR_SOURCE_DIRECTORY);
            // The XPath is absolute, so nodes are found only when the root element is WsModel.
            XmlNodeList configNodes = existingProjectInfo.SelectNodes("/WsModel/Configuration/Files/File");

            List<string> configFiles = new List<string>(configNodes == null ? 0 : configNodes.Count);

            if (configNodes != null)
            {
                foreach (XmlElement configNode in configNodes)
                {
                    string relativePath = Path.Combine(projectSourceDir, configNode.GetAttribute(ATTR_RELATIVE_PATH));
                    // This collapses the "\.\" segment that Combine leaves when a relative path
                    // starts with ".\"; for example, "C:\proj" and ".\cfg\a.xml" become
                    // "C:\proj\cfg\a.xml".
                    relativePath = relativePath.Replace("\\" + ".\\", "\\");
                    // Only files that exist are returned and missing ones are only logged as
                    // warnings, so the array can be shorter than the number of File nodes.
                    if (File.Exists(relativePath))
                        configFiles.Add(relativePath);
                    else
                        m_Log.WarnFormat("WS config file '{0}' not found", relativePath);
                }
            }

            // convert from List<string> to string[]
            return configFiles.ToArray();
        }

        /// <summary>
        /// Gets IntegratedModelXml with Subtraction between pipes in trench and the trench
        /// </summary>
        /// <param name="taskGUID">The GUID of the running task</param>
        /// <returns>Path to the Integrated Model Xml file</returns>
        public static string GetPipeVolumeSubtraction(string taskGUID)
        {
            // GetTempFileName creates an empty file, and adding ".xml" to its path gives a
            // different, unused path that the utility writes to.
            string outputFile = Path.GetTempFileName() + ".xml";
            // If the support executable is missing, RunNpWsDCMSupport only logs and returns, so
            // the returned path may point to a file that does not exist.
            PipeVolumeSubtraction(taskGUID, outputFile);
            return outputFile;
        }

        /// <summary>
        /// Generate quantity report
        /// </summary>
        /// <param name="wsTaskGUID">Selcted TaskGUID</param>
        /// <param name="wsTaskName">Selected Task Name</param>
        /// <param name="model">The model</param>
        public static void GenerateWsQuantityReport(string wsTaskGUID, string wsTaskName, QuadriModel model)
        {
            TrenchSelectionOptions opts = new TrenchSelectionOptions();

            WSQuantityHelper wsHelper = new WSQuantityHelper();
            wsHelper.Model = model;
            // Every trench of the task is offered in the dialog; opts.Selection holds the user's
            // choice once the dialog closes.
            List<Trench> trenches = wsHelper.GetTrenches(wsTaskGUID);

            foreach (Trench tr in trenches)
                opts.AllTrenches.Add(new TrenchTask() { Name = tr.Name, GUID = tr.GUID });

            TrenchSelectionControl trenchSelectMenu = new TrenchSelectionControl(opts);
            // The report runs only when the dialog returns OK, and the task name, not a trench
            // name, becomes the report title.
            if (trenchSelectMenu.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                GenerateQuantityReport(opts.Selection, wsTaskName, model);
        }

        /// <summary>
        /// Generates the quantity report according to the selected trenches in the view.
        /// </summary>
        /// <param name="trenchGuid">The GUID of the trench to run the report for</param>
        /// <param name="trenchName">The Name of the trench, will be used for the Report title</param>
        /// <param name="model">The model</param>
        public static void GenerateQuantityReport(string trenchGuid, string trenchName, QuadriModel model)
        {
            List<TrenchTask> selection = new List<TrenchTask>();
            // A one-element selection lets the single-trench call share the multi-trench report
            // path.
            selection.Add(new TrenchTask() { Name = trenchName, GUID = trenchGuid });

            GenerateQuantityReport(selection, trenchName, model);
        }

        /// <summary>
        /// The user picks the report options first; if ExecuteReportControl returns null, no
        /// external process is started and no report is built.
        /// </summary>
        private static void GenerateQuantityReport(List<TrenchTask> trenches, string taskName, QuadriModel model)
        {
            WSQuantityHelper wsHelper = new WSQuantityHelper();
            wsHelper.Model = model;
            GenerateReportHandler handler = new GenerateReportHandler();
            GenerateReportOptions opts = handler.ExecuteReportControl(GenerateReportHandler.WsConfig);

            if (opts != null)
            {
                List<QuantityReportInfo> trenchData = new List<QuantityReportInfo>();

                foreach (TrenchTask trench in trenches)
                {
                    QuantityReportInfo info = new QuantityReportInfo();

                    // The utility runs once per trench and blocks, and the new volume file path is
                    // set on the shared helper before the queries and segment generation for this
                    // trench.
                    string volumeFile = GetPipeVolumeSubtraction(trench.GUID);
                    wsHelper.VolumeFilePath = volumeFile;

                    info.AlignmentFeature = wsHelper.GetReferenceAlignment(trench.GUID);
                    info.InterestingFeatures = wsHelper.QueryTrenchAndCalculationBasis(trench.GUID);
                    info.AlignmentLength = wsHelper.GetAlignmentLength(trench.GUID);
                    // Stationing always starts at 0 for every trench, whatever its alignment
                    // length.
                    info.StartStationOfAlign = 0d;
                    info.SegmentationList = new List<BuildQuanitySegmentData>();
                    info.ExternalSegmentValues = CreateExternalSegmentValues();
                    info.PipeVolumes = new List<double>();
                    info.TrenchName = trench.Name;
                    info.TaskGUID = trench.GUID;

                    // The segments supply the From, To and section name for the segmentation list,
                    // together with the per-segment values below.
                    List<TrenchVolumeSegment> segments = wsHelper.GenerateSegments(trench.GUID);

                    // Each segment appends exactly one entry to SegmentationList, PipeVolumes and
                    // each of the three external value lists, so all of them stay index-aligned;
                    // three segments give three entries in each.
                    foreach (TrenchVolumeSegment segment in segments)
                    {
                        BuildQuanitySegmentData segmentation = new BuildQuanitySegmentData();
                        segmentation.From = segment.From;
                        segmentation.To = segment.To;
                        segmentation.StationFormat = segment.SectionName;
                        info.SegmentationList.Add(segmentation);
                        info.PipeVolumes.Add(segment.Volume);

                        AddExternalSegmentValues(info.ExternalSegmentValues, segment);
                    }

                    trenchData.Add(info);
                }

                // The trenches appear in the report in selection order, and the last argument is
                // passed as null.
                QuantityServiceWrapper.BuildQuantityReport(opts.Template, taskName, trenchData, null);
            }
        }

        /// <summary>
        /// The three keys must match those used in AddExternalSegmentValues, because that method
        /// indexes them directly.
        /// </summary>
        private static Dictionary<string, List<double>> CreateExternalSegmentValues()
        {
            Dictionary<string, List<double>> dict;
            dict = new Dictionary<string, List<double>>();
            dict.Add("Volume", new List<double>());
            dict.Add("PctCutInFill", new List<double>());
            dict.Add("PctCutInSoil", new List<double>());
            return dict;
        }

        private static void AddExternalSegmentValues(Dictionary<string, List<double>> externalSegmentValues, TrenchVolumeSegment segment)
        {
            // A dictionary that was not built by CreateExternalSegmentValues would throw
            // KeyNotFoundException at these indexers.
            externalSegmentValues["Volume"].Add(segment.Volume);
            externalSegmentValues["PctCutInFill"].Add(segment.PercentageCutInFill);
            externalSegmentValues["PctCutInSoil"].Add(segment.PercentageCutInSoil);
        }

        /// <summary>
        /// Copies the configuration files to the desired folder
        /// </summary>
        /// <param name="exe">The exe file</param>
        /// <param name="wsProjectXmlFile">The XML file</param>
        /// <param name="outputDir">Path to the output directory</param>
        /// <param name="xmlFile">The params xml file</param>
        private static void CopyWaterSewerConfigurationFiles(string exe, string wsProjectXmlFile, string outputDir, string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // A load failure is logged and swallowed; the document then has no root element,
                // and only the warning in the else branch follows.
                doc.Load(xmlFile);
            }
            catch (XmlException e)
            {
                m_Log.Error("Failed to read WS model XML file!", e);
            }

            if (doc.DocumentElement != null)
            {
                string sourceDir = string.Empty;
                // When the attribute is absent, sourceDir stays empty, and CopyRelativePathFiles
                // then copies nothing.
                if (doc.DocumentElement.HasAttribute(ATTR_SOURCE_DIRECTORY))
                {
                    sourceDir = doc.DocumentElement.GetAttribute(ATTR_SOURCE_DIRECTORY);
                }

                XmlNodeList files = doc.SelectNodes("/WsModel/Configuration/Files/File");
                if (files != null)
                {
                    CopyRelativePathFiles(files, sourceDir, outputDir);
                }
            }
            else
            {
                m_Log.WarnFormat("Failed to copy WaterSewer model config files!");
            }
        }

        /// <summary>
        /// Copies relative path files
        /// </summary>
        /// <param name="files">The files to copy</param>
        /// <param name="sourceDir">The source directory</param>
        /// <param name="outputDir">The output directory</param>
        private static void CopyRelativePathFiles(XmlNodeList files, string sourceDir, string outputDir)
        {
            // A blank source directory means nothing is copied and nothing is logged.
            if (files != null && !string.IsNullOrWhiteSpace(sourceDir))
            {
                foreach (XmlElement file in files)
                {
                    string relativePath = file.GetAttribute(ATTR_RELATIVE_PATH);
                    FileInfo sourceInfo = new FileInfo(Path.Combine(sourceDir, relativePath));

                    if (sourceInfo.Exists)
                    {
                        // The destination keeps the same relative layout under outputDir; for
                        // example, "cfg\a.xml" is copied to outputDir\cfg\a.xml.
                        FileInfo destinationInfo = new FileInfo(Path.Combine(outputDir, relativePath));
                        // Missing subfolders of the relative path are created first, because
                        // File.Copy does not create directories.
                        if (!Directory.Exists(destinationInfo.DirectoryName))
                        {
                            Directory.CreateDirectory(destinationInfo.DirectoryName);
                        }

                        // File.Copy is called without overwrite, so it throws IOException when the
                        // destination already exists, and the remaining files are not copied.
                        File.Copy(sourceInfo.FullName, destinationInfo.FullName);
                        m_Log.DebugFormat("Copied file {0} to {1}",
                            sourceInfo.FullName,
                            destinationInfo.FullName);
                    }
                    else
                    {
                        m_Log.WarnFormat("File copy failed! Source file {0} don't exist!",
                            sourceInfo.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// Makes a file
        /// </summary>
        /// <param name="exe">The exe file</param>
        /// <param name="wsProjectXmlFile">The XML file</param>
        /// <param name="outputFile">Path to the output file</param>
        private static void MakeFile(string exe, string wsProjectXmlFile, string outputFile)
        {
            // Both paths are quoted so that paths with spaces reach the utility as single
            // arguments; the order is input file, then output file.
            string arg = string.Format(" /MAKE_FILE \"{0}\" \"{1}\"", wsProjectXmlFile, outputFile);
            Process fileMaker = new Process();
            fileMaker.StartInfo.FileName = exe;
            fileMaker.StartInfo.WorkingDirectory = Path.GetDirectoryName(exe);
            fileMaker.StartInfo.Arguments = arg;
            fileMaker.Start();
            // This blocks the calling thread until the utility exits; the exit code is not read.
            fileMaker.WaitForExit();
            fileMaker.Dispose();
        }

        /// <summary>
        /// Gets IntegratedModelXml with Subtraction between pipes in trench and the trench
        /// </summary>
        /// <param name="taskGUID">The GUID of the current task</param>
        /// <param name="outputFile">Path to the output file</param>
        private static void PipeVolumeSubtraction(string taskGUID, string outputFile)
        {
            // The order here is the output file first, then the GUID as base64, which is the
            // opposite of the input-then-output order used for /MAKE_FILE.
            string arg = string.Format(" /PIPE_VOLUME_SUBTRACTION \"{0}\" \"{1}\"", outputFile, EncodeBase64GUID(taskGUID));

            RunNpWsDCMSupport(arg);
        }

        private static void RunNpWsDCMSupport(string arg)
        {
            string wsDriver = GetWaterSewerExePath();

            // A missing executable is logged only at Info level and the method returns normally,
            // so callers cannot tell that nothing ran.
            if (!File.Exists(wsDriver))
            {
                m_Log.InfoFormat("File: {0} doesn't exist!", wsDriver);
                return;
            }

            Process wsCmdProcess = new Process();
            wsCmdProcess.StartInfo.FileName = wsDriver;
            wsCmdProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(wsDriver);
            wsCmdProcess.StartInfo.Arguments = arg;

            // The run is wrapped in a blocking progress operation; the delegate starts the
            // process, waits for it to exit, and always reports true.
            AppBase.Instance.ProgressManager.StartProgress(
                ProgressFlags.Blocking,
                delegate
                {
                    wsCmdProcess.Start();
                    wsCmdProcess.WaitForExit();
                    return true;
                });
        }

        /// <summary>
        /// Makes trench tasks from a trench task definition XML file.
        /// </summary>
        /// <param name="trenchesXml">The trench Xml</param>
        /// <param name="parentFolder">Parent folder of the result tasks.</param>
        /// <param name="conversionFileToMakeResult">Conversion file to make result</param>
        /// <param name="conversionFileToGetInput">Conversion file used to import input</param>
        /// <param name="calcBasisSelection">Alignment and 3D model selection</param>
        /// <param name="illustrationObjectSelection">Reference alignment and cross sections selection</param>
        /// <returns>List of the ids of each trench task created.</returns>
        public static ReadOnlyCollection<int> MakeTrenchTasks(
            XmlDocument trenchesXml,
            ITaskFolder parentFolder,
            string conversionFileToMakeResult,
            string conversionFileToGetInput,
            QuadriSelection calcBasisSelection,
            QuadriSelection illustrationObjectSelection)
        {
            if (trenchesXml == null)
                throw new ArgumentNullException("trenchesXml");

            if (parentFolder == null)
                throw new ArgumentNullException("parentFolder");

            if (trenchesXml.DocumentElement == null)
                throw new ArgumentException("Has no root element", "trenchesXml");

            XmlElement projectRoot = trenchesXml.DocumentElement;
            // When the query yields no node list, the method returns null rather than an empty
            // collection.
            XmlNodeList trenches = trenchesXml.SelectNodes("/WsModel/Trenches/Trench");
            if (trenches != null)
            {
                List<int> trenchTaskIds = new List<int>(trenches.Count);

                // An absent attribute gives an empty string, so road model paths are then used
                // exactly as written in each Trench element.
                string sourceDir = projectRoot.GetAttribute(ATTR_SOURCE_DIRECTORY);
                // For each Trench element, the query reads its name, combines sourceDir with its
                // road model attribute, and selects its own Files/File nodes. It then creates the
                // task; the nested names c.c.c come from the chained into clauses. Ids equal to 0
                // are dropped, so the list can be shorter than the number of trenches.
                trenchTaskIds.AddRange(from XmlElement xmlTrench
                    in trenches
                    select new { xmlTrench, trenchName = xmlTrench.GetAttribute(ATTR_NAME) }
                    into c
                    select new { c, roadModelPath = Path.Combine(sourceDir, c.xmlTrench.GetAttribute(ATTR_ROAD_MODEL)) }
                    into c
                    select new { c, trenchFiles = c.c.xmlTrench.SelectNodes("Files/File") }
                    into c
                    select TrenchTool.CreateTrenchTask(
                    c.c.c.trenchName, parentFolder, c.c.roadModelPath, conversionFileToMakeResult, conversionFileToGetInput,
                    calcBasisSelection, illustrationObjectSelection, c.trenchFiles) into id
                    where id != 0
                    select id);

                // The read-only wrapper keeps callers from changing the id list.
                return trenchTaskIds.AsReadOnly();
            }
            else
                return null;
        }

        /// <summary>
        /// Do the road make shifting
        /// </summary>
        /// <param name="trenchesFile">The trench file</param>
        /// <returns>True if operation completes</returns>
        private static bool MakeTheRoad(string trenchesFile)
        {
            if (trenchesFile == null)
                throw new ArgumentNullException("trenchesFile");

            // Only XmlException is caught and turned into false; any other exception from task
            // creation or serialization reaches the caller.
            try
            {
                RoadTaskSerializer serializer = new RoadTaskSerializer();
                TaskTypeDefinition definition = serializer.Definition;
                // The main project file of each trench is looked up in the folder that holds the
                // trenches file.
                string outputDir = Path.GetDirectoryName(trenchesFile);
                // The timestamp is taken once, so every execution created in one call shares the
                // same execution name.
                string execTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                ITaskFolder taskRoot = Beldalio.CurrentBinder.ActiveModel.TaskRoot;
                XmlDocument trench = new XmlDocument();
                trench.Load(trenchesFile);
                XmlNodeList trenchNodes = trench.SelectNodes("/WsModel/Trenches/Trench");
                // A null node list ends the method with false before any task is created.
                if (trenchNodes == null)
                    return false;

                foreach (XmlElement trenchNode in trenchNodes)
                {
                    // One task definition is created under the active model's task root for each
                    // Trench element, named from its name attribute; a missing name gives an empty
                    // name.
                    QuadriTaskDefinition taskDefinition = taskRoot.CreateTaskDefinition(definition, trenchNode.GetAttribute(ATTR_NAME));
                    QuadriTaskExecution taskExec = taskDefinition.CreateNewExecution(execTime);
                    // The serializer is reused for each trench, so Initialize must run before
                    // Version and MainProjectFile are read for that execution.
                    serializer.Initialize(taskExec);
                    serializer.Version = serializer.Definition.CurrentVersion;
                    serializer.ApplyMainProjectFile(Path.Combine(outputDir, serializer.MainProjectFile));
                }

                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Convert a trench guid string to a base64 string
        /// </summary>
        /// <param name="taskGUID">guid string</param>
        /// <returns>formated guid base64 string</returns>
        private static string EncodeBase64GUID(string taskGUID)
        {
            Guid trench;

            // Null or empty input maps to Guid.Empty instead of throwing, while a malformed string
            // makes the Guid constructor throw FormatException.
            if (string.IsNullOrEmpty(taskGUID))
                trench = Guid.Empty;
            else
                trench = new Guid(taskGUID);

            // ToByteArray gives 16 bytes, and the first three groups are in little-endian order,
            // not in the order of the text form; 16 bytes always encode to 24 base64 characters
            // ending in "==".
            return Convert.ToBase64String(trench.ToByteArray());
        }
    }
}
