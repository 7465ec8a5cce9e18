/*
 * Gives the project's feature types held in an engine feature type set, by position or by id, each
 * as a wrapper object. Create makes a pool and a native set over a copy of the given feature
 * types. GetItem and GetItemFromID read the native list and go through GetWrapper, which keeps one
 * wrapper per id in m_Items. Disposal disposes those wrappers before the base disposal runs.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureTypeSet: feature types of a project's type registry on the engine's feature type set,
    /// read by position or id.
    /// </summary>
    public partial class QuadriFeatureTypeSet
    {
        internal unsafe QuadriFeatureTypeSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.FeatureTypeSet* featureTypeSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)featureTypeSet)
        {
            m_FeatureTypeSet = featureTypeSet;
            m_FeatureTypeIndex = project;
            m_Items = new Dictionary<int, QuadriFeatureTypeItem>();
        }

        /// <summary>
        /// A set of <paramref name="featureTypes"/> of <paramref name="project"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriFeatureTypeSet Create(QuadriModel quadriModel, QuadriProjectBase project, IEnumerable<nvdb.FeatureTypeData> featureTypes)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            // The input is copied into a list, so the enumerable is read only once here.
            List<nvdb.FeatureTypeData> data = new List<nvdb.FeatureTypeData>(featureTypes);
            return new QuadriFeatureTypeSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.FeatureTypeSet>(objectPool, data));
        }

        /// <summary>
        /// The feature type at <paramref name="index"/>.
        /// </summary>
        public new QuadriFeatureTypeItem GetItem(int index)
        {
            List<nvdb.FeatureTypeData> data = NativeData;
            // Positions follow the native list's order, and a count is already out of range: with
            // 3 feature types, only 0 to 2 are accepted.
            if (index < 0 || index >= data.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(data[index].Id);
        }

        /// <summary>
        /// The feature type <paramref name="featureTypeId"/>, or null when the set does not hold it.
        /// </summary>
        public QuadriFeatureTypeItem GetItemFromID(int featureTypeId)
        {
            // A linear scan in which the first match decides; two entries with the same id would
            // share one wrapper anyway.
            foreach (nvdb.FeatureTypeData featureType in NativeData)
            {
                if (featureType.Id == featureTypeId)
                {
                    return GetWrapper(featureTypeId);
                }
            }
            return null;
        }

        private unsafe List<nvdb.FeatureTypeData> NativeData
        {
            get
            {
                // Every read checks that the set is still live before it fetches the list from the
                // native store.
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<nvdb.FeatureTypeData>>(m_FeatureTypeSet);
            }
        }

        private QuadriFeatureTypeItem GetWrapper(int featureTypeId)
        {
            QuadriFeatureTypeItem item;
            // Repeated reads of the same id return the same instance.
            if (!m_Items.TryGetValue(featureTypeId, out item))
            {
                item = new QuadriFeatureTypeItem(Model, Project, featureTypeId);
                item.m_QuadriFeatureTypeSet = this;
                m_Items.Add(featureTypeId, item);
            }
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check keeps a second Dispose call from disposing the cached wrappers
            // again.
            if (disposing && !IsDisposed())
            {
                foreach (QuadriFeatureTypeItem item in m_Items.Values)
                {
                    item.Dispose();
                }
                // Clearing the cache means no disposed wrapper is handed out later.
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        private unsafe nvdb.FeatureTypeSet* m_FeatureTypeSet;
        private IFeatureTypeIndex m_FeatureTypeIndex;
        private readonly Dictionary<int, QuadriFeatureTypeItem> m_Items;
    }
}
