#nullable disable annotations

using System.Collections.Generic;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetElementIdList: pairs of ids of net elements, the id before and after a copy (the same id for net elements only
    /// listed), on the engine's id conversion set.
    /// </summary>
    public partial class QuadriNetElementIdList
    {
        public unsafe QuadriNetElementIdList()
            : base(nvdb.ObjectPool.Create())
        {
            m_Log = LogManager.GetLogger(typeof(QuadriNetElementIdList));
            m_NetElementIdList = nvdb.ObjectPool.Allocate<nvdb.NetElementIdConversionSet>(m_ObjectPool, new List<KeyValuePair<int, int>>());
        }

        /// <summary>
        /// Number of pairs.
        /// </summary>
        public int Count
        {
            get
            {
                return Pairs.Count;
            }
        }

        /// <summary>
        /// Lists <paramref name="id"/> (as both its old and its new id).
        /// </summary>
        public void Add(int id)
        {
            Add(id, id);
        }

        /// <summary>
        /// Adds the pair of <paramref name="oldId"/> and <paramref name="newId"/>.
        /// </summary>
        public void Add(int oldId, int newId)
        {
            Pairs.Add(new KeyValuePair<int, int>(oldId, newId));
        }

        public void AddRange(IEnumerable<int> ids)
        {
            foreach (int id in ids)
            {
                Add(id);
            }
        }

        /// <summary>
        /// True when <paramref name="id"/> is listed (as an old id).
        /// </summary>
        public bool Contains(int id)
        {
            return Pairs.Exists(pair => pair.Key == id);
        }

        /// <summary>
        /// The new id of <paramref name="oldId"/>, or 0 when it is not listed.
        /// </summary>
        public int GetNewId(int oldId)
        {
            KeyValuePair<int, int> pair = Pairs.Find(p => p.Key == oldId);
            return pair.Value;
        }

        /// <summary>
        /// The old id of <paramref name="newId"/>, or 0 when it is not listed.
        /// </summary>
        public int GetOldId(int newId)
        {
            KeyValuePair<int, int> pair = Pairs.Find(p => p.Value == newId);
            return pair.Key;
        }

        /// <summary>
        /// The new ids of the pairs, in the order they were added.
        /// </summary>
        internal IEnumerable<int> NewIds
        {
            get
            {
                foreach (KeyValuePair<int, int> pair in Pairs)
                {
                    yield return pair.Value;
                }
            }
        }

        public void Clear()
        {
            Pairs.Clear();
        }

        internal unsafe List<KeyValuePair<int, int>> Pairs
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<KeyValuePair<int, int>>>(m_NetElementIdList);
            }
        }

        /// <summary>
        /// Drops the pointer to the native set; the pool frees it.
        /// </summary>
        private unsafe void ReleaseNativeList()
        {
            m_NetElementIdList = null;
        }
    }
}
