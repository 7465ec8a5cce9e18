/*
 * Keeps the child task types of one task folder owner in two indexes, one keyed by task type id
 * and one holding only definitions keyed by GUID, and runs the folder operations built on them.
 * Creation, removal, moving out and id changes update both indexes, and they notify the owner
 * through OnSubTaskTypeAdded or OnSubTaskTypeRemoved when a child is added or removed. Counting,
 * searching and visiting methods recurse into child folders, either through ITaskFolder or through
 * each ITaskFolderInternal's Helper. The constructor fills the indexes through LoadSubTaskTypes.
 * Dispose disposes the children and clears both indexes. Attachment copying finds the destination
 * definition by GUID in the owner's TaskIndex and copies files through two serializers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using log4net;
using nvdb;
using Cyvovo.Core.Log;
using Cyvovo.Core.Properties;
using Cyvovo.Beldalio.Core;
#pragma warning disable 1591
namespace Cyvovo.Novapoint.Core
{
    internal partial class TaskFolderHelper : IDisposable
    {
        #region Fields

        /// <summary>
        /// Logger shared by all instances; used here for the debug trace in TaskTypeIdChanged.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(TaskFolderHelper));

        /// <summary>
        /// Primary index of direct children keyed by TaskTypeID; SubTaskTypes exposes its values,
        /// and every child, folder or definition, is expected here.
        /// </summary>
        private Dictionary<int, QuadriTaskType> m_SubTaskTypes = new Dictionary<int, QuadriTaskType>();
        /// <summary>
        /// Holds only QuadriTaskDefinition children keyed by GUID, for lookups such as
        /// checkExistingSubTaskByGuid; every add or remove on m_SubTaskTypes for a definition must
        /// be mirrored here.
        /// </summary>
        private Dictionary<Guid, QuadriTaskDefinition> m_SubTaskTypesByGuid = new Dictionary<Guid, QuadriTaskDefinition>();
        /// <summary>
        /// Folder this helper serves: it receives add and remove notifications and supplies the
        /// model, task indexes, permissions and native task type set; cleanup sets it to null.
        /// </summary>
        private ITaskFolderInternal m_Owner;
        /// <summary>
        /// Static, so one user logger is shared by every instance; it is created on first use by
        /// the UserLog property.
        /// </summary>
        private static IUserLog m_UsrLog;
        #endregion

        #region Construction

        public TaskFolderHelper(ITaskFolderInternal owner)
        {
            m_Owner = owner;

            // Throwing here keeps LoadSubTaskTypes from running without an owner.
            if (null == owner)
                throw new ArgumentNullException("owner");

            // Init all QuadriTaskType-childs from TaskTypeSet
            LoadSubTaskTypes();
        }

        /// <summary>
        /// Disposes each non-null child, then empties both indexes together so the GUID index
        /// cannot still return a disposed definition, and finally drops the owner reference.
        /// </summary>
        private void CleanupUnmanagedResources()
        {

            // Remove child data
            var subTaskTypes = m_SubTaskTypes;

            if (null != subTaskTypes)
            {
                foreach (var child in subTaskTypes.Values)
                {
                    if (child != null)
                        child.Dispose();
                }

                m_SubTaskTypes.Clear();
                m_SubTaskTypesByGuid.Clear();

                m_Owner = null;
            }
        }

        /// <summary>
        /// Cleanup runs only when disposing is true; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanupUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the cleanup above has already been done.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the dictionary's live value collection, not a copy, so it reflects later adds
        /// and removes, and enumerating it while the dictionary changes throws.
        /// </summary>
        public ICollection<QuadriTaskType> SubTaskTypes
        {
            get
            {
                return m_SubTaskTypes.Values;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds the definitions found inside each child folder to one for each child that is itself
        /// a definition. Example: two definitions plus a subfolder holding three definitions gives
        /// 2 + 3 = 5.
        /// </summary>
        public int CountDefinitions()
        {
            int count = 0;

            foreach (QuadriTaskType subTaskType in SubTaskTypes)
            {
                ITaskFolder subFolder = subTaskType as ITaskFolder;

                if (null != subFolder)
                {
                    count += subFolder.CountDefinitions();
                }

                if (null != subTaskType as QuadriTaskDefinition)
                {
                    count++;
                }
            }
            return count;
        }

        public QuadriTaskFolder CreateTaskFolder(string name)
        {
            // The cast throws InvalidCastException if CreateNewTaskType does not return a
            // QuadriTaskFolder for TaskType.Folder.
            QuadriTaskFolder folder = (QuadriTaskFolder)CreateNewTaskType(name, TaskType.Folder);

            m_Owner.OnSubTaskTypeAdded(new QuadriTaskTypeEventArgs(folder));

            return folder;
        }

        public QuadriTaskDefinition CreateTaskDefinition(TaskTypeDefinition taskPerformerDefinition, string name)
        {
            if (null == taskPerformerDefinition)
                throw new ArgumentNullException("taskPerformerDefinition");

            QuadriTaskDefinition taskDef = (QuadriTaskDefinition)CreateNewTaskType(name, TaskType.Definition);

            // The tag is set before the owner is notified, so handlers of the added event already
            // see which task type the definition uses.
            taskDef.TaskTypeTag = taskPerformerDefinition.Tag;

            m_Owner.OnSubTaskTypeAdded(new QuadriTaskTypeEventArgs(taskDef));

            return taskDef;
        }

        public QuadriCompositeTaskDefinition CreateCompositeTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name)
        {
            if (null == taskTypeDefinition)
                throw new ArgumentNullException("taskPerformerDefinition");

            // Same sequence as CreateTaskDefinition, but the new child is created as
            // TaskType.Composite and cast to QuadriCompositeTaskDefinition.
            QuadriCompositeTaskDefinition taskDef = (QuadriCompositeTaskDefinition)CreateNewTaskType(name, TaskType.Composite);

            taskDef.TaskTypeTag = taskTypeDefinition.Tag;

            m_Owner.OnSubTaskTypeAdded(new QuadriTaskTypeEventArgs(taskDef));

            return taskDef;
        }

        /// <summary>
        /// Checks only direct children, in dictionary enumeration order, with an invariant-culture
        /// case-insensitive comparison; returns the first match or null when none matches.
        /// </summary>
        public QuadriTaskType FindSubTaskType(string name)
        {
            if (null == name)
                throw new ArgumentNullException("name");

            foreach (QuadriTaskType subTask in SubTaskTypes)
            {
                if (name.Equals(subTask.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return subTask;
                }
            }

            return null;
        }

        /// <returns>
        /// Returns the Restricted Sub Folder with the given name if includeRestricted=true, otherwise returns only Sub Folder if it exist unrestricted
        /// </returns>
        public ITaskFolderInternal FindSubTaskFolder(string name, bool includeRestricted)
        {
            if (null == name)
                throw new ArgumentNullException("name");

            // Both the searched name and each folder name are trimmed, so " Roads " matches
            // "roads".
            name = name.Trim();

            foreach (QuadriTaskType subTask in SubTaskTypes)
            {
                ITaskFolderInternal subFolder = subTask as ITaskFolderInternal;

                if (null == subFolder)
                    continue;

                // Restricted folders are skipped unless includeRestricted is true; children that
                // are not ITaskFolderInternal are never returned.
                if (!includeRestricted && subFolder.IsRestricted)
                    continue;

                if (name.Equals(subFolder.Name.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    return subFolder;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first and pre-order: the action runs on a child before any of that child's own
        /// descendants.
        /// </summary>
        public void ForEachSubTaskType(Action<ITaskType> action)
        {
            if (null == action)
                throw new ArgumentNullException("action");

            foreach (QuadriTaskType subTask in m_SubTaskTypes.Values)
            {
                action(subTask);

                ITaskFolder subFolder = subTask as ITaskFolder;

                if (null != subFolder)
                {
                    subFolder.ForEachSubTaskType(action);
                }
            }
        }

        /// <summary>
        /// Visits live folders first and recurses into each through its Helper; when
        /// includeRestrictedFolders is false a restricted folder is skipped together with its whole
        /// subtree. With traverseDeletedFolders, the owner's DeletedTaskTypes are then visited in
        /// the same way.
        /// </summary>
        public virtual void ForEachSubFolder(Action<ITaskFolder> action, bool traverseDeletedFolders, bool includeRestrictedFolders)
        {
            if (null == action)
                throw new ArgumentNullException("action");

            foreach (QuadriTaskType subTask in m_SubTaskTypes.Values)
            {
                ITaskFolderInternal subFolder = subTask as ITaskFolderInternal;

                if (null != subFolder)
                {
                    if (includeRestrictedFolders || !subFolder.IsRestricted)
                    {
                        action(subFolder);

                        subFolder.Helper.ForEachSubFolder(action, traverseDeletedFolders, includeRestrictedFolders);
                    }
                }
            }

            if (traverseDeletedFolders)
            {
                foreach (QuadriTaskType subTask in m_Owner.DeletedTaskTypes)
                {
                    ITaskFolderInternal subFolder = subTask as ITaskFolderInternal;

                    if (null != subFolder)
                    {
                        if (includeRestrictedFolders || !subFolder.IsRestricted)
                        {
                            action(subFolder);

                            // Passing true keeps deleted folders included at every deeper level of
                            // this branch.
                            subFolder.Helper.ForEachSubFolder(action, true, includeRestrictedFolders);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Default traversal: deleted folders are left out and restricted folders are included.
        /// </summary>
        public void ForEachSubFolder(Action<ITaskFolder> action)
        {
            ForEachSubFolder(action, false, true);
        }

        /// <summary>
        /// A child that is both a definition and a folder gets the action first and is then
        /// searched for further definitions.
        /// </summary>
        public void ForEachTaskDefinition(Action<QuadriTaskDefinition> action)
        {
            if (null == action)
                throw new ArgumentNullException("action");

            foreach (QuadriTaskType subTaskType in m_SubTaskTypes.Values)
            {
                QuadriTaskDefinition definition = subTaskType as QuadriTaskDefinition;

                if (null != definition)
                {
                    action(definition);
                }

                ITaskFolder subFolder = subTaskType as ITaskFolder;

                if (null != subFolder)
                {
                    subFolder.ForEachTaskDefinition(action);
                }
            }
        }

        /// <summary>
        /// Returns false, with no event, when the id is not a direct child.
        /// </summary>
        public bool RemoveSubTaskType(int taskTypeId)
        {
            QuadriTaskType taskType = null;

            bool success = false;

            if (m_SubTaskTypes.TryGetValue(taskTypeId, out taskType))
            {
                // Removal also clears the owner's writable task index and, for definitions, their
                // executions, before the owner is told.
                RemoveTaskTypeFromIndexes(taskType);

                m_Owner.OnSubTaskTypeRemoved(new QuadriTaskTypeEventArgs(taskType));

                success = true;
            }

            return success;
        }

        /// <summary>
        /// Checks direct children by id first and only descends, stopping at the first hit, when
        /// recursive is set and no direct match was found; qTaskType must not be null since its id
        /// is read at once.
        /// </summary>
        public bool Contains(QuadriTaskType qTaskType, bool recursive)
        {
            bool contains = m_SubTaskTypes.ContainsKey(qTaskType.TaskTypeID);

            if (recursive && !contains)
            {
                foreach (QuadriTaskType subTaskType in SubTaskTypes)
                {
                    ITaskFolderInternal subFolder = subTaskType as ITaskFolderInternal;

                    if (null != subFolder && subFolder.Helper.Contains(qTaskType, recursive))
                    {
                        contains = true;

                        break;
                    }
                }
            }

            return contains;
        }

        /// <summary>
        /// True only if every direct child can be deleted with its parent; an empty folder yields
        /// true.
        /// </summary>
        public bool CanSubTaskTypesBeDeleted()
        {
            bool returnValue = true;

            foreach (QuadriTaskType subTaskType in SubTaskTypes)
            {
                if (!subTaskType.CanBeDeletedTogetherWithParent())
                {
                    returnValue = false;

                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// True as soon as any direct child reports a read-only branch; with no children it is
        /// false.
        /// </summary>
        public bool IsBranchReadOnly
        {
            get
            {
                foreach (QuadriTaskType subTaskType in m_SubTaskTypes.Values)
                {
                    if (subTaskType.IsBranchReadOnly)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Passes the model to each direct child.
        /// </summary>
        public void SetModel(QuadriModel quadriModel)
        {
            foreach (QuadriTaskType subTaskType in m_SubTaskTypes.Values)
            {
                subTaskType.SetModel(quadriModel);
            }
        }

        /// <remarks>
        /// This method does not send the events TaskRemovedFromParent or TaskAddedToParent.
        ///
        /// </remarks>
        public bool CanMoveInto(QuadriTaskType taskTypeToBeMoved)
        {
            // Each check below returns false early; the move is allowed only when all of them
            // pass.
            if (taskTypeToBeMoved == null)
            {
                return false;
            }

            // Definitions need the owner's Move permission for their task type tag; any other task
            // type is refused when the receiving owner is restricted.
            if (taskTypeToBeMoved as QuadriTaskDefinition != null)
            {
                if (this.m_Owner.IsChildAllowTo(((QuadriTaskDefinition)taskTypeToBeMoved).TaskTypeTag, ChildPermission.Move) == false)
                    return false;
            }
            else
            {
                // If sub task folder is restricted, it cannot be moved.
                if (m_Owner.IsRestricted == true)
                    return false;
            }

            // A folder cannot be moved into itself.
            if (this.m_Owner == taskTypeToBeMoved)
            {
                return false;
            }

            if (taskTypeToBeMoved.IsDisposed())
            {
                return false;
            }
            // Moves are allowed only within one model.
            if (m_Owner.Model != taskTypeToBeMoved.Model)
            {
                return false;
            }
            // An item that is already a direct child cannot be moved in again.
            if (m_Owner.Contains(taskTypeToBeMoved, false))
            {
                return false;
            }

            // Check if circular references will be created.
            ITaskFolderInternal subFolder = taskTypeToBeMoved as ITaskFolderInternal;

            // If the moved folder contains the owner anywhere below it, the move would create a
            // cycle. Example: moving A into C, where C sits in A/B/C, makes A contain itself.
            if (subFolder != null && subFolder.Contains(m_Owner, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes only from the local indexes and leaves the owner's writable task index and any
        /// executions untouched, unlike RemoveSubTaskType; the owner is notified only if the item
        /// was a direct child.
        /// </summary>
        public bool MoveOutOf(QuadriTaskType taskTypeToBeMoved)
        {
            bool moved = m_SubTaskTypes.Remove(taskTypeToBeMoved.TaskTypeID);

            if (moved)
            {
                QuadriTaskDefinition definition = taskTypeToBeMoved as QuadriTaskDefinition;

                if (null != definition)
                {
                    Guid guid = definition.GUID;

                    m_SubTaskTypesByGuid.Remove(guid);
                }

                m_Owner.OnSubTaskTypeRemoved(new QuadriTaskTypeEventArgs(taskTypeToBeMoved));
            }

            return moved;
        }

        public bool CanPasteFromClipboard()
        {
            // Clipboard content is checked only after the cheaper owner checks pass.
            return (!m_Owner.ReadOnly && !m_Owner.IsParentComposite && TaskClipboardUtils.ContainsTaskXml());
        }

        public void PasteFromClipboard()
        {
            string taskXml = TaskClipboardUtils.GetTaskXml();

            // Throws InvalidOperationException when the clipboard holds no task XML; the text is
            // then handed to PasteFromString with false.
            if (null == taskXml)
            {
                throw new InvalidOperationException("No task XML in Clipboard");
            }

            PasteFromString(taskXml, false);
        }

        /// <summary>
        /// Checking for an existing task in the destination
        /// </summary>
        /// <param name="subTaskType">
        /// The source subtask
        /// </param>
        /// <param name="matchByName">
        /// True = matching subtask by name
        /// False = matching subtask by GUID
        /// </param>
        /// <returns>
        /// True if the source task was found in the destination
        /// </returns>
        public bool isExistingDestinationSubTask(QuadriTaskType subTaskType, bool matchByName)
        {
            // Definitions are matched by name or, by default, by GUID; every other task type is
            // matched by folder name.
            if (subTaskType as QuadriTaskDefinition != null)
            {
                if (matchByName == true)
                    return checkExistingSubTaskByName(subTaskType);
                else
                    return checkExistingSubTaskByGuid((QuadriTaskDefinition)subTaskType);
            }
            else
                return checkExistingSubTaskByFolderName(subTaskType);
        }

        /// <summary>
        /// Moves the entry from the old id key to the new one. It throws ArgumentException if the
        /// old id is not a direct child, and Dictionary.Add throws if another child already has the
        /// new id. The GUID index needs no change.
        /// </summary>
        public void TaskTypeIdChanged(int oldTaskTypeId, QuadriTaskType taskType)
        {
            if (null == taskType)
                throw new ArgumentNullException("taskType");

            m_Log.DebugFormat("TaskTypeIdChanged [oldTaskTypeId:{0}, QuadriTaskType.TaskTypeID:{1}]", oldTaskTypeId, taskType.TaskTypeID);

            if (!m_SubTaskTypes.Remove(oldTaskTypeId))
            {
                throw new ArgumentException(string.Format("QuadriTaskType with id {0} not found in Folder '{1}' [Parent TaskTypeId:{2}]", oldTaskTypeId, this, m_Owner.TaskTypeID), "oldTaskTypeId");
            }

            m_SubTaskTypes.Add(taskType.TaskTypeID, taskType);
        }

        /// <summary>
        /// Check existing TaskDefinition in the destination by guid
        /// </summary>
        /// <param name="srcTaskDef">
        /// The source TaskDefinition
        /// </param>
        /// <returns>
        /// True = task was found in the destination
        /// </returns>
        private bool checkExistingSubTaskByGuid(QuadriTaskDefinition srcTaskDef)
        {
            QuadriTaskDefinition taskDef = null;

            Guid guid = srcTaskDef.GUID;

            // Only the presence of the GUID matters; the definition found is discarded.
            if (true == m_SubTaskTypesByGuid.TryGetValue(guid, out taskDef))
                return true;

            return false;
        }

        /// <summary>
        /// Lists ids from the owner's native task type set for which at least one id in their
        /// collected stack is missing from the owner's TaskIndex. The break adds each id at most
        /// once.
        /// </summary>
        private unsafe List<int> GetMovedToNewTaskTypeIds()
        {
            List<int> movedIds = new List<int>();

            Dictionary<int, Stack<int>> idById = null;

            int taskTypeId;

            // Get the entire taskTypeSet and iterate over the classification
            TaskTypeSet* nativeSet = m_Owner.EnsureNativeTaskTypeSet();

            // The map and stack are created here and filled by GetIdAndParentIdsFromTaskTypeSet
            // through the ref parameters.
            idById = new Dictionary<int, Stack<int>>();

            Stack<int> stack = new Stack<int>();

            // Iterate through the task types. Build the node stack for all and index them by TaskTypeId
            GetIdAndParentIdsFromTaskTypeSet(nativeSet, ref idById, ref stack);

            // Iterate through the stored data and find out which ids has been moved
            foreach (KeyValuePair<int, Stack<int>> keyValuePair in idById)
            {
                taskTypeId = keyValuePair.Key;

                foreach (int tasktypeCurrentId in keyValuePair.Value)
                {
                    if (m_Owner.TaskIndex.FindTaskType(tasktypeCurrentId) == null)
                    {
                        movedIds.Add(taskTypeId);
                        break;
                    }
                }
            }

            return movedIds;
        }

        private IUserLog UserLog
        {
            get
            {
                // Created lazily on first access and then kept in the static field for all
                // instances.
                if (null == m_UsrLog)
                {
                    m_UsrLog = QuadriModel.ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(TaskFolderHelper));
                }
                return m_UsrLog;
            }
        }

        /// <summary>
        /// Adding a SubTaskType to the indexes in m_SubTaskTypes and m_SubTaskTypesByGuid
        /// </summary>
        /// <param name="taskType">QuadriTaskType to be added to the indexes</param>
        private void AddTaskTypeToIndexes(QuadriTaskType taskType)
        {
            // Uses indexer assignment, so adding a task type whose id or GUID is already present
            // overwrites the entry instead of throwing.
            if (null == taskType)
                throw new ArgumentNullException("taskType");

            QuadriTaskDefinition definition = taskType as QuadriTaskDefinition;

            if (null != definition)
            {
                Guid guid = definition.GUID;
                m_SubTaskTypesByGuid[guid] = definition;
            }

            m_SubTaskTypes[taskType.TaskTypeID] = taskType;
        }

        /// <summary>
        /// Removes a SubTaskType from the index in the owner objects TaskIndex, this objects m_SubTaskTypes and m_SubTaskTypesByGuid
        /// </summary>
        /// <param name="taskType">QuadriTaskType to be removed from the indexes</param>
        private bool RemoveTaskTypeFromIndexes(QuadriTaskType taskType)
        {
            if (null == taskType)
                throw new ArgumentNullException("taskType");

            // The result reports only whether the id was in m_SubTaskTypes; the owner's writable
            // index, the GUID index and the executions are cleared whether or not it was.
            bool removed = m_SubTaskTypes.Remove(taskType.TaskTypeID);

            m_Owner.WritableTaskIndex.Remove(taskType);

            QuadriTaskDefinition definition = taskType as QuadriTaskDefinition;

            if (null != definition)
            {
                Guid guid = definition.GUID;
                m_SubTaskTypesByGuid.Remove(guid);

                // Also remove the executions
                foreach (QuadriTaskExecution execution in definition.Executions)
                {
                    m_Owner.WritableTaskIndex.Remove(execution);
                }
            }

            return removed;
        }

        /// <summary>
        /// Copies attachments for this task type, then recurses through every child when it is a
        /// folder, so a whole pasted or copied branch is covered.
        /// </summary>
        private void CopyTaskPropertiesFromSource(ITaskType sourceTaskType, QuadriModelCopyArgs copyArgs)
        {
            // Check if the sourceTaskType has attachments and put them on the corresponding taskType
            CopyAttachmentsFromSource(sourceTaskType, copyArgs);

            ITaskFolder taskFolder = sourceTaskType as ITaskFolder;

            // Is it a TaskFolder?
            if (null != taskFolder)
            {
                foreach (ITaskType childTaskType in taskFolder.SubTaskTypes)
                {
                    CopyTaskPropertiesFromSource(childTaskType, copyArgs);
                }
            }
        }


        private void CopyAttachmentsFromSource(ITaskType sourceTaskType, QuadriModelCopyArgs copyArgs)
        {
            // Only works for QuadriTaskDefinition and sub-classes...
            QuadriTaskDefinition sourceDef = sourceTaskType as QuadriTaskDefinition;

            // Non-definitions have no attachments to copy and are skipped silently.
            if (null == sourceDef)
                return;

            TaskTypeDefinition taskTypeDef = GenericTaskSerializer.FindTaskTypeDefinition(sourceDef.TaskTypeTag);

            if (null == taskTypeDef)
            {
                // An unknown task type tag is logged to the user log and this definition is
                // skipped instead of throwing.
                UserLog.Error(string.Format(Resources.IllegalTaskTypeDefinition, sourceDef.Name, sourceDef.TaskTypeTag));
                return;
            }

            // The source serializer resolves attachment paths against the source model directory;
            // with no copyArgs both serializers get a null directory.
            GenericTaskSerializer sourceSerializer = new GenericTaskSerializer(taskTypeDef, copyArgs == null ? null : copyArgs.SourceModelDirectory);
            sourceSerializer.Initialize(sourceDef);

            Guid guid = sourceDef.GUID;

            // The destination is the definition with the same GUID in the owner's task index; if
            // none exists there is nothing to copy into.
            QuadriTaskDefinition destDef = m_Owner.TaskIndex.FindTaskDefinition(guid);
            if (null == destDef)
            {
                return;
            }

            TaskTypeDefinition taskTypeDef2 = GenericTaskSerializer.FindTaskTypeDefinition(destDef.TaskTypeTag);
            if (null == taskTypeDef2)
            {
                UserLog.Error(string.Format(Resources.IllegalTaskTypeDefinition, destDef.Name, destDef.TaskTypeTag));
                return;
            }

            GenericTaskSerializer destSerializer = new GenericTaskSerializer(taskTypeDef2, copyArgs == null ? null : copyArgs.DestinationModelDirectory);
            destSerializer.Initialize(destDef);

            // Now, i have two serializers, one for source and one for destination.
            // iterate over the sourceTaskTypeDef attachment properties
            foreach (TaskPropertyDefinition propDef in sourceSerializer.Definition.Properties)
            {
                // Copy the properties
                if (propDef.Datatype == TaskPropertyType.Attachment)
                {
                    // Simple attachment, scenario a
                    string fullPathOfAttachment = sourceSerializer.GetFullPathOfAttachment(propDef);

                    // A single attachment is applied only when its path is non-empty and the file
                    // exists; a missing file is logged and the loop continues.
                    if (false == string.IsNullOrEmpty(fullPathOfAttachment))
                    {
                        if (File.Exists(fullPathOfAttachment) == true)
                        {
                            // Scenario a, copy the attachment
                            destSerializer.ApplyAttachment(fullPathOfAttachment, propDef, sourceSerializer.GetTypeOfAttachmentProperty(propDef));
                        }
                        else
                        {
                            UserLog.Error(string.Format(ErrorMessages.TaskAttachmentMissing, fullPathOfAttachment, sourceTaskType.ToString()));
                        }
                    }
                }
                else if (propDef.Datatype == TaskPropertyType.AttachmentList)
                {
                    // Attachment list, scenario b
                    string[] attachmentPaths = sourceSerializer.GetFullPathOfAttachments(propDef);

                    // Empty paths are dropped silently and missing files are logged. Example: an
                    // existing file, an empty string and a missing file leave a one-element list
                    // and one logged error.
                    if (null != attachmentPaths)
                    {
                        int length = attachmentPaths.Length;

                        if (length > 0)
                        {
                            List<string> validatedList = new List<string>(length);

                            foreach (string attachmentPath in attachmentPaths)
                            {
                                if (false == string.IsNullOrEmpty(attachmentPath))
                                {
                                    if (File.Exists(attachmentPath) == true)
                                    {
                                        validatedList.Add(attachmentPath);
                                    }
                                    else
                                    {
                                        UserLog.Error(string.Format(ErrorMessages.TaskAttachmentMissing, attachmentPath, sourceTaskType.ToString()));
                                    }
                                }
                            }

                            // Replaces the array with only the checked paths.
                            attachmentPaths = validatedList.ToArray();
                        }
                    }

                    // Runs for every attachment list property, so the destination receives null
                    // when the source returned null and an empty array when it returned none.
                    destSerializer.ApplyAttachments(attachmentPaths, sourceSerializer.GetAttachmentFolderPath(), propDef);
                }
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
