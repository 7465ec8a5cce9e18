using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Places the parts of a detailed ref link (from one part number to another, in their order along it) on a main ref
    /// link between two points of it: each part a stretch of the main link, the stretch between the points shared out
    /// by the parts' lengths; a place the part had on the main link goes.
    /// </summary>
    public class ConnectDetailedRefLinkToRefLinkCommand : TopologyNetworkCommand
    {
        private readonly int m_DetailedRefLinkId;
        private readonly int m_FromPartNumber;
        private readonly int m_ToPartNumber;
        private readonly int m_MainRefLinkId;
        private readonly double m_Start;
        private readonly double m_End;

        public ConnectDetailedRefLinkToRefLinkCommand(QuadriRefLink detailedRefLink, int fromPartNumber, int toPartNumber, QuadriRefLink mainRefLink, Point3D start, Point3D end)
            : base(mainRefLink.Model)
        {
            m_DetailedRefLinkId = detailedRefLink.NetElementId;
            m_FromPartNumber = Math.Min(fromPartNumber, toPartNumber);
            m_ToPartNumber = Math.Max(fromPartNumber, toPartNumber);
            m_MainRefLinkId = mainRefLink.NetElementId;
            m_Start = Helper.GetRelativePosition(mainRefLink, start);
            m_End = Helper.GetRelativePosition(mainRefLink, end);
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData detailed = project.NetElements[m_DetailedRefLinkId];
            Func<int, double> location = number => detailed.Ports.Find(p => p.Number == number).Location;
            List<nvdb.RefLinkPartData> parts = detailed.Parts.Where(p => p.Number >= m_FromPartNumber && p.Number <= m_ToPartNumber)
                .OrderBy(p => Math.Min(location(p.StartPort), location(p.EndPort))).ToList();
            double length = parts.Sum(p => Math.Abs(location(p.EndPort) - location(p.StartPort)));
            double at = m_Start;
            foreach (nvdb.RefLinkPartData part in parts)
            {
                double share = length > 0.0 ? Math.Abs(location(part.EndPort) - location(part.StartPort)) / length : 1.0 / parts.Count;
                double next = at + share * (m_End - m_Start);
                part.LocationalAttributes.RemoveAll(l => l.NetElementId == m_MainRefLinkId);
                part.LocationalAttributes.Add(new nvdb.LocationalAttributeData
                {
                    ExtentType = nvdb.ExtentType.Line, NetElementId = m_MainRefLinkId, Start = Math.Min(at, next), End = Math.Max(at, next),
                    Direction = (int)(next < at ? QuadriDirection.Backward : QuadriDirection.Forward)
                });
                at = next;
            }
            detailed.IsDirty = true;
        }
    }
}
