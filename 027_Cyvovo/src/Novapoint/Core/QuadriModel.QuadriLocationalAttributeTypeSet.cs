/*
 * Wraps a native locational attribute type set whose entries are read as a list through
 * nvdb.NativeStore. Create builds a new set in a pool of its own. The indexer and Find both look
 * entries up in that list and return wrappers through GetWrapper, which caches one wrapper per
 * type id. The set owns these wrappers and disposes them before disposing its base.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriLocationalAttributeTypeSet : QuadriBaseSet
    {
        public unsafe IntPtr LocationalAttributeTypeSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return (IntPtr)NativeSet;
            }
        }

        internal unsafe QuadriLocationalAttributeTypeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.LocationalAttributeTypeSet* locationalAttributeTypeSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)locationalAttributeTypeSet)
        {
        }

        /// <summary>
        /// A set of the locational attribute types <paramref name="types"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriLocationalAttributeTypeSet Create(QuadriModel quadriModel, QuadriProjectBase project, IEnumerable<nvdb.LocationalAttributeTypeData> types)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            // Enumerates the types sequence once, into a list, before the set is allocated from
            // it.
            List<nvdb.LocationalAttributeTypeData> data = new List<nvdb.LocationalAttributeTypeData>(types);
            return new QuadriLocationalAttributeTypeSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.LocationalAttributeTypeSet>(objectPool, data));
        }

        /// <summary>
        /// The locational attribute type at <paramref name="index"/>.
        /// </summary>
        public QuadriLocationalAttributeType this[int index]
        {
            get
            {
                List<nvdb.LocationalAttributeTypeData> data = NativeData;
                // An explicit bounds check, so with 3 entries an index of 3 or -1 throws
                // ArgumentOutOfRangeException naming "index".
                if (index < 0 || index >= data.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return GetWrapper(data[index]);
            }
        }

        /// <summary>
        /// The locational attribute type <paramref name="locationalAttributeTypeId"/>, or null when the set does not
        /// hold it.
        /// </summary>
        public QuadriLocationalAttributeType Find(int locationalAttributeTypeId)
        {
            // List.Find returns the first entry with a matching id, so with duplicate ids the
            // earlier one wins. With no match it returns the default, which becomes a null result.
            nvdb.LocationalAttributeTypeData type = NativeData.Find(t => t.Id == locationalAttributeTypeId);
            return null == type ? null : GetWrapper(type);
        }

        private unsafe List<nvdb.LocationalAttributeTypeData> NativeData
        {
            get
            {
                // The disposal check runs on every read, so the indexer and Find throw once the
                // set is disposed.
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<nvdb.LocationalAttributeTypeData>>(NativeSet);
            }
        }

        private QuadriLocationalAttributeType GetWrapper(nvdb.LocationalAttributeTypeData type)
        {
            QuadriLocationalAttributeType item;
            // The cache is keyed by type id, so repeated lookups of the same id return the same
            // wrapper instance. Entries that share an id share the first wrapper made.
            if (!m_Items.TryGetValue(type.Id, out item))
            {
                item = new QuadriLocationalAttributeType(Model, Project, type);
                m_Items.Add(type.Id, item);
            }
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            // Wrappers are disposed and the cache cleared only on the first dispose with disposing
            // true. The base dispose still runs on every call.
            if (disposing && !IsDisposed())
            {
                foreach (QuadriLocationalAttributeType item in m_Items.Values)
                {
                    item.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds the wrappers this set has handed out, disposed in Dispose.
        /// </summary>
        private readonly Dictionary<int, QuadriLocationalAttributeType> m_Items = new Dictionary<int, QuadriLocationalAttributeType>();

        ///<summary>
        /// Returns a pointer to the native locational attribute type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.LocationalAttributeTypeSet* NativeLocationalAttributeTypeSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.LocationalAttributeTypeSet*)NativeSet;
            }
        }
    }
}
