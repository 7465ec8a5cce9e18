// Stands in for DevExpress: the controller of one dock panel.
using DevExpress.XtraBars.Docking.Controller;

namespace DevExpress.XtraBars.Docking
{
    public class DockController : IDockController
    {
        public DockController(DockManager manager, DockPanel panel)
        {
            DockManager = manager;
            Panel = panel;
        }

        public DockManager DockManager { get; private set; }

        public DockPanel Panel { get; private set; }
    }
}
