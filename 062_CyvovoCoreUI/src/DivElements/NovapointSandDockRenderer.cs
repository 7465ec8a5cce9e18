using TD.SandDock.Rendering;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// The program's renderer of docked windows: the Office 2007 look in the given colour scheme.
    /// </summary>
    public class NovapointSandDockRenderer : Office2007Renderer
    {
        public NovapointSandDockRenderer(Office2007ColorScheme colorScheme)
            : base(colorScheme)
        {
        }
    }
}
