using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    /// <summary>
    /// Cuts an outline into the pieces a section of an alignment parts it in (NetTopologySuite does the overlay).
    /// </summary>
    public static class SegmentationServiceWrapper
    {
        private static readonly GeometryFactory m_Factory = new GeometryFactory();

        /// <summary>
        /// Cuts <paramref name="boundary"/> across the alignment at the first and the last of
        /// <paramref name="points"/> (the section's ends: lines through them square to their tangents) and
        /// gives the pieces; the outline whole when the cuts miss it, none for an outline of fewer than three
        /// points or no points.
        /// </summary>
        public static List<Polygon2D> SplitPolygonBySegments(Polygon2D boundary, List<Polyline2D.PolylinePoint> points)
        {
            var pieces = new List<Polygon2D>();
            if (boundary == null || boundary.Count < 3 || points == null || points.Count == 0)
            {
                return pieces;
            }

            Coordinate[] ring = boundary.Select(p => new Coordinate(p.X, p.Y)).ToArray();
            if (!ring[0].Equals2D(ring[ring.Length - 1]))
            {
                ring = ring.Concat(new[] { ring[0].Copy() }).ToArray();
            }
            Polygon outline = m_Factory.CreatePolygon(ring);
            Envelope extent = outline.EnvelopeInternal;
            var lines = new List<Geometry> { outline.ExteriorRing };
            foreach (Polyline2D.PolylinePoint end in new[] { points[0], points[points.Count - 1] })
            {
                double length = Math.Sqrt(end.tangent.X * end.tangent.X + end.tangent.Y * end.tangent.Y);
                if (length == 0)
                {
                    continue;
                }
                double reach = extent.Width + extent.Height + Math.Abs(end.point.X - extent.Centre.X) + Math.Abs(end.point.Y - extent.Centre.Y);
                double nx = -end.tangent.Y / length * reach, ny = end.tangent.X / length * reach;
                lines.Add(m_Factory.CreateLineString(new[]
                {
                    new Coordinate(end.point.X - nx, end.point.Y - ny),
                    new Coordinate(end.point.X + nx, end.point.Y + ny)
                }));
            }

            var polygonizer = new Polygonizer();
            polygonizer.Add(m_Factory.BuildGeometry(lines).Union());
            foreach (Geometry piece in polygonizer.GetPolygons())
            {
                if (outline.Contains(piece.InteriorPoint))
                {
                    var polygon = new Polygon2D();
                    polygon.AddRange(((Polygon)piece).ExteriorRing.Coordinates.Select(c => new Point2D(c.X, c.Y)));
                    pieces.Add(polygon);
                }
            }
            return pieces;
        }
    }
}
