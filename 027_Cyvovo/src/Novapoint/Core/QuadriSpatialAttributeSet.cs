/*
 * Gives managed access to a feature's spatial attributes, kept in the AttributeSetData behind the
 * native spatial attribute set: Values maps an attribute type id to its geometry, and Types maps
 * an id to its type data. An id counts as held only when Values has it and its type is known and
 * marked spatial. Wrappers are made lazily by CreateAttribute after data.Current is pointed at the
 * wanted id, and they are cached in m_Attributes by id. Methods that replace or remove geometry
 * dispose and drop the cached wrapper. They also mark the owning feature dirty when the data has
 * one.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The spatial attributes (geometry) of a feature, read from its native attribute set by spatial attribute type id
    /// or by position, made and deleted. Each is wrapped after the kind of geometry its type holds.
    /// </summary>
    public class QuadriSpatialAttributeSet : QuadriBaseSpatialAttributeSet
    {
        internal unsafe QuadriSpatialAttributeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.SpatialAttributeSet* spatialAttributeSet, nvdb.SpatialAttributeTypeSet* spatialAttributeTypeSet)
            : base(quadriModel, project, objectPool, spatialAttributeSet, spatialAttributeTypeSet)
        {
            // Wrapper cache by attribute type id. An entry is added only for an id the native data
            // holds.
            m_Attributes = new Dictionary<Int32, QuadriBaseSpatialAttribute>();
        }

        /// <summary>
        /// Number of spatial attributes that hold geometry.
        /// </summary>
        public override int Count
        {
            get
            {
                EnsureNotDisposed();
                // Counts only held spatial ids, so a value whose type is missing or not spatial is
                // left out. Count and GetAttributeAt both go through GetAttributeTypeIds, so
                // indexes 0 to Count - 1 line up.
                return GetAttributeTypeIds().Count;
            }
        }

        /// <summary>
        /// The spatial attribute of <paramref name="attributeTypeId"/>, or null when the feature has none.
        /// </summary>
        public QuadriBaseSpatialAttribute GetAttribute(Int32 attributeTypeId)
        {
            QuadriBaseSpatialAttribute attribute;
            // The bool result is dropped; attribute stays null when the feature holds no such
            // geometry.
            TryGetAttribute(attributeTypeId, out attribute);
            return attribute;
        }

        /// <summary>
        /// Finds the spatial attribute of <paramref name="attributeTypeId"/>.
        /// </summary>
        public unsafe bool TryGetAttribute(Int32 attributeTypeId, out QuadriBaseSpatialAttribute attribute)
        {
            EnsureNotDisposed();
            // A cached wrapper is returned as is, without checking the native data again.
            if (!m_Attributes.TryGetValue(attributeTypeId, out attribute))
            {
                if (!ContainsAttribute(attributeTypeId))
                {
                    return false;
                }
                // CreateAttribute reads the type of data.Current, so Current must point at the
                // wanted id first. It is left set to that id afterwards.
                NativeData.Current = attributeTypeId;
                attribute = CreateAttribute(NativeSpatialAttributeSet);
                m_Attributes[attributeTypeId] = attribute;
            }
            return true;
        }

        /// <summary>
        /// True when the feature holds the spatial attribute of <paramref name="attributeTypeId"/>.
        /// </summary>
        public bool ContainsAttribute(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeTypeData attributeType;
            // All three must hold: a value stored under the id, a type known for it, and that type
            // marked spatial. For example, a value under id 5 whose type is a plain attribute
            // gives false.
            return data.Values.ContainsKey(attributeTypeId) && data.Types.TryGetValue(attributeTypeId, out attributeType) && attributeType.IsSpatial;
        }

        /// <summary>
        /// Gives the feature the spatial attribute of <paramref name="attributeTypeId"/>, without geometry yet.
        /// </summary>
        public unsafe QuadriBaseSpatialAttribute CreateNewAttribute(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeTypeData attributeType;
            if (!data.Types.TryGetValue(attributeTypeId, out attributeType) || !attributeType.IsSpatial)
            {
                // Refuses ids that are unknown to the feature's type or not spatial, before
                // anything is changed.
                throw new QuadriModelException((uint)ErrorCode.InvalidAttribute, string.Format("Invalid spatial attribute type id {0}", attributeTypeId));
            }
            if (data.Values.ContainsKey(attributeTypeId))
            {
                throw new InvalidOperationException(string.Format("The spatial attribute {0} exists already", attributeTypeId));
            }

            // The value starts as an empty three-level array of doubles, so from now on the
            // attribute counts as held but has no coordinates.
            data.Values[attributeTypeId] = new double[0][][];
            if (null != data.Feature)
            {
                // Marks the owning feature dirty; a set with no feature has nothing to mark.
                data.Feature.IsDirty = true;
            }
            data.Current = attributeTypeId;
            // Current was set just above, so CreateAttribute wraps the new id.
            QuadriBaseSpatialAttribute attribute = CreateAttribute(NativeSpatialAttributeSet);
            m_Attributes[attributeTypeId] = attribute;
            return attribute;
        }

        /// <summary>
        /// Removes the spatial attribute of <paramref name="attributeTypeId"/> from the feature.
        /// </summary>
        public bool DeleteAttribute(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            // Returns false for an id that is not held, including a value whose type is not
            // spatial, so such values are never removed here.
            if (!ContainsAttribute(attributeTypeId))
            {
                return false;
            }

            QuadriBaseSpatialAttribute attribute;
            // The cached wrapper is disposed and dropped before the value goes, so the cache never
            // points at a removed attribute.
            if (m_Attributes.TryGetValue(attributeTypeId, out attribute))
            {
                m_Attributes.Remove(attributeTypeId);
                attribute.Dispose();
            }

            nvdb.AttributeSetData data = NativeData;
            data.Values.Remove(attributeTypeId);
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
            return true;
        }

        /// <summary>
        /// Gives the feature a copy of each spatial attribute of <paramref name="source"/> that its own type has,
        /// replacing the geometry it held there.
        /// </summary>
        public void CreateFromSpatialAttribute(QuadriSpatialAttributeSet source)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeSetData from = source.NativeData;
            // Goes over the ids the source holds. Those that this feature's type lacks, or holds
            // as non-spatial, are skipped without error.
            foreach (Int32 attributeTypeId in source.GetAttributeTypeIds())
            {
                nvdb.AttributeTypeData attributeType;
                if (!data.Types.TryGetValue(attributeTypeId, out attributeType) || !attributeType.IsSpatial)
                {
                    continue;
                }
                // Stores CopyValue's result for the source value under the same id, overwriting
                // any geometry held there.
                data.Values[attributeTypeId] = QuadriModel.CopyValue(from.Values[attributeTypeId]);
                QuadriBaseSpatialAttribute attribute;
                // A cached wrapper for the id is disposed and dropped, so the next lookup builds a
                // fresh one over the new value.
                if (m_Attributes.TryGetValue(attributeTypeId, out attribute))
                {
                    m_Attributes.Remove(attributeTypeId);
                    attribute.Dispose();
                }
                if (null != data.Feature)
                {
                    data.Feature.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// True when the feature holds a spatial attribute of one of the kinds in <paramref name="spatialTypes"/>.
        /// </summary>
        public bool ContainsSpatialType(QuadriSpatialType spatialTypes)
        {
            EnsureNotDisposed();
            // held is true, so only types the feature holds count, and a result of 0 is read as
            // none found.
            return 0 != FindAttributeTypeId(NativeData.Types.Values, spatialTypes, true);
        }

        /// <summary>
        /// Gives the feature a design curve (of the first design curve type among <paramref name="spatialAttributeTypes"/>
        /// that its own type has) along the first curve of <paramref name="source"/>; false when the source holds no
        /// curve or no such type is at hand.
        /// </summary>
        public bool CreateDesignCurveFromCurve(QuadriSpatialAttributeSet source, QuadriSpatialAttributeTypeSet spatialAttributeTypes)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeSetData from = source.NativeData;
            // Called on source, so held refers to the source's own values: this is the first
            // curve-like type the source holds, in the order of its Types values.
            int curveTypeId = source.FindAttributeTypeId(from.Types.Values, QuadriSpatialType.Curve | QuadriSpatialType.MULTICURVE_2D | QuadriSpatialType.MULTICURVE_3D, true);
            List<nvdb.AttributeTypeData> designCurveTypes = new List<nvdb.AttributeTypeData>();
            // Collects, in the order of spatialAttributeTypes, the type data this feature's own
            // Types has for each id. Ids it lacks are dropped.
            for (int i = 0; i < spatialAttributeTypes.Count; i++)
            {
                nvdb.AttributeTypeData attributeType;
                if (data.Types.TryGetValue(spatialAttributeTypes[i].Id, out attributeType))
                {
                    designCurveTypes.Add(attributeType);
                }
            }
            // held is false, so the feature need not hold the design curve yet; any known type of
            // a design curve kind will do.
            int designCurveTypeId = FindAttributeTypeId(designCurveTypes, QuadriSpatialType.DESIGN_CURVE_2D | QuadriSpatialType.DESIGN_CURVE_3D, false);
            // Both ids must be found; otherwise nothing is changed.
            if (0 == curveTypeId || 0 == designCurveTypeId)
            {
                return false;
            }
            // The source's whole curve value is stored under the design curve id, replacing what
            // was there.
            data.Values[designCurveTypeId] = QuadriModel.CopyValue(from.Values[curveTypeId]);
            QuadriBaseSpatialAttribute attribute;
            if (m_Attributes.TryGetValue(designCurveTypeId, out attribute))
            {
                m_Attributes.Remove(designCurveTypeId);
                attribute.Dispose();
            }
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
            return true;
        }

        /// <summary>
        /// The id of the first of <paramref name="attributeTypes"/> of one of the kinds <paramref name="spatialTypes"/>
        /// (when <paramref name="held"/>, only of those the feature holds), 0 when none is.
        /// </summary>
        private Int32 FindAttributeTypeId(IEnumerable<nvdb.AttributeTypeData> attributeTypes, QuadriSpatialType spatialTypes, bool held)
        {
            foreach (nvdb.AttributeTypeData attributeType in attributeTypes)
            {
                // spatialTypes is a flag mask, so a type matches when the mask shares a bit with
                // its managed kind. The held test uses the NativeData of the instance the method
                // is called on.
                if (attributeType.IsSpatial && (!held || NativeData.Values.ContainsKey(attributeType.Id)) &&
                    0 != (spatialTypes & QuadriSpatialTypeHelper.ToManagedType((nvdb.SpatialType)attributeType.SpatialType)))
                {
                    return attributeType.Id;
                }
            }
            // 0 stands for none found, so callers test the result against 0.
            return 0;
        }

        public override QuadriBaseSpatialAttribute GetAttributeAt(Int32 index)
        {
            EnsureNotDisposed();
            // Index runs over the ids GetAttributeTypeIds returns; an index out of that range
            // throws from the list.
            return GetAttribute(GetAttributeTypeIds()[index]);
        }

        /// <summary>
        /// Only writes this set's native pointer to the out parameter. data.Current is not changed
        /// here and stays at whichever id was last wrapped.
        /// </summary>
        private protected override unsafe void EnsureAttributeIsCurrentInSet(QuadriBaseSpatialAttribute sender, nvdb.SpatialAttributeSet** spatialAttributeSet)
        {
            *spatialAttributeSet = NativeSpatialAttributeSet;
        }

        private protected override IEnumerable<QuadriBaseSpatialAttribute> GetOwnedQuadriAttributes()
        {
            // Hands out the cached wrappers as a live view of m_Attributes, not a snapshot.
            return m_Attributes.Values;
        }

        private unsafe nvdb.AttributeSetData NativeData
        {
            get
            {
                // Looked up again on each access, so this class keeps no copy of the data.
                return nvdb.NativeStore.Get<nvdb.AttributeSetData>(NativeSpatialAttributeSet);
            }
        }

        /// <summary>
        /// The ids of the spatial attributes the feature holds, in id order.
        /// </summary>
        private List<Int32> GetAttributeTypeIds()
        {
            nvdb.AttributeSetData data = NativeData;
            // Values.Count is an upper bound for the capacity; values that are not spatial are
            // filtered out below.
            List<Int32> ids = new List<Int32>(data.Values.Count);
            foreach (Int32 id in data.Values.Keys)
            {
                nvdb.AttributeTypeData attributeType;
                if (data.Types.TryGetValue(id, out attributeType) && attributeType.IsSpatial)
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>
        /// Wraps the spatial attribute <paramref name="spatialAttributeSet"/> points at, after the kind of geometry
        /// its type holds.
        /// </summary>
        private unsafe QuadriBaseSpatialAttribute CreateAttribute(nvdb.SpatialAttributeSet* spatialAttributeSet)
        {
            nvdb.AttributeSetData data = nvdb.NativeStore.Get<nvdb.AttributeSetData>(spatialAttributeSet);
            // The type of the current id picks the wrapper class, so data.Current must already
            // name a known type id.
            QuadriSpatialType spatialType = QuadriSpatialTypeHelper.ToManagedType((nvdb.SpatialType)data.Types[data.Current].SpatialType);
            // Each wrapper gets EnsureAttributeIsCurrentInSet, which hands back this set's
            // pointer.
            QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent = EnsureAttributeIsCurrentInSet;
            switch (spatialType)
            {
                case QuadriSpatialType.POINT2D_T:
                    return new QuadriPoint2DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.POINT3D_T:
                    return new QuadriPoint3DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.CURVE2D_T:
                    return new QuadriCurve2DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.CURVE3D_T:
                    return new QuadriCurve3DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.SURFACE2D_T:
                    return new QuadriSurface2DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.SURFACE3D_T:
                    return new QuadriSurface3DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.MULTIPOINT_2D:
                    return new QuadriMultiPoint2DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.MULTIPOINT_3D:
                    return new QuadriMultiPoint3DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.MULTICURVE_2D:
                    return new QuadriMultiCurve2DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.MULTICURVE_3D:
                    return new QuadriMultiCurve3DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.MULTISURFACE_2D:
                    return new QuadriMultiSurface2DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.MULTISURFACE_3D:
                    return new QuadriMultiSurface3DAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.SOLID:
                    return new QuadriSolidAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                case QuadriSpatialType.ANNOTATION_T:
                    return new QuadriAnnotationAttribute(Model, Project, spatialAttributeSet, ensureAttributeCurrent);
                default:
                    // Any other kind ends here, including the design curve kinds that
                    // CreateDesignCurveFromCurve writes.
                    throw new NotSupportedException(string.Format("Spatial attributes of type {0} are not supported", spatialType));
            }
        }

        private readonly Dictionary<Int32, QuadriBaseSpatialAttribute> m_Attributes;
    }
}
