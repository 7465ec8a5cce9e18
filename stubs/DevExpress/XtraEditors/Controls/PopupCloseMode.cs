// Stands in for DevExpress: how a popup editor's popup was closed.
namespace DevExpress.XtraEditors.Controls
{
    public enum PopupCloseMode
    {
        Normal,
        Cancel,
        Immediate,
        ButtonClick,
        CloseUpKey
    }
}
