/*
 * Wraps a native spatial attribute type set whose entries are read as a list of AttributeTypeData
 * through nvdb.NativeStore. Create builds a new set in its own pool from the given list. The
 * indexer returns one cached QuadriSpatialAttributeType per type id, creating it on the first
 * request.
 */
#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSpatialAttributeTypeSet : QuadriBaseSet
    {
        public unsafe IntPtr SpatialAttributeTypeSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return (IntPtr)NativeSet;
            }
        }

        internal unsafe QuadriSpatialAttributeTypeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.SpatialAttributeTypeSet* spatialAttributeTypeSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)spatialAttributeTypeSet)
        {
        }

        /// <summary>
        /// A set of the spatial attribute types <paramref name="attributeTypes"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriSpatialAttributeTypeSet Create(QuadriModel quadriModel, QuadriProjectBase project, System.Collections.Generic.List<nvdb.AttributeTypeData> attributeTypes)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            // The list is passed on as given rather than copied here.
            return new QuadriSpatialAttributeTypeSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeTypeSet>(objectPool, attributeTypes));
        }

        /// <summary>
        /// The spatial attribute type at <paramref name="index"/>.
        /// </summary>
        public unsafe QuadriSpatialAttributeType this[Int32 index]
        {
            get
            {
                EnsureNotDisposed();
                // There is no explicit bounds check, so an index outside the list makes the List
                // indexer throw ArgumentOutOfRangeException.
                nvdb.AttributeTypeData data = nvdb.NativeStore.Get<System.Collections.Generic.List<nvdb.AttributeTypeData>>(NativeSet)[index];
                QuadriSpatialAttributeType attributeType;
                // The cache is keyed by the entry's Id, not by index, so entries that share an id
                // return the same wrapper.
                if (!m_AttributeTypes.TryGetValue(data.Id, out attributeType))
                {
                    attributeType = new QuadriSpatialAttributeType(Model, Project, data);
                    m_AttributeTypes.Add(data.Id, attributeType);
                }
                return attributeType;
            }
        }

        private readonly System.Collections.Generic.Dictionary<Int32, QuadriSpatialAttributeType> m_AttributeTypes = new System.Collections.Generic.Dictionary<Int32, QuadriSpatialAttributeType>();

        ///<summary>
        /// Returns a pointer to the native spatial attribute type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.SpatialAttributeTypeSet* NativeSpatialAttributeTypeSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.SpatialAttributeTypeSet*)NativeSet;
            }
        }
    }
}
