// Stands in for DevExpress (DevExpress.XtraTreeList.Nodes.TreeListNodes): written from the calls our parts make.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes
    {
    }
}
