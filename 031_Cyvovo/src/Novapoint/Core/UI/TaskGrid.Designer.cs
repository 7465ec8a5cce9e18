namespace Cyvovo.Novapoint.Core.UI
{
    partial class TaskGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskGrid));
			this.panelSearchBar = new System.Windows.Forms.Panel();
			this.tableLayoutPanelSearchbar = new System.Windows.Forms.TableLayoutPanel();
			this.toolStripSearchBarRight = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonCancelSearch = new System.Windows.Forms.ToolStripButton();
			this.toolStripDropDownButtonViewSetup = new System.Windows.Forms.ToolStripDropDownButton();
			this.contextMenuStripGridSetup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemNoGrouping = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorAfterGroups = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemViewStyleCompact = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemViewStyleDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorAfterViewMode = new System.Windows.Forms.ToolStripSeparator();
			this.textBoxSearch = new Cyvovo.Core.UI.LabeledTextBox();
			this.toolStripSearchBarLeft = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonBack = new System.Windows.Forms.ToolStripButton();
			this.queryGrid = new Cyvovo.Novapoint.Core.UI.QueryGrid();
			this.panelSearchBar.SuspendLayout();
			this.tableLayoutPanelSearchbar.SuspendLayout();
			this.toolStripSearchBarRight.SuspendLayout();
			this.contextMenuStripGridSetup.SuspendLayout();
			this.toolStripSearchBarLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSearchBar
			// 
			resources.ApplyResources(this.panelSearchBar, "panelSearchBar");
			this.panelSearchBar.Controls.Add(this.tableLayoutPanelSearchbar);
			this.panelSearchBar.Name = "panelSearchBar";
			// 
			// tableLayoutPanelSearchbar
			// 
			resources.ApplyResources(this.tableLayoutPanelSearchbar, "tableLayoutPanelSearchbar");
			this.tableLayoutPanelSearchbar.Controls.Add(this.toolStripSearchBarRight, 2, 0);
			this.tableLayoutPanelSearchbar.Controls.Add(this.textBoxSearch, 1, 0);
			this.tableLayoutPanelSearchbar.Controls.Add(this.toolStripSearchBarLeft, 0, 0);
			this.tableLayoutPanelSearchbar.Name = "tableLayoutPanelSearchbar";
			// 
			// toolStripSearchBarRight
			// 
			resources.ApplyResources(this.toolStripSearchBarRight, "toolStripSearchBarRight");
			this.toolStripSearchBarRight.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripSearchBarRight.CanOverflow = false;
			this.toolStripSearchBarRight.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolStripSearchBarRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripSearchBarRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCancelSearch,
            this.toolStripDropDownButtonViewSetup});
			this.toolStripSearchBarRight.Name = "toolStripSearchBarRight";
			this.toolStripSearchBarRight.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// toolStripButtonCancelSearch
			// 
			this.toolStripButtonCancelSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCancelSearch.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Search_Start_16;
			resources.ApplyResources(this.toolStripButtonCancelSearch, "toolStripButtonCancelSearch");
			this.toolStripButtonCancelSearch.Name = "toolStripButtonCancelSearch";
			this.toolStripButtonCancelSearch.Click += new System.EventHandler(this.toolStripButtonCancelSearch_Click);
			// 
			// toolStripDropDownButtonViewSetup
			// 
			this.toolStripDropDownButtonViewSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButtonViewSetup.DropDown = this.contextMenuStripGridSetup;
			resources.ApplyResources(this.toolStripDropDownButtonViewSetup, "toolStripDropDownButtonViewSetup");
			this.toolStripDropDownButtonViewSetup.Name = "toolStripDropDownButtonViewSetup";
			// 
			// contextMenuStripGridSetup
			// 
			this.contextMenuStripGridSetup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNoGrouping,
            this.toolStripSeparatorAfterGroups,
            this.menuItemViewStyleCompact,
            this.menuItemViewStyleDetails,
            this.toolStripSeparatorAfterViewMode});
			this.contextMenuStripGridSetup.Name = "contextMenuStripViewStyle";
			this.contextMenuStripGridSetup.OwnerItem = this.toolStripDropDownButtonViewSetup;
			resources.ApplyResources(this.contextMenuStripGridSetup, "contextMenuStripGridSetup");
			this.contextMenuStripGridSetup.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGridSetup_Opening);
			this.contextMenuStripGridSetup.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripGridSetup_ItemClicked);
			// 
			// menuItemNoGrouping
			// 
			this.menuItemNoGrouping.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.QueryListing_NoGrouping_16;
			this.menuItemNoGrouping.Name = "menuItemNoGrouping";
			resources.ApplyResources(this.menuItemNoGrouping, "menuItemNoGrouping");
			// 
			// toolStripSeparatorAfterGroups
			// 
			this.toolStripSeparatorAfterGroups.Name = "toolStripSeparatorAfterGroups";
			resources.ApplyResources(this.toolStripSeparatorAfterGroups, "toolStripSeparatorAfterGroups");
			// 
			// menuItemViewStyleCompact
			// 
			this.menuItemViewStyleCompact.Checked = true;
			this.menuItemViewStyleCompact.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItemViewStyleCompact.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Compact_16;
			this.menuItemViewStyleCompact.Name = "menuItemViewStyleCompact";
			resources.ApplyResources(this.menuItemViewStyleCompact, "menuItemViewStyleCompact");
			// 
			// menuItemViewStyleDetails
			// 
			this.menuItemViewStyleDetails.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.Details_16;
			this.menuItemViewStyleDetails.Name = "menuItemViewStyleDetails";
			resources.ApplyResources(this.menuItemViewStyleDetails, "menuItemViewStyleDetails");
			// 
			// toolStripSeparatorAfterViewMode
			// 
			this.toolStripSeparatorAfterViewMode.Name = "toolStripSeparatorAfterViewMode";
			resources.ApplyResources(this.toolStripSeparatorAfterViewMode, "toolStripSeparatorAfterViewMode");
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
			this.textBoxSearch.ErrorColor = System.Drawing.Color.LightPink;
			this.textBoxSearch.ErrorText = "";
			this.textBoxSearch.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxSearch.Heading = "Search Tasks";
			this.textBoxSearch.HeadingColor = System.Drawing.Color.Gray;
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.TextAsDouble = 0D;
			this.textBoxSearch.TextAsInt = 0;
			this.textBoxSearch.TextAsInt32 = 0;
			this.textBoxSearch.TextAsInt64 = 0L;
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
			// 
			// toolStripSearchBarLeft
			// 
			resources.ApplyResources(this.toolStripSearchBarLeft, "toolStripSearchBarLeft");
			this.toolStripSearchBarLeft.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripSearchBarLeft.CanOverflow = false;
			this.toolStripSearchBarLeft.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolStripSearchBarLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripSearchBarLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBack});
			this.toolStripSearchBarLeft.Name = "toolStripSearchBarLeft";
			this.toolStripSearchBarLeft.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// toolStripButtonBack
			// 
			this.toolStripButtonBack.Image = global::Cyvovo.Novapoint.Core.UI.Properties.Resources.BackArrow;
			resources.ApplyResources(this.toolStripButtonBack, "toolStripButtonBack");
			this.toolStripButtonBack.Name = "toolStripButtonBack";
			// 
			// queryGrid
			// 
			this.queryGrid.ActiveSetup = null;
			this.queryGrid.CheckboxesGray = false;
			resources.ApplyResources(this.queryGrid, "queryGrid");
			this.queryGrid.Name = "queryGrid";
			this.queryGrid.ParentRowDoubleClick = Divelements.SandGrid.ParentRowDoubleClickBehavior.ExpandCollapse;
			// 
			// TaskGrid
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.queryGrid);
			this.Controls.Add(this.panelSearchBar);
			this.Name = "TaskGrid";
			this.panelSearchBar.ResumeLayout(false);
			this.panelSearchBar.PerformLayout();
			this.tableLayoutPanelSearchbar.ResumeLayout(false);
			this.tableLayoutPanelSearchbar.PerformLayout();
			this.toolStripSearchBarRight.ResumeLayout(false);
			this.toolStripSearchBarRight.PerformLayout();
			this.contextMenuStripGridSetup.ResumeLayout(false);
			this.toolStripSearchBarLeft.ResumeLayout(false);
			this.toolStripSearchBarLeft.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion

		private Cyvovo.Novapoint.Core.UI.QueryGrid queryGrid;
		private System.Windows.Forms.Panel panelSearchBar;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSearchbar;
		private System.Windows.Forms.ToolStrip toolStripSearchBarRight;
		private System.Windows.Forms.ToolStripButton toolStripButtonCancelSearch;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonViewSetup;
		private Cyvovo.Core.UI.LabeledTextBox textBoxSearch;
		private System.Windows.Forms.ToolStrip toolStripSearchBarLeft;
		private System.Windows.Forms.ToolStripButton toolStripButtonBack;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripGridSetup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAfterGroups;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAfterViewMode;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewStyleCompact;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewStyleDetails;
		private System.Windows.Forms.ToolStripMenuItem menuItemNoGrouping;
    }
}
