/*
 * Shows, as a grid, the features in the result of a task definition's last execution. The
 * constructor checks for a task, runs the base Initialize to set up columns and the grid, and then
 * loads one FeatureGridRow per feature. Rows have no checkboxes and no check-state syncing, and
 * InUse is always false. LoadContent reloads the features through the same LoadFeatures path.
 */
using System;
using System.Collections.Generic;
using Divelements.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Setup object for quadri features selected by task.
    /// </summary>
    internal sealed class FeaturesByTaskGridSetup : FeatureGridSetupBase
    {

        #region Fields

        /// <summary>
        /// The task whose name forms the title and whose model and last execution provide the
        /// features.
        /// </summary>
        private readonly QuadriTaskDefinition m_TaskDefinition;

        #endregion

        #region Constructors and destructors

        public FeaturesByTaskGridSetup(QueryGrid grid, QueryControllerBase queryController, QuadriSelection quadriSelection, QuadriTaskDefinition taskDefinition)
            : base(grid, queryController, quadriSelection)
        {
            if (taskDefinition == null) throw new ArgumentNullException("taskDefinition");
            m_TaskDefinition = taskDefinition;

            // Initialization comes before loading, so the base columns exist when the rows created
            // in LoadFeatures ask for their cell values.
            Initialize();
            LoadFeatures();
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override string Title
        {
            get { return string.Format(Properties.Resources.FeatureInstance_Title, m_TaskDefinition.Name); }
        }

        /// <summary>
        /// Always false for features by tasks.
        /// </summary>
        public override bool InUse
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public override string BackButtonText
        {
            get { return Properties.Resources.FeaturesByTaskGridSetup_BackButtonText; }
        }

        #endregion

        #region Grid initialization

        protected override void InitializeColumns(List<GridColumn> columns)
        {
            base.InitializeColumns(columns);
            // Shows all three base columns, including Feature Type, because a task result can hold
            // features of several types.
            columns.AddRange(new[]
                {
                    ColumnName,
                    ColumnFeatureType,
                    ColumnState
                });
        }

        protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
        {
            groupColumns.AddRange(new[]
                {
                    ColumnFeatureType,
                    ColumnState
                });
        }

        protected override void InitializeGrid(QueryGrid queryGrid)
        {
            // Checkboxes are turned off, which matches the empty UpdateCheckStates below.
            queryGrid.CheckBoxes = false;
        }

        /// <inheritdoc />
        protected override void UpdateCheckStates()
        {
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
            QuadriModel model = m_TaskDefinition.Model;
            // A task with no model cannot be loaded and raises InvalidOperationException. If the
            // last execution has no result query, the grid simply gets no rows.
            if (model == null) throw new InvalidOperationException("Task definition doesn't have a model attached.");
            QuadriFeatureQuery query = m_TaskDefinition.LastExecution.ResultQuery;

            if (query != null)
            {
                // One shared ModelQuerySetup serves every row created in this load, and it
                // receives this setup object.
                var modelQuerySetup = new ModelQuerySetup(model, this, QuadriSelection, true, null);

                var featureSet = model.Project.GetFeatures(query, true);
                for (int n = 0; n < featureSet.Count; n++)
                {
                    QuadriFeatureItem featureItem = featureSet.GetItem(n);

                    var featureGridRow = new FeatureGridRow(modelQuerySetup, featureItem);

                    AddRow(featureGridRow);
                }
            }
        }

        #endregion

    }
}
