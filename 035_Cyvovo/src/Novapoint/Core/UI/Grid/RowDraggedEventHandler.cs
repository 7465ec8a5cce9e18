/*
 * Delegate type for a row-drag event that passes the mouse-down row index, the row index under the
 * mouse at drop, and the row being moved.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    public delegate void RowDraggedEventHandler(int rowIndexFromMouseDown, int rowIndexOfItemUnderMouseToDrop, DataGridViewRow rowToMove);
}
