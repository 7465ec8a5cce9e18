// Stands in for Divelements SandGrid: measuring and drawing text the same way everywhere in a grid.
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandGrid.Rendering
{
    /// <summary>Measures and draws text with a <see cref="TextFormattingInformation"/>.</summary>
    public static class IndependentText
    {
        public static Size MeasureText(Graphics graphics, string text, Font font, TextFormattingInformation textFormat)
        {
            if (string.IsNullOrEmpty(text))
                return Size.Empty;
            return TextRenderer.MeasureText(graphics, text, font, new Size(int.MaxValue, int.MaxValue), textFormat.Flags);
        }

        public static void DrawText(Graphics graphics, string text, Font font, Rectangle bounds, TextFormattingInformation textFormat, Color color)
        {
            if (string.IsNullOrEmpty(text) || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            TextRenderer.DrawText(graphics, text, font, bounds, color, textFormat.Flags);
        }
    }
}
