/*
 * Controller for text cells: a non-null constructor cell is registered, then its ValueType is set
 * to string after the base call.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class StringCellController : CellController
    {
        public StringCellController(DataGridViewCell cell)
        {
            if (cell != null)
                InitCell(cell);
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.ValueType = typeof(string);
        }
    }
}
