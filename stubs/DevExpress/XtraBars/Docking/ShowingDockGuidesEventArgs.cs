// Stands in for DevExpress: the arguments of the dock guides about to show for a dragged panel.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars.Docking
{
    public class ShowingDockGuidesEventArgs : EventArgs
    {
        public ShowingDockGuidesEventArgs(DockPanel panel, DockPanel targetPanel)
        {
            Panel = panel;
            TargetPanel = targetPanel;
            Configuration = new DockGuidesConfiguration();
        }

        public DockPanel Panel { get; private set; }

        public DockPanel TargetPanel { get; private set; }

        public DockGuidesConfiguration Configuration { get; private set; }
    }

    public delegate void ShowingDockGuidesEventHandler(object sender, ShowingDockGuidesEventArgs e);
}
