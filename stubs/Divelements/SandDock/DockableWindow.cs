// Stands in for Divelements SandDock (TD.SandDock): a tool window that docks at a side of the form.
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>A tool window: docked at a side, collapsed to a strip, or floating. Closing hides it.</summary>
    public class DockableWindow : DockControl
    {
        public DockableWindow()
        {
        }

        public DockableWindow(SandDockManager manager, Control control, string text)
            : base(manager, control, text)
        {
        }
    }
}
