// Stand-in for the Syncfusion Windows Forms grid: BrushInfo (Syncfusion.Drawing), written from what our callers use.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Drawing
{
    /// <summary>
    /// The fill of a cell: one colour, or a gradient from a fore colour to a back colour.
    /// </summary>
    public class BrushInfo
    {
        public BrushInfo(Color color)
        {
            Style = GradientStyle.None;
            ForeColor = color;
            BackColor = color;
        }

        public BrushInfo(GradientStyle style, Color foreColor, Color backColor)
        {
            Style = style;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public GradientStyle Style { get; private set; }

        public Color ForeColor { get; private set; }

        public Color BackColor { get; private set; }

        /// <summary>
        /// A brush that fills the given bounds with this fill.
        /// </summary>
        public Brush CreateBrush(Rectangle bounds)
        {
            if (Style == GradientStyle.None || bounds.Width <= 0 || bounds.Height <= 0)
                return new SolidBrush(BackColor);
            return new LinearGradientBrush(bounds, ForeColor, BackColor,
                Style == GradientStyle.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
        }
    }
}
