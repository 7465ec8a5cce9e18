using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using log4net;
using nvdb;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the task types of a task tree (folders and task definitions): wraps one native task type of the
    /// tree's task manager, and knows its parent folder, the tree's task index and the model.
    /// </summary>
    public abstract class QuadriTaskType : QuadriPooledObject, ITaskType, ITaskTypeInternal, ISelectableObject
    {
        #region Construction

        internal unsafe QuadriTaskType(ITaskFolderInternal parentTaskFolder, IWritableTaskIndex taskIndex, TaskTypeSet* nativeTaskType, ObjectPool* objectPool, QuadriModel quadriModel)
            : base(objectPool, quadriModel, null)
        {
            if (null == nativeTaskType)
                throw new ArgumentNullException("nativeTaskType");
            if (null == taskIndex)
                throw new ArgumentNullException("taskIndex");
            m_NativeTaskType = nativeTaskType;
            m_ParentFolder = parentTaskFolder;
            m_TaskIndex = taskIndex;
            m_TaskIndex.Add(this);
        }

        #endregion

        #region IObjectBase

        /// <summary>
        /// Task types are ordered by their id; any other object comes first.
        /// </summary>
        public int CompareTo(IObjectBase other)
        {
            var taskType = other as QuadriTaskType;
            return taskType == null ? 1 : TaskTypeID.CompareTo(taskType.TaskTypeID);
        }

        /// <summary>
        /// A task type (as a selected object) is the task of its GUID in its model.
        /// </summary>
        public bool Equals(IObjectBase other)
        {
            var taskType = other as QuadriTaskType;
            return taskType != null && taskType.Model == Model && taskType.GUID == GUID;
        }

        #endregion

        #region ITaskType

        public int TaskTypeID
        {
            get { return Data.Id; }
        }

        public Guid GUID
        {
            get { return Data.Guid; }
            set
            {
                // The task index finds task definitions by GUID: the task type leaves it under the old GUID and
                // joins it again under the new one.
                m_TaskIndex.Remove(this);
                Data.Guid = value;
                Data.IsUpdated = true;
                m_TaskIndex.Add(this);
                OnChanged(EventArgs.Empty);
            }
        }

        public string Name
        {
            get { return Data.Name; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                if (ReadOnly)
                    throw new InvalidOperationException(string.Format("Task '{0}' is read only", Data.Name));
                Data.Name = value;
                Data.IsUpdated = true;
                OnChanged(EventArgs.Empty);
            }
        }

        public string Description
        {
            get { return Data.Description; }
            set
            {
                Data.Description = value ?? string.Empty;
                Data.IsUpdated = true;
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The date the task type was made.
        /// </summary>
        public DateTime Date
        {
            get { return Data.Date; }
            set
            {
                Data.Date = value;
                Data.IsUpdated = true;
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The names of the folders from the root down to this task type, each after a '/'.
        /// </summary>
        public string Path
        {
            get
            {
                if (null == m_ParentFolder)
                    return QuadriTaskTree.DefaultFolderPath;
                string parentPath = m_ParentFolder.Path;
                return (parentPath == QuadriTaskTree.DefaultFolderPath ? string.Empty : parentPath) + "/" + Name;
            }
        }

        public ITaskFolder ParentFolder
        {
            get { return m_ParentFolder; }
        }

        public ITaskIndex TaskIndex
        {
            get { return m_TaskIndex; }
        }

        public bool ReadOnly
        {
            get { return Data.ReadOnly; }
            internal set
            {
                Data.ReadOnly = value;
                Data.IsUpdated = true;
            }
        }

        /// <summary>
        /// True while the task type is hidden from the user (a temporary task not yet applied).
        /// </summary>
        public bool Invisible
        {
            get { return Data.Invisible; }
            set { Data.Invisible = value; }
        }

        /// <summary>
        /// True when this task type, or any task type below it, is read only.
        /// </summary>
        public virtual bool IsBranchReadOnly
        {
            get { return ReadOnly; }
        }

        public string LockedByUser
        {
            get { return Data.LockedByUser; }
            set { Data.LockedByUser = value; }
        }

        /// <summary>
        /// True until the task file holding this task type is saved.
        /// </summary>
        public bool IsNew
        {
            get { return Data.IsNew; }
        }

        /// <summary>
        /// True when this task type has changed since the task file was saved.
        /// </summary>
        public bool IsUpdated
        {
            get { return Data.IsUpdated; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanBeDeleted()
        {
            return IsAlive && !ReadOnly;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanBeMoved()
        {
            return IsAlive && null != m_ParentFolder && !ReadOnly;
        }

        /// <summary>
        /// Removes this task type from its folder.
        /// </summary>
        public virtual void Delete()
        {
            EnsureNotDisposed();
            if (null == m_ParentFolder)
                throw new InvalidOperationException("Can not delete the root task folder");
            OnDeleted(EventArgs.Empty);
            if (!m_ParentFolder.Helper.DeleteSubTask(TaskTypeID))
                throw new InvalidOperationException("Unable to delete task. Data inconsistent.");
        }

        /// <summary>
        /// Reads the task type again from the task manager.
        /// </summary>
        public virtual void Refresh()
        {
            EnsureNotDisposed();
        }

        /// <summary>
        /// Marks the task type changed now (it counts as modified after its successors' last runs).
        /// </summary>
        public void MarkAsModified()
        {
            EnsureNotDisposed();
            Data.Date = DateTime.Now;
            Data.IsUpdated = true;
            OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Checks the results of the task type against the model.
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// The task type as JSON: its id, GUID, name, description, path and the values of its plain (text, number,
        /// date and text list) properties by name.
        /// </summary>
        public virtual string GetAsJson()
        {
            JObject properties = new JObject();
            foreach (KeyValuePair<string, TaskPropertyValue> property in Data.Properties.Values)
            {
                object value = property.Value.Value;
                if (value is string || value is IEnumerable<string> || (null != value && value.GetType().IsPrimitive) || value is DateTime)
                    properties[property.Key] = JToken.FromObject(value);
            }
            JObject json = new JObject();
            json["TaskTypeID"] = TaskTypeID;
            json["GUID"] = GUID;
            json["Name"] = Name;
            json["Description"] = Description;
            json["Path"] = Path;
            json["Properties"] = properties;
            return json.ToString(Formatting.Indented);
        }

        public override string ToString()
        {
            return IsDisposed() ? base.ToString() : Name;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the task type is deleted from its folder.
        /// </summary>
        public event EventHandler Deleted;

        /// <summary>
        /// Raised when the name, description or state of the task type changes.
        /// </summary>
        public event EventHandler Changed;

        protected virtual void OnChanged(EventArgs e)
        {
            if (!CanNotifyChanges())
                return;
            EventHandler handler = Changed;
            if (null != handler)
                handler(this, e);
            if (null != Model)
                Model.NotifyTaskModelChanged(new int[] { TaskTypeID });
        }

        protected virtual void OnDeleted(EventArgs e)
        {
            if (!IsDisposed() && CanNotifyChanges())
            {
                EventHandler handler = Deleted;
                if (null != handler)
                    handler(this, e);
            }
        }

        /// <summary>
        /// Changes are reported unless the model is being loaded or closed.
        /// </summary>
        protected bool CanNotifyChanges()
        {
            return !IsDisposed() && IsAlive;
        }

        #endregion

        #region Internal

        /// <summary>
        /// False once the task type has been deleted from its folder or disposed.
        /// </summary>
        internal bool IsAlive
        {
            get { return !IsDisposed() && !m_IsDeleted; }
        }

        /// <summary>
        /// True once the task type has been deleted from its folder.
        /// </summary>
        public bool IsDeleted
        {
            get { return m_IsDeleted; }
        }

        internal ITaskFolderInternal ParentFolderInternal
        {
            get { return m_ParentFolder; }
        }

        internal IWritableTaskIndex WritableTaskIndex
        {
            get { return m_TaskIndex; }
        }

        /// <summary>
        /// True when the folder holding this task type is a composite task definition.
        /// </summary>
        public bool IsParentComposite
        {
            get { return m_ParentFolder is QuadriCompositeTaskDefinition; }
        }

        public unsafe TaskTypeSet* EnsureNativeTaskTypeSet()
        {
            EnsureNotDisposed();
            return m_NativeTaskType;
        }

        /// <summary>
        /// The native task type.
        /// </summary>
        internal unsafe TaskTypeData Data
        {
            get { return NativeStore.Get<TaskTypeData>(EnsureNativeTaskTypeSet()); }
        }

        internal virtual void SetParentFolder(ITaskFolderInternal parentFolder)
        {
            m_ParentFolder = parentFolder;
        }

        internal new virtual void SetModel(QuadriModel quadriModel)
        {
            base.SetModel(quadriModel);
        }

        void ITaskTypeInternal.SetModel(QuadriModel model)
        {
            SetModel(model);
        }

        internal virtual bool CanBeDeletedTogetherWithParent()
        {
            return !ReadOnly;
        }

        internal void MarkDeleted()
        {
            m_IsDeleted = true;
        }

        #endregion

        #region Disposal

        protected override unsafe void DisposeManaged()
        {
            m_ParentFolder = null;
            m_NativeTaskType = null;
            base.DisposeManaged();
        }

        #endregion

        #region Data members

        private unsafe TaskTypeSet* m_NativeTaskType;
        private ITaskFolderInternal m_ParentFolder;
        private readonly IWritableTaskIndex m_TaskIndex;
        private bool m_IsDeleted;

        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuadriTaskType));

        #endregion
    }
}
