// Stands in for DevExpress (DevExpress.XtraTreeList.NodeEventArgs): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    public class NodeEventArgs : EventArgs
    {
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
}
