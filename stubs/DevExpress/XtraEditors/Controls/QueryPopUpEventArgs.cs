// Stands in for DevExpress: asks whether a popup may open.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public class QueryPopUpEventArgs : CancelEventArgs
    {

    }

    public delegate void QueryPopUpEventHandler(object sender, QueryPopUpEventArgs e);
}
