/*
 * Shows a dialog that lists the predefined TGL coordinate reference systems and lets the user pick
 * one. Load sets the localized captions and, if needed, starts a background worker that builds and
 * sorts the list off the UI thread. When the worker completes, its handler runs on the UI thread,
 * fills the grid's bound list and enables Select. Select, Enter in the grid, or a double-click on
 * the selected row stores the chosen system in SelectedCrs and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Collections;

namespace Cyvovo.Novapoint.Forms.SelectTglCrsForm
{
  public partial class SelectTglCrsForm : Form
  {
    /// <summary>
    /// Grid data source; stays null until the first Load, and only the worker-completed handler
    /// adds items to it.
    /// </summary>
    private SortableBindingList<CrsDataWrapper> m_BoundCrsData = null;

    public SelectTglCrsForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Stays null unless Select is accepted while a row is selected, even though DialogResult is
    /// then OK.
    /// </summary>
    public ICrsData SelectedCrs { get; private set; }

    private void SelectTglCrsForm_Load(object sender, EventArgs e)
    {
      Text = Properties.Resources.SelectTglCrsForm_WindowTitle;
      m_LoadingSystemsLabel.Text = Properties.Resources.SelectTglCrsForm_Loading;
      m_FilterButton.Text = Properties.Resources.SelectTglCrsForm_ApplyFilter;
      m_FilterLabel.Text = Properties.Resources.SelectTglCrsForm_Filter;
      m_AcceptButton.Text = Properties.Resources.SelectTglCrsForm_Select;
      m_CancelButton.Text = Properties.Resources.CancelButtonText;

      // Loading starts only if it has never run, or if the last load finished idle with zero
      // systems; a worker that is still busy is left alone.
      if (m_BoundCrsData == null ||
        (!m_BackgroundWorker.IsBusy && m_BoundCrsData.Count == 0))
      {
        m_BoundCrsData = new SortableBindingList<CrsDataWrapper>();
        // Select stays disabled until results arrive.
        m_AcceptButton.Enabled = false;
        // Columns are added by hand with DataPropertyName bindings, so auto-generation is off to
        // avoid a second set.
        m_CrsGridView.AutoGenerateColumns = false;
        m_CrsGridView.DataSource = m_BoundCrsData;
        m_BackgroundWorker.RunWorkerAsync();
      }

      // A repeated Load finds the columns already present and does not add them again.
      if (m_CrsGridView.Columns.Count == 0)
      {
        DataGridViewColumn groupColumn = AddTextBoxColumn(Properties.Resources.SelectTglCrsForm_Group, "GroupName");
        groupColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        DataGridViewColumn projCrsColumn = AddTextBoxColumn(Properties.Resources.SelectTglCrsForm_Projection, "ProjectionName");
        projCrsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        AddTextBoxColumn(Properties.Resources.SelectTglCrsForm_ProjectionEpsg, "ProjectionEpsg");

        DataGridViewColumn vertCrsColumn = AddTextBoxColumn(Properties.Resources.SelectTglCrsForm_Vertical, "VerticalName");
        vertCrsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        AddTextBoxColumn(Properties.Resources.SelectTglCrsForm_VerticalEpsg, "VerticalEpsg");
        AddTextBoxColumn(Properties.Resources.SelectTglCrsForm_CompoundEpsg, "CompoundEpsg");
      }
    }

    /// <summary>
    /// Creates a read-only, click-sortable text column bound to the named wrapper property and
    /// appends it to the grid.
    /// </summary>
    private DataGridViewTextBoxColumn AddTextBoxColumn(string title, string prop)
    {
      DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn();
      textBoxColumn.HeaderText = title;
      textBoxColumn.DataPropertyName = prop;
      textBoxColumn.ReadOnly = true;
      textBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
      m_CrsGridView.Columns.Add(textBoxColumn);
      return textBoxColumn;
    }

    private void m_FilterButton_Click(object sender, EventArgs e)
    {
      // Passes the raw text to the bound list; how rows are matched is up to SortableBindingList.
      m_BoundCrsData.Filter = m_FilterTextBox.Text;
    }

    private void m_FilterTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      // Enter applies the filter; marking it handled keeps the key from being processed further.
      if (e.KeyCode == Keys.Return)
      {
        m_FilterButton_Click(this, EventArgs.Empty);
        e.Handled = true;
      }
    }

    private void m_CancelButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void m_AcceptButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      // MultiSelect is off, so at most one row is selected.
      CrsDataWrapper selected = m_CrsGridView.SelectedRows.Count > 0
        ? m_CrsGridView.SelectedRows[0].DataBoundItem as CrsDataWrapper
        : null;
      if (selected != null)
      {
        SelectedCrs = selected.CrsData;
      }
      Close();
    }

    private void m_CrsGridView_KeyDown(object sender, KeyEventArgs e)
    {
      // Enter accepts only once loading has produced at least one system.
      if (e.KeyCode == Keys.Return && m_AcceptButton.Enabled)
      {
        m_AcceptButton_Click(this, EventArgs.Empty);
        e.Handled = true;
      }
    }

    private void m_CrsGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Do nothing if the user double-clicks on the column header row, but accept
      // if the user double-clicks on a data row.
      if (m_CrsGridView.SelectedRows.Count != 1)
      {
        return;
      }

      // Accepts only when the clicked row is the selected one; a header double-click reports row
      // index -1 and returns here.
      if (e.RowIndex != m_CrsGridView.SelectedRows[0].Index)
      {
        return;
      }

      m_AcceptButton_Click(this, EventArgs.Empty);
    }

    private void m_BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      List<CrsDataWrapper> crsData = new List<CrsDataWrapper>();
      CoordinateOperationsManager coMan = CoordinateOperationsManager.Instance();
      List<ICrsData> allTglCoordinateSystems = coMan.GetAllPredefinedTglCoordinateSystems();

      foreach (ICrsData crsDefinition in allTglCoordinateSystems)
      {
        crsData.Add(new CrsDataWrapper(crsDefinition));
      }

      // Sort the TGL coordinate systems
      crsData.Sort((CrsDataWrapper a, CrsDataWrapper b) =>
      {
        // Orders by group, then projection, then vertical name, using case-sensitive
        // invariant-culture comparison; rows with equal group and projection are ordered by
        // vertical name.
        int res = string.Compare(a.GroupName, b.GroupName, false, CultureInfo.InvariantCulture);
        if (res != 0)
          return res;

        res = string.Compare(a.ProjectionName, b.ProjectionName, false, CultureInfo.InvariantCulture);
        if (res != 0)
          return res;

        return string.Compare(a.VerticalName, b.VerticalName, false, CultureInfo.InvariantCulture);
      });
      e.Result = crsData;
    }

    private void m_BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // On cancellation the loading label stays visible and the list stays empty.
      if (e.Cancelled)
      {
        return;
      }

      m_LoadingSystemsLabel.Visible = false;

      List<CrsDataWrapper> result = (List<CrsDataWrapper>)e.Result;
      foreach (CrsDataWrapper crsData in result)
      {
        m_BoundCrsData.Add(crsData);
      }

      // With no systems, Select stays disabled and the empty list allows the next Load to retry.
      m_AcceptButton.Enabled = m_BoundCrsData.Count != 0;
    }

  }
}
