using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Keeps where (in the world) the extents lying on a ref link start and end, before a change of the link's line,
    /// so that <see cref="RestoreLocationalPositionsOnRefLinkCommand"/> puts them back there along the new line.
    /// </summary>
    public class StoreLocationalPositionsOnRefLinkCommand : TopologyNetworkCommand
    {
        /// <summary>
        /// The places kept, by ref link: each extent on it with the points its start and end lay at.
        /// </summary>
        internal static readonly Dictionary<int, List<KeyValuePair<nvdb.LocationalAttributeData, double[][]>>> Stored =
            new Dictionary<int, List<KeyValuePair<nvdb.LocationalAttributeData, double[][]>>>();

        private readonly int m_RefLinkId;

        public StoreLocationalPositionsOnRefLinkCommand(QuadriRefLink refLink)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            List<KeyValuePair<nvdb.LocationalAttributeData, double[][]>> places = new List<KeyValuePair<nvdb.LocationalAttributeData, double[][]>>();
            List<nvdb.LocationalAttributeData> extents = new List<nvdb.LocationalAttributeData>();
            foreach (nvdb.FeatureData feature in project.Features.Values)
                extents.AddRange(feature.LocationalAttributes);
            foreach (nvdb.NetElementData element in project.NetElements.Values)
                element.Parts.ForEach(part => extents.AddRange(part.LocationalAttributes));
            for (int i = 0; i < extents.Count; i++)
            {
                extents.AddRange(extents[i].Items);
                if (extents[i].NetElementId == m_RefLinkId)
                    places.Add(new KeyValuePair<nvdb.LocationalAttributeData, double[][]>(extents[i], new[] { PointAt(link.Points, extents[i].Start), PointAt(link.Points, extents[i].End) }));
            }
            Stored[m_RefLinkId] = places;
        }
    }
}
