// Stands in for Divelements SandRibbon: what the ribbon, its tabs and the status bar share.
using System.ComponentModel;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>The form the ribbon belongs to and the renderer every ribbon control draws with.</summary>
    public class RibbonManager : Component
    {
        private RibbonRenderer m_Renderer = new Office2007Renderer();

        public Form OwnerForm { get; set; }

        public RibbonRenderer Renderer
        {
            get { return m_Renderer; }
            set { m_Renderer = value ?? new Office2007Renderer(); OwnerForm?.Invalidate(true); }
        }

        public RibbonCustomizationType Customization { get; set; }
    }
}
