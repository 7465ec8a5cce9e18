// Stands in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public class FocusedColumnChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
