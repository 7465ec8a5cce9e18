namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Splits a feature located along a ref link in two where the link is cut: the feature keeps its line extent up
    /// to the cut, a copy of it (its attributes and other locations) takes the rest, valid from the date given.
    /// </summary>
    public class SplitLocationalObjectCommand : TopologyNetworkCommand
    {
        private readonly QuadriFeatureItem m_Feature;
        private readonly int m_NetElementId;
        private readonly double m_Position;
        private readonly System.DateTime? m_StartDate;

        public SplitLocationalObjectCommand(QuadriFeatureItem feature, int netElementId, double position, System.DateTime? startDate)
            : base(feature.Model)
        {
            m_Feature = feature;
            m_NetElementId = netElementId;
            m_Position = position;
            m_StartDate = startDate;
        }

        /// <summary>
        /// The feature made of the part after the cut, once the command ran.
        /// </summary>
        public QuadriFeatureItem Copy { get; private set; }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.FeatureData feature = project.Features[m_Feature.FeatureId];
            int index = feature.LocationalAttributes.FindIndex(l => nvdb.ExtentType.Line == l.ExtentType && l.NetElementId == m_NetElementId
                && l.Start < m_Position && m_Position < l.End);
            if (index < 0)
                throw new System.InvalidOperationException(string.Format("Feature {0} lies not across {1} on net element {2}", feature.Id, m_Position, m_NetElementId));

            Copy = m_Feature.Model.Project.GetEmptyFeatureSet().CreateFeatureCopy(m_Feature);
            nvdb.FeatureData copy = project.Features[Copy.FeatureId];
            copy.LocationalAttributes[index].Start = m_Position;
            if (null != m_StartDate)
                copy.VersionStartDate = m_StartDate;
            feature.LocationalAttributes[index].End = m_Position;
            feature.IsDirty = true;
            copy.IsDirty = true;
        }
    }
}
