#nullable disable annotations

using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the temporary objects of a model: objects shown with the model (markers, outlines, locks) that are
    /// not saved with it. They are kept by the model's TemporaryObjectManager and found by a TemporaryModelQuery.
    /// </summary>
    public abstract class TemporaryBaseObjectItem : IObjectItem, ISelectableObject, IDisposable
    {
        private static int s_LastId;

        protected TemporaryBaseObjectItem(QuadriModel model)
        {
            m_Model = model;
            m_Id = System.Threading.Interlocked.Increment(ref s_LastId);
            m_Enabled = true;
        }

        protected TemporaryBaseObjectItem()
            : this(null)
        {
        }

        /// <summary>
        /// The model the object is shown with.
        /// </summary>
        public QuadriModel Model
        {
            get
            {
                return m_Model;
            }
        }

        IModel IModelBasedObject.Model
        {
            get
            {
                return m_Model;
            }
        }

        /// <summary>
        /// True while the object is shown.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                if (value != m_Enabled)
                {
                    m_Enabled = value;
                    NotifyChange();
                }
            }
        }

        public virtual bool IsAlive
        {
            get
            {
                return !m_IsDisposed && null != m_Model && !m_Model.IsDisposed;
            }
        }

        public abstract BoundingBox3D BoundingBox { get; }

        public abstract bool IsInsideQuery(IQuery query);

        public virtual ulong RuntimeId
        {
            get
            {
                return ObjectItemUtils.MakeRuntimeId(this, m_Id);
            }
        }

        public virtual int CompareTo(IObjectBase other)
        {
            TemporaryBaseObjectItem otherItem = other as TemporaryBaseObjectItem;
            return null == otherItem ? 1 : m_Id.CompareTo(otherItem.m_Id);
        }

        public virtual bool Equals(IObjectBase other)
        {
            return ReferenceEquals(this, other);
        }

        /// <summary>
        /// Holds back the change notices until the matching <see cref="EndUpdate"/>, which gives one
        /// for all the changes made meanwhile.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0 && m_ChangePending)
            {
                m_ChangePending = false;
                NotifyChange();
            }
        }

        /// <summary>
        /// Tells the model that the object has changed.
        /// </summary>
        protected void NotifyChange()
        {
            if (m_UpdateCount > 0)
            {
                m_ChangePending = true;
                return;
            }
            if (null != m_Model && !m_Model.IsDisposed && m_Model.TemporaryObjects.Contains(this))
            {
                m_Model.NotifyObjectUpdated(this, true);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            m_IsDisposed = true;
        }

        private readonly QuadriModel m_Model;
        private readonly int m_Id;
        private bool m_Enabled;
        private bool m_IsDisposed;
        private int m_UpdateCount;
        private bool m_ChangePending;
    }
}
