// Stands in for DevExpress (DevExpress.XtraGrid.Views.Base.RowFilterEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowFilterEventArgs : EventArgs
    {
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
}
