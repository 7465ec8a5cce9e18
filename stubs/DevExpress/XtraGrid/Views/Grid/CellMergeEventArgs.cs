// Stands in for DevExpress (DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class CellMergeEventArgs : EventArgs
    {
    }

    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
}
