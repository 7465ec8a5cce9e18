/*
 * Builds a task grid page for a query view. Task definitions are gathered from every
 * model/selection pair by walking each model's task folders recursively, and rows are kept only if
 * they pass the include/exclude filters and are alive and not deleted. The folders that hold those
 * rows are watched. Any added or removed sub-task type unhooks them all and raises the redraw
 * event so the owner can rebuild the content. Right arrow, or the row button when it is built,
 * pushes a sub-setup that lists the feature instances of the chosen task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Divelements.SandGrid;
using Cyvovo.Core.Utils;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    internal class TaskGridSetup : QueryGridSetupBase
    {
        protected GridColumn m_ColumnName;
        protected Divelements.SandGrid.Specialized.GridDateTimeColumn m_ColumnDateModified;
        protected GridColumn m_ColumnType;
        protected GridColumn m_ColumnPath;
        protected GridColumn m_ColumnModel;
        protected Cyvovo.Core.UI.SandGrid.CheckStateGridColumn m_ColumnSelectionStatus;
		private ITaskPerformerRegistry m_TaskPerformerRegistry;
		private Cyvovo.Core.UI.SandGrid.GridRowButton m_ButtonShowInstances = null;
        /// <summary>
        /// Sorted in the constructor because LoadTasks looks tags up with BinarySearch, which gives
        /// wrong answers on an unsorted list.
        /// </summary>
        private readonly List<string> m_ExcludedTaskTypeTags;
        private readonly List<int> m_ExcludedTaskIds;
        /// <summary>
        /// Optional; when set, rows whose definition fails it get a disabled checkbox but are still
        /// listed.
        /// </summary>
        private readonly Func<QuadriTaskDefinition, bool> m_TaskSelectablePredicate;
        /// <summary>
        /// Null or empty means no restriction by ID; otherwise only these IDs are listed.
        /// </summary>
        private readonly List<int> m_IncludedTaskIds;
        private bool m_showButtonForInstances = false;
        private readonly IEnumerable<ModelQueryPair> m_Selection;

        public TaskGridSetup(QueryGrid grid, QueryControllerBase queryController, IEnumerable<ModelQueryPair> selection, IEnumerable<string> excludedTaskTypeTags, IEnumerable<int> excludedTaskIds, IEnumerable<int> includedTaskIds = null, Func<QuadriTaskDefinition, bool> taskSelectablePredicate = null)
            : base(grid, queryController)
        {
            if (selection == null) throw new ArgumentNullException("selection");
            if (excludedTaskTypeTags == null) throw new ArgumentNullException("excludedTaskTypeTags");
            if (excludedTaskIds == null) throw new ArgumentNullException("excludedTaskIds");

            // The inputs are copied into new lists before sorting, so the caller's sequences are
            // never reordered. The sort also makes the BinarySearch calls in LoadTasks valid.
            m_ExcludedTaskTypeTags = new List<string>(excludedTaskTypeTags);
            m_ExcludedTaskTypeTags.Sort();
            m_ExcludedTaskIds = new List<int>(excludedTaskIds);
            m_ExcludedTaskIds.Sort();
            // A null includedTaskIds leaves the field null, which LoadTasks reads the same as an
            // empty list: every ID passes.
            if (includedTaskIds != null)
            {
                m_IncludedTaskIds = new List<int>(includedTaskIds);
                m_IncludedTaskIds.Sort();
            }

            m_Selection = selection;
            m_TaskSelectablePredicate = taskSelectablePredicate;
            grid.CheckBoxes = false;
            Initialize();
        }

		

		#region Event delegates

		public delegate void Redraw();
        #endregion //Event delegates

        #region Events

        /// <summary>
        /// Raised by DisconnectTaskEventsAndRedraw after a watched folder gains or loses a sub-task
        /// type; nothing happens if no handler is attached.
        /// </summary>
        public event Redraw redraw;

        #endregion //Events

        /// <summary>
        /// Besides the base disconnection, unhooks the folder handlers and empties the list so a
        /// later load subscribes afresh instead of twice.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            foreach (ITaskFolder folder in m_LoadedTaskFolders)
            {
                folder.SubTaskTypeAdded -= ParentFolder_SubTaskTypeAdded;
                folder.SubTaskTypeRemoved -= ParentFolder_SubTaskTypeRemoved;
            }
            m_LoadedTaskFolders.Clear();
        }
        #region Public properties

        public override bool InUse
		{
			get { return QueryController.TaskSelectionInUse; }
		}

		public override bool IsPermanent
		{
			get { return true; }
		}

		public GridColumn ColumnName
		{
			get { return m_ColumnName; }
		}
		public Divelements.SandGrid.Specialized.GridDateTimeColumn ColumnDateModified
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
		public GridColumn ColumnModel
		{
			get { return m_ColumnModel; }
		}
		public Cyvovo.Core.UI.SandGrid.CheckStateGridColumn ColumnSelectionStatus
		{
			get { return m_ColumnSelectionStatus; }
		}

		public override string Title
		{
            get { return Properties.Resources.PageTitle_Tasks; }
		}

		#endregion //Public properties

		#region Internal functions

		/// <summary>
		/// Falls back to the tag itself when no registry is available or it has no definition for
		/// the tag. The registry is fetched once and cached. A null lookup result is retried on the
		/// next call.
		/// </summary>
		internal string GetTaskTypeDefinitionName(string taskTypeTag)
		{
			string sName = taskTypeTag;
			if (m_TaskPerformerRegistry == null)
				m_TaskPerformerRegistry = (ITaskPerformerRegistry)Cyvovo.Core.ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
			TaskTypeDefinition taskTypeDefinition = (m_TaskPerformerRegistry == null) ? null : m_TaskPerformerRegistry.FindTaskTypeDefinition(taskTypeTag);
			if (taskTypeDefinition != null)
				sName = taskTypeDefinition.Name;
			return sName;
		}

		/// <summary>
		/// Same registry lookup as GetTaskTypeDefinitionName, but yields null when no definition or
		/// registry is found, leaving the caller to supply a fallback icon.
		/// </summary>
		internal Image GetTaskTypeDefinitionIcon(string taskTypeTag)
		{
			Image icon = null;
			if (m_TaskPerformerRegistry == null)
				m_TaskPerformerRegistry = (ITaskPerformerRegistry)Cyvovo.Core.ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
			TaskTypeDefinition taskTypeDefinition = (m_TaskPerformerRegistry == null) ? null : m_TaskPerformerRegistry.FindTaskTypeDefinition(taskTypeTag);
			if (taskTypeDefinition != null)
				icon = taskTypeDefinition.Icon;
			return icon;
		}

        /// <summary>
        /// Folders whose add/remove events are currently hooked; the Contains check in LoadTasks
        /// keeps each folder subscribed at most once.
        /// </summary>
        private List<ITaskFolder> m_LoadedTaskFolders = new List<ITaskFolder>();
		#endregion //Internal functions

		#region Methods inherited from base class

		/// <summary>
		/// The order of AddRange is the grid's column order. The Name column is fixed at 700 pixels
		/// and always visible, and the Model column is hidden with Never visibility. The button
		/// column is only created and appended after the others under the instances flag.
		/// </summary>
		protected override void InitializeColumns(List<GridColumn> columns)
		{
            m_ColumnName = new GridColumn(Properties.Resources.GridColumn_Name)
			{
				AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.None,
				MinimumWidth = 10,
				ResizeBehavior = ElementResizeBehavior.ResizeCellContent,
				Width = 700,
				AllowEditing = false,
				AutoSortType = ColumnAutoSortType.Alphabetically,
                ForeColorSource = CellForeColorSource.Explicit,
                ForeColor = SystemColors.WindowText,
				Tag = new QueryGridColumnAttributes("Name", ColumnVisibility.Always)
			};
			m_ColumnDateModified = new Divelements.SandGrid.Specialized.GridDateTimeColumn(
                Properties.Resources.GridColumn_DateModified, 80)
			{
				DataFormatString = "{0:g}",   // General Date Format 
				MinimumWidth = 10,
				EnableSortWithinGroup = false,
				AllowReorder = false,
				AllowEditing = false,
                AutoSize = ColumnAutoSizeMode.None,
				Width = 95,
                ForeColorSource = CellForeColorSource.RowAlternatingGray,
				ResizeBehavior = ElementResizeBehavior.ResizeCellContent,
                Tag = new QueryGridColumnAttributes("DateModified", ColumnVisibility.WhenDetailView, Properties.Resources.QueryListing_GroupedByDateModified_16)
			};
            m_ColumnType = new GridColumn(Properties.Resources.GridColumn_TaskType, 100)
			{
				AllowReorder = false,
				MinimumWidth = 10,
                AutoSize = ColumnAutoSizeMode.None,
				ResizeBehavior = ElementResizeBehavior.ResizeCellContent,
				AllowEditing = false,
				AutoSortType = ColumnAutoSortType.Alphabetically,
                ForeColorSource = CellForeColorSource.RowAlternatingGray,
				Tag = new QueryGridColumnAttributes("Type", ColumnVisibility.WhenDetailViewAndNotGrouped, Properties.Resources.QueryListing_GroupedByType_16)
			};
            m_ColumnPath = new GridColumn(Properties.Resources.GridColumn_Folder, 100)
			{
				AllowReorder = false,
				MinimumWidth = 10,
                AutoSize = ColumnAutoSizeMode.None,
				ResizeBehavior = ElementResizeBehavior.ResizeCellContent,
				AllowEditing = false,
				AutoSortType = ColumnAutoSortType.Alphabetically,
                ForeColorSource = CellForeColorSource.RowAlternatingGray,
				Tag = new QueryGridColumnAttributes("Path", ColumnVisibility.WhenDetailViewAndNotGrouped, Properties.Resources.QueryListing_GroupedByFolder_16)
			};
            m_ColumnModel = new GridColumn(Properties.Resources.GridColumn_Model, 80)
			{
				AllowReorder = false,
				MinimumWidth = 10,
                AutoSize = ColumnAutoSizeMode.Fill,
				ResizeBehavior = ElementResizeBehavior.ResizeCellContent,
				AllowEditing = false,
				AutoSortType = ColumnAutoSortType.Alphabetically,
				Visible = false,
                ForeColorSource = CellForeColorSource.RowAlternatingGray,
				Tag = new QueryGridColumnAttributes("Model", ColumnVisibility.Never, Properties.Resources.QueryListing_GroupedByModel_16)
			};

			m_ColumnSelectionStatus = new Cyvovo.Core.UI.SandGrid.CheckStateGridColumn
				{
					HeaderText = Properties.Resources.GridColumn_SelectionStatus,
					GroupHeadingTextChecked = Properties.Resources.SelectionStatusSelected,
					GroupHeadingTextUnchecked = Properties.Resources.SelectionStatusNotSelected,
					GroupHeadingTextIndeterminate = Properties.Resources.SelectionStatusPartySelected,
					Width = 30,
					AllowReorder = false,
                    AutoSize = ColumnAutoSizeMode.None,
					ResizeBehavior = ElementResizeBehavior.ResizeCellContent,
					AllowEditing = false,
					AutoSortType = ColumnAutoSortType.Alphabetically,
					Tag = new QueryGridColumnAttributes("SelectionStatus", ColumnVisibility.Never)
				};
			if (m_showButtonForInstances)
			{
				// Clicking this button and pressing Right arrow both end in
				// ShowFeatureInstancesOfRow.
				m_ButtonShowInstances = new GridRowButton
					{
                        NormalImage = Properties.Resources.detailViewImage,
                        HotImage = Properties.Resources.moreDetailsHot,
                        PressedImage = Properties.Resources.moreDetailsPressed,
                        Size = Properties.Resources.detailViewImage.Size,
						ToolTipText = "Show feature instances"
					};

				m_ButtonShowInstances.Click += ButtonShowInstances_Click;
				ColumnButtons = new QueryButtonsGridColumn(new GridRowButton[] { m_ButtonShowInstances })
				{
					AllowEditing = false,
					Tag = new QueryGridColumnAttributes("Buttons", ColumnVisibility.Always)
				};
			}


			columns.AddRange(new GridColumn[]
									 {
										 m_ColumnName,
										 m_ColumnDateModified,
										 m_ColumnType,
										 m_ColumnPath,
										 m_ColumnModel,
										 m_ColumnSelectionStatus
									 });

			if (m_showButtonForInstances)
				columns.Add(ColumnButtons);
		}

		/// <summary>
		/// Name is left out, so rows can be grouped by date, type, folder, model or selection
		/// status but not by name.
		/// </summary>
		protected override void InitializeGroupColumns(List<GridColumn> groupColumns)
		{
			groupColumns.AddRange(new GridColumn[] {
				m_ColumnDateModified,
				m_ColumnType,
				m_ColumnPath,
				m_ColumnModel,
				m_ColumnSelectionStatus,
			});
		}

		public override void LoadContent()
		{
			LoadTasksFromSelection();
		}

		#endregion //Methods inherited from base class

		#region Internal methods

        /// <summary>
        /// Pairs whose model is not a QuadriModel or whose query is not a QuadriSelection are
        /// skipped silently. Tasks are then loaded for every entry in Models, not only the ones
        /// added here.
        /// </summary>
        internal void LoadTasksFromSelection()
        {
            if (m_Selection == null) return;
            foreach (ModelQueryPair pair in m_Selection)
            {
                if (pair.Model is QuadriModel && pair.Query is QuadriSelection)
                {
                    ModelQuerySetup modelGridSetup = new ModelQuerySetup((QuadriModel)pair.Model, this, (QuadriSelection)pair.Query, pair.IsMainModel, null);
                    Models.Add(modelGridSetup);
                }
            }
            foreach (ModelQuerySetup setup in Models)
            {
                LoadTasks(setup.Model.TaskRoot, setup);
            }
        }
        
        /// <summary>
        /// Depth-first recursion. Sub-folders are always descended into, even when the folder item
        /// itself fails the filters. An item that is both a definition and a folder is checked as a
        /// row and then recursed into.
        /// </summary>
        private void LoadTasks(ITaskFolder folder, ModelQuerySetup setup)
        {
            foreach (ITaskType taskType in folder.SubTaskTypes)
            {
                QuadriTaskDefinition taskDef = taskType as QuadriTaskDefinition;
                // Example: with included IDs {5, 9}, a definition with TaskTypeID 7 gets
                // BinarySearch < 0 and is skipped. With a null or empty list, every definition
                // passes this test.
                if (taskDef != null && (m_IncludedTaskIds == null || m_IncludedTaskIds.Count == 0 || m_IncludedTaskIds.BinarySearch(taskDef.TaskTypeID) >= 0))
                {
                    // A definition is dropped if its ID or its tag is in the excluded lists, or if
                    // it is not alive or is deleted.
                    if (m_ExcludedTaskIds.BinarySearch(taskDef.TaskTypeID) < 0 && m_ExcludedTaskTypeTags.BinarySearch(taskDef.TaskTypeTag) < 0 && taskDef.IsAlive && !taskDef.IsDeleted)
                    {
                        var row = new TaskGridRow(setup, taskDef);
                        if (m_TaskSelectablePredicate != null)
                        {
                            row.CheckBoxDisabled = !m_TaskSelectablePredicate(taskDef);
                        }
                        AddRow(row);
                        // Only folders that actually contributed a row are watched, so changes in
                        // folders with no listed tasks trigger no redraw.
                        if (!m_LoadedTaskFolders.Contains(taskDef.ParentFolder))
                        {
                            taskDef.ParentFolder.SubTaskTypeRemoved += ParentFolder_SubTaskTypeRemoved;
                            taskDef.ParentFolder.SubTaskTypeAdded += ParentFolder_SubTaskTypeAdded;
                            m_LoadedTaskFolders.Add(taskDef.ParentFolder);
                        }
                    }
                }
                ITaskFolder tf = taskType as ITaskFolder;
                if (tf != null)
                    LoadTasks(tf, setup);
            }
        }

        /// <summary>
        /// Neither handler looks at the event data; any addition or removal leads to a full
        /// disconnect and redraw.
        /// </summary>
        void ParentFolder_SubTaskTypeAdded(object sender, QuadriTaskTypeEventArgs e)
        {
            DisconnectTaskEventsAndRedraw();
        }

        void ParentFolder_SubTaskTypeRemoved(object sender, QuadriTaskTypeEventArgs e)
        {
            DisconnectTaskEventsAndRedraw();
        }

        /// <summary>
        /// Handlers are removed and the list cleared before redraw is raised. A reload triggered by
        /// redraw can then re-subscribe without duplicates.
        /// </summary>
        private void DisconnectTaskEventsAndRedraw()
        {
            foreach (ITaskFolder folder in m_LoadedTaskFolders)
            {
                folder.SubTaskTypeAdded -= ParentFolder_SubTaskTypeAdded;
                folder.SubTaskTypeRemoved -= ParentFolder_SubTaskTypeRemoved;
            }
            m_LoadedTaskFolders.Clear();
            if (redraw != null)
                redraw();
        }
		#endregion //Internal methods

		/// <summary>
		/// Right arrow with no modifier keys drills into the focused task. The key press is
		/// suppressed even when the focused row is not a TaskGridRow.
		/// </summary>
		internal override void GridKeyDown(KeyEventArgs e)
		{
			if ((e.Modifiers == 0) && (e.KeyCode == Keys.Right))
			{
				TaskGridRow row = Grid.FocusedRow as TaskGridRow;
				if (row != null)
				{
					ShowFeatureInstancesOfRow(row);
				}
				e.SuppressKeyPress = true;
			}
		}
		

		private void ButtonShowInstances_Click(object sender, Cyvovo.Core.UI.SandGrid.GridRowButtonClickEventArgs e)
		{
			TaskGridRow row = e.GridRow as TaskGridRow;
			if (row != null)
			{
				ShowFeatureInstancesOfRow(row);
			}
		}

		/// <summary>
		/// The wait cursor is restored in finally, even if building the sub-setup throws. If no
		/// PushSubSetup handler is attached, the new setup is created and then simply dropped.
		/// </summary>
		private void ShowFeatureInstancesOfRow(TaskGridRow row)
		{
			Cursor oldCursor = Grid.Cursor;
			Grid.Cursor = Cursors.WaitCursor;
			try
			{
                FeatureGridSetupBase fgSetup = new FeaturesByTaskGridSetup(Grid, QueryController, row.Setup.Selection, row.TaskDefinition);
				if (PushSubSetup != null)
				{
					PushSubSetup(this, fgSetup);
				}
			}
			finally
			{
				Grid.Cursor = oldCursor;
			}
		}
	}
}
