// Stand-in for the Syncfusion Windows Forms grid: GridTextBoxCellModel (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Runtime.Serialization;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The text box cell: shows the text and edits it in a text box.
    /// </summary>
    [Serializable]
    public class GridTextBoxCellModel : GridCellModelBase
    {
        public GridTextBoxCellModel(GridModel grid)
            : base(grid)
        {
        }

        protected GridTextBoxCellModel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override GridCellRendererBase CreateRenderer(GridControlBase control)
        {
            return new GridTextBoxCellRenderer(control, this);
        }
    }
}
