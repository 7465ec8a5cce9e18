/*
 * Shows a two-column grid of attribute types and their values for a feature type, with add and
 * remove toolbar buttons. LoadAttributes fills one row per given attribute id and types each value
 * cell through InitCellType. It then fills the type column's drop-down with the supported types
 * not yet shown. Picking a type in the placeholder row removes it from that drop-down, and
 * deleting a row puts its type back. SaveAttributes reads the rows back as id-to-value pairs.
 * m_isLoading silences the grid handlers while the grid is rebuilt, and m_isInValueChanged stops
 * the change handler from re-entering itself.
 */
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows.Forms;

  using Cyvovo.Novapoint.Core.UI.Grid;
  using Cyvovo.Novapoint.Core.UI.NativeMethods;

  #endregion

  /// <summary>
  /// Grid control for selecting the attribute types of a feature type and editing their values.
  /// </summary>
  public class AtrtibuteSetControl : UserControl
  {
    #region Methods
    #region Constructors and Destructors
    /// <summary>
    /// Initializes a new instance of the AtrtibuteSetControl class.
    /// </summary>
    public AtrtibuteSetControl()
    {
      this.InitializeComponent();
      // The type column holds the attribute type objects themselves, not their names or ids, so
      // SaveAttributes can cast a cell value back and read its Id.
      this.m_attrTypeName.CellTemplate = new DataGridViewComboBoxCellEx();
      this.m_attrTypeName.ValueType = typeof(QuadriAttributeType);
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Enum attributes are accepted whatever their value type. Otherwise only the listed value
    /// types are accepted, and BLOB, BOOLEAN or any unlisted type gives false. This filters only
    /// the drop-down choices, not the rows loaded by LoadAttributes.
    /// </summary>
    public static bool IsSupportedAttrType(QuadriAttributeType aType)
    {
      if (aType.IsEnumAttribute)
        return true;


      switch (aType.ValueType)
      {
        case QuadriAttributeValueType.SmallInt:
        case QuadriAttributeValueType.Double:
        case QuadriAttributeValueType.Date:
        case QuadriAttributeValueType.DateTime:
        case QuadriAttributeValueType.Char:
        case QuadriAttributeValueType.AnyString:
        case QuadriAttributeValueType.REL:
          return true;

        case QuadriAttributeValueType.BLOB:
        case QuadriAttributeValueType.BOOLEAN:
          return false;
      }

      return false;
    }

    public void LoadAttributes(QuadriFeatureTypeItem fType,
      IReadOnlyDictionary<int, object> attrs)
    {
      m_fType = fType;
      
      try
      {
        // Adding rows is switched off before RowCount is set, so the grid holds exactly
        // attrs.Count rows and no placeholder row. Row i then matches the i-th dictionary entry.
        m_isLoading = true;

        m_attributeLists.AllowUserToAddRows = false;
        m_attributeLists.Rows.Clear();
        m_attributeLists.RowCount = attrs.Count;

        var idInView = new Dictionary<int, int>();
        
        QuadriAttributeTypeSet attrSet = fType.AttributeTypes;

        int i = 0;
        foreach (var attrEntry in attrs)
        {
          int attrId = attrEntry.Key;

          // The row index advances before the lookup, so rows stay in step with the entries. An id
          // missing from the feature type's set leaves its row with no type.
          DataGridViewRow row = m_attributeLists.Rows[i++];
          var aType = attrSet.Find(attrId);

          if (aType == null)
            continue;

          // idInView keeps the shown ids, so the loop below leaves them out of the drop-down and
          // no type can appear twice.
          if (!idInView.ContainsKey(attrId))
            idInView.Add(attrId, 0);
          row.Cells[m_attrTypeName.Index].Value = aType;
          InitCellType(row, aType, attrEntry.Value);
        }

        m_attrTypeName.Items.Clear();
        for (int attrIdx = 0; attrIdx < attrSet.Count; ++attrIdx)
        {
          var aType = attrSet[attrIdx];
          if (!idInView.ContainsKey(aType.Id) && IsSupportedAttrType(aType))
            m_attrTypeName.Items.Add(aType);
        }

        // The placeholder row exists only while some type is left to pick. Its cells after the
        // type column are locked until a type is chosen.
        if (m_attrTypeName.Items.Count > 0)
        {
          m_attributeLists.AllowUserToAddRows = true;

          DataGridViewRow newRow =
            m_attributeLists.Rows[m_attributeLists.NewRowIndex];
          
          for (int iCol = 1; iCol < m_attributeLists.ColumnCount; ++iCol)
            newRow.Cells[iCol].ReadOnly = true;
        }
        else
          m_attributeLists.AllowUserToAddRows = false;
      }
      finally
      {
        m_isLoading = false;
        // In the finally block, so the add button follows the grid's add state even if loading
        // throws.
        m_btnAddAttr.Enabled = m_attributeLists.AllowUserToAddRows;
      }
    }

    /// <summary>
    /// Clears the caller's dictionary and writes one id-to-value pair per real row. The placeholder
    /// row is skipped, and a value cell never filled gives null.
    /// </summary>
    public void SaveAttributes(Dictionary<int, object> attrs)
    {
      attrs.Clear();

      foreach (DataGridViewRow row in m_attributeLists.Rows)
      {
        if (row.IsNewRow)
          continue;

        DataGridViewCell attrNameCell = row.Cells[m_attrTypeName.Index];
        DataGridViewCell attrValCell = row.Cells[m_attrValue.Index];

        attrs[((QuadriAttributeType)attrNameCell.Value).Id] = attrValCell.Value;
      }
    }

    /// <summary>
    /// Each id gets a null value, so every row starts empty. Duplicate ids collapse into one row.
    /// </summary>
    public void LoadAttributes(QuadriFeatureTypeItem fType, List<int> attrs)
    {
      var attrsAndValue = new Dictionary<int, object>();
      foreach (var v in attrs)
        attrsAndValue[v] = null;

      LoadAttributes(fType, attrsAndValue);
    }
    #endregion
    #endregion

    #region Private Methods
    private void InitCellType(DataGridViewRow row, QuadriAttributeType aType, object value)
    {
      DataGridViewCell attrNameCell = row.Cells[m_attrTypeName.Index];
      DataGridViewCell attrValCell = row.Cells[m_attrValue.Index];
      // Locking the type cell fixes a row's type once it is set. To use another type, the row must
      // be deleted and added again.
      attrNameCell.ReadOnly = true;

      attrNameCell.Value = aType;
      if (aType.IsEnumAttribute)
      {
        var legalValues = aType.LegalValues;
        // For an enum attribute, the value cell is replaced by a drop-down of its legal values.
        // The cell's ValueType comes from the first legal value.
        var cell = new DataGridViewComboBoxCellEx
                     {
                       ValueType = legalValues[0].GetType(),
                       DisplayStyleForCurrentCellOnly = true
                     };

        foreach (var enumValue in legalValues)
          cell.Items.Add(enumValue);

        // Assigning through the grid indexer puts the new cell into the grid at the value cell's
        // position. ReadOnly and Value are set only after this.
        m_attributeLists[attrValCell.ColumnIndex, attrValCell.RowIndex] = cell;
        cell.ReadOnly = false;
        cell.Value = value;
        return;
      }

      attrValCell.ReadOnly = false;
      attrValCell.Value = value;
      // Maps the attribute value type to the .NET type the grid parses input into. Date, DateTime
      // and REL all become DateTime, and BLOB and BOOLEAN keep the column's type.
      switch (aType.ValueType)
      {
        case QuadriAttributeValueType.Double:
          attrValCell.ValueType = typeof(double);
          break;

        case QuadriAttributeValueType.SmallInt:
          attrValCell.ValueType = typeof(int);
          break;

        case QuadriAttributeValueType.AnyString:
        case QuadriAttributeValueType.Char:
          attrValCell.ValueType = typeof(string);
          break;

        case QuadriAttributeValueType.Date:
        case QuadriAttributeValueType.DateTime:
        case QuadriAttributeValueType.REL:
          attrValCell.ValueType = typeof(DateTime);
          break;

        case QuadriAttributeValueType.BLOB:
        case QuadriAttributeValueType.BOOLEAN:
          break;
      }
    }

    /// <summary>
    /// Runs after the grid deletes a row, including deletions started by OnDeleteSelectedRows. It
    /// returns the row's type to the drop-down and turns adding back on.
    /// </summary>
    private void OnAttributeRuleRemoved(object sender, DataGridViewRowEventArgs e)
    {
      if (m_isLoading)
        return;

      var aType = e.Row.Cells[m_attrTypeName.Index].Value as QuadriAttributeType;
      m_attrTypeName.Items.Add(aType);

      m_attributeLists.AllowUserToAddRows = m_attrTypeName.Items.Count > 0;
      m_btnAddAttr.Enabled = m_attributeLists.AllowUserToAddRows;
    }

    private void OnNewAttributeRuleAdded(object sender, DataGridViewRowEventArgs e)
    {
      if (m_isLoading)
        return;

      // The row passed in by the grid gets its value cells locked, as LoadAttributes does for the
      // first placeholder, so a value can be entered only after a type is chosen.
      DataGridViewRow newRow = e.Row;
      for (int iCol = 1; iCol < m_attributeLists.ColumnCount; ++iCol)
        newRow.Cells[iCol].ReadOnly = true;
    }

    private void m_attributeLists_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (m_isLoading || m_isInValueChanged)
        return;

      // A header cell (row -1) or the placeholder row has no attribute to set up.
      if (e.RowIndex < 0 || e.RowIndex == m_attributeLists.NewRowIndex)
        return;

      try
      {
        // InitCellType writes cell values, which raise this event again. The flag makes those
        // nested calls return at once.
        m_isInValueChanged = true;
        if (e.ColumnIndex == m_attrTypeName.Index)
        {
          DataGridViewRow row = m_attributeLists.Rows[e.RowIndex];
          DataGridViewCell attrNameCell = row.Cells[m_attrTypeName.Index];

          var aType = attrNameCell.Value as QuadriAttributeType;
          InitCellType(row, aType, null);

          // Removing the chosen type stops it being picked again. When no types are left, the
          // placeholder row and the add button go away.
          m_attrTypeName.Items.Remove(aType);
          if (m_attrTypeName.Items.Count == 0)
            m_attributeLists.AllowUserToAddRows = false;
        }
      }
      finally
      {
        m_btnAddAttr.Enabled = m_attributeLists.AllowUserToAddRows;
        m_isInValueChanged = false;
      }
    }

    private void OnAddAttrRule(object sender, EventArgs e)
    {
      // NewRowIndex is -1 when adding is off, so the button does nothing.
      if (m_attributeLists.NewRowIndex < 0)
        return;

      m_attributeLists.CurrentCell = m_attributeLists[
        m_attrTypeName.Index, m_attributeLists.NewRowIndex];

      // Opens the placeholder's type cell for editing and drops the list down, so one click on add
      // goes straight to choosing a type.
      var isInEditMode = m_attributeLists.BeginEdit(true);
      if (isInEditMode)
      {
        var cbo = m_attributeLists.EditingControl as ComboBox;
        if (cbo != null)
          cbo.DroppedDown = true;
      }
    }

    private void OnDeleteSelectedRows(object sender, EventArgs e)
    {
      // Selects the whole row of every selected cell except the placeholder, so the Delete key
      // below removes whole rows.
      foreach (DataGridViewCell cell in m_attributeLists.SelectedCells)
        if (!cell.OwningRow.IsNewRow)
          cell.OwningRow.Selected = true;

      // Sends a Delete key-down to the grid, so the grid deletes the selected rows itself and
      // raises UserDeletedRow. That event returns each removed type to the drop-down.
      User32.SendMessage(m_attributeLists.Handle,
        (int)WindowMessages.WM_KEYDOWN,
        (IntPtr)Keys.Delete, 
        IntPtr.Zero);
    }
    #endregion

    #region IDisposable Implementation

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region InitializeComponent
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [SuppressMessage(
       "Microsoft.Globalization",
       "CA1303:Do not pass literals as localized parameters",
       MessageId = "System.Windows.Forms.Control.set_Text(System.String)"),
     System.Diagnostics.CodeAnalysis.SuppressMessage(
       "Microsoft.Maintainability",
       "CA1506:AvoidExcessiveClassCoupling")]
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AtrtibuteSetControl));
      this.m_attributeLists = new System.Windows.Forms.DataGridView();
      this.m_attrTypeName = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.m_attrValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.m_attrsetToolbar = new System.Windows.Forms.ToolStrip();
      this.m_btnRemoveAttr = new System.Windows.Forms.ToolStripButton();
      this.m_btnAddAttr = new System.Windows.Forms.ToolStripButton();
      this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.m_attributeLists)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.m_attrsetToolbar.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_attributeLists
      // 
      this.m_attributeLists.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
      this.m_attributeLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_attributeLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_attrTypeName,
            this.m_attrValue});
      resources.ApplyResources(this.m_attributeLists, "m_attributeLists");
      this.m_attributeLists.Name = "m_attributeLists";
      this.m_attributeLists.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_attributeLists_CellValueChanged);
      this.m_attributeLists.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnNewAttributeRuleAdded);
      this.m_attributeLists.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnAttributeRuleRemoved);
      // 
      // m_attrTypeName
      // 
      this.m_attrTypeName.DisplayStyleForCurrentCellOnly = true;
      resources.ApplyResources(this.m_attrTypeName, "m_attrTypeName");
      this.m_attrTypeName.Name = "m_attrTypeName";
      this.m_attrTypeName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.m_attrTypeName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // m_attrValue
      // 
      resources.ApplyResources(this.m_attrValue, "m_attrValue");
      this.m_attrValue.Name = "m_attrValue";
      this.m_attrValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.m_attributeLists, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.m_attrsetToolbar, 0, 1);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // m_attrsetToolbar
      // 
      resources.ApplyResources(this.m_attrsetToolbar, "m_attrsetToolbar");
      this.m_attrsetToolbar.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.m_attrsetToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.m_attrsetToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnRemoveAttr,
            this.m_btnAddAttr});
      this.m_attrsetToolbar.Name = "m_attrsetToolbar";
      // 
      // m_btnRemoveAttr
      // 
      this.m_btnRemoveAttr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.m_btnRemoveAttr.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Minu_16;
      resources.ApplyResources(this.m_btnRemoveAttr, "m_btnRemoveAttr");
      this.m_btnRemoveAttr.Name = "m_btnRemoveAttr";
      this.m_btnRemoveAttr.Click += new System.EventHandler(this.OnDeleteSelectedRows);
      // 
      // m_btnAddAttr
      // 
      this.m_btnAddAttr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.m_btnAddAttr.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Add_16;
      resources.ApplyResources(this.m_btnAddAttr, "m_btnAddAttr");
      this.m_btnAddAttr.Name = "m_btnAddAttr";
      this.m_btnAddAttr.Click += new System.EventHandler(this.OnAddAttrRule);
      // 
      // dataGridViewComboBoxColumn1
      // 
      this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
      resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
      this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
      this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // AtrtibuteSetControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "AtrtibuteSetControl";
      ((System.ComponentModel.ISupportInitialize)(this.m_attributeLists)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.m_attrsetToolbar.ResumeLayout(false);
      this.m_attrsetToolbar.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    #region Fields and Constants

    private QuadriFeatureTypeItem m_fType;

    private DataGridView m_attributeLists;

    private TableLayoutPanel tableLayoutPanel1;
    private ToolStrip m_attrsetToolbar;
    private ToolStripButton m_btnRemoveAttr;
    private ToolStripButton m_btnAddAttr;
    private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
    private DataGridViewComboBoxColumn m_attrTypeName;
    private DataGridViewTextBoxColumn m_attrValue;

    /// <summary>
    /// Set only while LoadAttributes rebuilds the grid. The grid event handlers return at once
    /// while it is true.
    /// </summary>
    private bool m_isLoading = false;
    private bool m_isInValueChanged = false;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    #endregion
  }
}
