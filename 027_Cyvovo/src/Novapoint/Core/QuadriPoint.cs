#nullable disable annotations

using System.Collections;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// One point of a point set: its coordinates (x, y, z) as the engine keeps them.
    /// </summary>
    public class QuadriPoint : QuadriBase
    {
        #region Data members
        private QuadriPointSet m_PointSet;
        private int m_IndexInSet;
        #endregion

        internal QuadriPoint(QuadriModel quadriModel, QuadriProjectBase project, QuadriPointSet pointSet, int indexInSet)
            : base(quadriModel, project)
        {
            m_PointSet = pointSet;
            m_IndexInSet = indexInSet;
        }

        /// <summary>
        /// The point as a Point3D.
        /// </summary>
        public unsafe Point3D GetPoint3D()
        {
            EnsureNotDisposed();
            double[] point = (double[])nvdb.NativeStore.Get<IList>(m_PointSet.NativeSet)[m_IndexInSet];
            return new Point3D(point[0], point[1], point[2]);
        }

        /// <summary>
        /// The point as a Point2D (its x and y).
        /// </summary>
        public unsafe Point2D GetPoint2D()
        {
            EnsureNotDisposed();
            double[] point = (double[])nvdb.NativeStore.Get<IList>(m_PointSet.NativeSet)[m_IndexInSet];
            return new Point2D(point[0], point[1]);
        }

        /// <summary>
        /// The shape attributes kept with the point (capture dates, quality, ...). The engine keeps a point as its
        /// coordinates alone, so they are all unset.
        /// </summary>
        public QuadriShapeAttributeSet ShapeAttributes
        {
            get
            {
                EnsureNotDisposed();
                return new QuadriShapeAttributeSet();
            }
        }
    }
}
