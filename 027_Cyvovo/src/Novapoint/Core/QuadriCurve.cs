#nullable disable annotations

using System;
using System.Collections;
using System.Collections.Generic;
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
        public LineString3D GetLineString3D()
        {
            return new LineString3D(NativePoints.Select(p => new Point3D(p[0], p[1], p[2])));
        }

        /// <summary>
        /// The points of the curve in the plane (their x and y), in order.
        /// </summary>
        public LineString2D GetLineString2D()
        {
            return new LineString2D(NativePoints.Select(p => new Point2D(p[0], p[1])));
        }

        /// <summary>
        /// The kind of the curve: the engine keeps a curve as its points, so it is a line between two points or a
        /// polyline through more.
        /// </summary>
        public QuadriCurveSegmentType CurveType
        {
            get
            {
                return NativePoints.Length == 2 ? QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_LINE : QuadriCurveSegmentType.QUADRI_CURVE_SEGMENT_TYPE_POLYLINE;
            }
        }

        /// <summary>
        /// The spatial attributes that describe the curve besides its points (the points of an arc through three
        /// points). The engine keeps a curve as its points alone, so the set holds the attributes stored with it: none.
        /// </summary>
        public unsafe QuadriSpatialAttributeSet AssociatedSpatialAttributes
        {
            get
            {
                EnsureNotDisposed();
                SortedDictionary<int, nvdb.AttributeTypeData> types = new SortedDictionary<int, nvdb.AttributeTypeData>();
                nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                return new QuadriSpatialAttributeSet(Model, Project, objectPool,
                    nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeSet>(objectPool, new nvdb.AttributeSetData(new SortedDictionary<int, object>(), types)),
                    nvdb.ObjectPool.Allocate<nvdb.SpatialAttributeTypeSet>(objectPool, types));
            }
        }

        /// <summary>
        /// The length of the curve in space.
        /// </summary>
        public double Length
        {
            get
            {
                return GetLineString3D().GetLength();
            }
        }

        /// <summary>
        /// The shape attributes kept with the curve (capture dates, quality, ...). The engine keeps a curve as its
        /// points alone, so they are all unset.
        /// </summary>
        public QuadriShapeAttributeSet ShapeAttributes
        {
            get
            {
                EnsureNotDisposed();
                return new QuadriShapeAttributeSet();
            }
        }

        /// <summary>
        /// The date the curve was made or last changed. The engine keeps a curve as its points alone, without a date.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                EnsureNotDisposed();
                return null;
            }
        }

        private unsafe double[][] NativePoints
        {
            get
            {
                EnsureNotDisposed();
                return (double[][])nvdb.NativeStore.Get<IList>(m_CurveSet.NativeSet)[m_IndexInSet];
            }
        }
    }
}
