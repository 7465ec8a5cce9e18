/*
 * Contract for clipboard contents. CanPasteTo tests whether the current grid selection can take
 * the item, and PasteTo writes it there and reports the outcome.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Clipboard
{
    public abstract class ClipboardItem
    {
        public abstract bool CanPasteTo(DataGridViewEx grid, IEditor editor);

        public abstract bool PasteTo(DataGridViewEx grid, IEditor editor, bool isOverride = false);
    }
}
