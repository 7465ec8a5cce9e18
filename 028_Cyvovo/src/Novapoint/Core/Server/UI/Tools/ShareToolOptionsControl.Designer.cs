using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public partial class ShareToolOptionsControl
    {
        /// <summary>
        /// The ribbon chunk: the buttons that show the local changes in a plan and a 3D window, side by side.
        /// </summary>
        private void CreateRibbonUI()
        {
            m_Button2D = Create2DButton();
            m_Button3D = Create3DButton();
            UiStripLayout layout = new UiStripLayout();
            layout.LayoutDirection = UiLayoutDirection.Horizontal;
            layout.RibbonChunkItems.Add(m_Button2D);
            layout.RibbonChunkItems.Add(m_Button3D);
            RibbonChunkItem = layout;
        }
    }
}
