// Stands in for Divelements SandGrid: the editor a cell gets when no other is chosen.
using System;
using System.Windows.Forms;

namespace Divelements.SandGrid
{
    /// <summary>A text box that edits a cell's text.</summary>
    internal class GridTextEditor : TextBox, IGridCellEditor
    {
        private SandGridBase m_Grid;

        public GridTextEditor()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void InitializeContext(SandGridBase grid, GridRow row, GridColumn column)
        {
            m_Grid = grid;
            Font = row.Font;
        }

        public void StartEdit(bool selectAll)
        {
            if (selectAll) SelectAll(); else SelectionStart = TextLength;
        }

        public object EditorValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        public BorderStyle HostBorderStyle => BorderStyle.FixedSingle;

        public Type DesiredType => typeof(string);

        public int FixedHeight => 0;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_Grid != null && m_Grid.EditorActive)
                m_Grid.EditorDirty = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_Grid != null && (keyData == Keys.Enter || keyData == Keys.Escape))
            {
                m_Grid.EndEdit(keyData == Keys.Enter, true);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
