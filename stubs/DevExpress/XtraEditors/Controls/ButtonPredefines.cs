// Stands in for DevExpress: the kind of button an editor shows.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph,
        Combo,
        Close,
        Ellipsis,
        Delete,
        OK,
        Plus,
        Minus,
        Search,
        Clear,
        DropDown
    }
}
