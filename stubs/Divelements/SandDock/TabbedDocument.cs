// Stands in for Divelements SandDock (TD.SandDock): a document shown as a tab of the document area.
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>A document in the document area; closing it disposes it.</summary>
    public class TabbedDocument : DockControl
    {
        public TabbedDocument()
        {
            CloseAction = DockControlCloseAction.Dispose;
        }

        public TabbedDocument(SandDockManager manager, Control control, string text)
            : base(manager, control, text)
        {
            CloseAction = DockControlCloseAction.Dispose;
        }
    }
}
