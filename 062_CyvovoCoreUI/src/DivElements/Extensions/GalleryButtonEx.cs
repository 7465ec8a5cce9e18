using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Divelements.SandRibbon.Rendering;
using log4net;
using StringAlignment = Divelements.SandRibbon.Rendering.StringAlignment;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    // Implements a modification of the GalleryButton in which text wrapping inside the gallery item is disabled.
    // This changes the behavior that the original GalleryButton has when its height is set to 1 or 2 rows, to be better
    // recognizable when selected.
    internal class GalleryButtonEx : GalleryButton
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private TextFormattingInformation? m_SingleLineTextFormat;
        
        protected override void DrawText(RenderingContext context, Rectangle bounds, string text, Font font,
            TextFormattingInformation textFormat, DrawState state, Color color)
        {
            // If the requested height is at least 2 rows, draw as originally
            if (bounds.Height > 2.1 * font.GetHeight(context.Graphics))
            {
                base.DrawText(context, bounds, text, font, textFormat, state, color);
                return;
            }

            // The single-line format is built once from the first format seen and reused, so later
            // changes to the incoming format's alignment or flags are not picked up.
            if (m_SingleLineTextFormat == null)
            {
                // Modify the original format in the desired aspects: SingleLine + same alignment and Ampersand behavior as original
                bool isRightLayout = textFormat.TextFormatFlags.HasFlag(TextFormatFlags.RightToLeft);
                bool needsAmpersand = textFormat.StringFormat.HotkeyPrefix == HotkeyPrefix.Show;
                // Near is the fallback for any alignment other than Center or Far, mapped from
                // System.Drawing to the SandRibbon enum.
                StringAlignment alignment = StringAlignment.Near;
                switch (textFormat.StringFormat.Alignment)
                {
                    case System.Drawing.StringAlignment.Center:
                        alignment = StringAlignment.Center;
                        break;
                    case System.Drawing.StringAlignment.Far:
                        alignment = StringAlignment.Far;
                        break;
                }
                // Word wrapping is disabled here while right-to-left layout, alignment and hotkey
                // prefix display carry over from the original format.
                m_SingleLineTextFormat = TextFormattingInformation.CreateFormattingInformation(isRightLayout, false, alignment, needsAmpersand);
            }

            base.DrawText(context, bounds, text, font, m_SingleLineTextFormat.Value, state, color);
        }

        protected override Size MeasureText(Graphics graphics, string text, Font font, TextFormattingInformation textFormat)
        {
            var size = base.MeasureText(graphics, text, font, textFormat);

            // Prevent the button from being too wide
            if (Stretch && size.Width > MaxTextWidth)
                size.Width = MaxTextWidth;

            return size;
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            return base.MeasureCore(context);
        }

        private int MaxTextWidth = 20;
    }
}
