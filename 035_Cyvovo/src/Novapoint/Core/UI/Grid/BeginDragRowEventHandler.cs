using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    // Used to allow event handlers to cancel the drag before it really starts
    public delegate void BeginDragRowEventHandler(DataGridViewRow rowToMove, ref bool cancel);
}
