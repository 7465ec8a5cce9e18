// Stands in for DevExpress: the arguments of a tree list about to show its context menu; items added to Menu are shown.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu, Point point, TreeListHitInfo hitInfo)
        {
            Menu = menu;
            Point = point;
            HitInfo = hitInfo;
            Allow = true;
        }

        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; }

        public Point Point { get; private set; }

        public TreeListHitInfo HitInfo { get; private set; }

        public bool Allow { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
