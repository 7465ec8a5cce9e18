using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    /// <summary>
    /// Follows the block of selected cells of a grid view: the rows it spans, which a drag of its values fills.
    /// </summary>
    public class SelectedCellsBorderHelper
    {
        public SelectedCellsBorderHelper(GridView view)
        {
            View = view;
        }

        /// <summary>
        /// The grid view whose selection is followed.
        /// </summary>
        public GridView View { get; private set; }

        /// <summary>
        /// The first and the last row handle of the selected cells; false when no cell is selected.
        /// </summary>
        public bool GetSelectedRowRange(out int firstRowHandle, out int lastRowHandle)
        {
            GridCell[] cells = View.GetSelectedCells();
            firstRowHandle = cells.Length == 0 ? 0 : cells.Min(c => c.RowHandle);
            lastRowHandle = cells.Length == 0 ? 0 : cells.Max(c => c.RowHandle);
            return cells.Length > 0;
        }
    }
}
