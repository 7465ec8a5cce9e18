using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Splits a part of a ref link in two at a point on it: a new port of the link at the point ends the part, and a
    /// new part like it (its type, dates, measurement, lanes and attributes) runs on from there to where it ended.
    /// </summary>
    public class SplitRefLinkPartCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly int m_RefLinkPartNumber;
        private readonly double m_Location;

        /// <param name="pointIndex">The index of the part's vertex the point lies before; the point itself places the split.</param>
        public SplitRefLinkPartCommand(QuadriRefLink refLink, Point3D point, int refLinkPartNumber, uint pointIndex)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
            m_RefLinkPartNumber = refLinkPartNumber;
            m_Location = Helper.GetRelativePosition(refLink, point);
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.RefLinkPartData part = link.Parts.Find(p => p.Number == m_RefLinkPartNumber);
            if (null == part)
            {
                throw new InvalidOperationException(string.Format("Part {0} is not in reference link {1}", m_RefLinkPartNumber, m_RefLinkId));
            }
            nvdb.PortData port = new nvdb.PortData { Number = link.Ports.Max(p => p.Number) + 1, Location = m_Location };
            link.Ports.Add(port);
            nvdb.RefLinkPartData piece = new nvdb.RefLinkPartData
            {
                Number = link.Parts.Max(p => p.Number) + 1, TypeId = part.TypeId, StartPort = port.Number, EndPort = part.EndPort, StartDate = part.StartDate, EndDate = part.EndDate,
                MeasurementMethod = part.MeasurementMethod, DateOfMeasurement = part.DateOfMeasurement, Lanes = new List<string>(part.Lanes)
            };
            foreach (KeyValuePair<int, object> attribute in part.Attributes)
                piece.Attributes[attribute.Key] = attribute.Value;
            part.EndPort = port.Number;
            link.Parts.Add(piece);
            link.IsDirty = true;
        }
    }
}
