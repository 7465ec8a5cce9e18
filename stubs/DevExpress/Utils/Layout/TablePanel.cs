// Stands in for DevExpress: a panel that places its controls in the cells of rows and columns.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Layout
{
    public class TablePanel : TableLayoutPanel, ISupportInitialize
    {
        public TablePanel()
        {
            Columns = new TablePanelColumnCollection(this);
            Rows = new TablePanelRowCollection(this);
        }

        public new TablePanelColumnCollection Columns { get; private set; }

        public new TablePanelRowCollection Rows { get; private set; }

        /// <summary>The designer's initialisation: the layout waits until <see cref="EndInit"/>.</summary>
        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }

        public void SetCell(Control control, int row, int column)
        {
            SetRow(control, row);
            SetColumn(control, column);
        }

        /// <summary>Rebuilds the Windows Forms row and column styles from the panel's rows and columns.</summary>
        internal void ApplyStyles()
        {
            ColumnStyles.Clear();
            foreach (var c in Columns) ColumnStyles.Add(c.ToStyle());
            ColumnCount = System.Math.Max(1, Columns.Count);
            RowStyles.Clear();
            foreach (var r in Rows) RowStyles.Add(r.ToStyle());
            RowCount = System.Math.Max(1, Rows.Count);
        }
    }
}
