/*
 * Splices the given point into the ref link's vertex list between the two ends of the stretch that
 * lies nearest to it in plan. It then passes the line's plan lengths from before and after the
 * change to KeepPlaces and marks the link dirty.
 */
using System;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Puts a point into a ref link's line, between the two points of the stretch nearest to it (in plan); the link's
    /// ports and what lies on it keep their places along it.
    /// </summary>
    public class InsertPointToPolyLineCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly Point3D m_Point;

        public InsertPointToPolyLineCommand(QuadriRefLink refLink, ValueType point)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
            m_Point = (Point3D)point;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            double[][] points = link.Points;
            int segment = 0;
            double nearest = double.MaxValue;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0], dy = points[i][1] - points[i - 1][1], squared = dx * dx + dy * dy;
                // t is the projection of the point onto the stretch, clamped to its ends; a
                // zero-length stretch gives t = 0, so there is no division by zero. For example,
                // the stretch (0,0)-(10,0) and the point (4,3) give t = 0.4, the nearest spot
                // (4,0), and a squared distance of 9.
                double t = squared > 0.0 ? Math.Max(0.0, Math.Min(1.0, ((m_Point.X - points[i - 1][0]) * dx + (m_Point.Y - points[i - 1][1]) * dy) / squared)) : 0.0;
                double ex = points[i - 1][0] + t * dx - m_Point.X, ey = points[i - 1][1] + t * dy - m_Point.Y;
                // Because of the strict comparison, the first of several equally near stretches
                // wins.
                if (ex * ex + ey * ey < nearest)
                {
                    nearest = ex * ex + ey * ey;
                    segment = i;
                }
            }
            // The loop sets segment only when there are at least two points, so 0 means the line
            // has no stretch.
            if (0 == segment)
            {
                throw new InvalidOperationException(string.Format("Reference link {0} has no line to put a point into", m_RefLinkId));
            }
            double[] before = points[segment - 1], point = { m_Point.X, m_Point.Y, m_Point.Z }, after = points[segment];
            double oldLength = PlanLength(points);
            // segment = i puts the point after points[i-1] and before points[i].
            link.Points = points.Take(segment).Concat(new[] { point }).Concat(points.Skip(segment)).ToArray();
            // KeepPlaces receives the old total length, the length up to the stretch's start, and
            // the stretch's length without and with the detour through the new point.
            KeepPlaces(project, link, oldLength, PlanLength(points.Take(segment).ToArray()), PlanLength(new[] { before, after }), PlanLength(new[] { before, point, after }));
            link.IsDirty = true;
        }
    }
}
