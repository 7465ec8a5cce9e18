/*
 * Adapts one model's task selection to the query controller interface used by the selection UI.
 * Task choices live in the selection query's chosen ID set, where an empty set means all tasks are
 * selected. Changes made through this controller are wrapped in update brackets on the query, and
 * the controller raises its own change notification. A counter suppresses the query's Changed
 * events while those brackets are open, so each edit produces one notification. Query changes made
 * from elsewhere are forwarded through SelectionQueryChanged, and Dispose detaches that handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    internal sealed class SingleModelTaskSelectionController
        : QueryControllerBase
    {
        private readonly QuadriModel m_QuadriModel;
        /// <summary>
        /// Shared with the caller and never copied, so edits made here are seen by every other
        /// holder of the same selection.
        /// </summary>
        private readonly QuadriSelection m_SelectionQuery;
        /// <summary>
        /// While true, SelectionQueryChanged ignores the query's Changed events.
        /// </summary>
        private bool m_SelectionUpdating;
        /// <summary>
        /// Nesting depth of update brackets opened by this controller; above zero, changes raised
        /// by the query are not forwarded.
        /// </summary>
        private int m_UpdateQueryCount;
        private CheckState m_ExplicitSelectAll = CheckState.Indeterminate;

        public SingleModelTaskSelectionController(
            QuadriModel quadriModel,
            QuadriSelection selectionQuery,
            bool processBasedQuery,
            bool readOnly)
            : base(processBasedQuery, readOnly)
        {
            if (quadriModel == null)
                throw new ArgumentNullException("quadriModel");

            if (selectionQuery == null)
                throw new ArgumentNullException("selectionQuery");

            m_QuadriModel = quadriModel;
            m_SelectionQuery = selectionQuery;
            // Subscribed for the controller's lifetime and removed in Dispose; without that, the
            // shared query would keep this controller alive and keep calling it.
            m_SelectionQuery.Changed += SelectionQueryChanged;
        }

        public override bool SelectAll
        {
            // An empty chosen set stands for "everything", so the set {5} gives false and {} gives
            // true.
            get { return m_SelectionQuery.ChoosenTaskDefinitionIds.Count == 0; }
            set
            {
                EnsureNotReadOnly();

                // Recorded before the early return, so even a value that matches the current state
                // is stored.
                m_ExplicitSelectAll = value ? CheckState.Checked : CheckState.Unchecked;

                if (value == SelectAll)
                    return;

                // Clearing the set inside one update bracket makes the query report a single
                // change, not one per removed ID.
                if (value)
                {
                    m_SelectionQuery.BeginUpdate();
                    m_SelectionQuery.ChoosenTaskDefinitionIds.Clear();
                    m_SelectionQuery.EndUpdate();
                }
                else
                {
                    // Unselecting everything is delegated to the feature query; the chosen task
                    // set is left as it is.
                    m_SelectionQuery.FeatureQuery.SelectAll = false;
                }
            }
        }

        public override bool TaskSelectionInUse
        {
            get { return m_SelectionQuery.ChoosenTaskDefinitionIds.Count != 0; }
        }

        public override bool FeaturesSelectionInUse
        {
            get { return false; }
        }

        public override bool LocationSelectionUnUse
        {
            get { return false; }
        }

        public override CheckState GetTaskCheckState(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null)
                throw new ArgumentNullException("taskDefinition");

            // The key is the task type ID, the same key SetTaskTypeChecked uses, so a definition
            // and its task type share one check state.
            bool selected = TaskSelection.Contains(taskDefinition.TaskTypeID);

            if (!selected)
                return CheckState.Unchecked;

            return CheckState.Checked;
        }

        public override void SetTaskChecked(QuadriTaskDefinition taskDefinition, bool checkedValue)
        {
            EnsureNotReadOnly();

            if (taskDefinition == null)
                throw new ArgumentNullException("taskDefinition");

            // Skipping a request that matches the current state avoids an update bracket and a
            // change notification when nothing changes.
            if (checkedValue != TaskSelection.Contains(taskDefinition.TaskTypeID))
            {
                BeginUpdateQuery();
                if (checkedValue)
                {
                    TaskSelection.Add(taskDefinition.TaskTypeID);
                }
                else
                {
                    TaskSelection.Remove(taskDefinition.TaskTypeID);
                }
                // Raised before the bracket closes, so any Changed event the query raises at
                // EndUpdate arrives while the counter is still above zero and is dropped. Only
                // this notification remains.
                NotifyChange();
                EndUpdateQuery();
            }
        }

        public override CheckState GetTaskTypeCheckState(QuadriTaskType taskType)
        {
            if (taskType == null)
                throw new ArgumentNullException("taskType");

            bool selected = TaskSelection.Contains(taskType.TaskTypeID);

            if (!selected)
                return CheckState.Unchecked;

            return CheckState.Checked;
        }

        public override void SetTaskTypeChecked(QuadriTaskType taskType, bool checkedValue)
        {
            EnsureNotReadOnly();

            if (taskType == null)
                throw new ArgumentNullException("taskType");

            if (checkedValue != TaskSelection.Contains(taskType.TaskTypeID))
            {
                BeginUpdateQuery();
                if (checkedValue)
                {
                    TaskSelection.Add(taskType.TaskTypeID);
                }
                else
                {
                    TaskSelection.Remove(taskType.TaskTypeID);
                }

                NotifyChange();
                EndUpdateQuery();
            }
        }

        // In features query

        public override CheckState GetFeatureTypeCheckState(QuadriFeatureTypeItem featureTypeItem)
        {
            return CheckState.Unchecked;
        }

        public override void SetFeatureTypeChecked(QuadriFeatureTypeItem featureTypeItem, bool checkedValue)
        {
        }

        public override int GetFilteredFeatureCount(QuadriFeatureTypeItem featureTypeItem)
        {
            return -1;
        }

        public override bool IsFeatureInFilter(QuadriFeatureItem featureItem)
        {
            return false;
        }

        public override CheckState GetFeatureCheckState(QuadriFeatureItem featureItem)
        {
            return CheckState.Unchecked;
        }

        public override void SetFeatureChecked(QuadriFeatureItem featureItem, bool checkedValue)
        {
        }

        public override void AddLocationFreeShape(Polygon2D freeShape, bool exclude)
        {
        }

        public override void EditLocationFreeShape(QuadriLocationFreeShape locationFreeShape, Polygon2D newFreeShape, bool exclude)
        {
        }

        public override void EditLocationRefLinkSection(QuadriLocationRefLinkSection locationRefLinkSection,
            double newStartPos, double newEndPos,
            QuadriDirection newDirection)
        {
        }

        public override void AddLocationShape(QuadriLocationShapeBase shape)
        {
        }

        public override void RemoveLocationShape(QuadriLocationShapeBase shape)
        {
        }

        /// <summary>
        /// Passes the feature query's live shape collection straight through, not a snapshot.
        /// </summary>
        public override ICollection<QuadriLocationShapeBase> AllLocationShapes
        {
            get { return m_SelectionQuery.FeatureQuery.LocationShapes; }
        }

        public override DateTime? DateOfInterest
        {
            get { return null; }
            set { }
        }

        public QuadriModel QuadriModel
        {
            get { return m_QuadriModel; }
        }

        public QuadriSelection SelectionQuery
        {
            get { return m_SelectionQuery; }
        }

        public override void BeginUpdate()
        {
            // The read-only check runs before any bracket opens, so a rejected call leaves the
            // nesting counter unchanged.
            EnsureNotReadOnly();
            BeginUpdateQuery();
            base.BeginUpdate();
        }

        public override void EndUpdate()
        {
            // Closes in the reverse order of BeginUpdate, so the query bracket stays open until
            // the base bracket has ended.
            base.EndUpdate();
            EndUpdateQuery();
        }

        protected override void OnChanged(EventArgs e)
        {
            UpdateSelectAll();
            base.OnChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The Disposed guard keeps a repeated Dispose from detaching the handler a second
            // time.
            if (!Disposed && disposing)
            {
                m_SelectionQuery.Changed -= SelectionQueryChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shorthand for the query's chosen ID set; all task check reads and writes go through it.
        /// </summary>
        private ChoosenIdSet TaskSelection
        {
            get { return m_SelectionQuery.ChoosenTaskDefinitionIds; }
        }

        private SelectedFeatureTypeCollection FeatureTypeSelection
        {
            get { return m_SelectionQuery.FeatureQuery.SelectedFeatureTypes; }
        }

        private QuadriLocationShapeCollection LocationShapes
        {
            get { return m_SelectionQuery.FeatureQuery.LocationShapes; }
        }

        private void UpdateSelectAll()
        {
            m_SelectionUpdating = true;
            try
            {
            }
            finally
            {
                m_SelectionUpdating = false;
            }
        }


        private void QuadriModelObjectsAdded(ObjectModel sender, ObjectModelEventArgs e)
        {
        }

        private void QuadriModelObjectsRemoved(ObjectModel sender, ObjectModelEventArgs e)
        {
        }

        private void SelectionQueryChanged(object sender, EventArgs e)
        {
            // Only changes made outside this controller's own brackets get here, for example by
            // another holder of the same query.
            if (m_SelectionUpdating || m_UpdateQueryCount > 0)
                return;

            NotifyChange();
        }

        /// <summary>
        /// Increments the counter before opening the query bracket and decrements it only after
        /// closing it, so the counter stays above zero for the whole bracket.
        /// </summary>
        private void BeginUpdateQuery()
        {
            m_UpdateQueryCount++;
            m_SelectionQuery.BeginUpdate();
        }

        private void EndUpdateQuery()
        {
            m_SelectionQuery.EndUpdate();
            m_UpdateQueryCount--;
        }

    }
}
