/*
 * Carries the query parameters for a terrain model: the id of the model it targets, plus a
 * background image name and hash that start as empty strings. Clone copies all three values into a
 * new instance, and disposal has no resources to release.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.UI.ExternalModels
{
    public class TerrainModelQuery : IQuery, IDisposable
    {
        private Guid m_ModelId;
        private string m_BackgroundImageFullName;
        private string m_BackgroundImageHash;

        public TerrainModelQuery(Guid modelId)
        {
            m_ModelId = modelId;
            string text = (m_BackgroundImageHash = "");
            m_BackgroundImageFullName = text;
        }

        /// <summary>
        /// Leaves ModelId at Guid.Empty until the property is set.
        /// </summary>
        public TerrainModelQuery()
        {
            string text = (m_BackgroundImageHash = "");
            m_BackgroundImageFullName = text;
        }

        public virtual Guid ModelId
        {
            get
            {
                return m_ModelId;
            }
            set
            {
                m_ModelId = value;
            }
        }

        public virtual string BackgroundImageFullName
        {
            get
            {
                return m_BackgroundImageFullName;
            }
            set
            {
                m_BackgroundImageFullName = value;
            }
        }

        public virtual string BackgroundImageHash
        {
            get
            {
                return m_BackgroundImageHash;
            }
            set
            {
                m_BackgroundImageHash = value;
            }
        }

        private void cleanup()
        {
        }

        /// <summary>
        /// Copies the model id and both background image strings, so the clone can be changed
        /// without affecting this query.
        /// </summary>
        public virtual IQuery Clone()
        {
            return new TerrainModelQuery(ModelId)
            {
                BackgroundImageFullName = BackgroundImageFullName,
                BackgroundImageHash = BackgroundImageHash
            };
        }

        /// <summary>
        /// cleanup is empty, so disposing changes no state here; subclasses can override
        /// Dispose(bool) to release their own resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
