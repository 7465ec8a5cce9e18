using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Summary description for EllipsisCellModel.
    /// </summary>
    [Serializable]
    public class EllipsisCellModel : GridTextBoxCellModel
    {
        /// <summary>
        /// Constructor for deserialization of a serialized model instance.
        /// </summary>
        protected EllipsisCellModel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Only the deserialization constructor sets ButtonBarSize; the GridModel constructor
            // leaves it at the base default.
            this.ButtonBarSize = new Size(20, 20);
        }

        /// <summary>
        /// Constructor with parent as parameter.
        /// </summary>
        public EllipsisCellModel(GridModel grid)
            : base(grid)
        {
        }

        /// <summary>
        /// Provide a concrete instance of an EllipsisCellRenderer.
        /// </summary>
        public override GridCellRendererBase CreateRenderer(GridControlBase control)
        {
            return new EllipsisCellRenderer(control, this);
        }

        /// <summary>
        /// Tweak the preferred client size of the cell to accomodate for the extra button
        /// in the button bar.
        /// </summary>
        protected override Size OnQueryPrefferedClientSize(Graphics g, int rowIndex, int colIndex, GridStyleInfo style, GridQueryBounds GridQueryBounds)
        {
            // The 20 pixels added here match the button width that EllipsisCellRenderer.OnLayout
            // reserves.
            Size sz = base.OnQueryPrefferedClientSize(g, rowIndex, colIndex, style, GridQueryBounds);

           
            //add 20 pixels to the width for the button
            return new Size(sz.Width + 20, sz.Height);
        }

    }
}
