using System.Collections.Generic;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// A button column whose buttons show only in the row under the mouse and in the selected rows,
    /// so the other rows stay plain.
    /// </summary>
    public class ButtonGridColumnFade : ButtonGridColumnBase
    {
        public ButtonGridColumnFade(IEnumerable<GridRowButton> buttons)
            : base(buttons)
        {
        }

        protected override bool ShowButtons(GridRow row)
        {
            return row.Hot || row.Selected;
        }
    }
}
