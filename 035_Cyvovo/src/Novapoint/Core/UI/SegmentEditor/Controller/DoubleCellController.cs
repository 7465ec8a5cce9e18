/*
 * Controller for double cells; ValueType is set before the base registration, and a null
 * constructor cell registers nothing.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class DoubleCellController : CellController
    {
        public DoubleCellController(DataGridViewCell cell)
        {
            if (cell != null)
                InitCell(cell);
        }

        public override void InitCell(DataGridViewCell cell)
        {
            cell.ValueType = typeof(double);
            base.InitCell(cell);
        }
    }
}
