/*
 * Turns a template entry that names a design project file into settings on a task being created.
 * Apply checks the data and receiver types and, only when the named file exists, calls
 * ApplyProjectFiles. That method picks a task serializer from the receiver's task type tag and
 * points it at the main project file. It then gathers same-named sibling files whose names end in
 * a legal extension and appends any extra files a derived class supplies. Finally it suggests the
 * main file's base name as the task name. Derived appliers override Apply and reuse
 * ApplyProjectFiles.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using System.Reflection;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class DesignProjectFileApplier : DataApplier
    {
        #region Private variables

        protected const StringComparison IGNORE_CASE = StringComparison.OrdinalIgnoreCase;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region DataApplier implementation

        /// <summary>
        /// Wrong data is an error, but a receiver that is not an ITaskCreator is ignored without a
        /// message.
        /// </summary>
        public override void Apply(object data, object receiver)
        {
            m_Log.DebugFormat("Applying Design Project File {0}, {1}", data, receiver);

            var designProjectFileInfo = data as DesignProjectFileInfo;
            if (designProjectFileInfo == null)
                throw new ArgumentException("Is not a DesignProjectFileInfo object.", nameof(data));

            var taskCreator = receiver as ITaskCreator;
            if (taskCreator == null)
                return;

            // A null or nonexistent project file makes Apply a no-op rather than an error.
            if (designProjectFileInfo.FileInfo != null && designProjectFileInfo.FileInfo.Exists)
            {
                ApplyProjectFiles(designProjectFileInfo, taskCreator, null);
            }
        }

        #endregion

        #region Public methods

        // Can be overridden in derived classes to adjust the ProjectFileInfo of the Apply method's parameters or to add extra misc. project files
        protected virtual void ApplyProjectFiles(DesignProjectFileInfo projectFileInfo, ITaskCreator taskCreator, string[] extraMiscFiles)
        {
            if (projectFileInfo == null)
                throw new ArgumentNullException(nameof(projectFileInfo));
            if (taskCreator == null)
                throw new ArgumentNullException(nameof(taskCreator));

            if (projectFileInfo.FileInfo == null)
                throw new ArgumentException("No valid file info", nameof(projectFileInfo));

            AttachedProjectFileTaskSerializerBase taskSerializer;
            // Ten tags are supported; any other tag throws, so a new design task type needs its
            // own case here.
            switch (taskCreator.TaskTypeDefinition.Tag)
            {
                case "RoadDesign":
                    taskSerializer = new RoadTaskSerializer();
                    break;
                case "BridgeDesign":
                    taskSerializer = new BridgeTaskSerializer();
                    break;
                case "RailwayDesign":
                    taskSerializer = new RailwayTaskSerializer();
                    break;
                case "WaterSewerDesign":
                    taskSerializer = new WaterSewerTaskSerializer();
                    break;
                case "TunnelDesign":
                    taskSerializer = new TunnelTaskSerializer();
                    break;
                case "TunnelGeologyAndRockSupport":
                    taskSerializer = new TunnelGeologyAndRockSupportTaskSerializer();
                    break;
                case "LandUsePlanning":
                    taskSerializer = new LandUsePlanningTaskSerializer();
                    break;
                case "RoadMarking":
                    taskSerializer = new RoadMarkingTaskSerializer();
                    break;
                case "AirportMarking":
                    taskSerializer = new AirportMarkingTaskSerializer();
                    break;
                case "TunnelShiftLog":
                    taskSerializer = new TunnelShiftLogTaskSerializer();
                    break;
                default:
                    throw new ArgumentException(String.Format("TaskTypeDefinition '{0}' is not supported.", taskCreator.TaskTypeDefinition.Tag), nameof(taskCreator));
            }

            // Initialisation with the template task definition and the project file's own folder
            // comes before the main file is set.
            taskSerializer.InitializeWithTemplate(taskCreator.TemplateTaskDefinition, projectFileInfo.FileInfo.DirectoryName);
            taskSerializer.SetAbsoluteMainProjectFile(projectFileInfo.FileName);

            List<string> legalExtensions = projectFileInfo.GetLegalExtensionsList();

            // Supplementary files don't have to be there
            // The misc. project files in saved files may have changed extensions, so thay have to be checked
            List<string> miscProjectFiles = new List<string>();
            // Example: for main file Road1.dat the pattern is Road1*, which finds Road1.xml and
            // Road1_old.xml but also Road10.dat, since it matches any name starting with the base
            // name; only the top folder is searched.
            string fileWithBaseName = Path.GetFileNameWithoutExtension(projectFileInfo.FileName) + "*";
            var dir = projectFileInfo.FileInfo.Directory;
            if (dir != null)
                miscProjectFiles.AddRange(
                    dir.EnumerateFiles(fileWithBaseName)
                        .Where(otherFile => !string.Equals(otherFile.FullName, projectFileInfo.FileName, IGNORE_CASE))
                        .Where(otherFile => IsLegalFile(otherFile, legalExtensions))
                        .Select(otherFile => otherFile.FullName));

            // Extra files are appended as given, after the found siblings, without the extension
            // check or removal of duplicates.
            if (extraMiscFiles != null)
                miscProjectFiles.AddRange(extraMiscFiles);

            taskSerializer.SetAbsoluteMiscProjectFiles(miscProjectFiles.ToArray());

            // Suggest task name equal to the file name of the main project file
            taskCreator.SuggestTaskName(Path.GetFileNameWithoutExtension(projectFileInfo.FileName));

            m_Log.DebugFormat("Design Project files applied {0}", projectFileInfo.FileName);
        }

        protected static bool IsLegalFile(FileInfo fileInfo, IEnumerable<string> legalExtensions)
        {
            string fileName = fileInfo.Name;

            // True when the file name ends with any listed extension, ignoring case; for example,
            // plan.XML matches .xml. An empty list gives false, and an empty entry matches every
            // name.
            return legalExtensions.Any(legalExtension => fileName.EndsWith(legalExtension, StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
