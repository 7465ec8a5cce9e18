// Stands in for DevExpress: the arguments of another column getting the focus.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            PrevFocusedColumn = prevFocusedColumn;
            FocusedColumn = focusedColumn;
        }

        public GridColumn PrevFocusedColumn { get; private set; }

        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
