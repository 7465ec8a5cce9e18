// Stands in for DevExpress: which part of a grid a context menu is for.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType
    {
        User,
        Column,
        Group,
        Row,
        Summary
    }
}
