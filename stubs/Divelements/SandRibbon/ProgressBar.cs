// Stands in for Divelements SandRibbon: a progress bar widget for the status bar.
using System;
using System.Drawing;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A bar filled to its value (0 to 100), with its text beside it.</summary>
    public class ProgressBar : Label
    {
        private int m_Value;

        public ProgressBar()
        {
            TextContentRelation = TextContentRelation.TextBeforeContent;
        }

        /// <summary>How far the bar is filled, from 0 to 100.</summary>
        public int Value
        {
            get { return m_Value; }
            set { m_Value = Math.Max(0, Math.Min(100, value)); InvalidateDrawing(); }
        }

        /// <summary>The width of the bar.</summary>
        public int BarWidth { get; set; } = 120;

        protected override Size MeasureContent()
        {
            return new Size(BarWidth, 14);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            base.DrawForeground(context);
            var bar = ContentBounds;
            if (bar.Width <= 0)
                return;
            context.Graphics.FillRectangle(SystemBrushes.Window, bar);
            var filled = new Rectangle(bar.X + 1, bar.Y + 1, (bar.Width - 2) * m_Value / 100, bar.Height - 2);
            context.Renderer.DrawStandaloneHighlight(context, filled, 1.0, 0, DrawState.Lit);
            using (var pen = new Pen(context.Renderer.ColorTable.RibbonComboBorder))
                context.Graphics.DrawRectangle(pen, bar.X, bar.Y, bar.Width - 1, bar.Height - 1);
        }
    }
}
