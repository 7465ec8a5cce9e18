using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.LinearReferencing;
using NetTopologySuite.Operation.Buffer;
using NetTopologySuite.Operation.Overlay;
using NetTopologySuite.Operation.OverlayNG;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Clips features to an area: the points, curves and surfaces of their spatial attributes are cut to the parts
    /// inside a polygon (heights of new vertices interpolated), through NetTopologySuite's overlay.
    /// </summary>
    public static class SpatialClipperWrapper
    {
        /// <summary>
        /// What the clip did to an input feature: nothing of it is inside (NoClip), all of it is inside (Unchanged),
        /// or it was cut and its inside parts made into new features (UpdateAndCreateNew).
        /// </summary>
        public enum FeatureClipAction
        {
            NoClip,
            Unchanged,
            UpdateAndCreateNew
        }

        private static readonly GeometryFactory m_Factory = new GeometryFactory();

        /// <summary>
        /// Clips each feature of <paramref name="source"/> cut by <paramref name="boundary"/>: its inside parts become
        /// new features in <paramref name="result"/>, mapped from the source feature in <paramref name="resultMap"/>.
        /// False when the boundary is no polygon.
        /// </summary>
        public static bool ClipFeatureSet(QuadriFeatureSet source, Polygon2D boundary, QuadriFeatureSet result, QuadriFeatureIdList resultMap)
        {
            return ClipFeatureSet(source, boundary, result, resultMap, new List<Tuple<int, FeatureClipAction>>(), new Dictionary<int, FeatureClipAction>());
        }

        /// <summary>
        /// As the other form, also listing each new feature with what was done (<paramref name="resultIds"/>) and
        /// what the clip did to each input feature (<paramref name="inputActions"/>).
        /// </summary>
        public static bool ClipFeatureSet(QuadriFeatureSet source, Polygon2D boundary, QuadriFeatureSet result, QuadriFeatureIdList resultMap,
            List<Tuple<int, FeatureClipAction>> resultIds, Dictionary<int, FeatureClipAction> inputActions)
        {
            Polygon area = ToPolygon(boundary);
            if (area == null)
            {
                return false;
            }
            Clip(source, area, false, result, resultMap, resultIds, inputActions);
            return true;
        }

        /// <summary>
        /// Clips the features of <paramref name="source"/> to the stretch <paramref name="section"/> of the reference
        /// link of <paramref name="alignment"/>: the area between the lines square to the link at the section's ends,
        /// out as far as the features reach. A feature wholly inside is copied into <paramref name="result"/>, the
        /// inside parts of a cut one become new features there; each mapped from its source in
        /// <paramref name="resultMap"/>. False when the link has no stretch there.
        /// </summary>
        public static bool ClipFeatureSet(QuadriFeatureSet source, QuadriAlignment alignment, QuadriLocationRefLinkSection section, QuadriFeatureSet result, QuadriFeatureIdList resultMap)
        {
            double[][] points = alignment.RefLink.Project.NativeData.NetElements[alignment.RefLink.NetElementId].Points;
            if (points == null || points.Length < 2)
            {
                return false;
            }
            LineString link = m_Factory.CreateLineString(points.Select(ToCoordinate).ToArray());
            var stretch = new LengthIndexedLine(link).ExtractLine(section.StartPosition * link.Length, section.EndPosition * link.Length) as LineString;
            if (stretch == null || stretch.Length == 0.0)
            {
                return false;
            }
            Envelope extent = new Envelope(link.EnvelopeInternal);
            BoundingBox3D box = source.BoundingBox;
            if (box != null)
            {
                extent.ExpandToInclude(box.MinPoint.X, box.MinPoint.Y);
                extent.ExpandToInclude(box.MaxPoint.X, box.MaxPoint.Y);
            }
            double reach = System.Math.Sqrt(extent.Width * extent.Width + extent.Height * extent.Height) + 1.0;
            Geometry area = stretch.Buffer(reach, new BufferParameters { EndCapStyle = EndCapStyle.Flat });
            Clip(source, area, true, result, resultMap, new List<Tuple<int, FeatureClipAction>>(), new Dictionary<int, FeatureClipAction>());
            return true;
        }

        /// <summary>
        /// Clips each feature of <paramref name="source"/> to <paramref name="area"/>; a feature wholly inside is
        /// copied only with <paramref name="copyUnchanged"/>.
        /// </summary>
        private static void Clip(QuadriFeatureSet source, Geometry area, bool copyUnchanged, QuadriFeatureSet result, QuadriFeatureIdList resultMap,
            List<Tuple<int, FeatureClipAction>> resultIds, Dictionary<int, FeatureClipAction> inputActions)
        {
            for (int i = 0; i < source.Count; i++)
            {
                QuadriFeatureItem feature = source.GetItem(i);
                var clipped = new Dictionary<int, List<double[][][]>>();
                bool anyInside = false, allInside = true;
                for (int a = 0; a < feature.SpatialAttributes.Count; a++)
                {
                    QuadriBaseSpatialAttribute spatial = feature.SpatialAttributes.GetAttributeAt(a);
                    double[][][] geometry = spatial.NativeGeometry;
                    List<double[][][]> pieces = Clip(spatial.SpatialAttributeType.SpatialType, geometry, area);
                    anyInside |= pieces.Count > 0;
                    allInside &= pieces.Count == 1 && SamePoints(pieces[0], geometry);
                    clipped[spatial.SpatialAttributeType.Id] = pieces;
                }
                if (!anyInside || allInside)
                {
                    inputActions[feature.FeatureId] = anyInside ? FeatureClipAction.Unchanged : FeatureClipAction.NoClip;
                    if (anyInside && copyUnchanged)
                    {
                        resultMap.Add(feature.FeatureId, result.CreateFeatureCopy(feature).FeatureId);
                    }
                    continue;
                }
                inputActions[feature.FeatureId] = FeatureClipAction.UpdateAndCreateNew;
                int count = clipped.Values.Max(p => p.Count);
                for (int n = 0; n < count; n++)
                {
                    QuadriFeatureItem copy = result.CreateFeatureCopy(feature);
                    for (int a = 0; a < copy.SpatialAttributes.Count; a++)
                    {
                        QuadriBaseSpatialAttribute spatial = copy.SpatialAttributes.GetAttributeAt(a);
                        List<double[][][]> pieces;
                        clipped.TryGetValue(spatial.SpatialAttributeType.Id, out pieces);
                        spatial.NativeGeometry = pieces != null && n < pieces.Count ? pieces[n] : new double[0][][];
                    }
                    if (n == 0)
                    {
                        resultMap.Add(feature.FeatureId, copy.FeatureId);
                    }
                    resultIds.Add(new Tuple<int, FeatureClipAction>(copy.FeatureId, FeatureClipAction.UpdateAndCreateNew));
                }
            }
        }

        /// <summary>
        /// The parts of a geometry inside the area: for points and curves one geometry of the inside points or
        /// curve pieces, for a surface one geometry (rings) for each inside polygon; none when nothing is inside.
        /// </summary>
        private static List<double[][][]> Clip(QuadriSpatialType type, double[][][] geometry, Geometry area)
        {
            var pieces = new List<double[][][]>();
            if (geometry.Length == 0)
            {
                return pieces;
            }
            switch (type)
            {
                case QuadriSpatialType.POINT2D_T:
                case QuadriSpatialType.POINT3D_T:
                case QuadriSpatialType.MULTIPOINT_2D:
                case QuadriSpatialType.MULTIPOINT_3D:
                    double[][][] inside = geometry.Select(part => part.Where(p => area.Covers(m_Factory.CreatePoint(ToCoordinate(p)))).ToArray()).Where(part => part.Length > 0).ToArray();
                    if (inside.Length > 0)
                    {
                        pieces.Add(inside);
                    }
                    break;
                case QuadriSpatialType.SURFACE2D_T:
                case QuadriSpatialType.SURFACE3D_T:
                    LinearRing[] rings = geometry.Where(r => r.Length >= 3).Select(r => m_Factory.CreateLinearRing(Closed(r.Select(ToCoordinate).ToArray()))).ToArray();
                    if (rings.Length == 0)
                    {
                        break;
                    }
                    Geometry surface = OverlayNGRobust.Overlay(m_Factory.CreatePolygon(rings[0], rings.Skip(1).ToArray()), area, SpatialFunction.Intersection);
                    for (int i = 0; i < surface.NumGeometries; i++)
                    {
                        var polygon = surface.GetGeometryN(i) as Polygon;
                        if (polygon != null && !polygon.IsEmpty)
                        {
                            pieces.Add(new[] { polygon.ExteriorRing }.Concat(polygon.InteriorRings).Select(r => ToPoints(r.Coordinates)).ToArray());
                        }
                    }
                    break;
                default:
                    var lines = new List<double[][]>();
                    foreach (double[][] part in geometry.Where(part => part.Length >= 2))
                    {
                        Geometry cut = OverlayNGRobust.Overlay(m_Factory.CreateLineString(part.Select(ToCoordinate).ToArray()), area, SpatialFunction.Intersection);
                        for (int i = 0; i < cut.NumGeometries; i++)
                        {
                            if (cut.GetGeometryN(i) is LineString line && !line.IsEmpty)
                            {
                                lines.Add(ToPoints(line.Coordinates));
                            }
                        }
                    }
                    if (lines.Count > 0)
                    {
                        pieces.Add(lines.ToArray());
                    }
                    break;
            }
            return pieces;
        }

        private static Polygon ToPolygon(Polygon2D boundary)
        {
            if (boundary == null || boundary.Count < 3)
            {
                return null;
            }
            return m_Factory.CreatePolygon(Closed(boundary.Select(p => new Coordinate(p.X, p.Y)).ToArray()));
        }

        private static Coordinate[] Closed(Coordinate[] ring)
        {
            return ring[0].Equals2D(ring[ring.Length - 1]) ? ring : ring.Concat(new[] { ring[0] }).ToArray();
        }

        private static Coordinate ToCoordinate(double[] point)
        {
            return new CoordinateZ(point[0], point[1], point.Length > 2 ? point[2] : 0.0);
        }

        private static double[][] ToPoints(Coordinate[] coordinates)
        {
            return coordinates.Select(c => new[] { c.X, c.Y, double.IsNaN(c.Z) ? 0.0 : c.Z }).ToArray();
        }

        /// <summary>Whether a clipped geometry kept every point of the original (nothing was cut away).</summary>
        private static bool SamePoints(double[][][] clipped, double[][][] original)
        {
            var kept = new HashSet<Tuple<double, double>>(clipped.SelectMany(part => part).Select(p => Tuple.Create(p[0], p[1])));
            return original.SelectMany(part => part).All(p => kept.Contains(Tuple.Create(p[0], p[1])))
                && clipped.Sum(part => part.Length) <= original.Sum(part => part.Length) + original.Length;
        }
    }
}
