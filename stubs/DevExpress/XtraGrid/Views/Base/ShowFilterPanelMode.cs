// Stands in for DevExpress: the show filter panel mode.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }
}
