// Stands in for DevExpress: the arguments of a handler that draws a node's expand button itself.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeButtonEventArgs : NodeEventArgs
    {
        public CustomDrawNodeButtonEventArgs(TreeListNode node, Graphics graphics, Rectangle bounds) : base(node)
        {
            Graphics = graphics;
            Bounds = bounds;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeButtonEventHandler(object sender, CustomDrawNodeButtonEventArgs e);
}
