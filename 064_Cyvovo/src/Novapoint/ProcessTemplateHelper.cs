using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using System.IO;
using System;
using System.Windows.Forms;
using System.Linq;

using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint
{
    class ProcessTemplateHelper
    {
        internal ProcessTemplateHelper(ITaskFolder taskFolder)
        {
            this.TaskFolder = taskFolder;
        }

        /// <summary>
        /// Save the taskfolder (TaskFolder) tree to disk.
        /// </summary>
        /// <param name="templatePath">Path to where the template should be stored.</param>
        /// <param name="name">The root folder name of the process template.</param>
        /// <param name="description">The description for the process template.</param>
        /// <param name="includeTasks">True to include the task definitions, not only the folders.</param>
        public void Save(string templatePath, string name, string description, bool includeTasks)
        {
            if (templatePath == null) { throw new ArgumentNullException("templatePath"); }
            if (name == null) { throw new ArgumentNullException("name"); }
            if (description == null) { throw new ArgumentNullException("description"); }
            if (string.IsNullOrWhiteSpace(name)) { throw new ArgumentException("Can not be blank", "name"); }

            // The file name is built from the washed name, but the template root keeps the name
            // exactly as given. Two saves with the same name give "X.GDTasks.xml" and then
            // "X_1.GDTasks.xml".
            string filename = MakeUniqueFilename(templatePath, name, ".GDTasks.xml");
            QuadriTaskTree taskTree = QuadriTaskTree.CreateNew(filename);

            ITaskFolder root = taskTree.Root;
            ((QuadriTaskType)root).Name = name;
            root.Description = description;

            // A root folder is not copied itself, only its children go under the new template
            // root. A non-root folder is copied as a whole, so its own name appears as a folder
            // inside the template.
            if (IsRoot)
            {
                m_Log.Debug("Folder parent is null");
                CopyTaskFolder(TaskFolder.SubTaskTypes, taskTree.Root, includeTasks, templatePath);
            }
            else
            {
                CopyTaskFolder(new[] { TaskFolder }, taskTree.Root, includeTasks, templatePath);
            }
            taskTree.Save();
        }

        /// <summary>
        /// Removes characters that are not allowed in file names.
        /// </summary>
        /// <param name="name">The name to wash.</param>
        /// <returns>The washed name, or "$$" if nothing is left.</returns>
        private static string WashName(string name)
        {
            char[] invalidCharacters = Path.GetInvalidFileNameChars();
            // Invalid characters are first trimmed from both ends, then removed one at a time from
            // the middle. After each removal the string is trimmed of whitespace again, so a gap
            // left by a removed character does not leave spaces at the ends.
            string washedName = name.Trim(invalidCharacters);
            int index = washedName.IndexOfAny(invalidCharacters);
            while(index >= 0)
            {
                washedName = washedName.Remove(index, 1).Trim();
                index = washedName.IndexOfAny(invalidCharacters);
            }

            // A name made only of invalid characters or whitespace would give a bare extension as
            // the file name, so a fixed placeholder is used instead.
            if (string.IsNullOrWhiteSpace(washedName))
            {
                washedName = "$$";
            }
            if(m_Log.IsDebugEnabled)
            {
                if (name != washedName)
                {
                    m_Log.DebugFormat("Washed name '{0}' to '{1}'", name, washedName);
                }
            }

            return washedName;
        }

        private string MakeUniqueFilename(string directoryPath, string name, string fileExtension)
        {
            name = WashName(name);
            string filename = Path.Combine(directoryPath, name + fileExtension);
            int index = 0;
            // Tries the plain name first, then suffixes _1, _2 and so on until no file exists.
            // Another process could still create the chosen file between this check and the save.
            while (File.Exists(filename))
            {
                index++;
                filename = Path.Combine(directoryPath, string.Format("{0}_{1}{2}", name, index, fileExtension));
            }
            return filename;
        }

        /// <summary>
        /// Returns true if the supplied task type has a parent.
        /// </summary>
        private static bool HasParent(ITaskType folder)
        {
            return (folder.ParentFolder != null);
        }

        /// <summary>
        /// Returns true if the <see cref="ProcessTemplateHelper.TaskFolder"/> has no parent.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                return !HasParent(TaskFolder);
            }
        }

        /// <summary>
        /// Inserts the given tasktree in the supplied task folder.
        /// </summary>
        /// <param name="filename">The process template file.</param>
        /// <param name="includeTasks">True to include the task definitions, not only the folders.</param>
        public void Insert(string filename, bool includeTasks)
        {
            try
            {
                QuadriTaskTree taskTree = QuadriTaskTree.CreateFromFile(filename, FileAccess.Read);
                CopyTaskFolder(taskTree.Root.SubTaskTypes, TaskFolder, includeTasks);
                // Keeps the tree read from the file reachable until every folder and task has been
                // copied out of it, so it cannot be collected while its nodes are still in use.
                GC.KeepAlive(taskTree);
            }
            catch (QuadriModelException e)
            {
                m_Log.Error(string.Format("Insert process template failed. Verify file '{0}'", filename), e);
                IUserLog log = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error(string.Format(Resources.Insert_process_template_failed, filename));
            }
        }

        /// <summary>
        /// Copies the taskfolders from the source to the destination folder.
        /// Continues with the "tree"
        /// </summary>
        /// <param name="attachmentDirectory">Where the copied tasks' attachments go when the destination has no model (a
        /// template's folder); null when it has one.</param>
        private static void CopyTaskFolder(IEnumerable<ITaskType> sourceTasks, ITaskFolder dest, bool includeTasks = false, string attachmentDirectory = null)
        {
            if (sourceTasks == null) { throw new ArgumentNullException("sourceTasks"); }
            if (dest == null) { throw new ArgumentNullException("dest"); }

            foreach (var srcTaskType in sourceTasks)
            {
                ITaskType createdTaskType = MakeTaskTypeCopy(srcTaskType, dest, includeTasks, attachmentDirectory);

                // Only folders are recursed into. MakeTaskTypeCopy returns null for skipped task
                // definitions, and the "is" test also handles that null.
                if (createdTaskType is ITaskFolder destinationFolder)
                {
                    // The cast holds because only a QuadriTaskFolder source produces a folder
                    // copy.
                    CopyTaskFolder(((ITaskFolder)srcTaskType).SubTaskTypes, destinationFolder, includeTasks, attachmentDirectory);
                }
            }
        }

        /// <summary>
        /// Make a copy of the supplied taskType and appends it to the destinationFolder
        /// </summary>
        /// <returns>A copy of the supplied taskType.</returns>
        private static ITaskType MakeTaskTypeCopy(ITaskType srcTaskType, ITaskFolder destinationFolder, bool includeTask, string attachmentDirectory)
        {
            if (srcTaskType == null) { throw new ArgumentNullException("srcTaskType"); }
            if (destinationFolder == null) { throw new ArgumentNullException("destinationFolder"); }

            ITaskType createdTaskType = null;

            if (srcTaskType is QuadriTaskFolder)
            {
                createdTaskType = destinationFolder.CreateTaskFolder(srcTaskType.Name);
            }
            else if (srcTaskType is QuadriTaskDefinition)
            {
                // When tasks are excluded the definition is dropped without a log entry, and the
                // caller receives null.
                if (!includeTask)
                {
                    return null;
                }
                QuadriTaskDefinition sourceTaskDef = (QuadriTaskDefinition)srcTaskType;
                
                TaskTypeDefinition ttd = GenericTaskSerializer.FindTaskTypeDefinition(sourceTaskDef.TaskTypeTag);
                // A task definition whose type tag is not known here is skipped with a warning
                // instead of failing the whole copy, so the result can miss some tasks.
                if (ttd == null)
                {
                    m_Log.Warn("Failed to find TaskTypeTag! " + sourceTaskDef.TaskTypeTag);
                    return null;
                }
                // This test must come before the plain definition case, because the composite type
                // is checked here as a kind of QuadriTaskDefinition.
                if (srcTaskType is QuadriCompositeTaskDefinition)
                {
                    createdTaskType = destinationFolder.CreateCompositeTaskDefinition(ttd, srcTaskType.Name);
                }
                else
                {
                    createdTaskType = destinationFolder.CreateTaskDefinition(ttd, srcTaskType.Name);
                }

                // The properties are copied after the new definition has been added to the
                // destination folder. If the copy throws, the definition stays in the folder with
                // only part of its properties set.
                CopyTaskDefinitionProperties(sourceTaskDef, (QuadriTaskDefinition)createdTaskType, ttd, attachmentDirectory);
            }
            else
            {
                throw new InvalidOperationException(string.Format("Unknown task type class ({0})", srcTaskType.GetType()));
            }

            createdTaskType.Description = srcTaskType.Description;
            
            return createdTaskType;
        }

        /// <summary>
        /// Copies the non-geometry property values from one task definition to another.
        /// </summary>
        private static void CopyTaskDefinitionProperties(QuadriTaskDefinition srcTaskDefinition, QuadriTaskDefinition dstTaskDefinition, TaskTypeDefinition taskTypeDefinition, string attachmentDirectory)
        {
            if (srcTaskDefinition == null) { throw new ArgumentNullException("srcTaskDefinition"); }
            if (dstTaskDefinition == null) { throw new ArgumentNullException("dstTaskDefinition"); }
            if (taskTypeDefinition == null) { throw new ArgumentNullException("taskTypeDefinition"); }

            GenericTaskSerializer srcTaskSerializer = new GenericTaskSerializer(taskTypeDefinition);
            srcTaskSerializer.Initialize(srcTaskDefinition);

            // A template's tasks have no model: their attachments are copied beside the template.
            GenericTaskSerializer dstTaskSerializer = new GenericTaskSerializer(taskTypeDefinition, attachmentDirectory);
            dstTaskSerializer.Initialize(dstTaskDefinition);

            // Geometry properties are not copied, so a template carries only the non-spatial
            // settings of each task.
            foreach (TaskPropertyDefinition propertyDefinition in taskTypeDefinition.Properties.Where((propDef) => propDef.Datatype != TaskPropertyType.Geometry))
            {
                dstTaskSerializer.SetPropertyValue(propertyDefinition, srcTaskSerializer.GetPropertyValue(propertyDefinition));
            }
        }

        [ActionMethod("Structure", "Load structure from input file", AllowedToRunMethodName = "CanInsert")]
        static public bool Insert(ITaskFolder target)
        {
            ITaskFolder taskFolder = GetTaskFolderFromTarget(target);
            if (taskFolder != null)
            {
                Forms.InsertProcessTemplate dialog = new Cyvovo.Novapoint.Forms.InsertProcessTemplate(taskFolder);
                // The dialog is modal, and the action reports success as soon as it closes,
                // whatever the user chose in it.
                dialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
                return true;
            }
            return false;
        }

        [ActionMethod("Save as Process Template...", "Create a process template from selected node", AllowedToRunMethodName = "CanSave")]
        static public bool Save(ITaskFolder target)
        {
            ITaskFolder taskFolder = GetTaskFolderFromTarget(target);
            if (taskFolder != null)
            {
                Forms.SaveProcessTemplate dialog = new Cyvovo.Novapoint.Forms.SaveProcessTemplate(taskFolder);
                dialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attempt to get the activeFolder
        /// 
        /// If no target is supplied and exactly one object is selected, the selected object is used as target.
        /// </summary>
        /// <param name="target">Containing the activeFolder.</param>
        static ITaskFolder GetTaskFolderFromTarget(object target)
        {
            ITaskFolder taskFolder;
            // The current selection is used only when no target is given and exactly one object is
            // selected. A selection that is not a folder gives null, and so does a target that is
            // not a folder.
            if (target == null && SelectManager.Instance.CurrentSelection.Count == 1)
            {
                taskFolder = SelectManager.Instance.CurrentSelection.FirstObjectItem as ITaskFolder;
            }
            else
            {
                taskFolder = target as ITaskFolder;
            }
            return taskFolder;
        }

        static public bool CanInsert(object target)
        {
            ITaskFolder taskFolder = GetTaskFolderFromTarget(target);
            // Inserting also requires the folder not to be restricted, which saving does not. Both
            // actions need the folder to belong to the active model and the model to be writable.
            return taskFolder != null && taskFolder.Model == Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel && !taskFolder.IsRestricted && !QuadriModel.ReadOnly;
        }

        static public bool CanSave(object target)
        {
            ITaskFolder taskFolder = GetTaskFolderFromTarget(target);
            return taskFolder != null && taskFolder.Model == Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel && !QuadriModel.ReadOnly;
        }

        /// <summary>
        /// The taskfolder to export.
        /// </summary>
        public ITaskFolder TaskFolder { get; private set; }

        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
