// Stands in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowStyleEventArgs : EventArgs
    {
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
}
