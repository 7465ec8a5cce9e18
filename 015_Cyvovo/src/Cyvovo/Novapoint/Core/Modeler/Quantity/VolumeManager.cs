using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    /// <summary>
    /// The volume engine of the volume surface tool (one shared instance). It keeps the outer boundaries it
    /// verified and makes, from a comparison and a base surface, the volume surface: the height of the
    /// comparison surface above the base surface (negative below it) over the part where both lie, inside
    /// a kept outer boundary when there is one. A surface is the 3D polygon of a feature's surface
    /// attribute, triangulated; the volume surface is made of the comparison surface's triangles whose
    /// corners all lie over the base surface, each corner lifted to the difference of the two heights.
    /// </summary>
    public class VolumeManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static VolumeManager _volumeManager;

        readonly List<List<Point2D>> _validOuterBoundaries = new List<List<Point2D>>();
        string _filePath;
        bool _isToDumpDXFFile;

        /// <summary>
        /// Creates the shared manager on first use.
        /// </summary>
        public static VolumeManager GetInstance()
        {
            if (_volumeManager == null)
                _volumeManager = new VolumeManager();

            return _volumeManager;
        }

        /// <summary>
        /// Forgets the kept boundaries and the dump file.
        /// </summary>
        public void Clear()
        {
            _validOuterBoundaries.Clear();
            _filePath = null;
            _isToDumpDXFFile = false;
        }

        /// <summary>
        /// Giving a path also switches dumping on: the next volume surface is written there as DXF 3D faces.
        /// </summary>
        public void SetToDumpDXFFile(string filePath)
        {
            this._filePath = filePath;
            this._isToDumpDXFFile = true;
        }

        /// <summary>
        /// Replaces the kept outer boundaries by the valid rings of the features (a surface's outer ring or
        /// a closed line) and tells the status of each feature.
        /// </summary>
        public void VerifyAndKeepOuterBoundaries(ref Dictionary<QuadriFeatureItem, BoundariesStatus> boundaryAndStatus, QuadriFeatureSet featuresToGetBoundary)
        {
            _validOuterBoundaries.Clear();
            for (int i = 0; i < featuresToGetBoundary.Count; i++)
            {
                QuadriFeatureItem feature = featuresToGetBoundary.GetItem(i);
                List<Point2D> ring;
                BoundariesStatus status = VerifyBoundary(feature, out ring);
                boundaryAndStatus[feature] = status;
                if (status == BoundariesStatus.ValidBoundaries || status == BoundariesStatus.ValidNotClockwise)
                    _validOuterBoundaries.Add(ring);
            }
        }

        /// <summary>
        /// Makes the volume surface of the two surfaces in a new model (of the current model's type
        /// registry and coordinate system) saved as newModelFile: one feature of the comparison surface's
        /// type per triangle. The result query is set to those features of the new model.
        /// </summary>
        public void CreateVolumeSurface(QuadriFeatureItem comparisonSurface, QuadriFeatureItem baseSurface, ref QuadriFeatureQuery resultQuery, QuadriModel model, string newModelFile)
        {
            List<Point3D[]> comparison = Triangles(comparisonSurface);
            List<Point3D[]> basis = Triangles(baseSurface);
            var result = new List<Point3D[]>();
            foreach (Point3D[] triangle in comparison)
            {
                var lifted = new Point3D[3];
                int corners = 0;
                double baseHeight;
                while (corners < 3 && InsideBoundaries(triangle[corners]) && HeightAt(basis, triangle[corners].X, triangle[corners].Y, out baseHeight))
                {
                    lifted[corners] = new Point3D(triangle[corners].X, triangle[corners].Y, triangle[corners].Z - baseHeight);
                    corners++;
                }
                if (corners == 3)
                    result.Add(lifted);
            }
            m_Log.DebugFormat("Volume surface of {0} triangles from {1} and {2}", result.Count, comparisonSurface.FeatureId, baseSurface.FeatureId);

            if (_isToDumpDXFFile)
                DumpDXFFile(_filePath, result);

            var args = new QuadriProjectCreateArgs();
            args.TypeRegistryId = model.Project.GetTypeRegistryId();
            args.CRS = new CrsData();
            args.CRS.ProjectedCrsId = model.Project.CRS.ProjectedCrsId;
            args.CRS.VerticalCrsId = model.Project.CRS.VerticalCrsId;
            using (QuadriModel newModel = QuadriModel.CreateNew(newModelFile, args, QuadriModelCategory.Local))
            {
                QuadriFeatureSet features = newModel.Project.GetEmptyFeatureSet();
                var created = new List<QuadriFeatureItem>();
                QuadriSpatialAttributeType surfaceType = null;
                foreach (Point3D[] triangle in result)
                {
                    QuadriFeatureItem feature = features.CreateNewFeature(comparisonSurface.FeatureTypeId);
                    for (int k = 0; k < feature.FeatureType.SpatialAttributeTypes.Count && surfaceType == null; k++)
                    {
                        if (feature.FeatureType.SpatialAttributeTypes[k].SpatialType == QuadriSpatialType.SURFACE3D_T)
                            surfaceType = feature.FeatureType.SpatialAttributeTypes[k];
                    }
                    new ApplyPolygonGeometryCommand(feature, surfaceType, new Polygon3D { triangle[0], triangle[1], triangle[2], triangle[0] }).Execute();
                    created.Add(feature);
                }
                resultQuery = QuadriFeatureQuery.CreateInstanceQuery(created);
                resultQuery.ModelId = newModel.ModelId;
                newModel.Save(false);
            }
        }

        /// <summary>
        /// The status of a boundary feature and its ring (in the plane, not closed again).
        /// </summary>
        static BoundariesStatus VerifyBoundary(QuadriFeatureItem feature, out List<Point2D> ring)
        {
            ring = null;
            List<Point3D> points = null;
            bool closed = true;
            QuadriSpatialAttributeSet attributes = feature.SpatialAttributes;
            for (int i = 0; i < attributes.Count && points == null; i++)
            {
                var surface = attributes.GetAttributeAt(i) as QuadriSurface3DAttribute;
                var curve = attributes.GetAttributeAt(i) as QuadriCurve3DAttribute;
                if (surface != null && surface.Surfaces.Count > 0)
                {
                    points = surface.Surfaces.GetSurfaceAt(0).GetPolygonAsLineString3D();
                }
                else if (curve != null && curve.Curves.Count > 0)
                {
                    if (curve.Curves.Count > 1)
                        return BoundariesStatus.SplitSurface;
                    points = curve.Curves.GetCurveAt(0).GetLineString3D();
                    closed = points != null && points.Count > 0 && points[0].X == points[points.Count - 1].X && points[0].Y == points[points.Count - 1].Y;
                }
            }
            if (points == null)
                return BoundariesStatus.BoundaryDefinitionProblem;
            if (!closed)
                return BoundariesStatus.Unclosed;

            ring = points.Select(p => new Point2D(p.X, p.Y)).ToList();
            if (ring.Count > 1 && ring[0].X == ring[ring.Count - 1].X && ring[0].Y == ring[ring.Count - 1].Y)
                ring.RemoveAt(ring.Count - 1);
            if (ring.Count < 3)
                return BoundariesStatus.BoundaryDefinitionProblem;

            int n = ring.Count;
            for (int i = 0; i < n; i++)
                for (int j = i + 2; j < n; j++)
                    if ((j + 1) % n != i && Cross(ring[i], ring[(i + 1) % n], ring[j], ring[(j + 1) % n]))
                        return BoundariesStatus.SelfIntersected;

            double twiceArea = 0.0;
            for (int i = 0; i < n; i++)
                twiceArea += ring[i].X * ring[(i + 1) % n].Y - ring[(i + 1) % n].X * ring[i].Y;
            return twiceArea < 0.0 ? BoundariesStatus.ValidBoundaries : BoundariesStatus.ValidNotClockwise;
        }

        /// <summary>Whether the segments a-b and c-d cross (touching at one point counts).</summary>
        static bool Cross(Point2D a, Point2D b, Point2D c, Point2D d)
        {
            double d1 = Side(c, d, a), d2 = Side(c, d, b), d3 = Side(a, b, c), d4 = Side(a, b, d);
            return ((d1 > 0) != (d2 > 0) || d1 == 0 || d2 == 0) && ((d3 > 0) != (d4 > 0) || d3 == 0 || d4 == 0)
                && Math.Min(a.X, b.X) <= Math.Max(c.X, d.X) && Math.Min(c.X, d.X) <= Math.Max(a.X, b.X)
                && Math.Min(a.Y, b.Y) <= Math.Max(c.Y, d.Y) && Math.Min(c.Y, d.Y) <= Math.Max(a.Y, b.Y);
        }

        static double Side(Point2D a, Point2D b, Point2D p)
        {
            return (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
        }

        /// <summary>Inside one of the kept outer boundaries, or anywhere when none is kept.</summary>
        bool InsideBoundaries(Point3D point)
        {
            if (_validOuterBoundaries.Count == 0)
                return true;
            foreach (List<Point2D> ring in _validOuterBoundaries)
            {
                bool inside = false;
                for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                {
                    if ((ring[i].Y > point.Y) != (ring[j].Y > point.Y) &&
                        point.X < (ring[j].X - ring[i].X) * (point.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
                        inside = !inside;
                }
                if (inside)
                    return true;
            }
            return false;
        }

        /// <summary>The triangles of the feature's surface (its outer ring less its holes).</summary>
        internal static List<Point3D[]> Triangles(QuadriFeatureItem feature)
        {
            var triangles = new List<Point3D[]>();
            QuadriSpatialAttributeSet attributes = feature.SpatialAttributes;
            for (int i = 0; i < attributes.Count; i++)
            {
                var surface = attributes.GetAttributeAt(i) as QuadriSurface3DAttribute;
                if (surface == null || surface.Surfaces.Count == 0)
                    continue;
                double[][][] rings = surface.Surfaces.GetSurfaceAt(0).NativeRings;
                var polygon = new Polygon3D();
                polygon.AddRange(rings[0].Select(p => new Point3D(p[0], p[1], p[2])));
                foreach (double[][] hole in rings.Skip(1))
                    polygon.AppendHoleBoundary(new LineString3D(hole.Select(p => new Point3D(p[0], p[1], p[2]))));
                IndexedTriangleSet3D tin = polygon.Triangulate3D();
                if (tin == null)
                    continue;
                List<Point3D> vertices = tin.GetVertices();
                List<uint> indices = tin.GetIndices();
                for (int k = 0; k + 2 < indices.Count; k += 3)
                    triangles.Add(new[] { vertices[(int)indices[k]], vertices[(int)indices[k + 1]], vertices[(int)indices[k + 2]] });
            }
            return triangles;
        }

        /// <summary>The height of the surface at (x, y), interpolated in the triangle it falls in.</summary>
        internal static bool HeightAt(List<Point3D[]> triangles, double x, double y, out double height)
        {
            const double tolerance = 1e-9;
            foreach (Point3D[] t in triangles)
            {
                double det = (t[1].Y - t[2].Y) * (t[0].X - t[2].X) + (t[2].X - t[1].X) * (t[0].Y - t[2].Y);
                if (det == 0.0)
                    continue;
                double l1 = ((t[1].Y - t[2].Y) * (x - t[2].X) + (t[2].X - t[1].X) * (y - t[2].Y)) / det;
                double l2 = ((t[2].Y - t[0].Y) * (x - t[2].X) + (t[0].X - t[2].X) * (y - t[2].Y)) / det;
                double l3 = 1.0 - l1 - l2;
                if (l1 >= -tolerance && l2 >= -tolerance && l3 >= -tolerance)
                {
                    height = l1 * t[0].Z + l2 * t[1].Z + l3 * t[2].Z;
                    return true;
                }
            }
            height = 0.0;
            return false;
        }

        /// <summary>The volume surface as DXF 3D faces (layer 0).</summary>
        static void DumpDXFFile(string filePath, List<Point3D[]> triangles)
        {
            using (var writer = new StreamWriter(filePath))
            {
                writer.WriteLine("0\nSECTION\n2\nENTITIES");
                foreach (Point3D[] t in triangles)
                {
                    writer.WriteLine("0\n3DFACE\n8\n0");
                    for (int corner = 0; corner < 4; corner++)
                    {
                        Point3D p = t[Math.Min(corner, 2)];
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "1{0}\n{1}\n2{0}\n{2}\n3{0}\n{3}", corner, p.X, p.Y, p.Z));
                    }
                }
                writer.WriteLine("0\nENDSEC\n0\nEOF");
            }
        }
    }
}
