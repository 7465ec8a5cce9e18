using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using log4net;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Keeps track of active lock by <see cref="ClientId"/>(s) and which tasks are "protected" and can not be locked by anyone.
    /// </summary>
    public class TaskLockKeeper
    {
        #region Members

        private static ILog m_Log = LogManager.GetLogger(typeof(TaskLockKeeper));
        /// <summary>
        /// This flag is read and written only under lock(m_Locks) in this class.
        /// </summary>
        private volatile bool m_IsKeeperLocked = false;
        private List<TaskLock> m_Locks = new List<TaskLock>();
        private HashSet<Guid> m_ProtectedTasks = new HashSet<Guid>();

        #endregion // Members

        #region Methods

        /// <summary>
        /// Tries to acquire a lock on the task keeper.
        /// </summary>
        /// <param name="guid">Guid of task to lock</param>
        /// <param name="client">Client that will acquire lock</param>
        /// <returns><code>True</code> on success, otherwise <code>false</code>.</returns>
        public bool Acquire(Guid guid, long client)
        {
            // m_Locks is the monitor for all state in this class, including the protected set and
            // the keeper flag. Every reader and writer takes it, so checks and the add happen
            // atomically.
            lock (m_Locks)
            {
                // Keeper is locked, cant acquire new locks...
                if (m_IsKeeperLocked) return false;

                // The task is protected, cant acquire lock...
                if (m_ProtectedTasks.Contains(guid)) return false;

                // Acquire never checks for existing entries on the task. Several clients can hold
                // the same task, and a client that acquires twice gets two entries, each needing
                // its own Release.
                m_Locks.Add(new TaskLock(guid, client));
                m_Log.DebugFormat("Client '{0}' acquired lock '{1}' [count:{2}]",
                    client, guid, m_Locks.Count);
                return true;
            } //lock (m_Locks)
        }

        /// <summary>
        /// Releases the lock acquired by this client. All locks in the list must be released by a client.
        /// If this client is not the one that originally locked the task a warning will be logged.
        /// </summary>
        /// <param name="guid">Guid of task to release</param>
        /// <param name="client">Client that will release lock</param>
        /// <returns><code>True</code> on success, otherwise <code>false</code>.</returns>
        public bool Release(Guid guid, long client)
        {
            lock (m_Locks)
            {
                // While the keeper is locked, a release is only tolerated when the list is empty,
                // and then it is ignored with false. A non-empty list at this point throws instead
                // of being searched.
                if (m_IsKeeperLocked)

                    // If the keeper is locket and we allow a clients to release a lock, it causes lock count to become negative.
                    // The reason for this is because the client that is releasing the lock will not be able to find the lock it
                    // has placed because the locks have been placed by the new client due to 'takeover of lock'.
                    // See issue #19973 for more information.
                    if (m_Locks.Count > 0)
                        throw new InvalidOperationException("Lock list is not empty!");
                    else
                        return false; // Just ignore this request!

                TaskLock lockToRelease = null;
                foreach (TaskLock tl in m_Locks)
                {
                    // A lock matches only when both task and client agree, so one client can never
                    // release another client's entry on the same task.
                    if (tl.Guid == guid && tl.Client == client)
                    {
                        lockToRelease = tl;
                        // Only the first match is removed, so a duplicate entry from a repeated
                        // Acquire stays in the list after one Release.
                        break;
                    }
                }

                if (lockToRelease == null)
                {
                    // There are situation where this might happen, for instance when a client deletes a task and then goes down.
                    m_Log.WarnFormat("Client '{0}' tried to release non-existing lock '{1}'", client, guid);
                    return false;
                }
                else
                {
                    m_Locks.Remove(lockToRelease);
                    m_Log.DebugFormat("Client '{0}' released lock '{1}'", client, guid);
                    return true;
                }
            } //... lock
        }

        /// <summary>
        /// Releases all tasks that the specified client has locked.
        /// </summary>
        /// <param name="client">Client whose locks to release</param>
        public void ReleaseAllFromClient(long client)
        {
            lock (m_Locks)
            {
                // While the keeper is locked, client cleanup is skipped entirely, so that client's
                // entries remain in the list.
                if (m_IsKeeperLocked)
                    return;

                // Matches are copied first because removing from m_Locks while enumerating it
                // would throw.
                var tmp = new List<TaskLock>();

                // Scan and copy from list
                foreach (TaskLock tl in m_Locks)
                {
                    if (tl.Client == client)
                        tmp.Add(tl);
                }

                // Release the locks
                foreach (TaskLock tl in tmp)
                {
                    m_Locks.Remove(tl);
                    var taskGuid = tl.Guid;
                    m_Log.WarnFormat("Client '{0}' release pending lock '{1}'",
                        client, taskGuid);
                }
            } //... lock
        }

        /// <summary>
        /// Check if the keeper can be locked. This method simply checks if the list is empty but does not lock anything.
        /// </summary>
        /// <returns><code>True</code> if the list is empty and anyone can lock it, otherwise <code>false</code>.</returns>
        public bool CanLock()
        {
            lock (m_Locks)
            {
                // This gives the same answer TryLock would, but it reserves nothing. Another
                // thread may acquire a lock before a following TryLock, which can then return
                // false.
                return (!m_IsKeeperLocked && m_Locks.Count == 0) ?
                        true : false;

            }
        }

        /// <summary>
        /// Tries to lock the whole keeper and returns a list of current locks that prevented it.
        /// </summary>
        /// <param name="locks">List of current locks or empty list if keeper was successfully locked</param>
        /// <returns><code>True</code> if the keeper was locked, <code>false</code> if there are currently existing locks.</returns>
        public bool TryLock(out TaskLock[] locks)
        {
            lock (m_Locks)
            {
                // Check if we already did a lock
                if (m_IsKeeperLocked)
                    throw new InvalidOperationException("Keeper is already locked!");

                // If the list is not empty we cannot lock here...
                if (m_Locks.Count > 0)
                {
                    // The caller receives a copy taken at the moment of refusal, so later changes
                    // to the list do not affect it.
                    locks = m_Locks.ToArray();
                    return false;
                }
                else
                {
                    // From here Acquire refuses every task, and ProtectTask and UnprotectTask
                    // throw, until Unlock is called.
                    m_IsKeeperLocked = true;
                    m_Log.Debug("TaskKeeper Locked");
                    locks = new TaskLock[0];
                    return true;
                }

            } //lock (m_Locks)
        }

        /// <summary>
        /// Tries to lock the whole keeper
        /// </summary>
        /// <returns><code>True</code> if the keeper was locked, <code>false</code> if there are currently existing locks.</returns>
        public bool TryLock()
        {
            lock (m_Locks)
            {
                // Check if we already did a lock
                if (m_IsKeeperLocked)
                    throw new InvalidOperationException("Already locked!");

                // If the list is not empty we cannot lock here...
                if (m_Locks.Count > 0) return false;

                // This has the same effect as the overload above, but the caller is not told which
                // locks blocked it.
                m_IsKeeperLocked = true;
                m_Log.Debug("Keeper locked");
                return true;
            }
        }

        /// <summary>
        /// Unlocks the whole keeper. All locks in list must be released by the client.
        /// </summary>
        public void Unlock()
        {
            m_Log.Debug("Unlock enter. See #21685");
            lock (m_Locks)
            {
                // The current state is not checked, so unlocking a keeper that is not locked is
                // harmless. Protected tasks stay protected across lock and unlock.
                m_IsKeeperLocked = false;
                m_Log.Debug("TaskKeeper Unlocked");
            }
            m_Log.Debug("Unlock exit");
        }

        /// <summary>
        /// Tries to protect a task from being locked by anyone - can not read AND write.
        /// </summary>
        /// <param name="guid">Guid of task to protect</param>
        /// <returns><code>True</code> on success or <code>false</code> if the task already has an lock.</returns>
        public bool ProtectTask(Guid guid)
        {
            lock (m_Locks)
            {
                if (m_IsKeeperLocked)
                    throw new InvalidOperationException("Keeper is locked!");

                // Protecting twice throws rather than returning false, so a false result always
                // means another client holds the task.
                if (m_ProtectedTasks.Contains(guid))
                    throw new InvalidOperationException(
                        string.Format("Task '{0}' is already protected", guid));

                //...if we're unable to protect the task because it already has a lock...
                if (HasLock(guid))
                    return false;

                // ...otherwise return success.
                m_ProtectedTasks.Add(guid);
                return true;
            } //lock (m_Locks)
        }

        /// <summary>
        /// Removes test and set style protection.
        /// </summary>
        /// <param name="guid"></param>
        public void UnprotectTask(Guid guid)
        {
            lock (m_Locks)
            {
                if (m_IsKeeperLocked)
                    throw new InvalidOperationException("Keeper is locked!");

                // Unprotecting a task that is not protected throws, so each successful ProtectTask
                // must be paired with exactly one UnprotectTask.
                if (!m_ProtectedTasks.Contains(guid))
                    throw new InvalidOperationException(
                        string.Format("The task '{0}' is not protected!", guid));

                m_ProtectedTasks.Remove(guid);
            }
        }

        /// <summary>
        /// Internal method that returns a snapshot of the currently registered task locks.
        /// </summary>
        /// <returns>Array of <see cref="TaskLock"/></returns>
        public TaskLock[] GetLockSnapShot()
        {
            return m_Locks.ToArray();
        }

        #endregion //Methods

        #region Properties

        /// <summary>
        /// Gets the current number of locks in the list.
        /// </summary>
        public int Count
        {
            get
            {
                lock (m_Locks)
                {
                    return m_Locks.Count;
                }
            }
        }

        /// <summary>
        /// Get whether the <see cref="TaskLockKeeper"/> is locked exclusively
        /// </summary>
        public bool IsKeeperLocked
        {
            get
            {
                lock (m_Locks)
                {
                    return m_IsKeeperLocked;
                }
            }
        }

        /// <summary>
        /// Determines wheter the the internal lock list contains any registered locks.
        /// </summary>
        public bool HasLocks
        {
            get
            {
                lock (m_Locks)
                {
                    return m_Locks.Count > 0;
                }
            }
        }

        /// <summary>
        /// Checks whether there's a lock on the given client Id & task guid
        /// </summary>
        /// <param name="guid">Task guid</param>
        /// <param name="id">Client Id</param>
        /// <returns><code>True</code> if there's a lock on the given client Id & task guid, otherwise <code>false</code>.</returns>
        public bool HasLock(Guid guid, long id)
        {
            lock (m_Locks)
            {
                // This is a linear scan over all locks. The return inside the lock block still
                // releases the monitor.
                foreach (TaskLock tl in m_Locks)
                {
                    if (tl.Guid == guid && tl.Client == id)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether there's a lock on the given task guid.
        /// </summary>
        /// <param name="guid">Task guid</param>
        /// <returns><code>True</code> if there's a lock on the given task otherwise <code>false</code>.</returns>
        public bool HasLock(Guid guid)
        {
            lock (m_Locks)
            {
                // This matches any client, which is what ProtectTask relies on to refuse tasks
                // that anyone holds.
                foreach (TaskLock tl in m_Locks)
                {
                    if (tl.Guid == guid)
                        return true;
                }
            }

            return false;
        }


        #endregion // Properties

    }

    /// <summary>
    /// A snapshot of a task's identity and attachment values taken when the task is deleted.
    /// Cleanup can then run after the task itself is gone from the tree.
    /// </summary>
    public class TaskAttachmentInfo
    {
        private static ILog m_Log = LogManager.GetLogger(typeof(TaskAttachmentInfo));

        private int m_TaskTypeId;
        private Guid m_TaskGuid;
        private string m_AttachmentFolderPath;
        private string m_TaskName;
        private ReadOnlyCollection<string> m_Attachments;

        /// <summary>
        /// Get task attachment info from deleted <code>task</code>.
        /// </summary>
        /// <param name="task">Task to split info from</param>
        /// <param name="basePath">Base path used by the task serializer</param>
        /// <returns>Returns a complete description of the attachments from the specified task</returns>
        public static TaskAttachmentInfo Create(QuadriTaskDefinition task, string basePath)
        {
            if (null == task)
            {
                throw new ArgumentNullException("task");
            }

            List<string> attachments = new List<string>();
            string attachmentFolderPath = null;

            // If no type definition is found, the result has no attachments and a null folder
            // path.
            TaskTypeDefinition taskType = GenericTaskSerializer.FindTaskTypeDefinition(task.TaskTypeTag);
            if (null != taskType)
            {
                GenericTaskSerializer serializer = new GenericTaskSerializer(taskType, basePath);
                serializer.Initialize(task);
                attachmentFolderPath = serializer.GetAttachmentFolderPath();

                foreach (TaskPropertyDefinition prop in taskType.Properties)
                {
                    if (prop.Datatype != TaskPropertyType.Attachment && prop.Datatype != TaskPropertyType.AttachmentList)
                        continue;

                    object value = serializer.GetPropertyValue(prop);

                    if (null == value)
                        continue; // none

                    // An Attachment property yields a single string and an AttachmentList property
                    // yields a string array. Any other value type is logged and skipped rather
                    // than failing the whole task.
                    string singleAttachment = value as string;
                    if (null != singleAttachment)
                    {
                        attachments.Add(singleAttachment);
                    }
                    else
                    {
                        if (value is string[] multiAttachments)
                        {
                            foreach (string singleAttachm in multiAttachments)
                            {
                                attachments.Add(singleAttachm);
                            }
                        }
                        else
                        {
                            m_Log.Error(string.Format("Unknown attachment value in task {0} {1}, property {2} = {3}", task.Name, task.GUID, prop.Name, value));
                        }
                    }
                }
            }

            return new TaskAttachmentInfo(task, attachments, attachmentFolderPath);
        }

        public int TaskTypeId
        {
            get
            {
                return this.m_TaskTypeId;
            }
        }

        public string TaskName
        {
            get
            {
                return this.m_TaskName;
            }
        }

        public Guid TaskGuid
        {
            get
            {
                return this.m_TaskGuid;
            }
        }

        public string AttachmentFolderPath
        {
            get
            {
                return this.m_AttachmentFolderPath;
            }
        }

        public ReadOnlyCollection<string> Attachments
        {
            get
            {
                return this.m_Attachments;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}/{2})", this.m_TaskName, this.m_TaskTypeId, this.m_TaskGuid);
        }


        private TaskAttachmentInfo(QuadriTaskDefinition task, IList<string> attachments, string attachmentFolderPath)
        {
            this.m_TaskTypeId = task.TaskTypeID;
            this.m_TaskGuid = task.GUID;
            this.m_TaskName = task.Name;
            // The list is built locally in Create and not kept anywhere else, so the read-only
            // wrapper cannot change afterwards.
            this.m_Attachments = new ReadOnlyCollection<string>(attachments);
            this.m_AttachmentFolderPath = attachmentFolderPath;
        }
    }

    /// <summary>
    /// Collects deleted tasks that had attachments and removes their attachment folders later, in
    /// CleanAttachments.
    /// </summary>
    public class TaskAttachmentCleaner
    {
        private static ILog m_Log = LogManager.GetLogger(typeof(TaskAttachmentCleaner));

        private List<TaskAttachmentInfo> m_DeletedTasks;
        private QuadriTaskTree m_TaskTree;

        public TaskAttachmentCleaner(QuadriTaskTree taskTree)
        {
            this.m_DeletedTasks = new List<TaskAttachmentInfo>();
            this.m_TaskTree = taskTree;
        }

        public void RegisterDeletedTask(QuadriTaskDefinition task)
        {
            if (null == task)
            {
                throw new ArgumentNullException("task");
            }

            // Tasks without attachment values are not registered, so their folders are never
            // considered for deletion.
            var attachmentInfo = TaskAttachmentInfo.Create(task, null);

            if (attachmentInfo.Attachments.Count > 0)
            {
                this.m_DeletedTasks.Add(attachmentInfo);

                m_Log.DebugFormat("RegisterDeletedTask: {0} attachments registered in task {1}",
                    attachmentInfo.Attachments.Count, attachmentInfo);
            }
            else
            {
                m_Log.DebugFormat("RegisterDeletedTask: No attachments found in task {0}", attachmentInfo);
            }
        }

        public void CleanAttachments()
        {
         
            foreach (var info in this.m_DeletedTasks)
            {
                var taskGuid = info.TaskGuid;
                // Folders are deleted only when the task's GUID is no longer in the tree's index.
                // A task that was deleted and then put back with the same GUID keeps its
                // attachments.
                if (null == this.m_TaskTree.TaskIndex.FindTaskDefinition(taskGuid))
                {
                    // this task is deleted - remove the attachments
                    m_Log.DebugFormat("Deleting attachments for task {0}", info);

                    foreach (string attachment in info.Attachments)
                    {
                        // The folder may already be gone, for example when a task has several
                        // attachments sharing one folder. The existence check avoids an exception
                        // in that case.
                        if (System.IO.Directory.Exists(info.AttachmentFolderPath))
                        {
                            try
                            {
                                // The delete is recursive, so the whole folder goes, including any
                                // files not listed as attachments.
                                System.IO.Directory.Delete(info.AttachmentFolderPath, true);

                                m_Log.InfoFormat("Deleted attachment folder '{0}'", info.AttachmentFolderPath);
                            }
                            catch (System.IO.IOException exio)
                            {
                                m_Log.Error(string.Format("Unable to delete attachment folder '{0}'", info.AttachmentFolderPath), exio);
                            }
                            catch (UnauthorizedAccessException exua)
                            {
                                m_Log.Error(string.Format("Unable to delete attachment folder '{0}'", info.AttachmentFolderPath), exua);
                            }
                        }
                    }
                }
            }

            // The list is cleared whether or not the deletions succeeded. Folders that failed to
            // delete are not retried on a later call.
            this.m_DeletedTasks.Clear();
        }
    }
}
