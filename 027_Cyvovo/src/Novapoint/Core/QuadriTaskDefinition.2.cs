using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The executions of a task definition and its relations to the task definitions it follows (predecessors)
    /// and that follow it (successors).
    /// </summary>
    public partial class QuadriTaskDefinition
    {
        /// <summary>
        /// True while the task has no execution, so no result of it exists.
        /// </summary>
        public bool IsIncomplete
        {
            get { return 0 == Executions.Count; }
        }

        /// <summary>
        /// The feature types the last result of this task selects as whole types (not instance by instance): every
        /// feature of such a type belongs to the task. Empty while the task has no result.
        /// </summary>
        public List<int> getFeatureTypesToSubscribeTo()
        {
            var featureTypeIds = new List<int>();
            QuadriFeatureQuery resultQuery = LastExecution?.ResultQuery;
            if (resultQuery == null)
                return featureTypeIds;
            foreach (Cyvovo.Beldalio.Core.SelectedFeatureType selected in resultQuery.SelectedFeatureTypes)
            {
                if (selected.SelectionMode != FeatureTypeSelectionMode.Instances)
                    featureTypeIds.Add(selected.FeatureTypeId);
            }
            return featureTypeIds;
        }

        /// <summary>
        /// Adds a new execution (run) of the task, named <paramref name="name"/>.
        /// </summary>
        public unsafe QuadriTaskExecution CreateNewExecution(string name)
        {
            EnsureNotDisposed();
            TaskData task = Data.Tree.CreateTask(Data);
            Data.IsUpdated = true;
            QuadriTaskExecution execution = AddTaskWrapper(task);
            if (!string.IsNullOrEmpty(name))
                execution.Properties.set_StringProperties(PropertyNameExecutionName, name);
            OnExecutionAdded(new QuadriTaskExecutionEventArgs(execution));
            return execution;
        }

        /// <summary>
        /// Adds a new execution of the task and has <paramref name="taskSerializer"/> write to it.
        /// </summary>
        public QuadriTaskExecution CreateTaskExecution(TaskSerializerBase taskSerializer)
        {
            return TaskPerformerHelper.CreateTaskExecution(this, taskSerializer);
        }

        /// <summary>
        /// Removes the execution <paramref name="taskId"/>; ExecutionRemoved is raised before it goes.
        /// </summary>
        public bool DeleteTaskExecution(int taskId)
        {
            EnsureNotDisposed();
            QuadriTaskExecution execution;
            if (!m_TaskExecutions.TryGetValue(taskId, out execution))
                return false;
            OnExecutionRemoved(new QuadriTaskExecutionEventArgs(execution));
            TaskData task = Data.Tasks.Find(t => t.Id == taskId);
            Data.Tasks.Remove(task);
            Data.IsUpdated = true;
            m_TaskExecutions.Remove(taskId);
            ((IDisposable)execution).Dispose();
            return true;
        }

        private unsafe void LoadTasks()
        {
            m_TaskExecutions = new Dictionary<int, QuadriTaskExecution>();
            m_GUID = Data.Guid;
            foreach (TaskData task in Data.Tasks)
                AddTaskWrapper(task);
        }

        private unsafe QuadriTaskExecution AddTaskWrapper(TaskData task)
        {
            ObjectPool* objectPool = nvdb.ObjectPool.Create();
            TaskSet* nativeTask = NativeStore.Allocate<TaskSet>(task);
            NativeStore.Get<List<IntPtr>>(objectPool).Add((IntPtr)nativeTask);
            return AddTaskWrapper(nativeTask, objectPool);
        }

        private ReadOnlyCollection<QuadriTaskDefinition> GetXcessorCollection(bool successors)
        {
            EnsureNotDisposed();
            List<QuadriTaskDefinition> xcessors = new List<QuadriTaskDefinition>();
            foreach (Guid guid in successors ? Data.Successors : Data.Predecessors)
            {
                QuadriTaskDefinition definition = TaskIndex.FindTaskDefinition(guid);
                if (null != definition)
                    xcessors.Add(definition);
            }
            return xcessors.AsReadOnly();
        }

        private void AddXcessor(QuadriTaskDefinition xcessor, bool successor)
        {
            EnsureNotDisposed();
            List<Guid> guids = successor ? Data.Successors : Data.Predecessors;
            if (!guids.Contains(xcessor.GUID))
            {
                guids.Add(xcessor.GUID);
                Data.IsUpdated = true;
            }
        }

        private bool RemoveXcessor(QuadriTaskDefinition xcessor)
        {
            EnsureNotDisposed();
            bool removed = Data.Predecessors.Remove(xcessor.GUID) | Data.Successors.Remove(xcessor.GUID);
            if (removed)
                Data.IsUpdated = true;
            return removed;
        }

        internal const string PropertyNameExecutionName = "NAME";
    }
}
