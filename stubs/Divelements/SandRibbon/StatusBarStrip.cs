// Stands in for Divelements SandRibbon: one strip of widgets on a status bar.
using System.Drawing;
using System.Linq;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A row of status bar widgets, with lines between them when asked.</summary>
    public class StatusBarStrip : StripLayout
    {
        public StatusBarStrip()
        {
            ItemSpacing = 2;
        }

        /// <summary>True to draw a line between each two widgets.</summary>
        public bool DrawSeparators { get; set; }

        /// <summary>True to take all the width the status bar leaves.</summary>
        public bool Stretch { get; set; }

        internal override void Draw(RenderingContext context)
        {
            base.Draw(context);
            if (!DrawSeparators)
                return;
            using (var pen = new Pen(context.Renderer.ColorTable.ChunkBorder))
            {
                foreach (var item in Items.Where(i => i.Visible && i.Bounds.Width > 0).Skip(1))
                    context.Graphics.DrawLine(pen, item.Bounds.X - 2, Bounds.Top + 3, item.Bounds.X - 2, Bounds.Bottom - 3);
            }
        }
    }
}
