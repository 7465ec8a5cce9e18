// Stand-in for Teigha (Open Design Alliance): TextHorzMode (OdDb), written from what our callers use.

namespace OdDb
{
    /// <summary>
    /// How a text lies horizontally on its alignment point.
    /// </summary>
    public enum TextHorzMode
    {
        kTextLeft,
        kTextCenter,
        kTextRight,
        kTextAlign,
        kTextMid,
        kTextFit
    }
}
