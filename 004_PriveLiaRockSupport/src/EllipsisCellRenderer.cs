using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Summary description for EllipsisCellRenderer.
    /// </summary>
    public class EllipsisCellRenderer : GridTextBoxCellRenderer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EllipsisCellRenderer(GridControlBase grid, GridTextBoxCellModel cellModel)
            : base(grid, cellModel)
        {

            // The button is added once per renderer, and OnLayout places it in buttonsBounds[0].
            this.AddButton(new EllipsisCellButton(this));
        }
        /// <summary>
        /// Configure button bar.
        /// </summary>
        public override void OnPrepareViewStyleInfo(GridPrepareViewStyleInfoEventArgs e)
        {

            // Buttons show only on the current row. Other rows display plain left-aligned,
            // single-line text.
            e.Style.ShowButtons = GridShowButtons.ShowCurrentRow;
            e.Style.Clickable = true;
            e.Style.TextAlign = GridTextAlign.Left;
            e.Style.VerticalAlignment = GridVerticalAlignment.Middle;
            e.Style.WrapText = false;

        }


        /// <summary>
        /// Subtract 20 pixels from width for button.
        /// </summary>
        protected override Rectangle OnLayout(int rowIndex, int colIndex, GridStyleInfo style, Rectangle innerBounds, Rectangle[] buttonsBounds)
        {
          
            //lay out the button
            Rectangle rect = Rectangle.FromLTRB(innerBounds.Right - 20, innerBounds.Top, innerBounds.Right, innerBounds.Bottom);

            //center the button bounds rect inside the rect
            buttonsBounds[0] = GridUtil.CenterInRect(rect, new Size(20, 20));

            //shrink the text area
            innerBounds.Width -= 20;
            // The text area returned here excludes the button strip, so text never runs under the
            // button.
            return innerBounds;

        }
    }
}
