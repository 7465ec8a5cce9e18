/*
 * Controller for int cells; ValueType is set before the base registration, and a null constructor
 * cell is not registered.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class IntCellController : CellController
    {
        public IntCellController(DataGridViewCell cell)
        {
            if (cell != null)
                InitCell(cell);
        }
        public override void InitCell(DataGridViewCell cell)
        {
            cell.ValueType = typeof(int);
            base.InitCell(cell);
        }
    }
}
