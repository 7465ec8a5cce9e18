using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Cyvovo.Novapoint.Core.UI.CadStyles;

namespace Cyvovo.Beldalio.Core.UI
{
    public partial class PatternStyleDrawingAttrs
    {
        /// <summary>
        /// Pixels a pattern unit takes in the thumbnail and the preview.
        /// </summary>
        private const double PIXELS_PER_UNIT = 10.0;

        /// <summary>
        /// Paints the hatch of the pattern into a width x height box, its lines in the colour and
        /// weight of the attributes; a thumbnail also gets a frame.
        /// </summary>
        private void PaintCommon(Graphics graphics, int width, int height, bool thumbnail)
        {
            PatternStyleWrapper pattern = m_PatternStyleWrapper;
            GraphicsState state = graphics.Save();
            graphics.SetClip(new Rectangle(0, 0, width, height));
            using (Pen pen = new Pen(Color, (float)Math.Max(1.0, LineWeight)))
            {
                if (null != pattern)
                {
                    double diagonal = Math.Sqrt(width * width + height * height);
                    foreach (PatternStyleWrapper.PatternLine line in pattern.Lines)
                    {
                        double spacing = Math.Max(3.0, Math.Abs(line.DeltaY) * PIXELS_PER_UNIT);
                        double angle = line.Angle * Math.PI / 180.0;
                        double dx = Math.Cos(angle), dy = Math.Sin(angle);
                        pen.DashStyle = DashStyle.Solid;
                        if (line.Dashes.Length > 1)
                        {
                            pen.DashPattern = Array.ConvertAll(line.Dashes, d => (float)Math.Max(0.1, Math.Abs(d) * PIXELS_PER_UNIT / pen.Width));
                        }
                        // Lines at every spacing across the box, each long enough to cross it.
                        for (double offset = -diagonal; offset <= diagonal; offset += spacing)
                        {
                            double cx = width / 2.0 - dy * offset, cy = height / 2.0 + dx * offset;
                            graphics.DrawLine(pen, (float)(cx - dx * diagonal), (float)(cy + dy * diagonal),
                                (float)(cx + dx * diagonal), (float)(cy - dy * diagonal));
                        }
                    }
                }
            }
            graphics.Restore(state);
            if (thumbnail)
            {
                graphics.DrawRectangle(Pens.DarkSlateGray, 0, 0, width - 1, height - 1);
            }
        }
    }
}
