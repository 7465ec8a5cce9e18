using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// A text panel (given as HTML) on the overlay (HUD) of a view, at a fixed place on the screen.
    /// The renderer draws no HTML: the panel shows the text of the HTML.
    /// </summary>
    public class OsgHTMLWidgetWrapper
    {
        private readonly OsgHudRef m_Hud;
        private readonly ToolTip m_Panel = new ToolTip();
        private int m_X;
        private int m_Y;

        /// <param name="hud">The overlay of the view the panel is shown on.</param>
        public OsgHTMLWidgetWrapper(OsgHudRef hud)
        {
            m_Hud = hud;
        }

        /// <summary>Gets the text shown (without its HTML); null while hidden.</summary>
        public string Text { get; private set; }

        /// <summary>Places the panel at the position (pixels) in the view.</summary>
        public void SetScreenPosition(int x, int y)
        {
            m_X = x;
            m_Y = y;
        }

        /// <summary>Shows the HTML's text on the panel.</summary>
        public void SetText(string html)
        {
            Text = WebUtility.HtmlDecode(Regex.Replace(html ?? string.Empty, "<[^>]*>", " ")).Trim();
            Text = Regex.Replace(Text, @"\s+", " ");
            OsgWindow window = OsgWindow.FindWindowOf(m_Hud);
            if (window != null)
                m_Panel.Show(Text, window, m_X, m_Y);
        }

        /// <summary>Hides the panel.</summary>
        public void Hide()
        {
            Text = null;
            OsgWindow window = OsgWindow.FindWindowOf(m_Hud);
            if (window != null)
                m_Panel.Hide(window);
        }
    }
}
