/*
 * Wraps the engine's reference link part type set. Create reads the given types once into a list,
 * allocates the native set over that list in a new pool, and builds the wrapper around it. GetItem
 * reads that list by position and hands out one wrapper per type id. Wrappers are cached in
 * m_Items, so two calls for the same id return the same object. Dispose disposes every cached
 * wrapper before the base class's Dispose runs.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRefLinkPartTypeSet: the reference link part types of a project's type registry on the
    /// engine's part type set, read by position or id.
    /// </summary>
    public partial class QuadriRefLinkPartTypeSet
    {
        internal unsafe QuadriRefLinkPartTypeSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.RefLinkPartTypeSet* refLinkPartTypeSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)refLinkPartTypeSet)
        {
            m_RefLinkPartTypeSet = refLinkPartTypeSet;
            m_Items = new Dictionary<int, QuadriRefLinkPartTypeItem>();
        }

        /// <summary>
        /// A set of <paramref name="refLinkPartTypes"/> of <paramref name="project"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriRefLinkPartTypeSet Create(QuadriModel quadriModel, QuadriProjectBase project, IEnumerable<nvdb.RefLinkPartTypeData> refLinkPartTypes)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            // The caller's sequence is enumerated once here, and this list is what Allocate
            // receives.
            List<nvdb.RefLinkPartTypeData> data = new List<nvdb.RefLinkPartTypeData>(refLinkPartTypes);
            return new QuadriRefLinkPartTypeSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.RefLinkPartTypeSet>(objectPool, data));
        }

        /// <summary>
        /// The reference link part type at <paramref name="index"/>.
        /// </summary>
        public new QuadriRefLinkPartTypeItem GetItem(int index)
        {
            List<nvdb.RefLinkPartTypeData> data = NativeData;
            // The valid range is 0 to Count - 1; for a set of three types, index 3 throws.
            if (index < 0 || index >= data.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(data[index].Id);
        }

        private unsafe List<nvdb.RefLinkPartTypeData> NativeData
        {
            get
            {
                // Throws once the set is disposed, so every read through GetItem fails after
                // Dispose.
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<nvdb.RefLinkPartTypeData>>(m_RefLinkPartTypeSet);
            }
        }

        private QuadriRefLinkPartTypeItem GetWrapper(int refLinkPartTypeId)
        {
            QuadriRefLinkPartTypeItem item;
            if (!m_Items.TryGetValue(refLinkPartTypeId, out item))
            {
                item = new QuadriRefLinkPartTypeItem(Model, Project, refLinkPartTypeId);
                // Set before caching, so GetRefLinkPartTypeSetPtr on the item can reach this set's
                // native address.
                item.m_QuadriRefLinkPartTypeSet = this;
                m_Items.Add(refLinkPartTypeId, item);
            }
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check makes a second Dispose skip the wrappers.
            if (disposing && !IsDisposed())
            {
                foreach (QuadriRefLinkPartTypeItem item in m_Items.Values)
                {
                    item.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        private unsafe nvdb.RefLinkPartTypeSet* m_RefLinkPartTypeSet;
        private readonly Dictionary<int, QuadriRefLinkPartTypeItem> m_Items;
    }
}
