// Stands in for DevExpress: where a dragged column would drop.
namespace DevExpress.XtraGrid.Dragging
{
    public class ColumnPositionInfo : PositionInfo
    {
    }
}
