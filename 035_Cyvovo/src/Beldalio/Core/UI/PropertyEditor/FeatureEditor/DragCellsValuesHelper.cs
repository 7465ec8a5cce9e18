using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    /// <summary>
    /// Fills cells by dragging a value: a press with Ctrl held on a cell takes it as the source, and the release on
    /// another cell of the same column selects the cells of that column between them and copies the source's
    /// value into them (how, the subclass says).
    /// </summary>
    public abstract class DragCellsValuesHelper
    {
        private readonly SelectedCellsBorderHelper m_selectedCellsHelper;

        protected DragCellsValuesHelper(SelectedCellsBorderHelper selectedCellsHelper)
        {
            m_selectedCellsHelper = selectedCellsHelper;
            Control grid = View.GridControl;
            if (grid != null)
            {
                grid.MouseDown += OnMouseDown;
                grid.MouseUp += OnMouseUp;
            }
        }

        /// <summary>
        /// Whether values may be dragged (false while the editor may not edit).
        /// </summary>
        public bool Enable { get; set; } = true;

        /// <summary>
        /// The grid view the values are dragged in.
        /// </summary>
        protected GridView View
        {
            get { return m_selectedCellsHelper.View; }
        }

        /// <summary>
        /// The cell whose value is dragged, while a drag goes on.
        /// </summary>
        protected GridCell SourceGridCell { get; private set; }

        /// <summary>
        /// Copies the value of SourceGridCell into the selected cells.
        /// </summary>
        protected abstract void CopyCellsValues();

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            SourceGridCell = null;
            if (!Enable || e.Button != MouseButtons.Left || (Control.ModifierKeys & Keys.Control) == 0)
                return;
            GridHitInfo hit = View.CalcHitInfo(e.Location);
            if (hit.InRowCell && hit.Column != null)
                SourceGridCell = new GridCell(hit.RowHandle, hit.Column);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            GridCell source = SourceGridCell;
            if (source == null)
                return;
            try
            {
                GridHitInfo hit = View.CalcHitInfo(e.Location);
                if (!Enable || !hit.InRowCell || hit.Column != source.Column || hit.RowHandle == source.RowHandle)
                    return;
                View.ClearSelection();
                for (int row = Math.Min(source.RowHandle, hit.RowHandle); row <= Math.Max(source.RowHandle, hit.RowHandle); row++)
                {
                    if (row != source.RowHandle)
                        View.SelectCell(row, source.Column);
                }
                CopyCellsValues();
            }
            finally
            {
                SourceGridCell = null;
            }
        }
    }
}
