#nullable disable annotations

using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of the queries on a Quadri model: the model the query is for, and its change notification, which
    /// BeginUpdate/EndUpdate gather into one.
    /// </summary>
    public abstract class QuadriBaseQuery : IQuery, IDisposable
    {
        #region Constructors

        protected QuadriBaseQuery()
            : this(Guid.Empty)
        {
        }

        protected QuadriBaseQuery(Guid modelId)
        {
            m_ModelId = modelId;
        }

        ~QuadriBaseQuery()
        {
            Dispose(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id of the model the query is for.
        /// </summary>
        public Guid ModelId
        {
            get
            {
                return m_ModelId;
            }
            set
            {
                if (value != m_ModelId)
                {
                    m_ModelId = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// True for a query that holds the result of a task (set by the task), not a choice of the user.
        /// </summary>
        public bool IsResultQuery { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the query has changed.
        /// </summary>
        public event EventHandler Changed;

        #endregion

        #region Methods

        public abstract IQuery Clone();

        /// <summary>
        /// Holds change notifications back until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        /// <summary>
        /// Ends a BeginUpdate; the last one reports a change if any was held back.
        /// </summary>
        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && 0 == --m_UpdateCount && m_ChangedWhileUpdating)
            {
                m_ChangedWhileUpdating = false;
                NotifyChange();
            }
        }

        /// <summary>
        /// Reports a change of the query (held back while updating).
        /// </summary>
        protected void NotifyChange()
        {
            if (m_UpdateCount > 0)
            {
                m_ChangedWhileUpdating = true;
                return;
            }

            EventHandler changed = Changed;
            if (null != changed)
            {
                changed(this, EventArgs.Empty);
            }
        }

        public bool IsDisposed()
        {
            return m_IsDisposed;
        }

        protected void EnsureNotDisposed()
        {
            if (m_IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_IsDisposed)
            {
                if (disposing)
                {
                    DisposeManaged();
                }
                DisposeNative();
                m_IsDisposed = true;
            }
        }

        /// <summary>
        /// Releases the managed objects of the query; called once, when disposed by the program.
        /// </summary>
        private protected virtual void DisposeManaged()
        {
        }

        /// <summary>
        /// Releases the native side of the query.
        /// </summary>
        private protected virtual void DisposeNative()
        {
        }

        #endregion

        #region Data members

        private Guid m_ModelId;
        private int m_UpdateCount;
        private bool m_ChangedWhileUpdating;
        private bool m_IsDisposed;

        #endregion
    }
}
