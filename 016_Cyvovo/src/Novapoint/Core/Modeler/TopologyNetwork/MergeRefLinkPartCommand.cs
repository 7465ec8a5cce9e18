/*
 * Extends one part of a ref link over a neighbouring part of the same link and then deletes that
 * neighbour. The constructor refuses parts on different links and keeps only their numbers. Apply
 * finds the parts by those numbers and compares the locations of their ports to see which end the
 * target grows at.
 */
using System;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Merges a ref link part (the source) into the part of the same link it meets (the target): the target runs on
    /// over the source's stretch and takes its placements on other links; the source goes.
    /// </summary>
    public class MergeRefLinkPartCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly int m_TargetNumber;
        private readonly int m_SourceNumber;

        public MergeRefLinkPartCommand(QuadriRefLinkPart target, QuadriRefLinkPart source)
            : base(target.RefLink.Model)
        {
            // Both parts must belong to one link, because Apply looks both up in that single
            // link's part list.
            if (target.RefLink.NetElementId != source.RefLink.NetElementId)
            {
                throw new ArgumentException("The parts to merge are on different reference links", "source");
            }
            m_RefLinkId = target.RefLink.NetElementId;
            m_TargetNumber = target.RefLinkPartNumber;
            m_SourceNumber = source.RefLinkPartNumber;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.RefLinkPartData target = link.Parts.Find(p => p.Number == m_TargetNumber);
            nvdb.RefLinkPartData source = link.Parts.Find(p => p.Number == m_SourceNumber);
            Func<int, double> location = number => link.Ports.Find(p => p.Number == number).Location;
            // Port locations are compared for exact equality. If the target's end meets the
            // source's start, the target runs on forward. Otherwise, if the source's end meets the
            // target's start, the target runs on backward.
            if (location(target.EndPort) == location(source.StartPort))
            {
                target.EndPort = source.EndPort;
            }
            else if (location(source.EndPort) == location(target.StartPort))
            {
                target.StartPort = source.StartPort;
            }
            else
            {
                throw new InvalidOperationException(string.Format("Parts {0} and {1} of reference link {2} do not meet", m_TargetNumber, m_SourceNumber, m_RefLinkId));
            }
            // The source's placements move to the target before the source is removed from the
            // list.
            target.LocationalAttributes.AddRange(source.LocationalAttributes);
            link.Parts.Remove(source);
            link.IsDirty = true;
        }
    }
}
