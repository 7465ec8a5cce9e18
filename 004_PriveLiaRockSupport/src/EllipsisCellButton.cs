using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Drawing;


namespace PriveLia.RockSupport
{
    /// <summary>
    /// Summary description for EllipsisCellButton.
    /// </summary>
    public class EllipsisCellButton : GridCellButton
    {
        //a utility class to paint an image 
        private static GridIconPaint iconPainter;

        /// <summary>
        /// Static initializer.
        /// </summary>
        static EllipsisCellButton()
        {
            //the first parameter is the kind of gicon painter to use.
            //in this case, we'll used the images stored as CellButtons.gif
            //, CellButtons.sml, CellButtons.lrg
            //the second paramaeter is the assembly which contains those images.
            iconPainter = new GridIconPaint("CellButtons.", typeof(EllipsisCellButton).Assembly);
        }

        /// <summary>
        /// Constructor. Give a reference to the textcell renderer.
        /// </summary>
        public EllipsisCellButton(GridTextBoxCellRenderer control)
            : base(control)
        {

        }

        /// <summary>
        /// Paint button.
        /// </summary>
        public override void Draw(Graphics g, int rowIndex, int colIndex, bool bActive, GridStyleInfo style)
        {
            //first let the default implementation draw the background,
            //that is the default button.
            base.Draw(g, rowIndex, colIndex, bActive, style);

            //is the mouse over this button?
            bool bHover = this.IsHovering(rowIndex, colIndex);

            //is the mouse button down?
            bool bDown = this.IsMouseDown(rowIndex, colIndex);

            //is the button disabled?
            bool bDisabled = !style.Clickable;

            //build a ButtonState value that represests the state of the background
            ButtonState state = ButtonState.Normal;
            // A disabled button is drawn flat and inactive. An idle button is drawn flat. Hovering
            // or pressing shows a raised or pushed frame.
            if (bDisabled)
                state |= ButtonState.Flat | ButtonState.Inactive;
            else if (!bHover && !bDown)
                state |= ButtonState.Flat;

            //shift the image to simulate pressing the button
            Point ptImageShift = Point.Empty;
            if (bDown)
            {
                // A one-pixel shift down and to the right makes the icon look pressed.
                ptImageShift = new Point(1, 1);
                state |= ButtonState.Pushed;
            }

            //draw the background for this button.
            this.DrawButton(g, this.Bounds, state, style);


            //now draw your image
            iconPainter.PaintIcon(g, Bounds, ptImageShift, 
                                 PriveLia.RockSupport.Properties.Resource.GridButton, Color.Blue);
        }
    }
}
