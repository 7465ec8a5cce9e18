namespace Cyvovo.Beldalio.Forms
{
    partial class ShowSuccessorTasksDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Cyvovo.Beldalio.Forms.ShowSuccessorTasksDialog ) );
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSaveToFile = new System.Windows.Forms.Button();
            this.buttonSelection = new System.Windows.Forms.Button();
            this.toolStripBottomButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonColumnChooser = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.replaceSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFromSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeDependencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAboveActions = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorBelowActions = new System.Windows.Forms.ToolStripSeparator();
            this.showPredecessorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSuccessorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialogTaskList = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStripSelection = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.clearSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanelButtons.SuspendLayout();
            this.toolStripBottomButtons.SuspendLayout();
            this.contextMenuStripGrid.SuspendLayout();
            this.contextMenuStripSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources( this.tableLayoutPanel, "tableLayoutPanel" );
            this.tableLayoutPanel.Controls.Add( this.labelDescription, 0, 0 );
            this.tableLayoutPanel.Controls.Add( this.tableLayoutPanel1, 0, 2 );
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // labelDescription
            // 
            resources.ApplyResources( this.labelDescription, "labelDescription" );
            this.labelDescription.Name = "labelDescription";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources( this.tableLayoutPanel1, "tableLayoutPanel1" );
            this.tableLayoutPanel1.Controls.Add( this.flowLayoutPanelButtons, 1, 0 );
            this.tableLayoutPanel1.Controls.Add( this.toolStripBottomButtons, 0, 0 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanelButtons
            // 
            resources.ApplyResources( this.flowLayoutPanelButtons, "flowLayoutPanelButtons" );
            this.flowLayoutPanelButtons.Controls.Add( this.buttonClose );
            this.flowLayoutPanelButtons.Controls.Add( this.buttonSaveToFile );
            this.flowLayoutPanelButtons.Controls.Add( this.buttonSelection );
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            // 
            // buttonClose
            // 
            resources.ApplyResources( this.buttonClose, "buttonClose" );
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonSaveToFile
            // 
            resources.ApplyResources( this.buttonSaveToFile, "buttonSaveToFile" );
            this.buttonSaveToFile.Name = "buttonSaveToFile";
            this.buttonSaveToFile.UseVisualStyleBackColor = true;
            this.buttonSaveToFile.Click += new System.EventHandler( this.buttonSaveToFile_Click );
            // 
            // buttonSelection
            // 
            resources.ApplyResources( this.buttonSelection, "buttonSelection" );
            this.buttonSelection.Name = "buttonSelection";
            this.buttonSelection.UseVisualStyleBackColor = true;
            this.buttonSelection.Click += new System.EventHandler( this.buttonSelection_Click );
            // 
            // toolStripBottomButtons
            // 
            this.toolStripBottomButtons.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources( this.toolStripBottomButtons, "toolStripBottomButtons" );
            this.toolStripBottomButtons.GripMargin = new System.Windows.Forms.Padding( 0 );
            this.toolStripBottomButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBottomButtons.ImageScalingSize = new System.Drawing.Size( 32, 32 );
            this.toolStripBottomButtons.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonColumnChooser} );
            this.toolStripBottomButtons.Name = "toolStripBottomButtons";
            // 
            // toolStripButtonColumnChooser
            // 
            this.toolStripButtonColumnChooser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonColumnChooser.Name = "toolStripButtonColumnChooser";
            resources.ApplyResources( this.toolStripButtonColumnChooser, "toolStripButtonColumnChooser" );
            this.toolStripButtonColumnChooser.ToolTipText = global::Cyvovo.Novapoint.Properties.Resources.ShowHideColumnChooser;
            this.toolStripButtonColumnChooser.Click += new System.EventHandler( this.buttonColumnChooser_Click );
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.ImageScalingSize = new System.Drawing.Size( 32, 32 );
            this.contextMenuStripGrid.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.replaceSelectionToolStripMenuItem,
            this.addToSelectionToolStripMenuItem,
            this.removeFromSelectionToolStripMenuItem,
            this.removeDependencyToolStripMenuItem,
            this.toolStripSeparatorAboveActions,
            this.toolStripSeparatorBelowActions,
            this.showPredecessorsToolStripMenuItem,
            this.showSuccessorsToolStripMenuItem} );
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            resources.ApplyResources( this.contextMenuStripGrid, "contextMenuStripGrid" );
            this.contextMenuStripGrid.Opening += new System.ComponentModel.CancelEventHandler( this.contextMenuStripGrid_Opening );
            // 
            // replaceSelectionToolStripMenuItem
            // 
            this.replaceSelectionToolStripMenuItem.Name = "replaceSelectionToolStripMenuItem";
            resources.ApplyResources( this.replaceSelectionToolStripMenuItem, "replaceSelectionToolStripMenuItem" );
            this.replaceSelectionToolStripMenuItem.Click += new System.EventHandler( this.SelectionToolStripMenuItem_Click );
            // 
            // addToSelectionToolStripMenuItem
            // 
            this.addToSelectionToolStripMenuItem.Name = "addToSelectionToolStripMenuItem";
            resources.ApplyResources( this.addToSelectionToolStripMenuItem, "addToSelectionToolStripMenuItem" );
            this.addToSelectionToolStripMenuItem.Click += new System.EventHandler( this.SelectionToolStripMenuItem_Click );
            // 
            // removeFromSelectionToolStripMenuItem
            // 
            this.removeFromSelectionToolStripMenuItem.Name = "removeFromSelectionToolStripMenuItem";
            resources.ApplyResources( this.removeFromSelectionToolStripMenuItem, "removeFromSelectionToolStripMenuItem" );
            this.removeFromSelectionToolStripMenuItem.Click += new System.EventHandler( this.SelectionToolStripMenuItem_Click );
            // 
            // removeDependencyToolStripMenuItem
            // 
            this.removeDependencyToolStripMenuItem.Name = "removeDependencyToolStripMenuItem";
            resources.ApplyResources( this.removeDependencyToolStripMenuItem, "removeDependencyToolStripMenuItem" );
            this.removeDependencyToolStripMenuItem.Click += new System.EventHandler( this.removeDependencyToolStripMenuItem_Click );
            // 
            // toolStripSeparatorAboveActions
            // 
            this.toolStripSeparatorAboveActions.Name = "toolStripSeparatorAboveActions";
            resources.ApplyResources( this.toolStripSeparatorAboveActions, "toolStripSeparatorAboveActions" );
            // 
            // toolStripSeparatorBelowActions
            // 
            this.toolStripSeparatorBelowActions.Name = "toolStripSeparatorBelowActions";
            resources.ApplyResources( this.toolStripSeparatorBelowActions, "toolStripSeparatorBelowActions" );
            // 
            // showPredecessorsToolStripMenuItem
            // 
            this.showPredecessorsToolStripMenuItem.Name = "showPredecessorsToolStripMenuItem";
            resources.ApplyResources( this.showPredecessorsToolStripMenuItem, "showPredecessorsToolStripMenuItem" );
            this.showPredecessorsToolStripMenuItem.Click += new System.EventHandler( this.showPredecessorsToolStripMenuItem_Click );
            // 
            // showSuccessorsToolStripMenuItem
            // 
            this.showSuccessorsToolStripMenuItem.Name = "showSuccessorsToolStripMenuItem";
            resources.ApplyResources( this.showSuccessorsToolStripMenuItem, "showSuccessorsToolStripMenuItem" );
            this.showSuccessorsToolStripMenuItem.Click += new System.EventHandler( this.showSuccessorsToolStripMenuItem_Click );
            // 
            // saveFileDialogTaskList
            // 
            this.saveFileDialogTaskList.DefaultExt = "txt";
            resources.ApplyResources( this.saveFileDialogTaskList, "saveFileDialogTaskList" );
            // 
            // contextMenuStripSelection
            // 
            this.contextMenuStripSelection.ImageScalingSize = new System.Drawing.Size( 32, 32 );
            this.contextMenuStripSelection.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.clearSelectionToolStripMenuItem,
            this.resetSelectionToolStripMenuItem} );
            this.contextMenuStripSelection.Name = "contextMenuStripSelection";
            resources.ApplyResources( this.contextMenuStripSelection, "contextMenuStripSelection" );
            // 
            // clearSelectionToolStripMenuItem
            // 
            this.clearSelectionToolStripMenuItem.Name = "clearSelectionToolStripMenuItem";
            resources.ApplyResources( this.clearSelectionToolStripMenuItem, "clearSelectionToolStripMenuItem" );
            this.clearSelectionToolStripMenuItem.Click += new System.EventHandler( this.clearSelectionToolStripMenuItem_Click );
            // 
            // resetSelectionToolStripMenuItem
            // 
            this.resetSelectionToolStripMenuItem.Name = "resetSelectionToolStripMenuItem";
            resources.ApplyResources( this.resetSelectionToolStripMenuItem, "resetSelectionToolStripMenuItem" );
            this.resetSelectionToolStripMenuItem.Click += new System.EventHandler( this.resetSelectionToolStripMenuItem_Click );
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources( this.toolStripButton1, "toolStripButton1" );
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // ShowSuccessorTasksDialog
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.tableLayoutPanel );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowSuccessorTasksDialog";
            this.ShowIcon = false;
            this.tableLayoutPanel.ResumeLayout( false );
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanelButtons.ResumeLayout( false );
            this.flowLayoutPanelButtons.PerformLayout();
            this.toolStripBottomButtons.ResumeLayout( false );
            this.toolStripBottomButtons.PerformLayout();
            this.contextMenuStripGrid.ResumeLayout( false );
            this.contextMenuStripSelection.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelButtons;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGrid;
        private System.Windows.Forms.ToolStripMenuItem addToSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeFromSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeDependencyToolStripMenuItem;
        private System.Windows.Forms.Button buttonSaveToFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialogTaskList;
        private System.Windows.Forms.ToolStripMenuItem showPredecessorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSuccessorsToolStripMenuItem;
        private System.Windows.Forms.Button buttonSelection;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSelection;
        private System.Windows.Forms.ToolStripMenuItem clearSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replaceSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAboveActions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorBelowActions;
        private System.Windows.Forms.ToolStripButton toolStripButtonColumnChooser;
        private System.Windows.Forms.ToolStrip toolStripBottomButtons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
