#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Base of every managed object of a Quadri model: it knows the model and the project it belongs to
    /// (both may be null while a model or project is being built) and whether it has been disposed.
    /// </summary>
    public abstract class QuadriBase : IDisposable
    {
        #region Constructors

        internal QuadriBase(QuadriModel quadriModel, QuadriProjectBase project)
        {
            m_Model = quadriModel;
            m_OwnerProject = project;
        }

        /// <summary>
        /// An object not yet bound to a model or project.
        /// </summary>
        protected QuadriBase()
            : this(null, null)
        {
        }

        /// <summary>
        /// Frees the native side when the object was never disposed.
        /// </summary>
        ~QuadriBase()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// What the last validation of this object (a project's data set, a feature set) found; empty before one ran.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ValidationResult> LastValidationResults
        {
            get
            {
                return m_LastValidationResults.AsReadOnly();
            }
        }

        private protected System.Collections.Generic.List<ValidationResult> m_LastValidationResults = new System.Collections.Generic.List<ValidationResult>();

        #region Properties

        /// <summary>
        /// The model this object belongs to.
        /// </summary>
        public QuadriModel Model
        {
            get
            {
                return m_Model;
            }
        }

        /// <summary>
        /// The project (the model's feature database, or one of its sub-models) this object belongs to.
        /// </summary>
        public QuadriProjectBase Project
        {
            get
            {
                return m_OwnerProject;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True once the object has been disposed.
        /// </summary>
        public bool IsDisposed()
        {
            return m_IsDisposed;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Throws ObjectDisposedException when the object has been disposed.
        /// </summary>
        protected void EnsureNotDisposed()
        {
            if (m_IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Marks the object disposed. Derived classes release their own resources first and then call this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            m_IsDisposed = true;
        }

        /// <summary>
        /// Binds the object to the model that owns it (a project is made before its model).
        /// </summary>
        internal void SetModel(QuadriModel quadriModel)
        {
            m_Model = quadriModel;
        }

        #endregion

        #region Data members

        protected QuadriModel m_Model;
        protected QuadriProjectBase m_OwnerProject;
        private bool m_IsDisposed;

        #endregion
    }
}
