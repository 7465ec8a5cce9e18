// Stands in for DevExpress (DevExpress.Data.SubstituteFilterEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public class SubstituteFilterEventArgs : EventArgs
    {
    }

    public delegate void SubstituteFilterEventHandler(object sender, SubstituteFilterEventArgs e);
}
