/*
 * Checks the geometry types of Cyvovo.Core.Math on small shapes whose answers can be worked by
 * hand. It covers polygon area and containment, line-string and polyline length and sampling, and
 * segment intersection. It also covers polygon union and intersection, tolerance comparison, and
 * triangulation with a hole. Each expected number is traced in the comments beside it.
 */
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The geometry rules the area, boundary and network tools rest on.
    /// </summary>
    public class GeometryTests
    {
        /// <summary>
        /// Returns a new polygon on each call, so one test's Reverse and Add do not reach another.
        /// </summary>
        private static Polygon2D LShape()
        {
            // An L of 4 x 4 with the 2 x 2 upper-right quarter cut away, clockwise: area 12.
            return new Polygon2D
            {
                new Point2D(0, 0), new Point2D(0, 4), new Point2D(2, 4),
                new Point2D(2, 2), new Point2D(4, 2), new Point2D(4, 0)
            };
        }

        [Fact]
        public void PolygonAreaIsPositiveInEitherDirectionAndIgnoresARepeatedFirstPoint()
        {
            Polygon2D polygon = LShape();
            Assert.Equal(12.0, polygon.GetArea(), 9);

            // Reversing makes the ring anticlockwise and the added copy of the first point closes
            // it, yet the area stays 12: neither direction nor the closing point changes it.
            polygon.Reverse();
            polygon.Add(polygon[0]);
            Assert.True(polygon.IsClosed());
            Assert.Equal(12.0, polygon.GetArea(), 9);
        }

        [Fact]
        public void PolygonHoldsPointsInsideAndOnItsBorderButNotInTheCutAwayCorner()
        {
            Polygon2D polygon = LShape();
            Assert.True(polygon.IsPointInside(new Point2D(1, 3)));
            Assert.True(polygon.IsPointInside(new Point2D(3, 1)));
            // (2, 3) lies on the edge from (2, 4) to (2, 2), so a border point counts as inside;
            // (3, 3) lies in the cut-away quarter.
            Assert.True(polygon.IsPointInside(new Point2D(2, 3)));
            Assert.False(polygon.IsPointInside(new Point2D(3, 3)));
            Assert.False(polygon.IsPointInside(new Point2D(-1, 1)));
        }

        [Fact]
        public void LineStringLengthIsTheSumOfItsSegments()
        {
            var line = new LineString3D { new Point3D(0, 0, 0), new Point3D(3, 4, 0), new Point3D(3, 4, 12) };
            // 5 for the 3-4-5 step in plan plus 12 straight up gives 17.
            Assert.Equal(17.0, line.GetLength(), 9);
        }

        [Fact]
        public void PolylinePointsFollowLineThenArcAtTheAskedChainages()
        {
            // 100 m east along a line, then a quarter circle of radius 50 turning left (length 25*PI).
            var polyline = new Polyline2D();
            polyline.AppendElement(new Line2D(new Point2D(0, 0), new Point2D(100, 0)));
            // The centre (100, 50) is 50 north of the line's end; starting at angle -PI/2 puts the
            // arc's start at (100, 0), and a further PI/2 ends it at (150, 50), as the sampled
            // points bear out: 50 times PI/2 is 25*PI.
            polyline.AppendElement(new Arc2D(new Point2D(100, 50), 50, -System.Math.PI / 2, System.Math.PI / 2));
            Assert.Equal(100 + 25 * System.Math.PI, polyline.Length, 9);

            // The step's sign does not matter; the end chainage is always sampled.
            var points = new List<Polyline2D.PolylinePoint>();
            // Stepping 60 from 40 gives 40, 100 and 160; the next step, 220, passes the end at
            // about 178.54, so the end itself is taken as the fourth point.
            polyline.MakePointsAndTangents(40, 100 + 25 * System.Math.PI, points, -60, 0.0001);
            Assert.Equal(4, points.Count);
            Assert.True(points[0].point.IsEqualTo(new Point2D(40, 0), 1e-9));
            Assert.True(points[1].point.IsEqualTo(new Point2D(100, 0), 1e-9));
            // 60 m into the arc is 1.2 radians round it.
            Assert.True(points[2].point.IsEqualTo(new Point2D(100 + 50 * System.Math.Sin(1.2), 50 - 50 * System.Math.Cos(1.2)), 1e-9));
            // The arc ends at angle 0, heading north after the left turn from east, so the tangent
            // is (0, 1).
            Assert.True(points[3].point.IsEqualTo(new Point2D(150, 50), 1e-9));
            Assert.Equal(0.0, points[3].tangent.X, 9);
            Assert.Equal(1.0, points[3].tangent.Y, 9);
        }

        [Fact]
        public void SegmentsIntersectOnlyWithinBothAndNeverWhenParallel()
        {
            var a = new Line2D(new Point2D(0, 0), new Point2D(4, 4));
            // t and u are the fractions along each segment; both diagonals cross at their midpoint
            // (2, 2).
            Assert.True(a.Intersect(new Line2D(new Point2D(0, 4), new Point2D(4, 0)), out Point2D p, out double t, out double u));
            Assert.True(p.IsEqualTo(new Point2D(2, 2)));
            Assert.Equal(0.5, t, 12);
            Assert.Equal(0.5, u, 12);

            // The infinite lines meet at (0, 0), which lies outside the second segment, so no
            // intersection is reported.
            Assert.False(a.Intersect(new Line2D(new Point2D(5, 0), new Point2D(9, 0)), out p, out t, out u));
            // y = x + 1 runs parallel to y = x.
            Assert.False(a.Intersect(new Line2D(new Point2D(0, 1), new Point2D(4, 5)), out p, out t, out u));
        }

        [Fact]
        public void UnionMergesOverlappingAndBorderingPolygonsButNotOnesMeetingAtACorner()
        {
            // The two 4 x 4 squares overlap in 2 x 2, so their union is 16 + 16 - 4 = 28, and the
            // 2 x 2 square bordering the second one adds 4 for 32. The triangle (0.5) stays apart,
            // and so does the square at (-2, -2), which meets the first only at (0, 0). That
            // leaves three polygons.
            var polygons = new List<Polygon2D>
            {
                new Polygon2D { new Point2D(0, 0), new Point2D(4, 0), new Point2D(4, 4), new Point2D(0, 4) },
                new Polygon2D { new Point2D(2, 2), new Point2D(6, 2), new Point2D(6, 6), new Point2D(2, 6), new Point2D(2, 2) },
                new Polygon2D { new Point2D(10, 10), new Point2D(11, 10), new Point2D(11, 11) },
                // Shares a stretch of border with the second square, and only a corner with the first.
                new Polygon2D { new Point2D(6, 2), new Point2D(8, 2), new Point2D(8, 4), new Point2D(6, 4) },
                new Polygon2D { new Point2D(-2, -2), new Point2D(0, -2), new Point2D(0, 0), new Point2D(-2, 0) }
            };
            // The count of resulting polygons comes back and the polygons are rewritten in place,
            // with the merged one first.
            Assert.Equal(3, GeometryClipper.PolygonUnion(polygons, 1e-10, GeometryClipper.PolygonOperationMethod.POLY_UNION));
            Assert.Equal(32.0, polygons[0].GetArea(), 9);
            Assert.True(polygons[0].IsClosed());
            // (5, 1) lies right of the first square and below the second, so it is outside the
            // union; (7, 3) lies in the bordering square.
            Assert.False(polygons[0].IsPointInside(new Point2D(5, 1)));
            Assert.True(polygons[0].IsPointInside(new Point2D(7, 3)));
            Assert.Equal(0.5, polygons[1].GetArea(), 9);
            Assert.Equal(4.0, polygons[2].GetArea(), 9);
        }

        [Fact]
        public void OverlappingPolygonsShareTheirCommonAreaButTouchingOnesDoNot()
        {
            var square = new Polygon2D { new Point2D(0, 0), new Point2D(4, 0), new Point2D(4, 4), new Point2D(0, 4) };
            var overlap = new List<Polygon2D>();
            // The squares spanning 0..4 and 2..6 overlap in 2..4 on both axes, giving area 4; the
            // second is given clockwise.
            Assert.Equal(1, Intersection.PolygonPolygon(square,
                new Polygon2D { new Point2D(6, 6), new Point2D(2, 6), new Point2D(2, 2), new Point2D(6, 2) }, overlap));
            Assert.Single(overlap);
            Assert.Equal(4.0, overlap[0].GetArea(), 9);
            Assert.True(overlap[0].IsPointInside(new Point2D(3, 3)));

            var none = new List<Polygon2D>();
            // Sharing only the edge x = 4 encloses no area, so no overlap is counted.
            Assert.Equal(0, Intersection.PolygonPolygon(square,
                new Polygon2D { new Point2D(4, 0), new Point2D(8, 0), new Point2D(8, 4), new Point2D(4, 4) }, none));
            Assert.Equal(0, Intersection.PolygonPolygon(square,
                new Polygon2D { new Point2D(10, 0), new Point2D(14, 0), new Point2D(14, 4) }, none));
            Assert.Empty(none);
        }

        [Fact]
        public void NumbersCompareEqualWithinTheToleranceOnly()
        {
            // A curve vertex with a bulge of 0.004 counts as straight at the tolerance of 0.005.
            Assert.True(Quadri.Math.Numbers.compare(0.004, Quadri.Math.Numbers.CompareOperator.Equal, 0.0, 0.005));
            // 0.006 and -0.006 both differ from 0 by more than 0.005, so the difference is taken
            // in either direction.
            Assert.False(Quadri.Math.Numbers.compare(0.006, Quadri.Math.Numbers.CompareOperator.Equal, 0.0, 0.005));
            Assert.False(Quadri.Math.Numbers.compare(-0.006, Quadri.Math.Numbers.CompareOperator.Equal, 0.0, 0.005));
        }

        [Fact]
        public void TriangulatedSurfaceCoversTheRingLessItsHole()
        {
            // A tilted 10 x 10 square (rising 1 in 2 towards north) with a 2 x 2 hole.
            var polygon = new Polygon3D
            {
                new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 10, 5), new Point3D(0, 10, 5), new Point3D(0, 0, 0)
            };
            // The hole ring does not repeat its first point, while the outer ring does.
            polygon.AppendHoleBoundary(new LineString3D { new Point3D(4, 4, 2), new Point3D(4, 6, 3), new Point3D(6, 6, 3), new Point3D(6, 4, 2) });

            IndexedTriangleSet3D tin = polygon.Triangulate3D();
            List<Point3D> vertices = tin.GetVertices();
            List<uint> indices = tin.GetIndices();
            // Four outer corners and four hole corners; the outer ring's repeated first point is
            // not kept as a vertex of its own.
            Assert.Equal(8, vertices.Count);
            double planArea = 0.0;
            for (int i = 0; i < indices.Count; i += 3)
            {
                Point3D a = vertices[(int)indices[i]], b = vertices[(int)indices[i + 1]], c = vertices[(int)indices[i + 2]];
                // The plan cross product is twice the triangle's signed area; positive means every
                // triangle runs anticlockwise in plan.
                double twice = (b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y);
                Assert.True(twice > 0);
                planArea += twice / 2.0;
            }
            // Only X and Y enter the sum, so the tilt is ignored: 10 x 10 less the 2 x 2 hole is
            // 96.
            Assert.Equal(96.0, planArea, 9);
            // Three points, the last repeating the first, enclose nothing, and no triangle set is
            // returned.
            Assert.Null(new Polygon3D { new Point3D(0, 0, 0), new Point3D(1, 1, 1), new Point3D(0, 0, 0) }.Triangulate3D());
        }
    }
}
