// Stands in for Divelements SandGrid: a row that shows one text (and image) across all its columns.
using System.Drawing;
using Divelements.SandGrid.Rendering;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A row with a single cell that spans the whole width of the row.
    /// </summary>
    public class SingleCellRow : GridRow
    {
        public SingleCellRow(string text, Image image)
        {
            Text = text;
            Image = image;
        }

        /// <summary>The text the row shows.</summary>
        public string Text { get; set; }

        /// <summary>The image shown before the text, or null.</summary>
        public Image Image { get; set; }

        /// <summary>Draws the image and the text over the whole row.</summary>
        protected override void DrawRowForeground(RenderingContext context, Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
        {
            var x = bounds.X + 2;
            if (Image != null)
            {
                context.Graphics.DrawImage(Image, x, bounds.Y + (bounds.Height - Image.Height) / 2, Image.Width, Image.Height);
                x += Image.Width + 2;
            }
            var format = textFormats.Length > 0 ? textFormats[0] : TextFormattingInformation.Default;
            var color = ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor;
            IndependentText.DrawText(context.Graphics, Text, Font, new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height), format, color);
        }
    }
}
