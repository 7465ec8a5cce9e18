// Stand-in for Brimeto TrimBim: LineStyle (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// How the edges of a surface or a line are drawn.
    /// </summary>
    public enum LineStyle
    {
        None,
        NotDrawn,
        Hidden,
        Regular,
        Solid,
        NONE,
        SOLID,
        DOT,
        DASH,
        DASHDOT,
        DASHDOTDOT
    }
}
