using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using PriveLiaClassLibrary.Forms;
using structure;

namespace PriveLia.Controls
{
    /// <summary>
    /// The cross connection dialog's editor of a cross connection group: the group's name and a grid
    /// with a row per connection (chainage, cross connection profile, side, closed, O) and an empty
    /// row for a new one. Edits go to the working copy of the group; choosing a row asks to move to
    /// its chainage.
    /// </summary>
    public class CrossConnectionControl : UserControl
    {
        public delegate void GridRowChange(object Sender, RequestMoveToChainageEventArgs eArgs);

        /// <summary>
        /// Raised when a row of a connection is chosen, with its chainage.
        /// </summary>
        public event GridRowChange RequestChainageChange;

        /// <summary>
        /// Raised when the name or a connection was changed.
        /// </summary>
        public event EventHandler ContentChanged;

        private readonly Label m_lblName = new Label();
        private readonly TextBox m_txtName = new TextBox();
        private readonly DataGridView m_grid = new DataGridView();
        private readonly DataGridViewComboBoxColumn m_colProfile = new DataGridViewComboBoxColumn();
        private bool m_filling;

        public CrossConnectionControl(CrossConnectionGroup crossConnectionGroup)
        {
            MyCopyCrossConnectionGroup = crossConnectionGroup;
            Width = 560;
            m_lblName.Text = "Name";
            m_lblName.SetBounds(0, 3, 50, 20);
            m_txtName.SetBounds(55, 0, 200, 20);
            m_txtName.TextChanged += (sender, e) => OnContentChanged();
            m_grid.SetBounds(0, 26, Width, Height - 26);
            m_grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_grid.RowHeadersVisible = false;
            m_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Chainage", HeaderText = "Chainage" });
            m_colProfile.Name = m_colProfile.HeaderText = "Profile";
            m_grid.Columns.Add(m_colProfile);
            DataGridViewComboBoxColumn side = new DataGridViewComboBoxColumn { Name = "Side", HeaderText = "Side" };
            side.Items.AddRange(Properties.Resources.strLeft, Properties.Resources.strRight);
            m_grid.Columns.Add(side);
            m_grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Closed", HeaderText = "Closed" });
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "O", HeaderText = "O" });
            m_grid.CellValueChanged += m_grid_CellValueChanged;
            m_grid.UserDeletingRow += m_grid_UserDeletingRow;
            m_grid.SelectionChanged += m_grid_SelectionChanged;
            m_grid.DataError += (sender, e) => e.ThrowException = false;
            Controls.Add(m_lblName);
            Controls.Add(m_txtName);
            Controls.Add(m_grid);
        }

        /// <summary>
        /// The group on the reference line; null for a new group until it is first applied.
        /// </summary>
        public CrossConnectionGroup MyOriginalCrossConnectionGroup { get; set; }

        /// <summary>
        /// The working copy the control edits.
        /// </summary>
        public CrossConnectionGroup MyCopyCrossConnectionGroup { get; set; }

        public Structure MyStructure { get; set; }

        /// <summary>
        /// While set, the dialog is loading: changes are not reported.
        /// </summary>
        public bool IsInitializing { get; set; }

        public string CrossConnectionGroupName
        {
            get { return m_txtName.Text; }
        }

        /// <summary>
        /// The cross connection profiles a connection can be cut with ("number name").
        /// </summary>
        public void ListSections(ArrayList sections)
        {
            m_colProfile.Items.Clear();
            foreach (string section in sections)
                m_colProfile.Items.Add(section);
        }

        /// <summary>
        /// The value of the key in the lists a connection's GetData fills; null when the key is not there.
        /// </summary>
        public object ExtractItem(ArrayList values, ArrayList keys, string key)
        {
            int index = keys.IndexOf(key);
            return index < 0 ? null : values[index];
        }

        /// <summary>
        /// Shows the working copy's name and connections.
        /// </summary>
        public void UpdateContent()
        {
            m_filling = true;
            try
            {
                m_grid.Rows.Clear();
                if (MyCopyCrossConnectionGroup == null)
                    return;
                m_txtName.Text = MyCopyCrossConnectionGroup.GetName();
                for (int i = 0, count = MyCopyCrossConnectionGroup.GetNCrossConnections(); i < count; i++)
                {
                    ArrayList values = new ArrayList(), keys = new ArrayList();
                    MyCopyCrossConnectionGroup.GetCrossConnectionAt(i).GetData(values, keys);
                    DataGridViewRow row = m_grid.Rows[m_grid.Rows.Add()];
                    foreach (DataGridViewColumn column in m_grid.Columns)
                    {
                        string value = (string)ExtractItem(values, keys, column.Name);
                        if (column is DataGridViewCheckBoxColumn)
                            row.Cells[column.Index].Value = value == "1" || value == "true";
                        else if (column is DataGridViewComboBoxColumn combo && !combo.Items.Contains(value))
                            row.Cells[column.Index].Value = null;
                        else
                            row.Cells[column.Index].Value = value;
                    }
                }
            }
            finally
            {
                m_filling = false;
            }
        }

        /// <summary>
        /// A cell of a connection's row sets that value; a cell of the empty row adds a connection.
        /// </summary>
        private void m_grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_filling || e.RowIndex < 0 || MyCopyCrossConnectionGroup == null)
                return;
            BaseCrossConnection connection = e.RowIndex < MyCopyCrossConnectionGroup.GetNCrossConnections()
                ? MyCopyCrossConnectionGroup.GetCrossConnectionAt(e.RowIndex)
                : MyCopyCrossConnectionGroup.AddCrossConnection();
            object value = m_grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            string key = m_grid.Columns[e.ColumnIndex].Name;
            try
            {
                connection.SetData(key, value is bool closed ? (closed ? "true" : "false") : Convert.ToString(value, CultureInfo.CurrentCulture));
            }
            catch (FormatException)
            {
                MessageBox.Show(this, "The chainage must be a number.", "Cross connections", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            OnContentChanged();
        }

        private void m_grid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (MyCopyCrossConnectionGroup == null || e.Row.Index >= MyCopyCrossConnectionGroup.GetNCrossConnections())
                return;
            MyCopyCrossConnectionGroup.RemoveCrossConnection(e.Row.Index, CrossConnectionSortSequence_e.CROSSCONNECTION_SORTSEQUENCE_DEFAULT);
            OnContentChanged();
        }

        private void m_grid_SelectionChanged(object sender, EventArgs e)
        {
            if (m_filling || m_grid.CurrentRow == null || MyCopyCrossConnectionGroup == null || m_grid.CurrentRow.Index >= MyCopyCrossConnectionGroup.GetNCrossConnections())
                return;
            if (RequestChainageChange != null)
                RequestChainageChange(this, new RequestMoveToChainageEventArgs(MyCopyCrossConnectionGroup.GetCrossConnectionAt(m_grid.CurrentRow.Index).Chainage));
        }

        private void OnContentChanged()
        {
            if (!IsInitializing && !m_filling && ContentChanged != null)
                ContentChanged(this, EventArgs.Empty);
        }
    }
}
