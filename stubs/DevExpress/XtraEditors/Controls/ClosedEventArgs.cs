// Stands in for DevExpress: the arguments of an editor's popup being closed.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode)
        {
            CloseMode = closeMode;
        }

        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
}
