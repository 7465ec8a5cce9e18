using System;
using System.Collections.Generic;
using System.Xml;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Base of the models the data manager holds: it keeps the model's id and modified flag,
    /// counts nested updates and raises the model's events; a derived model holds the objects and
    /// answers the queries.
    /// </summary>
    public abstract class ObjectModel : IModel
    {
        private bool m_Modified;
        private int m_UpdateCount;

        public event EventHandler<ObjectModelEventArgs> ObjectsAdded;
        public event EventHandler<ObjectModelEventArgs> ObjectsRemoved;
        public event EventHandler<ObjectModelEventArgs> ObjectsUpdated;
        public event EventHandler<ModelEventArgs> BatchUpdateStarting;
        public event EventHandler<ObjectModelBatchEventArgs> BatchUpdatePerformed;
        public event EventHandler<ModelEventArgs> ReloadModelStarting;
        public event EventHandler<ModelEventArgs> ReloadModelPerformed;
        public event EventHandler ModifiedChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectModel"/> class with a new model id.
        /// </summary>
        protected ObjectModel()
        {
            ModelId = Guid.NewGuid();
        }

        /// <summary>Gets the box around all objects of the model.</summary>
        public abstract BoundingBox3D BoundingBox { get; }

        /// <summary>Gets the id of the model.</summary>
        public Guid ModelId { get; protected set; }

        /// <summary>Gets the type of the model.</summary>
        public Type ModelType
        {
            get { return GetType(); }
        }

        /// <summary>Gets whether the model has changes that are not saved.</summary>
        public bool Modified
        {
            get { return m_Modified; }
        }

        /// <summary>Gets the metadata the model carries.</summary>
        public MetaDataCollection MetaData { get; } = new MetaDataCollection();

        /// <summary>Gets the name of the model.</summary>
        public abstract string Name { get; }

        public abstract void Save();

        public abstract IObjectSet RunQuery(IQuery query);

        public abstract IObjectSet RunQueryInMemory(IQuery query);

        /// <summary>Creates the queries that show the model when it is opened.</summary>
        public List<IQuery> CreateDefaultQueries()
        {
            return CreateDefaultQueries(false);
        }

        public abstract List<IQuery> CreateDefaultQueries(bool selectAll);

        public abstract void WriteMetaToXml(XmlWriter xmlWriter, string basePath);

        /// <summary>
        /// Starts an update: notifications are suspended until the matching
        /// <see cref="EndUpdate"/>. Updates nest.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
            if (m_UpdateCount == 1)
                SuspendNotifications();
        }

        /// <summary>
        /// Ends an update; the outermost one resumes the notifications. A model added to the data
        /// manager during an update gets its end without the begin, which is passed over.
        /// </summary>
        public void EndUpdate()
        {
            if (m_UpdateCount == 0)
                return;

            m_UpdateCount--;
            if (m_UpdateCount == 0)
                ResumeNotifications();
        }

        /// <summary>Gets whether an update suspends the notifications now.</summary>
        protected bool IsNotificationsSuspended()
        {
            return m_UpdateCount > 0;
        }

        /// <summary>Called when the outermost update starts.</summary>
        protected virtual void SuspendNotifications()
        {
        }

        /// <summary>Called when the outermost update ends.</summary>
        protected virtual void ResumeNotifications()
        {
        }

        /// <summary>Sets the modified flag; a change raises <see cref="ModifiedChanged"/>.</summary>
        /// <param name="modified">Whether the model has unsaved changes.</param>
        protected void SetModified(bool modified)
        {
            if (m_Modified == modified)
                return;

            m_Modified = modified;
            OnModifiedChanged(EventArgs.Empty);
        }

        public void OnModifiedChanged(EventArgs e)
        {
            EventHandler handler = ModifiedChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectsAdded(ObjectModelEventArgs e)
        {
            EventHandler<ObjectModelEventArgs> handler = ObjectsAdded;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectsRemoved(ObjectModelEventArgs e)
        {
            EventHandler<ObjectModelEventArgs> handler = ObjectsRemoved;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectsUpdated(ObjectModelEventArgs e)
        {
            EventHandler<ObjectModelEventArgs> handler = ObjectsUpdated;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnBatchUpdateStarting(ModelEventArgs e)
        {
            EventHandler<ModelEventArgs> handler = BatchUpdateStarting;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnBatchUpdatePerformed(ObjectModelBatchEventArgs e)
        {
            EventHandler<ObjectModelBatchEventArgs> handler = BatchUpdatePerformed;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnReloadModelStarting(ModelEventArgs e)
        {
            EventHandler<ModelEventArgs> handler = ReloadModelStarting;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnReloadModelPerformed(ModelEventArgs e)
        {
            EventHandler<ModelEventArgs> handler = ReloadModelPerformed;
            if (handler != null)
                handler(this, e);
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Gets whether the model has been disposed: a model that lets go of its objects when disposed tells it (this
        /// base holds none).
        /// </summary>
        public virtual bool IsDisposed
        {
            get { return false; }
        }
    }
}
