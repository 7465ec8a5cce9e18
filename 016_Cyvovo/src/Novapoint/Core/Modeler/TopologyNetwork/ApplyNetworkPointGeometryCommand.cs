using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Moves a net node to a point: the ref links ending at it end there with it, and it stays on the links it lies
    /// along, where they come nearest to the point.
    /// </summary>
    public class ApplyNetworkPointGeometryCommand : TopologyNetworkCommand
    {
        private readonly int m_NetNodeId;
        private readonly Point3D m_Point;

        public ApplyNetworkPointGeometryCommand(QuadriNetNode netNode, ValueType point)
            : base(netNode.Model)
        {
            if (null == point)
            {
                throw new ArgumentNullException("point");
            }
            m_NetNodeId = netNode.NetElementId;
            m_Point = (Point3D)point;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            MoveNetNode(project, project.NetElements[m_NetNodeId], new[] { m_Point.X, m_Point.Y, m_Point.Z }, 0);
        }
    }
}
