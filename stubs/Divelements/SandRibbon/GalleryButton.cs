// Stands in for Divelements SandRibbon: an item of a gallery.
using System.Drawing;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A gallery item: its image above its text.</summary>
    public class GalleryButton : Button
    {
        public GalleryButton()
        {
            TextContentRelation = TextContentRelation.ImageAboveText;
            Margin = new WidgetEdges(1);
        }

        /// <summary>The smallest size the button takes.</summary>
        public Size MinimumSize { get; set; }

        /// <summary>How the button's background is filled.</summary>
        public GalleryButtonBackgroundFillMode FillMode { get; set; }

        protected override Size MeasureCore(RenderingContext context)
        {
            var size = base.MeasureCore(context);
            return new Size(System.Math.Max(size.Width, MinimumSize.Width), System.Math.Max(size.Height, MinimumSize.Height));
        }

        protected override void DrawBackground(RenderingContext context)
        {
            if (FillMode == GalleryButtonBackgroundFillMode.Solid)
                context.Graphics.FillRectangle(SystemBrushes.Window, Bounds);
            base.DrawBackground(context);
        }

        public GalleryButton(string text, Image image)
            : this()
        {
            Text = text;
            Image = image;
        }
    }
}
