/*
 * A modal dialog that lists tasks in a grid and lets the user act on them. Each static Show method
 * builds a new dialog, fills its grid from a model and a set of task type IDs, optionally sets the
 * title and description, shows it modally and disposes it on return. The constructor places the
 * grid in the layout, takes a snapshot of the current global selection and adds named application
 * actions to the grid's context menu. The menu handlers read the grid's selected tasks and then
 * change the global selection, run an action or open a nested dialog. The save button writes every
 * listed task to a tab-separated text file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Resources = Cyvovo.Novapoint.Properties.Resources;

namespace Cyvovo.Beldalio.Forms
{
    public partial class ShowSuccessorTasksDialog : System.Windows.Forms.Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        /// <summary>
        /// The property is expression-bodied, so every read calls Create again instead of reusing
        /// one helper.
        /// </summary>
        private static BaseSvgImageHelper imageHelper => BaseSvgImageHelper.Create();
        /// <summary>
        /// The grid is created in code rather than by the designer and goes into row 1, between the
        /// description in row 0 and the bottom bar in row 2.
        /// </summary>
        private readonly TaskGrid m_TaskGrid;

        /// <summary>
        /// The selection as it was when the dialog opened, which the reset menu item restores.
        /// </summary>
        private readonly SelectedItemBase[] m_InitialSelection;
        /// <summary>
        /// Pairs each registered action with its menu item, so the Opening handler can enable each
        /// item from its own action.
        /// </summary>
        private readonly List<Tuple<ActionBase, ToolStripMenuItem>> m_TaskActions = new List<Tuple<ActionBase, ToolStripMenuItem>>();

        public ShowSuccessorTasksDialog()
        {
            InitializeComponent();

            m_TaskGrid = new TaskGrid { Parent = nameof( ShowSuccessorTasksDialog ), Name = "taskGrid", ShowSearchBar = true };
            // The grid uses the designer-built context menu, so the actions added below appear in
            // the grid's menu.
            m_TaskGrid.SetupContextMenu( contextMenuStripGrid );

            // Layout is suspended while the grid is added and resumed without performing layout;
            // the form lays out when it is shown.
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();

            // Set up layout
            tableLayoutPanel.Controls.Add( m_TaskGrid, 0, 1 );
            m_TaskGrid.Dock = DockStyle.Fill;

            tableLayoutPanel.ResumeLayout( performLayout: false );
            ResumeLayout( performLayout: false );

            ReadOnlySelectionSet curSel = SelectManager.Instance.CurrentSelection;
            // ToArray copies the items, so later changes to the current selection leave this
            // snapshot as it was.
            m_InitialSelection = curSel.ToArray();

            // Each action is inserted just above the lower separator, so the actions appear
            // between the two separators in call order. An action that cannot be found is logged
            // and left out.
            RegisterTaskAction( "Cyvovo.Beldalio.Core.Server.UI.ServerActions.ReserveAction" );
            RegisterTaskAction( "Cyvovo.Beldalio.TaskActions.CopyConversionFiles" );
            RegisterTaskAction( "Cyvovo.Beldalio.TaskActions.PasteConversionFiles" );

            buttonSelection.Image = ScaleHelper.MakeScaledImage( buttonSelection.Image, this );

            // The column chooser button is shown only when the DevEx task grid toggle is on; its
            // icon is then rendered from an SVG resource at 16x16.
            if ( ApplicationBase.Instance.Environment.FeatureToggles.UseDevExTaskGrid )
            {
                toolStripButtonColumnChooser.Image = imageHelper.ConvertSvgToBitmap_FromResource( "ColumnChooser_svg", Resources.ColumnChooser_svg, 16, 16 );
                toolStripButtonColumnChooser.Visible = true;
            } else
                toolStripButtonColumnChooser.Visible = false;
        }

        /// <summary>
        /// Keeps the designer's title and description text. Throws ArgumentNullException if the
        /// model or the ID list is null.
        /// </summary>
        public static void ShowTasks( QuadriModel model, IEnumerable<int> taskTypeIds, IWin32Window owner )
        {
            if ( model == null )
                throw new ArgumentNullException( nameof( model ) );
            if ( taskTypeIds == null )
                throw new ArgumentNullException( nameof( taskTypeIds ) );

            using ( var dlg = new ShowSuccessorTasksDialog() )
            {
                dlg.m_TaskGrid.Initialize( model, taskTypeIds );
                dlg.ShowDialog( owner );
            }
        }

        /// <summary>
        /// The title is required, while a null description is shown as empty text.
        /// </summary>
        public static void ShowTasks( QuadriModel model, string dialogTitle, string description, IEnumerable<int> taskTypeIds, IWin32Window owner )
        {
            if ( model == null )
                throw new ArgumentNullException( nameof( model ) );
            if ( dialogTitle == null )
                throw new ArgumentNullException( nameof( dialogTitle ) );
            if ( taskTypeIds == null )
                throw new ArgumentNullException( nameof( taskTypeIds ) );

            using ( var dlg = new ShowSuccessorTasksDialog() )
            {
                dlg.m_TaskGrid.Initialize( model, taskTypeIds );
                dlg.Text = dialogTitle;
                dlg.labelDescription.Text = description ?? string.Empty;
                dlg.ShowDialog( owner );
            }
        }

        /// <summary>
        /// Lists only the direct predecessors of the task. The task is formatted into the resource
        /// description text.
        /// </summary>
        public static void ShowPredecessors( QuadriTaskDefinition successor, IWin32Window owner )
        {
            if ( successor == null )
                throw new ArgumentNullException( nameof( successor ) );

            using ( var dlg = new ShowSuccessorTasksDialog() )
            {
                dlg.m_TaskGrid.Initialize( successor.Model, successor.Predecessors.Select( t => t.TaskTypeID ) );
                dlg.Text = Resources.ShowSuccessorTasksDialog_ShowPredecessors_Title;
                dlg.labelDescription.Text = string.Format( Resources.ShowSuccessorTasksDialog_Description_PredecessorMode, successor );
                dlg.ShowDialog( owner );
            }
        }

        /// <summary>
        /// Sets only the description, so the window keeps the designer's title.
        /// </summary>
        public static void ShowSuccessors( QuadriTaskDefinition predecessor, IWin32Window owner )
        {
            if ( predecessor == null )
                throw new ArgumentNullException( nameof( predecessor ) );

            using ( var dlg = new ShowSuccessorTasksDialog() )
            {
                dlg.m_TaskGrid.Initialize( predecessor.Model, predecessor.Successors.Select( t => t.TaskTypeID ) );
                dlg.labelDescription.Text = string.Format( Resources.ShowSuccessorTasksDialog_Description_SuccessorMode, predecessor );
                dlg.ShowDialog( owner );
            }
        }

        /// <summary>
        /// Unlike ShowPredecessors, this lists predecessors at any depth. It keeps only those whose
        /// version state is UpgradeRequired.
        /// </summary>
        public static void ShowPredecessorsThatNeedsUpgrade( QuadriTaskDefinition successor, IWin32Window owner )
        {
            if ( successor == null )
                throw new ArgumentNullException( nameof( successor ) );

            var allPredecessors = new HashSet<QuadriTaskDefinition>();
            GetAllPredecessors( successor, allPredecessors );
            allPredecessors.RemoveWhere( t => t.GetTaskVersionState() != TaskVersionState.UpgradeRequired );

            using ( var dlg = new ShowSuccessorTasksDialog() )
            {
                dlg.m_TaskGrid.Initialize( successor.Model, allPredecessors.Select( t => t.TaskTypeID ) );
                dlg.Text = Resources.ShowSuccessorTasksDialog_ShowPredecessorsThatNeedsUpgrade_Title;
                dlg.labelDescription.Text = string.Format( Resources.ShowSuccessorTasksDialog_Description_PredecessorsThatNeedsUpgradeMode, successor );
                dlg.ShowDialog( owner );
            }
        }

        /// <summary>
        /// Depth-first walk in which the set both collects results and stops a task from being
        /// visited twice. Example: C has predecessors B and A, and B has predecessor A. Visiting C
        /// adds B, the recursion into B adds A, and then A from C is skipped. Recursion depth grows
        /// with the length of the predecessor chain.
        /// </summary>
        private static void GetAllPredecessors( QuadriTaskDefinition successor, ISet<QuadriTaskDefinition> predecessors )
        {
            if ( successor == null )
                return;

            foreach ( var predecessor in successor.Predecessors )
                if ( !predecessors.Contains( predecessor ) )
                {
                    predecessors.Add( predecessor );
                    GetAllPredecessors( predecessor, predecessors );
                }
        }

        /// <summary>
        /// One handler serves three menu items and the sender picks the mode: the add item gives
        /// Add, the remove item gives Remove, and any other sender gives Replace. The grid's
        /// selected tasks become the items passed to the global selection.
        /// </summary>
        private void SelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            var sel = new SelectionSet();
            foreach ( var taskDefinition in m_TaskGrid.SelectedTaskDefinitions )
                sel.Add( taskDefinition );

            SelectManager.Instance.MultipleItemsChosen( sel, sender == addToSelectionToolStripMenuItem ? ItemCombinationMethod.Add
                : sender == removeFromSelectionToolStripMenuItem ? ItemCombinationMethod.Remove
                : ItemCombinationMethod.Replace );
        }

        private void removeDependencyToolStripMenuItem_Click( object sender, EventArgs e )
        { }

        /// <summary>
        /// Builds the path by walking up the folders and prepending each name. The walk stops at
        /// the folder that has no parent, so that topmost folder's name is left out. Example:
        /// folder C under B under root R gives "/B/C". A task with no parent folder, or one
        /// directly in the root, gives "/".
        /// </summary>
        [SuppressMessage( "ReSharper", "StringLiteralTypo" )]
        private string GetTaskPath( QuadriTaskDefinition taskDefinition )
        {
            var path = string.Empty;

            var parentFolder = taskDefinition.ParentFolder;
            if ( parentFolder != null )
                while ( parentFolder.ParentFolder != null )
                {
                    path = "/" + parentFolder.Name + path;
                    parentFolder = parentFolder.ParentFolder;
                }

            return ( string.Empty == path ) ? "/" : path;
        }

        /// <summary>
        /// Writes a header row taken from the grid's column captions, then one row per task in the
        /// grid, including unselected ones. Fields are ID, name, type name, last modified and path,
        /// separated by tabs.
        /// </summary>
        private void buttonSaveToFile_Click( object sender, EventArgs e )
        {
            if ( saveFileDialogTaskList.ShowDialog( this ) == DialogResult.OK )
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                using ( var stream = File.CreateText( saveFileDialogTaskList.FileName ) )
                {
                    stream.WriteLine( "ID\t{0}\t{1}\t{2}\t{3}", m_TaskGrid.getColumnNameText(), m_TaskGrid.getColumnTypeText(), m_TaskGrid.getColumnDateModifiedText(), m_TaskGrid.getColumnPathText() );
                    foreach ( var taskDefinition in m_TaskGrid.AllTaskDefinitions )
                    {
                        var lastChanged = taskDefinition.LastModified;
                        // DateTime.MinValue counts as "no date" and comes out as an empty field.
                        // Any other value is converted to UTC and written in the universal
                        // sortable "u" pattern.
                        var dateTimeString = lastChanged == DateTime.MinValue ? null : lastChanged.ToUniversalTime().ToString( "u" );
                        stream.WriteLine( "{0}\t{1}\t{2}\t{3}\t{4}", taskDefinition.TaskTypeID, taskDefinition.Name, m_TaskGrid.GetTaskTypeName( taskDefinition.TaskTypeTag ), dateTimeString, GetTaskPath( taskDefinition ) );
                    }
                }
            }
        }

        /// <summary>
        /// Returns true once the menu item is added. If the application instance is null or the ID
        /// is unknown, it logs an error and returns false. Throws ArgumentNullException for a null
        /// ID.
        /// </summary>
        private bool RegisterTaskAction( string actionId )
        {
            if ( actionId == null )
                throw new ArgumentNullException( nameof( actionId ) );

            var action = ApplicationBase.Instance?.ActionManager.Find( actionId );
            if ( action == null )
            {
                m_Log.Error( "RegisterTaskAction: Action with id '" + actionId + "' not found." );
                return false;
            }

            // The target is read when the item is clicked, so the action runs on the selection at
            // that moment.
            var eventHandler = new EventHandler( ( sender, args ) => { action.Execute( GetActionTarget() ); } );

            var tuple = new Tuple<ActionBase, ToolStripMenuItem>( action, new ToolStripMenuItem( action.Text, action.Icons.GetExactIcon( IconSize.Menu ), eventHandler ) );

            // The item is inserted at the separator's current index, which places it after any
            // actions added earlier.
            contextMenuStripGrid.Items.Insert( contextMenuStripGrid.Items.IndexOf( toolStripSeparatorBelowActions ), tuple.Item2 );

            m_TaskActions.Add( tuple );

            return true;
        }

        /// <summary>
        /// Returns null for no selection, the task itself for one, and a list of the tasks for two
        /// or more. Actions therefore receive one of these three shapes.
        /// </summary>
        private object GetActionTarget()
        {
            var list = new List<object>( m_TaskGrid.SelectedTaskDefinitions );
            switch ( list.Count )
            {
                case 0:
                    return null;
                case 1:
                    return list[ 0 ];
            }

            return list;
        }

        private void showPredecessorsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // The Opening handler disables this item when nothing is selected, so First has an
            // element to return. The nested dialog is owned by this one.
            var task = m_TaskGrid.SelectedTaskDefinitions.First();
            ShowPredecessors( task, this );
        }

        /// <summary>
        /// Showing predecessors or successors needs a chosen task; each task action is enabled as
        /// it allows itself to run on the chosen tasks.
        /// </summary>
        private void contextMenuStripGrid_Opening( object sender, CancelEventArgs e )
        {
            var anySelected = m_TaskGrid.SelectedTaskDefinitions.Any();
            showPredecessorsToolStripMenuItem.Enabled = anySelected;
            showSuccessorsToolStripMenuItem.Enabled = anySelected;

            // The target is computed once and shared by every action's IsAllowedToRun check.
            var target = GetActionTarget();
            foreach ( var taskAction in m_TaskActions )
                taskAction.Item2.Enabled = taskAction.Item1.IsAllowedToRun( target );
        }

        private void showSuccessorsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Opens a nested successor dialog for the first selected task; it relies on the same
            // Opening check.
            var task = m_TaskGrid.SelectedTaskDefinitions.First();
            ShowSuccessors( task, this );
        }

        private void clearSelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Clears the application-wide selection; the grid's own row selection is not changed.
            SelectManager.Instance.ClearCurrentSelection();
        }

        private void resetSelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Replaces the current global selection with the snapshot taken in the constructor.
            SelectManager.Instance.MultipleItemsChosen( m_InitialSelection, ItemCombinationMethod.Replace );
        }

        private void buttonSelection_Click( object sender, EventArgs e )
        {
            // Shows the selection menu just below the button, at its lower-left corner.
            contextMenuStripSelection.Show( buttonSelection, new Point( 0, buttonSelection.Height ) );
        }

        private void buttonColumnChooser_Click( object sender, EventArgs e )
        {
            // Used only when the toggle made this button visible.
            m_TaskGrid.ShowColumnChooser();
        }
    }
}
