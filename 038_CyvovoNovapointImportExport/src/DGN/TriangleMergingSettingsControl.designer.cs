namespace Cyvovo.Novapoint.ImportExport.DGN
{
	partial class TriangleMergingSettingsControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TriangleMergingSettingsControl ) );
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.m_LayersDataGrid = new System.Windows.Forms.DataGridView();
			this.Merge = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.LayerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.LayerDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.LayerOn = new System.Windows.Forms.DataGridViewImageColumn();
			this.LayerFreeze = new System.Windows.Forms.DataGridViewImageColumn();
			this.LayerLock = new System.Windows.Forms.DataGridViewImageColumn();
			this.label14 = new System.Windows.Forms.Label();
			this.m_IgnoreLockedLayersButton = new System.Windows.Forms.Button();
			this.m_IgnoreFrozenLayersButton = new System.Windows.Forms.Button();
			this.m_IgnoreLayersOffButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolStripBottomButtons = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonSelectAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonUnselectAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonInvertSelection = new System.Windows.Forms.ToolStripButton();
			this.panel4 = new System.Windows.Forms.Panel();
			this.m_MergeFacesRadioButtonNone = new System.Windows.Forms.RadioButton();
			this.m_MergeFacesRadioButtonSurface = new System.Windows.Forms.RadioButton();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_LayersDataGrid)).BeginInit();
			this.panel1.SuspendLayout();
			this.toolStripBottomButtons.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LayersDataGrid
			// 
			this.m_LayersDataGrid.AllowUserToAddRows = false;
			this.m_LayersDataGrid.AllowUserToDeleteRows = false;
			this.m_LayersDataGrid.AllowUserToResizeRows = false;
			resources.ApplyResources( this.m_LayersDataGrid, "m_LayersDataGrid" );
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font( "Segoe UI", 8.25F );
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_LayersDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.m_LayersDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_LayersDataGrid.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.Merge,
            this.LayerName,
            this.LayerDescription,
            this.LayerOn,
            this.LayerFreeze,
            this.LayerLock} );
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle4.Font = new System.Drawing.Font( "Segoe UI", 8.25F );
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.m_LayersDataGrid.DefaultCellStyle = dataGridViewCellStyle4;
			this.m_LayersDataGrid.Name = "m_LayersDataGrid";
			this.m_LayersDataGrid.RowHeadersVisible = false;
			this.m_LayersDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.m_LayersDataGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler( this.OnSortCompare );
			// 
			// Merge
			// 
			this.Merge.Frozen = true;
			resources.ApplyResources( this.Merge, "Merge" );
			this.Merge.Name = "Merge";
			this.Merge.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// LayerName
			// 
			this.LayerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources( this.LayerName, "LayerName" );
			this.LayerName.Name = "LayerName";
			this.LayerName.ReadOnly = true;
			this.LayerName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// LayerDescription
			// 
			this.LayerDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources( this.LayerDescription, "LayerDescription" );
			this.LayerDescription.Name = "LayerDescription";
			this.LayerDescription.ReadOnly = true;
			// 
			// LayerOn
			// 
			resources.ApplyResources( this.LayerOn, "LayerOn" );
			this.LayerOn.Name = "LayerOn";
			this.LayerOn.ReadOnly = true;
			this.LayerOn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// LayerFreeze
			// 
			resources.ApplyResources( this.LayerFreeze, "LayerFreeze" );
			this.LayerFreeze.Name = "LayerFreeze";
			this.LayerFreeze.ReadOnly = true;
			this.LayerFreeze.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// LayerLock
			// 
			resources.ApplyResources( this.LayerLock, "LayerLock" );
			this.LayerLock.Name = "LayerLock";
			this.LayerLock.ReadOnly = true;
			this.LayerLock.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// label14
			// 
			resources.ApplyResources( this.label14, "label14" );
			this.label14.BackColor = System.Drawing.Color.Transparent;
			this.label14.Name = "label14";
			// 
			// m_IgnoreLockedLayersButton
			// 
			resources.ApplyResources( this.m_IgnoreLockedLayersButton, "m_IgnoreLockedLayersButton" );
			this.m_IgnoreLockedLayersButton.Name = "m_IgnoreLockedLayersButton";
			this.m_IgnoreLockedLayersButton.UseVisualStyleBackColor = true;
			this.m_IgnoreLockedLayersButton.Click += new System.EventHandler( this.OnUncheckLayerLock );
			// 
			// m_IgnoreFrozenLayersButton
			// 
			resources.ApplyResources( this.m_IgnoreFrozenLayersButton, "m_IgnoreFrozenLayersButton" );
			this.m_IgnoreFrozenLayersButton.Name = "m_IgnoreFrozenLayersButton";
			this.m_IgnoreFrozenLayersButton.UseVisualStyleBackColor = true;
			this.m_IgnoreFrozenLayersButton.Click += new System.EventHandler( this.OnUncheckLayerFrozen );
			// 
			// m_IgnoreLayersOffButton
			// 
			resources.ApplyResources( this.m_IgnoreLayersOffButton, "m_IgnoreLayersOffButton" );
			this.m_IgnoreLayersOffButton.Name = "m_IgnoreLayersOffButton";
			this.m_IgnoreLayersOffButton.UseVisualStyleBackColor = true;
			this.m_IgnoreLayersOffButton.Click += new System.EventHandler( this.OnUncheckLayerOff );
			// 
			// panel1
			// 
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.panel1.Controls.Add( this.label14 );
			this.panel1.Name = "panel1";
			// 
			// toolStripBottomButtons
			// 
			resources.ApplyResources( this.toolStripBottomButtons, "toolStripBottomButtons" );
			this.toolStripBottomButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripBottomButtons.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelectAll,
            this.toolStripButtonUnselectAll,
            this.toolStripButtonInvertSelection} );
			this.toolStripBottomButtons.Name = "toolStripBottomButtons";
			this.toolStripBottomButtons.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// toolStripButtonSelectAll
			// 
			this.toolStripButtonSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSelectAll.Image = global::Cyvovo.Novapoint.ImportExport.DGN.Properties.Resources.Selection_SelectAll_16;
			this.toolStripButtonSelectAll.Name = "toolStripButtonSelectAll";
			resources.ApplyResources( this.toolStripButtonSelectAll, "toolStripButtonSelectAll" );
			this.toolStripButtonSelectAll.Click += new System.EventHandler( this.OnSelectAll );
			// 
			// toolStripButtonUnselectAll
			// 
			this.toolStripButtonUnselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUnselectAll.Image = global::Cyvovo.Novapoint.ImportExport.DGN.Properties.Resources.Selection_DeselectAll_16;
			this.toolStripButtonUnselectAll.Name = "toolStripButtonUnselectAll";
			resources.ApplyResources( this.toolStripButtonUnselectAll, "toolStripButtonUnselectAll" );
			this.toolStripButtonUnselectAll.Click += new System.EventHandler( this.OnSelectNone );
			// 
			// toolStripButtonInvertSelection
			// 
			this.toolStripButtonInvertSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonInvertSelection.Image = global::Cyvovo.Novapoint.ImportExport.DGN.Properties.Resources.Selection_Invert_16;
			this.toolStripButtonInvertSelection.Name = "toolStripButtonInvertSelection";
			resources.ApplyResources( this.toolStripButtonInvertSelection, "toolStripButtonInvertSelection" );
			this.toolStripButtonInvertSelection.Click += new System.EventHandler( this.OnInvertSelect );
			// 
			// panel4
			// 
			this.panel4.Controls.Add( this.m_MergeFacesRadioButtonNone );
			this.panel4.Controls.Add( this.m_MergeFacesRadioButtonSurface );
			resources.ApplyResources( this.panel4, "panel4" );
			this.panel4.Name = "panel4";
			// 
			// m_MergeFacesRadioButtonNone
			// 
			resources.ApplyResources( this.m_MergeFacesRadioButtonNone, "m_MergeFacesRadioButtonNone" );
			this.m_MergeFacesRadioButtonNone.Name = "m_MergeFacesRadioButtonNone";
			this.m_MergeFacesRadioButtonNone.TabStop = true;
			this.m_MergeFacesRadioButtonNone.UseVisualStyleBackColor = true;
			// 
			// m_MergeFacesRadioButtonSurface
			// 
			resources.ApplyResources( this.m_MergeFacesRadioButtonSurface, "m_MergeFacesRadioButtonSurface" );
			this.m_MergeFacesRadioButtonSurface.Name = "m_MergeFacesRadioButtonSurface";
			this.m_MergeFacesRadioButtonSurface.TabStop = true;
			this.m_MergeFacesRadioButtonSurface.UseVisualStyleBackColor = true;
			// 
			// textBox2
			// 
			resources.ApplyResources( this.textBox2, "textBox2" );
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Name = "textBox2";
			// 
			// panel3
			// 
			resources.ApplyResources( this.panel3, "panel3" );
			this.panel3.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.panel3.Controls.Add( this.label1 );
			this.panel3.Name = "panel3";
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Name = "label1";
			// 
			// TriangleMergingSettingsControl
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add( this.panel4 );
			this.Controls.Add( this.textBox2 );
			this.Controls.Add( this.panel3 );
			this.Controls.Add( this.m_LayersDataGrid );
			this.Controls.Add( this.m_IgnoreLockedLayersButton );
			this.Controls.Add( this.m_IgnoreFrozenLayersButton );
			this.Controls.Add( this.m_IgnoreLayersOffButton );
			this.Controls.Add( this.panel1 );
			this.Controls.Add( this.toolStripBottomButtons );
			this.Name = "TriangleMergingSettingsControl";
			( (System.ComponentModel.ISupportInitialize)( this.m_LayersDataGrid ) ).EndInit();
			this.panel1.ResumeLayout( false );
			this.panel1.PerformLayout();
			this.toolStripBottomButtons.ResumeLayout( false );
			this.toolStripBottomButtons.PerformLayout();
			this.panel4.ResumeLayout( false );
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout( false );
			this.panel3.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.DataGridView m_LayersDataGrid;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Merge;
		private System.Windows.Forms.DataGridViewTextBoxColumn LayerName;
		private System.Windows.Forms.DataGridViewTextBoxColumn LayerDescription;
		private System.Windows.Forms.DataGridViewImageColumn LayerOn;
		private System.Windows.Forms.DataGridViewImageColumn LayerFreeze;
		private System.Windows.Forms.DataGridViewImageColumn LayerLock;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button m_IgnoreLockedLayersButton;
		private System.Windows.Forms.Button m_IgnoreFrozenLayersButton;
		private System.Windows.Forms.Button m_IgnoreLayersOffButton;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStrip toolStripBottomButtons;
		private System.Windows.Forms.ToolStripButton toolStripButtonSelectAll;
		private System.Windows.Forms.ToolStripButton toolStripButtonUnselectAll;
		private System.Windows.Forms.ToolStripButton toolStripButtonInvertSelection;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton m_MergeFacesRadioButtonNone;
		private System.Windows.Forms.RadioButton m_MergeFacesRadioButtonSurface;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label1;
	}
}
