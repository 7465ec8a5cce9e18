// Stands in for DevExpress: asks whether two cells of a column are shown as one; Handled makes Merge the answer.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class CellMergeEventArgs : EventArgs
    {
        public CellMergeEventArgs(int rowHandle1, int rowHandle2, GridColumn column, object value1, object value2)
        {
            RowHandle1 = rowHandle1;
            RowHandle2 = rowHandle2;
            Column = column;
            CellValue1 = value1;
            CellValue2 = value2;
            Merge = Equals(value1, value2);
        }

        public int RowHandle1 { get; private set; }

        public int RowHandle2 { get; private set; }

        public GridColumn Column { get; private set; }

        public object CellValue1 { get; private set; }

        public object CellValue2 { get; private set; }

        public bool Merge { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
}
