#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The surface types (exterior, interior, ...) of a surface or of the spatial attribute types of a feature type,
    /// on the engine's set of them.
    /// </summary>
    public class QuadriSurfaceTypeSet : QuadriBaseSet
    {
        internal unsafe QuadriSurfaceTypeSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.GenericSet* surfaceTypes)
            : base(quadriModel, project, objectPool, surfaceTypes)
        {
        }
    }
}
