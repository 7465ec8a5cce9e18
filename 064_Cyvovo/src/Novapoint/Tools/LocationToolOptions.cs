/*
 * Holds the location tool's state: a location selection query, the current feature selection, the
 * model, the alignment task and a chainage range. The query and the feature selection are kept in
 * step. A change to the query is re-applied to the selection when a model is set, and a handler
 * for selection changes rebuilds the query from the features. The m_Updating flag stops either
 * side from echoing back while the other is being written. Visible changes are announced through
 * NotifyChange.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Utilities;

namespace Cyvovo.Novapoint.Tools
{
    public class LocationToolOptions : ToolOptions
    {
        private bool m_FullLength = true;
        private int m_AlignmentTaskId;
        private Guid m_AlignmentTaskGuid;
        private readonly QuadriSelection m_LocationSelectionQuery = new QuadriSelection();
        private readonly SelectionSet m_CurrentFeatures = new SelectionSet();
        private QuadriModel m_CurrentModel;
        /// <summary>
        /// m_Updating is true while this class itself is writing the query or the selection. The
        /// handlers check it to avoid feedback loops.
        /// </summary>
        private bool m_Updating;
        private bool m_EnableControls;
        /// <summary>
        /// The SelectAll value written into the feature query by Reset and NotifyLocationChanged.
        /// </summary>
        private readonly bool m_DefaultSelectAllFeatures = true;

        public LocationToolOptions()
            : this(true, TaskPropertyType.Simple)
        {
        }

        /// <summary>
        /// The handler is attached only after Reset has put the query into its initial state.
        /// </summary>
        public LocationToolOptions(bool defaultSelectAllFeatures, TaskPropertyType taskPropertyType)
            : base(true)
        {
            m_DefaultSelectAllFeatures = defaultSelectAllFeatures;
            Reset();
            m_LocationSelectionQuery.Changed += LocationSelectionQueryChanged;
        }

        public override void Reset()
        {
            // The flag keeps the query's Changed event from re-applying or notifying during the
            // reset. The finally block clears it even if a step throws.
            m_Updating = true;
            try
            {
                m_AlignmentTaskId = 0;
                m_AlignmentTaskGuid = Guid.Empty;
                m_CurrentModel = null;
                m_FullLength = true;

                // BeginUpdate and EndUpdate bracket all the query edits as one update.
                m_LocationSelectionQuery.BeginUpdate();

                m_LocationSelectionQuery.ChoosenFeatureTypeGroupIds.Clear();
                m_LocationSelectionQuery.ChoosenTaskDefinitionIds.Clear();

                // After a reset the query selects every location, uses no date limits and has no
                // chosen feature types. It selects all features unless the constructor's default
                // said otherwise.
                m_LocationSelectionQuery.FeatureQuery.SelectAll = m_DefaultSelectAllFeatures;
                m_LocationSelectionQuery.FeatureQuery.StartDate = null;
                m_LocationSelectionQuery.FeatureQuery.EndDate = null;
                m_LocationSelectionQuery.FeatureQuery.RefDate = null;
                m_LocationSelectionQuery.FeatureQuery.SelectedFeatureTypes.Clear();
                m_LocationSelectionQuery.FeatureQuery.LocationShapes.Clear();
                m_LocationSelectionQuery.FeatureQuery.SelectAllLocations = true;

                m_LocationSelectionQuery.NetElementQuery.LocationShapes.Clear();

                m_LocationSelectionQuery.EndUpdate();

                // The feature set is cleared, and a notification sent, only when it holds
                // something.
                if (m_CurrentFeatures.Count > 0)
                {
                    m_CurrentFeatures.Clear();
                    NotifyChange();
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        public QuadriSelection LocationSelectionQuery
        {
            get { return m_LocationSelectionQuery; }
        }

        /// <summary>
        /// Assigning the same reference again does nothing. A null model sets the query's ModelId
        /// to Guid.Empty. With a real model, the query is applied to the feature selection unless
        /// it is a pure feature-instance query. This runs under m_Updating so the resulting
        /// selection changes do not rewrite the query.
        /// </summary>
        public QuadriModel CurrentModel
        {
            get { return m_CurrentModel; }
            set
            {
                if (!ReferenceEquals(value, m_CurrentModel))
                {
                    m_CurrentModel = value;
                    m_LocationSelectionQuery.ModelId = (value != null) ? value.ModelId : Guid.Empty;
                    NotifyChange();
                    if (value != null && !m_LocationSelectionQuery.IsPureFeatureInstanceQuery())
                    {
                        m_Updating = true;
                        SelectObjectsUtils.ApplyQueryToSelection(m_LocationSelectionQuery, m_CurrentFeatures, m_CurrentModel);
                        m_Updating = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike AlignmentTaskGuid, setting this sends no change notification.
        /// </summary>
        public int AlignmentTaskId
        {
            get { return m_AlignmentTaskId; }
            set { m_AlignmentTaskId = value; }
        }

        public Guid AlignmentTaskGuid
        {
            get { return m_AlignmentTaskGuid; }
            set
            {
                if (value != m_AlignmentTaskGuid)
                {
                    m_AlignmentTaskGuid = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The chainage bounds are plain values with no notification. NotifyLocationChanged and
        /// AssignLocation read and write them.
        /// </summary>
        public double StartChainage { get; set; }

        public double EndChainage { get; set; }

        public bool IsFullLength
        {
            get { return m_FullLength; }
            // The setter notifies even when the value is unchanged.
            set { m_FullLength = value; NotifyChange(); }
        }

        public bool EnableControls
        {
            get { return m_EnableControls; }
            set
            {
                if (value != m_EnableControls)
                {
                    m_EnableControls = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Query changes that did not come from this class refresh the feature selection, if a
        /// model is set, and then notify.
        /// </summary>
        private void LocationSelectionQueryChanged(object sender, EventArgs e)
        {
            if (!m_Updating)
            {
                if (m_CurrentModel != null)
                {
                    m_Updating = true;
                    SelectObjectsUtils.ApplyQueryToSelection(m_LocationSelectionQuery, m_CurrentFeatures, m_CurrentModel);
                    m_Updating = false;
                }
                NotifyChange();
            }
        }

        /// <summary>
        /// Rebuilds the query from the current feature selection. It clears chosen groups and
        /// tasks, turns off the net-element query's SelectAll and derives a new feature query from
        /// the features. The outer BeginUpdate and m_Updating keep the query's Changed event from
        /// pushing back into the selection.
        /// </summary>
        private void CurrentFeaturesChanged(object sender, ChangedEventArgs e)
        {
            if (!m_Updating)
            {
                BeginUpdate();
                m_Updating = true;
                try
                {
                    m_LocationSelectionQuery.BeginUpdate();

                    m_LocationSelectionQuery.ChoosenFeatureTypeGroupIds.Clear();
                    m_LocationSelectionQuery.ChoosenTaskDefinitionIds.Clear();

                    m_LocationSelectionQuery.NetElementQuery = new QuadriNetElementQuery { SelectAll = false };
                    m_LocationSelectionQuery.FeatureQuery = SelectObjectsUtils.CreateQueryForSelection(m_CurrentFeatures);

                    m_LocationSelectionQuery.EndUpdate();

                    NotifyChange();
                }
                finally
                {
                    m_Updating = false;
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Rewrites the query to the sections of the alignment task between StartChainage and
        /// EndChainage, using the current model. The helper's return value is ignored.
        /// </summary>
        public void NotifyLocationChanged()
        {
            RefLinkSectionHelper.SetupLocationQuery(m_LocationSelectionQuery, CurrentModel, AlignmentTaskId, StartChainage, EndChainage, m_DefaultSelectAllFeatures);
        }

        /// <summary>
        /// Returns false, leaving all state unchanged, for a null query, a query with no
        /// net-element part, or a location that does not resolve to an alignment. Otherwise it
        /// copies the alignment and chainages, then copies the query into LocationSelectionQuery.
        /// </summary>
        public bool AssignLocation(QuadriSelection locationSelectionQuery)
        {
            if (locationSelectionQuery == null)
                return false;
            if (locationSelectionQuery.NetElementQuery == null)
                return false;

            var taskId = Guid.Empty;
            var taskStringId = 0;
            var startChainage = Double.NaN;
            var endChainage = Double.NaN;
            if (!RefLinkSectionHelper.GetSelectAlignmentLocation(ref taskId, ref taskStringId, ref startChainage, ref endChainage, CurrentModel, locationSelectionQuery.NetElementQuery))
                return false;

            this.AlignmentTaskGuid = taskId;
            this.AlignmentTaskId = taskStringId;
            this.StartChainage = startChainage;
            this.EndChainage = endChainage;

            this.LocationSelectionQuery.Assign(locationSelectionQuery);

            return true;
        }

        private static ILog m_Log;
        private static ILog Log
        {
            get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        private static int HasDecimalLimitExceded(String input)
        {
            var inp = input.Replace(',', '.');
            if (!inp.Contains("."))
                return 0;
            int split = inp.IndexOf('.');
            var decnumber = split + 3;
            if (inp.Length > decnumber)
            {

                return decnumber;
            }
            return 0;
        }
    }
}
