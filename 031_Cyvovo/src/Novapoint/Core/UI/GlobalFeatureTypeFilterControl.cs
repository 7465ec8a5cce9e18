/*
 * A Windows Forms user control that places a query grid beside an add-filter button and switches
 * between a collapsed height of 32 and an expanded height of 150. Init stores the grid setup,
 * disables the button when the query controller is read-only, and starts collapsed. A button click
 * first shows the attribute-types menu of the first row, then expands the control. The grid's own
 * expand and collapse events resize the control, and Expand and Collapse also set the first row's
 * Expanded flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandGrid;
using log4net;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
  public class GlobalFeatureTypeFilterControl : UserControl
  {
    internal QueryGrid grid;

    private const int EXPANDED_SIZE = 150;
    private const int COLLAPSED_SIZE = 32;
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private Button addFilterButton;

    internal GlobalFeatureTypeFilterControl()
    {
      this.InitializeComponent();
    }
    private void AddFilter_click(object sender, EventArgs e)
    {
      // Any open cell edit is ended before the menu opens.
      if (this.grid.EditorActive)
      {
        this.grid.EndEdit(true, true);
      }
      // The menu only appears when the first row is a FeatureTypeZeroGridRow.
      if (this.grid.Rows.Count > 0 && this.grid.Rows[0] is FeatureTypeZeroGridRow)
      {
        ContextMenuStrip item = ((FeatureTypeZeroGridRow)this.grid.Rows[0]).GetAttributeTypesContextMenu();
        System.Drawing.Point point = Cursor.Position;
        System.Drawing.Point point1 = grid.PointToScreen(this.grid.Location);
        // Turns the cursor's screen position into a point relative to the grid, as
        // ContextMenuStrip.Show(grid, point) expects.
        point.Offset(-point1.X, -point1.Y);
        item.ShowCheckMargin = false;
        item.ShowImageMargin = false;
        item.Show(grid, point);

      }
    }

    public void ToggleExpandAndCollapse()
    {
      // Any height at or below 32 counts as collapsed, so a height of 32 leads to Expand and 33 to
      // Collapse.
      if (this.Height <= COLLAPSED_SIZE)
        Expand();
      else
        Collapse();
    }

    private void Expand()
    {
      this.Height = EXPANDED_SIZE;

      if (this.grid.Rows.Count > 0)
        this.grid.Rows[0].Expanded = true;

    }

    private void Collapse()
    {
      // Ends any open edit before the grid shrinks.
      grid.EndEdit(true, true);
      this.Height = COLLAPSED_SIZE;

      int vScrollWidth = SystemInformation.VerticalScrollBarWidth;
      tableLayoutPanel1.Padding = new Padding(0, 0, vScrollWidth, 0);

      if (this.grid.Rows.Count > 0)
        this.grid.Rows[0].Expanded = false;
    }

    internal GlobalFeatureTypeFilterGridSetup GridSetup { get; private set; }

    internal void Init(GlobalFeatureTypeFilterGridSetup globalFeatureTypeFilterGridSetup)
    {
      GridSetup = globalFeatureTypeFilterGridSetup;
      this.addFilterButton.Enabled = !GridSetup.QueryController.ReadOnly;
      // Every control set up through Init starts collapsed.
      Collapse();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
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
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.addFilterButton = new Button();
      this.grid = new QueryGrid();
      tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.ColumnCount = 2;
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
      tableLayoutPanel1.Controls.Add(this.grid, 0, 0);
      tableLayoutPanel1.Controls.Add(this.addFilterButton, 1, 0);
      tableLayoutPanel1.Dock = DockStyle.Fill;
      tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 1;
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.TabIndex = 99;
      // 
      // button1
      // 
      this.addFilterButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
      this.addFilterButton.BackColor = SystemColors.ControlLight;
      this.addFilterButton.Name = "button1";
      this.addFilterButton.Size = new System.Drawing.Size(26, 26);
      this.addFilterButton.Image = Resources.FilterAddImage;
      this.addFilterButton.TabIndex = 1;
      this.addFilterButton.UseVisualStyleBackColor = false;
      this.addFilterButton.Click += AddFilter_click;
      this.addFilterButton.Click += delegate { Expand(); };
      // 
      // grid
      // 
      this.grid.ActiveSetup = null;
      this.grid.AllowGroupCollapse = true;
      this.grid.CheckBoxes = false;
      this.grid.CheckboxesGray = false;
      this.grid.ForeColor = SystemColors.GrayText;
      this.grid.Name = "globalGrid";
      this.grid.ParentRowDoubleClick = ParentRowDoubleClickBehavior.DoNothing;
      this.grid.RowHighlightType = RowHighlightType.Row;
      this.grid.Dock = DockStyle.Fill;
      this.grid.TabIndex = 100;
      this.grid.Tag = this;
      this.grid.AfterCollapse += delegate { Collapse(); };
      this.grid.AfterExpand += delegate { Expand(); };
      this.grid.ShowTreeButtons = true;
      this.grid.ShowTreeLines = false;
      // 
      // GlobalFeatureTypeFilterControl
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(tableLayoutPanel1);
      this.Name = "GlobalFeatureTypeFilterControl";
      this.Dock = DockStyle.None;
      tableLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
