// Stands in for DevExpress (DevExpress.XtraTreeList.BeforeExpandEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class BeforeExpandEventArgs : NodeEventArgs
    {
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
}
