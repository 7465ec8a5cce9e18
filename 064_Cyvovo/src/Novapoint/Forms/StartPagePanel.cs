/*
 * Paints the panel background as a vertical gradient from dark grey at the top to black at the
 * bottom; ResizeRedraw and the scroll override repaint the whole area so the gradient spans the
 * current size.
 */
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Forms
{
    internal class StartPagePanel : DoubleBufferedPanel
  {
        private readonly System.Drawing.Color m_Color1 = Color.FromArgb(73, 73, 73);
        private readonly System.Drawing.Color m_Color2 = Color.Black;

        public StartPagePanel()
        {
            ResizeRedraw = true;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Guards against a zero-size panel, for which the gradient brush constructor throws.
            if (Height > 0 && Width > 0)
            {
                Rectangle rect = new Rectangle(0, 0, Width, Height);
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, m_Color1, m_Color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            Invalidate();
            base.OnScroll(se);
        }
    }
}
