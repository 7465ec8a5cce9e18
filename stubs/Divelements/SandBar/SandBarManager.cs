// Stands in for Divelements SandBar (TD.SandBar): what the tool bars of a form share.
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>The form the tool bars belong to (floating tool bars are owned by it) and the renderer they draw with.</summary>
    public class SandBarManager : Component
    {
        private RendererBase m_Renderer = new WhidbeyRenderer();

        public Form OwnerForm { get; set; }

        public RendererBase Renderer
        {
            get { return m_Renderer; }
            set { m_Renderer = value ?? new WhidbeyRenderer(); OwnerForm?.Invalidate(true); }
        }
    }
}
