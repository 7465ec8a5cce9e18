using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    partial class ShiftLogDateSelector
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShiftLogDateSelector));
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridCellInfo gridCellInfo1 = new Syncfusion.Windows.Forms.Grid.GridCellInfo();
            this.m_GridControl = new Syncfusion.Windows.Forms.Grid.GridControl();
            this.m_DeleteLogpageButton = new System.Windows.Forms.Button();
            this.txtDeletionNote = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_GridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // m_GridControl
            // 
            resources.ApplyResources(this.m_GridControl, "m_GridControl");
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Flat;
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle1.StyleInfo.Text = "";
            gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Standard";
            gridBaseStyle2.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            gridBaseStyle3.Name = "Column Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle3.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle3.StyleInfo.Text = "";
            gridBaseStyle4.Name = "Row Header";
            gridBaseStyle4.StyleInfo.BaseStyle = "Header";
            gridBaseStyle4.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            this.m_GridControl.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle1,
            gridBaseStyle2,
            gridBaseStyle3,
            gridBaseStyle4});
            this.m_GridControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_GridControl.ColWidthEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridColWidth[] {
            new Syncfusion.Windows.Forms.Grid.GridColWidth(0, 35)});
            this.m_GridControl.DefaultColWidth = 60;
            this.m_GridControl.ForeColor = System.Drawing.SystemColors.ControlText;
            gridCellInfo1.Col = -1;
            gridCellInfo1.Row = -1;
            this.m_GridControl.GridCells.AddRange(new Syncfusion.Windows.Forms.Grid.GridCellInfo[] {
            gridCellInfo1});
            this.m_GridControl.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.m_GridControl.Name = "m_GridControl";
            this.m_GridControl.RefreshCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridRefreshCurrentCellBehavior.RefreshRow;
            this.m_GridControl.ResizeRowsBehavior = Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.None;
            this.m_GridControl.RowHeightEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridRowHeight[] {
            new Syncfusion.Windows.Forms.Grid.GridRowHeight(0, 21)});
            this.m_GridControl.SerializeCellsBehavior = Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.SerializeAsRangeStylesIntoCode;
            this.m_GridControl.SmartSizeBox = false;
            this.m_GridControl.CurrentCellMoved += new Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventHandler(this.m_DateGridControl_CurrentCellMoved);
            this.m_GridControl.CurrentCellActivated += new System.EventHandler(this.m_GridControl_CurrentCellActivated);
            this.m_GridControl.Leave += new System.EventHandler(this.m_GridControl_Leave);
            // 
            // m_DeleteLogpageButton
            // 
            resources.ApplyResources(this.m_DeleteLogpageButton, "m_DeleteLogpageButton");
            this.m_DeleteLogpageButton.Name = "m_DeleteLogpageButton";
            this.m_DeleteLogpageButton.Text = Resource.strDeleteLogpageButtonText;
            this.m_DeleteLogpageButton.UseVisualStyleBackColor = true;
            this.m_DeleteLogpageButton.Click += new System.EventHandler(this.m_DeleteLogpageButton_Click);
            // 
            // txtDeletionNote
            // 
            resources.ApplyResources(this.txtDeletionNote, "txtDeletionNote");
            this.txtDeletionNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDeletionNote.Name = "txtDeletionNote";
            this.txtDeletionNote.ReadOnly = true;
            // 
            // ShiftLogDateSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_DeleteLogpageButton);
            this.Controls.Add(this.txtDeletionNote);
            this.Controls.Add(this.m_GridControl);
            this.Name = "ShiftLogDateSelector";
            this.Load += new System.EventHandler(this.ShiftLogDateSelector_Load);
            this.SizeChanged += new System.EventHandler(this.ShiftLogDateSelector_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_GridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Syncfusion.Windows.Forms.Grid.GridControl m_GridControl;
        private System.Windows.Forms.Button m_DeleteLogpageButton;
        private System.Windows.Forms.TextBox txtDeletionNote;
    }
}
