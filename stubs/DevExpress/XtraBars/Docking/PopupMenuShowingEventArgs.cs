// Stands in for DevExpress: the arguments of a dock panel about to show its context menu; commands added to Menu are shown.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars.Docking
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DockPanel panel, DockPanelMenu menu, Point point)
        {
            Panel = panel;
            Menu = menu;
            Point = point;
        }

        public DockPanel Panel { get; private set; }

        public DockPanelMenu Menu { get; private set; }

        public Point Point { get; private set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
