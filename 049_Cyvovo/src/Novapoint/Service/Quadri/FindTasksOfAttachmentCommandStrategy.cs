/*
 * Answers a find-tasks-of-attachment command by walking the active model's task definitions and
 * collecting the GUIDs of those whose attachment path matches the requested file. ExecuteCommand
 * checks the command id and presets error code -2. That code stays in place when there is no
 * binder, no model or no file name. Otherwise ExecuteCommand passes the model's task root, the
 * file and the compare mode to the collection methods, then sets the code to 0. Each definition's
 * attachment is compared under one of three modes: full path with extension, full path without
 * extension, or bare file name, always after slashes and letter case are normalized.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Quadri;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class FindTasksOfAttachmentCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public FindTasksOfAttachmentCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(FindTasksOfAttachmentCommandStrategy));
        }

        /// <summary>
        /// Commands with any other id return at once and leave their result untouched. The result
        /// is cast to FindTasksOfAttachmentCommandResult, so the command must carry a result of
        /// that type.
        /// </summary>
        public override void ExecuteCommand(ICommand cmd)
        {
            if (cmd.CommandId != CommandIds.FindTasksOfAttachmentCommand)
            {
                return;
            }
            var res = cmd.Result as FindTasksOfAttachmentCommandResult;
            m_log.Debug("Executing FindTasksOfAttachmentCommand for file " + ((Commands.FindTasksOfAttachmentCommand)cmd).File);
            // Set before any check, so every early return below reports this code; only a finished
            // search replaces it with 0.
            res.ErrorCode = -2; //Task not found;
            var binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;
            if (null == binder)
            {
                return;
            }
            QuadriModel model = binder.ActiveModel;
            if (null == model)
            {
                return;
            }

            // check input method args is valid.ds
            var attachment = ((Commands.FindTasksOfAttachmentCommand)cmd).File;
            // A null or empty file name ends the call with -2, and TaskGUIDList is not assigned.
            if (string.IsNullOrEmpty(attachment))
            {
                m_log.Debug("No tasks found");
                return;
            }

            List<string> taskGUIDs = new List<string>();
            // The compare mode travels as an int; a value outside the three known modes never
            // matches, so the list stays empty while the error code still becomes 0.
            CollectMatchedAttachmentPathTasks(model.TaskRoot, attachment, (int)((Commands.FindTasksOfAttachmentCommand)cmd).PathAndExtensionFlag, taskGUIDs);            
            res.TaskGUIDList = taskGUIDs;            
            res.ErrorCode = 0;
            // The log line shows the count and the upper-cased GUIDs joined by commas.
            m_log.Debug("Found " + res.TaskGUIDList.Count + " Tasks for the Attachment. (" + string.Join(",", res.TaskGUIDList.ToArray()) + ")");
        }

        private string GetAttachmentPathFromTaskDefinition(QuadriTaskDefinition taskDefinition)
        {
            return HelperMethods.GetAttachmentPathFromTaskDefinition(taskDefinition);
        }

        /// <summary>
        /// Exact comparison after normalization, e.g. c:/a/b.dwg and C:\A\B.DWG are equal.
        /// </summary>
        private bool AreFilePathsEqual(string filePath1, string filePath2)
        {
            filePath1 = NormalizePath(filePath1);
            filePath2 = NormalizePath(filePath2);
            return filePath1 == filePath2;
        }

        /// <summary>
        /// Dispatches on the compare mode; the default branch returns false for every pair.
        /// </summary>
        private bool AreFilePathsEqual(int compareMode, string filePath1, string filePath2)
        {
            bool match = false;

            switch (compareMode)
            {
                case (int)FindTasksOfAttachmentCommand.PathAndExtensionCompareModes.FullPathAndExtension:
                    {
                        match = AreFilePathsEqual(filePath1, filePath2);
                        break;
                    }
                case (int)FindTasksOfAttachmentCommand.PathAndExtensionCompareModes.FullPathNoExtension:
                    {
                        match = AreFilePathsWitoutExtensionEqual(filePath1, filePath2);
                        break;
                    }
                case (int)FindTasksOfAttachmentCommand.PathAndExtensionCompareModes.FileNameNoExtension:
                    {
                        match = AreFileNamesEqual(filePath1, filePath2);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return match;
        }

        /// <summary>
        /// ChangeExtension with an empty string leaves a trailing dot (C:\A\B.DWG becomes C:\A\B.),
        /// and Remove drops that dot, so the directory and base name must still match while the
        /// extensions may differ.
        /// </summary>
        private bool AreFilePathsWitoutExtensionEqual(string filePath1, string filePath2)
        {
            filePath1 = NormalizePath(filePath1);
            filePath2 = NormalizePath(filePath2);
            filePath1 = System.IO.Path.ChangeExtension(filePath1, "");
            filePath1 = filePath1.Remove(filePath1.Length - 1);
            filePath2 = System.IO.Path.ChangeExtension(filePath2, "");
            filePath2 = filePath2.Remove(filePath2.Length - 1);
            return filePath1 == filePath2;
        }

        /// <summary>
        /// Directories and extensions are ignored: C:\X\B.DWG and D:/y/b.dxf match because both
        /// reduce to B.
        /// </summary>
        private bool AreFileNamesEqual(string filePath1, string filePath2)
        {
            filePath1 = NormalizePath(filePath1);
            filePath2 = NormalizePath(filePath2);
            filePath1 = System.IO.Path.GetFileNameWithoutExtension(filePath1);
            filePath2 = System.IO.Path.GetFileNameWithoutExtension(filePath2);
            return filePath1 == filePath2;
        }

        /// <summary>
        /// Turns forward slashes into backslashes and upper-cases the path with the current
        /// culture, so separator style and letter case never affect a match.
        /// </summary>
        private string NormalizePath(string path)
        {
            path = path.Replace('/', '\\');
            return path.ToUpper();
        }


        /// <summary>
        /// Returns whether a task definition below the folder, at any depth, matched; each match is appended.
        /// </summary>
        private bool CollectMatchedAttachmentPathTasks(ITaskFolder taskFolder, string attachment, int compareMode, List<string> taskGUIDs)
        {
            bool matchFound = false;
            // The |= keeps matchFound true once any definition has matched, while every definition
            // is still visited and can add its GUID.
            taskFolder.ForEachTaskDefinition(taskDefinition => matchFound |= CollectMatchedAttachmentPathTasks(taskDefinition, attachment, compareMode, taskGUIDs));
            return matchFound;
        }

        /// <summary>
        /// Definitions without an attachment path are skipped. On a match the GUID is appended
        /// upper-cased, and the same GUID is not checked for a second time.
        /// </summary>
        private bool CollectMatchedAttachmentPathTasks(QuadriTaskDefinition taskDefinition, string attachment, int compareMode, List<string> taskGUIDs)
        {
            bool matchFound = false;
            string taskAttachment = GetAttachmentPathFromTaskDefinition(taskDefinition);
            if (!string.IsNullOrEmpty(taskAttachment))
            {
                if (AreFilePathsEqual(compareMode, taskAttachment, attachment) == true)
                {
                    System.Guid taskDefinitionID = taskDefinition.GUID;
                    taskGUIDs.Add(taskDefinitionID.ToString().ToUpper());
                    matchFound = true;
                }
            }

            return matchFound;
        }
    }
}
