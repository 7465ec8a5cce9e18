using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Divelements.SandGrid;

using log4net;

using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// One page of the query grid: the columns, rows, grouping, sorting, view mode and text filter
    /// that a setup shows on the shared <see cref="QueryGrid"/> while it is the active one. The
    /// setup keeps its rows while another setup is shown, and follows the query controller's
    /// changes with the rows' check states.
    /// </summary>
    internal abstract class QueryGridSetupBase : IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<GridColumn> m_Columns = new List<GridColumn>();
        private readonly List<GridColumn> m_GroupColumns = new List<GridColumn>();
        private readonly List<GridRow> m_Rows = new List<GridRow>();
        private string m_FilterText = string.Empty;
        private GridColumn m_GroupColumn;
        private ListSortDirection m_GroupDirection = ListSortDirection.Ascending;
        private GridColumn m_SortColumn;
        private ListSortDirection m_SortDirection = ListSortDirection.Ascending;
        private QueryGridViewModes m_ViewMode = QueryGridViewModes.Compact;
        private bool m_ShowEmptyRows = true;
        private int m_SuspendCount;
        private bool m_Disposed;

        protected QueryGridSetupBase(QueryGrid grid, QueryControllerBase queryController)
        {
            if (grid == null) throw new ArgumentNullException("grid");
            if (queryController == null) throw new ArgumentNullException("queryController");

            Grid = grid;
            QueryController = queryController;
            QueryController.Changed += QueryController_Changed;
        }

        #region Properties

        /// <summary>The grid the setup is shown in.</summary>
        public QueryGrid Grid { get; }

        /// <summary>The query the rows are checked against and write their checks to.</summary>
        public QueryControllerBase QueryController { get; }

        /// <summary>The models (with their selections) whose content the setup lists.</summary>
        public List<ModelQuerySetup> Models { get; } = new List<ModelQuerySetup>();

        /// <summary>The setup's top level rows, shown while the setup is active.</summary>
        public IList<GridRow> Rows
        {
            get { return m_Rows; }
        }

        /// <summary>Called to show a sub-setup (for example the instances of a row) beneath this one.</summary>
        public PushSubGridSetup PushSubSetup { get; set; }

        /// <summary>The page title, shown in the search box heading.</summary>
        public abstract string Title { get; }

        /// <summary>The text of the button that goes back from this setup to the one beneath it.</summary>
        public virtual string BackButtonText
        {
            get { return Title; }
        }

        /// <summary>True when the part of the query that this setup edits takes part in the query.</summary>
        public abstract bool InUse { get; }

        /// <summary>True for a root setup that stays while the control lives; false for a pushed sub-setup.</summary>
        public virtual bool IsPermanent
        {
            get { return false; }
        }

        /// <summary>True while the setup is the one shown in the grid.</summary>
        public bool Active { get; set; }

        /// <summary>The column holding the rows' buttons, when the setup has one.</summary>
        public GridColumn ColumnButtons { get; protected set; }

        /// <summary>The columns the rows can be grouped by.</summary>
        public IList<GridColumn> GroupColumns
        {
            get { return m_GroupColumns; }
        }

        /// <summary>The column the rows are grouped by, or null for no grouping.</summary>
        public GridColumn GroupColumn
        {
            get { return m_GroupColumn; }
            set
            {
                m_GroupColumn = value;
                if (Active)
                {
                    Grid.GroupColumn = m_GroupColumn;
                    UpdateColumnVisibility();
                    ApplyFilter(FilterCause.GroupingChanged);
                }
            }
        }

        public ListSortDirection GroupDirection
        {
            get { return m_GroupDirection; }
            set { m_GroupDirection = value; }
        }

        /// <summary>Compact shows only the main columns, details also the columns shown in detail view.</summary>
        public QueryGridViewModes ViewMode
        {
            get { return m_ViewMode; }
            set
            {
                m_ViewMode = value;
                if (Active)
                    UpdateColumnVisibility();
            }
        }

        /// <summary>False hides the rows that the query leaves empty.</summary>
        public bool ShowEmptyRows
        {
            get { return m_ShowEmptyRows; }
            set
            {
                if (m_ShowEmptyRows == value)
                    return;
                m_ShowEmptyRows = value;
                if (Active)
                    ApplyFilter(FilterCause.ShowEmptyRowsChanged);
            }
        }

        /// <summary>The text the rows are filtered by; empty shows every row.</summary>
        public string FilterText
        {
            get { return m_FilterText; }
            set
            {
                value = value ?? string.Empty;
                if (m_FilterText == value)
                    return;
                m_FilterText = value;
                if (Active)
                    ApplyFilter(FilterCause.FilterTextChanged);
            }
        }

        /// <summary>What the filters leave out, told beside the search watermark.</summary>
        public string ExtraWatermarkText { get; set; }

        #endregion

        #region Showing the setup

        /// <summary>Shows the setup's columns and rows in the grid, grouped, sorted and filtered as the setup says.</summary>
        public void Activate()
        {
            m_Log.DebugFormat("Activate {0}", GetType().Name);
            Active = true;
            Grid.ActiveSetup = this;
            Grid.Rows.Clear();
            Grid.Columns.Clear();
            InitializeGrid(Grid);
            Grid.Columns.AddRange(m_Columns.ToArray());
            Grid.Rows.AddRange(m_Rows.ToArray());
            Grid.SortColumn = m_SortColumn;
            Grid.PrimaryGrid.SortDirection = m_SortDirection;
            Grid.GroupColumn = m_GroupColumn;
            UpdateColumnVisibility();
            UpdateCheckStates();
            ApplyFilter(FilterCause.Activated);
        }

        /// <summary>Takes the setup's columns and rows out of the grid; the setup keeps them.</summary>
        public void Deactivate()
        {
            if (!Active)
                return;
            m_Log.DebugFormat("Deactivate {0}", GetType().Name);
            Active = false;
            m_SortColumn = Grid.SortColumn;
            m_SortDirection = Grid.PrimaryGrid.SortDirection;
            Grid.Rows.Clear();
            Grid.Columns.Clear();
            if (Grid.ActiveSetup == this)
                Grid.ActiveSetup = null;
        }

        /// <summary>Builds the grid settings, columns and group columns: derived setups call it from their constructors.</summary>
        protected void Initialize()
        {
            InitializeGrid(Grid);
            m_Columns.Clear();
            InitializeColumns(m_Columns);
            m_GroupColumns.Clear();
            InitializeGroupColumns(m_GroupColumns);
            GetDefaultSort(out m_SortColumn, out m_SortDirection);
        }

        /// <summary>Sets the grid up for the setup's rows (check boxes, edit modes) each time it is shown: rows are chosen by
        /// their check boxes unless a setup says otherwise.</summary>
        protected virtual void InitializeGrid(QueryGrid queryGrid)
        {
            queryGrid.CheckBoxes = true;
        }

        protected abstract void InitializeColumns(List<GridColumn> columns);

        protected virtual void InitializeGroupColumns(List<GridColumn> groupColumns)
        {
        }

        /// <summary>The column and direction the rows are sorted by until the user sorts otherwise; no column keeps the order they were added in.</summary>
        protected virtual void GetDefaultSort(out GridColumn column, out ListSortDirection direction)
        {
            column = null;
            direction = ListSortDirection.Ascending;
        }

        /// <summary>Loads the rows again from the models.</summary>
        public abstract void LoadContent();

        #endregion

        #region Rows

        protected void AddRow(GridRow row)
        {
            if (row == null) throw new ArgumentNullException("row");
            m_Rows.Add(row);
            if (Active)
            {
                Grid.Rows.Add(row);
                ApplyRowFilter(row);
            }
        }

        protected void RemoveRow(GridRow row)
        {
            if (row == null) throw new ArgumentNullException("row");
            m_Rows.Remove(row);
            row.Remove();
            (row as IDisposable)?.Dispose();
        }

        /// <summary>Filters every row by the filter text, the group column and the empty-row setting.</summary>
        protected virtual void ApplyFilter(FilterCause filterCause)
        {
            foreach (GridRow row in m_Rows)
                ApplyRowFilter(row);
            Grid.ShowSearchIconWatermark = m_FilterText.Length > 0;
        }

        private void ApplyRowFilter(GridRow row)
        {
            (row as QueryGridRowBase)?.ApplyFilter(m_FilterText, m_GroupColumn, m_ShowEmptyRows);
        }

        /// <summary>Reads each row's check state from the query controller.</summary>
        protected virtual void UpdateCheckStates()
        {
            foreach (GridRowBase row in m_Rows.OfType<GridRowBase>())
                row.UpdateCheckState();
        }

        /// <summary>While updates are suspended, the query controller's changes wait until they are resumed.</summary>
        public void SuspendUpdates()
        {
            if (m_SuspendCount++ == 0)
                QueryController.BeginUpdate();
        }

        public void ResumeUpdates()
        {
            if (m_SuspendCount == 0)
                throw new InvalidOperationException("ResumeUpdates without SuspendUpdates.");
            if (--m_SuspendCount == 0)
                QueryController.EndUpdate();
        }

        public void CheckAll(bool selectedOnly)
        {
            SetRowsChecked(row => true, selectedOnly);
        }

        public void UnCheckAll(bool selectedOnly)
        {
            SetRowsChecked(row => false, selectedOnly);
        }

        public void InvertCheckAll(bool selectedOnly)
        {
            SetRowsChecked(row => !row.Checked, selectedOnly);
        }

        /// <summary>Checks the shown rows (or the selected ones) in one update of the query; a read-only grid or a disabled check box is left as it is.</summary>
        private void SetRowsChecked(Func<GridRowBase, bool> newValue, bool selectedOnly)
        {
            if (Grid.ReadOnly)
                return;
            IEnumerable<GridRowBase> rows = m_Rows.OfType<GridRowBase>().Where(r => !r.GetFilteredOut() && !r.CheckBoxDisabled);
            if (selectedOnly)
                rows = rows.Where(r => r.Selected);
            SuspendUpdates();
            try
            {
                foreach (GridRowBase row in rows.ToList())
                    row.SetChecked(newValue(row));
            }
            finally
            {
                ResumeUpdates();
            }
        }

        #endregion

        #region Grouping and sorting by name

        /// <summary>Groups by the column of that name (<see cref="QueryGridColumnAttributes.Name"/>); an unknown or empty name ungroups.</summary>
        public void SetGrouping(string columnName, bool ascending)
        {
            GroupDirection = ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
            GroupColumn = m_GroupColumns.FirstOrDefault(c => GetColumnName(c) == columnName);
        }

        /// <summary>Sorts by a "Name:Ascending" or "Name:Descending" text; an unknown column keeps the sort as it is.</summary>
        public void SetSorting(string sorting)
        {
            if (string.IsNullOrEmpty(sorting))
                return;
            string[] parts = sorting.Split(':');
            GridColumn column = m_Columns.FirstOrDefault(c => GetColumnName(c) == parts[0]);
            if (column == null)
                return;
            m_SortColumn = column;
            m_SortDirection = (parts.Length > 1 && parts[1] == ListSortDirection.Descending.ToString()) ? ListSortDirection.Descending : ListSortDirection.Ascending;
            if (Active)
            {
                Grid.SortColumn = m_SortColumn;
                Grid.PrimaryGrid.SortDirection = m_SortDirection;
            }
        }

        /// <summary>The sort as <see cref="SetSorting"/> reads it, or empty when the rows are not sorted.</summary>
        public string GetSorting()
        {
            GridColumn column = Active ? Grid.SortColumn : m_SortColumn;
            ListSortDirection direction = Active ? Grid.PrimaryGrid.SortDirection : m_SortDirection;
            string name = GetColumnName(column);
            return name == null ? string.Empty : name + ":" + direction;
        }

        private static string GetColumnName(GridColumn column)
        {
            return (column?.Tag as QueryGridColumnAttributes)?.Name;
        }

        /// <summary>Shows each column as its <see cref="ColumnVisibility"/> says for the view mode and grouping.</summary>
        private void UpdateColumnVisibility()
        {
            bool details = m_ViewMode == QueryGridViewModes.Details;
            foreach (GridColumn column in m_Columns)
            {
                var attributes = column.Tag as QueryGridColumnAttributes;
                if (attributes == null)
                    continue;
                bool notGrouped = column != m_GroupColumn;
                switch (attributes.Visibility)
                {
                    case ColumnVisibility.Always:
                        column.Visible = true;
                        break;
                    case ColumnVisibility.WhenDetailView:
                        column.Visible = details;
                        break;
                    case ColumnVisibility.WhenNotGrouped:
                        column.Visible = notGrouped;
                        break;
                    case ColumnVisibility.WhenDetailViewAndNotGrouped:
                        column.Visible = details && notGrouped;
                        break;
                    case ColumnVisibility.Never:
                        column.Visible = false;
                        break;
                }
            }
        }

        #endregion

        #region Keys

        internal virtual void GridKeyDown(KeyEventArgs e)
        {
        }

        internal virtual void GridKeyUp(KeyEventArgs e)
        {
        }

        internal virtual void GridKeyPress(KeyPressEventArgs e)
        {
        }

        #endregion

        #region Query changes and clean-up

        private void QueryController_Changed(object sender, EventArgs e)
        {
            UpdateCheckStates();
            if (Active)
                ApplyFilter(FilterCause.ModelSelectionChanged);
        }

        /// <summary>Unhooks the setup from what it listens to, so a setup no longer shown does not react.</summary>
        protected virtual void DisconnectEvents()
        {
            QueryController.Changed -= QueryController_Changed;
        }

        /// <summary>Takes the setup out of the grid, unhooks it and releases its rows.</summary>
        public void Dispose()
        {
            if (m_Disposed)
                return;
            m_Disposed = true;
            Deactivate();
            DisconnectEvents();
            ReleaseManagedResources();
        }

        /// <summary>Releases the rows; a setup that holds more releases that too, then calls the base.</summary>
        protected virtual void ReleaseManagedResources()
        {
            foreach (IDisposable row in m_Rows.OfType<IDisposable>())
                row.Dispose();
            m_Rows.Clear();
        }

        #endregion
    }
}
