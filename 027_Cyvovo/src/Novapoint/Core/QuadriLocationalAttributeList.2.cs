/*
 * The extents a list extent holds are kept natively in a LocationalAttributeSetData and wrapped on
 * demand. Deleting one shifts every later position down. The wrappers are tracked both by position
 * (m_LocationalAttributes) and by wrapper (m_LocationalAttributeIndices), so both maps are
 * renumbered together.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriLocationalAttributeList: the extents a list extent holds, read by position and added.
    /// </summary>
    public partial class QuadriLocationalAttributeList
    {
        /// <summary>
        /// The extents <paramref name="locationalAttributes"/> of a list extent, of the types <paramref name="types"/>,
        /// that change <paramref name="feature"/> (null for none), with a pool of their own.
        /// </summary>
        internal static unsafe QuadriLocationalAttributeList Create(QuadriModel quadriModel, QuadriProjectBase project, List<nvdb.LocationalAttributeData> locationalAttributes,
            SortedDictionary<int, nvdb.LocationalAttributeTypeData> types, nvdb.FeatureData feature)
        {
            // The pool is made here and handed to the new list, which holds both native objects
            // allocated below.
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            nvdb.LocationalAttributeSetData data = new nvdb.LocationalAttributeSetData(locationalAttributes, types);
            // Stored so that deleting an extent can mark the feature dirty (see
            // DeleteLocationalAttributeAt).
            data.Feature = feature;
            return new QuadriLocationalAttributeList(quadriModel, project, objectPool,
                nvdb.ObjectPool.Allocate<nvdb.LocationalAttributeSet>(objectPool, data),
                nvdb.ObjectPool.Allocate<nvdb.LocationalAttributeTypeSet>(objectPool, new List<nvdb.LocationalAttributeTypeData>(types.Values)));
        }

        public override unsafe QuadriBaseLocationalAttribute GetLocationalAttributeAt(int index)
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            if (index < 0 || index >= data.Items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            // A null result means no wrapper is known yet for this position.
            QuadriBaseLocationalAttribute locationalAttribute = FindQuadriLocationalAttribute(index);
            if (null == locationalAttribute)
            {
                // Points the native set at this item before the wrapper is made from it.
                data.Current = index;
                locationalAttribute = CreateQuadriLocationalAttribute(NativeLocationalAttributeSet, index);
            }
            return locationalAttribute;
        }

        /// <summary>
        /// Removes the extent at <paramref name="index"/>; the extents after it move one place down.
        /// </summary>
        public void DeleteLocationalAttributeAt(int index)
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            if (index < 0 || index >= data.Items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            // Looked up before the removal, while the maps still use the old positions.
            QuadriBaseLocationalAttribute removed = FindQuadriLocationalAttribute(index);
            data.Items.RemoveAt(index);
            Dictionary<int, QuadriBaseLocationalAttribute> byIndex = new Dictionary<int, QuadriBaseLocationalAttribute>();
            foreach (KeyValuePair<int, QuadriBaseLocationalAttribute> entry in m_LocationalAttributes)
            {
                if (entry.Key != index)
                {
                    // Keys above the deleted one drop by one: with keys 0, 1 and 3 and index 1,
                    // key 0 stays, key 1 is dropped and key 3 becomes 2.
                    byIndex[entry.Key < index ? entry.Key : entry.Key - 1] = entry.Value;
                }
            }
            m_LocationalAttributes = byIndex;
            // Iterates over a copy of the keys, because the loop changes
            // m_LocationalAttributeIndices as it runs.
            foreach (QuadriBaseLocationalAttribute wrapper in new List<QuadriBaseLocationalAttribute>(m_LocationalAttributeIndices.Keys))
            {
                int at = m_LocationalAttributeIndices[wrapper];
                if (wrapper == removed)
                {
                    m_LocationalAttributeIndices.Remove(wrapper);
                }
                else if (at > index)
                {
                    m_LocationalAttributeIndices[wrapper] = at - 1;
                }
            }
            // Disposed only after both maps have dropped it, so neither still hands it out.
            if (null != removed)
            {
                removed.Dispose();
            }
            // Keeps Current inside the list. With 3 items, Current 2 and index 2 deleted, Current
            // becomes min(2, 1) = 1. Emptying the list gives -1.
            data.Current = Math.Min(data.Current, data.Items.Count - 1);
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
        }

        /// <summary>
        /// Adds an extent at the end of the list, of the first type the list may hold, on no net element yet.
        /// </summary>
        public QuadriBaseLocationalAttribute CreateNewLocationalAttribute()
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            if (0 == data.Types.Count)
            {
                throw new InvalidOperationException("The list extent holds no type of extent");
            }
            // Only the first type the enumeration yields is used; the break ends the loop after
            // one add.
            foreach (nvdb.LocationalAttributeTypeData type in data.Types.Values)
            {
                AddNativeLocationalAttribute(type);
                break;
            }
            // After the add, the new item sits at Count - 1, and its wrapper is made or found
            // there.
            return GetLocationalAttributeAt(data.Items.Count - 1);
        }
    }
}
