using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    /// <summary>
    /// The volume library's functions on the model engine's feature sets, written in place of the native
    /// library. Two sets of surfaces (TIN or 3D surface attributes) are laid over each other: every
    /// triangle of the first is cut by every triangle of the second it overlaps, and on each piece both
    /// surfaces are planes, so the height difference (first less second) is exact and linear there. From
    /// the pieces come the regions where the first lies above the second, the lines where they meet and
    /// the volumes between them.
    /// </summary>
    public static unsafe class LibExport
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Spatial types (bit positions) of the engine: 2D/3D curve, 2D/3D surface, TIN.</summary>
        const int Curve2D = 2, Curve3D = 3, Surface2D = 4, Surface3D = 5, Tin = 18;

        /// <summary>Points closer than this (in the plane) count as one.</summary>
        const double Tolerance = 1e-6;

        /// <summary>The engine's feature set behind a wrapper's pointer.</summary>
        public static nvdb.FeatureSet* PointerToFeatureSet(IntPtr featureSetPtr)
        {
            return (nvdb.FeatureSet*)featureSetPtr.ToPointer();
        }

        /// <summary>
        /// Adds to the project of <paramref name="surfaces1"/> one feature of <paramref name="featureTypeId"/>
        /// (its first surface attribute) per region where the first surfaces lie above the second ones:
        /// the outer ring at the first surface's heights, with the holes inside it.
        /// </summary>
        public static void CreateRegionFromSurfaces(nvdb.FeatureSet* surfaces1, nvdb.FeatureSet* surfaces2, int featureTypeId)
        {
            nvdb.FeatureSetData first = nvdb.NativeStore.Get<nvdb.FeatureSetData>(surfaces1);
            List<Piece> pieces = Overlay(Triangles(first), Triangles(nvdb.NativeStore.Get<nvdb.FeatureSetData>(surfaces2)));
            int attributeTypeId = SpatialAttributeType(first.Project, featureTypeId, Surface3D, Surface2D);
            List<List<List<Point3D>>> regions = Regions(pieces);
            foreach (List<List<Point3D>> rings in regions)
                first.Project.CreateFeature(featureTypeId).Attributes[attributeTypeId] = rings.Select(r => Raw(r, true)).ToArray();
            m_Log.DebugFormat("{0} regions of feature type {1} from {2} pieces", regions.Count, featureTypeId, pieces.Count);
        }

        /// <summary>
        /// The regions (outer ring, then the holes inside it) the parts of the pieces where the first
        /// surface lies above the second make together: the edges two parts share drop out.
        /// </summary>
        internal static List<List<List<Point3D>>> Regions(IEnumerable<Piece> pieces)
        {
            var edges = new Dictionary<string, Point3D[]>();
            foreach (Piece piece in pieces)
            {
                List<Point3D> above = piece.Above();
                for (int i = 0; i < above.Count; i++)
                {
                    Point3D from = above[i], to = above[(i + 1) % above.Count];
                    string key = Key(from) + ">" + Key(to), back = Key(to) + ">" + Key(from);
                    if (Key(from) == Key(to))
                        continue;
                    if (edges.ContainsKey(back))
                        edges.Remove(back);
                    else
                        edges[key] = new[] { from, to };
                }
            }

            var outers = new List<List<Point3D>>();
            var holes = new List<List<Point3D>>();
            foreach (List<Point3D> ring in Chain(edges.Values.ToList(), true))
                (Area(ring) > 0 ? outers : holes).Add(ring);
            var regions = new List<List<List<Point3D>>>();
            foreach (List<Point3D> outer in outers)
            {
                var rings = new List<List<Point3D>> { outer };
                rings.AddRange(holes.Where(h => Inside(outer, h[0])));
                regions.Add(rings);
            }
            return regions;
        }

        /// <summary>Whether the point lies in the region (inside its outer ring, outside its holes).</summary>
        internal static bool Inside(List<List<Point3D>> region, Point3D point)
        {
            return Inside(region[0], point) && !region.Skip(1).Any(hole => Inside(hole, point));
        }

        /// <summary>
        /// Adds to the project of <paramref name="surfaces"/> one feature of <paramref name="featureTypeId"/>
        /// (its first curve attribute) per line where the surfaces meet those of <paramref name="regions"/>.
        /// </summary>
        public static void CreateIntersectionLineStringFromSurfaces(nvdb.FeatureSet* surfaces, nvdb.FeatureSet* regions, int featureTypeId)
        {
            nvdb.FeatureSetData first = nvdb.NativeStore.Get<nvdb.FeatureSetData>(surfaces);
            List<Piece> pieces = Overlay(Triangles(first), Triangles(nvdb.NativeStore.Get<nvdb.FeatureSetData>(regions)));
            var segments = new List<Point3D[]>();
            foreach (Piece piece in pieces)
                segments.AddRange(piece.ZeroSegments());
            int attributeTypeId = SpatialAttributeType(first.Project, featureTypeId, Curve3D, Curve2D);
            List<List<Point3D>> lines = Chain(segments, false);
            foreach (List<Point3D> line in lines)
                first.Project.CreateFeature(featureTypeId).Attributes[attributeTypeId] = new[] { Raw(line, false) };
            m_Log.DebugFormat("{0} intersection lines of feature type {1}", lines.Count, featureTypeId);
        }

        /// <summary>
        /// The volume between two surfaces (the pieces of their overlay): <paramref name="above"/> where
        /// the first lies above the second, <paramref name="below"/> where it lies below, of the pieces
        /// whose centre the filter takes; the area they cover. With a grid size above 0 the heights are
        /// read at the centre of each grid cell over the first surface instead.
        /// </summary>
        internal static double Volumes(List<Piece> pieces, List<Point3D[]> first, List<Point3D[]> second, double gridSize, Func<Point3D, bool> filter, out double above, out double below)
        {
            above = below = 0.0;
            double area = 0.0;
            if (gridSize > 0.0)
            {
                if (first.Count == 0)
                    return 0.0;
                double minX = first.Min(t => t.Min(p => p.X)), minY = first.Min(t => t.Min(p => p.Y));
                double maxX = first.Max(t => t.Max(p => p.X)), maxY = first.Max(t => t.Max(p => p.Y));
                for (double x = minX + gridSize / 2; x < maxX; x += gridSize)
                {
                    for (double y = minY + gridSize / 2; y < maxY; y += gridSize)
                    {
                        double z1, z2;
                        if (!filter(new Point3D(x, y, 0.0)) || !VolumeManager.HeightAt(first, x, y, out z1) || !VolumeManager.HeightAt(second, x, y, out z2))
                            continue;
                        double d = (z1 - z2) * gridSize * gridSize;
                        if (d > 0) above += d; else below -= d;
                        area += gridSize * gridSize;
                    }
                }
                return area;
            }
            foreach (Piece piece in pieces.Where(p => filter(p.Centre)))
            {
                double a, b;
                area += piece.Volumes(out a, out b);
                above += a;
                below += b;
            }
            return area;
        }

        /// <summary>The triangles of the TIN and 3D surface attributes of the set's features.</summary>
        internal static List<Point3D[]> Triangles(nvdb.FeatureSetData features)
        {
            var triangles = new List<Point3D[]>();
            foreach (nvdb.FeatureData feature in features)
            {
                SortedDictionary<int, nvdb.AttributeTypeData> types = features.Project.TypeRegistry.FeatureTypes[feature.FeatureTypeId].AttributeTypes;
                foreach (KeyValuePair<int, object> attribute in feature.Attributes)
                {
                    nvdb.AttributeTypeData type;
                    var geometry = attribute.Value as double[][][];
                    if (geometry == null || !types.TryGetValue(attribute.Key, out type))
                        continue;
                    if (type.SpatialType == Tin)
                        triangles.AddRange(geometry.Where(t => t.Length >= 3).Select(t => new[] { Point(t[0]), Point(t[1]), Point(t[2]) }));
                    else if (type.SpatialType == Surface3D && geometry.Length > 0)
                        triangles.AddRange(Triangulate(geometry));
                }
            }
            return triangles;
        }

        /// <summary>The triangles of a polygon given by its rings (the first the outer one).</summary>
        internal static List<Point3D[]> Triangulate(double[][][] rings)
        {
            var polygon = new Polygon3D();
            polygon.AddRange(rings[0].Select(Point));
            foreach (double[][] hole in rings.Skip(1))
                polygon.AppendHoleBoundary(new LineString3D(hole.Select(Point)));
            var triangles = new List<Point3D[]>();
            IndexedTriangleSet3D tin = polygon.Triangulate3D();
            if (tin == null)
                return triangles;
            List<Point3D> vertices = tin.GetVertices();
            List<uint> indices = tin.GetIndices();
            for (int k = 0; k + 2 < indices.Count; k += 3)
                triangles.Add(new[] { vertices[(int)indices[k]], vertices[(int)indices[k + 1]], vertices[(int)indices[k + 2]] });
            return triangles;
        }

        /// <summary>The pieces of the overlay: every first triangle cut by every second one it overlaps.</summary>
        internal static List<Piece> Overlay(List<Point3D[]> first, List<Point3D[]> second)
        {
            var pieces = new List<Piece>();
            foreach (Point3D[] a in first)
            {
                Plane planeA = new Plane(a);
                if (planeA.Degenerate)
                    continue;
                foreach (Point3D[] b in second)
                {
                    if (Math.Max(a[0].X, Math.Max(a[1].X, a[2].X)) < Math.Min(b[0].X, Math.Min(b[1].X, b[2].X)) ||
                        Math.Min(a[0].X, Math.Min(a[1].X, a[2].X)) > Math.Max(b[0].X, Math.Max(b[1].X, b[2].X)) ||
                        Math.Max(a[0].Y, Math.Max(a[1].Y, a[2].Y)) < Math.Min(b[0].Y, Math.Min(b[1].Y, b[2].Y)) ||
                        Math.Min(a[0].Y, Math.Min(a[1].Y, a[2].Y)) > Math.Max(b[0].Y, Math.Max(b[1].Y, b[2].Y)))
                        continue;
                    Plane planeB = new Plane(b);
                    if (planeB.Degenerate)
                        continue;
                    List<Point3D> clipped = Clip(CounterClockwise(a), CounterClockwise(b));
                    if (clipped.Count >= 3 && Area(clipped) > Tolerance * Tolerance)
                        pieces.Add(new Piece(clipped.Select(p => new Point3D(p.X, p.Y, planeA.Z(p.X, p.Y))).ToList(), clipped.Select(p => planeA.Z(p.X, p.Y) - planeB.Z(p.X, p.Y)).ToList()));
                }
            }
            return pieces;
        }

        /// <summary>The subject polygon clipped by a convex counter-clockwise one (Sutherland-Hodgman).</summary>
        static List<Point3D> Clip(List<Point3D> subject, List<Point3D> clip)
        {
            List<Point3D> output = subject;
            for (int i = 0; i < clip.Count && output.Count > 0; i++)
            {
                Point3D c1 = clip[i], c2 = clip[(i + 1) % clip.Count];
                List<Point3D> input = output;
                output = new List<Point3D>();
                for (int j = 0; j < input.Count; j++)
                {
                    Point3D p = input[j], q = input[(j + 1) % input.Count];
                    double sp = Side(c1, c2, p), sq = Side(c1, c2, q);
                    if (sp >= 0)
                        output.Add(p);
                    if ((sp >= 0) != (sq >= 0))
                    {
                        double t = sp / (sp - sq);
                        output.Add(new Point3D(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y), 0.0));
                    }
                }
            }
            return output;
        }

        static List<Point3D> CounterClockwise(Point3D[] triangle)
        {
            var points = triangle.ToList();
            if (Area(points) < 0)
                points.Reverse();
            return points;
        }

        static double Side(Point3D a, Point3D b, Point3D p)
        {
            return (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
        }

        /// <summary>The signed area in the plane (counter-clockwise positive).</summary>
        static double Area(List<Point3D> ring)
        {
            double twice = 0.0;
            for (int i = 0; i < ring.Count; i++)
                twice += ring[i].X * ring[(i + 1) % ring.Count].Y - ring[(i + 1) % ring.Count].X * ring[i].Y;
            return twice / 2.0;
        }

        static bool Inside(List<Point3D> ring, Point3D point)
        {
            bool inside = false;
            for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
            {
                if ((ring[i].Y > point.Y) != (ring[j].Y > point.Y) &&
                    point.X < (ring[j].X - ring[i].X) * (point.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
                    inside = !inside;
            }
            return inside;
        }

        static string Key(Point3D p)
        {
            return Math.Round(p.X / Tolerance).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(p.Y / Tolerance).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Joins segments end to start into lines; closed ones become rings (without the repeated
        /// point). Directed segments join only in their direction.
        /// </summary>
        static List<List<Point3D>> Chain(List<Point3D[]> segments, bool directed)
        {
            var byStart = new Dictionary<string, List<int>>();
            Action<string, int> add = (key, index) =>
            {
                List<int> list;
                if (!byStart.TryGetValue(key, out list))
                    byStart[key] = list = new List<int>();
                list.Add(index);
            };
            for (int i = 0; i < segments.Count; i++)
            {
                add(Key(segments[i][0]), i);
                if (!directed)
                    add(Key(segments[i][1]), i);
            }
            var used = new bool[segments.Count];
            var lines = new List<List<Point3D>>();
            Func<Point3D, Point3D?> next = end =>
            {
                List<int> candidates;
                if (!byStart.TryGetValue(Key(end), out candidates))
                    return null;
                foreach (int k in candidates)
                {
                    if (used[k])
                        continue;
                    used[k] = true;
                    return Key(segments[k][0]) == Key(end) ? segments[k][1] : segments[k][0];
                }
                return null;
            };
            for (int i = 0; i < segments.Count; i++)
            {
                if (used[i])
                    continue;
                used[i] = true;
                var line = new List<Point3D> { segments[i][0], segments[i][1] };
                for (Point3D? p = next(line[line.Count - 1]); p.HasValue; p = next(line[line.Count - 1]))
                    line.Add(p.Value);
                if (!directed)
                {
                    for (Point3D? p = next(line[0]); p.HasValue; p = next(line[0]))
                        line.Insert(0, p.Value);
                }
                if (line.Count > 2 && Key(line[0]) == Key(line[line.Count - 1]))
                    line.RemoveAt(line.Count - 1);
                else if (directed)
                    continue;
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>The first spatial attribute type of the feature type of one of the spatial types.</summary>
        static int SpatialAttributeType(nvdb.ProjectData project, int featureTypeId, params int[] spatialTypes)
        {
            nvdb.FeatureTypeData featureType;
            if (!project.TypeRegistry.FeatureTypes.TryGetValue(featureTypeId, out featureType))
                throw new ArgumentException(string.Format("Unknown feature type {0}", featureTypeId), "featureTypeId");
            foreach (int spatialType in spatialTypes)
            {
                foreach (nvdb.AttributeTypeData type in featureType.AttributeTypes.Values)
                {
                    if (type.SpatialType == spatialType)
                        return type.Id;
                }
            }
            throw new ArgumentException(string.Format("Feature type {0} has no attribute for this geometry", featureTypeId), "featureTypeId");
        }

        static Point3D Point(double[] p)
        {
            return new Point3D(p[0], p[1], p.Length > 2 ? p[2] : 0.0);
        }

        static double[][] Raw(List<Point3D> points, bool closed)
        {
            IEnumerable<Point3D> all = closed ? points.Concat(new[] { points[0] }) : points;
            return all.Select(p => new[] { p.X, p.Y, p.Z }).ToArray();
        }

        /// <summary>The plane through a triangle: z = a x + b y + c.</summary>
        struct Plane
        {
            readonly double m_A, m_B, m_C;
            public readonly bool Degenerate;

            public Plane(Point3D[] t)
            {
                double det = (t[1].X - t[0].X) * (t[2].Y - t[0].Y) - (t[2].X - t[0].X) * (t[1].Y - t[0].Y);
                Degenerate = Math.Abs(det) < Tolerance * Tolerance;
                if (Degenerate)
                {
                    m_A = m_B = m_C = 0.0;
                    return;
                }
                double dz1 = t[1].Z - t[0].Z, dz2 = t[2].Z - t[0].Z;
                m_A = (dz1 * (t[2].Y - t[0].Y) - dz2 * (t[1].Y - t[0].Y)) / det;
                m_B = ((t[1].X - t[0].X) * dz2 - (t[2].X - t[0].X) * dz1) / det;
                m_C = t[0].Z - m_A * t[0].X - m_B * t[0].Y;
            }

            public double Z(double x, double y)
            {
                return m_A * x + m_B * y + m_C;
            }
        }

        /// <summary>
        /// A convex piece of the overlay (counter-clockwise): its corners at the first surface's heights
        /// and the height difference (first less second) at each corner.
        /// </summary>
        internal class Piece
        {
            readonly List<Point3D> m_Corners;
            readonly List<double> m_Differences;

            public Piece(List<Point3D> corners, List<double> differences)
            {
                m_Corners = corners;
                m_Differences = differences;
            }

            /// <summary>The mean of the corners (inside, as the piece is convex).</summary>
            public Point3D Centre
            {
                get { return new Point3D(m_Corners.Average(p => p.X), m_Corners.Average(p => p.Y), m_Corners.Average(p => p.Z)); }
            }

            /// <summary>
            /// The part of the piece on the side of the line through <paramref name="origin"/> that
            /// <paramref name="direction"/> points to (null when none is).
            /// </summary>
            public Piece Clip(Point3D origin, Point3D direction)
            {
                var corners = new List<Point3D>();
                var differences = new List<double>();
                for (int i = 0; i < m_Corners.Count; i++)
                {
                    int j = (i + 1) % m_Corners.Count;
                    double si = (m_Corners[i].X - origin.X) * direction.X + (m_Corners[i].Y - origin.Y) * direction.Y;
                    double sj = (m_Corners[j].X - origin.X) * direction.X + (m_Corners[j].Y - origin.Y) * direction.Y;
                    if (si >= 0)
                    {
                        corners.Add(m_Corners[i]);
                        differences.Add(m_Differences[i]);
                    }
                    if ((si >= 0) != (sj >= 0))
                    {
                        double t = si / (si - sj);
                        Point3D p = m_Corners[i], q = m_Corners[j];
                        corners.Add(new Point3D(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y), p.Z + t * (q.Z - p.Z)));
                        differences.Add(m_Differences[i] + t * (m_Differences[j] - m_Differences[i]));
                    }
                }
                return corners.Count >= 3 && Math.Abs(Area(corners)) > Tolerance * Tolerance ? new Piece(corners, differences) : null;
            }

            /// <summary>The part where the first surface lies above the second (empty when none).</summary>
            public List<Point3D> Above()
            {
                var part = new List<Point3D>();
                for (int i = 0; i < m_Corners.Count; i++)
                {
                    int j = (i + 1) % m_Corners.Count;
                    if (m_Differences[i] > 0)
                        part.Add(m_Corners[i]);
                    if ((m_Differences[i] > 0) != (m_Differences[j] > 0) && m_Differences[i] != m_Differences[j])
                        part.Add(Crossing(i, j));
                }
                return part.Count >= 3 ? part : new List<Point3D>();
            }

            /// <summary>The segment where the two surfaces meet in the piece, if they do (d is linear on it).</summary>
            public IEnumerable<Point3D[]> ZeroSegments()
            {
                var crossings = new List<Point3D>();
                for (int i = 0; i < m_Corners.Count; i++)
                {
                    int j = (i + 1) % m_Corners.Count;
                    if ((m_Differences[i] > 0) != (m_Differences[j] > 0) && m_Differences[i] != m_Differences[j])
                        crossings.Add(Crossing(i, j));
                }
                if (crossings.Count == 2 && Key(crossings[0]) != Key(crossings[1]))
                    yield return new[] { crossings[0], crossings[1] };
            }

            /// <summary>The piece's area and its volumes above (d &gt; 0) and below (d &lt; 0).</summary>
            public double Volumes(out double above, out double below)
            {
                above = below = 0.0;
                double area = 0.0;
                for (int k = 1; k + 1 < m_Corners.Count; k++)
                {
                    var corners = new[] { m_Corners[0], m_Corners[k], m_Corners[k + 1] };
                    var d = new[] { m_Differences[0], m_Differences[k], m_Differences[k + 1] };
                    double a = Math.Abs(Area(corners.ToList()));
                    area += a;
                    above += PositiveVolume(corners, d);
                    below += PositiveVolume(corners, d.Select(v => -v).ToArray());
                }
                return area;
            }

            /// <summary>The volume of the part of a triangle's prism where d &gt; 0 (d linear on it).</summary>
            static double PositiveVolume(Point3D[] corners, double[] d)
            {
                var points = new List<Point3D>();
                var values = new List<double>();
                for (int i = 0; i < 3; i++)
                {
                    int j = (i + 1) % 3;
                    if (d[i] > 0)
                    {
                        points.Add(corners[i]);
                        values.Add(d[i]);
                    }
                    if ((d[i] > 0) != (d[j] > 0) && d[i] != d[j])
                    {
                        double t = d[i] / (d[i] - d[j]);
                        points.Add(new Point3D(corners[i].X + t * (corners[j].X - corners[i].X), corners[i].Y + t * (corners[j].Y - corners[i].Y), 0.0));
                        values.Add(0.0);
                    }
                }
                double volume = 0.0;
                for (int k = 1; k + 1 < points.Count; k++)
                    volume += Math.Abs(Area(new List<Point3D> { points[0], points[k], points[k + 1] })) * (values[0] + values[k] + values[k + 1]) / 3.0;
                return volume;
            }

            /// <summary>Where d is 0 on the edge i-j, worked out from the ordered ends so both sides of an edge agree.</summary>
            Point3D Crossing(int i, int j)
            {
                if (string.CompareOrdinal(Key(m_Corners[i]), Key(m_Corners[j])) > 0)
                {
                    int k = i;
                    i = j;
                    j = k;
                }
                double t = m_Differences[i] / (m_Differences[i] - m_Differences[j]);
                Point3D p = m_Corners[i], q = m_Corners[j];
                return new Point3D(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y), p.Z + t * (q.Z - p.Z));
            }
        }
    }
}
