using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Takes a point out of a ref link's line: the one at an index along the stretch of one of its parts. Only a point
    /// between the link's first and last goes; the link's ports and what lies on it keep their places along it.
    /// </summary>
    public class RemovePointFromPolyLineCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly double[] m_Point;

        public RemovePointFromPolyLineCommand(QuadriRefLink refLink, int refLinkPartNumber, int pointIndex)
            : base(refLink.Model)
        {
            QuadriRefLinkPart part = Helper.GetRefLinkPart(refLink, refLinkPartNumber);
            m_RefLinkId = refLink.NetElementId;
            m_Point = refLink.GetPoints(part.StartPort.Location, part.EndPort.Location)[pointIndex];
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            double[][] points = link.Points;
            int index = Array.FindIndex(points, p => p[0] == m_Point[0] && p[1] == m_Point[1]);
            if (index <= 0 || index >= points.Length - 1)
            {
                throw new InvalidOperationException(string.Format("The point is not one between the ends of reference link {0}", m_RefLinkId));
            }
            double[] before = points[index - 1], point = points[index], after = points[index + 1];
            double oldLength = PlanLength(points);
            link.Points = points.Where((p, i) => i != index).ToArray();
            KeepPlaces(project, link, oldLength, PlanLength(points.Take(index).ToArray()), PlanLength(new[] { before, point, after }), PlanLength(new[] { before, after }));
            link.IsDirty = true;
        }
    }
}
