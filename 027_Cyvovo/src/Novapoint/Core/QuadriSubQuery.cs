#nullable disable annotations

using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A part of a feature filter that asks for features of another type: it holds when the project has a feature of
    /// that type that its own filter lets through.
    /// </summary>
    public class QuadriSubQuery
    {
        internal QuadriSubQuery(QuadriFeatureFilter parent)
        {
            m_FeatureFilter = QuadriFeatureFilter.CreateChild(parent);
        }

        /// <summary>
        /// Id of the feature type the sub-query asks for.
        /// </summary>
        public int GetFeatureTypeId()
        {
            return m_FeatureTypeId;
        }

        public void SetFeatureTypeId(int featureTypeId)
        {
            m_FeatureTypeId = featureTypeId;
        }

        /// <summary>
        /// The filter the features of the sub-query's type must pass.
        /// </summary>
        public QuadriFeatureFilter GetFeatureFilter()
        {
            return m_FeatureFilter;
        }

        /// <summary>
        /// The comparison of the filter's feature that leads to the sub-query's features (the list
        /// attribute that holds them, compared with CONTAINS), or null.
        /// </summary>
        public QuadriFeatureComparisonBase LinkComparison { get; set; }

        /// <summary>
        /// True when <paramref name="project"/> has a feature of the sub-query's type that its filter lets through.
        /// </summary>
        internal bool Matches(QuadriProjectBase project)
        {
            foreach (nvdb.FeatureData feature in project.NativeData.Features.Values)
            {
                if (feature.FeatureTypeId == m_FeatureTypeId && m_FeatureFilter.Matches(project, feature))
                {
                    return true;
                }
            }
            return false;
        }

        private int m_FeatureTypeId;
        private readonly QuadriFeatureFilter m_FeatureFilter;
    }
}
