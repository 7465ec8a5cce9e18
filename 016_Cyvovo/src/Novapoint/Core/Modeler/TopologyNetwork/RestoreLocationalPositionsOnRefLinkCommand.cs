using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Puts the extents on a ref link back at the places <see cref="StoreLocationalPositionsOnRefLinkCommand"/> kept
    /// for them: each start and end where the link's line now comes nearest to where it lay.
    /// </summary>
    public class RestoreLocationalPositionsOnRefLinkCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;

        public RestoreLocationalPositionsOnRefLinkCommand(QuadriRefLink refLink)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            List<KeyValuePair<nvdb.LocationalAttributeData, double[][]>> places;
            if (!StoreLocationalPositionsOnRefLinkCommand.Stored.TryGetValue(m_RefLinkId, out places))
                return;
            StoreLocationalPositionsOnRefLinkCommand.Stored.Remove(m_RefLinkId);
            double[][] points = project.NetElements[m_RefLinkId].Points;
            foreach (KeyValuePair<nvdb.LocationalAttributeData, double[][]> place in places)
            {
                place.Key.Start = LocationOf(points, place.Value[0]);
                place.Key.End = LocationOf(points, place.Value[1]);
            }
            foreach (nvdb.FeatureData feature in project.Features.Values)
                feature.IsDirty |= feature.LocationalAttributes.Exists(extent => places.Exists(place => place.Key == extent));
        }
    }
}
