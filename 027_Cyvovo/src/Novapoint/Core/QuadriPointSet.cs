#nullable disable annotations

using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The points of a point attribute, on the engine's point set (the attribute's parts of points).
    /// </summary>
    public class QuadriPointSet : QuadriBaseSet
    {
        internal unsafe QuadriPointSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.PointSet* pointSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)pointSet)
        {
        }

        /// <summary>
        /// The point at <paramref name="index"/>.
        /// </summary>
        public QuadriPoint GetPointAt(int index)
        {
            EnsureNotDisposed();
            return new QuadriPoint(Model, Project, this, index);
        }
    }
}
