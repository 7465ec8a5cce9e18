using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// Where plane polygons overlap, and the overlay of their borders that the polygon
    /// operations rest on.
    /// </summary>
    public static class Intersection
    {
        /// <summary>Points closer than this count as one.</summary>
        private const double Epsilon = 1e-9;

        /// <summary>
        /// Adds to <paramref name="result"/> the rings where the two polygons overlap (closed,
        /// counter-clockwise). Returns 1 when they share an area, 0 when they are apart or only
        /// touch along their borders.
        /// </summary>
        public static int PolygonPolygon(Polygon2D first, Polygon2D second, List<Polygon2D> result)
        {
            List<Polygon2D> rings = Overlay(first, second, true, Epsilon);
            if (rings == null)
            {
                return 0;
            }
            int before = result.Count;
            foreach (Polygon2D ring in rings)
            {
                if (ring.GetArea() > Epsilon)
                {
                    result.Add(ring);
                }
            }
            return result.Count > before ? 1 : 0;
        }

        /// <summary>
        /// The rings bounding the overlap (<paramref name="inside"/> true) or the union
        /// (<paramref name="inside"/> false) of two polygons: the pieces of each border that lie
        /// inside, or outside, the other polygon, joined end to start. Null when the polygons are
        /// apart; the rings are closed and counter-clockwise, a union's holes run clockwise.
        /// </summary>
        internal static List<Polygon2D> Overlay(Polygon2D first, Polygon2D second, bool inside, double epsilon)
        {
            List<Point2D> a = CounterClockwise(first, epsilon);
            List<Point2D> b = CounterClockwise(second, epsilon);
            if (a.Count < 3 || b.Count < 3 || !first.GetBounds().Intersects(second.GetBounds(), epsilon))
            {
                return null;
            }
            List<Point2D> splitA = Split(a, b, epsilon, out bool crossing);
            List<Point2D> splitB = Split(b, a, epsilon, out crossing);
            var ringA = new Polygon2D(a);
            var ringB = new Polygon2D(b);
            if (!crossing)
            {
                // Without crossing borders one polygon holds the other, or they are apart.
                bool aInB = ContainsAll(ringB, a);
                bool bInA = ContainsAll(ringA, b);
                if (!aInB && !bInA)
                {
                    return null;
                }
                List<Point2D> kept = inside == aInB ? a : b;
                return new List<Polygon2D> { Closed(kept) };
            }

            var edges = new List<Line2D>();
            AddPieces(splitA, ringB, inside, edges);
            AddPieces(splitB, ringA, inside, edges);
            var rings = new List<Polygon2D>();
            foreach (List<Point2D> ring in Chain(edges, epsilon))
            {
                rings.Add(Closed(ring));
            }
            return rings;
        }

        private static bool ContainsAll(Polygon2D ring, List<Point2D> points)
        {
            foreach (Point2D p in points)
            {
                if (!ring.IsPointInside(p))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The ring's distinct points, counter-clockwise, without a closing repeat.</summary>
        private static List<Point2D> CounterClockwise(Polygon2D polygon, double epsilon)
        {
            var points = new List<Point2D>();
            foreach (Point2D p in polygon)
            {
                if (points.Count == 0 || !points[points.Count - 1].IsEqualTo(p, epsilon))
                {
                    points.Add(p);
                }
            }
            while (points.Count > 1 && points[0].IsEqualTo(points[points.Count - 1], epsilon))
            {
                points.RemoveAt(points.Count - 1);
            }
            if (new Polygon2D(points).GetSignedArea() < 0.0)
            {
                points.Reverse();
            }
            return points;
        }

        /// <summary>
        /// The ring's points with every crossing with <paramref name="other"/> inserted in order
        /// along the edges.
        /// </summary>
        private static List<Point2D> Split(List<Point2D> ring, List<Point2D> other, double epsilon, out bool crossing)
        {
            crossing = false;
            var result = new List<Point2D>();
            for (int i = 0; i < ring.Count; i++)
            {
                var edge = new Line2D(ring[i], ring[(i + 1) % ring.Count]);
                var cuts = new SortedList<double, Point2D>();
                for (int k = 0; k < other.Count; k++)
                {
                    var otherEdge = new Line2D(other[k], other[(k + 1) % other.Count]);
                    if (edge.Intersect(otherEdge, out Point2D point, out double t, out double _))
                    {
                        crossing = true;
                        if (!cuts.ContainsKey(t))
                        {
                            cuts.Add(t, point);
                        }
                    }
                }
                result.Add(edge.Start);
                foreach (Point2D cut in cuts.Values)
                {
                    if (!cut.IsEqualTo(result[result.Count - 1], epsilon) && !cut.IsEqualTo(edge.End, epsilon))
                    {
                        result.Add(cut);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the edges of <paramref name="ring"/> that lie inside (or outside) <paramref name="other"/>,
        /// judged by their middle; a middle on the other's border counts as inside.
        /// </summary>
        private static void AddPieces(List<Point2D> ring, Polygon2D other, bool inside, List<Line2D> edges)
        {
            for (int i = 0; i < ring.Count; i++)
            {
                Point2D p = ring[i], q = ring[(i + 1) % ring.Count];
                var middle = new Point2D((p.X + q.X) / 2.0, (p.Y + q.Y) / 2.0);
                if (other.IsPointInside(middle) == inside)
                {
                    edges.Add(new Line2D(p, q));
                }
            }
        }

        /// <summary>Joins edge pieces end to start into rings.</summary>
        private static IEnumerable<List<Point2D>> Chain(List<Line2D> edges, double epsilon)
        {
            var left = new List<Line2D>(edges);
            while (left.Count > 0)
            {
                Line2D edge = left[0];
                left.RemoveAt(0);
                var ring = new List<Point2D> { edge.Start };
                Point2D end = edge.End;
                while (!end.IsEqualTo(ring[0], epsilon))
                {
                    int next = left.FindIndex(e => e.Start.IsEqualTo(end, epsilon));
                    if (next < 0)
                    {
                        break;
                    }
                    ring.Add(left[next].Start);
                    end = left[next].End;
                    left.RemoveAt(next);
                }
                if (ring.Count >= 3)
                {
                    yield return ring;
                }
            }
        }

        private static Polygon2D Closed(List<Point2D> ring)
        {
            var polygon = new Polygon2D(ring);
            if (!polygon[0].IsEqualTo(polygon[polygon.Count - 1]))
            {
                polygon.Add(polygon[0]);
            }
            return polygon;
        }
    }
}
