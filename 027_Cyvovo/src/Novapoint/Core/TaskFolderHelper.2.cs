using System;
using System.Collections.Generic;
using System.Xml;
using nvdb;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The sub task types of a folder: made from the native task types below the folder's own, created, deleted,
    /// moved and copied there.
    /// </summary>
    internal partial class TaskFolderHelper
    {
        private readonly List<QuadriTaskType> m_DeletedTaskTypes = new List<QuadriTaskType>();

        /// <summary>
        /// The task types deleted from the folder since the task file was loaded.
        /// </summary>
        public ICollection<QuadriTaskType> DeletedTaskTypes
        {
            get { return m_DeletedTaskTypes; }
        }

        public QuadriTaskType GetSubTaskType(int taskTypeID)
        {
            QuadriTaskType taskType;
            return m_SubTaskTypes.TryGetValue(taskTypeID, out taskType) ? taskType : null;
        }

        /// <summary>
        /// Removes the sub task type <paramref name="taskTypeId"/> from the folder and from the native tree.
        /// </summary>
        public bool DeleteSubTask(int taskTypeId)
        {
            QuadriTaskType taskType = GetSubTaskType(taskTypeId);
            if (null == taskType)
                return false;
            TaskTypeData data = taskType.Data;
            NativeFolder.Children.Remove(data);
            data.Parent = null;
            RemoveSubTaskType(taskTypeId);
            taskType.MarkDeleted();
            m_DeletedTaskTypes.Add(taskType);
            return true;
        }

        /// <summary>
        /// Moves <paramref name="taskTypeToBeMoved"/> from its folder into this one.
        /// </summary>
        public bool MoveInto(QuadriTaskType taskTypeToBeMoved)
        {
            if (!CanMoveInto(taskTypeToBeMoved) || !taskTypeToBeMoved.CanBeMoved())
                return false;
            ITaskFolderInternal oldFolder = taskTypeToBeMoved.ParentFolderInternal;
            if (null == oldFolder || !oldFolder.Helper.MoveOutOf(taskTypeToBeMoved))
                return false;
            TaskTypeData data = taskTypeToBeMoved.Data;
            if (null != data.Parent)
                data.Parent.Children.Remove(data);
            data.Parent = NativeFolder;
            NativeFolder.Children.Add(data);
            data.IsUpdated = true;
            taskTypeToBeMoved.SetParentFolder(m_Owner);
            AddTaskTypeToIndexes(taskTypeToBeMoved);
            m_Owner.OnSubTaskTypeAdded(new QuadriTaskTypeEventArgs(taskTypeToBeMoved));
            return true;
        }

        /// <summary>
        /// Makes the sub task types again from the native tree.
        /// </summary>
        public void Refresh()
        {
            foreach (QuadriTaskType subTaskType in SubTaskTypes)
                subTaskType.Refresh();
        }

        /// <summary>
        /// Adds the task types held by <paramref name="xml"/> (TaskType elements as the task file holds them) to the
        /// folder, as new task types; without <paramref name="keepName"/> a name the folder already holds gets a number.
        /// </summary>
        public void PasteFromString(string xml, bool keepName)
        {
            if (null == xml)
                throw new ArgumentNullException("xml");
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlNodeList elements = document.DocumentElement.Name == "TaskType"
                ? document.SelectNodes("TaskType")
                : document.DocumentElement.SelectNodes("TaskType");
            foreach (XmlElement element in elements)
            {
                TaskTypeData pasted = TaskManagerData.ReadTaskType(element);
                TaskTypeData copy = CopyData(pasted, NativeTree, true);
                if (!keepName)
                    copy.Name = UniqueName(copy.Name);
                AddNative(copy);
            }
        }

        /// <summary>
        /// Copies the task types of <paramref name="source"/> into this folder as <paramref name="copyArgs"/> says:
        /// added next to what is there, replacing task types matched by name (or id), merged into matched folders,
        /// or not at all.
        /// </summary>
        public void CopyUsingSelectedMethod(ITaskFolderInternal source, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs)
        {
            if (null == copyArgs)
                throw new ArgumentNullException("copyArgs");
            foreach (QuadriTaskType subTaskType in new List<QuadriTaskType>(source.Helper.SubTaskTypes))
            {
                if (copyArgs.UseSelection && null != copyArgs.SelectedTaskIds && !copyArgs.SelectedTaskIds.Contains(subTaskType.TaskTypeID))
                    continue;
                CopySelectedTask(source, subTaskType, quadriFeatureIdList, copyArgs);
            }
        }

        /// <summary>
        /// Copies <paramref name="selectedTaskType"/> of <paramref name="source"/> (with all below it) into this folder,
        /// with its attachments.
        /// </summary>
        public void CopySelectedTask(ITaskFolderInternal source, QuadriTaskType selectedTaskType, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs)
        {
            if (null == selectedTaskType)
                throw new ArgumentNullException("selectedTaskType");
            if (null == copyArgs)
                throw new ArgumentNullException("copyArgs");
            bool exists = isExistingDestinationSubTask(selectedTaskType, copyArgs.MatchByName);
            QuadriTaskType existing = exists ? FindMatch(selectedTaskType, copyArgs.MatchByName) : null;
            switch (copyArgs.SelectedTaskCopyMethod)
            {
                case QuadriModelCopyArgs.CopyTaskMethod.None:
                    return;
                case QuadriModelCopyArgs.CopyTaskMethod.UpdateMerge:
                    ITaskFolderInternal existingFolder = existing as ITaskFolderInternal;
                    ITaskFolderInternal sourceFolder = selectedTaskType as ITaskFolderInternal;
                    if (null != existingFolder && null != sourceFolder)
                    {
                        existingFolder.Helper.CopyUsingSelectedMethod(sourceFolder, quadriFeatureIdList, copyArgs);
                        return;
                    }
                    goto case QuadriModelCopyArgs.CopyTaskMethod.Replace;
                case QuadriModelCopyArgs.CopyTaskMethod.Replace:
                case QuadriModelCopyArgs.CopyTaskMethod.OverwriteSource:
                    if (null != existing)
                        existing.Delete();
                    break;
            }
            // A copy into another tree keeps the guids, so the attachments and relations of a task follow it.
            bool sameTree = NativeTree == source.Helper.NativeTree;
            TaskTypeData copy = CopyData(selectedTaskType.Data, NativeTree, sameTree);
            AddNative(copy);
            CopyTaskPropertiesFromSource(selectedTaskType, copyArgs);
        }

        /// <summary>
        /// Makes each task definition of <paramref name="destination"/> a successor of the task definition of
        /// <paramref name="source"/> it was copied from (the one with its name in the same place).
        /// </summary>
        public void CreateSuccessors(ITaskFolderInternal source, ITaskFolderInternal destination, QuadriModelCopyArgs copyArgs)
        {
            ITaskFolderInternal target = destination ?? m_Owner;
            foreach (QuadriTaskType sourceType in source.Helper.SubTaskTypes)
            {
                QuadriTaskType targetType = target.Helper.FindSubTaskType(sourceType.Name);
                if (null == targetType)
                    continue;
                QuadriTaskDefinition sourceDefinition = sourceType as QuadriTaskDefinition;
                QuadriTaskDefinition targetDefinition = targetType as QuadriTaskDefinition;
                if (null != sourceDefinition && null != targetDefinition && sourceDefinition != targetDefinition)
                    targetDefinition.AddPredecessor(sourceDefinition);
                ITaskFolderInternal sourceSub = sourceType as ITaskFolderInternal;
                ITaskFolderInternal targetSub = targetType as ITaskFolderInternal;
                if (null != sourceSub && null != targetSub)
                    targetSub.Helper.CreateSuccessors(sourceSub, targetSub, copyArgs);
            }
        }

        /// <summary>
        /// Has the executions below the folder read their results again, once the model has handed the engine the
        /// ids the features and network elements were copied to.
        /// </summary>
        public void UpdateQueries(QuadriNetElementIdList netElementIdList, QuadriFeatureIdList featureIdList)
        {
            ForEachTaskDefinition(definition =>
            {
                foreach (QuadriTaskExecution execution in definition.Executions)
                    execution.Refresh();
            });
        }

        #region Private

        /// <summary>The native task type of the folder.</summary>
        private TaskTypeData NativeFolder
        {
            get { return ((QuadriTaskType)m_Owner).Data; }
        }

        /// <summary>The native task tree the folder belongs to.</summary>
        internal TaskManagerData NativeTree
        {
            get
            {
                return NativeFolder.Tree;
            }
        }

        private void LoadSubTaskTypes()
        {
            foreach (TaskTypeData child in NativeFolder.Children)
                AddTaskTypeToIndexes(CreateWrapper(child));
        }

        private QuadriTaskType CreateNewTaskType(string name, TaskType taskType)
        {
            if (null == name)
                throw new ArgumentNullException("name");
            if (m_Owner.ReadOnly)
                throw new InvalidOperationException(string.Format("Folder '{0}' is read only", m_Owner.Name));
            TaskTypeData data = NativeTree.CreateTaskType(taskType, name);
            return AddNative(data);
        }

        /// <summary>Places <paramref name="data"/> in the folder and makes its wrapper.</summary>
        private QuadriTaskType AddNative(TaskTypeData data)
        {
            data.Parent = NativeFolder;
            NativeFolder.Children.Add(data);
            QuadriTaskType wrapper = CreateWrapper(data);
            AddTaskTypeToIndexes(wrapper);
            return wrapper;
        }

        private unsafe QuadriTaskType CreateWrapper(TaskTypeData data)
        {
            ObjectPool* objectPool = ObjectPool.Create();
            TaskTypeSet* nativeTaskType = NativeStore.Allocate<TaskTypeSet>(data);
            NativeStore.Get<List<IntPtr>>(objectPool).Add((IntPtr)nativeTaskType);
            switch (data.Kind)
            {
                case TaskType.Folder:
                    return new QuadriTaskFolder(m_Owner, m_Owner.WritableTaskIndex, nativeTaskType, objectPool, m_Owner.Model);
                case TaskType.Composite:
                    return new QuadriCompositeTaskDefinition(m_Owner, m_Owner.WritableTaskIndex, nativeTaskType, objectPool, m_Owner.Model);
                default:
                    return new QuadriTaskDefinition(m_Owner, m_Owner.WritableTaskIndex, nativeTaskType, objectPool, m_Owner.Model);
            }
        }

        /// <summary>A copy of <paramref name="source"/> and all below it, with new ids (and new guids when asked).</summary>
        private static TaskTypeData CopyData(TaskTypeData source, TaskManagerData tree, bool newGuids)
        {
            TaskTypeData copy = tree.CreateTaskType(source.Kind, source.Name);
            if (!newGuids)
                copy.Guid = source.Guid;
            copy.Description = source.Description;
            copy.Date = source.Date;
            copy.Predecessors.AddRange(source.Predecessors);
            copy.Successors.AddRange(source.Successors);
            foreach (KeyValuePair<string, TaskPropertyValue> property in source.Properties.Values)
                copy.Properties.Set(property.Key, property.Value.Kind, property.Value.Value).AttachmentType = property.Value.AttachmentType;
            foreach (TaskData task in source.Tasks)
            {
                if (task.IsTemporary)
                    continue;
                TaskData taskCopy = tree.CreateTask(copy);
                taskCopy.Time = task.Time;
                foreach (KeyValuePair<string, TaskPropertyValue> property in task.Properties.Values)
                    taskCopy.Properties.Set(property.Key, property.Value.Kind, property.Value.Value).AttachmentType = property.Value.AttachmentType;
            }
            foreach (TaskTypeData child in source.Children)
            {
                TaskTypeData childCopy = CopyData(child, tree, newGuids);
                childCopy.Parent = copy;
                copy.Children.Add(childCopy);
            }
            return copy;
        }

        internal QuadriTaskType FindMatch(QuadriTaskType taskType, bool matchByName)
        {
            QuadriTaskDefinition definition = taskType as QuadriTaskDefinition;
            if (null != definition && !matchByName)
            {
                QuadriTaskDefinition match;
                return m_SubTaskTypesByGuid.TryGetValue(definition.GUID, out match) ? match : null;
            }
            return FindSubTaskType(taskType.Name);
        }

        private string UniqueName(string name)
        {
            string unique = name;
            for (int i = 2; null != FindSubTaskType(unique); ++i)
                unique = string.Format("{0} ({1})", name, i);
            return unique;
        }

        private bool checkExistingSubTaskByName(QuadriTaskType subTaskType)
        {
            return FindSubTaskType(subTaskType.Name) is QuadriTaskDefinition;
        }

        private bool checkExistingSubTaskByFolderName(QuadriTaskType subTaskType)
        {
            return null != FindSubTaskFolder(subTaskType.Name, true);
        }

        /// <summary>
        /// Collects, for each task type below <paramref name="nativeSet"/>, the ids of the folders above it.
        /// </summary>
        private static unsafe void GetIdAndParentIdsFromTaskTypeSet(TaskTypeSet* nativeSet, ref Dictionary<int, Stack<int>> idById, ref Stack<int> stack)
        {
            CollectParentIds(NativeStore.Get<TaskTypeData>(nativeSet), idById, stack);
        }

        private static void CollectParentIds(TaskTypeData folder, Dictionary<int, Stack<int>> idById, Stack<int> stack)
        {
            stack.Push(folder.Id);
            foreach (TaskTypeData child in folder.Children)
            {
                idById[child.Id] = new Stack<int>(stack);
                CollectParentIds(child, idById, stack);
            }
            stack.Pop();
        }

        #endregion
    }
}
