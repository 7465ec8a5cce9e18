/*
 * Builds the grid page that lists the task types touched in each selected Quadri model. The
 * constructor copies and sorts the exclusion lists, keeps the model/query pairs, and then runs
 * initialization. The grid has four columns, and three of them can also be used for grouping.
 * Loading wraps each Quadri model/query pair in a ModelQuerySetup. It then adds one row for each
 * new or updated visible task type, followed by rows for task types deleted from existing ones.
 * Task type names and icons come from the task performer registry, which is resolved from the
 * service manager on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Divelements.SandGrid;
using Divelements.SandGrid.Specialized;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    internal sealed class TaskTypeGridSetup
        : QueryGridSetupBase
    {
        private GridColumn m_ColumnName;
        private GridDateTimeColumn m_ColumnDateModified;
        private GridColumn m_ColumnType;
        private GridColumn m_ColumnPath;

        private readonly List<string> m_ExcludedTaskTypeTags;
        private readonly List<int> m_ExcludedTaskIds;
        /// <summary>
        /// Stored as given and enumerated again on each load, so a reload reflects the caller's
        /// current contents.
        /// </summary>
        private readonly IEnumerable<ModelQueryPair> m_Selection;

        private ITaskPerformerRegistry m_TaskPerformerRegistry;

        public TaskTypeGridSetup(
            QueryGrid grid,
            QueryControllerBase queryController,
            IEnumerable<ModelQueryPair> selection,
            IEnumerable<string> excludedTaskTypeTags,
            IEnumerable<int> excludedTaskIds)
            : base(grid, queryController)
        {
            if (selection == null)
                throw new ArgumentNullException("selection");

            if (excludedTaskTypeTags == null)
                throw new ArgumentNullException("excludedTaskTypeTags");

            if (excludedTaskIds == null)
                throw new ArgumentNullException("excludedTaskIds");

            // Copied into private lists, so later changes to the caller's sequences do not affect
            // this grid.
            m_ExcludedTaskTypeTags = new List<string>(excludedTaskTypeTags);
            m_ExcludedTaskTypeTags.Sort();

            m_ExcludedTaskIds = new List<int>(excludedTaskIds);
            m_ExcludedTaskIds.Sort();

            m_Selection = selection;

            Initialize();
        }

        public override bool InUse
        {
            // Delegates to the controller; the page counts as in use whenever the controller
            // reports a task selection.
            get { return QueryController.TaskSelectionInUse; }
        }

        public override bool IsPermanent
        {
            get { return true; }
        }

        protected override void InitializeGrid(QueryGrid queryGrid)
        {
            // Rows are not checked in this grid, so its check box column is turned off.
            queryGrid.CheckBoxes = false;
        }

        public GridColumn ColumnName
        {
            get { return m_ColumnName; }
        }

        public GridDateTimeColumn ColumnDateModified
        {
            get { return m_ColumnDateModified; }
        }

        public GridColumn ColumnType
        {
            get { return m_ColumnType; }
        }

        public GridColumn ColumnPath
        {
            get { return m_ColumnPath; }
        }

        public override string Title
        {
            get { return Resources.PageTitle_Tasks; }
        }

        internal string GetTaskTypeDefinitionName(string taskTypeTag)
        {
            // The registry is requested under the concrete TaskPerformerRegistry type and cast to
            // the interface. If the service is missing, the field stays null and the lookup is
            // tried again on the next call.
            if (m_TaskPerformerRegistry == null)
                m_TaskPerformerRegistry = (ITaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));

            TaskTypeDefinition taskTypeDefinition =
                (m_TaskPerformerRegistry != null) ? m_TaskPerformerRegistry.FindTaskTypeDefinition(taskTypeTag) : null;

            // Falls back to the raw tag, so an unknown tag such as "X" is shown as "X" and not as
            // an empty cell.
            return (taskTypeDefinition != null) ? taskTypeDefinition.Name : taskTypeTag;
        }

        internal Image GetTaskTypeDefinitionIcon(string taskTypeTag)
        {
            if (m_TaskPerformerRegistry == null)
                m_TaskPerformerRegistry = (ITaskPerformerRegistry)ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));

            TaskTypeDefinition taskTypeDefinition =
                (m_TaskPerformerRegistry != null) ? m_TaskPerformerRegistry.FindTaskTypeDefinition(taskTypeTag) : null;

            // Unlike the name, there is no fallback: an unknown tag or a missing registry yields a
            // null icon.
            return (taskTypeDefinition != null) ? taskTypeDefinition.Icon : null;
        }

        protected override void InitializeColumns(List<GridColumn> columns)
        {
            // Name
            m_ColumnName = new GridColumn(Resources.GridColumn_Name);
            m_ColumnName.AllowReorder = false;
            m_ColumnName.AutoSize = ColumnAutoSizeMode.Fill;
            m_ColumnName.ResizeBehavior = ElementResizeBehavior.Mixed;
            m_ColumnName.Width = 100;
            m_ColumnName.AllowEditing = false;
            m_ColumnName.AutoSortType = ColumnAutoSortType.ByData;
            m_ColumnName.ForeColorSource = CellForeColorSource.ThemeControlText;
            m_ColumnName.ForeColor = SystemColors.WindowText;
            // The tag carries the column key and its visibility rule; Name is the only column
            // shown in every view.
            m_ColumnName.Tag = new QueryGridColumnAttributes("Name", ColumnVisibility.Always);

            // DateModified
            m_ColumnDateModified = new GridDateTimeColumn(Resources.GridColumn_DateModified, 80);
            // The "g" format is the general short date and time pattern of the current culture.
            m_ColumnDateModified.DataFormatString = "{0:g}";
            m_ColumnDateModified.EnableSortWithinGroup = true;
            m_ColumnDateModified.AllowReorder = false;
            m_ColumnDateModified.AllowEditing = false;
            m_ColumnDateModified.AutoSize = ColumnAutoSizeMode.None;
            m_ColumnDateModified.Width = 95;
            m_ColumnDateModified.ForeColorSource = CellForeColorSource.Back;
            m_ColumnDateModified.ResizeBehavior = ElementResizeBehavior.Mixed;
            m_ColumnDateModified.Tag = new QueryGridColumnAttributes("DateModified", ColumnVisibility.WhenDetailView, Resources.QueryListing_GroupedByDateModified_16);

            // Type
            m_ColumnType = new GridColumn(Resources.GridColumn_TaskType, 100);
            m_ColumnType.AllowReorder = false;
            m_ColumnType.AutoSize = ColumnAutoSizeMode.None;
            m_ColumnType.ResizeBehavior = ElementResizeBehavior.Mixed;
            m_ColumnType.AllowEditing = false;
            m_ColumnType.AutoSortType = ColumnAutoSortType.ByData;
            m_ColumnType.ForeColorSource = CellForeColorSource.Back;
            m_ColumnType.Tag = new QueryGridColumnAttributes("Type", ColumnVisibility.WhenDetailViewAndNotGrouped, Resources.QueryListing_GroupedByType_16);

            // Folder
            m_ColumnPath = new GridColumn(Resources.GridColumn_Folder, 100);
            m_ColumnPath.AllowReorder = false;
            m_ColumnPath.AutoSize = ColumnAutoSizeMode.Fill;
            m_ColumnPath.ResizeBehavior = ElementResizeBehavior.Mixed;
            m_ColumnPath.AllowEditing = false;
            m_ColumnPath.AutoSortType = ColumnAutoSortType.ByData;
            m_ColumnPath.ForeColorSource = CellForeColorSource.Back;
            m_ColumnPath.Tag = new QueryGridColumnAttributes("Path", ColumnVisibility.WhenDetailViewAndNotGrouped, Resources.QueryListing_GroupedByFolder_16);

            // The order of this array sets the left-to-right column order.
            columns.AddRange(new [] {m_ColumnName, m_ColumnDateModified, m_ColumnType, m_ColumnPath});
        }

        protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
        {
            // Name is left out, so rows can be grouped by date, type or folder but not by name.
            groupColumns.AddRange(new [] { m_ColumnDateModified, m_ColumnType, m_ColumnPath });
        }

        public override void LoadContent()
        {
            LoadTasksFromModelStatus();
        }

        internal void LoadTasksFromModelStatus()
        {
            // Cleared first so that a repeated load does not accumulate model setups.
            Models.Clear();
            if (m_Selection == null)
                return;

            foreach (ModelQueryPair modelQueryPair in m_Selection)
            {
                // Pairs whose model is not a QuadriModel, or whose query is not a QuadriSelection,
                // are skipped without error.
                if (modelQueryPair.Model is QuadriModel && modelQueryPair.Query is QuadriSelection)
                {
                    ModelQuerySetup modelQuerySetup = new ModelQuerySetup(
                        (QuadriModel)modelQueryPair.Model,
                        this,
                        (QuadriSelection)modelQueryPair.Query,
                        modelQueryPair.IsMainModel,
                        null);
                    Models.Add(modelQuerySetup);
                }
            }

            foreach (ModelQuerySetup model in Models)
            {
                QuadriModel quadriModel = model.Model;

                // Only task types that are new or updated, not deleted and not invisible get a
                // row. A type that is both new and deleted is excluded here and skipped again in
                // the deleted pass below, so it never appears.
                foreach (QuadriTaskType quadriTaskType in quadriModel.TaskTree.TaskIndex.All.Where(tt => (tt.IsNew || tt.IsUpdated) && !tt.IsDeleted && !tt.Invisible))
                {
                    AddRow(new TaskTypeGridRow(model, quadriTaskType));
                }

                // Deleted task types are gathered from the root folder first and then from the
                // subfolders visited by ForEachSubFolder.
                List<ITaskType> allDeletedTaskTypes = new List<ITaskType>();

                allDeletedTaskTypes.AddRange(quadriModel.TaskTree.Root.DeletedTaskTypes);
                quadriModel.TaskTree.Root.ForEachSubFolder(subFolder =>
                {
                    IEnumerable<ITaskType> deletedTaskTypes = subFolder.DeletedTaskTypes;
                    allDeletedTaskTypes.AddRange(deletedTaskTypes);
                }, true);

                foreach (ITaskType deletedTaskType in allDeletedTaskTypes)
                {
                    // Deleted types that were also new are skipped, since they have no earlier
                    // state to show.
                    if (deletedTaskType.IsNew)
                        continue;

                    TaskTypeGridRow gr = new TaskTypeGridRow(model, deletedTaskType as QuadriTaskType);
                    // Compared against a freshly built row, so duplicate suppression depends on
                    // how TaskTypeGridRow defines equality.
                    if (!Rows.Contains(gr))
                    {
                        AddRow(gr);
                    }
                }
            }
        }
    }
}
