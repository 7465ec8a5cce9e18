using Divelements.SandRibbon.Rendering;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// The program's ribbon renderer: the Office 2007 look, blue until the user picks another
    /// colour scheme in the options.
    /// </summary>
    public class NovapointSandRibbonRenderer : Office2007Renderer
    {
        public NovapointSandRibbonRenderer()
            : base(Office2007ColorScheme.Blue)
        {
        }
    }
}
