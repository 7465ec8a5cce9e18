#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The locational attributes of a feature (or of a reference link part): where it lies on the network, read by
    /// position or by locational attribute type, made and deleted.
    /// </summary>
    public class QuadriLocationalAttributeSet : QuadriBaseLocationalAttributeSet
    {
        internal unsafe QuadriLocationalAttributeSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool,
            nvdb.LocationalAttributeSet* locationalAttributeSet, nvdb.LocationalAttributeTypeSet* locationalAttributeTypeSet)
            : base(quadriModel, project, objectPool, locationalAttributeSet, locationalAttributeTypeSet)
        {
            m_LocationalAttributes = new Dictionary<nvdb.LocationalAttributeData, QuadriBaseLocationalAttribute>();
        }

        /// <summary>
        /// A set of the locational attributes <paramref name="locationalAttributes"/> of the types
        /// <paramref name="types"/>, that change <paramref name="feature"/> (null for none), with a pool of its own.
        /// </summary>
        internal static unsafe QuadriLocationalAttributeSet Create(QuadriModel quadriModel, QuadriProjectBase project, List<nvdb.LocationalAttributeData> locationalAttributes,
            SortedDictionary<int, nvdb.LocationalAttributeTypeData> types, nvdb.FeatureData feature)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            nvdb.LocationalAttributeSetData data = new nvdb.LocationalAttributeSetData(locationalAttributes, types);
            data.Feature = feature;
            return new QuadriLocationalAttributeSet(quadriModel, project, objectPool,
                nvdb.ObjectPool.Allocate<nvdb.LocationalAttributeSet>(objectPool, data),
                nvdb.ObjectPool.Allocate<nvdb.LocationalAttributeTypeSet>(objectPool, new List<nvdb.LocationalAttributeTypeData>(types.Values)));
        }

        public override QuadriBaseLocationalAttribute GetLocationalAttributeAt(int index)
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            if (index < 0 || index >= data.Items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(data, index);
        }

        /// <summary>
        /// True when the set holds a locational attribute of <paramref name="locationalAttributeTypeId"/>.
        /// </summary>
        public bool ContainsLocationalAttribute(int locationalAttributeTypeId)
        {
            EnsureNotDisposed();
            return NativeData.Items.Exists(l => l.TypeId == locationalAttributeTypeId);
        }

        /// <summary>
        /// The locational attribute of <paramref name="locationalAttributeTypeId"/>, or null when the set holds none.
        /// </summary>
        public QuadriBaseLocationalAttribute GetLocationalAttribute(int locationalAttributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            int index = data.Items.FindIndex(l => l.TypeId == locationalAttributeTypeId);
            return index < 0 ? null : GetWrapper(data, index);
        }

        /// <summary>
        /// The locational attribute of <paramref name="locationalAttributeTypeId"/>; false when the set holds none.
        /// </summary>
        public bool TryGetLocationalAttribute(int locationalAttributeTypeId, out QuadriBaseLocationalAttribute locationalAttribute)
        {
            locationalAttribute = GetLocationalAttribute(locationalAttributeTypeId);
            return null != locationalAttribute;
        }

        /// <summary>
        /// Adds a copy of the place of the line or point extent <paramref name="locationalAttribute"/> (of another
        /// feature of the same type): as an extent of the list extent <paramref name="parentListId"/> when that is
        /// not 0 (the list is made when the set has none), else as the set's locational attribute of its type.
        /// </summary>
        public QuadriBaseLocationalAttribute AppendLocationalAttribute(QuadriBaseLocationalAttribute locationalAttribute, int parentListId)
        {
            EnsureNotDisposed();
            QuadriBaseLocationalAttribute copy;
            if (0 != parentListId)
            {
                QuadriListExtentAttribute list = (GetLocationalAttribute(parentListId) ?? CreateNewLocationalAttribute(parentListId)) as QuadriListExtentAttribute;
                if (null == list)
                {
                    throw new ArgumentException(string.Format("Locational attribute type {0} is no list extent", parentListId), "parentListId");
                }
                copy = list.List.CreateNewLocationalAttribute();
            }
            else
            {
                copy = CreateNewLocationalAttribute(locationalAttribute.GetId());
            }
            QuadriLineExtentAttribute fromLine = locationalAttribute as QuadriLineExtentAttribute;
            QuadriLineExtentAttribute toLine = copy as QuadriLineExtentAttribute;
            if (null != fromLine && null != toLine)
            {
                toLine.RefLink = fromLine.RefLink;
                toLine.Start = fromLine.Start;
                toLine.End = fromLine.End;
                toLine.Direction = fromLine.Direction;
                toLine.SidePosition = fromLine.SidePosition;
            }
            QuadriPointExtentAttribute fromPoint = locationalAttribute as QuadriPointExtentAttribute;
            QuadriPointExtentAttribute toPoint = copy as QuadriPointExtentAttribute;
            if (null != fromPoint && null != toPoint)
            {
                toPoint.RefLink = fromPoint.RefLink;
                toPoint.Location = fromPoint.Location;
                toPoint.Direction = fromPoint.Direction;
                toPoint.SidePosition = fromPoint.SidePosition;
            }
            return copy;
        }

        /// <summary>
        /// Adds a locational attribute of <paramref name="locationalAttributeTypeId"/> (a type of the feature's type),
        /// on no net element yet.
        /// </summary>
        public QuadriBaseLocationalAttribute CreateNewLocationalAttribute(int locationalAttributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            nvdb.LocationalAttributeTypeData type;
            if (!data.Types.TryGetValue(locationalAttributeTypeId, out type))
            {
                throw new QuadriModelException((uint)ErrorCode.InvalidAttribute, string.Format("Invalid locational attribute type id {0}", locationalAttributeTypeId));
            }
            AddNativeLocationalAttribute(type);
            return GetWrapper(data, data.Items.Count - 1);
        }

        /// <summary>
        /// Removes the locational attribute of <paramref name="locationalAttributeTypeId"/>; false when the set holds
        /// none.
        /// </summary>
        public bool DeleteLocationalAttribute(int locationalAttributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.LocationalAttributeSetData data = NativeData;
            int index = data.Items.FindIndex(l => l.TypeId == locationalAttributeTypeId);
            if (index < 0)
            {
                return false;
            }
            QuadriBaseLocationalAttribute locationalAttribute;
            if (m_LocationalAttributes.TryGetValue(data.Items[index], out locationalAttribute))
            {
                m_LocationalAttributes.Remove(data.Items[index]);
                locationalAttribute.Dispose();
            }
            data.Items.RemoveAt(index);
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
            return true;
        }

        /// <summary>
        /// True when a locational attribute of <paramref name="locationalAttributes"/> (or an extent a list extent
        /// holds) lies on, or runs through, the net element <paramref name="netElementId"/>.
        /// </summary>
        internal static bool AnyOnNetElement(List<nvdb.LocationalAttributeData> locationalAttributes, int netElementId)
        {
            foreach (nvdb.LocationalAttributeData locationalAttribute in locationalAttributes)
            {
                if (locationalAttribute.NetElementId == netElementId
                    || (locationalAttribute.ExtentType == nvdb.ExtentType.Turn
                        && (locationalAttribute.EntryNetElementId == netElementId || locationalAttribute.ExitNetElementId == netElementId))
                    || AnyOnNetElement(locationalAttribute.Items, netElementId))
                {
                    return true;
                }
            }
            return false;
        }

        private protected override IEnumerable<QuadriBaseLocationalAttribute> GetOwnedQuadriLocationalAttributes()
        {
            return m_LocationalAttributes.Values;
        }

        private unsafe QuadriBaseLocationalAttribute GetWrapper(nvdb.LocationalAttributeSetData data, int index)
        {
            QuadriBaseLocationalAttribute locationalAttribute;
            if (!m_LocationalAttributes.TryGetValue(data.Items[index], out locationalAttribute))
            {
                data.Current = index;
                locationalAttribute = CreateLocationalAttribute(NativeLocationalAttributeSet);
                m_LocationalAttributes.Add(data.Items[index], locationalAttribute);
            }
            return locationalAttribute;
        }

        private readonly Dictionary<nvdb.LocationalAttributeData, QuadriBaseLocationalAttribute> m_LocationalAttributes;
    }
}
