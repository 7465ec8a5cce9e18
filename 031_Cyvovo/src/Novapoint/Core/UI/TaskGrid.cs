/*
 * Shows one model's tasks in a QueryGrid with a search bar above it. Initialize builds a
 * TaskGridSetup for the model, loads and activates it. Until that happens, the column properties
 * and GetTaskTypeName throw. Search text is passed to the setup's FilterText. The view-setup
 * drop-down switches grouping and the compact or details view mode; its grouping items are rebuilt
 * from the setup's GroupColumns on Initialize, and their check marks are refreshed each time the
 * menu opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Specialized;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
	public partial class TaskGrid : UserControl
	{
		#region Data Members

		private TaskGridSetup m_GridSetup;
		/// <summary>
		/// Handed to the TaskGridSelection created in Initialize.
		/// </summary>
		private readonly HashSet<QuadriTaskDefinition> m_SelectedTasks = new HashSet<QuadriTaskDefinition>();
		/// <summary>
		/// Holds the CheckBoxes value so that one set before Initialize can be applied to queryGrid
		/// afterwards.
		/// </summary>
		private bool m_CheckBoxes;
		/// <summary>
		/// The "group by" items inserted into the drop-down for each group column. Keeping them
		/// here lets a reload remove them and lets ItemClicked tell them apart from the fixed
		/// items.
		/// </summary>
		private readonly List<ToolStripItem> m_DynamicGroupingMenuItems = new List<ToolStripItem>( 4 );

		#endregion

		#region Constructors

		public TaskGrid()
		{
			InitializeComponent();

			// Clear Heading
			textBoxSearch.Text = "";
		}

		/// <summary>
		/// Throws on a null model. It builds a single-model query pair, loads and activates the
		/// setup, reapplies the stored CheckBoxes value, and rebuilds the grouping items.
		/// </summary>
		public void Initialize( QuadriModel model, IEnumerable<int> includedTaskTypeIds = null )
		{
			if( model == null )
				throw new ArgumentNullException( "model" );

			// Init Task Grid
			var grid_sel = new TaskGridSelection( m_SelectedTasks, false );
			var sel = new QuadriSelection( model.ModelId );
			var models = new ModelQueryPair( model, sel, true );
			m_GridSetup = new TaskGridSetup( queryGrid, grid_sel, new[] {models}, new string[0], new int[0], includedTaskTypeIds, null );
			m_GridSetup.LoadContent();
			m_GridSetup.Activate();
			queryGrid.CheckBoxes = m_CheckBoxes;

			// Passing true builds the grouping items from the new setup's GroupColumns rather than
			// only refreshing check marks.
			UpdateGroupingUI( true );
		}

		#endregion

		#region Properties

		public bool CheckBoxes
		{
			get { return m_CheckBoxes; }
			set
			{
				m_CheckBoxes = value;
				queryGrid.CheckBoxes = value;
			}
		}

		public bool ShowSearchBar
		{
			get { return panelSearchBar.Visible; }
			set { panelSearchBar.Visible = value; }
		}

		public GridBase Grid
		{
			get { return queryGrid; }
		}

		/// <summary>
		/// This and the other column properties throw InvalidOperationException until Initialize
		/// has run.
		/// </summary>
		public GridColumn ColumnName
		{
			get
			{
				EnsureInitialized();
				return m_GridSetup.ColumnName;
			}
		}

		public GridDateTimeColumn ColumnDateModified
		{
			get
			{
				EnsureInitialized();
				return m_GridSetup.ColumnDateModified;
			}
		}

		public GridColumn ColumnType
		{
			get
			{
				EnsureInitialized();
				return m_GridSetup.ColumnType;
			}
		}

		public GridColumn ColumnPath
		{
			get
			{
				EnsureInitialized();
				return m_GridSetup.ColumnPath;
			}
		}

		public GridColumn ColumnModel
		{
			get
			{
				EnsureInitialized();
				return m_GridSetup.ColumnModel;
			}
		}

		public IEnumerable<QuadriTaskDefinition> SelectedTaskDefinitions
		{
			// Only rows of type TaskGridRow are yielded; any other selected element is skipped.
			// The query is lazy, so it reflects the selection at the time it is enumerated.
			get { return queryGrid.SelectedElements.OfType<TaskGridRow>().Select( row => row.TaskDefinition ); }
		}

		public IEnumerable<QuadriTaskDefinition> VisibleTaskDefinitions
		{
			get
			{
				// Rows for which GetFilteredOut returns true are left out.
				return queryGrid.Rows.OfType<TaskGridRow>()
					.Where( row => !row.GetFilteredOut() )
					.Select( row => row.TaskDefinition );
			}
		}

		public IEnumerable<QuadriTaskDefinition> AllTaskDefinitions
		{
			get { return queryGrid.Rows.OfType<TaskGridRow>().Select( row => row.TaskDefinition ); }
		}

		/// <summary>
		/// The name of the form that shows the grid.
		/// </summary>
		public new string Parent { get; set; }

		#endregion

		#region Public Methods

		public string GetTaskTypeName( string taskTypeTag )
		{
			EnsureInitialized();
			return m_GridSetup.GetTaskTypeDefinitionName( taskTypeTag );
		}

		/// <summary>
		/// The menu the grid opens on a right click.
		/// </summary>
		public void SetupContextMenu( ContextMenuStrip contextMenu )
		{
			queryGrid.ContextMenuStrip = contextMenu;
		}

		/// <summary>
		/// Goes through ColumnName, so it throws before Initialize, as the other getters below do.
		/// </summary>
		public string getColumnNameText()
		{
			return ColumnName.HeaderText;
		}

		public string getColumnTypeText()
		{
			return ColumnType.HeaderText;
		}

		public string getColumnDateModifiedText()
		{
			return ColumnDateModified.HeaderText;
		}

		public string getColumnPathText()
		{
			return ColumnPath.HeaderText;
		}

		/// <summary>
		/// Drops down a menu of the grid's columns below the mouse; a click shows or hides that column.
		/// </summary>
		public void ShowColumnChooser()
		{
			var menu = new ContextMenuStrip();
			foreach( GridColumn column in queryGrid.Columns )
			{
				var item = new ToolStripMenuItem( column.HeaderText ) { Checked = column.Visible };
				// Each lambda captures its own column, so a click flips only that column's
				// visibility.
				item.Click += ( sender, e ) => column.Visible = !column.Visible;
				menu.Items.Add( item );
			}
			// Disposal is posted with BeginInvoke so that the menu is not disposed while it is
			// still raising Closed. A new menu is built on every call.
			menu.Closed += ( sender, e ) => BeginInvoke( new Action( menu.Dispose ) );
			menu.Show( queryGrid, queryGrid.PointToClient( Cursor.Position ) );
		}

		#endregion

		#region Private Methods

		private void EnsureInitialized()
		{
			if( m_GridSetup == null )
				throw new InvalidOperationException( "TaskGrid is not initialized" );
		}

		#endregion

		#region GUI Event Handlers

		private void toolStripButtonCancelSearch_Click( object sender, EventArgs e )
		{
			// Setting the text raises TextChanged, which hides this button and clears the filter.
			textBoxSearch.Text = "";
		}

		/// <summary>
		/// This also runs when the constructor clears the text, before any setup exists; that is
		/// why the null check below is there.
		/// </summary>
		private void textBoxSearch_TextChanged( object sender, EventArgs e )
		{
			// Show/Hide cancel search button
			if( String.IsNullOrEmpty( textBoxSearch.Text ) )
			{
				toolStripButtonCancelSearch.Image = Resources.Search_Start_16;
				toolStripButtonCancelSearch.Visible = false;
			}
			else
			{
				toolStripButtonCancelSearch.Image = Resources.Search_Clear_16;
				toolStripButtonCancelSearch.Visible = true;
			}

			if( m_GridSetup != null )
				m_GridSetup.FilterText = textBoxSearch.Text;
		}

		private void contextMenuStripGridSetup_Opening( object sender, CancelEventArgs e )
		{
			// Passing false refreshes check marks only; the items themselves are rebuilt only by
			// Initialize.
			UpdateGroupingUI( false );

			if( m_GridSetup == null )
			{
				menuItemViewStyleCompact.Visible = false;
				menuItemViewStyleDetails.Visible = false;
				toolStripSeparatorAfterViewMode.Visible = false;
				return;
			}

			menuItemViewStyleCompact.Visible = true;
			menuItemViewStyleCompact.Checked = m_GridSetup.ViewMode == QueryGridViewModes.Compact;

			menuItemViewStyleDetails.Visible = true;
			menuItemViewStyleDetails.Checked = m_GridSetup.ViewMode == QueryGridViewModes.Details;

			toolStripSeparatorAfterViewMode.Visible = true;
		}

		/// <summary>
		/// Check marks are not updated here; the next Opening sets them from the new setup state.
		/// </summary>
		private void contextMenuStripGridSetup_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
		{
			if( m_GridSetup == null )
				return;

			if( e.ClickedItem == menuItemNoGrouping )
			{
				m_GridSetup.GroupColumn = null;
			}
			else if( m_DynamicGroupingMenuItems.Contains( e.ClickedItem ) )
			{
				var column = e.ClickedItem.Tag as GridColumn;

				// Clicking the current group column reverses the direction. Clicking another
				// column groups by it in ascending order. For example, clicking an item for the
				// current ascending column switches it to Descending.
				if( m_GridSetup.GroupColumn == column )
				{
					// The Tag may not be a GridColumn, in which case column is null. A null column
					// only equals a null GroupColumn, and then the direction is left unchanged.
					if( column != null )
						m_GridSetup.GroupDirection = m_GridSetup.GroupDirection == ListSortDirection.Ascending
							? ListSortDirection.Descending
							: ListSortDirection.Ascending;
				}
				else
				{
					m_GridSetup.GroupColumn = column;
					m_GridSetup.GroupDirection = ListSortDirection.Ascending;
				}
			}
			else if( e.ClickedItem == menuItemViewStyleCompact )
			{
				m_GridSetup.ViewMode = QueryGridViewModes.Compact;
			}
			else if( e.ClickedItem == menuItemViewStyleDetails )
			{
				m_GridSetup.ViewMode = QueryGridViewModes.Details;
			}
		}

		private void UpdateGroupingUI( bool reloadMenuItems )
		{
			// Show/hide items, depending on whether task grid is initialized(not null)
			menuItemNoGrouping.Visible = m_GridSetup != null;

			if( reloadMenuItems )
			{
				contextMenuStripGridSetup.SuspendLayout();
				try
				{
					// Remove existing items
					foreach( ToolStripItem menuItem in m_DynamicGroupingMenuItems )
						contextMenuStripGridSetup.Items.Remove( menuItem );
					m_DynamicGroupingMenuItems.Clear();

					if( m_GridSetup != null )
					{
						// Add new ones
						foreach( var column in m_GridSetup.GroupColumns )
						{
							// The cast requires every group column's Tag to be a
							// QueryGridColumnAttributes; any other Tag throws
							// InvalidCastException.
							var columnAttributes = (QueryGridColumnAttributes)column.Tag;

							// Add menu item
							var menuItem = new ToolStripMenuItem( String.Format( Resources.GroupByText, column.HeaderText ), columnAttributes.ColumnImage );
							m_DynamicGroupingMenuItems.Add( menuItem );
							menuItem.Tag = column;
							menuItem.Checked = column == m_GridSetup.GroupColumn;
							// The separator's index is looked up again on each pass, so every new
							// item lands directly above it. With columns A and B, A is inserted
							// first and B then goes between A and the separator, which keeps
							// GroupColumns order.
							int index = contextMenuStripGridSetup.Items.IndexOf( toolStripSeparatorAfterGroups );
							contextMenuStripGridSetup.Items.Insert( index, menuItem );
						}
					}
				}
				finally
				{
					contextMenuStripGridSetup.ResumeLayout();
				}
			}

			// Exactly one grouping item is checked: "no grouping" when GroupColumn is null,
			// otherwise the item whose Tag matches it.
			if( m_GridSetup != null )
			{
				// Update check marks
				menuItemNoGrouping.Checked = m_GridSetup.GroupColumn == null;
				foreach( var menuItem in m_DynamicGroupingMenuItems.OfType<ToolStripMenuItem>() )
					menuItem.Checked = menuItem.Tag == m_GridSetup.GroupColumn;
			}
		}

		#endregion
	}
}
