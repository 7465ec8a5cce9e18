using System.Linq;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Turns a ref link round: its points run the other way, and its ports, its parts and what lies on it keep their
    /// places (their positions measured from the new start, a part running from the port it ended at). Given one
    /// part, turns only that part round on its link.
    /// </summary>
    public class ReverseLineDirectionCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly int m_RefLinkPartNumber = -1;

        public ReverseLineDirectionCommand(QuadriRefLinkPart refLinkPart)
            : base(refLinkPart.RefLink.Model)
        {
            m_RefLinkId = refLinkPart.RefLink.NetElementId;
            m_RefLinkPartNumber = refLinkPart.RefLinkPartNumber;
        }

        /// <param name="refLinkPartIndex">The part the link was picked on, if any (-1 when none): the whole link turns.</param>
        public ReverseLineDirectionCommand(QuadriRefLink refLink, int refLinkPartIndex)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            link.IsDirty = true;
            if (m_RefLinkPartNumber >= 0)
            {
                Turn(link.Parts.Find(p => p.Number == m_RefLinkPartNumber));
                return;
            }
            link.Points = link.Points.Reverse().ToArray();
            foreach (nvdb.PortData port in link.Ports)
                port.Location = 1.0 - port.Location;
            link.Parts.ForEach(Turn);
            link.Parts.Reverse();
            foreach (nvdb.FeatureData feature in project.Features.Values)
            {
                foreach (nvdb.LocationalAttributeData extent in feature.LocationalAttributes)
                    feature.IsDirty |= Mirror(extent);
            }
            foreach (nvdb.NetElementData element in project.NetElements.Values)
            {
                foreach (nvdb.LocationalAttributeData extent in element.Parts.SelectMany(part => part.LocationalAttributes))
                    element.IsDirty |= Mirror(extent);
            }
        }

        /// <summary>
        /// The part runs from the port it ended at to the one it started at.
        /// </summary>
        private static void Turn(nvdb.RefLinkPartData part)
        {
            int start = part.StartPort;
            part.StartPort = part.EndPort;
            part.EndPort = start;
        }

        /// <summary>
        /// Keeps the extent (and those it holds) that lies on the link where it was, measured from the link's new start:
        /// a stretch runs the other way. True when one moved.
        /// </summary>
        private bool Mirror(nvdb.LocationalAttributeData extent)
        {
            bool moved = false;
            foreach (nvdb.LocationalAttributeData item in extent.Items)
                moved |= Mirror(item);
            if (extent.NetElementId != m_RefLinkId)
                return moved;
            double start = 1.0 - extent.Start, end = 1.0 - extent.End;
            bool line = nvdb.ExtentType.Line == extent.ExtentType;
            extent.Start = line ? end : start;
            extent.End = line ? start : end;
            if (line && (int)QuadriDirection.Forward == extent.Direction)
                extent.Direction = (int)QuadriDirection.Backward;
            else if (line && (int)QuadriDirection.Backward == extent.Direction)
                extent.Direction = (int)QuadriDirection.Forward;
            return true;
        }
    }
}
