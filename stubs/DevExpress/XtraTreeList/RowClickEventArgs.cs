// Stands in for DevExpress: the arguments of a click on a node row.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class RowClickEventArgs : NodeEventArgs
    {
        public RowClickEventArgs(TreeListNode node, MouseButtons button, Point location) : base(node)
        {
            Button = button;
            Location = location;
        }

        public MouseButtons Button { get; private set; }

        public Point Location { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
}
