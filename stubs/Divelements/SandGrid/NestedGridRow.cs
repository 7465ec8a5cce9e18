// Stands in for Divelements SandGrid: a row that holds a whole grid of its own, nested under a parent row.
using System.Drawing;
using Divelements.SandGrid.Rendering;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A row, added to a parent row's nested rows, that shows an inner grid with its own columns
    /// and rows, under an optional heading.
    /// </summary>
    public class NestedGridRow : GridRow
    {
        private string m_Heading = string.Empty;

        public NestedGridRow()
        {
            NestedGrid = new InnerGrid(this);
        }

        /// <summary>The grid shown by this row.</summary>
        public InnerGrid NestedGrid { get; }

        /// <summary>The text shown above the nested grid; empty for none.</summary>
        public string Heading
        {
            get { return m_Heading; }
            set { m_Heading = value ?? string.Empty; Host?.RowsChanged(); }
        }

        /// <summary>The row this nested grid is shown under.</summary>
        public GridRow ParentElement
        {
            get { return ParentRow; }
        }

        /// <summary>The height of the heading; the nested grid is laid out below it.</summary>
        protected override Size MeasureCore(Graphics graphics, TextFormattingInformation textFormat, bool rtl)
        {
            if (string.IsNullOrEmpty(Heading))
                return Size.Empty;
            return new Size(0, System.Windows.Forms.TextRenderer.MeasureText(graphics, Heading, Font).Height + 4);
        }

        /// <summary>Draws the heading.</summary>
        protected override void DrawRowForeground(RenderingContext context, Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
        {
            DrawHeader(context, textFormats.Length > 0 ? textFormats[0] : TextFormattingInformation.Default);
        }

        /// <summary>Draws the heading text in bold.</summary>
        protected override void DrawHeader(RenderingContext context, TextFormattingInformation textFormat)
        {
            if (string.IsNullOrEmpty(Heading))
                return;
            using (var bold = new Font(Font, FontStyle.Bold))
                IndependentText.DrawText(context.Graphics, Heading, bold, Bounds, textFormat, SystemColors.WindowText);
        }
    }
}
