// Stands in for DevExpress (DevExpress.XtraTreeList.BeforeCollapseEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
    }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
}
