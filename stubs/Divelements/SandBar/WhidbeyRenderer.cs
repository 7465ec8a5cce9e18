// Stands in for Divelements SandBar (TD.SandBar): the renderer in the professional look.
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>Draws tool bars and menus with gradients in the professional look.</summary>
    public class WhidbeyRenderer : RendererBase
    {
        internal override ToolStripRenderer CreateToolStripRenderer()
        {
            return new ToolStripProfessionalRenderer();
        }
    }
}
