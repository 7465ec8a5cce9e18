// Stands in for DevExpress: part of GridHitInfo.
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>
    /// Holds fewer values than the DevExpress GridHitTest, which also reports areas such as footers
    /// and scroll bars.
    /// </summary>
    public enum GridHitTest
    {
        None,
        RowCell,
        RowIndicator,
        Column,
        ColumnEdge,
        Band,
        GroupPanel,
        CustomizationForm,
        EmptyRow
    }
}
