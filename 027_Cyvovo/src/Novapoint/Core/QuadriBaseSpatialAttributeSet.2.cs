#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriBaseSpatialAttributeSet: the set made on a native spatial attribute set and its types.
    /// </summary>
    public abstract partial class QuadriBaseSpatialAttributeSet
    {
        internal unsafe QuadriBaseSpatialAttributeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.SpatialAttributeSet* spatialAttributeSet, nvdb.SpatialAttributeTypeSet* spatialAttributeTypeSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)spatialAttributeSet)
        {
            m_SpatialAttributeTypeSet = spatialAttributeTypeSet;
        }
    }
}
