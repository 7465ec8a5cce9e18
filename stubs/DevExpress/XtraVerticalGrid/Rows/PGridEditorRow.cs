// Stands in for DevExpress: a property row of a property grid.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public class PGridEditorRow : BaseRow
    {
    }
}
