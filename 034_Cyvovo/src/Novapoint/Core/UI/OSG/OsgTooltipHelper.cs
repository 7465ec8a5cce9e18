namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// Shows a tooltip on the overlay (HUD) of a view, beside the mouse, and hides it again.
    /// </summary>
    public class OsgTooltipHelper
    {
        private readonly OsgHudRef m_Hud;

        /// <param name="hud">The overlay of the view the tooltip is shown in.</param>
        public OsgTooltipHelper(OsgHudRef hud)
        {
            m_Hud = hud;
        }

        /// <summary>Shows the text at the offset (pixels) from the mouse.</summary>
        public void ShowTooltip(string text, int offsetX, int offsetY)
        {
            OsgWindow window = OsgWindow.FindWindowOf(m_Hud);
            if (window != null)
                window.ShowTooltip(text, offsetX, offsetY);
        }

        /// <summary>Hides the tooltip shown.</summary>
        public void HideTooltip()
        {
            OsgWindow window = OsgWindow.FindWindowOf(m_Hud);
            if (window != null)
                window.HideTooltip();
        }
    }
}
