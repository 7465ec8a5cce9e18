/*
 * Applies a design project file to a task being created. It checks its inputs and picks a task
 * serializer by the task type's tag. It initializes the serializer with the template and the
 * project file's directory, then sets the main project file on it. As misc files it passes sibling
 * files that share the project's base name and pass the legal-extension check, followed by any
 * caller-supplied extras. Finally it suggests a task name derived from the project file name.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class DistrictHeatingProjectFileApplier : DesignProjectFileApplier
    {
        #region Private member

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion member

        #region DesignProjectFileApplier implementation/override

        protected override void ApplyProjectFiles(DesignProjectFileInfo projectFileInfo, ITaskCreator taskCreator, string[] extraMiscFiles)
        {
            if (projectFileInfo == null)
                throw new ArgumentNullException("projectFileInfo");
            if (taskCreator == null)
                throw new ArgumentNullException("taskCreator");
            if (projectFileInfo.FileInfo == null)
                throw new ArgumentException("No valid file info", "projectFileInfo");

            AttachedProjectFileTaskSerializerBase serializer;
            // Only the 'DistrictHeatingDesign' tag is handled; any other tag throws, so supporting
            // another task type means adding a case here.
            switch (taskCreator.TaskTypeDefinition.Tag)
            {
                case "DistrictHeatingDesign":
                    serializer = new DistrictHeatingTaskSerializer();
                    break;

                default:
                    throw new ArgumentException(
                        String.Format("TaskTypeDefinition '{0}' is not supported.", taskCreator.TaskTypeDefinition.Tag),
                        "taskCreator");
            }

            serializer.InitializeWithTemplate(taskCreator.TemplateTaskDefinition, projectFileInfo.FileInfo.DirectoryName);
            serializer.SetAbsoluteMainProjectFile(projectFileInfo.FileName);

            var legalExtensions = projectFileInfo.GetLegalExtensionsList();
            var miscFiles = new List<string>();
            int lenFileExtension = projectFileInfo.FileExtension.Length;

            var projectName = Path.GetFileName(projectFileInfo.FileName);
            // Strips the extension and its dot by length, e.g. 'Net.dhp' with FileExtension 'dhp'
            // (length 3) keeps 7-3-1=3 characters, 'Net'. This relies on FileExtension excluding
            // the dot and matching the file name's real extension.
            projectName = projectName.Substring(0, projectName.Length - lenFileExtension - 1);

            // one bonus: filter all other files in the same directory with the same project name, they are possible just copied from other locations
            var projectNameFilter = projectName + "*";

            // The scan drops the main file itself (compared case-insensitively) and keeps only
            // files that IsLegalFile accepts with the legal extension list. The wildcard also
            // matches longer names that start with the project name, e.g. 'Net2.dhp' for 'Net'.
            if (projectFileInfo.FileInfo.Directory != null)
                miscFiles.AddRange(from otherFile in projectFileInfo.FileInfo.Directory.EnumerateFiles(projectNameFilter)
                                   where !string.Equals(otherFile.FullName, projectFileInfo.FileName, StringComparison.OrdinalIgnoreCase)
                                   where IsLegalFile(otherFile, legalExtensions)
                                   select otherFile.FullName);

            // Extra files are appended after the scanned ones without any duplicate check.
            if (extraMiscFiles != null)
                miscFiles.AddRange(extraMiscFiles);

            serializer.SetAbsoluteMiscProjectFiles(miscFiles.ToArray());
            // projectName has already lost its extension, so this removes a further dot-suffix
            // only if the base name contains one, e.g. 'Net.v2' becomes 'Net'.
            taskCreator.SuggestTaskName(Path.GetFileNameWithoutExtension(projectName));

            m_Log.DebugFormat("Design Project files applied {0}", projectFileInfo.FileName);
        }
        #endregion
    }
}
