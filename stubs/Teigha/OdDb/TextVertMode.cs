// Stand-in for Teigha (Open Design Alliance): TextVertMode (OdDb), written from what our callers use.

namespace OdDb
{
    /// <summary>
    /// How a text lies vertically on its alignment point.
    /// </summary>
    public enum TextVertMode
    {
        kTextBase,
        kTextBottom,
        kTextVertMid,
        kTextTop
    }
}
