using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    /// <summary>
    /// Holds the features shown on one grid row and the external property sets drawn beneath it.
    /// </summary>
    public class FeatureRowInfor
    {
        private List<QuadriFeatureItem> m_features = new List<QuadriFeatureItem>();
        private QuadriFeatureSet m_externalPropFeatures = null;

        public FeatureRowInfor(QuadriFeatureSet externalPropFeatures)
        {
            m_externalPropFeatures = externalPropFeatures;
        }

        public IReadOnlyList<QuadriFeatureItem> Features { get => m_features; }
        public QuadriFeatureSet ExternalPropFeatures { get => m_externalPropFeatures; }
        /// <summary>
        /// Add a feature to the row.
        /// As current UI version does not support more than 1 feature per row, 
        /// calling this method twice automatically hide external properties
        /// </summary>
        /// <param name="feature"></param>
        public void AddFeature(QuadriFeatureItem feature)
        {
            m_features.Add(feature);
            // From two features on, external properties are never shown for this row.
            if (m_features.Count > 1) m_externalPropFeatures = null;    // don't display external properties for merged row as it is difficult to know to which feature belongs the external Pset   
        }

        /// <summary>
        /// One row for the feature, plus one for each external property set when those are shown as
        /// separate rows.
        /// </summary>
        public int GetNumberOfRow(bool showExternalAsSeparatedRow)
        {
            int nRow = 1;
            if (showExternalAsSeparatedRow && m_externalPropFeatures != null) nRow += m_externalPropFeatures.Count;
            return nRow;
        }
    }
}
