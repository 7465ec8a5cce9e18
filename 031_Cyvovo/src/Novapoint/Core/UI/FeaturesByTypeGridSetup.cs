/*
 * Lists every feature of one feature type with a selection checkbox per row, and keeps those
 * checks in step with the query controller. LoadFeatures runs its own query, restricted to the
 * type, and gives each row its initial check state from the controller. When a row's check
 * changes, the base row calls RowCheckedChanged, and this setup forwards the change to the
 * controller while updates are suspended. Filtering combines the row's text match with the
 * controller's filter unless empty rows are shown. UpdateCheckStates pulls the check states back
 * from the controller for all rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Divelements.SandGrid;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Setup object for quadri features selected by type.
    /// </summary>
    internal sealed class FeaturesByTypeGridSetup : FeatureGridSetupBase
    {

        #region Fields

        /// <summary>
        /// The feature type whose features are listed. Its name forms the title, and its ID keys
        /// both the load query and the selection entry.
        /// </summary>
        private readonly QuadriFeatureTypeItem m_FeatureTypeItem ;

        /// <summary>
        /// Check-state column created in InitializeColumns. It is used both for display and as a
        /// group column.
        /// </summary>
        private CheckStateGridColumn m_ColumnSelectionStatus;

        #endregion

        #region Constructors and destructors

        public FeaturesByTypeGridSetup(QueryGrid grid, QueryControllerBase queryController, QuadriSelection quadriSelection, QuadriFeatureTypeItem featureTypeItem)
            : base(grid, queryController, quadriSelection)
        {
            if (featureTypeItem == null) throw new ArgumentNullException("featureTypeItem");
            m_FeatureTypeItem = featureTypeItem;

            Initialize();
            LoadFeatures();
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override string Title
        {
            get { return string.Format(Properties.Resources.FeatureInstance_Title, m_FeatureTypeItem.Name); }
        }

        /// <summary>
        /// Has task filtering been enabled for the feature type item?
        /// </summary>
        public override bool InUse
        {
            // Counts as in use when the type's selection mode in the current query is ByTasks or
            // None.
            get { return SelectedFeatureType.SelectionMode == FeatureTypeSelectionMode.ByTasks || SelectedFeatureType.SelectionMode == FeatureTypeSelectionMode.None; }
        }

        /// <inheritdoc/>
        public override string BackButtonText
        {
            get { return Properties.Resources.FeaturesByTypeGridSetup_BackButtonText_Types; }
        }

        /// <summary>
        /// Get the column containing the selection status icon.
        /// </summary>
        public CheckStateGridColumn ColumnSelectionStatus
        {
            get { return m_ColumnSelectionStatus; }
        }

        /// <summary>
        /// Get the query-specific selected feature type handling object.
        /// </summary>
        public SelectedFeatureType SelectedFeatureType
        {
            // Fetches the entry for this feature type from the selection's feature query by
            // calling Add with the type ID, on every access.
            get { return QuadriSelection.FeatureQuery.SelectedFeatureTypes.Add(m_FeatureTypeItem.FeatureTypeId); }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void ApplyFilter(FilterCause filterCause)
        {
            base.ApplyFilter(filterCause);
            // Runs after the base filtering and refreshes the watermark text from the current
            // ShowEmptyRows flag and the controller's filter state.
            ExtraWatermarkText = FeatureTypeGridSetup.GetExtraWatermarkTextForFilters(ShowEmptyRows, QueryController);
        }

        #region Item checked state

        internal override void RowCheckedChanged(FeatureGridRow row)
        {
            // Suspends grid updates while the controller records the check, and the finally block
            // resumes them even if SetFeatureChecked throws.
            SuspendUpdates();
            try
            {
                QueryController.SetFeatureChecked(row.FeatureItem, row.Checked);
            }
            finally
            {
                ResumeUpdates();
            }
        }

        #endregion

        internal override bool IsRowFilteredOut(FeatureGridRow row)
        {
            if (row == null) throw new ArgumentNullException("row");

            // Hides a row only when empty rows are not shown and the controller says the feature
            // is outside its filter. With ShowEmptyRows true, every row that matches the text is
            // kept.
            return !ShowEmptyRows && !QueryController.IsFeatureInFilter(row.FeatureItem);
        }

        #endregion

        #region Grid initialization

        /// <inheritdoc />
        protected override void UpdateCheckStates()
        {
            // Overwrites each row's check state with the controller's current value, so the grid
            // follows selection changes made elsewhere.
            foreach (FeatureGridRow row in Rows.Cast<FeatureGridRow>())
            {
                row.CheckState = QueryController.GetFeatureCheckState(row.FeatureItem);
            }
        }

        protected override void InitializeColumns(List<GridColumn> columns)
        {
            base.InitializeColumns(columns);
            m_ColumnSelectionStatus = new CheckStateGridColumn
            {
                HeaderText = Properties.Resources.GridColumn_SelectionStatus,
                GroupHeadingTextChecked = Properties.Resources.SelectionStatusSelected,
                GroupHeadingTextUnchecked = Properties.Resources.SelectionStatusNotSelected,
                GroupHeadingTextIndeterminate = Properties.Resources.SelectionStatusPartySelected,
                Width = 30,
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.None,
                ResizeBehavior = ElementResizeBehavior.AutoSize,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.Toggle,
                Tag = new QueryGridColumnAttributes("SelectionStatus", ColumnVisibility.Never)
            };

            // Adds Name, State and the selection column. The Feature Type column built by the base
            // is left out because every row here has the same type.
            columns.AddRange(new[]
                {
                    ColumnName,
                    ColumnState,
                    ColumnSelectionStatus
                });
        }

        protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
        {
            groupColumns.AddRange(new[]
                {
                    ColumnState,
                    ColumnSelectionStatus
                });
        }
        #endregion

        #region Loading content

        /// <inheritdoc />
        public override void LoadContent()
        {
            LoadFeatures();
        }

        private void LoadFeatures()
        {
            QuadriModel model = m_FeatureTypeItem.Model;
            if (model == null) throw new InvalidOperationException("Feature type item doesn't have a model attached.");

            var modelQuerySetup = new ModelQuerySetup(model, this, QuadriSelection, true, null);

            // Builds a new query, not the selection's own, that selects nothing except this type
            // by feature references, so the grid lists all of the type's features whatever the
            // current selection is.
            var query = new QuadriFeatureQuery(model.ModelId) { SelectAll = false };
            query.SelectedFeatureTypes.SetSelectionMode(m_FeatureTypeItem.FeatureTypeId, FeatureTypeSelectionMode.ByFeatureReferences);

            var featureSet = model.Project.GetFeatures(query, true);
            for (int n = 0; n < featureSet.Count; n++)
            {
                QuadriFeatureItem featureItem = featureSet.GetItem(n);

                // Each row starts with the controller's check state for its feature.
                var featureGridRow = new FeatureGridRow(modelQuerySetup, featureItem)
                {
                    CheckState = QueryController.GetFeatureCheckState(featureItem)
                };

                AddRow(featureGridRow);
            }
        }

        #endregion

    }
}
