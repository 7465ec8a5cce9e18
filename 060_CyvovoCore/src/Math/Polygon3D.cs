using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A surface boundary in model space: the outer ring (the points of this list) and the
    /// rings of its holes.
    /// </summary>
    [Serializable]
    public class Polygon3D : LineString3D
    {
        public Polygon3D()
        {
        }

        /// <summary>The rings of the holes, in the order they were appended.</summary>
        private readonly List<LineString3D> m_holeBoundaries = new List<LineString3D>();

        /// <summary>Gets the rings of the holes.</summary>
        public IList<LineString3D> HoleBoundaries
        {
            get { return m_holeBoundaries; }
        }

        /// <summary>Adds the ring of a hole.</summary>
        public void AppendHoleBoundary(LineString3D hole)
        {
            m_holeBoundaries.Add(hole);
        }

        /// <summary>
        /// Splits the surface into triangles that cover the outer ring less its holes, seen
        /// across the plane the ring mostly lies in. The vertices are the ring points (a repeated
        /// closing point left out) followed by the hole points; null when the outer ring has
        /// fewer than three distinct points or encloses no area.
        /// </summary>
        public IndexedTriangleSet3D Triangulate3D()
        {
            List<Point3D> outer = Open(this);
            if (outer.Count < 3)
            {
                return null;
            }
            // Newell's normal tells which plane the ring lies in and which way round it runs.
            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < outer.Count; i++)
            {
                Point3D a = outer[i], b = outer[(i + 1) % outer.Count];
                nx += (a.Y - b.Y) * (a.Z + b.Z);
                ny += (a.Z - b.Z) * (a.X + b.X);
                nz += (a.X - b.X) * (a.Y + b.Y);
            }
            double ax = System.Math.Abs(nx), ay = System.Math.Abs(ny), az = System.Math.Abs(nz);
            if (ax + ay + az <= 0.0)
            {
                return null;
            }
            Func<Point3D, Point2D> project;
            if (az >= ax && az >= ay)
            {
                project = nz > 0 ? (Func<Point3D, Point2D>)(p => new Point2D(p.X, p.Y)) : (p => new Point2D(p.Y, p.X));
            }
            else if (ax >= ay)
            {
                project = nx > 0 ? (Func<Point3D, Point2D>)(p => new Point2D(p.Y, p.Z)) : (p => new Point2D(p.Z, p.Y));
            }
            else
            {
                project = ny > 0 ? (Func<Point3D, Point2D>)(p => new Point2D(p.Z, p.X)) : (p => new Point2D(p.X, p.Z));
            }

            // Seen this way the outer ring runs counter-clockwise; holes are turned clockwise.
            var vertices = new List<Point3D>(outer);
            var flat = new List<Point2D>();
            foreach (Point3D p in outer)
            {
                flat.Add(project(p));
            }
            var ring = new List<int>();
            for (int i = 0; i < outer.Count; i++)
            {
                ring.Add(i);
            }
            var holes = new List<List<int>>();
            foreach (LineString3D hole in m_holeBoundaries)
            {
                List<Point3D> open = Open(hole);
                if (open.Count < 3)
                {
                    continue;
                }
                var indices = new List<int>();
                foreach (Point3D p in open)
                {
                    indices.Add(vertices.Count);
                    vertices.Add(p);
                    flat.Add(project(p));
                }
                if (SignedArea(indices, flat) > 0)
                {
                    indices.Reverse();
                }
                holes.Add(indices);
            }
            // Holes are joined to the ring by a bridge from their right-most point, the right-most
            // hole first, so that the ring stays one simple chain.
            holes.Sort((h1, h2) => MaxX(h2, flat).CompareTo(MaxX(h1, flat)));
            foreach (List<int> hole in holes)
            {
                Bridge(ring, hole, flat);
            }

            var triangles = new List<uint>();
            Clip(ring, flat, triangles);
            return triangles.Count == 0 ? null : new IndexedTriangleSet3D(vertices, triangles);
        }

        /// <summary>The ring without a last point that repeats the first.</summary>
        private static List<Point3D> Open(List<Point3D> ring)
        {
            var result = new List<Point3D>(ring);
            while (result.Count > 1 && result[0].IsEqualTo(result[result.Count - 1]))
            {
                result.RemoveAt(result.Count - 1);
            }
            return result;
        }

        private static double SignedArea(List<int> ring, List<Point2D> flat)
        {
            double twice = 0.0;
            for (int i = 0; i < ring.Count; i++)
            {
                Point2D a = flat[ring[i]], b = flat[ring[(i + 1) % ring.Count]];
                twice += a.X * b.Y - b.X * a.Y;
            }
            return twice / 2.0;
        }

        private static double MaxX(List<int> ring, List<Point2D> flat)
        {
            double max = double.MinValue;
            foreach (int i in ring)
            {
                max = System.Math.Max(max, flat[i].X);
            }
            return max;
        }

        /// <summary>
        /// Splices <paramref name="hole"/> into <paramref name="ring"/> through the ring point
        /// nearest to the hole's right-most point that can be reached without crossing an edge.
        /// </summary>
        private static void Bridge(List<int> ring, List<int> hole, List<Point2D> flat)
        {
            int start = 0;
            for (int i = 1; i < hole.Count; i++)
            {
                if (flat[hole[i]].X > flat[hole[start]].X)
                {
                    start = i;
                }
            }
            Point2D from = flat[hole[start]];
            int best = -1;
            double bestDistance = double.MaxValue;
            for (int i = 0; i < ring.Count; i++)
            {
                double distance = from.Distance(flat[ring[i]]);
                if (distance < bestDistance && IsVisible(from, flat[ring[i]], ring, hole, flat))
                {
                    best = i;
                    bestDistance = distance;
                }
            }
            if (best < 0)
            {
                return;
            }
            var splice = new List<int>();
            for (int i = 0; i <= hole.Count; i++)
            {
                splice.Add(hole[(start + i) % hole.Count]);
            }
            splice.Add(ring[best]);
            ring.InsertRange(best + 1, splice);
        }

        private static bool IsVisible(Point2D from, Point2D to, List<int> ring, List<int> hole, List<Point2D> flat)
        {
            var bridge = new Line2D(from, to);
            foreach (List<int> chain in new[] { ring, hole })
            {
                for (int i = 0; i < chain.Count; i++)
                {
                    Point2D a = flat[chain[i]], b = flat[chain[(i + 1) % chain.Count]];
                    if (a.IsEqualTo(from) || a.IsEqualTo(to) || b.IsEqualTo(from) || b.IsEqualTo(to))
                    {
                        continue;
                    }
                    if (bridge.Intersect(new Line2D(a, b), out Point2D _, out double _, out double _))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Ear clipping of a counter-clockwise ring: cuts off, one by one, a convex corner whose
        /// triangle holds no other ring point.
        /// </summary>
        private static void Clip(List<int> ring, List<Point2D> flat, List<uint> triangles)
        {
            var chain = new List<int>(ring);
            int guard = chain.Count * chain.Count;
            int i = 0;
            while (chain.Count > 3 && guard-- > 0)
            {
                int n = chain.Count;
                int prev = chain[(i + n - 1) % n], cur = chain[i % n], next = chain[(i + 1) % n];
                if (IsEar(prev, cur, next, chain, flat))
                {
                    triangles.Add((uint)prev);
                    triangles.Add((uint)cur);
                    triangles.Add((uint)next);
                    chain.RemoveAt(i % n);
                    i = System.Math.Max(0, i - 1);
                }
                else
                {
                    i = (i + 1) % n;
                }
            }
            if (chain.Count == 3 && Cross(flat[chain[0]], flat[chain[1]], flat[chain[2]]) > 0)
            {
                triangles.Add((uint)chain[0]);
                triangles.Add((uint)chain[1]);
                triangles.Add((uint)chain[2]);
            }
        }

        private static double Cross(Point2D a, Point2D b, Point2D c)
        {
            return (b - a).CrossProduct(c - a);
        }

        private static bool IsEar(int prev, int cur, int next, List<int> chain, List<Point2D> flat)
        {
            Point2D a = flat[prev], b = flat[cur], c = flat[next];
            if (Cross(a, b, c) <= 0)
            {
                return false;
            }
            foreach (int k in chain)
            {
                if (k == prev || k == cur || k == next)
                {
                    continue;
                }
                Point2D p = flat[k];
                if (p.IsEqualTo(a) || p.IsEqualTo(b) || p.IsEqualTo(c))
                {
                    continue;
                }
                if (Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
