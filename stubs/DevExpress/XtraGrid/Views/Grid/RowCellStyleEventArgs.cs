// Stands in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowCellStyleEventArgs : EventArgs
    {
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
}
