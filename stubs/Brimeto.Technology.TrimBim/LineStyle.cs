// Stand-in for Brimeto TrimBim: LineStyle (Brimeto.Technology.TrimBim), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Tekla.Common.Geometry;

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
