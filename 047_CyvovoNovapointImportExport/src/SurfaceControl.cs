/*
 * Shows the surface import settings in a user control: whether closed polylines are read as
 * surfaces, how faces are merged, and a per-layer merge flag in a grid. The constructor loads the
 * current SurfaceOptions and LayerSettingsOptions into the radio buttons and the grid, and
 * UpdateToOptions writes the control state back into those same objects. Each grid row carries its
 * Layer in Tag, which is how checkbox values get back to the layers. The grid is enabled only when
 * a merge mode other than none is chosen and a layer list exists.
 */
namespace Cyvovo.Novapoint.ImportExport {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class SurfaceControl : UserControl {
        /// <summary>
        /// Kept by reference from the constructor. The radio-button handlers and UpdateToOptions
        /// both write into this object, so the caller sees the changes without any copy step.
        /// </summary>
        private SurfaceOptions m_options = null;
        private LayerSettingsOptions m_layerOptions = null;
        private Panel panel1;
        private Label label14;
        private Panel panel2;
        private RadioButton m_SurfaceRadioButtonNo;
        private RadioButton m_SurfaceRadioButtonYes;
        private TextBox textBox1;
        private Panel panel3;
        private Label label1;
        private Panel panel4;
        private RadioButton m_MergeFacesRadioButtonSolid;
        private RadioButton m_MergeFacesRadioButtonSurface;
        private TextBox textBox2;
        private RadioButton m_MergeFacesRadioButtonNone;
        private Panel panel5;
        private Label label2;
        private DataGridView m_LayersDataGrid;
        private DataGridViewCheckBoxColumn Merge;
        private DataGridViewTextBoxColumn LayerName;
        private DataGridViewTextBoxColumn LayerDescription;
        private RadioButton m_MergeFacesRadioButtonAuto;
        private ToolStrip toolStripBottomButtons;
        private ToolStripButton toolStripButtonSelectAll;
        private ToolStripButton toolStripButtonUnselectAll;
        private ToolStripButton toolStripButtonInvertSelection;
        private System.ComponentModel.IContainer components = null;

        public SurfaceControl(  SurfaceOptions options,
                                LayerSettingsOptions layerOptions ) {
            InitializeComponent();

            m_options = options;
            // Only read here. The Layer objects in its list are changed in place by
            // UpdateToOptions through the row tags.
            m_layerOptions = layerOptions;	

            m_SurfaceRadioButtonYes.Checked = m_options.ClosedPolylines;
            m_SurfaceRadioButtonNo.Checked = !m_options.ClosedPolylines;

            // Each button is checked only when its enum value matches, so for the four defined
            // values exactly one ends up checked.
            m_MergeFacesRadioButtonSurface.Checked = (m_options.MergeFaces == SurfaceOptions.MergeFaceOptions.MFO_To_Surface);
            m_MergeFacesRadioButtonSolid.Checked = (m_options.MergeFaces == SurfaceOptions.MergeFaceOptions.MFO_To_Solid);
            m_MergeFacesRadioButtonAuto.Checked = (m_options.MergeFaces == SurfaceOptions.MergeFaceOptions.MFO_Auto_Detect);
            m_MergeFacesRadioButtonNone.Checked = (m_options.MergeFaces == SurfaceOptions.MergeFaceOptions.MFO_None);

            // The rows must be loaded before EnableLayerSettings runs, because that method reads
            // both the merge buttons set above and the layer list.
            LoadLayerSettings();
            EnableLayerSettings();
        }

        /// <summary>
        /// Converts the contents of the surfacecontrol to the surfaceoption
        /// </summary>
        public void UpdateToOptions() {
            m_options.ClosedPolylines = m_SurfaceRadioButtonYes.Checked;
            // The first checked button wins. If none is checked, the mode falls back to MFO_None.
            if (m_MergeFacesRadioButtonSurface.Checked)
                m_options.MergeFaces = SurfaceOptions.MergeFaceOptions.MFO_To_Surface;
            else if (m_MergeFacesRadioButtonSolid.Checked)
                m_options.MergeFaces = SurfaceOptions.MergeFaceOptions.MFO_To_Solid;
            else if (m_MergeFacesRadioButtonAuto.Checked)
                m_options.MergeFaces = SurfaceOptions.MergeFaceOptions.MFO_Auto_Detect;
            else
                m_options.MergeFaces = SurfaceOptions.MergeFaceOptions.MFO_None;

            // Update the layer settings
            foreach (DataGridViewRow row in m_LayersDataGrid.Rows) {
                // The placeholder row added when there is no layer list has no Tag, so it gives
                // null here and is skipped.
                Layer layer = row.Tag as Layer;
                if (layer == null)
                    continue;
                // Merge.Index selects the checkbox column. The value is written into the Layer
                // held by the row, which is the same object as the one in the layer list.
                layer.MergeTriangles = (bool) row.Cells[Merge.Index].Value;
            }
        }

        /// <summary>
        /// Writes the negation of the No button's state into ClosedPolylines. Whichever control
        /// raises the event, the value read is always the No button's.
        /// </summary>
        private void ClosedPolylinesRadioButtonNo_CheckedChanged(object sender, EventArgs e) {
            m_options.ClosedPolylines = !m_SurfaceRadioButtonNo.Checked;
        }

        private void ClosedPolylinesRadioButtonYes_CheckedChanged(object sender, EventArgs e) {
            m_options.ClosedPolylines = m_SurfaceRadioButtonYes.Checked;
        }

        /// <summary>
        /// Gets the surfaceOptions
        /// </summary>
        public SurfaceOptions Options {
            // Returns the same instance that was passed to the constructor, not a copy.
            get {
                return m_options;
            }
        }

        /// <summary>
        /// Updates the enabledness of the layers datagrid
        /// </summary>
        protected void EnableLayerSettings() {
            // With Auto checked and a list of layers, the grid is enabled. With None checked, or
            // with a null Layers list as in the multiselect case, it is disabled.
            m_LayersDataGrid.Enabled = !m_MergeFacesRadioButtonNone.Checked && (m_layerOptions.Layers != null);   
        }

        /// <summary>
        /// Loads the layer settings into the layers datagrid
        /// </summary>
        protected void LoadLayerSettings() {
            // Load the available layers, refresh the layergrid
            m_LayersDataGrid.Rows.Clear();
            if (m_layerOptions.Layers != null) {
                foreach (Layer layer in  m_layerOptions.Layers) {
                    // The cell order matches the column order Merge, LayerName, LayerDescription
                    // that InitializeComponent sets up.
                    object[] row = new object[] {   layer.MergeTriangles,
                                                    layer.LayerName,
                                                    layer.LayerDescription  };
                    // Add returns the index of the new row, which is then used to attach the Layer
                    // to that row.
                    int index = m_LayersDataGrid.Rows.Add(row);
                    m_LayersDataGrid.Rows[index].Tag = layer;
                }
            } else {
                // No layers found, means multiselect import, add a row to indicate it is not available
                object[] row = new object[] {   false,
                                                Cyvovo.Novapoint.ImportExport.Properties.Resources.NotAvailableForMultiselect,
                                                String.Empty   };
                m_LayersDataGrid.Rows.Add(row);
            }
        }

        /// <summary>
        /// Wired to the Click event of all four merge-face buttons, so the grid's enabled state
        /// follows the chosen mode.
        /// </summary>
        private void OnMergeOptionChanged(object sender, EventArgs e) {
            EnableLayerSettings();
        }

        private void toolStripButtonSelectAll_Click(object sender, EventArgs e) {
            // The edit mode is switched to programmatic while the values are written and is
            // restored afterwards. Column 0 is the Merge checkbox column.
            var currentEditMode = m_LayersDataGrid.EditMode;
            m_LayersDataGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            m_LayersDataGrid.SuspendLayout();
            foreach (DataGridViewRow row in m_LayersDataGrid.Rows)
                row.Cells[0].Value = true;
            // RefreshEdit reloads the cell being edited from its new value, so a checkbox that is
            // open for editing shows the change.
            m_LayersDataGrid.RefreshEdit();
            m_LayersDataGrid.ResumeLayout();
            m_LayersDataGrid.EditMode = currentEditMode;
            m_LayersDataGrid.Refresh();
        }

        private void toolStripButtonUnselectAll_Click(object sender, EventArgs e) {
            var currentEditMode = m_LayersDataGrid.EditMode;
            m_LayersDataGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            m_LayersDataGrid.SuspendLayout();
            foreach (DataGridViewRow row in m_LayersDataGrid.Rows)
                row.Cells[0].Value = false;
            m_LayersDataGrid.RefreshEdit();
            m_LayersDataGrid.ResumeLayout();
            m_LayersDataGrid.EditMode = currentEditMode;
            m_LayersDataGrid.Refresh();
        }

        private void toolStripButtonInvertSelection_Click(object sender, EventArgs e) {
            // A checkbox click leaves its new state pending in the edit, and committing first
            // moves it into Value. For example, a box just ticked from false commits as true and
            // is then inverted to false, not back to true.
            if (m_LayersDataGrid.IsCurrentCellDirty)
                m_LayersDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            var currentEditMode = m_LayersDataGrid.EditMode;
            m_LayersDataGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            m_LayersDataGrid.SuspendLayout();
            foreach (DataGridViewRow row in m_LayersDataGrid.Rows) {
                var current = (bool)row.Cells[0].Value;
                row.Cells[0].Value = !current;                    
            }

            m_LayersDataGrid.RefreshEdit();
            m_LayersDataGrid.ResumeLayout();
            m_LayersDataGrid.EditMode = currentEditMode;
            m_LayersDataGrid.Refresh();
        }

        /// <summary>
        /// Disposes the designer's component container when called through Dispose(). The base call
        /// then releases the control and its child controls.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurfaceControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_SurfaceRadioButtonNo = new System.Windows.Forms.RadioButton();
            this.m_SurfaceRadioButtonYes = new System.Windows.Forms.RadioButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_MergeFacesRadioButtonNone = new System.Windows.Forms.RadioButton();
            this.m_MergeFacesRadioButtonAuto = new System.Windows.Forms.RadioButton();
            this.m_MergeFacesRadioButtonSolid = new System.Windows.Forms.RadioButton();
            this.m_MergeFacesRadioButtonSurface = new System.Windows.Forms.RadioButton();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_LayersDataGrid = new System.Windows.Forms.DataGridView();
            this.Merge = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.LayerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LayerDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripBottomButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnselectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInvertSelection = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_LayersDataGrid)).BeginInit();
            this.toolStripBottomButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.label14);
            this.panel1.Name = "panel1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Name = "label14";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_SurfaceRadioButtonNo);
            this.panel2.Controls.Add(this.m_SurfaceRadioButtonYes);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_SurfaceRadioButtonNo
            // 
            resources.ApplyResources(this.m_SurfaceRadioButtonNo, "m_SurfaceRadioButtonNo");
            this.m_SurfaceRadioButtonNo.Name = "m_SurfaceRadioButtonNo";
            this.m_SurfaceRadioButtonNo.TabStop = true;
            this.m_SurfaceRadioButtonNo.UseVisualStyleBackColor = true;
            this.m_SurfaceRadioButtonNo.CheckedChanged += new System.EventHandler(this.ClosedPolylinesRadioButtonNo_CheckedChanged);
            // 
            // m_SurfaceRadioButtonYes
            // 
            resources.ApplyResources(this.m_SurfaceRadioButtonYes, "m_SurfaceRadioButtonYes");
            this.m_SurfaceRadioButtonYes.Name = "m_SurfaceRadioButtonYes";
            this.m_SurfaceRadioButtonYes.TabStop = true;
            this.m_SurfaceRadioButtonYes.UseVisualStyleBackColor = true;
            this.m_SurfaceRadioButtonYes.CheckedChanged += new System.EventHandler(this.ClosedPolylinesRadioButtonYes_CheckedChanged);
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Name = "textBox1";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Name = "panel3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_MergeFacesRadioButtonNone);
            this.panel4.Controls.Add(this.m_MergeFacesRadioButtonAuto);
            this.panel4.Controls.Add(this.m_MergeFacesRadioButtonSolid);
            this.panel4.Controls.Add(this.m_MergeFacesRadioButtonSurface);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // m_MergeFacesRadioButtonNone
            // 
            resources.ApplyResources(this.m_MergeFacesRadioButtonNone, "m_MergeFacesRadioButtonNone");
            this.m_MergeFacesRadioButtonNone.Name = "m_MergeFacesRadioButtonNone";
            this.m_MergeFacesRadioButtonNone.TabStop = true;
            this.m_MergeFacesRadioButtonNone.UseVisualStyleBackColor = true;
            this.m_MergeFacesRadioButtonNone.CheckedChanged += new System.EventHandler(this.ClosedPolylinesRadioButtonNo_CheckedChanged);
            this.m_MergeFacesRadioButtonNone.Click += new System.EventHandler(this.OnMergeOptionChanged);
            // 
            // m_MergeFacesRadioButtonAuto
            // 
            resources.ApplyResources(this.m_MergeFacesRadioButtonAuto, "m_MergeFacesRadioButtonAuto");
            this.m_MergeFacesRadioButtonAuto.Name = "m_MergeFacesRadioButtonAuto";
            this.m_MergeFacesRadioButtonAuto.TabStop = true;
            this.m_MergeFacesRadioButtonAuto.UseVisualStyleBackColor = true;
            this.m_MergeFacesRadioButtonAuto.CheckedChanged += new System.EventHandler(this.ClosedPolylinesRadioButtonNo_CheckedChanged);
            this.m_MergeFacesRadioButtonAuto.Click += new System.EventHandler(this.OnMergeOptionChanged);
            // 
            // m_MergeFacesRadioButtonSolid
            // 
            resources.ApplyResources(this.m_MergeFacesRadioButtonSolid, "m_MergeFacesRadioButtonSolid");
            this.m_MergeFacesRadioButtonSolid.Name = "m_MergeFacesRadioButtonSolid";
            this.m_MergeFacesRadioButtonSolid.TabStop = true;
            this.m_MergeFacesRadioButtonSolid.UseVisualStyleBackColor = true;
            this.m_MergeFacesRadioButtonSolid.CheckedChanged += new System.EventHandler(this.ClosedPolylinesRadioButtonNo_CheckedChanged);
            this.m_MergeFacesRadioButtonSolid.Click += new System.EventHandler(this.OnMergeOptionChanged);
            // 
            // m_MergeFacesRadioButtonSurface
            // 
            resources.ApplyResources(this.m_MergeFacesRadioButtonSurface, "m_MergeFacesRadioButtonSurface");
            this.m_MergeFacesRadioButtonSurface.Name = "m_MergeFacesRadioButtonSurface";
            this.m_MergeFacesRadioButtonSurface.TabStop = true;
            this.m_MergeFacesRadioButtonSurface.UseVisualStyleBackColor = true;
            this.m_MergeFacesRadioButtonSurface.CheckedChanged += new System.EventHandler(this.ClosedPolylinesRadioButtonYes_CheckedChanged);
            this.m_MergeFacesRadioButtonSurface.Click += new System.EventHandler(this.OnMergeOptionChanged);
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Name = "textBox2";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel5.Controls.Add(this.label2);
            this.panel5.Name = "panel5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // m_LayersDataGrid
            // 
            this.m_LayersDataGrid.AllowUserToAddRows = false;
            this.m_LayersDataGrid.AllowUserToDeleteRows = false;
            this.m_LayersDataGrid.AllowUserToResizeRows = false;
            resources.ApplyResources(this.m_LayersDataGrid, "m_LayersDataGrid");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_LayersDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_LayersDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_LayersDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Merge,
            this.LayerName,
            this.LayerDescription});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_LayersDataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_LayersDataGrid.Name = "m_LayersDataGrid";
            this.m_LayersDataGrid.RowHeadersVisible = false;
            this.m_LayersDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // Merge
            // 
            this.Merge.Frozen = true;
            resources.ApplyResources(this.Merge, "Merge");
            this.Merge.Name = "Merge";
            this.Merge.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // LayerName
            // 
            this.LayerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.LayerName, "LayerName");
            this.LayerName.Name = "LayerName";
            this.LayerName.ReadOnly = true;
            this.LayerName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // LayerDescription
            // 
            this.LayerDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.LayerDescription, "LayerDescription");
            this.LayerDescription.Name = "LayerDescription";
            this.LayerDescription.ReadOnly = true;
            // 
            // toolStripBottomButtons
            // 
            resources.ApplyResources(this.toolStripBottomButtons, "toolStripBottomButtons");
            this.toolStripBottomButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBottomButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelectAll,
            this.toolStripButtonUnselectAll,
            this.toolStripButtonInvertSelection});
            this.toolStripBottomButtons.Name = "toolStripBottomButtons";
            this.toolStripBottomButtons.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // toolStripButtonSelectAll
            // 
            this.toolStripButtonSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelectAll.Image = global::Cyvovo.Novapoint.ImportExport.Properties.Resources.Selection_SelectAll_16;
            this.toolStripButtonSelectAll.Name = "toolStripButtonSelectAll";
            resources.ApplyResources(this.toolStripButtonSelectAll, "toolStripButtonSelectAll");
            this.toolStripButtonSelectAll.Click += new System.EventHandler(this.toolStripButtonSelectAll_Click);
            // 
            // toolStripButtonUnselectAll
            // 
            this.toolStripButtonUnselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnselectAll.Image = global::Cyvovo.Novapoint.ImportExport.Properties.Resources.Selection_DeselectAll_16;
            this.toolStripButtonUnselectAll.Name = "toolStripButtonUnselectAll";
            resources.ApplyResources(this.toolStripButtonUnselectAll, "toolStripButtonUnselectAll");
            this.toolStripButtonUnselectAll.Click += new System.EventHandler(this.toolStripButtonUnselectAll_Click);
            // 
            // toolStripButtonInvertSelection
            // 
            this.toolStripButtonInvertSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInvertSelection.Image = global::Cyvovo.Novapoint.ImportExport.Properties.Resources.Selection_Invert_16;
            this.toolStripButtonInvertSelection.Name = "toolStripButtonInvertSelection";
            resources.ApplyResources(this.toolStripButtonInvertSelection, "toolStripButtonInvertSelection");
            this.toolStripButtonInvertSelection.Click += new System.EventHandler(this.toolStripButtonInvertSelection_Click);
            // 
            // SurfaceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.toolStripBottomButtons);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.m_LayersDataGrid);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "SurfaceControl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_LayersDataGrid)).EndInit();
            this.toolStripBottomButtons.ResumeLayout(false);
            this.toolStripBottomButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
