#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The temporary objects of a model: added and removed (the model tells its listeners), and found by query.
    /// </summary>
    public class TemporaryObjectManager
    {
        internal TemporaryObjectManager(QuadriModel model)
        {
            m_Model = model;
            m_Objects = new List<TemporaryBaseObjectItem>();
        }

        /// <summary>
        /// All temporary objects of the model.
        /// </summary>
        public IList<TemporaryBaseObjectItem> All
        {
            get
            {
                return m_Objects.AsReadOnly();
            }
        }

        /// <summary>
        /// True when <paramref name="item"/> is one of the model's temporary objects.
        /// </summary>
        public bool Contains(TemporaryBaseObjectItem item)
        {
            return m_Objects.Contains(item);
        }

        /// <summary>
        /// Adds <paramref name="item"/> to the model's temporary objects.
        /// </summary>
        public void AddTemporaryObject(TemporaryBaseObjectItem item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }
            if (!m_Objects.Contains(item))
            {
                m_Objects.Add(item);
                m_Model.NotifyObjectAdded(item, true);
            }
        }

        /// <summary>
        /// Removes <paramref name="item"/> from the model's temporary objects; false when it was not one.
        /// </summary>
        public bool RemoveTemporaryObject(TemporaryBaseObjectItem item)
        {
            if (!m_Objects.Remove(item))
            {
                return false;
            }
            m_Model.NotifyObjectRemoved(item, true);
            return true;
        }

        /// <summary>
        /// The temporary objects inside <paramref name="query"/>.
        /// </summary>
        public TemporaryBaseObjectSet RunTemporaryModelQuery(TemporaryModelQuery query)
        {
            return new TemporaryBaseObjectSet(m_Model, m_Objects.FindAll(item => item.IsInsideQuery(query)));
        }

        private readonly QuadriModel m_Model;
        private readonly List<TemporaryBaseObjectItem> m_Objects;
    }
}
