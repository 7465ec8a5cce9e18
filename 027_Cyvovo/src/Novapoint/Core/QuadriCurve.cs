#nullable disable annotations

using System.Collections;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// One curve of a curve set: its points (x, y, z) as the engine keeps them.
    /// </summary>
    public class QuadriCurve : QuadriBase
    {
        #region Data members
        private QuadriCurveSet m_CurveSet;
        private int m_IndexInSet;
        #endregion

        internal QuadriCurve(QuadriModel quadriModel, QuadriProjectBase project, QuadriCurveSet curveSet, int indexInSet)
            : base(quadriModel, project)
        {
            m_CurveSet = curveSet;
            m_IndexInSet = indexInSet;
        }

        /// <summary>
        /// The points of the curve, in order.
        /// </summary>
        public unsafe LineString3D GetLineString3D()
        {
            EnsureNotDisposed();
            double[][] points = (double[][])nvdb.NativeStore.Get<IList>(m_CurveSet.NativeSet)[m_IndexInSet];
            return new LineString3D(points.Select(p => new Point3D(p[0], p[1], p[2])));
        }
    }
}
