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

        /// <summary>
        /// The arcs of the curve: each arc runs from a point of the curve through the next to the one after, so
        /// points 0-1-2 make the first arc, 2-3-4 the second, and so on.
        /// </summary>
        public QuadriArcSet GetArcSet()
        {
            LineString2D points = GetLineString2D();
            List<Arc2D> arcs = new List<Arc2D>();
            for (int i = 2; i < points.Count; i += 2)
            {
                arcs.Add(ArcThrough(points[i - 2], points[i - 1], points[i]));
            }
            return new QuadriArcSet(arcs);
        }

        /// <summary>
        /// The circle through the first three points of the curve.
        /// </summary>
        public Circle2D GetCircle()
        {
            LineString2D points = GetLineString2D();
            Arc2D arc = ArcThrough(points[0], points[1], points[2]);
            return new Circle2D(arc.Center, arc.Radius);
        }

        /// <summary>
        /// The parabola from the first to the last point of the curve, through its middle point: the middle point
        /// lies halfway along the parabola, which puts the meeting point of its tangents at 2*middle - (start+end)/2.
        /// </summary>
        public Parabola GetParabola()
        {
            LineString2D points = GetLineString2D();
            Point2D start = points[0];
            Point2D middle = points[points.Count / 2];
            Point2D end = points[points.Count - 1];
            Point2D tangentPoint = new Point2D(2.0 * middle.X - (start.X + end.X) / 2.0, 2.0 * middle.Y - (start.Y + end.Y) / 2.0);
            return new Parabola(start, tangentPoint, end);
        }

        /// <summary>
        /// The clothoid along the curve: it starts at the first point heading for the second, its curvature going
        /// from that of the circle through the first three points to that of the circle through the last three
        /// (positive turning left; 0 where the points lie on a line), over the length of the curve in the plane.
        /// </summary>
        public Clothoid GetClothoid()
        {
            LineString2D points = GetLineString2D();
            int n = points.Count;
            double startDirection = Math.Atan2(points[1].Y - points[0].Y, points[1].X - points[0].X);
            double startCurvature = n < 3 ? 0.0 : Curvature(points[0], points[1], points[2]);
            double endCurvature = n < 3 ? 0.0 : Curvature(points[n - 3], points[n - 2], points[n - 1]);
            double length = 0.0;
            for (int i = 1; i < n; i++)
            {
                length += points[i - 1].Distance(points[i]);
            }
            return new Clothoid(points[0], startDirection, startCurvature, endCurvature, length);
        }

        /// <summary>
        /// Signed curvature (1/radius) of the circle through three points: positive when they turn left.
        /// </summary>
        private static double Curvature(Point2D a, Point2D b, Point2D c)
        {
            double cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            double product = a.Distance(b) * b.Distance(c) * a.Distance(c);
            return product == 0.0 ? 0.0 : 2.0 * cross / product;
        }

        /// <summary>
        /// The arc from <paramref name="a"/> through <paramref name="b"/> to <paramref name="c"/>.
        /// </summary>
        private static Arc2D ArcThrough(Point2D a, Point2D b, Point2D c)
        {
            double d = 2.0 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            if (d == 0.0)
            {
                throw new InvalidOperationException("The points of the arc lie on a line");
            }
            double a2 = a.X * a.X + a.Y * a.Y;
            double b2 = b.X * b.X + b.Y * b.Y;
            double c2 = c.X * c.X + c.Y * c.Y;
            Point2D center = new Point2D((a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d,
                                         (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d);
            double startAngle = Math.Atan2(a.Y - center.Y, a.X - center.X);
            double endAngle = Math.Atan2(c.Y - center.Y, c.X - center.X);
            // Counter-clockwise when the points turn left, clockwise when they turn right.
            double sweep = endAngle - startAngle;
            if (d > 0.0)
            {
                while (sweep <= 0.0) sweep += 2.0 * Math.PI;
            }
            else
            {
                while (sweep >= 0.0) sweep -= 2.0 * Math.PI;
            }
            return new Arc2D(center, center.Distance(a), startAngle, sweep);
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
