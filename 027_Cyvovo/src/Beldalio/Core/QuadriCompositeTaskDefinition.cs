using System;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {
    /// <summary>
    /// QuadriModel implementation of ITaskFolder.
    /// </summary>
    public class QuadriCompositeTaskDefinition : QuadriTaskDefinition, ITaskFolder, ITaskFolderInternal {

        /// <summary>
        /// Explicit implementation so the helper can raise the removal through ITaskFolderInternal
        /// while the overridable method stays protected.
        /// </summary>
        void ITaskFolderInternal.OnSubTaskTypeRemoved(QuadriTaskTypeEventArgs e) {
            // Forward to protected OnSubTaskTypeRemoved.
            this.OnSubTaskTypeRemoved(e);
        }

        /// <summary>
        /// Occurs when an <see cref="ITaskType"/> is added in the <see cref="SubTaskTypes"/> collection.
        /// </summary>
        public virtual event EventHandler<QuadriTaskTypeEventArgs> SubTaskTypeAdded;

        /// <summary>
        /// Occurs when an <see cref="ITaskType"/> is removed from the <see cref="SubTaskTypes"/> collection.
        /// </summary>
        public virtual event EventHandler<QuadriTaskTypeEventArgs> SubTaskTypeRemoved;

        /// <summary>
        /// Raises the <see cref="SubTaskTypeRemoved"/> event.
        /// </summary>
        /// <param name="e">EventArgs that gives information about the subtask type that has been removed.</param>
        protected virtual void OnSubTaskTypeRemoved(QuadriTaskTypeEventArgs e) {
            // A disposed folder raises nothing and tells the model nothing. Returning first also
            // keeps Model and TaskTypeID from being read after disposal.
            if (IsDisposed()) {
                return;
            }

            // CanNotifyChanges gates only the public event. The model notification below still
            // runs when it is false.
            if (CanNotifyChanges()) {
                SubTaskTypeRemoved?.Invoke(this, e);
            }

            // Forward to model
            if (null != Model) {
                // Capacity 2 holds this folder's id plus, when known, the removed type's id.
                // Example: folder 7 losing type 12 sends [7, 12]; with null args or no affected
                // type only [7] is sent.
                List<int> taskTypeIdCollection = new List<int>(2);
                taskTypeIdCollection.Add(TaskTypeID);
                if (null != e && null != e.AffectedTaskType) {
                    taskTypeIdCollection.Add(e.AffectedTaskType.TaskTypeID);
                }

                // The model hears of the change only after the event handlers above have run.
                Model.NotifyTaskModelChanged(taskTypeIdCollection);
            }
        }

        #region ITaskFolder Members
        /// <summary>
        /// Gets all sub-<see cref="ITaskType"/>s of this taskfolder.
        /// </summary>
        public IEnumerable<ITaskType> SubTaskTypes {
            get {
                // Throws when disposed rather than dereferencing the helper, which DisposeManaged
                // sets to null.
                this.EnsureNotDisposed();
                // Cast is deferred, so this is not a snapshot. Code that deletes while iterating
                // copies it first, as Delete does with ToArray.
                return m_Helper.SubTaskTypes.Cast<ITaskType>();
            }
        }

        /// <summary>
        /// Gets the deleted sub-tasktypes.
        /// </summary>
        /// <value>The deleted sub-tasktypes.</value>
        public IEnumerable<ITaskType> DeletedTaskTypes {
            get {
                this.EnsureNotDisposed();
                return m_Helper.DeletedTaskTypes.Cast<ITaskType>();
            }
        } 

        /// <summary>
        /// Gets number of sub-tasktypes in this task folder.
        /// </summary>
        public int SubTaskTypeCount {
            get {
                this.EnsureNotDisposed();
                // Direct children only; CountDefinitions walks the whole subtree.
                return m_Helper.SubTaskTypes.Count;
            }
        }

        /// <summary>
        /// Indicates if parent task folder keeps a restriction on what
        /// task types and task folders this task folder can contain. Note
        /// that this property will not throw an exception, if this object
        /// is in a disposed state.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is restricted]; otherwise, <c>false</c>.
        /// </value>
        public bool IsRestricted {
            get {
                // Only ParentFolder is read, so this works on a disposed object. The root folder
                // is the only unrestricted one.
                return null != ParentFolder;
            }
        }

        /// <summary>
        /// Indicates if parent task folder allows creation of the specified
        /// <see cref="ChildPermission"/> kind of task type on the specified tag.
        /// </summary>
        /// <param name="tag">Tag that should be checked</param>
        /// <param name="childPermission">Permission kind that should be checked.</param>
        public virtual bool IsChildAllowTo(string tag, ChildPermission childPermission) {
            // Find my task type definition in my definition
            if (ParentFolder == null) {
                // The root folder allows every child kind on every tag.
                return true;
            }
            else {
                // Rules come from the definition registered for this folder's own TaskTypeTag. The
                // lookup throws if the tag is null or no registry is configured.
                TaskTypeDefinition td = GenericTaskSerializer.FindTaskTypeDefinition(TaskTypeTag);
                if (td == null) {
                    // An unregistered tag denies every permission.
                    return false;
                }

                ChildPermissionRule rule = td.GetChildPermissionRule(tag);
                // A missing rule denies. HasFlag needs every bit of childPermission set, so a
                // combined value passes only if the rule grants each part.
                return null != rule && rule.ChildPermissions.HasFlag(childPermission);
            }
        }

        /// <summary>
        /// Counts all contained <see cref="QuadriTaskDefinition"/> objects and
        /// <see cref="QuadriCompositeTaskDefinition"/> objects recursively.
        /// </summary>
        /// <returns>Count of definitions</returns>
        public int CountDefinitions() {
            // A sub-folder that is also a QuadriTaskDefinition counts once for itself plus
            // everything below it. Example: one definition and one sub-folder holding two
            // definitions gives 1 + (2 + 1) = 4.
            int count = 0;
            foreach (ITaskType tt in SubTaskTypes) {
                ITaskFolder folder = tt as ITaskFolder;
                if (null != folder) {
                    count += folder.CountDefinitions();
                }

                if (null != tt as QuadriTaskDefinition) {
                    count += 1; // Add one for this task definition
                }
            }

            return count;
        }

        /// <summary>
        /// Indicates if a task type can be moved into this task folder.
        /// </summary>
        /// <param name="taskTypeToBeMoved"><see cref="QuadriTaskType"/> to be moved.</param>
        /// <returns><c>true</c> if <see cref="QuadriTaskType"/> can be moved into this task folder, otherwise <c>false</c>.</returns>
        public virtual bool CanMoveInto(ITaskType taskTypeToBeMoved) {
            this.EnsureNotDisposed();
            // A type that is not a QuadriTaskType reaches the helper as null.
            return m_Helper.CanMoveInto(taskTypeToBeMoved as QuadriTaskType);
        }

        /// <summary>
        /// Check if task type can be moved/copied.
        /// </summary>
        /// <returns>True if task type can be moved/copied, otherwise false.</returns>
        public override bool CanBeMoved() {
            return base.CanBeMoved();
        }

        /// <summary>
        /// Moves an object into this task folder.
        /// </summary>
        /// <param name="taskTypeToBeMoved">
        ///   <see cref="QuadriTaskType"/> to be moved.
        /// </param>
        /// <returns>True if objects has been moved, false if not.</returns>
        public virtual bool MoveInto(ITaskType taskTypeToBeMoved) {
            this.EnsureNotDisposed();
            // Hard cast: a type that is not a QuadriTaskType throws InvalidCastException here,
            // whereas CanMoveInto passes null on.
            return m_Helper.MoveInto((QuadriTaskType)taskTypeToBeMoved);
        }

        /// <summary>
        /// Checks if objects in the clipboard can be pasted into the task folder.
        /// </summary>
        /// <returns>True if objects in the clipboard can be pasted, otherwise false.</returns>
        /// <remarks>
        /// This method may cause expensive deserialization the QuadriModel managed clipboard.
        /// </remarks>
        public virtual bool CanPasteFromClipboard() {
            // Only the root accepts a paste, and a disposed folder answers false instead of
            // throwing. Short-circuiting leaves the costly clipboard deserialization for last.
            return !IsDisposed() && ParentFolder == null && m_Helper.CanPasteFromClipboard();
        }

        /// <summary>
        /// Paste objects in the clipboard into the task folder.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Clipboard is empty.</exception>
        public virtual void PasteFromClipboard() {
            this.EnsureNotDisposed();
            m_Helper.PasteFromClipboard();
        }

        /// <summary>
        /// Paste an xml document into the task folder.
        /// </summary>
        /// <param name="xml">String with xml to be pasted</param>
        /// <param name="keepName">Indicates if the pasted task type should keep its name.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        public virtual void PasteFromString(string xml, bool keepName) {

            this.EnsureNotDisposed();

            m_Helper.PasteFromString(xml, keepName);

        }

        /// <summary>
        /// Creates a new sub task folder and adds it to this task folder.
        /// </summary>
        /// <param name="name">Name of the new task folder.</param>
        /// <returns>The new task folder.</returns>
        /// <exception cref="ArgumentNullException"><b>null</b> was passed in the <i>name</i> argument.</exception>
        public virtual ITaskFolder CreateTaskFolder(string name) {
            EnsureNotDisposed();

            return m_Helper.CreateTaskFolder(name);
        }

        /// <summary>
        /// Creates a new <see cref="QuadriTaskDefinition"/>.
        /// </summary>
        /// <param name="taskTypeDefinition">The task type definition.</param>
        /// <param name="name">The name of the new task type.</param>
        /// <returns>The new task definition.</returns>
        /// <exception cref="ArgumentException"><b>null</b> was passed in the <i>name</i> argument.</exception>
        /// <exception cref="ArgumentNullException"><b>null</b> was passed in the <i>taskTypeDefinition</i> argument.</exception>
        public virtual QuadriTaskDefinition CreateTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name) {
            EnsureNotDisposed();

            return m_Helper.CreateTaskDefinition(taskTypeDefinition, name);
        }

        /// <summary>
        /// Creates a new <see cref="QuadriCompositeTaskDefinition"/>.
        /// </summary>
        /// <param name="taskTypeDefinition">The task type definition.</param>
        /// <param name="name">The name of the new task type.</param>
        /// <returns>The new composite task definition.</returns>
        /// <exception cref="ArgumentException"><b>null</b> was passed in the <i>name</i> argument.</exception>
        /// <exception cref="ArgumentNullException"><b>null</b> was passed in the <i>taskTypeDefinition</i> argument.</exception>
        public virtual QuadriCompositeTaskDefinition CreateCompositeTaskDefinition(TaskTypeDefinition taskTypeDefinition, string name) {
            EnsureNotDisposed();

            return m_Helper.CreateCompositeTaskDefinition(taskTypeDefinition, name);
        }

        /// <summary>
        /// Retrieves an object based on its creation <paramref name="taskTypeID"/>
        /// </summary>
        /// <param name="taskTypeID">The creation index</param>
        /// <returns>The <see cref="ITaskType"/> retrieved</returns>
        /// <exception cref="ArgumentOutOfRangeException">If the <paramref name="taskTypeID"/> is outside the range of indices in the model.</exception>
        public virtual ITaskType GetSubTaskType(int taskTypeID) {
            EnsureNotDisposed();

            return m_Helper.GetSubTaskType(taskTypeID);
        }

        /// <summary>
        /// Search for a <see cref="ITaskType"/> on its name.
        /// </summary>
        /// <param name="name">Name to be searched.</param>
        /// <returns>The object in this folder with specified name, otherwise null.</returns>
        public virtual ITaskType FindSubTaskType(string name) {
            EnsureNotDisposed();

            return m_Helper.FindSubTaskType(name);
        }

        /// <summary>
        /// Enumerates each sub-<see cref="ITaskType"/> in folder.
        /// </summary>
        /// <param name="action">Action to execute on each sub-task type.</param>
        public virtual void ForEachSubTaskType(Action<ITaskType> action) {

            EnsureNotDisposed();

            m_Helper.ForEachSubTaskType(action);

        }

        /// <summary>
        /// Enumerates each sub-<see cref="ITaskFolder"/> in folder.
        /// </summary>
        /// <param name="action">Action to execute on each sub task folder.</param>
        /// <param name="traverseDeletedFolders">Indicates if deleted folders should be traversed</param>
        public virtual void ForEachSubFolder(Action<ITaskFolder> action, bool traverseDeletedFolders) {

            EnsureNotDisposed();

            // The public overload passes true as the third helper argument.
            // ForEachNonRestrictedSubFolder passes false.
            m_Helper.ForEachSubFolder(action, traverseDeletedFolders, true);

        }

        /// <summary>
        /// Enumerates each sub-<see cref="ITaskFolder"/> in folder.
        /// </summary>
        /// <param name="action">Action to execute on each sub task folder.</param>
        public virtual void ForEachSubFolder(Action<ITaskFolder> action) {

            EnsureNotDisposed();

            m_Helper.ForEachSubFolder(action);

        }

        /// <summary>
        /// Enumerates each sub-<see cref="ITaskFolder"/>, which is not
        /// restricted by its parent, in folder.
        /// </summary>
        /// <param name="action">Action to execute on each sub task folder.</param>
        public virtual void ForEachNonRestrictedSubFolder(Action<ITaskFolder> action) {

            EnsureNotDisposed();

            // Deleted folders are not traversed. The false third argument is what keeps restricted
            // folders out of the walk.
            m_Helper.ForEachSubFolder(action, false, false);

        }

        /// <summary>
        /// Enumerates each sub-<see cref="QuadriTaskDefinition"/> in folder.
        /// </summary>
        /// <param name="action">Action to execute on each sub task definition.</param>
        public virtual void ForEachTaskDefinition(Action<QuadriTaskDefinition> action) {

            EnsureNotDisposed();

            m_Helper.ForEachTaskDefinition(action);

        }

        /// <summary>
        /// Search for a sub task folder on its name.
        /// </summary>
        /// <param name="name">The name to search for.</param>
        /// <param name="includeRestricted">If some task folders are restricted e.g. root 
        /// folder, then include them in search when true.</param>
        /// <returns>The object in this folder with specified name and matched the
        /// includeRestricted setting, otherwise null.</returns>
        public virtual ITaskFolder FindSubTaskFolder(string name, bool includeRestricted) {

            EnsureNotDisposed();

            return m_Helper.FindSubTaskFolder(name, includeRestricted);

        }

        /// <summary>
        /// Search for a sub task folder on its name.
        /// </summary>
        /// <param name="name">The name to search for.</param>
        /// <returns>The object in this folder with specified name, otherwise null.</returns>
        public virtual ITaskFolder FindSubTaskFolder(string name) {

            EnsureNotDisposed();

            // Same as the two-argument overload with includeRestricted set to true.
            return m_Helper.FindSubTaskFolder(name, true);

        }

        /// <summary>
        /// Copy a <see cref="ITaskType"/> object into this task folder using the selected copy method
        /// </summary>
        /// <param name="source">Source folder</param>
        /// <param name="quadriFeatureIdList">Selected features</param>
        /// <param name="copyArgs">Copy method specifieds how many component directions will copied.</param>
        /// <remarks>
        /// Locations (and also features if selected) will be reused.
        /// </remarks>
        public void CopyUsingSelectedMethod(ITaskFolder source, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs) {

            EnsureNotDisposed();

            if (null == source) {
                throw new ArgumentNullException("source");
            }

            // The helper works on the internal interface. Folders of other implementations are
            // rejected with ArgumentException rather than passed on as null.
            ITaskFolderInternal sourceFolder = source as ITaskFolderInternal;

            if (null == sourceFolder) {
                throw new ArgumentException("Doesn't implement ITaskFolderInternal interface", "source");
            }

            m_Helper.CopyUsingSelectedMethod(sourceFolder, quadriFeatureIdList, copyArgs);
        }

        /// <summary>
        /// Copy selected <see cref="QuadriTaskType"/> object into this task folder
        /// </summary>
        /// <param name="source">Source folder</param>
        /// <param name="selectedTaskType">Task type to be copied</param>
        /// <param name="quadriFeatureIdList">Selected features</param>
        /// <param name="copyArgs">Copy method specifieds how many component directions will copied.</param>
        /// <remarks>
        /// Locations (and also features if selected) will be reused.
        /// </remarks>
        public virtual void CopySelectedTask(ITaskFolder source, QuadriTaskType selectedTaskType, QuadriFeatureIdList quadriFeatureIdList, QuadriModelCopyArgs copyArgs) {

            EnsureNotDisposed();

            if (null == source){
                throw new ArgumentNullException("source");
            }

            // Same validation as CopyUsingSelectedMethod: a null source and a foreign folder fail
            // with different exception types.
            ITaskFolderInternal sourceFolder = source as ITaskFolderInternal;

            if (null == sourceFolder){
                throw new ArgumentException("Doesn't implement ITaskFolderInternal interface", "source");
            }

            m_Helper.CopySelectedTask(sourceFolder, selectedTaskType, quadriFeatureIdList, copyArgs);

        }

        /// <summary>
        /// Creates Successors from <paramref name="source"/> to <paramref name="destination"/>
        /// taskfolder. Copy the locations of parent with corresponding successor location in 
        /// destination model.
        /// </summary>
        /// <param name="source">The source task folder to copy successors from.</param>
        /// <param name="destination">The destination task folder to copy successors to.</param>
        /// <param name="copyArgs">Information about which locations are supposed to be
        /// copied, the source model and the destination model.</param>
        public virtual void CreateSuccessors(ITaskFolder source, ITaskFolder destination, QuadriModelCopyArgs copyArgs) {
            EnsureNotDisposed();

            if (null == source) {
                throw new ArgumentNullException("source");
            }

            ITaskFolderInternal sourceFolder = source as ITaskFolderInternal;
            ITaskFolderInternal destinationFolder = destination as ITaskFolderInternal;

            // Only the source conversion is checked here.
            if (null == sourceFolder) {
                throw new ArgumentException("Doesn't implement ITaskFolderInternal interface", "source");
            }

            m_Helper.CreateSuccessors(sourceFolder, destinationFolder, copyArgs);
        }

        /// <summary>
        /// Updates all queries of task folders and task definitions related to the <paramref name="netElementIdList"/>
        /// and the <paramref name="featureIdList"/>.
        /// </summary>
        /// <param name="netElementIdList">Net element Ids. Can be null.</param>
        /// <param name="featureIdList">Feature Ids. Can be null.</param>
        public virtual void UpdateQueries(QuadriNetElementIdList netElementIdList, QuadriFeatureIdList featureIdList) {
            EnsureNotDisposed();
            m_Helper.UpdateQueries(netElementIdList, featureIdList);
        }

        /// <summary>
        /// Indicates if a task folder contains specified task type.
        /// </summary>
        /// <param name="taskType">The task type to search for.</param>
        /// <param name="recursive">
        ///     <b>true</b> traverse folder recursively, otherwise only top folder is checked.
        /// </param>
        /// <returns><b>true</b> if folder contains specified task type, otherwise <b>false</b>.</returns>
        public virtual bool Contains(ITaskType taskType, bool recursive) {
            EnsureNotDisposed();

            var qriadiType = taskType as QuadriTaskType;

            // Null or a type that is not a QuadriTaskType answers false without asking the helper.
            return qriadiType != null && m_Helper.Contains(qriadiType, recursive);
        }
    
        /// <summary>
        /// True if Model says can be deleted and its not the root folder.
        /// </summary>
        /// <returns>True if Model says can be deleted and its not the root folder, otherwise false.</returns>
        public override bool CanBeDeleted() {
            // The root can never be deleted. The cheap parent check runs first, and the helper
            // check covers the children because Delete removes them too.
            return null != ParentFolder && base.CanBeDeleted() && m_Helper.CanSubTaskTypesBeDeleted();
        }

        /// <summary>
        /// Actual Read Only status of this task folder branch. When this property is true, 
        /// the task folder is read only, otherwise it may or may not be read only.
        /// </summary>
        /// <value></value>
        /// <returns><b>true</b> if task folder is read only, otherwise <b>false</b>.</returns>
        public override bool IsBranchReadOnly {
            get {
                EnsureNotDisposed();
                // The branch is read-only if this type is, or otherwise if the helper reports it
                // for the contents.
                if (base.IsBranchReadOnly) {
                    return true;
                }
                else {
                    return m_Helper.IsBranchReadOnly;
                }
            }
        }

        /// <summary>
        /// Deletes current task type
        /// </summary>
        public override void Delete() {
            EnsureNotDisposed();
            if (null == ParentFolder) {
                // The root folder is never deleted, even when it is empty.
                throw new InvalidOperationException("Can not delete root task folder");
            }

            // Raised before any child is removed, so handlers still see the full subtree.
            OnDeleted(EventArgs.Empty);

            // Delete all subfolders and subtask definitions
            if (SubTaskTypeCount > 0) {
                // Copied first because each child's Delete ends by asking this folder's helper to
                // drop it. That would change the collection during enumeration.
                ITaskType[] typesList = SubTaskTypes.ToArray();
                for (int i = 0; i < typesList.Length; i++) {
                    // Nested folders run this same method, so the subtree empties depth first
                    // before this folder is unlinked.
                    typesList[i].Delete();
                }
            }

            // A false result means the parent no longer holds this id. The children are already
            // deleted by that point.
            if (!ParentFolderInternal.Helper.DeleteSubTask(TaskTypeID)) {
                throw new InvalidOperationException("Unable to delete task folder. Data inconsistent.");
            }
        }

        /// <summary>
        /// Refresh this tasktype, by reinitializing it from the native bindings.
        /// </summary>
        public override void Refresh() {
            EnsureNotDisposed();
            // The folder's own state is re-read from the native bindings before its sub task
            // types.
            base.Refresh();
            m_Helper.Refresh();
        }

        /// <summary>
        /// Checks if folder contains a sub task type with specified name.
        /// </summary>
        /// <param name="name">Name of task type to check for.</param>
        /// <returns>True if specified name is found, otherwise false.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public virtual bool ContainsSubTaskType(string name) {
            if (null != name) {
                // Each element is cast to QuadriTaskType. Calling this on a disposed folder throws
                // through SubTaskTypes.
                foreach (QuadriTaskType taskType in SubTaskTypes) {
                    // Names match case-insensitively with invariant culture, so "Road" and "ROAD"
                    // collide.
                    if (name.Equals(taskType.Name, StringComparison.InvariantCultureIgnoreCase)) {
                        return true;
                    }
                }

                return false;

            }
            else {
                throw new ArgumentNullException("name");
            }
        }
        #endregion
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuadriCompositeTaskDefinition));

        /// <summary>
        /// Internal SetParentFolder used by QuadriTaskFolder to change method visibility.
        /// </summary>
        /// <param name="parentFolder">Object to set as parent</param>
        internal override void SetParentFolder(ITaskFolderInternal parentFolder) {
            // The base sets this folder's parent first. Every child is then re-pointed at this
            // instance, and composite children repeat this down the whole subtree.
            base.SetParentFolder(parentFolder);

            foreach (QuadriTaskType tt in SubTaskTypes) {
                tt.SetParentFolder(this);
            }
        }

        /// <summary>
        /// Dispose all managed resources.
        /// </summary>
        protected override void DisposeManaged() {
            // Null when the constructor failed before the helper was created.
            if (null != m_Helper) {
                m_Helper.Dispose();
            }

            // Cleared so later access goes through EnsureNotDisposed instead of a disposed helper.
            // The helper is released before the base.
            m_Helper = null;

            base.DisposeManaged();

        }

        /// <summary>
        /// Called from model when import of xml file is finished to reinitilize all objects
        /// </summary>
        internal unsafe QuadriCompositeTaskDefinition(
            ITaskFolderInternal parentTaskFolder,
            IWritableTaskIndex taskIndex,
            nvdb.TaskTypeSet* nativeTaskType,
            nvdb.ObjectPool* objectPool,
            QuadriModel quadriModel)
            : base(parentTaskFolder, taskIndex, nativeTaskType, objectPool, quadriModel) {

            // Allocate helper here, since folder can not contain anything in the constructor
            bool disposeBase = false;
            // disposeBase is set only after the helper exists. If TaskFolderHelper throws, the
            // finally disposes the base part, which already holds the native pointers, because no
            // caller will receive the object to dispose it.
            try {
                m_Helper = new TaskFolderHelper(this);
                disposeBase = true;
            }
            finally {
                if (!disposeBase) {
                    base.Dispose(true);
                }
            }

        }

        TaskFolderHelper m_Helper;
        internal TaskFolderHelper Helper {
            get {
                // Throws when disposed instead of handing out the null left by DisposeManaged.
                this.EnsureNotDisposed();
                return m_Helper;
            }
        }

        IWritableTaskIndex ITaskFolderInternal.WritableTaskIndex {
            get { return WritableTaskIndex; }
        }

        TaskFolderHelper ITaskFolderInternal.Helper {
            get { return Helper; }
        }

        internal override void SetModel(QuadriModel quadriModel) {
            this.EnsureNotDisposed();
            // Base first, then the helper gets the same model, so the folder and its contents
            // point at one model.
            base.SetModel(quadriModel);
            m_Helper.SetModel(quadriModel);
        }

        /// <summary>
        /// Indicates if the task type can be deleted together with its parent.
        /// </summary>
        /// <returns><b>true</b> if task type can be deleted together with its parent; otherwise <b>false</b>.</returns>
        internal override bool CanBeDeletedTogetherWithParent() {
            // A folder goes together with its parent only if the helper says every sub task type
            // can be deleted.
            return base.CanBeDeletedTogetherWithParent() && m_Helper.CanSubTaskTypesBeDeleted();
        }

        /// <summary>
        /// Mirrors OnSubTaskTypeRemoved. It has the same disposal guard, event gate and id list
        /// sent to the model.
        /// </summary>
        internal virtual void OnSubTaskTypeAdded(QuadriTaskTypeEventArgs e) {
            if (IsDisposed()) {
                return;
            }

            if (CanNotifyChanges()) {
                SubTaskTypeAdded?.Invoke(this, e);
            }

            // Forward to model
            if (null != Model) {
                // Ids are this folder plus the added type when known. Example: folder 7 gaining
                // type 12 sends [7, 12].
                List<int> taskTypeIdCollection = new List<int>(2);
                taskTypeIdCollection.Add(TaskTypeID);
                if (null != e && null != e.AffectedTaskType) {
                    taskTypeIdCollection.Add(e.AffectedTaskType.TaskTypeID);
                }

                Model.NotifyTaskModelChanged(taskTypeIdCollection);
            }
        }

        /// <summary>
        /// Explicit implementation forwards the helper's call to the overridable internal method.
        /// </summary>
        void ITaskFolderInternal.OnSubTaskTypeAdded(QuadriTaskTypeEventArgs e) {
            // Forward
            OnSubTaskTypeAdded(e);
        }

    }
}
