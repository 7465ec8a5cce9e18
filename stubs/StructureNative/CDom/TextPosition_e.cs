// Stand-in for the native model object library: where an element's label stands, with the same
// numbers as structure.TextPosition (low nibble horizontal, high nibble vertical).
namespace CDom
{
    public enum TextPosition_e
    {
        Left = 0x00,
        HorizontalCenter = 0x01,
        Right = 0x02,
        Bottom = 0x00,
        VerticalCenter = 0x10,
        Top = 0x20
    }
}
