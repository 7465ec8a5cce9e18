// Stands in for DevExpress: how a row or column of a TablePanel is sized.
namespace DevExpress.Utils.Layout
{
    public enum TablePanelEntityStyle
    {
        Absolute,
        Relative,
        AutoSize
    }
}
