// Stands in for Divelements SandBar (TD.SandBar): what draws tool bars and menus.
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>Draws tool bars and menus through a Windows Forms tool strip renderer.</summary>
    public abstract class RendererBase
    {
        /// <summary>The tool strip renderer that does the drawing.</summary>
        internal abstract ToolStripRenderer CreateToolStripRenderer();
    }
}
