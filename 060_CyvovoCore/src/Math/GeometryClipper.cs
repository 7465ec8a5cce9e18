using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// Boolean operations on plane polygons.
    /// </summary>
    public static class GeometryClipper
    {
        /// <summary>The operation to apply.</summary>
        public enum PolygonOperationMethod
        {
            /// <summary>Merges overlapping or touching polygons into their outline.</summary>
            POLY_UNION
        }

        /// <summary>
        /// Applies <paramref name="method"/> to the polygons in place: every group of polygons
        /// that overlap or touch is replaced by the outer ring of their union (holes the union
        /// encloses are not kept; rings come back closed, counter-clockwise). Points closer than
        /// <paramref name="epsilon"/> count as one. Returns the number of polygons left.
        /// </summary>
        public static int PolygonUnion(List<Polygon2D> polygons, double epsilon, PolygonOperationMethod method)
        {
            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i < polygons.Count && !merged; i++)
                {
                    for (int j = i + 1; j < polygons.Count && !merged; j++)
                    {
                        Polygon2D union = Union(polygons[i], polygons[j], epsilon);
                        if (union != null)
                        {
                            polygons[i] = union;
                            polygons.RemoveAt(j);
                            merged = true;
                        }
                    }
                }
            }
            return polygons.Count;
        }

        /// <summary>
        /// The outer ring of the union of two rings, or null when they neither overlap nor touch.
        /// </summary>
        private static Polygon2D Union(Polygon2D first, Polygon2D second, double epsilon)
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
                // Without crossing edges one ring holds the other, or they are apart.
                if (ringB.IsPointInside(a[0]) && ContainsAll(ringB, a))
                {
                    return Closed(b);
                }
                if (ringA.IsPointInside(b[0]) && ContainsAll(ringA, b))
                {
                    return Closed(a);
                }
                return null;
            }

            // The union's border is made of the edge pieces of each ring that lie outside the other.
            var edges = new List<Line2D>();
            AddOutside(splitA, ringB, edges);
            AddOutside(splitB, ringA, edges);
            Polygon2D best = null;
            double bestArea = 0.0;
            foreach (List<Point2D> ring in Chain(edges, epsilon))
            {
                var polygon = new Polygon2D(ring);
                double area = polygon.GetArea();
                if (area > bestArea)
                {
                    best = polygon;
                    bestArea = area;
                }
            }
            return best == null ? null : Closed(best);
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
            double twice = 0.0;
            for (int i = 0; i < points.Count; i++)
            {
                Point2D p = points[i], q = points[(i + 1) % points.Count];
                twice += p.X * q.Y - q.X * p.Y;
            }
            if (twice < 0.0)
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

        private static void AddOutside(List<Point2D> ring, Polygon2D other, List<Line2D> edges)
        {
            for (int i = 0; i < ring.Count; i++)
            {
                Point2D p = ring[i], q = ring[(i + 1) % ring.Count];
                var middle = new Point2D((p.X + q.X) / 2.0, (p.Y + q.Y) / 2.0);
                if (!other.IsPointInside(middle))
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
