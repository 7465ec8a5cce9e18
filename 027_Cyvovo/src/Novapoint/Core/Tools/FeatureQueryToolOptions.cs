using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Options of the feature query sub-tool: the selection (query) a tool reads its input features
    /// with, the model it runs on, and the features the last run found.
    /// </summary>
    public class FeatureQueryToolOptions : ToolOptions
    {
        private QuadriSelection m_SelectionQuery;
        private QuadriModel m_CurrentModel;
        private bool m_ReadOnly;
        private bool? m_DefaultSelectAllFeatures;

        public FeatureQueryToolOptions()
        {
        }

        /// <summary>
        /// Options whose selection takes all features or none until it is changed, as
        /// <paramref name="defaultSelectAllFeatures"/> says. The kind of task property the query is kept in
        /// (<paramref name="taskPropertyType"/>) is not used here.
        /// </summary>
        public FeatureQueryToolOptions(bool defaultSelectAllFeatures, TaskPropertyType taskPropertyType)
            : base(true)
        {
            m_DefaultSelectAllFeatures = defaultSelectAllFeatures;
            Reset();
        }

        public QuadriSelection SelectionQuery
        {
            get { return m_SelectionQuery; }
            set
            {
                m_SelectionQuery = value;
                CurrentFeatures = null;
                NotifyChange();
            }
        }

        public QuadriModel CurrentModel
        {
            get { return m_CurrentModel; }
            set
            {
                if (m_CurrentModel == value) return;
                m_CurrentModel = value;
                CurrentFeatures = null;
                NotifyChange();
            }
        }

        /// <summary>
        /// True while the query may be looked at but not changed.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// The features the last run of the query found; null until the query has run on the
        /// current model and selection.
        /// </summary>
        public QuadriFeatureSet CurrentFeatures { get; private set; }

        /// <summary>
        /// The number of features the query selects in the current model.
        /// </summary>
        public int FeatureCount
        {
            get
            {
                QuadriFeatureSet features = CurrentFeatures ?? RunCurrentQuery(true);
                return features == null ? 0 : features.Count;
            }
        }

        /// <summary>
        /// Runs the selection on the current model and keeps what it found; null without a model
        /// or a selection.
        /// </summary>
        public QuadriFeatureSet RunCurrentQuery(bool includeLocations)
        {
            if (m_CurrentModel == null || m_SelectionQuery == null)
                return null;
            CurrentFeatures = m_CurrentModel.Project.GetFeatures(m_SelectionQuery, includeLocations);
            return CurrentFeatures;
        }

        /// <summary>
        /// Runs the query again, for a model whose features have changed, and tells the listeners.
        /// </summary>
        public void RefreshQuery()
        {
            RunCurrentQuery(true);
            NotifyChange();
        }

        public override void Reset()
        {
            m_SelectionQuery = new QuadriSelection();
            if (m_DefaultSelectAllFeatures.HasValue)
            {
                m_SelectionQuery.FeatureQuery.SelectAll = m_DefaultSelectAllFeatures.Value;
            }
            m_CurrentModel = null;
            m_ReadOnly = false;
            CurrentFeatures = null;
            NotifyChange();
        }
    }
}
