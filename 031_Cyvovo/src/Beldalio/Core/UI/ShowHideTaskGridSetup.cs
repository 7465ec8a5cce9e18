/*
 * Sets up a task-definition grid by building its columns and the columns it can group by. It can
 * also select the rows whose tasks are linked to features in the current global selection. The
 * constructor passes the exclusion and inclusion filters to the base setup, with a null last
 * argument. InitializeGroupColumns reuses the column objects that InitializeColumns stores in the
 * m_ fields, so it expects that method to have run first. SelectTasksForSelectedFeatures looks up
 * each selected feature id in every model's task tree, then marks the matching rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Divelements.SandGrid;
using Divelements.SandGrid.Specialized;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Setup for displaying <see cref="QuadriTaskDefinition"/>s that can be hidden/unhidden.
    /// </summary>
    internal sealed class ShowHideTaskGridSetup : TaskGridSetup
    {
        #region Construction

        /// <summary>
        /// includedTaskIds defaults to null, and every filter is handed to the base unchanged.
        /// </summary>
        public ShowHideTaskGridSetup(QueryGrid grid, QueryControllerBase queryController,
            IEnumerable<ModelQueryPair> selection, IEnumerable<string> excludedTaskTypeTags,
            IEnumerable<int> excludedTaskIds, IEnumerable<int> includedTaskIds = null)
            : base(grid, queryController, selection, excludedTaskTypeTags, excludedTaskIds, includedTaskIds, null)
        {
        }

        #endregion Construction

        #region Internal methods

        /// <summary>
        /// Replaces the grid's row selection with the distinct tasks linked to any selected feature
        /// in any model, then scrolls the first selected element into view.
        /// </summary>
        internal void SelectTasksForSelectedFeatures()
        {
            // Clearing first makes the result replace any earlier row selection instead of adding
            // to it.
            Grid.SelectedElements.Clear();
            // The Contains checks below keep this list free of duplicates when one task is linked
            // to several selected features or models.
            var selectedTasks = new List<QuadriTaskDefinition>();
            List<QuadriTaskDefinition> filteredTaskDefinitions = null;
            // The selection may hold other object kinds; only QuadriFeatureItem entries are used.
            foreach (IObjectBase item in SelectManager.Instance.CurrentSelection.AllObjectItems)
            {
                QuadriFeatureItem featureItem = item as QuadriFeatureItem;
                if (featureItem != null)
                {
                    // The same feature id is looked up in every model, so tasks from all models in
                    // the setup are collected.
                    foreach (ModelQuerySetup setup in Models)
                    {
                        filteredTaskDefinitions =
                            setup.Model.TaskTree.GetTaskDefinitions(featureItem.FeatureId);
                        // A null result means this model returned no task list for the feature, so
                        // it is skipped.
                        if (filteredTaskDefinitions != null)
                        {
                            foreach (QuadriTaskDefinition filteredTaskDefinition in filteredTaskDefinitions)
                            {
                                // Example: features A and B both linked to task T give T once, in
                                // first-seen order.
                                if (!selectedTasks.Contains(filteredTaskDefinition))
                                {
                                    selectedTasks.Add(filteredTaskDefinition);
                                }
                            }
                        }
                    }
                }
            }
            // Rows are matched with List.Contains, so equality of the task definition objects
            // decides which rows get selected.
            foreach (TaskGridRow taskGridRow in Grid.Rows)
            {
                if (selectedTasks.Contains(taskGridRow.TaskDefinition))
                {
                    taskGridRow.Selected = true;
                }
            }
            // Guards the [0] index below when no row matched.
            if (Grid.SelectedElements.Count > 0)
            {
                Grid.ScrollElementIntoView(Grid.SelectedElements[0]);
            }
        }

        #endregion Internal methods

        #region Overrides of TaskGridSetup

        /// <summary>
        /// Builds all six columns and keeps each in a field so the group list can reuse the same
        /// objects. Each Tag carries a key and a visibility rule.
        /// </summary>
        protected override void InitializeColumns(List<GridColumn> columns)
        {
            // Name is the only column with visibility Always and is left out of the group list. It
            // takes its text colour from owner and row, while the date, type, folder and model
            // columns use owner only.
            m_ColumnName = new GridColumn(Resources.GridColumn_Name)
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.Grow,
                MinimumWidth = 10,
                ResizeBehavior = ElementResizeBehavior.Size,
                Width = 100,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.TextCaseInsensitive,
                ForeColorSource = CellForeColorSource.OwnerAndRow,
                ForeColor = SystemColors.WindowText,
                Tag = new QueryGridColumnAttributes("Name", ColumnVisibility.Always)
            };

            // "{0:g}" is the .NET general short date and time pattern of the current culture: a
            // short date plus hours and minutes.
            m_ColumnDateModified = new GridDateTimeColumn(Resources.GridColumn_DateModified, 80)
            {
                DataFormatString = "{0:g}",
                MinimumWidth = 10,
                EnableSortWithinGroup = true,
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.None,
                Width = 95,
                ForeColorSource = CellForeColorSource.Owner,
                ResizeBehavior = ElementResizeBehavior.Size,
                Tag = new QueryGridColumnAttributes("DateModified", ColumnVisibility.WhenDetailView, image: Resources.QueryListing_GroupedByDateModified_16)
            };

            // Visible only in detail view while the grid is not grouped; the folder column below
            // uses the same rule.
            m_ColumnType = new GridColumn(Resources.GridColumn_TaskType, 100)
            {
                AllowReorder = false,
                MinimumWidth = 10,
                AutoSize = ColumnAutoSizeMode.None,
                ResizeBehavior = ElementResizeBehavior.Size,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.TextCaseInsensitive,
                ForeColorSource = CellForeColorSource.Owner,
                Tag = new QueryGridColumnAttributes("Type", ColumnVisibility.WhenDetailViewAndNotGrouped, image: Resources.QueryListing_GroupedByType_16)
            };

            m_ColumnPath = new GridColumn(Resources.GridColumn_Folder, 100)
            {
                AllowReorder = false,
                MinimumWidth = 10,
                AutoSize = ColumnAutoSizeMode.None,
                ResizeBehavior = ElementResizeBehavior.Size,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.TextCaseInsensitive,
                ForeColorSource = CellForeColorSource.Owner,
                Tag = new QueryGridColumnAttributes("Path", ColumnVisibility.WhenDetailViewAndNotGrouped, image: Resources.QueryListing_GroupedByFolder_16)
            };

            // Created hidden with visibility Never, but still offered in the group column list.
            m_ColumnModel = new GridColumn(Resources.GridColumn_Model, 80)
            {
                AllowReorder = false,
                MinimumWidth = 10,
                AutoSize = ColumnAutoSizeMode.Grow,
                ResizeBehavior = ElementResizeBehavior.Size,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.TextCaseInsensitive,
                Visible = false,
                ForeColorSource = CellForeColorSource.Owner,
                Tag = new QueryGridColumnAttributes("Model", ColumnVisibility.Never, image: Resources.QueryListing_GroupedByModel_16)
            };

            // The group heading texts for checked, unchecked and indeterminate states let grouping
            // split rows into selected, not selected and partly selected.
            m_ColumnSelectionStatus = new Cyvovo.Core.UI.SandGrid.CheckStateGridColumn()
            {
                HeaderText = Resources.GridColumn_SelectionStatus,
                GroupHeadingTextChecked = Resources.SelectionStatusSelected,
                GroupHeadingTextUnchecked = Resources.SelectionStatusNotSelected,
                GroupHeadingTextIndeterminate = Resources.SelectionStatusPartySelected,
                Width = 30,
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.None,
                ResizeBehavior = ElementResizeBehavior.Size,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.TextCaseInsensitive,
                Tag = new QueryGridColumnAttributes("SelectionStatus", ColumnVisibility.Never)
            };

            // AllowReorder is false on all six columns, so the user cannot change this array
            // order.
            columns.AddRange(new GridColumn[]{
                m_ColumnName,
                m_ColumnDateModified,
                m_ColumnType,
                m_ColumnPath,
                m_ColumnModel,
                m_ColumnSelectionStatus});
        }

        /// <summary>
        /// Every column except Name is offered for grouping, using the instances created in
        /// InitializeColumns.
        /// </summary>
        protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
        {
            groupColumns.AddRange(new GridColumn[]{
                m_ColumnDateModified,
                m_ColumnType,
                m_ColumnPath,
                m_ColumnModel,
                m_ColumnSelectionStatus
            });
        }

        #endregion Overrides of TaskGridSetup
    }
}
