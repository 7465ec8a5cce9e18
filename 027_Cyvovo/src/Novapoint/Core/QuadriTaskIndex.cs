/*
 * Indexes task types by TaskTypeID, task definitions by GUID and task executions by ID, each in
 * its own dictionary. The Add overloads reject null, insert unseen keys, and on a duplicate key
 * log a fatal message and then, unless IgnoreDuplicateIds is set, save the owning model's task
 * tree to a temporary file and throw. The GUID map follows the ID dictionary: removing a task
 * definition by instance or by ID also drops its GUID entry. AddRecursiveIfNotExists indexes a
 * whole subtree, including each definition's executions.
 */
namespace Cyvovo.Novapoint.Core
{
    using System;
    using System.Collections.Generic;

    using log4net;

    /// <summary>
    /// Maintains a collection of task and task execution id's and their instances for quick look up.
    /// </summary>
    internal class QuadriTaskIndex : IWritableTaskIndex
    {
        #region Public methods and fields

        /// <summary />
        internal QuadriTaskIndex()
        {
            // The three maps start empty and duplicates are reported by default; callers opt into
            // tolerance through IgnoreDuplicateIds.
            m_Dictionary = new System.Collections.Generic.Dictionary<int, QuadriTaskType>();
            m_GuidMap = new System.Collections.Generic.Dictionary<Guid, QuadriTaskDefinition>();
            m_TaskExecutions = new System.Collections.Generic.Dictionary<int, QuadriTaskExecution>();
            m_IgnoreDuplicateIds = false;
        }


        #region IWritableTaskIndex Members

        /// <inheritdoc />
        public void Add(QuadriTaskExecution taskExecution)
        {
            if (null == taskExecution)
            {
                throw new ArgumentNullException("taskExecution");
            }
            else if (!m_TaskExecutions.ContainsKey(taskExecution.ID))
            {
                m_TaskExecutions.Add(taskExecution.ID, taskExecution);
            }
            else
            {
                // The fatal entry is written for every duplicate, even when IgnoreDuplicateIds is
                // set and the call then returns without adding anything.
                m_Log.FatalFormat("Trying to add duplicate ID ({0}) to task execution index. Owning task definition task type ID is {1}.", taskExecution.ID, taskExecution.Definition.TaskTypeID);
                if (!IgnoreDuplicateIds)
                {
                    if (null != taskExecution.Model)
                    {
                        // The task tree is dumped to a fresh temp file and its path is logged
                        // before throwing, so the index state that caused the clash can be
                        // inspected afterwards.
                        string tmpFilePath = System.IO.Path.GetTempFileName();
                        taskExecution.Model.TaskTree.SaveToFile(tmpFilePath);
                        m_Log.InfoFormat("Task model saved to file '{0}'", tmpFilePath);
                    }
                    // Thrown whether or not a model was available to dump.
                    throw new ArgumentException(string.Format("A task execution with ID {0} already exists in the task index.", taskExecution.ID));
                }
            }
        }


        /// <inheritdoc />
        public void Add(QuadriTaskType taskType)
        {
            if (null == taskType)
            {
                throw new ArgumentNullException("taskType");
            }
            else if (!m_Dictionary.ContainsKey(taskType.TaskTypeID))
            {
                m_Dictionary.Add(taskType.TaskTypeID, taskType);
            }
            else
            {
                m_Log.FatalFormat("Trying to add duplicate ID ({0}) to task definition index.", taskType.TaskTypeID);
                if (!IgnoreDuplicateIds)
                {
                    // Uses the entry already in the index, so the dumped tree and the exception's
                    // model name belong to the first registered type; the exception carries both
                    // paths.
                    QuadriTaskType tmTaskType = m_Dictionary[taskType.TaskTypeID];
                    if (null != tmTaskType.Model)
                    {
                        string tmpFilePath = System.IO.Path.GetTempFileName();
                        tmTaskType.Model.TaskTree.SaveToFile(tmpFilePath);
                        m_Log.InfoFormat("Task model saved to file '{0}'", tmpFilePath);
                        throw new QuadriModel.ModelDoubleParentException(tmTaskType.Model.Name, tmTaskType.Path, taskType.Path);
                    }
                    throw new QuadriModel.ModelDoubleParentException("", tmTaskType.Path, taskType.Path);
                }
            }
            // Reached for new IDs and also for duplicate IDs when IgnoreDuplicateIds is set, so an
            // ignored duplicate can still register its GUID if that GUID is unseen.
            QuadriTaskDefinition taskDefinition = taskType as QuadriTaskDefinition;
            if (null != taskDefinition)
            {
                if (!m_GuidMap.ContainsKey(taskDefinition.GUID))
                {
                    m_GuidMap.Add(taskDefinition.GUID, taskDefinition);
                }
                else if (m_GuidMap[taskDefinition.GUID].TaskTypeID != taskDefinition.TaskTypeID)
                {
                    m_Log.FatalFormat("Trying to add duplicate GUID ({0}) to task definition index. First task type's ID is {1}, second task type's ID is {2}.", taskDefinition.GUID, m_GuidMap[taskDefinition.GUID].TaskTypeID, taskType.TaskTypeID);

                    QuadriTaskDefinition tmpTaskDef = m_GuidMap[taskDefinition.GUID];
                    if (null != tmpTaskDef.Model)
                    {
                        string tmpFilePath = System.IO.Path.GetTempFileName();
                        tmpTaskDef.Model.TaskTree.SaveToFile(tmpFilePath);
                        m_Log.InfoFormat("Task model saved to file '{0}'", tmpFilePath);
                        throw new QuadriModel.ModelDoubleParentException(tmpTaskDef.Model.Name, tmpTaskDef.Path, taskType.Path);
                    }
                    throw new QuadriModel.ModelDoubleParentException("", tmpTaskDef.Path, taskType.Path);
                }
            }
        }


        /// <inheritdoc />
        public bool Remove(QuadriTaskExecution taskExecution)
        {
            if (null == taskExecution)
            {
                return false;
            }
            return m_TaskExecutions.Remove(taskExecution.ID);
        }


        /// <inheritdoc />
        public bool Remove(QuadriTaskType taskType)
        {
            if (null == taskType)
            {
                return false;
            }
            QuadriTaskDefinition taskDefinition = taskType as QuadriTaskDefinition;
            if (null != taskDefinition)
            {
                // The GUID entry is removed first; the return value reflects only the ID
                // dictionary, so true means the task type ID was present.
                m_GuidMap.Remove(taskDefinition.GUID);
            }
            return m_Dictionary.Remove(taskType.TaskTypeID);
        }


        /// <inheritdoc />
        public bool Remove(int id)
        {
            // The definition is looked up before the ID entry is removed, since afterwards its
            // GUID could no longer be found. Non-definitions yield null here, and only the ID
            // entry is removed.
            var taskDef = FindTaskDefinition(id);
            if (null != taskDef)
            {
                m_GuidMap.Remove(taskDef.GUID);
            }
            return m_Dictionary.Remove(id);
        }

        /// <summary>
        /// Touches only the execution map; unlike Remove(QuadriTaskExecution) it needs no instance.
        /// </summary>
        public bool RemoveTaskExecutionById(int id)
        {
            return m_TaskExecutions.Remove(id);
        }

        /// <inheritdoc />
        public void Clear()
        {
            // Executions are cleared together with task types, so no execution outlives its
            // definition's entry.
            m_GuidMap.Clear();
            m_TaskExecutions.Clear();
            m_Dictionary.Clear();
            m_Log.InfoFormat("QuadriTaskIndex cleared");
        }


        /// <inheritdoc />
        public void AddRecursiveIfNotExists(QuadriTaskType taskType)
        {
            if (null == taskType)
            {
                throw new ArgumentNullException("taskType");
            }
            else if (!m_Dictionary.ContainsKey(taskType.TaskTypeID))
            {
                Add(taskType);
                QuadriTaskDefinition taskDefinition = taskType as QuadriTaskDefinition;
                if (null != taskDefinition)
                {
                    foreach (QuadriTaskExecution taskExecution in taskDefinition.Executions)
                    {
                        // Executions already indexed are skipped so Add does not hit its duplicate
                        // path for them.
                        if (m_TaskExecutions.ContainsKey(taskExecution.ID)) { continue; }
                        Add(taskExecution);
                    }
                }
                ITaskFolder taskFolder = taskType as ITaskFolder;
                if (null != taskFolder)
                {
                    // Recursion descends folder by folder; each child repeats the already-indexed
                    // check, so a partly indexed subtree fills in only the missing branches.
                    foreach (QuadriTaskType tt in taskFolder.SubTaskTypes)
                    {
                        AddRecursiveIfNotExists(tt);
                    }
                }
            }
        }


        /// <inheritdoc />
        public int Count
        {
            get
            {
                return m_Dictionary.Count;
            }
        }

        /// <inheritdoc />
        public System.Collections.Generic.IEnumerable<QuadriTaskType> All
        {
            get
            {
                // Returns the live value collection, so enumerating it while Add or Remove runs
                // will fail.
                return m_Dictionary.Values;
            }
        }


        /// <inheritdoc />
        public QuadriTaskType this[int id]
        {
            get
            {
                // Throws KeyNotFoundException for an unknown ID, unlike FindTaskType, which
                // returns null.
                return m_Dictionary[id];
            }
        }
        #endregion
        /// <summary />
        public bool Contains(int id)
        {
            return m_Dictionary.ContainsKey(id);
        }


        /// <summary />
        public QuadriTaskType FindTaskType(int id)
        {
            QuadriTaskType taskType = null;
            if (m_Dictionary.TryGetValue(id, out taskType))
            {
                return taskType;
            }
            return null;
        }


        /// <summary />
        public QuadriTaskFolder FindTaskFolder(int id)
        {
            QuadriTaskType task = null;
            if (m_Dictionary.TryGetValue(id, out task))
            {
                // Returns null both when the ID is unknown and when it names a task type that is
                // not a QuadriTaskFolder.
                return task as QuadriTaskFolder;
            }
            return null;
        }


        /// <summary />
        public QuadriTaskDefinition FindTaskDefinition(Guid guid)
        {
            QuadriTaskDefinition task = null;
            if (m_GuidMap.TryGetValue(guid, out task))
            {
                return task;
            }
            return null;
        }


        /// <summary />
        public QuadriTaskDefinition FindTaskDefinition(int id)
        {
            QuadriTaskType task = null;
            if (m_Dictionary.TryGetValue(id, out task))
            {
                // Returns null for an ID that exists but belongs to a folder or other
                // non-definition type.
                return task as QuadriTaskDefinition;
            }
            return null;
        }


        /// <summary />
        public QuadriTaskExecution FindTaskExecution(int id)
        {
            QuadriTaskExecution task = null;
            if (m_TaskExecutions.TryGetValue(id, out task))
            {
                return task;
            }
            return null;
        }


        /// <summary />
        public int TaskExecutionCount
        {
            get
            {
                return m_TaskExecutions.Count;
            }
        }


        /// <summary />
        public System.Collections.Generic.IEnumerable<QuadriTaskExecution> AllTaskExecutions
        {
            get
            {
                return m_TaskExecutions.Values;
            }
        }


        /// <summary />
        public bool IgnoreDuplicateIds
        {
            get
            {
                return m_IgnoreDuplicateIds;
            }
            set
            {
                // Changing this affects later Add calls only; entries already rejected or skipped
                // are not revisited.
                m_IgnoreDuplicateIds = value;
            }
        }

        #endregion

        /// <summary>
        /// Keyed by TaskTypeID; this map defines Count, All and the indexer, and is the source of
        /// truth for which task types are indexed.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, QuadriTaskType> m_Dictionary;
        /// <summary>
        /// Holds only QuadriTaskDefinition entries; kept in step with m_Dictionary by Add and both
        /// task type Remove overloads.
        /// </summary>
        private System.Collections.Generic.Dictionary<Guid, QuadriTaskDefinition> m_GuidMap;
        private System.Collections.Generic.Dictionary<int, QuadriTaskExecution> m_TaskExecutions;
        private bool m_IgnoreDuplicateIds;

        /// <summary>
        /// Shared by all instances; the logger name comes from the declaring type found through
        /// reflection.
        /// </summary>
        private static ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    } // QuadriTaskIndex
} // namespace Cyvovo.Novapoint.Core
