using System;
using System.Collections.Generic;
using System.Linq;


using nvdb;


using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Task used for grouping other tasks togheter.
    /// </summary>
    public class QuadriTaskFolder : QuadriTaskType, ITaskFolderInternal
    {
        #region Public methods
        /// <summary>Gets a read-only list of the subordinate task types.</summary>
        public System.Collections.Generic.IEnumerable<ITaskType> SubTaskTypes
        {
            get
            {
                EnsureNotDisposed();
                // Returns a lazily cast view of the helper's list, so callers see later additions
                // and removals; copy it with ToArray before deleting or moving entries while
                // iterating.
                return m_Helper.SubTaskTypes.Cast<ITaskType>();
            }
        }


        /// <summary>Gets a read-only list of deleted task types under this folder</summary>
        public System.Collections.Generic.IEnumerable<ITaskType> DeletedTaskTypes
        {
            get
            {
                EnsureNotDisposed();
                return m_Helper.DeletedTaskTypes.Cast<ITaskType>();
            }
        }


        /// <summary>Gets the number of subordinate task types.</summary>
        public int SubTaskTypeCount
        {
            get
            {
                EnsureNotDisposed();
                return m_Helper.SubTaskTypes.Count;
            }
        }


        /// <summary>Returns true if folder is restricted - either directly or because one of its ancestors is restricted.</summary>
        public bool IsRestricted
        {
            // A folder never counts as restricted on its own account here; the answer comes only
            // from its ancestors, and a root folder is never restricted.
            get { return (null != ParentFolder && ParentFolder.IsRestricted); }
        }


        /// <summary>
        /// Checks if a certain property is protected for a certain tag
        /// </summary>
        /// <param name="tag">NPQUADRI/PropertyName</param>
        /// <param name="childPermission">Permission to check</param>
        /// <returns>True if property name is protected for a certain tag</returns>
        public virtual bool IsChildAllowTo(string tag, ChildPermission childPermission)
        {
            // The root folder allows every tag and permission, so a refusal can only come from an
            // ancestor that overrides this check.
            return (null == ParentFolder || ParentFolder.IsChildAllowTo(tag, childPermission));
        }


        /// <summary>
        /// Checks if provided tast type can be moved.
        /// </summary>
        /// <returns>True if provided tast type can be moved, otherwise false.</returns>
        public virtual bool CanMoveInto(ITaskType taskTypeToBeMoved)
        {
            EnsureNotDisposed();
            return m_Helper.CanMoveInto(taskTypeToBeMoved as QuadriTaskType);
        }


        /// <inhertidoc />
        public override bool CanBeMoved()
        {
            // A folder can be moved only if it passes the base check and no direct subordinate
            // reports its branch as read-only.
            if (!base.CanBeMoved())
            {
                return false;
            }

            foreach (var subTaskType in SubTaskTypes)
            {
                // The cast assumes every subordinate is a QuadriTaskType; another ITaskType
                // implementation would throw InvalidCastException here.
                if (((QuadriTaskType)subTaskType).IsBranchReadOnly)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Moves a task type into this task folder.
        /// </summary>
        /// <param name="taskTypeToBeMoved">Task type to be moved</param>
        /// <returns>True if provided task type is moved, otherwise false.</returns>
        public virtual bool MoveInto(ITaskType taskTypeToBeMoved)
        {
            EnsureNotDisposed();
            // A direct cast is used here, unlike CanMoveInto, so passing a non-QuadriTaskType
            // throws InvalidCastException instead of being handed to the helper as null.
            return m_Helper.MoveInto((QuadriTaskType)taskTypeToBeMoved);
        }

        ///<summary>
        /// Determines if this task folder contains tasktypes stored in internal clibard format.
        ///</summary>
        ///<returns>True if the folder contains tasktypes</returns>
        public virtual bool CanPasteFromClipboard()
        {
            // Returns false on a disposed folder instead of throwing, so the check can be called
            // from UI state queries after disposal.
            return !IsDisposed() && m_Helper.CanPasteFromClipboard();
        }

        ///<summary>
        /// Pastes tasktypes from internal clipboard format into this tasktype folder.
        ///</summary>
        public virtual void PasteFromClipboard()
        {
            EnsureNotDisposed();
            m_Helper.PasteFromClipboard();
        }

        ///<summary>
        /// Pastes tasktypes from a string.
        ///</summary>
        public virtual void PasteFromString(string xml, bool keepName)
        {
            EnsureNotDisposed();
            m_Helper.PasteFromString(xml, keepName);
        }


        /// <summary>Creates a new task folder bteing a subordinate of this folder.</summary>
        public virtual ITaskFolder CreateTaskFolder(string name)
        {
            EnsureNotDisposed();
            return m_Helper.CreateTaskFolder(name);
        }


        /// <summary>
        /// Creates a new task definition being a subordinate of this folder.
        /// </summary>
        /// <param name="taskTypeDefinition">Definition defining the new task definition.</param>
        /// <param name="name">Name of the new task.</param>
        public virtual QuadriTaskDefinition CreateTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name)
        {
            EnsureNotDisposed();
            return m_Helper.CreateTaskDefinition(taskTypeDefinition, name);
        }


        /// <summary>
        /// Creates a new composite task definition being a subordinate of this folder.
        /// </summary>
        /// <param name="taskTypeDefinition">Definition defining the new task definition.</param>
        /// <param name="name">Name of the new task.</param>
        public virtual QuadriCompositeTaskDefinition CreateCompositeTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name)
        {
            EnsureNotDisposed();
            return m_Helper.CreateCompositeTaskDefinition(taskTypeDefinition, name);
        }


        /// <summary>Gets the task type having a certain ID.</summary>
        public virtual ITaskType GetSubTaskType(int taskTypeID)
        {
            EnsureNotDisposed();
            return m_Helper.GetSubTaskType(taskTypeID);
        }


        /// <summary>Finds the task type having a certain name and being a subordinate of this folder.</summary>
        public virtual ITaskType FindSubTaskType(string name)
        {
            EnsureNotDisposed();
            return m_Helper.FindSubTaskType(name);
        }


        /// <summary>
        /// Calls the <paramref name="action" /> for each taks type that
        /// is a subordinate of this folder.
        /// </summary>
        public virtual void ForEachSubTaskType(Action<ITaskType> action)
        {
            EnsureNotDisposed();
            m_Helper.ForEachSubTaskType(action);
        }


        /// <summary>
        /// Calls the <paramref name="action" /> for each task folder that is a subordinate of this folder.
        /// Transverses recursivly.
        /// </summary>
        public virtual void ForEachSubFolder(Action<ITaskFolder> action, bool traverseDeletedFolders)
        {
            EnsureNotDisposed();
            // The third argument makes the walk include restricted folders;
            // ForEachNonRestrictedSubFolder passes false to skip them.
            m_Helper.ForEachSubFolder(action, traverseDeletedFolders, true);
        }


        /// <summary>
        /// Calls the <paramref name="action" /> for each task folder that is a subordinate of this folder.
        /// Transverses recursivly.
        /// </summary>
        public virtual void ForEachSubFolder(Action<ITaskFolder> action)
        {
            ForEachSubFolder(action, false);
        }

        /// <summary>
        /// Calls the <paramref name="action" /> for each Non Restricted task folder that is a subordinate of this folder.
        /// Transverses recursivly.
        /// </summary>
        public virtual void ForEachNonRestrictedSubFolder(Action<ITaskFolder> action)
        {
            EnsureNotDisposed();
            m_Helper.ForEachSubFolder(action, false, false);
        }


        /// <summary>
        /// Calls the <paramref name="action" /> for each task definition that is
        /// a subordinate of this folder. Transverses recursivly.
        /// </summary>
        public virtual void ForEachTaskDefinition(Action<QuadriTaskDefinition> action)
        {
            EnsureNotDisposed();
            m_Helper.ForEachTaskDefinition(action);
        }


        /// <summary>
        /// Finds the task folder identified by <paramref name="name" /> that is
        /// a subordinate of this folder.
        /// </summary>
        public virtual ITaskFolder FindSubTaskFolder(string name, bool includeRestricted)
        {
            EnsureNotDisposed();
            return m_Helper.FindSubTaskFolder(name, includeRestricted);
        }

        /// <summary>
        /// Includes restricted folders by default, so lookup by name reaches folders that the
        /// non-restricted walk skips.
        /// </summary>
        public virtual ITaskFolder FindSubTaskFolder(string name)
        {
            return FindSubTaskFolder(name, includeRestricted: true);
        }

        /// <summary>
        /// CopyUsingSelectedMethod Tasks From One Model To Another using the result of the earlier "CopyMinPointType" method. nvdb.
        /// </summary>
        public void CopyUsingSelectedMethod(ITaskFolder source, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs)
        {
            EnsureNotDisposed();
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            // Only ITaskFolderInternal sources expose the helper-level data needed for copying, so
            // any other ITaskFolder implementation is rejected.
            ITaskFolderInternal folderInternalSource = source as ITaskFolderInternal;
            if (null == folderInternalSource)
            {
                throw new ArgumentException("Doesn't implement ITaskFolderInternal interface", "source");
            }
            m_Helper.CopyUsingSelectedMethod(folderInternalSource, quadriFeatureIdList, copyArgs);
        }

        /// <summary>
        /// CopySelectedTask Tasks From One Model To Another using the result of the earlier "CopyMinPointType" method. nvdb.
        /// </summary>
        public virtual void CopySelectedTask(ITaskFolder source, QuadriTaskType selectedTaskType, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs)
        {
            EnsureNotDisposed();
            // A null source also ends up here and is reported as ArgumentException, not
            // ArgumentNullException.
            ITaskFolderInternal folderInternalSource = source as ITaskFolderInternal;
            if (null == folderInternalSource)
            {
                throw new ArgumentException("Doesn't implement ITaskFolderInternal interface", "source");
            }
            m_Helper.CopySelectedTask(folderInternalSource, selectedTaskType, quadriFeatureIdList, copyArgs);
        }

        /// <summary>
        /// CreateSuccessors Tasks From One Model To Another using the result of the earlier "CopyMinPointType" method.
        /// Successors are created for whole sub tree or task node.
        ///</summary>
        public virtual void CreateSuccessors(ITaskFolder source, ITaskFolder destination, QuadriModelCopyArgs copyArgs)
        {
            EnsureNotDisposed();
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            ITaskFolderInternal iSource = source as ITaskFolderInternal;
            // Destination is not checked, so a null or non-internal destination is passed on to
            // the helper as null.
            ITaskFolderInternal iDest = destination as ITaskFolderInternal;

            if (null == iSource)
            {
                throw new ArgumentException("Doesn't implement ITaskFolderInternal interface", "source");
            }


            m_Helper.CreateSuccessors(iSource, iDest, copyArgs);
        }

        /// <summary>
        /// UpdateQueries Tasks From One Model To Another using the result of the earlier "CopyMinPointType" method. 
        /// it replaces the query ids in the destination task definition by the ids of the 
        /// created queries from the process of copying the source tasks to the destination model. nvdb.
        /// </summary>
        public virtual void UpdateQueries(QuadriNetElementIdList netElementIdList, QuadriFeatureIdList featureIdList)
        {
            EnsureNotDisposed();
            m_Helper.UpdateQueries(netElementIdList, featureIdList);
        }

        /// <summary>
        /// Determines if this task folder contains a certain tasktype within
        /// the subtree.
        /// </summary>
        /// <param name="taskType">Task type to check.</param>
        /// <returns>True if folder contains the tasktype, with-in or without-in the subtree.</returns>
        public virtual bool Contains(ITaskType taskType, bool recursive)
        {
            EnsureNotDisposed();
            QuadriTaskType qtaskType = taskType as QuadriTaskType;
            // A null task type, or one that is not a QuadriTaskType, gives false instead of an
            // exception.
            return null != qtaskType && m_Helper.Contains(qtaskType, recursive);
        }

        #endregion

        #region Overridden methods
        /// <inheritdoc />
        public override bool CanBeDeleted()
        {
            // The root folder can never be deleted, and a folder can be deleted only if all its
            // subordinates can be.
            return (null != ParentFolder && base.CanBeDeleted() && m_Helper.CanSubTaskTypesBeDeleted());
        }


        /// <inheritdoc />
        public override void Delete()
        {
            EnsureNotDisposed();
            if (null == ParentFolder)
            {
                throw new InvalidOperationException("Can not delete root task folder");
            }
            // Subscribers are told of the deletion before any subordinate is deleted, so they
            // still see the full subtree.
            OnDeleted(System.EventArgs.Empty);
            if (0 < SubTaskTypeCount)
            {
                // Takes a snapshot first because each child's Delete removes it from this folder's
                // live list and would otherwise break the loop.
                var subTaskTypes = SubTaskTypes.ToArray();
                for (int i = 0; i < subTaskTypes.Length; ++i)
                {
                    subTaskTypes[i].Delete();
                }
            }

            // This folder is removed from its parent only after its children are gone; false here
            // means the parent did not hold this folder's ID.
            if (!ParentFolderInternal.Helper.DeleteSubTask(TaskTypeID))
            {
                throw new InvalidOperationException("Unable to delete task folder. Data inconsistent.");
            }
        }


        /// <inheritdoc />
        public override void Refresh()
        {
            EnsureNotDisposed();
            m_Helper.Refresh();
        }


        /// <inheritdoc />
        public override bool IsBranchReadOnly
        {
            get
            {
                EnsureNotDisposed();
                // Read-only status set on this folder or inherited through the base wins before
                // the helper checks the contents.
                if (base.IsBranchReadOnly)
                {
                    return true;
                }

                return m_Helper.IsBranchReadOnly;
            }
        }


        /// <inheritdoc />
        public int CountDefinitions()
        {
            EnsureNotDisposed();
            return m_Helper.CountDefinitions();
        }

        /// <summary>
        /// Determine if a sub taskType is present in current folder
        /// </summary>
        /// <param name="name">subTask name</param>
        /// <returns></returns>
        public virtual bool ContainsSubTaskType(string name)
        {
            if (name != null)
            {
                // Matching ignores case with invariant culture, so "Road" and "ROAD" count as the
                // same subordinate name.
                foreach (QuadriTaskType subTask in SubTaskTypes)
                {
                    if (name.Equals(subTask.Name, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
                return false;
            }
            throw new ArgumentNullException("name");
        }
        #endregion

        #region internal
        /// <summary />
        internal override void SetParentFolder(ITaskFolderInternal parentFolder)
        {
            base.SetParentFolder(parentFolder);

            // Re-parents each direct child to this folder again, so an overriding SetParentFolder
            // in a child subfolder can carry the change down the tree.
            foreach (var subType in SubTaskTypes)
            {
                ((QuadriTaskType)subType).SetParentFolder(this);
            }
        }
        #endregion

        #region Events
        public virtual event EventHandler<QuadriTaskTypeEventArgs> SubTaskTypeAdded;
        internal virtual void OnSubTaskTypeAdded(QuadriTaskTypeEventArgs e)
        {
            if (!this.IsDisposed())
            {
                // Listeners are raised only when notification is allowed, but the model is still
                // told of the change so its own state stays in step.
                if (CanNotifyChanges()) { this.SubTaskTypeAdded.OnEvent(this, e); }
                if (null != Model)
                {
                    // Holds this folder's ID and, when known, the affected child's ID; for example
                    // folder 12 gaining child 40 sends [12, 40].
                    List<int> typeIds = new List<int>(2);
                    typeIds.Add(TaskTypeID);
                    if (null != e && null != e.AffectedTaskType)
                    {
                        typeIds.Add(e.AffectedTaskType.TaskTypeID);
                    }
                    Model.NotifyTaskModelChanged(typeIds);
                }
            }
        }
        void ITaskFolderInternal.OnSubTaskTypeAdded(QuadriTaskTypeEventArgs e)
        {
            OnSubTaskTypeAdded(e);
        }

        public virtual event EventHandler<QuadriTaskTypeEventArgs> SubTaskTypeRemoved;
        protected virtual void OnSubTaskTypeRemoved(QuadriTaskTypeEventArgs e)
        {
            if (!this.IsDisposed())
            {
                if (CanNotifyChanges()) { this.SubTaskTypeRemoved.OnEvent(this, e); }
                if (null != Model)
                {
                    List<int> typeIds = new List<int>(2);
                    typeIds.Add(TaskTypeID);
                    if (null != e && null != e.AffectedTaskType)
                    {
                        typeIds.Add(e.AffectedTaskType.TaskTypeID);
                    }
                    Model.NotifyTaskModelChanged(typeIds);
                }
            }
        }

        void ITaskFolderInternal.OnSubTaskTypeRemoved(QuadriTaskTypeEventArgs e)
        {
            OnSubTaskTypeRemoved(e);
        }

        #endregion

        #region Protected overrides
        protected override void DisposeManaged()
        {
            // Keeps a local copy and clears the field, so a second dispose call finds null and
            // does not dispose the helper twice.
            TaskFolderHelper tmp = m_Helper; if (null != tmp) { tmp.Dispose(); } m_Helper = null;

            base.DisposeManaged();
        }
        #endregion
        #region Internal condtruction and destruction
        /// <summary />
        unsafe internal QuadriTaskFolder(ITaskFolderInternal parentTaskFolder, IWritableTaskIndex taskIndex, TaskTypeSet* nativeTaskType, ObjectPool* objectPool, QuadriModel quadriModel) : base(parentTaskFolder, taskIndex, nativeTaskType, objectPool, quadriModel)
        {
            bool deconstruct = true;
            // If the helper constructor throws, the finally block disposes the object that the
            // base constructor has already built, so nothing is left half made.
            try { m_Helper = new TaskFolderHelper(this); deconstruct = false; }
            finally
            {
                if (deconstruct)
                {
                    Dispose(true);
                }
            }
        }
        private TaskFolderHelper m_Helper;
        #endregion
        internal TaskFolderHelper Helper
        {
            get
            {
                EnsureNotDisposed();
                return m_Helper;
            }
        }

        IWritableTaskIndex ITaskFolderInternal.WritableTaskIndex
        {
            get { return WritableTaskIndex; }
        }

        TaskFolderHelper ITaskFolderInternal.Helper
        {
            get { return Helper; }
        }

        internal override void SetModel(QuadriModel quadriModel)
        {
            EnsureNotDisposed();
            base.SetModel(quadriModel);
            // The helper gets the same model after the base does, so both stay in step.
            m_Helper.SetModel(quadriModel);
        }

        /// <summary />
        internal override bool CanBeDeletedTogetherWithParent()
        {
            // Unlike CanBeDeleted there is no root check here; it applies only when the parent is
            // itself being deleted.
            return base.CanBeDeletedTogetherWithParent() && m_Helper.CanSubTaskTypesBeDeleted();
        }
    } // QuadriTaskFolder
} // namespace Cyvovo.Novapoint.Core
